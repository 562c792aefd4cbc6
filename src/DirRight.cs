/*
 * Mirrors DirLeft for the right button: a touch on it sets the rightward movement and facing
 * flags, and sliding off or lifting the tracked touch clears right. It caches its GUITexture in
 * Start and has no keyboard path, so arrow keys are read only in DirLeft.
 */
using UnityEngine;

public class DirRight : MonoBehaviour {
	
	public CharacterControl scriptChar;
	
	private int touchId;
	private Touch touch;
	private GUITexture gui;
	private GameCore core;
	
	// Use this for initialization
	void Start () {
		 // Cached once so Update's hit tests use the stored component.
		 gui = GetComponent<GUITexture>();
		 
		if (GameObject.Find("GameCore") != null) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		
		if (core.selectedChar == 1) {
			if (GameObject.Find("player_pumpkin") != null) {
				scriptChar = GameObject.Find("player_pumpkin").GetComponent<CharacterControl>();
			}
			else {
				Debug.LogError("nao encontrou player_pumpkin");
			}
		}
		else {
			if (GameObject.Find("player_default") != null) {
				scriptChar = GameObject.Find("player_default").GetComponent<CharacterControl>();
			}
			else {
				Debug.LogError("nao encontrou player_default");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// An index kept from an earlier frame that has more touches falls back to the first touch.
		if (touchId >= Input.touchCount) touchId = 0;
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if(gui.HitTest(touch.position)) {
				// Example: with touches 0 and 1 where only touch 1 is on the button, touchId
				// becomes 1 and the checks below follow touch 1.
				touchId = i;
				gui.color = new Color(0.5f, 0.5f, 0.5f, 0.375f);
				scriptChar.left = false;
				scriptChar.right = true;
				scriptChar.lookingRight = true;
				scriptChar.lookingLeft  = false;
				scriptChar.rotateLeft = false;
				scriptChar.rotateRight = true;
			}
			// Only right is cleared here; left is handled by DirLeft.
			if(!gui.HitTest(Input.GetTouch(touchId).position)) {
				gui.color = new Color(0.5f, 0.5f, 0.5f, 0.125f);
				scriptChar.right = false;
			}
			if(Input.GetTouch(touchId).phase == TouchPhase.Ended ) {
				gui.color = new Color(0.5f, 0.5f, 0.5f, 0.125f);
				scriptChar.right = false;
			}
		}
	}
}
