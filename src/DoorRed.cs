/*
 * When a "tiro" object enters, destroys it and this collider, plays the Open animation and
 * optional sound, then raises the second material's alpha toward 0.5.
 */
using UnityEngine;

public class DoorRed : MonoBehaviour {
	
	private bool acendendo;
	public GameObject portaMat;
	private GameCore core;
	/// <summary>
	/// Starts as an all-zero Color, so the material is written as black while its alpha climbs 0.01
	/// per frame, reaching 0.5 in about 50 frames.
	/// </summary>
	private Color alpha;
	private bool hasAnimated;
	
	void Start() {
		 if (GameObject.Find("GameCore") != null) {
			core = GameObject.Find("GameCore").GetComponent<GameCore>();
		 }
	}
	
	void Update() {
		
		if (acendendo) {
			if (!hasAnimated) {
				animation.Play("Open");
				hasAnimated = true;
			}
			alpha.a+=0.01f;
			if (portaMat.renderer.materials[1].color.a < 0.5) {
				portaMat.renderer.materials[1].color = alpha;
			}
			
			if (portaMat.renderer.materials[1].color.a >= 0.5) {
				acendendo = false;
			}
		}
	}
		
	void OnTriggerEnter(Collider other) {
		if (other != null && other.tag == "tiro") {
			Destroy(other.gameObject);
			Destroy(collider);
			acendendo = true;
			
			if (core != null && core.sound) {
				audio.PlayOneShot(audio.clip);
			}
			
		}
	}
}
