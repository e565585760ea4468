/*
 * Sets the static lighterThrowed flag once the object touches anything tagged Floor. Nothing here
 * resets it.
 */
using UnityEngine;

public class Lighter : MonoBehaviour {

    public static bool lighterThrowed;

    void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "Floor") {
			lighterThrowed = true;
		}
	}
}
