using UnityEngine;

/// <summary>
/// The game's state and saves, kept across level loads. Its AudioSource plays the music.
/// </summary>
public class GameCore : MonoBehaviour {

	/// <summary>
	/// Arrays by stage number, 1 to 49; index 0 is unused. fases marks unlocked stages.
	/// </summary>
	public bool[] fases = new bool[50];
	/// <summary>
	/// Best time in whole seconds; 9999 means no time yet.
	/// </summary>
	public int[] tempo_fases = new int[50];
	public int[] estrelas_fases = new int[50];
	/// <summary>
	/// A time under records3 earns 3 stars, under records2 2 stars. Every stage uses 30 and 60.
	/// </summary>
	public int[] records3 = new int[50];
	public int[] records2 = new int[50];

	/// <summary>
	/// 0 first comics, 1 comics_10, 2 comics_30.
	/// </summary>
	public bool[] comicsViewed = new bool[3];
	/// <summary>
	/// Collected pieces of each puzzle; piece 1 is index 0.
	/// </summary>
	public bool[] puzzle1 = new bool[9];
	public bool[] puzzle2 = new bool[9];
	public bool[] puzzle3 = new bool[9];
	public bool[] puzzle4 = new bool[9];
	public bool[] puzzle5 = new bool[9];

	/// <summary>
	/// Left arrow, right arrow and action button positions, then their sizes.
	/// </summary>
	public Vector3[] savedJoysticks = {
		new Vector3(-11, -6.3f, 2f),
		new Vector3(-2.4f, -6.3f, 2f),
		new Vector3(11.6f, -5.84f, 2f)
	};
	public float arrowsSize = 0.6f;
	public float actionSize = 1f;
	public bool isArrow = true;
	public bool sound = true;
	public bool music = true;
	public bool isPortuguese;
	public int selectedChar;
	public bool unlockedNbot;

	/// <summary>
	/// The bought full version and the licence check. Only the store's paid answer sets unlockedAll.
	/// </summary>
	public bool unlockedAll;
	public bool licensed;

	public bool paused;
	public int restarted;
	public bool goToUnlockMenu;
	public bool goToCallFriends;
	public bool fromOptions;
	public bool podeClicarMenu;
	public int oldStageTime;
	public bool puzzleChangeHologram;
	public bool puzzleGravity;

	public AudioClip click;
	/// <summary>
	/// Shown while the next level loads.
	/// </summary>
	public GUITexture loadImage;

	void Awake () {
		DontDestroyOnLoad(gameObject);

		for (int i = 1; i < fases.Length; i++) {
			records3[i] = 30;
			records2[i] = 60;
			tempo_fases[i] = 9999;
			if (PlayerPrefs.HasKey("fase" + i)) {
				fases[i] = PlayerPrefs.GetInt("fase" + i) == 1;
			}
			if (PlayerPrefs.HasKey("tempo_fase" + i)) {
				tempo_fases[i] = PlayerPrefs.GetInt("tempo_fase" + i);
			}
			if (PlayerPrefs.HasKey("estrelas_fase" + i)) {
				estrelas_fases[i] = PlayerPrefs.GetInt("estrelas_fase" + i);
			}
		}
		fases[1] = true;

		for (int p = 1; p <= 5; p++) {
			for (int k = 1; k <= 9; k++) {
				if (PlayerPrefs.HasKey("puzzle" + p + "_" + k)) {
					GetPuzzle(p)[k - 1] = PlayerPrefs.GetInt("puzzle" + p + "_" + k) == 1;
				}
			}
		}

		if (PlayerPrefs.HasKey("sound")) {
			sound = PlayerPrefs.GetInt("sound") == 1;
		}
		if (PlayerPrefs.HasKey("music")) {
			music = PlayerPrefs.GetInt("music") == 1;
		}
		if (PlayerPrefs.HasKey("isArrow")) {
			isArrow = PlayerPrefs.GetInt("isArrow") == 1;
		}
		if (PlayerPrefs.HasKey("isPortuguese")) {
			isPortuguese = PlayerPrefs.GetInt("isPortuguese") == 1;
		}
		for (int j = 0; j < savedJoysticks.Length; j++) {
			if (PlayerPrefs.HasKey("joystick" + j + "_x")) {
				savedJoysticks[j] = new Vector3(PlayerPrefs.GetFloat("joystick" + j + "_x"), PlayerPrefs.GetFloat("joystick" + j + "_y"), PlayerPrefs.GetFloat("joystick" + j + "_z"));
			}
		}
		if (PlayerPrefs.HasKey("arrowsSize")) {
			arrowsSize = PlayerPrefs.GetFloat("arrowsSize");
		}
		if (PlayerPrefs.HasKey("actionSize")) {
			actionSize = PlayerPrefs.GetFloat("actionSize");
		}
	}

