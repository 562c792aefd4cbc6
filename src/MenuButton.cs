/*
 * Closes the stage-select panel (this object's parent) and brings back the main menu, started by
 * Escape or by a tap that ends on this button while podeClicar is set. While closeMenuFases holds,
 * each frame the parent first shrinks in height to 0.01 and then in width to 0. After that,
 * mainMenu is reactivated and grows in width to 1 and then in height to 1. Once mainMenu reaches
 * full height, guiFeint slides right to x 0, and only then does the main menu take taps again and
 * the panel get deactivated. MenuFases runs the mirror steps to open the panel.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {
	
	public GameObject mainMenu;
	public bool closeMenuFases;
	public bool podeClicar;
	public StartGame scriptPlay;
	public Fases scriptFases;
	private GUITexture gui;
	public GameObject selected_button;
	public GUIText time;
	public GUITexture[] guiTextures;
	public GameObject[] guiObj;
	public GameObject guiFeint;
	public MainMenu scriptMainMenu;
	public GUITexture stars;
	private GameCore core;
	// Use this for initialization
	void Start () {
		if (GameObject.Find("GameCore") != null ) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		gui = GetComponent<GUITexture>();
	}
	
	// Update is called once per frame
	void Update () {
		// Escape acts like a finished tap on the button. podeClicar gates both and is cleared
		// here, so the close starts only once.
		if (Input.GetKeyDown(KeyCode.Escape) && podeClicar) {
			core.touchSound();
			// Setting x to 10 places selected_button far outside the 0–1 viewport range used by
			// GUI elements. stageSelected is reset to 0 and the star texture is cleared, so the
			// panel reopens with nothing chosen.
			selected_button.transform.position = new Vector3(10f, selected_button.transform.position.y, selected_button.transform.position.z);
			selected_button.guiTexture.enabled = false;
			closeMenuFases = true;
			podeClicar = false;
			time.enabled = false;
			scriptFases.stageSelected = 0;
			stars.texture = null;
		}
		
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(Input.touchCount-1);
			// The sound plays when the press begins, but the close fires only when the finger
			// lifts over the button, so sliding off before release does nothing.
			if (gui.HitTest(touch.position) && touch.phase == TouchPhase.Began && podeClicar) {
				core.touchSound();
			}
			if (gui.HitTest(touch.position) && touch.phase == TouchPhase.Ended && podeClicar) {
				selected_button.transform.position = new Vector3(10f, selected_button.transform.position.y, selected_button.transform.position.z);
				selected_button.guiTexture.enabled = false;
				closeMenuFases = true;
				podeClicar = false;
				time.enabled = false;
				scriptFases.stageSelected = 0;
				stars.texture = null;
			}
		}
		if (closeMenuFases) {
			// Fases stays untappable for the whole animation. It is turned back on once mainMenu
			// reaches full height.
			scriptFases.podeClicar = false;
			// This is a two-phase collapse. Height drops 0.1 per frame, clamped at 0.01, while y
			// shifts 0.05, half the scale step. Once height sits exactly at that floor, width
			// drops the same way to 0. Starting from 1, height takes about 10 frames and width
			// about 10 more.
			if (transform.parent.localScale.y == 0.01f) {
				transform.parent.localScale = new Vector3(Mathf.Clamp(transform.parent.localScale.x - 0.1f, 0f, 1f), transform.parent.localScale.y, transform.parent.localScale.z);
				transform.parent.position = new Vector3(Mathf.Clamp(transform.parent.position.x + 0.05f, 0f, 0.5f), transform.parent.position.y, transform.parent.position.z);
			} else {
				transform.parent.localScale = new Vector3(transform.parent.localScale.x, Mathf.Clamp(transform.parent.localScale.y - 0.1f, 0.01f, 1f), transform.parent.localScale.z);
				transform.parent.position = new Vector3(transform.parent.position.x, Mathf.Clamp(transform.parent.position.y + 0.05f, 0f, 0.5f), transform.parent.position.z);
			}
			// A width of 0 marks the panel as fully collapsed. From here mainMenu grows in width
			// by 0.06 per frame until it clamps at 1, then in height by 0.1, each step moving its
			// position by half the step.
			if (transform.parent.localScale.x == 0f) {
				mainMenu.SetActiveRecursively(true);
				if (mainMenu.transform.localScale.x == 1f) {
					mainMenu.transform.localScale = new Vector3(mainMenu.transform.localScale.x, Mathf.Clamp(mainMenu.transform.localScale.y + 0.1f, 0f, 1f), mainMenu.transform.localScale.z);
					mainMenu.transform.position = new Vector3(mainMenu.transform.position.x, Mathf.Clamp(mainMenu.transform.position.y - 0.05f, 0f, 0.5f), mainMenu.transform.position.z);
				} else {
					mainMenu.transform.localScale = new Vector3(Mathf.Clamp(mainMenu.transform.localScale.x + 0.06f, 0f, 1f), mainMenu.transform.localScale.y, mainMenu.transform.localScale.z);
					mainMenu.transform.position = new Vector3(Mathf.Clamp(mainMenu.transform.position.x - 0.03f, 0f, 0.5f), mainMenu.transform.position.y, mainMenu.transform.position.z);
				}
				if (mainMenu.transform.localScale.y == 1f) {
					// guiFeint moves 0.005 per frame toward 0, so starting from -0.12 it needs
					// about 24 frames.
					guiFeint.transform.position = new Vector3(Mathf.Clamp(guiFeint.transform.position.x + 0.005f, -0.12f, 0f), guiFeint.transform.position.y, guiFeint.transform.position.z);
					scriptFases.podeClicar = true;
				}
				
				// closeMenuFases is cleared before the parent is deactivated. Deactivating the
				// parent also deactivates this child, which stops this Update from running.
				if (guiFeint.transform.position.x == 0f) {
					scriptMainMenu.podeClicar = true;
					closeMenuFases = false;
					transform.parent.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
}
