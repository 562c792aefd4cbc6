/*
 * Runs a two-button screen. Each frame it casts a ray from the HUD camera through the mouse,
 * brightens the hit object and dims the one hovered before it. A click on GoToFacebook opens an
 * external page, and a click on StayOnSite loads the next scene. Start swaps in the Portuguese
 * button textures when GameCore asks for them and stops GameCore's audio.
 */
using UnityEngine;

public class Solvovex : MonoBehaviour {
	
	private GameCore core;
	
	public Camera cameraHud;
	
	public Texture2D goToFacebookPt;
	public Texture2D stayOnSitePt;
	public MeshRenderer goToFacebook;
	public MeshRenderer stayOnSite;
	
	public GameObject touchedObject;

	private RaycastHit hit;
	
	// Use this for initialization
	void Start () {
		if(GameObject.Find("GameCore")!=null){
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		if(core.isPortuguese)
		{
			goToFacebook.material.mainTexture = goToFacebookPt;
			stayOnSite.material.mainTexture = stayOnSitePt;
		}
		core.audio.Stop();
	}
	
	// Update is called once per frame
	void Update () {
		Ray ray = cameraHud.ScreenPointToRay (Input.mousePosition);
		
		if( Physics.Raycast (ray, out hit, 100 ) ){
			// The old object is dimmed only when the hit changes, so hovering one object keeps it
			// bright.
			if(touchedObject!=null && touchedObject != hit.transform.gameObject){
				Functions.changeRGB(touchedObject, 0.5f);				
			}
			touchedObject = hit.transform.gameObject;
			if(touchedObject != null){
				Functions.changeRGB(touchedObject, 0.7f);				
			}
			
			if(touchedObject.name == "GoToFacebook" && Input.GetMouseButtonDown(0)){
				if(core.sound){
					core.touchSound();
				}
				Application.OpenURL("http://social.example/gameapp");
			}
			
			if(touchedObject.name == "StayOnSite" && Input.GetMouseButtonDown(0)){
				// The first entry of comicsViewed decides between main_menu and comics_first.
				if(core.comicsViewed[0]){
					core.LoadSemTocar();
					Application.LoadLevel("main_menu");
				}
				else{
					core.LoadSemTocar();
					Application.LoadLevel("comics_first");
				}
			}
		}
		else{
			// When the ray hits nothing, the last hovered object is dimmed and forgotten.
			if(touchedObject!=null){
				Functions.changeRGB(touchedObject, 0.5f);
				touchedObject = null;
			}
		}
	}
}
