/*
 * Holds the global power state in a static flag, which Objetives reads through powerGeneratorOn,
 * and switches the house lights and the generator's hum with it. Turning on flips every switch on;
 * turning off disables the light components but leaves the switch states alone. Either way, the
 * hum AudioSource then fades. Each static helper finds every LightSwitcher in the scene on each
 * call.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PowerGenerator : MonoBehaviour
{
    public AudioSource shutDownAudio;
    public AudioClip shutDownSfx;
    [Range(0, 1)]
    public float noiseVolume;

    static bool m_generatorOn;
    public static bool powerGeneratorOn => m_generatorOn;

    private void Start()
    {
        m_generatorOn = true;
    }
    IEnumerator FadeInNoise()
    {
        var au = GetComponent<AudioSource>();

        // Lerp closes a fraction deltaTime*2 of the remaining gap per frame, so the loop stops
        // within 0.1 of the target and then snaps to it; with noiseVolume below 0.1 the condition
        // is false at once and the volume is set directly.
        while (au.volume < noiseVolume - 0.1f)
        {
            au.volume = Mathf.Lerp(au.volume, noiseVolume, Time.deltaTime * 2);
            yield return new WaitForEndOfFrame();
        }
        au.volume = noiseVolume;
    }
    IEnumerator FadeOutNoise()
    {
        var au = GetComponent<AudioSource>();

        while (au.volume > 0.005f)
        {
            au.volume = Mathf.Lerp(au.volume, 0, Time.deltaTime * 2);
            yield return new WaitForEndOfFrame();
        }
        au.volume = 0;
    }
    public void SetPowerGenerator(bool on)
    {
        m_generatorOn = on;
        // Stops any running fade, so a fade in and a fade out never adjust the volume at the same
        // time.
        StopAllCoroutines();
        if (on)
        {
            TurnOnAllLights();
            StartCoroutine(FadeInNoise());
        }
        else
        {
            TurnOffLights();
            shutDownAudio.PlayOneShot(shutDownSfx);
            StartCoroutine(FadeOutNoise());
        }
    }
    public static void TurnOffAllLights()
    {
        LightSwitcher[] switches = FindObjectsOfType<LightSwitcher>();

        foreach (var item in switches)
        {
            if (item.lightIsOn)
            {
                item.LightInteract();
            }
        }
    }
    public static void TurnOnAllLights()
    {
        LightSwitcher[] switches = FindObjectsOfType<LightSwitcher>();

        foreach (var item in switches)
        {
            if (!item.lightIsOn)
            {
                item.LightInteract();
            }
            item.target.enabled = true;
        }
    }
    public static void TurnOnLights()
    {
        LightSwitcher[] switches = FindObjectsOfType<LightSwitcher>();

        foreach (var item in switches)
        {
            if (item.lightIsOn)
            {
                item.target.enabled = item.lightIsOn;
            }
        }
    }
    /// <summary>
    /// Only disables the light components, so TurnOnLights can later re-enable exactly those whose
    /// switch still reads as on.
    /// </summary>
    public static void TurnOffLights()
    {
        LightSwitcher[] switches = FindObjectsOfType<LightSwitcher>();

        foreach (var item in switches)
        {
            item.target.enabled = false;
        }
    }
}
