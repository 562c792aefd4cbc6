using UnityEngine;

/// <summary>
/// Arrow buttons as HUDIngame drives them: moves the selected player left or right until StopMove.
/// </summary>
public class Joystick : MonoBehaviour {

	public CharacterControl scriptChar;
	public bool pressLeft, pressRight;
	/// <summary>
	/// True until a press, and again after StopMove.
	/// </summary>
	public bool stopped = true;

	private GameCore core;

	void Start () {
		if (GameObject.Find("GameCore") != null) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}

		// selectedChar 1 controls player_pumpkin; any other value controls player_default.
		if (core.selectedChar == 1) {
			if (GameObject.Find("player_pumpkin") != null) {
				scriptChar = GameObject.Find("player_pumpkin").GetComponent<CharacterControl>();
			}
		}
		else {
			if (GameObject.Find("player_default") != null) {
				scriptChar = GameObject.Find("player_default").GetComponent<CharacterControl>();
			}
		}
	}

	public void Left () {
		scriptChar.right = false;
		scriptChar.left = true;
		scriptChar.lookingLeft  = true;
		scriptChar.lookingRight = false;
		scriptChar.rotateRight = false;
		scriptChar.rotateLeft  = true;
		pressLeft = true;
		pressRight = false;
		stopped = false;
	}

	public void Right () {
		scriptChar.left = false;
		scriptChar.right = true;
		scriptChar.lookingRight = true;
		scriptChar.lookingLeft  = false;
		scriptChar.rotateLeft = false;
		scriptChar.rotateRight = true;
		pressRight = true;
		pressLeft = false;
		stopped = false;
	}

	/// <summary>
	/// Stops walking; facing and rotation keep their last values.
	/// </summary>
	public void StopMove () {
		scriptChar.left = false;
		scriptChar.right = false;
		pressLeft = false;
		pressRight = false;
		stopped = true;
	}
}
