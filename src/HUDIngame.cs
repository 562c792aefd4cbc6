/*
 * Runs the in-game HUD for one numbered stage: it reads the stage number from the scene name,
 * marks that stage as reached in the shared GameCore, and sets language, layout and control-mode
 * visuals. Awake must run before Start because it fetches the GameCore that every other method
 * reads and writes. Each frame, Update raycasts every touch through the HUD camera, keeps the hit
 * object per finger in touchedObjects, and gives visual feedback while a finger is down. On
 * release it runs the named button's action: pause, restart, skip, moving to the next stage, audio
 * toggles or control customization. The customize menu edits copies of the controls, which
 * SaveJoystick then stores in GameCore and applies to the live controls.
 */
using UnityEngine;

public class HUDIngame : MonoBehaviour {
	/// <summary>
	/// lastTouched is the object that currently has the 0.75 RGB highlight, so it can be dimmed
	/// back to 0.5 when a different object is touched.
	/// </summary>
	public GameObject touchedObject, lastTouched;
	public GameObject pauseMenu;
	public GameObject dirLeft, dirRight, skipButton;
	public GameObject sound, music;
	public GameObject action, controlTypeGroup, customizeMenu;
	public Transform audioGroup;
	public Transform imgAudio;
	public Renderer imgControl;
	public GameObject arrow, tilt;
	public TextMesh labelArrow, labelBack;
	public TextMesh labelSkip, labelCustomize, labelBackCustomize, labelResetCustomize;


	/// <summary>
	/// One slot per finger index, holding the object under that finger. Update grows the array to
	/// the touch count but never shrinks it.
	/// </summary>
	public GameObject[] touchedObjects = new GameObject[2];
	private bool customizingControls;

	private Vector3 lastTouch;
	private RaycastHit hit;
	public Camera cameraHud;
	public GameObject buttonsAndTimer;
	private GameObject levelCompleteMenu;
	public GUITexture fadeTexture;
	private GameCore core;
	private bool adCreated;
	private bool skipActive;
	public Timer timeCount;
	private int number;

	public Joystick scriptJoystick;
	public Action scriptAction;
	/// <summary>
	/// Default layout in the same order as core.savedJoysticks: left arrow, right arrow, action
	/// button. Awake replaces it for near 4:3 and near 16:9 screens, and only ResetJoystick reads
	/// it.
	/// </summary>
	private Vector3[] defaultJoysticks = {
		new Vector3(-11, -6.3f, 2f),
		new Vector3(-2.4f, -6.3f, 2f),
		new Vector3(11.6f, -5.84f, 2f)
	};
	private float defaultArrowsSize = 0.6f;
	public float defaultActionSize = 1f;
	private bool changedColor;

	/// <summary>
	/// Name of the customize button touched most recently. IncreaseButton and DecreaseButton
	/// compare it with "DirLeftCustom", "DirRightCustom" and "ActionCustom".
	/// </summary>
	public string currentCustomizingButton;
	public GameObject dirLeftCustom, dirRightCustom, actionCustom;
	public GameObject minus, plus;

	void Start () {
		if (core.isPortuguese) {
			labelSkip.text = "Pular esta fase";
		}
		else {
			labelSkip.text = "Skip to next stage";
		}
		verifySkip();
	}

