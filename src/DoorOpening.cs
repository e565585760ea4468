using UnityEngine;

/// <summary>
/// Opens and closes through its Animator. DoorManager sets locked; Enemy reads it and breaks a
/// locked door instead of opening it.
/// </summary>
public class DoorOpening : MonoBehaviour {

	public Animator doorAnim;
	public bool locked;
	bool oppened;

	public bool doorOppened {
		get {
			return oppened;
		}
	}

	public void InteractDoor () {
		if (!oppened) {
			OpenDoor();
		} else {
			CloseDoor();
		}
	}

	public void OpenDoor () {
		if (oppened)
			return;

		oppened = true;
		doorAnim.Play("Open");
	}

	public void CloseDoor () {
		if (!oppened)
			return;

		oppened = false;
		doorAnim.Play("Close");
	}
}
