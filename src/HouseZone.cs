/*
 * A trigger volume that keeps the static playerInsideHouse flag true while a Player-tagged
 * collider is inside. Enemy reads this flag to choose its chase speed.
 */
using UnityEngine;

public class HouseZone : MonoBehaviour {

    public static bool playerInsideHouse;

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			playerInsideHouse = true;
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.tag == "Player") {
			playerInsideHouse = false;
		}
	}
}
