/*
 * Spins the object about its local z axis at Factor degrees per second.
 */
using UnityEngine;

public class RotateForward : MonoBehaviour {
	
	public float Factor;
	
	void Update () {
		transform.Rotate(Vector3.forward * Time.deltaTime * Factor);
	}
}