	void OnLevelWasLoaded (int level) {
		loadImage.enabled = false;
	}

	/// <summary>
	/// Keeps the stage's time and stars.
	/// </summary>
	public void Save (int stage, int score, int stars) {
		tempo_fases[stage] = score;
		estrelas_fases[stage] = stars;
		PlayerPrefs.SetInt("tempo_fase" + stage, score);
		PlayerPrefs.SetInt("estrelas_fase" + stage, stars);
		PlayerPrefs.Save();
	}

	public void UnlockStage (int stage) {
		fases[stage] = true;
		PlayerPrefs.SetInt("fase" + stage, 1);
		PlayerPrefs.Save();
	}

	public void SaveStage (int stage) {
		UnlockStage(stage);
	}

	public void SaveAudio () {
		PlayerPrefs.SetInt("sound", sound ? 1 : 0);
		PlayerPrefs.SetInt("music", music ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void SaveControl () {
		PlayerPrefs.SetInt("isArrow", isArrow ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void SaveLanguage () {
		PlayerPrefs.SetInt("isPortuguese", isPortuguese ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void SaveJoystick () {
		for (int j = 0; j < savedJoysticks.Length; j++) {
			PlayerPrefs.SetFloat("joystick" + j + "_x", savedJoysticks[j].x);
			PlayerPrefs.SetFloat("joystick" + j + "_y", savedJoysticks[j].y);
			PlayerPrefs.SetFloat("joystick" + j + "_z", savedJoysticks[j].z);
		}
		PlayerPrefs.SetFloat("arrowsSize", arrowsSize);
		PlayerPrefs.SetFloat("actionSize", actionSize);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Piece runs from 1 to 9. Puzzle 0 means no puzzle, and nothing is stored.
	/// </summary>
	public void CollectPuzzle (int puzzle, int piece) {
		bool[] pieces = GetPuzzle(puzzle);
		if (pieces != null) {
			pieces[piece - 1] = true;
			PlayerPrefs.SetInt("puzzle" + puzzle + "_" + piece, 1);
			PlayerPrefs.Save();
		}
	}

	public bool isCollectedPuzzle (int puzzle, int piece) {
		bool[] pieces = GetPuzzle(puzzle);
		return pieces != null && pieces[piece - 1];
	}

	/// <summary>
	/// The pieces of puzzle 1 to 5; null for any other number.
	/// </summary>
	bool[] GetPuzzle (int puzzle) {
		switch (puzzle) {
			case 1: return puzzle1;
			case 2: return puzzle2;
			case 3: return puzzle3;
			case 4: return puzzle4;
			case 5: return puzzle5;
		}
		return null;
	}

	public void ChangeSound () {
		sound = !sound;
	}

	/// <summary>
	/// Flips the music setting and starts or stops the music.
	/// </summary>
	public void ChangeMusic () {
		music = !music;
		if (music) {
			audio.Play();
		}
		else {
			audio.Stop();
		}
	}

	/// <summary>
	/// Plays the click once when sound is on.
	/// </summary>
	public void touchSound () {
		if (sound) {
			audio.PlayOneShot(click);
		}
	}

	/// <summary>
	/// Shows the loading image, so the next level starts behind it.
	/// </summary>
	public void LoadImageEnd () {
		loadImage.enabled = true;
	}

	/// <summary>
	/// Shows the loading image and stops the music.
	/// </summary>
	public void LoadSemTocar () {
		loadImage.enabled = true;
		audio.Stop();
	}
}
