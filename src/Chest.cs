/*
 * Tracks whether a chest is open and plays its open or close animation. Requests are ignored while
 * layer 0 of the Animator is mid-transition or the chest is already in the asked-for state.
 */
using UnityEngine;

public class Chest : MonoBehaviour {
	
	public Animator chestAnim;
	bool oppened;

	public bool chestOppened {
		get {
			return oppened;
		}
	}

	public void Interact() {
		if (!oppened) {
			Open();
		} else {
			Close();
		}
	}

	public void Open () {
		if (chestAnim.IsInTransition(0) || oppened)
			return;

		oppened = true;
		chestAnim.Play("OpenChest");
	}
	
	public void Close () {
		if (chestAnim.IsInTransition(0) || !oppened)
			return;
		
		oppened = false;
		chestAnim.Play("CloseChest");
	}
}
