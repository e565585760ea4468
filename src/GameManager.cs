/*
 * Static helpers that spawn a temporary positional sound or load the two ending scenes by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

	public static void CreateSound (AudioClip clip, Vector3 position, float distance) {
		var soundObject = new GameObject(clip.name);
		soundObject.transform.position = position;
		AudioSource audioSource = soundObject.AddComponent<AudioSource>();
		audioSource.clip = clip;
		// The minimum distance is a third of the maximum. For example, distance 30 gives full
		// volume within 10 units, falling linearly to silence at 30.
		audioSource.minDistance = distance / 3;
		audioSource.maxDistance = distance;
		audioSource.spatialBlend = 1;
		audioSource.rolloffMode = AudioRolloffMode.Linear;
		audioSource.Play();
		// The sound object removes itself once the clip's length has passed.
		Destroy(soundObject, clip.length);
	}

	public static void LoadCinematic () {
		SceneManager.LoadScene("Final");
	}

	public static void LoadFireCinematic () {
		SceneManager.LoadScene("Final2");
	}
}
