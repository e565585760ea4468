/*
 * Runs the main menu. Start resets time scale and the cursor, then wires the buttons and the
 * language dropdown. Play fades the screen and loads the game scene. Each language change updates
 * the shared static language, refreshes every TranslatedText and stores the choice in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuUI : MonoBehaviour
{
    public Animator screen;
    public Button playBtn;
    public Button quitBtn;
    public Dropdown langDropdown;

    /// <summary>
    /// Static, so TranslatedText and later scenes read the language picked here.
    /// </summary>
    public static Languages gameLanguage = Languages.Spanish;

    void Start()
    {
        Time.timeScale = 1.0f;

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        playBtn.onClick.AddListener(playBtn_onClick);
        quitBtn.onClick.AddListener(quitBtn_onClick);
        langDropdown.onValueChanged.AddListener(UpdateLanguage);

        // Set after the listener is attached, so a stored value that differs from the dropdown's
        // current one runs UpdateLanguage.
        langDropdown.value = PlayerPrefs.GetInt("language", 0);
    }

    IEnumerator startGame()
    {
        screen.gameObject.SetActive(true);
        screen.Play("ScreenFadeOut");
        // Waits two seconds so the fade animation can finish before the scene changes.
        yield return new WaitForSeconds(2.0f);
        SceneManager.LoadScene("Game");
    }

    void UpdateLanguage(int id)
    {
        // Index 0 means Spanish; any other index means English.
        if (id == 0)
            gameLanguage = Languages.Spanish;
        else
            gameLanguage = Languages.English;

        var translatedTexts = FindObjectsOfType<TranslatedText>();

        foreach (var text in translatedTexts)
            text.UpdateText();

        PlayerPrefs.SetInt("language", id);
    }

#region Listeners

    void playBtn_onClick()
    {
        StartCoroutine(startGame());
    } 

    void quitBtn_onClick()
    {
        Application.Quit();
    }

#endregion
}
