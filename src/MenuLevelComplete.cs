/*
 * Runs the level-complete screen: localized images, three touch buttons and a staggered star
 * reveal. Start stores Timer's counter as a reference time. Update then instantiates the star
 * prefab at star1, star2 and star3 once 0.2, 0.6 and 0.9 seconds have passed since that reference,
 * up to the count in stars. Return goes to the main menu, retry reloads the current scene, and
 * next loads the following scene by build index, with special cases for fase_10 and fase_30.
 * AnimateNewRecord is a coroutine that blinks the new-record marker.
 */
using UnityEngine;
using System.Collections;

public class MenuLevelComplete : MonoBehaviour {
	
	public int stars;
	public GameObject star;
	public Transform star1;
	public Transform star2;
	public Transform star3;
	private float time;
	private int cont;
	public Timer tempo;
	private GameCore core;
	
	public GUITexture menuReturn;
	public GUITexture menuRetry;
	public GUITexture menuNext;
	public GUITexture newRecord;
	public Texture2D[] imgsPT;
	public Texture2D[] imgsEN;
	public GUITexture background;
	public GUITexture restart;
	public GUITexture next;

	Touch touch;
	
	// Use this for initialization
	void Start () {
		if (GameObject.Find("GameCore") != null ) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		}
		// time holds the counter's value when the screen opens, so the star delays are measured
		// from that moment as tempo.counter rises.
		time = tempo.counter;
		if (core.isPortuguese) {
			background.texture = imgsPT[0];
			restart.texture = imgsPT[1];
			next.texture = imgsPT[2];
		} else {
			background.texture = imgsEN[0];
			restart.texture = imgsEN[1];
			next.texture = imgsEN[2];
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.touchCount != 0) {
			
			// Only the most recent touch is read. Each button shows alpha 0.5 while the touch is
			// over it and 0.25 otherwise, and acts when the touch ends over it.
			touch = Input.GetTouch(Input.touchCount-1);
			if (menuReturn.HitTest(touch.position)) {
				menuReturn.color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
			} else {
				menuReturn.color = new Color (0.5f, 0.5f, 0.5f, 0.25f);
			}
			
			if (menuReturn.HitTest(touch.position) && touch.phase == TouchPhase.Ended) {
				core.touchSound();
				core.LoadSemTocar();
				// From fase_30, the return button goes on to fase_31 instead of the menu.
				if (Application.loadedLevelName == "fase_30") {
					Application.LoadLevel("fase_31");
				} else {
					Application.LoadLevel("main_menu");
				}
			}
			
			if (menuRetry.HitTest(touch.position)) {
				menuRetry.color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
			} else {
				menuRetry.color = new Color (0.5f, 0.5f, 0.5f, 0.25f);
			}
			
			if (menuRetry.HitTest(touch.position) && touch.phase == TouchPhase.Ended) {
				core.touchSound();
				Application.LoadLevel(Application.loadedLevelName);
			}
			
			if (menuNext.HitTest(touch.position)) {
				menuNext.color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
			} else {
				menuNext.color = new Color (0.5f, 0.5f, 0.5f, 0.25f);
			}
			
			if (menuNext.HitTest(touch.position) && touch.phase == TouchPhase.Ended) {
				core.touchSound();
				// fase_10 leads to the quadrinhos10 scene. Every level other than fase_10 and
				// fase_30 loads the next scene in build order, so build order has to match level
				// order.
				if (Application.loadedLevelName == "fase_10") {
					Application.LoadLevel("quadrinhos10");
				} else if (Application.loadedLevelName == "fase_30") {
					core.LoadSemTocar();
					Application.LoadLevel("fase_31");
				} else {
					core.LoadImageEnd();
					Application.LoadLevel(Application.loadedLevel + 1);
				}
			}
		}
		
		// cont counts the stars already spawned, and each check needs the one before it, so stars
		// appear in order and each only once. For example, with stars at 2, star1 spawns at
		// time+0.2 and star2 at time+0.6, and the third never spawns.
		if (stars > 0 && cont == 0 && tempo.counter > time+0.2f) {
			Instantiate(star,star1.position,Quaternion.identity);
			cont++;
		}
		if (stars > 1 && cont == 1 && tempo.counter > time+0.6f) {
			Instantiate(star,star2.position,Quaternion.identity);
			cont++;
		}
		if (stars > 2 && cont == 2 && tempo.counter > time+0.9f) {
			Instantiate(star,star3.position,Quaternion.identity);
			cont++;
		}
	}
	
	/// <summary>
	/// Shows or hides newRecord's renderer by show, then flips it every half second until the
	/// screen goes.
	/// </summary>
	public IEnumerator AnimateNewRecord (bool show) {
		while (true) {
			newRecord.renderer.enabled = show;
			// Each pass holds the current state for 0.5 seconds, so a full on-off blink takes one
			// second.
			yield return new WaitForSeconds(0.5f);
			show = !show;
		}
	}
}
