/*
 * Toggles a light from a wall switch, playing a click and rotating the switch part 35 degrees
 * about x when on. In the editor it draws a yellow gizmo line to the light.
 */
using UnityEngine;

public class LightSwitcher : MonoBehaviour {

	public Light target;
	public Transform switchPart;
	public AudioClip switchSound;
	
	public bool lightIsOn;

	// Use this for initialization
	void Start () {
		// At Start the light follows lightIsOn alone, while toggling also needs
		// PowerGenerator.powerGeneratorOn, so a light switched on before the generator runs stays
		// dark.
		target.enabled = lightIsOn;
		if (switchPart != null) {
			switchPart.localEulerAngles = new Vector3(lightIsOn ? 35 : 0, 0, 0);
		}
	}

	public void LightInteract () {
		lightIsOn = !lightIsOn;
		target.enabled = lightIsOn && PowerGenerator.powerGeneratorOn;
		GetComponent<AudioSource>().PlayOneShot(switchSound);
		if (switchPart != null) {
			switchPart.localEulerAngles = new Vector3(lightIsOn ? 35 : 0, 0, 0);
		}
	}

	void OnDrawGizmos () {
		Gizmos.color = Color.yellow;
		if (target != null) {
			Gizmos.DrawLine (transform.position, target.transform.position);
		}
	}

}
