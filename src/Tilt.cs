/*
 * Steers the chosen character by tilting the device. Start finds that character's
 * CharacterControl. Each Update, unless GameCore is paused or isArrow is set, writes the
 * character's direction flags from the accelerometer's y axis.
 */
using UnityEngine;

public class Tilt : MonoBehaviour {

	public CharacterControl scriptChar;
	private GameCore core;

	void Start () {
		if(GameObject.Find("GameCore")!=null){
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		// selectedChar 1 picks player_pumpkin. Any other value, or no GameCore, picks player_default.
		if(core!=null && core.selectedChar==1){
			if(GameObject.Find("player_pumpkin")!=null){
				  scriptChar = GameObject.Find("player_pumpkin").GetComponent<CharacterControl>();
			}else{
			    Debug.LogError("nao encontrou player_pumpkin");
			}
		}else{
			if(GameObject.Find("player_default")!=null){
			  scriptChar = GameObject.Find("player_default").GetComponent<CharacterControl>();
			}else{
				Debug.LogError("nao encontrou player_default");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (core != null && !core.paused && !core.isArrow)
		{
			// The band from -0.18 to 0.18 is a dead zone. Inside it both move flags clear, while
			// the looking and rotate flags keep the last side. For example, y = -0.3 moves right
			// and y = 0.1 stops.
			if(Input.acceleration.y < -0.18f)
			{
				scriptChar.right = true;
				scriptChar.left = false;
				scriptChar.lookingRight = true;
				scriptChar.lookingLeft = false;
				scriptChar.rotateLeft = false;
				scriptChar.rotateRight = true;
			}
			else if(Input.acceleration.y > 0.18f)
			{
				scriptChar.left = true;
				scriptChar.right = false;
				scriptChar.lookingLeft = true;
				scriptChar.lookingRight = false;
				scriptChar.rotateRight = false;
				scriptChar.rotateLeft = true;
			}
			else
			{
				scriptChar.right = scriptChar.left = false;
			}
		}
	}
}
