/*
 * Opens the stage-select panel held by this object and keeps its background and start images in
 * the language GameCore selects. While openMenu is set, each frame guiFeint slides left to -0.12.
 * mainMenu then collapses in height to 0.01 and in width to 0 and is deactivated, and this panel
 * grows in width to 1 and then in height to 1. At full height the selection marker and time text
 * appear, and MenuButton and Fases take taps again.
 */
using UnityEngine;

public class MenuFases : MonoBehaviour {
	
	public GameObject mainMenu;
	public bool openMenu;
	public MenuButton scriptMenuButton;
	public Fases scriptFases;
	public GUIText time;
	public GameObject selected_button;
	public GameObject guiFeint;
	public Texture2D[] imgsPT;
	public Texture2D[] imgsEN;
	public GUITexture background;
	public GUITexture start;
	private GameCore core;
	
	// Use this for initialization
	void Start () {
		core = GameObject.Find("GameCore").GetComponent<GameCore>();
	}
	
	// Update is called once per frame
	void Update () {
		// Textures are reassigned every frame, so a language change made elsewhere shows at once.
		// In both arrays, index 0 is the background and index 1 the start button.
		if (core.isPortuguese) {
			background.texture = imgsPT[0];
			start.texture = imgsPT[1];
		} else {
			background.texture = imgsEN[0];
			start.texture = imgsEN[1];
		}
		
		if (openMenu) {
			scriptFases.podeClicar = false;
			guiFeint.transform.position = new Vector3(Mathf.Clamp(guiFeint.transform.position.x - 0.005f, -0.12f, 0f), guiFeint.transform.position.y, guiFeint.transform.position.z);
			// The collapse of mainMenu waits until guiFeint reaches its -0.12 clamp, which takes
			// about 24 frames at 0.005 per frame.
			if (guiFeint.transform.position.x <= -0.12f) {
				if (mainMenu.transform.localScale.y == 0.01f) {
					mainMenu.transform.localScale = new Vector3(Mathf.Clamp(mainMenu.transform.localScale.x - 0.1f, 0f, 1f), mainMenu.transform.localScale.y, mainMenu.transform.localScale.z);
					mainMenu.transform.position = new Vector3(Mathf.Clamp(mainMenu.transform.position.x + 0.05f, 0f, 0.5f), mainMenu.transform.position.y, mainMenu.transform.position.z);
				} else {
					mainMenu.transform.localScale = new Vector3(mainMenu.transform.localScale.x, Mathf.Clamp(mainMenu.transform.localScale.y - 0.1f, 0.01f, 1f), mainMenu.transform.localScale.z);
					mainMenu.transform.position = new Vector3(mainMenu.transform.position.x, Mathf.Clamp(mainMenu.transform.position.y + 0.05f, 0f, 0.5f), mainMenu.transform.position.z);
				}
			}
		
			if (mainMenu.transform.localScale.x == 0f) {
				mainMenu.SetActiveRecursively(false);
				// Growth is two-phase: width rises by 0.06 until it is exactly 1, then height by
				// 0.1. Position moves by half of each step.
				if (transform.localScale.x == 1f) {
					transform.localScale = new Vector3(transform.localScale.x, Mathf.Clamp(transform.localScale.y + 0.1f, 0f, 1f), transform.localScale.z);
					transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y - 0.05f, 0f, 0.5f), transform.position.z);
				} else {
					transform.localScale = new Vector3(Mathf.Clamp(transform.localScale.x + 0.06f, 0f, 1f), transform.localScale.y, transform.localScale.z);
					transform.position = new Vector3(Mathf.Clamp(transform.position.x - 0.03f, 0f, 0.5f), transform.position.y, transform.position.z);
				}
				// Clearing openMenu here ends the animation, and the panel stays at full size.
				if (transform.localScale.y == 1f) {
					selected_button.guiTexture.enabled = true;
					time.enabled = true;
					openMenu = false;
					scriptMenuButton.podeClicar = true;
					scriptFases.podeClicar = true;
				}
			}
		}
	}
}
