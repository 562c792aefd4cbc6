using UnityEngine;

/// <summary>
/// Names the player object in play, for CharacterControl to find its colour script.
/// </summary>
public class playerHandle : MonoBehaviour {

	public string player_active;

	private GameCore core;

	void Awake () {
		if (GameObject.Find("GameCore") != null) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}

		if (core.selectedChar == 1) {
			player_active = "player_pumpkin";
		}
		else {
			player_active = "player_default";
		}
	}
}
