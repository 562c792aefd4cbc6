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

	void Start () {
		// player_handle names the selected player.
		string player = GameObject.Find("player_handle").GetComponent<playerHandle>().player_active;
		scriptChar = GameObject.Find(player).GetComponent<CharacterControl>();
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
