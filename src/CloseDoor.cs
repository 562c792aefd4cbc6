/*
 * When an object tagged cbot enters this trigger and the linked door is open, it plays the door's
 * Close animation and sound, then clears opened so later entries do nothing.
 */
using UnityEngine;

public class CloseDoor : MonoBehaviour
{
	public DoorWhite door;
	
	void OnTriggerEnter (Collider other)
	{
		if(other.tag == "cbot")
		{
			if(door.opened)
			{
				door.animation.CrossFade("Close");
				if(door.core != null)
				{
					if(door.core.sound)
					{
						door.audio.PlayOneShot(door.audio.clip);
					}
				}
				door.opened = false;
			}
		}
	}
}
