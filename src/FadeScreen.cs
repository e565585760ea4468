using UnityEngine;

/// <summary>
/// Has no behaviour, so adding it to an object changes nothing.
/// </summary>
public class FadeScreen : MonoBehaviour {

    
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
