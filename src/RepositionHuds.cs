using UnityEngine;

public class RepositionHuds : MonoBehaviour
{
    float multiplier;
    //Sets the native ratio for this bar (at the time of designing it)
    public float nativeRatio = 1.5f;
	/// <summary>
	/// Each hud's x is rescaled once in Start by currentRatio / nativeRatio. For example, x 0.9
	/// becomes 0.8 on a 4:3 screen.
	/// </summary>
	public Transform[] huds;

    // Start is called just before any of the
    // Update methods is called the first time.
    void Start () {
        //Calculates the multiplier for the X location based on the current location and the native ratio
		foreach(Transform hud in huds){
			// multiplier is overwritten for every hud and only used within that iteration.
			multiplier = hud.position.x / nativeRatio;
			
	        //Calculates the new X location based on the current ratio and the natio ratio multiplier
	        float currentRatio = (float)Screen.width / Screen.height;
	        Vector3 pos = hud.position;
	        pos.x = currentRatio * multiplier;
	        hud.position = pos;
		}
    }

    void Update () {
    }
}
