/*
 * Sizes the background to the screen at start, with x scale twice the aspect ratio, for example
 * 3.56 at 1920x1080.
 */
using UnityEngine;

public class UnlockAll : MonoBehaviour {
	
	public Texture2D backgroundEn;
	public Texture2D backgroundPt;
	public Texture2D unlockEn;
	public Texture2D unlockPt;
	public Texture2D noThanksEn;
	public Texture2D noThanksPt;
	public Transform background;
	
	void Start () {
		background.localScale = new Vector3(((float)Screen.width / Screen.height) * 2, 1, 2);
	}
	
	void Update () {
	}
}
