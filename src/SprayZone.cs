/*
 * Each zone is sprayed by holding E inside it, which adds to a shared count.
 */
using UnityEngine;

public class SprayZone : MonoBehaviour
{
    public static int sprayZones = 0;
    /// <summary>
    /// With both counts at zero, allZonesSprayed is already true.
    /// </summary>
    public static int totalSprayZones = 0;
    
    public static bool allZonesSprayed => sprayZones >= totalSprayZones;

    public GameObject referenceObject;

    private void OnTriggerStay(Collider other)
    {
        if(other.tag == "Player")
        {
            // Keeps the prompt showing while the player stays inside.
            CameraInteract.overrideMsg = "spray zone";

            if (Input.GetKey(KeyCode.E))
            {
                sprayZones++;
                CameraInteract.overrideMsg = string.Empty;
                
                if (referenceObject != null)
                    referenceObject.SetActive(true);
                
                // Removing the zone stops it from being counted again.
                Destroy(this.gameObject);
            }
        }
    }
}
