/*
 * Counts the seconds since the component started and writes them each frame as zero-padded mm:ss
 * into a TextMesh.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	public float counter;
	private float minutes;
	private float seconds;
	
	public TextMesh text;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		counter += Time.deltaTime; 
		// Minutes wrap each hour: a counter of 3725 leaves 125, which shows as 02:05.
		minutes = counter % 3600 / 60;
		seconds = counter % 3600 % 60;
		
		if(Mathf.Floor(minutes) > 9){
			text.text = Mathf.Floor(minutes) + string.Empty;
		}
		else{
			text.text = "0" + Mathf.Floor(minutes);
		}
		
		if(Mathf.Floor(seconds) > 9){
			text.text += ":" + Mathf.Floor(seconds);
		}
		else{
			text.text += ":0" + Mathf.Floor(seconds);
		}
	}
}