	void Awake() {
		if (GameObject.Find("GameCore") != null) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		// The characters after the first five of the scene name must form an integer, or int.Parse
		// throws. For example, a five-character prefix followed by 12 gives stage 12, which then
		// indexes core.fases.
		number = int.Parse(Application.loadedLevelName.Remove(0,5));
		core.fases[number] = true;
		// Stages above 45 have no following stage, so the Next label is hidden and the Next button
		// loses both its renderer and its collider, which keeps the raycast in Update from hitting
		// it.
		if (number > 45) {
			GameObject objNext = GameObject.Find("Next");
			GameObject.Find("NextLabel").renderer.enabled = false;
			objNext.renderer.enabled = objNext.collider.enabled = false;
		}
		levelCompleteMenu = GameObject.Find("LevelCompleteMenu");
		levelCompleteMenu.SetActiveRecursively(false);
		// The cast avoids integer division: 1024/768 in ints is 1, but as floats it is about
		// 1.333, which falls in the 4:3 band tested below.
		float screenRatio = (float)Screen.width / Screen.height;
		if (screenRatio > 1.3f && screenRatio < 1.35f) {
			skipButton.transform.localScale = new Vector3(2f, 2f, 1f);
		}
		GameObject.Find("PauseMenu").SetActiveRecursively(false);
		GameObject.Find("SkipLevel").SetActiveRecursively(false);
		GameObject.Find("CustomizeMenu").SetActiveRecursively(false);

		if (core.sound) Functions.changeOpacity(sound, 1f);
		else Functions.changeOpacity(sound, 0.5f);
		if (core.music) Functions.changeOpacity(music, 1f);
		else Functions.changeOpacity(music, 0.5f);
		if (core.isPortuguese) {
			Functions.changeTextureOffset(imgAudio.renderer, new Vector2(0.25f, 0f));
			Functions.changeTextureOffset(imgControl, new Vector2(0.25f, 0f));
			labelCustomize.text = "Customizar\nbotões";
			labelBackCustomize.text = "salvar";
			labelResetCustomize.text = "resetar";
		} else {
			labelCustomize.text = "Customize\nbuttons";
			labelArrow.text = "arrows";
			labelBack.text = "back";
		}
		// Flags left by an unfinished 46 or 48 are cleared before this stage sets its own.
		core.puzzleChangeHologram = core.puzzleGravity = false;
		if (number == 46) {
			core.puzzleChangeHologram = true;
		}
		else if (number == 48) {
			core.puzzleGravity = true;
		}

		// Only the defaults used by Reset change here; the live layout still comes from the saved
		// values in LoadJoystick. Near 4:3 the controls move inward and shrink, and near 16:9 they
		// spread outward.
		if (screenRatio > 1.3f && screenRatio < 1.35f) {
			defaultJoysticks = new Vector3[] {
				new Vector3(-11, -6.3f, 2f),
				new Vector3(-6.4f, -6.3f, 2f),
				new Vector3(10.6f, -5.84f, 2f)
			};
			defaultArrowsSize = 0.42f;
			defaultActionSize = 0.7f;
		}
		else if (screenRatio > 1.69f && screenRatio < 1.79) {
			defaultJoysticks = new Vector3[] {
				new Vector3(-14, -6.3f, 2f),
				new Vector3(-6.4f, -6.3f, 2f),
				new Vector3(13.6f, -5.84f, 2f)
			};
		}
		// In tilt mode the on-screen arrows start inactive.
		if (core != null && core.isArrow) {
			dirLeft.active = true;
			dirRight.active = true;
		}
		else {
			dirLeft.active = false;
			dirRight.active = false;
		}
		LoadJoystick();

		if (core.isArrow) {
			Functions.changeOpacity(arrow, 1f);
			Functions.changeOpacity(tilt, 0.1f);
		}
		else {
			Functions.changeOpacity(tilt, 1f);
			Functions.changeOpacity(arrow, 0.1f);
		}
	}

