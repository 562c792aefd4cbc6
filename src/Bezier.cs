using UnityEngine;

/// <summary>
/// Stage 47 component on the exit door, which turns it off when reached.
/// </summary>
public class Bezier : MonoBehaviour {
}
