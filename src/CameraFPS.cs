using UnityEngine;

/// <summary>
/// Stage 47 component on the main camera; the exit door turns it off when reached.
/// </summary>
public class CameraFPS : MonoBehaviour {
}
