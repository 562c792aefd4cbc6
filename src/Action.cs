using UnityEngine;

/// <summary>
/// The action button. DoAction makes the selected player use the power of its active hologram.
/// </summary>
public class Action : MonoBehaviour {

	/// <summary>
	/// False while a jump-back holds the button.
	/// </summary>
	public bool action;
	public GameObject actionButton;
	/// <summary>
	/// Button textures by hologram: 1 yellow, 2 blue, 3 green, 4 red.
	/// </summary>
	public Texture2D[] buttons;

	private CharacterControl scriptChar;
	private GameCore core;

	void Start () {
		if (GameObject.Find("GameCore") != null) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}

		// player_handle names the selected player.
		string player = GameObject.Find("player_handle").GetComponent<playerHandle>().player_active;
		scriptChar = GameObject.Find(player).GetComponent<CharacterControl>();
	}

	/// <summary>
	/// Green jumps, yellow dashes, blue flips gravity and red shoots; with no hologram nothing
	/// happens. The matching clip plays when sound is on.
	/// </summary>
	public void DoAction () {
		if (action) {
			switch (scriptChar.activeHologram) {
				case "cubo_verde":
					scriptChar.jump = true;
					PlaySound(scriptChar.sound_jump);
					break;
				case "cubo_amarelo":
					scriptChar.dashing = true;
					PlaySound(scriptChar.sound_dash);
					break;
				case "cubo_azul":
					scriptChar.reverseGravity = !scriptChar.reverseGravity;
					PlaySound(scriptChar.sound_gravity);
					break;
				case "cubo_vermelho":
					scriptChar.shoot = true;
					PlaySound(scriptChar.sound_shoot);
					break;
			}
		}
	}

	void PlaySound (AudioClip clip) {
		if (core.sound) {
			scriptChar.soundEmitter.PlayOneShot(clip);
		}
	}
}
