/*
 * Toggles a pause menu with Escape, freezing gameplay by setting Time.timeScale to 0 and freeing
 * the cursor while paused. Objetives switches canPause during the intro, and Escape is ignored
 * while a note is showing.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class Pause : MonoBehaviour
{
    public static bool canPause;
    bool paused;
    [Header("UI")]
    public Transform pauseUI;
    public Button resumeBtn;
    public Button quitBtn;

    private void Start()
    {
        resumeBtn.onClick.AddListener(() =>
        {
            pause();
        });

        quitBtn.onClick.AddListener(LoadMenu);
    }
    void Update()
    {
        Cursor.lockState = paused ? CursorLockMode.None : CursorLockMode.Locked;
        Cursor.visible = paused;

        if (Input.GetKeyDown(KeyCode.Escape) && canPause && !Note.noteShowing)
        {
            pause();
        }
    }
    /// <summary>
    /// Update still runs at timeScale 0, so Escape or the resume button unpauses through this same
    /// toggle.
    /// </summary>
    void pause()
    {
        paused = !paused;
        pauseUI.gameObject.SetActive(paused);

        Time.timeScale = paused ? 0 : 1;
    }
    void LoadMenu()
    {
        SceneManager.LoadScene(0);
    }
}
