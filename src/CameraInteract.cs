/*
 * Casts a ray each frame from the camera along its forward direction, up to `distance` units
 * against the `mask` layers, and picks an interaction prompt from the hit collider's tag. Pressing
 * E performs that tag's action. Prompts go through the `msg` setter, which adds the localized
 * "press" prefix, while branches that clear the prompt write messageText directly. A non-empty
 * static overrideMsg skips the raycast and shows only that text, so other scripts can take over
 * the prompt. Several pickups set static PlayerController flags and destroy the hit object, while
 * doors, switches, chests and notes get messages or method calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraInteract : MonoBehaviour {

	public LayerMask mask;
	public Text messageText, printText;
	/// <summary>
	/// Shared by every instance because it is static. Any instance's Start resets it to empty, and
	/// while it is non-empty Update shows it instead of raycasting.
	/// </summary>
	public static string overrideMsg;

	const string pressMsg = "press";


	public float distance = 3;

	/// <summary>
	/// Write-only. Assigning X shows the localized "press" text followed directly by X, and no
	/// separator is added here.
	/// </summary>
	string msg {
		set {
			messageText.text = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning(pressMsg, MenuUI.gameLanguage) + value;
		}
	}

	void Start () {
		overrideMsg = string.Empty;
	}
	
	public void Update () {

		// Only Start resets the override, so it stays until other code sets it back to
		// string.Empty.
		if (overrideMsg != string.Empty)
		{
			// The override text also goes through `msg`, so it gets the "press" prefix too.
			msg = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning(overrideMsg, MenuUI.gameLanguage);
			return;
		}

		RaycastHit hit;
		Ray cameraRay = new Ray (transform.position, transform.forward);

		// A miss (nothing on the mask layers within `distance`) falls to the final else and clears
		// the prompt.
		if (Physics.Raycast (cameraRay, out hit, distance, mask)) {
			string tag = hit.collider.tag;
			GameObject target = hit.collider.gameObject;
			//DOOR
			if (tag == "Door") {
				msg = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning("open/close the door", MenuUI.gameLanguage);
				// GetKeyDown is true only on the frame the key goes down, so holding E triggers
				// each action once per press.
				if (Input.GetKeyDown (KeyCode.E)) {
					// SendMessage calls InteractDoor on whatever component of the hit object
					// defines it.
					target.SendMessage ("InteractDoor");
				}
				//SWITCHER
			} else if (tag == "Switcher") {
				
				// The prompt shows the switch state before the press, and LightInteract does the
				// actual toggle.
				if (target.GetComponent<LightSwitcher> ().lightIsOn) {  	
					msg = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning (
						"turn off the light",
						MenuUI.gameLanguage
					);

				} else {					
					msg = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning (
						"turn on the light",
						MenuUI.gameLanguage
					);
				}

				if (Input.GetKeyDown (KeyCode.E)) {
					target.SendMessage ("LightInteract");
				}
				
				//GENERATOR
			} else if (tag == "PowerGenerator") {

				// Once the generator runs, the prompt is cleared and E does nothing.
				if (!PowerGenerator.powerGeneratorOn) {
					msg = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning (
						"turn on the generator",
						MenuUI.gameLanguage
					);
					if (Input.GetKeyDown (KeyCode.E)) {
						target.GetComponent<PowerGenerator> ().SetPowerGenerator (true);
					}
				} else {
					messageText.text = string.Empty;
				}
				
				//KNIFE
			} else if (tag == "Knife") {
				msg = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning ("take the knife", MenuUI.gameLanguage);
				if (Input.GetKeyDown (KeyCode.E)) {
					PlayerController.haveKnife = true;
					Destroy (target);
				}
				
				//BACKPACK
			} else if (tag == "Backpack") {
				msg = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning ("take the backpack", MenuUI.gameLanguage);
				if (Input.GetKeyDown (KeyCode.E)) {
					
					Destroy (target);
				}
				
				//KEY
			} else if (tag == "Keys") {
				msg = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning ("take the key", MenuUI.gameLanguage);
				if (Input.GetKeyDown (KeyCode.E)) {
					Destroy (target);
				}
			} else if (tag == "KeysSpecial") {
				// Unlike the plain "Keys" tag, this branch sets haveKeys, which the SpecialDoor
				// branch checks.
				msg = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning ("take the key", MenuUI.gameLanguage);
				if (Input.GetKeyDown (KeyCode.E)) {
					Destroy (target);
					PlayerController.haveKeys = true;
				}

				//DRAWER
			} else if (tag == "Drawer") {
			 	msg = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning("open drawer", MenuUI.gameLanguage);
				if (Input.GetKeyDown(KeyCode.E)) {
					// Enabling the Animator starts its animation, and nothing here turns it off
					// again.
					target.GetComponent<Animator>().enabled = true;
				}

				//CHEST
			} else if (tag == "Chest") {
				msg = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning("chest interact", MenuUI.gameLanguage);
				if (Input.GetKeyDown(KeyCode.E)) {
					target.GetComponent<Chest>().Interact();

				}

				//NOTE
			} else if (tag == "Note" && !Note.noteShowing) {

				msg = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning("see note", MenuUI.gameLanguage);
				if (Input.GetKeyDown(KeyCode.E)) {
					target.GetComponent<Note>().Open();
				}
				
				//AXE
			} else if (tag == "Axe") {
				msg = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning("take axe", MenuUI.gameLanguage);
				if (Input.GetKeyDown(KeyCode.E)) {
					PlayerController.haveAxe = true;
					Destroy(target);
				}

				//GASOLINE CAN
			} else if (tag == "GasolineCan") {
				msg = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning("take can", MenuUI.gameLanguage);
				if (Input.GetKeyDown(KeyCode.E)) {
					PlayerController.haveCan = true;
					Destroy(target);
				}

				//LIGHTER
			} else if (tag == "Lighter") {
				msg = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning("take lighter", MenuUI.gameLanguage);
				if (Input.GetKeyDown(KeyCode.E)) {
					PlayerController.haveLighter = true;
					Destroy(target);
				}

				//SPECIAL DOOR
			} else if (tag == "SpecialDoor") {
				msg = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning("open/close the door", MenuUI.gameLanguage);
				if (Input.GetKeyDown(KeyCode.E)) {
					// Without haveKeys, the door stays shut and printText is shown with its "show"
					// animation and the localized "special key" message.
					if (PlayerController.haveKeys) {
						target.GetComponent<Animator>().enabled = true;
					} else	{
						printText.gameObject.SetActive(true);
						printText.GetComponent<Animator>().Play("show");
						printText.text = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning("special key", MenuUI.gameLanguage);
					}
				}
			} else {
				// Any other tag on a masked collider clears the prompt.
				messageText.text = string.Empty;
			}
		} else {
			messageText.text = string.Empty;
		}
	}
}
