using UnityEngine;

/// <summary>
/// Main menu taps: finds the object under the newest touch from the HUD camera and acts by its name
/// when the touch is released. It also opens and closes the unlock offer.
/// </summary>
public class MainMenu : MonoBehaviour {

	/// <summary>
	/// True until a panel opens.
	/// </summary>
	public bool podeClicar = true;
	/// <summary>
	/// The object under the newest touch; null over nothing. With no touch it keeps the object
	/// last touched.
	/// </summary>
	public GameObject touchedObject;
	public Camera cameraHud;
	public CharacterSelect scriptCharacterSelect;
	public Stages scriptStages;
	public MenuPuzzle scriptMenuPuzzle;
	/// <summary>
	/// The unlock offer, the object with the UnlockAll script.
	/// </summary>
	public GameObject unlockMenu;

	private RaycastHit hit;
	private GameCore core;

	void Start () {
		if (GameObject.Find("GameCore") != null) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}

		// Stage 15 sends players here to buy the full version.
		if (core.goToUnlockMenu) {
			UnlockAll();
			core.goToUnlockMenu = false;
		}
	}

	void Update () {
		if (Input.touchCount > 0) {
			touchedObject = null;
			Touch t = Input.GetTouch(Input.touchCount - 1);
			Ray ray = cameraHud.ScreenPointToRay(t.position);
			// Rays are cast from the HUD camera and reach 100 units.
			if (Physics.Raycast(ray, out hit, 100)) {
				touchedObject = hit.transform.gameObject;
				if (t.phase == TouchPhase.Began) {
					core.touchSound();
				}
				if (t.phase == TouchPhase.Ended) {
					switch (touchedObject.name) {
						case "LeftArrow":
							scriptCharacterSelect.Previous();
							break;
						case "RightArrow":
							scriptCharacterSelect.Next();
							break;
						case "SelectCharacter":
							scriptCharacterSelect.SelectCharacter();
							break;
						case "ArrowUp":
							scriptStages.Up();
							break;
						case "ArrowDown":
							scriptStages.Down();
							break;
						case "Puzzle1":
							scriptMenuPuzzle.ChangePuzzle(1);
							break;
						case "Puzzle2":
							scriptMenuPuzzle.ChangePuzzle(2);
							break;
						case "Puzzle3":
							scriptMenuPuzzle.ChangePuzzle(3);
							break;
						case "Puzzle4":
							scriptMenuPuzzle.ChangePuzzle(4);
							break;
						case "Puzzle5":
							scriptMenuPuzzle.ChangePuzzle(5);
							break;
						case "Unlock":
							// Unpaid leaves everything as it was.
							if (Store.Buy("full_version")) {
								core.unlockedAll = true;
								unlockMenu.SetActiveRecursively(false);
							}
							break;
						case "NoThanks":
							unlockMenu.SetActiveRecursively(false);
							break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Opens the unlock offer.
	/// </summary>
	public void UnlockAll () {
		unlockMenu.SetActiveRecursively(true);
	}
}
