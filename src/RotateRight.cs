/*
 * Spins the object about its local y axis at Factor degrees per second.
 */
using UnityEngine;

public class RotateRight : MonoBehaviour {
	
	public float Factor;
	
	void Update () {
		transform.Rotate(Vector3.up * Time.deltaTime * Factor);
	}
}
