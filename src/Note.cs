/*
 * Shows a note's UI and locks the player, and Escape closes it and unlocks the player. noteShowing
 * is static, so every Note instance reacts to Escape while any note is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Note : MonoBehaviour {

    public GameObject noteUI;
    public static bool noteShowing;
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) && noteShowing) {
			Close();
		}
	}

	public void Close () {
		StartCoroutine(closeFix());
		FindObjectOfType<PlayerController>().UnlockPlayer();
		noteUI.gameObject.SetActive(false);

	}

	public void Open () {
		FindObjectOfType<PlayerController>().LockPlayer();
        noteShowing = true;
		noteUI.gameObject.SetActive(true);
	}

    /// <summary>
    /// noteShowing clears one second after closing, so the camera's note prompt stays hidden for
    /// that time.
    /// </summary>
    IEnumerator closeFix () {
        yield return new WaitForSeconds(1);
        noteShowing = false;
    }
}
