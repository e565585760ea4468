/*
 * Tests the main menu by running it through Playing. Choosing a language relabels the buttons,
 * index 0 gives Spanish and any other index English, and the choice is saved in PlayerPrefs so it
 * wins over the static field at the next start. Play fades the screen before it loads Game, and
 * Quit sets Engine.quit.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Playing
{
    [Fact]
    public void LanguageRelabelsTheMenuAndIsKeptForTheNextLaunch()
    {
        MenuUI.gameLanguage = Languages.Spanish;
        InOrder(Start("Menu"), "PlayLabel: Jugar", "QuitLabel: Salir");
        InOrder(Do("choose Language 1"), "PlayLabel: Play", "QuitLabel: Quit");
        // Setting the static field back to Spanish shows that the restarted menu takes its
        // language from the saved choice.
        MenuUI.gameLanguage = Languages.Spanish;
        Assert.Contains("PlayLabel: Play", Start("Menu"));
    }

    [Fact]
    public void IndexZeroIsSpanishAndAnyOtherEnglish()
    {
        Start("Menu", "choose Language 2");
        Assert.Equal(Languages.English, MenuUI.gameLanguage);
        Assert.Contains("PlayLabel: Jugar", Do("choose Language 0"));
        Assert.Equal(0, PlayerPrefs.GetInt("language", 5));
    }

    [Fact]
    public void PlayFadesThenLoadsTheGame()
    {
        // The scene change falls between 1.9 and 2.1 seconds after the click, so it comes after
        // the fade.
        string said = Start("Menu", "click Play", "wait 1.9");
        InOrder(said, "anim Screen ScreenFadeOut", "+Screen");
        Assert.DoesNotContain("scene Game", said);
        Assert.Contains("scene Game", Do("wait 0.2"));
    }

    [Fact]
    public void QuitEndsTheRun()
    {
        Start("Menu", "click Quit");
        Assert.True(Engine.quit);
    }
}
