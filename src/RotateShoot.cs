/*
 * Spins the object about its local y axis at a fixed 800 degrees per second.
 */
using UnityEngine;

public class RotateShoot : MonoBehaviour {
	
	void Update () {
		transform.Rotate(Vector3.up * 800 * Time.deltaTime);
	}
}
