/*
 * Mirrors the player's static inventory flags onto UI icons and held models every frame. The right
 * mouse button toggles the lamp; the left button throws the knife, else throws the lighter, else
 * equips the axe. The static flags are shared with other scripts and reset in Start because
 * statics keep their values across scene loads. Die disables movement, shows the death screen
 * after 2 seconds and returns to scene 0 three seconds after that.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

public class PlayerController : MonoBehaviour
{
    public Light lamp;
    public Transform jerryCan;
    public GameObject dieScreen;
    public GameObject knifeUI;
    public GameObject lighterUI;
    public GameObject axeUI;
    public GameObject knife;
    public GameObject lighter;
    public Transform axe;
    public AudioClip lightSound;
    public bool playerDead;
    public bool axeEquiped;
    public static bool haveKnife;
    public static bool haveKeys;
    public static bool haveAxe;
    public static bool haveCan;
    public static bool haveLighter;
    void Start()
    {
        haveAxe = false;
        haveKnife = false;
        haveKeys = false;
        haveCan = false;
        haveLighter = false;
    }

    // Update is called once per frame
    void Update()
    {
        // lighterUI is updated on the next line, so this reads its active state from the previous
        // frame.
        axeUI.SetActive(haveAxe && !axeEquiped && !lighterUI.activeSelf);
        knifeUI.SetActive(haveKnife);
        // Uses the same condition as the lighter branch below, so the icon shows whenever the
        // lighter could be thrown, though a held knife takes the click first.
        lighterUI.SetActive(haveLighter && !playerDead && HouseZone.playerInsideHouse && SprayZone.allZonesSprayed);
        jerryCan.gameObject.SetActive(haveCan);
        axe.gameObject.SetActive(axeEquiped);
        if (Input.GetMouseButtonDown(1))
        {
            GetComponent<AudioSource>().PlayOneShot(lightSound);
            lamp.enabled = !lamp.enabled;
        }

        // Skipped while paused, since Pause sets timeScale to 0.
        if (Input.GetMouseButtonDown(0) && Time.timeScale > 0)
        {

            if (haveKnife && !playerDead)
            {
                ThrowKnife();
            }

            else if (haveLighter && !playerDead && HouseZone.playerInsideHouse && SprayZone.allZonesSprayed)
            {
                ThrowLighter();
            }

            else if (haveAxe && !axeEquiped && !playerDead)
            {
                axeEquiped = true;
            }
        }
    }
    public void ThrowKnife()
    {
        Vector3 pos = Camera.main.transform.position;
        Quaternion rot = Camera.main.transform.rotation;

        GameObject objectInstatiated = Instantiate(knife, pos, rot);
        // Clearing the flag lets the next left click fall through to the lighter or axe branch.
        haveKnife = false;

        // The thrown copy needs a Rigidbody; it gets an impulse of 15 along the camera's forward
        // direction.
        objectInstatiated.GetComponent<Rigidbody>().AddForce(Camera.main.transform.forward * 15, ForceMode.Impulse);
    }
    public void ThrowLighter()
    {
        Vector3 pos = Camera.main.transform.position;
        Quaternion rot = Camera.main.transform.rotation;

        GameObject objectInstatiated = Instantiate(lighter, pos, rot);
        haveLighter = false;

        objectInstatiated.GetComponent<Rigidbody>().AddForce(Camera.main.transform.forward * 15, ForceMode.Impulse);
    }
    public void Die()
    {
        playerDead = true;
        GetComponent<FirstPersonController>().enabled = false;
        StartCoroutine(DeadScreen());
    }
    IEnumerator DeadScreen()
    {
        yield return new WaitForSeconds(2);
        dieScreen.SetActive(true);
        StartCoroutine(load(0, 3));
    }
    IEnumerator load(int scene, float loadTime)
    {
        yield return new WaitForSeconds(loadTime);
        SceneManager.LoadScene(scene);
    }
    public void LockPlayer()
    {
        GetComponent<FirstPersonController>().enabled = false;
    }
    public void UnlockPlayer()
    {
        GetComponent<FirstPersonController>().enabled = true;
    }
}