	void Update () {
		// After the timer passes 180, and only while the next stage is still locked, restarted
		// is forced to 3 so verifySkip shows the skip button. skipActive limits this to once per
		// scene.
		if (timeCount.counter > 180 && !skipActive && !core.fases[number+1]) {
			core.restarted = 3;
			verifySkip();
			skipActive = true;
		}

		// Escape acts as a back key, except while the level-complete menu is shown. From the pause
		// menu it hides ads and resumes the game. From the customize menu it saves the layout and
		// returns to the pause menu. When not paused, it opens the pause menu.
		if (Input.GetKeyDown(KeyCode.Escape) && !levelCompleteMenu.active) {
			if (core.paused) {
				if (pauseMenu.active) {
					if (!core.unlockedAll)
						AdMobUnityPlugin.HideAds();
					CloseMenu();
				}
				else if (customizeMenu.active) {
					SaveJoystick();
				}
			}
			else {
				OpenMenu();
			}
		}

		int fingerCount = Input.touchCount;
		// Slot i must exist for finger i. The array starts with two slots and grows when a third
		// finger lands.
		if (touchedObjects.Length < fingerCount) System.Array.Resize(ref touchedObjects, fingerCount);
		if (fingerCount > 0) {
			for (int i = 0; i < fingerCount; i++) {
				Touch t = Input.GetTouch(i);
				Ray ray = cameraHud.ScreenPointToRay(t.position);
				// The ray comes from the HUD camera and is limited to 100 units, so only HUD
				// colliders within that range count as touched.
				if (Physics.Raycast (ray, out hit, 100)) {
					touchedObjects[i] = hit.transform.gameObject;
					if (touchedObjects[i] != null) {
						if (touchedObjects[i].name == "DirLeft") {
							// The press flags stop Left and Right from being called again each
							// frame while the finger stays on the arrow. The pressed arrow goes to
							// 0.5 opacity and the other to 0.25.
							if (!scriptJoystick.pressLeft) {
								scriptJoystick.Left();
								Functions.changeOpacity(dirLeft, 0.5f);
								Functions.changeOpacity(dirRight, 0.25f);
							}
						}
						if (touchedObjects[i].name == "DirRight") {
							if (!scriptJoystick.pressRight) {
								scriptJoystick.Right();
								Functions.changeOpacity(dirRight, 0.5f);
								Functions.changeOpacity(dirLeft, 0.25f);
							}
						}
						if (touchedObjects[i].name == "ActionButton") {
							Functions.changeOpacity(action, 0.5f);
						}
						if (touchedObjects[i].name == "PauseButton" || touchedObjects[i].name == "RestartButton") {
							Functions.changeOpacity(touchedObjects[i], 0.75f);
						}
						else {
							// When a different selectable object is touched, the previous
							// highlight is dimmed. Sound, Music, the movement controls, Plus and
							// Minus are left out of this RGB highlighting because they show their
							// state through opacity.
							if (touchedObjects[i] != lastTouched && touchedObjects[i].name != "Sound" && touchedObjects[i].name != "Music" && touchedObjects[i].name != "DirLeft" && touchedObjects[i].name != "DirRight" && touchedObjects[i].name != "ActionButton" && lastTouched.name != "Minus" && lastTouched.name != "Plus") {
								Functions.changeRGB(lastTouched, 0.5f);
							}
							lastTouched = hit.transform.gameObject;
							if (touchedObjects[i] != null && touchedObjects[i].name != "Sound" && touchedObjects[i].name != "Music" && touchedObjects[i].name != "DirLeft" && touchedObjects[i].name != "DirRight" && touchedObjects[i].name != "ActionButton" && touchedObjects[i].name != "Minus" && touchedObjects[i].name != "Plus") {
								Functions.changeRGB(touchedObjects[i], 0.75f);
							}
						}

						if (touchedObjects[i].name == "Minus" || touchedObjects[i].name == "Plus") {
							Functions.changeOpacity(touchedObjects[i], 1f);
						}

						// While customizing, a customize button follows the finger: it is moved to
						// the touch ray's origin point every frame that the finger is over it.
						if (customizingControls && touchedObjects[i].tag == "CustomizeButton") {
							touchedObjects[i].transform.localPosition = ray.GetPoint(0);
						}
					}
				}
				else {
					if (touchedObjects[i] != null) {
						if (touchedObjects[i].name == "Minus" || touchedObjects[i].name == "Plus") {
							Functions.changeOpacity(touchedObjects[i], 0.5f);
						}
						else if (touchedObjects[i].name == "PauseButton" || touchedObjects[i].name == "RestartButton") {
							Functions.changeOpacity(touchedObjects[i], 0.5f);
						}
						else if (touchedObjects[i].name != "DirLeft" && touchedObjects[i].name != "DirRight" && touchedObjects[i].name != "ActionButton") {
							Functions.changeRGB(touchedObjects[i], 0.5f);
						}
						if (touchedObjects[i].name == "ActionButton") {
							Functions.changeOpacity(action, 0.25f);
						}
						touchedObjects[i] = null;
					}
					if (!scriptJoystick.stopped) {
						scriptJoystick.StopMove();
						Functions.changeOpacity(dirLeft, 0.25f);
						Functions.changeOpacity(dirRight, 0.25f);
					}
					Functions.changeOpacity(action, 0.25f);
				}

				// Actions tied to touch-down: selecting a customize button and showing Plus and
				// Minus for it, the touch sound except on the movement controls, and the action
				// button, which fires on press and not on release.
				if (t.phase == TouchPhase.Began) {
					if (touchedObjects[i] != null) {
						if (touchedObjects[i].tag == "CustomizeButton") {
							currentCustomizingButton = touchedObjects[i].name;
							minus.collider.enabled = plus.collider.enabled = true;
							minus.renderer.enabled = plus.renderer.enabled = true;
						}
						if (touchedObjects[i].name != "DirLeft" && touchedObjects[i].name != "DirRight" && touchedObjects[i].name != "ActionButton") {
							core.touchSound();
						}
						if (touchedObjects[i].name == "ActionButton") {
							scriptAction.DoAction();
						}
					}
				}

				// The raycast is repeated at release, so a button acts only if the finger is
				// lifted over it. Dragging off cancels the action.
				if (t.phase == TouchPhase.Ended && Physics.Raycast (ray, out hit, 100)) {
					touchedObjects[i] = hit.transform.gameObject;
					if (touchedObjects[i] != null) {
						if (touchedObjects[i].name == "DirLeft" || touchedObjects[i].name == "DirRight") {
							if (!scriptJoystick.stopped) {
								scriptJoystick.StopMove();
								Functions.changeOpacity(dirLeft, 0.25f);
								Functions.changeOpacity(dirRight, 0.25f);
							}
						}
						if (touchedObjects[i].name == "ActionButton") {
							Functions.changeOpacity(action, 0.25f);
						}
						if (touchedObjects[i].name == "Minus" || touchedObjects[i].name == "Plus") {
							Functions.changeOpacity(touchedObjects[i], 0.5f);
						}
						switch (touchedObjects[i].name) {
							case "PauseButton":
								if (!core.unlockedAll) {
									// Ads are requested only when the game is not fully unlocked
									// and a network is reachable.
									if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
										AdMobUnityPlugin.SetPosition("middle", "bottom");
										AdMobUnityPlugin.ShowAds();
									}
								}
								OpenMenu();
								break;
							case "RestartButton":
								// Each restart increments core.restarted, which verifySkip
								// compares with 2 to decide whether the skip button is shown.
								core.restarted ++;
								verifySkip();
								core.LoadImageEnd();
								AdMobUnityPlugin.HideAds();
								Application.LoadLevel(Application.loadedLevelName);
								break;
							case "GoToMenu":
								core.restarted = 0;
								core.paused = false;
								// Pausing set timeScale to 0, and the scene load does not reset
								// it, so it is put back to 1 here so the menu does not start
								// frozen.
								Time.timeScale = 1;
								AdMobUnityPlugin.HideAds();
								core.LoadSemTocar();
								Application.LoadLevel("main_menu");
								break;
							case "BackToGame":
								if (!core.unlockedAll) {
									AdMobUnityPlugin.HideAds();
								}
								CloseMenu();
								break;
							case "Sound":
								core.ChangeSound();
								if (core.sound) Functions.changeOpacity(sound, 1f);
								else Functions.changeOpacity(sound, 0.5f);
								break;
							case "Music":
								core.ChangeMusic();
								if (core.music) Functions.changeOpacity(music, 1f);
								else Functions.changeOpacity(music, 0.5f);
								break;
							case "Arrow":
								EnableArrow();
								break;
							case "Tilt":
								DisableArrow();
								break;
							// Stages 10 and 30 go to their comic scene until that comic has been
							// viewed. Stage 15 continues only when everything is unlocked and
							// otherwise opens the unlock menu from the main menu. Stage 45 always
							// goes to its comic. Every other stage unlocks the next one in
							// core.fases and loads the next scene in build order.
							case "Next":
								switch (number) {
									case 10:
										if (core.comicsViewed[1]) {
											core.LoadImageEnd();
											Application.LoadLevel(Application.loadedLevel + 1);
										}
										else {
											core.LoadSemTocar();
											Application.LoadLevel("comics_10");
										}
										break;
									case 15:
										if (core.unlockedAll) {
											core.fases[number+1] = true;
											core.restarted = 0;
											core.LoadImageEnd();
											Application.LoadLevel(Application.loadedLevel + 1);
										}
										else {
											core.LoadSemTocar();
											core.goToUnlockMenu = true;
											Application.LoadLevel("main_menu");
										}
										break;
									case 30:
										if (core.comicsViewed[2]) {
											core.LoadImageEnd();
											Application.LoadLevel(Application.loadedLevel + 1);
										}
										else {
											core.LoadSemTocar();
											Application.LoadLevel("comics_30");
										}
										break;
									case 45:
										core.LoadSemTocar();
										Application.LoadLevel("comics_45");
										break;
									default:
										core.fases[number+1] = true;
										core.restarted = 0;
										core.LoadImageEnd();
										Application.LoadLevel(Application.loadedLevel + 1);
										break;
								}
							break;
							case "RestartButtonComplete":
								core.LoadImageEnd();
								Application.LoadLevel(Application.loadedLevelName);
								break;
							case "GoToMenuComplete":
								core.restarted = 0;
								core.LoadSemTocar();
								Application.LoadLevel("main_menu");
								break;
							case "SkipLevel":
							// Same routing as Next, but the following stage is recorded through
							// core.SaveStage and not by setting core.fases directly.
							switch (number) {
								case 10:
									if (core.comicsViewed[1]) {
										core.SaveStage(number+1);
										core.LoadImageEnd();
										Application.LoadLevel(Application.loadedLevel + 1);
									}
									else {
										core.LoadSemTocar();
										Application.LoadLevel("comics_10");
									}
									break;
								case 15:
									if (core.unlockedAll) {
										core.SaveStage(number+1);
										core.restarted = 0;
										core.LoadImageEnd();
										Application.LoadLevel(Application.loadedLevel + 1);
									}
									else {
										core.LoadSemTocar();
										core.goToUnlockMenu = true;
										Application.LoadLevel("main_menu");
									}
									break;
								case 30:
									if (core.comicsViewed[2]) {
										core.SaveStage(number+1);
										core.LoadImageEnd();
										Application.LoadLevel(Application.loadedLevel + 1);
									}
									else {
										core.LoadSemTocar();
										Application.LoadLevel("comics_30");
									}
									break;
								case 45:
									core.LoadSemTocar();
									Application.LoadLevel("comics_45");
									break;
								default:
									core.SaveStage(number+1);
									core.restarted = 0;
									core.LoadImageEnd();
									Application.LoadLevel(Application.loadedLevel + 1);
									break;
							}
							break;
							case "CustomizeControls":
								customizeMenu.SetActiveRecursively(true);
								pauseMenu.SetActiveRecursively(false);
								customizingControls = true;
								break;
							case "Plus":
								IncreaseButton();
								break;
							case "Minus":
								DecreaseButton();
								break;
							case "Back":
								touchedObject = null;
								SaveJoystick();
								break;
							case "Reset":
								ResetJoystick();
								break;
						}
						// After release, pause and restart go back to their resting opacity of
						// 0.5, and the menu buttons to 0.8.
						if (touchedObjects[i].name == "PauseButton" || touchedObjects[i].name == "RestartButton") {
							Functions.changeOpacity(touchedObjects[i], 0.5f);
						}
						if (touchedObjects[i].name == "GoToMenu" || touchedObjects[i].name == "BackToGame") {
							Functions.changeOpacity(touchedObjects[i], 0.8f);
						}
						// Clearing the slot means that the next frame for this finger starts with
						// no stored object.
						touchedObjects[i] = null;
					}
					else if (core.paused) {
						CloseMenu ();
					}
				}
			}
		}
	}

	/// <summary>
	/// Both the live controls and their customize copies get the same saved positions and sizes, so
	/// the customize menu opens showing the current layout. Scale is set only on x and z, and y
	/// stays 1.
	/// </summary>
	void LoadJoystick() {
		dirLeft.transform.localPosition = dirLeftCustom.transform.localPosition = core.savedJoysticks[0];
		dirRight.transform.localPosition = dirRightCustom.transform.localPosition = core.savedJoysticks[1];
		action.transform.localPosition = actionCustom.transform.localPosition = core.savedJoysticks[2];
		dirLeft.transform.localScale = dirRight.transform.localScale = dirLeftCustom.transform.localScale = dirRightCustom.transform.localScale = new Vector3(core.arrowsSize, 1, core.arrowsSize);
		action.transform.localScale = actionCustom.transform.localScale = new Vector3(core.actionSize, 1, core.actionSize);

		Functions.changeOpacity(minus, 0.5f);
		Functions.changeOpacity(plus, 0.5f);
	}

	/// <summary>
	/// The customize copies are the source: dirLeftCustom's x scale is stored for both arrows,
	/// since they are always resized together. After core persists the values, they are applied to
	/// the live controls and the pause menu is shown again.
	/// </summary>
	void SaveJoystick() {
		core.savedJoysticks[0] = dirLeftCustom.transform.localPosition;
		core.savedJoysticks[1] = dirRightCustom.transform.localPosition;
		core.savedJoysticks[2] = actionCustom.transform.localPosition;
		core.arrowsSize = dirLeftCustom.transform.localScale.x;
		core.actionSize = actionCustom.transform.localScale.x;

		core.SaveJoystick();

		dirLeft.transform.localPosition = core.savedJoysticks[0];
		dirRight.transform.localPosition = core.savedJoysticks[1];
		action.transform.localPosition = core.savedJoysticks[2];
		dirLeft.transform.localScale = dirRight.transform.localScale = new Vector3(core.arrowsSize, 1, core.arrowsSize);
		action.transform.localScale = new Vector3(core.actionSize, 1, core.actionSize);

		customizeMenu.SetActiveRecursively(false);
		pauseMenu.SetActiveRecursively(true);
	}

	/// <summary>
	/// Only the customize copies are moved, so a reset takes effect only after SaveJoystick. Plus
	/// and Minus are hidden until another customize button is touched.
	/// </summary>
	void ResetJoystick() {
		dirLeftCustom.transform.localPosition = defaultJoysticks[0];
		dirRightCustom.transform.localPosition = defaultJoysticks[1];
		actionCustom.transform.localPosition = defaultJoysticks[2];

		dirRightCustom.transform.localScale = dirLeftCustom.transform.localScale = new Vector3(defaultArrowsSize, 1, defaultArrowsSize);
		actionCustom.transform.localScale = new Vector3(defaultActionSize, 1, defaultActionSize);

		minus.collider.enabled = plus.collider.enabled = false;
		minus.renderer.enabled = plus.renderer.enabled = false;
	}

	/// <summary>
	/// Each press adds 0.025 to x and z, and this method sets no upper limit. Both arrows always
	/// grow together.
	/// </summary>
	void IncreaseButton() {
		if (currentCustomizingButton == "DirLeftCustom" || currentCustomizingButton == "DirRightCustom") {
			dirLeftCustom.transform.localScale = new Vector3(dirLeftCustom.transform.localScale.x + 0.025f, 1, dirLeftCustom.transform.localScale.z + 0.025f);
			dirRightCustom.transform.localScale = new Vector3(dirRightCustom.transform.localScale.x + 0.025f, 1, dirRightCustom.transform.localScale.z + 0.025f);
		}
		else if (currentCustomizingButton == "ActionCustom") {
			actionCustom.transform.localScale = new Vector3(actionCustom.transform.localScale.x + 0.025f, 1, actionCustom.transform.localScale.z + 0.025f);
		}
	}
	void DecreaseButton() {
		if (currentCustomizingButton == "DirLeftCustom" || currentCustomizingButton == "DirRightCustom") {
			// Each step takes 0.025 away but never goes below 0.2: a scale of 0.21 would become
			// 0.185, which is clamped to 0.2.
			dirLeftCustom.transform.localScale = new Vector3(Mathf.Clamp(dirLeftCustom.transform.localScale.x - 0.025f, 0.2f, 100), 1, Mathf.Clamp(dirLeftCustom.transform.localScale.z - 0.025f, 0.2f, 100));
			dirRightCustom.transform.localScale = new Vector3(Mathf.Clamp(dirRightCustom.transform.localScale.x - 0.025f, 0.2f, 100), 1, Mathf.Clamp(dirRightCustom.transform.localScale.z - 0.025f, 0.2f, 100));
		}
		else if (currentCustomizingButton == "ActionCustom") {
			actionCustom.transform.localScale = new Vector3(Mathf.Clamp(actionCustom.transform.localScale.x - 0.025f, 0.2f, 100), 1, Mathf.Clamp(actionCustom.transform.localScale.z - 0.025f, 0.2f, 100));
		}
	}

	public void HideButtons() {
		buttonsAndTimer.SetActiveRecursively(false);
	}

	public void ShowButtons() {
		// Reactivating the group recursively also turns the arrows back on, so in tilt mode they
		// are hidden again right afterward.
		buttonsAndTimer.SetActiveRecursively(true);
		if (!core.isArrow) {
			HideArrows();
		}
	}

	public void OpenMenu() {
		// With timeScale at 0, time-scaled gameplay stops, but Update still runs, so touches can
		// still work the pause menu.
		Time.timeScale = 0;
		core.paused = true;
		fadeTexture.enabled = true;
		HideButtons();
		pauseMenu.SetActiveRecursively(true);
	}

	public void CloseMenu() {
		// Audio and control-mode choices made in the pause menu are saved before play resumes.
		core.SaveAudio();
		core.SaveControl();
		fadeTexture.enabled = false;
		ShowButtons();
		pauseMenu.SetActiveRecursively(false);
		core.paused = false;
		Time.timeScale = 1;
	}

	/// <summary>
	/// Only the mode flag and the selector opacity change here. The on-screen arrows follow the
	/// mode when CloseMenu calls ShowButtons.
	/// </summary>
	void EnableArrow() {
		core.isArrow = true;
		Functions.changeOpacity(arrow, 1f);
		Functions.changeOpacity(tilt, 0.1f);
	}

	void DisableArrow() {
		core.isArrow = false;
		Functions.changeOpacity(tilt, 1f);
		Functions.changeOpacity(arrow, 0.1f);
	}

	void ShowArrows() {
		dirLeft.active = true;
		dirRight.active = true;
	}

	void HideArrows() {
		dirLeft.active = false;
		dirRight.active = false;
	}

	void verifySkip() {
		// Only stages below 46 are affected. The skip button appears once restarted is 3 or more.
		// Update also forces restarted to 3 when the timer passes 180.
		if (number < 46) {
			if (core.restarted > 2) {
				skipButton.SetActiveRecursively(true);
			}
			else {
				skipButton.SetActiveRecursively(false);
			}
		}
	}
}
