/*
 * Raises an AudioSource's volume toward a target when the object starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundFadeIn : MonoBehaviour
{
    [Range(0.0f, 1.0f)]
    public float volume = 1.0f;

    public float speed = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(fade());
    }

    IEnumerator fade()
    {
        AudioSource source = GetComponent<AudioSource>();

        // Each frame closes a share of the remaining gap (speed 0.5 at 0.02 s per frame closes
        // 1%), so it stops 0.05 short and snaps.
        while(source.volume < volume - 0.05f)
        {
            source.volume = Mathf.Lerp(source.volume, volume, Time.deltaTime * speed);
            yield return new WaitForEndOfFrame();
        }

        source.volume = volume;
    }
}
