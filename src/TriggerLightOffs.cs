/*
 * Interacts with a lit switch that enters while the generator is on.
 */
using UnityEngine;

public class TriggerLightOffs : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // Reads the tag first, so a LightSwitcher is only looked up on Switcher objects.
        if (other.tag == "Switcher" && other.GetComponent<LightSwitcher>().lightIsOn && 
            PowerGenerator.powerGeneratorOn)
            other.GetComponent<LightSwitcher>().LightInteract();
    }
}
