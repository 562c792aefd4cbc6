/*
 * Slides the in-game menu off screen and resumes play. Escape, Return, a touch that ends on the
 * back button or a touch that begins in the left 65% of the screen sets closeMenu. Update then
 * moves the menu right each frame until it reaches maxPos. At that point it hides itself, restores
 * the gameplay buttons and the arrow or tilt controls, and sets timeScale back to 1.
 */
using UnityEngine;

public class CloseMenuInGame : MonoBehaviour
{
	public GUITexture back;
	private float minPos, maxPos;
	public bool closeMenu;
	
	public GameObject[] buttons;
	
	private GameCore core;
	public GameObject tilt, dirLeft, dirRight;
	
	void Start()
	{
		if(GameObject.Find ("GameCore") != null)
		{
			core = GameObject.Find ("GameCore").GetComponent<GameCore>();
		}
		
		back.color = new Color(0.5f,0.5f,0.5f,0.25f);
		
		
		minPos = 0;
		maxPos = 0.25f;
		
		transform.localScale = new Vector3(1,transform.localScale.y,transform.localScale.z);
		
		// On a 320 by 240 screen the menu is widened and its slide range shifted to -0.2 to 0.1.
		if(Screen.width == 320)
		{
			if(Screen.height == 240)
			{
				transform.localScale = new Vector3(1.2f,transform.localScale.y,transform.localScale.z);
				minPos = -0.2f;
				maxPos = 0.1f;
			}
		}
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Return))
		{
			closeMenu = true;
		}
		
		int tc = Input.touchCount;
        if (tc > 0)
        {
            Touch t = Input.GetTouch(tc - 1);
  			
			// The back button brightens while the touch is over it.
			if(back.HitTest(t.position))
			{
				back.color = new Color(0.5f,0.5f,0.5f,0.5f);
			}else{
				back.color = new Color(0.5f,0.5f,0.5f,0.25f);
			}
            if ((back.HitTest(t.position) && t.phase == TouchPhase.Ended) || (t.position.x < Screen.width * 0.65f && t.phase == TouchPhase.Began))
			{
				core.touchSound();
				closeMenu = true;
				back.color = new Color(0.5f,0.5f,0.5f,0.25f);
			}
		}
		
		if(closeMenu)
		{
			// The step is 0.04 per frame and does not use deltaTime, so it moves whatever the time
			// scale. From 0 it reaches 0.25 on the seventh frame (0.28 clamped), and the clamp
			// makes the exact equality test below succeed.
			this.transform.position = new Vector3(Mathf.Clamp(this.transform.position.x + 0.04f, minPos, maxPos),this.transform.position.y,this.transform.position.z);
			
			if(this.transform.position.x == maxPos)
			{
				this.gameObject.SetActiveRecursively(false);
				for(int i = 0; i < buttons.Length; i++)
				{
					buttons[i].active = true;
				}
				
				if(core.isArrow == true)
				{
					tilt.active = false;
					dirLeft.active = true;
					dirRight.active = true;
				}else{
					dirLeft.active = false;
					dirRight.active = false;
					tilt.active = true;
				}
				
				
				closeMenu = false;
				Time.timeScale = 1.0f;
				core.paused = false;
			}
		}
	}
}
