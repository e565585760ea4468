/*
 * Runs an end sequence: 16.5 seconds after Start it shows finalScreen, then 3 seconds later it
 * loads the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalCut : MonoBehaviour {
	public GameObject finalScreen;

	void Start()
	{
		StartCoroutine(final());
	}

	System.Collections.IEnumerator final () {
		yield return new WaitForSeconds (16.5f);
		finalScreen.SetActive(true);
		StartCoroutine(loadMenu());
	}

	System.Collections.IEnumerator loadMenu() {
		yield return new WaitForSeconds (3);
		SceneManager.LoadScene(0);
	}
}
