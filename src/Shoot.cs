/*
 * Moves the shot along its local down axis at 10 units per second and destroys it when it enters a
 * collider tagged wall.
 */
using UnityEngine;

public class Shoot : MonoBehaviour {
	
	public GameObject EMP;
	
	GameObject EMPClone;
	public bool isBlue;
	private bool EMPchance = true;
	
	void Update () {
		transform.Translate(Vector3.down * Time.deltaTime * 10);
	}
	
	void OnTriggerEnter(Collider other){
		if(other != null){
			if((other.tag == "wall")){
				Destroy(gameObject);
			}
		}
	}
}
