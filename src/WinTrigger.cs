/*
 * Ends the game when the player reaches the trigger. It fades the screen and shows the end text,
 * then returns to the first scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinTrigger : MonoBehaviour
{
    public Animator screen;
    public AudioClip endSound;
    public Animator text;

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            // Removes the Enemy component found in the scene, not its GameObject.
            Destroy(FindObjectOfType<Enemy>());
            GetComponent<AudioSource>().PlayOneShot(endSound);
            screen.gameObject.SetActive(true);
            screen.Play("ScreenFadeOut");
            text.gameObject.SetActive(true);
            
            StartCoroutine(loadMenu());
        }
    }

    IEnumerator loadMenu()
    {
        // Gives the fade and the end sound three seconds before loading scene index 0.
        yield return new WaitForSeconds(3.0f);
        SceneManager.LoadScene(0);
    }
}
