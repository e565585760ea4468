/*
 * Holds scene references to windows and doors and runs bulk checks and actions over the window and
 * exterior door arrays. The counts are cached in Start, so the count properties read zero before
 * Start runs and do not follow later changes to the arrays.
 */
using UnityEngine;

public class DoorManager : MonoBehaviour {
	
	public WindowOpening[] sceneWindows;
	public DoorOpening[] exteriorDoors;
	public DoorOpeningInterior[] interiorDoors;

	int c_windowsCount;
	int c_exteriorDoorsCount;

	public int windowsCount {
		get {
			return c_windowsCount;
		}
	}

	public int exteriorDoorsCount {
		get {
			return c_exteriorDoorsCount;
		}
	}


	void Start () {
		c_exteriorDoorsCount = exteriorDoors.Length;
		c_windowsCount = sceneWindows.Length;
	}

	/// <summary>
	/// Returns true only if every exterior door's state equals `oppened`, and an empty array
	/// returns true.
	/// </summary>
	public bool CheckAllExteriorDoors (bool oppened) {
		for (int i = 0; i < exteriorDoors.Length; i++) {
			if (exteriorDoors[i].doorOppened != oppened)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Like the door check, this stops at the first window that does not match.
	/// </summary>
	public bool CheckAllWindows (bool oppened) {
		for (int i = 0; i < sceneWindows.Length; i++) {
			if (sceneWindows[i].windowOppened != oppened) {
				print (i);
				return false;
			}
		}
		return true;
	}

	public void OpenRandomWindows () {
		for (int i = 0; i < sceneWindows.Length; i++) {
			if (!sceneWindows[i].windowOppened) {
				// Each closed window opens with probability about 0.35 per call, so repeated calls
				// open more windows over time.
				if (Random.value > 0.65f) {
					sceneWindows[i].OpenWindow();
				}
			}
		}
	}

	public void OpenAllExteriorDoors () {
		for (int i = 0; i < exteriorDoors.Length; i++) {
			if (!exteriorDoors[i].doorOppened) {
				exteriorDoors[i].InteractDoor();
				
			}
		}
	}

	public void LockAllDoors () {
		foreach (var door in exteriorDoors) {
			door.locked = true;
		}
	}
	public void BreakAllDoors () {
		foreach (var door in exteriorDoors) {
			Destroy(door.gameObject);
		}
	}
}
