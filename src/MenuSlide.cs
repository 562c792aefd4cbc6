/*
 * Scrolls this object along local z with vertical drags while the main menu's touched object is
 * ImgAchievements, keeping z between menuLimit and 0. Drag distance is divided by a
 * seventh-and-a-half of the screen height, so a full-height swipe moves 7.5 units. The last step
 * is kept in moveFactor, and with no touch it keeps moving the list while shrinking toward zero by
 * Time.deltaTime each frame.
 */
using UnityEngine;

public class MenuSlide : MonoBehaviour {
	
	private float lastTouch;
	public bool touching;
	private bool canUp;
	private bool canDown;
	private bool normalizePosition;
	public float menuLimit;
	public MainMenu scriptMainMenu;
	public float moveFactor;
	
	// Update is called once per frame
	void Update () {
		if (scriptMainMenu.touchedObject!=null && scriptMainMenu.touchedObject.name == "ImgAchievements") {
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Moved) {
					// A step is skipped when it would push further past 0 or menuLimit. If the
					// position is already outside that range, it is snapped back to the nearest
					// bound.
					if (touching && transform.localPosition.z <= 0 && transform.localPosition.z >= menuLimit) {
						if (!((touch.position.y-lastTouch)/(Screen.height / 7.5f) < 0 && transform.localPosition.z >= 0) && !((touch.position.y-lastTouch)/(Screen.height / 7.5f) > 0 && transform.localPosition.z <= menuLimit)) {
					
							transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - (touch.position.y-lastTouch)/(Screen.height / 7.5f));
							moveFactor = (touch.position.y-lastTouch)/(Screen.height / 7.5f);
						}
					} else {
						if (transform.localPosition.z > 0) {
							transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
						} else if (transform.localPosition.z < menuLimit) {
							transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, menuLimit);
						}
					}
					// touching is set only after the first Moved frame, so that frame records
					// lastTouch without moving and the list does not jump from a stale lastTouch.
					touching = true;
					lastTouch = touch.position.y;
				}
				if (touch.phase == TouchPhase.Ended) {
					touching = false;
				}
			} else {
				// For example, a moveFactor of 0.5 at 60 fps loses about 0.0167 per frame, so
				// coasting lasts about 30 frames.
				if (moveFactor >= 0) {
					moveFactor = Mathf.Clamp(moveFactor - Time.deltaTime, 0, 200);
				} else {
					moveFactor = Mathf.Clamp(moveFactor + Time.deltaTime, -200, 0);
				}
				
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, Mathf.Clamp(transform.localPosition.z - moveFactor, menuLimit, 0));
			}
		}
	}
}
