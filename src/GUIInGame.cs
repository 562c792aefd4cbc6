using UnityEngine;

/// <summary>
/// In-game menu that slides left when opened. It picks Portuguese or English textures for its arrow
/// and back button.
/// </summary>
public class GUIInGame : MonoBehaviour {
	
	private float minPos;
	private float maxPos;
	public bool openMenu;
	private int width;
	private int height;
	
	private GameCore core;
	public Texture2D[] imgsPT;
	public Texture2D[] imgsEN;
	public GUITexture arrow;
	public GUITexture back;
	
	// Use this for initialization
	void Start () {
		core = GameObject.Find("GameCore").GetComponent<GameCore>();
		width = Screen.width;
		height = Screen.height;
		// The panel slides from 0.25 to 0, the range CloseMenuInGame uses; 320x240 shifts it.
		minPos = 0;
		maxPos = 0.25f;
		if (width==320 && height==240) {
			minPos = -0.2f;
			maxPos = 0.1f;
		}
		
		if (core.isPortuguese) {
			arrow.texture = imgsPT[0];
			back.texture = imgsPT[1];
		}
		else {
			arrow.texture = imgsEN[0];
			back.texture = imgsEN[1];
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(openMenu)
		{
			// The move is per frame rather than scaled by time, so it still slides while pause
			// sets timeScale to 0.
			float pos = Mathf.Clamp(transform.position.x - 0.03f, minPos, maxPos);
    		transform.position = new Vector3(pos, transform.position.y, transform.position.z);
			if (transform.position.x <= minPos) {
				openMenu = false;
			}
		}
	}
}
