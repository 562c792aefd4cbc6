/*
 * Opens the options panel and switches the game language. At Start and after each language change,
 * guiMenu gets ptTextures or enTextures by matching index, following GameCore's isPortuguese flag.
 * A touch beginning on any element of guis toggles that flag and sets changeLanguage, so the
 * textures refresh in the same frame. While openMenu is set, the panel runs the same opening
 * animation as MenuFases and then re-enables taps here, on OkButton and on Fases.
 */
using UnityEngine;

public class MenuOptions : MonoBehaviour {
	
	public GameObject mainMenu;
	public bool openMenu;
	public OkButton scriptOkButton;
	public Fases scriptFases;
	public GUITexture[] guiMenu;
	public Texture2D[] enTextures;
	public Texture2D[] ptTextures;
	public GUITexture[] guis;
	private GameCore core;
	public bool changeLanguage;
	public bool podeClicar;
	public GameObject guiFeint;
	
	// Use this for initialization
	void Start () {
		core = GameObject.Find("GameCore").GetComponent<GameCore>();
		
		if (core.isPortuguese) {
			// ptTextures and enTextures need at least as many entries as guiMenu, since index i is
			// read from them for every element.
			for (int i=0; i<guiMenu.Length; i++) {
				guiMenu[i].texture = ptTextures[i];
			}
		} else {
			for (int i=0; i<guiMenu.Length; i++) {
				guiMenu[i].texture = enTextures[i];
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// A tap beginning on a language button while the panel takes taps switches the language.
		if (Input.touchCount > 0 && podeClicar) {
			Touch t = Input.GetTouch(Input.touchCount - 1);
			// Only TouchPhase.Began counts, so a held finger toggles the language once rather than
			// every frame.
			for (int i=0; i<guis.Length; i++) {
				if (guis[i].HitTest(t.position) && t.phase == TouchPhase.Began) {
					core.isPortuguese = !core.isPortuguese;
					changeLanguage = true;
				}
			}
		}
		
		// changeLanguage is used and cleared in the same frame it is set, because this check comes
		// after the touch handling.
		if (changeLanguage) {
			if (core.isPortuguese) {
				for (int i=0; i<guiMenu.Length; i++) {
					guiMenu[i].texture = ptTextures[i];
				}
			} else {
				for (int i=0; i<guiMenu.Length; i++) {
					guiMenu[i].texture = enTextures[i];
				}
			}
			changeLanguage = false;
		}
		
		if (openMenu) {
			// Taps on this panel stay off during the animation, so the language cannot change
			// while the panel opens.
			podeClicar = false;
			scriptFases.podeClicar = false;
			guiFeint.transform.position = new Vector3(Mathf.Clamp(guiFeint.transform.position.x - 0.005f, -0.12f, 0f), guiFeint.transform.position.y, guiFeint.transform.position.z);
			if (guiFeint.transform.position.x <= -0.12f) {
				// mainMenu's height falls by 0.1 down to 0.01, then its width by 0.1 down to 0,
				// with positions shifting by half of each step.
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
				// This panel grows in width by 0.06 until it is exactly 1, then in height by 0.1
				// until it reaches 1.
				if (transform.localScale.x == 1f) {
					transform.localScale = new Vector3(transform.localScale.x, Mathf.Clamp(transform.localScale.y + 0.1f, 0f, 1f), transform.localScale.z);
					transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y - 0.05f, 0f, 0.5f), transform.position.z);
				} else {
					transform.localScale = new Vector3(Mathf.Clamp(transform.localScale.x + 0.06f, 0f, 1f), transform.localScale.y, transform.localScale.z);
					transform.position = new Vector3(Mathf.Clamp(transform.position.x - 0.03f, 0f, 0.5f), transform.position.y, transform.position.z);
				}
				// At full height openMenu ends, and podeClicar is turned back on here, on OkButton
				// and on Fases.
				if (transform.localScale.y == 1f) {
					podeClicar = true;
					openMenu = false;
					scriptOkButton.podeClicar = true;
					scriptFases.podeClicar = true;
				}
			}
		}
	}
}
