/*
 * Opens a DoorWhite when a collider tagged cbot enters this trigger and closes it when one leaves.
 * The door's opened flag keeps either animation and its sound from repeating.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour
{
	
	public DoorWhite door;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	void OnTriggerEnter (Collider other)
	{
		if ((other != null) && (other.tag == "cbot") && !door.opened) {
			door.animation.CrossFade ("Open");
			if ((door.core != null) && (door.core.sound)) {
				door.audio.PlayOneShot (door.audio.clip);
			}
			door.opened = true;
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if ((other != null) && (other.tag == "cbot") && door.opened) {
			door.animation.CrossFade ("Close");
			if ((door.core != null) && (door.core.sound)) {
				door.audio.PlayOneShot (door.audio.clip);
			}
			door.opened = false;
		}
	}

}
