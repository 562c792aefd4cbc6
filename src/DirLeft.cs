/*
 * Turns touches on an on-screen left button into movement flags on the selected character's
 * CharacterControl. When there are no touches, it reads the arrow keys for both directions
 * instead. Start picks the character object by GameCore.selectedChar, and Update then writes the
 * flags every frame.
 */
using UnityEngine;

public class DirLeft : MonoBehaviour {

	public CharacterControl scriptChar;
	
	private int touchId;
	private Touch touch;
	private GameCore core;
	
	// Use this for initialization
	void Start () {
		if (GameObject.Find("GameCore") != null) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		
		// selectedChar 1 uses player_pumpkin; any other value uses player_default.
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
		// touchId ends up as the last touch this frame that hit the button, and the release checks
		// below read that touch.
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if(guiTexture.HitTest(touch.position)) {
				touchId = i;
				// Alpha 0.375 gives the pressed look; 0.125 is the idle look.
				guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.375f);
				scriptChar.right = false;
				scriptChar.left = true;
				scriptChar.lookingLeft  = true;
				scriptChar.lookingRight = false;
				scriptChar.rotateRight = false;
				scriptChar.rotateLeft  = true;
			}
			// Sliding the tracked touch off the button, or lifting it, stops leftward movement but
			// leaves the facing and rotation flags as they were.
			if(!guiTexture.HitTest(Input.GetTouch(touchId).position)) {
				guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.125f);
				scriptChar.left = false;
			}
			if(Input.GetTouch(touchId).phase == TouchPhase.Ended ) {
				guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.125f);
				scriptChar.left = false;
			}
		}
	
		//PC 
		if (Input.touchCount < 1) {
			// Right Arrow is tested first, so holding both arrows moves right.
			if (Input.GetKey(KeyCode.RightArrow)) {
				scriptChar.left = false;
				scriptChar.right = true;
				scriptChar.lookingRight = true;
				scriptChar.lookingLeft  = false;
				scriptChar.rotateLeft = false;
				scriptChar.rotateRight = true;
			}
			else if (Input.GetKey(KeyCode.LeftArrow)) {
				scriptChar.left = true;
				scriptChar.right = false;
				scriptChar.lookingLeft  = true;
				scriptChar.lookingRight = false;
				scriptChar.rotateRight = false;
				scriptChar.rotateLeft  = true;				
			}
			else {
				scriptChar.right = false;
				scriptChar.left = false;
			}
		}
	}
}
