using UnityEngine;

public class RepositionHUD : MonoBehaviour
{
    float multiplier;
    //Sets the native ratio for this bar (at the time of designing it)
    public float nativeRatio = 1.5f;

    // Start is called just before any of the
    // Update methods is called the first time.
    void Start () {
        //Calculates the multiplier for the X location based on the current location and the native ratio
        multiplier = transform.position.x / nativeRatio;

        //Calculates the new X location based on the current ratio and the natio ratio multiplier
        float currentRatio = (float)Screen.width / Screen.height;
        Vector3 pos = transform.position;
        // x scales with the screen aspect ratio against the design ratio. With a ratio of 1.5, x
        // 0.6 becomes 0.6 / 1.5 * 1.78 ≈ 0.71 on 16:9. This runs only in Start, so later
        // resolution changes are not followed.
        pos.x = currentRatio * multiplier;
        transform.position = pos;
    }

    void Update () {
    }
}
