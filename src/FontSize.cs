/*
 * Picks a GUIText font for the screen width once at start. Exact widths from 320 to 1280 map to
 * fonts 0 to 8, and other widths fall into ranges.
 */
using UnityEngine;

public class FontSize : MonoBehaviour {
	
	private int width;
	public Font[] fonts;//0 = 320x; 1 = 400; 2 = 432; 3 = 480; 4 = 800x480; 5 = 854x480; 6=940x540; 7=1024x600; 8=1280x720;
	
	// Use this for initialization
	void Start () {
		width = Screen.width;

		switch (Screen.width) {
			case 320:
				guiText.font = fonts[0];
				break;
			case 400:
				guiText.font = fonts[1];
				break;
			case 432:
				guiText.font = fonts[2];
				break;
			case 480:
				guiText.font = fonts[3];
				break;
			case 800:
				guiText.font = fonts[4];
				break;
			case 854:
				guiText.font = fonts[5];
				break;	
			case 940:
				guiText.font = fonts[6];
				break;	
			case 1024:
				guiText.font = fonts[7];
				break;
			case 1280:
				guiText.font = fonts[8];	
				break;
			default:
				
				// For example, width 900 takes fonts[5], 1100 takes fonts[7] and 1920 takes
				// fonts[8]. An unlisted width below 854, such as 600, keeps the current font.
				if (width>=854 && width<=940) {
					guiText.font = fonts[5];//854
				}else if (width>=940 && width<=1024) {
					guiText.font = fonts[6];
				}else if (width>=1024 && width<=1280) {
					guiText.font = fonts[7];//1024
				}else if (width>=1280) {
					guiText.font = fonts[8];//1280
				}
				break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
