/*
 * Fills a UI Text from the language manager for the current menu language.
 */
using UnityEngine;
using UnityEngine.UI;
using AutoLocalization;

public class TranslatedText : MonoBehaviour
{
    public string wordID = string.Empty;

    void Awake()
    {
        UpdateText();
    }

    public void UpdateText()
    {
        // Needs a Text component on the same object.
        GetComponent<Text>().text = LanguageManager.instance.GetMeaning(wordID, MenuUI.gameLanguage);
    }
}
