/*
 * Quits the application on Escape or when a touch begins on this object's GUITexture while the
 * main menu allows clicks; the touch sound plays first.
 */
using UnityEngine;

public class Close : MonoBehaviour 
{
	public MainMenu scriptMainMenu; 
	
	private GameCore core;
	
	void Start()
	{
		if(GameObject.Find ("GameCore") != null)
		{
			core = GameObject.Find ("GameCore").GetComponent<GameCore>();
		}
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			core.touchSound();
			Application.Quit();	
		}
		
		int tc = Input.touchCount;
        if (tc > 0)
        {
            // Only the most recent touch is tested.
            Touch t = Input.GetTouch(tc - 1);
  			
			if(guiTexture.HitTest(t.position) && t.phase == TouchPhase.Began && scriptMainMenu.podeClicar)
			{
				core.touchSound();
				Application.Quit();	
			}
		}
	}
}
