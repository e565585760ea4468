/*
 * Fades an audio source toward silence while an object tagged Player is inside this trigger, and
 * back toward soundVolume once it leaves.
 */
using UnityEngine;

public class SoundFade : MonoBehaviour
{
    public AudioSource sound;
    private bool inZone;
    [Range(0,1)]
    public float soundVolume = 1;
    public float fadeSpeed = .4f;

    private void Update()
    {
        if (inZone)
        {
            // Each frame closes a fraction deltaTime*fadeSpeed of the remaining gap, so the volume
            // approaches its target gradually and never quite reaches it.
            sound.volume = Mathf.Lerp(sound.volume, 0, Time.deltaTime * fadeSpeed);
        }
        else
        {
            sound.volume = Mathf.Lerp(sound.volume, soundVolume, Time.deltaTime * fadeSpeed);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            inZone = true;
        }    
    }
    private void OnTriggerExit(Collider other)
    {
        if(other.tag == "Player")
        {
            inZone = false;
        }    
    }
}
