using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Playing
{
    /// <summary>
    /// This is read once, when the class loads, from the working directory; a missing file makes
    /// every test here fail in the type initializer.
    /// </summary>
    static readonly string[] walkthrough = File.ReadAllLines("walkthrough.txt");

    [Fact]
    public void IntroShowsTheDateThenTheChatAndStartsAfter30Seconds()
    {
        InOrder(Start("Game", "wait 3.1"), "Date: ", "anim Fade ScreenFadeIn", "+Chat", "-Date");
        // 3.1 + 29.8 = 32.9 s still shows the chat; another 0.2 s brings it to 33.1 s, when the
        // timer replaces it.
        string said = Do("wait 29.8");
        InOrder(said, "+ChatMessage1", "+ChatMessage2", "+ChatMessage3");
        Assert.DoesNotContain("-Chat", said);
        InOrder(Do("wait 0.2"), "+Timer", "-Chat", "Objective: Someone is in the house with you", "Hour: 00 : 00");
    }

    [Fact]
    public void ReturnAndSpaceSkipOnlyWhileTheChatShows()
    {
        // Return pressed before the chat appears skips nothing, so the chat still shows.
        Assert.Contains("+Chat", Start("Game", "press Return", "wait 3.1"));
        Assert.Contains("-Chat", Do("press Space"));
        // The generator objective must come without the hour text ever appearing in this stretch.
        string said = Do("wait 5", "press Return", "wait 5.5");
        Assert.Contains("Objective: Turn on the generator", said);
        Assert.DoesNotContain("Hour: 00 : 00", said);
    }

    [Fact]
    public void WalkthroughPlaysTheChainToTheFireEnding()
    {
        InOrder(Start("Menu", walkthrough),
            "Objective: Someone is in the house with you", "Objective: Turn on the generator", "Objective: Find the keys",
            "Objective: Close all the doors and windows", "Objective: Find a knife", "Objective: Find your backpack",
            "Objective: Get out of the house!", "Objective: Hide", "Objective: Find the gasoline can",
            "Objective: Spray gasoline around the house", "Objective: Throw the lighter and burn the house",
            "scene Final2", "+FinalScreen", "scene Menu");
    }

    [Fact]
    public void SprayingKeepsTheMonstersPathFor50SecondsAtATime()
    {
        // The run stops just before the first spray zone, with the spraying objective current.
        string said = Start("Menu", walkthrough.TakeWhile(c => c != "walk SprayZone1").ToArray());
        Assert.Equal("Objective: Spray gasoline around the house", Last(said, "Objective"));
        var monster = Find<Enemy>();
        // Fifty seconds pass first, then 20 samples of 0.1 s (2 s in all) may see at most one
        // waypoint change.
        Do("wait 50");
        int changes = 0;
        Waypoint was = monster.waypoint;
        for (int i = 0; i < 20; i++)
        {
            Do("wait 0.1");
            changes += monster.waypoint != was ? 1 : 0;
            was = monster.waypoint;
        }
        Assert.True(changes <= 1);
    }

    [Fact]
    public void ClosingDoorsFallsBackToTheGeneratorAfter120Seconds()
    {
        FindingKeys("walk Keys", "press E");
        // At 119.5 s the doors objective still holds; one more second passes 120 s and the
        // fallback starts.
        string said = Do("wait 119.5");
        Assert.Contains("Objective: Close all the doors and windows", said);
        Assert.DoesNotContain("Objective: Turn on the generator", said);
        InOrder(Do("wait 1"), "light HallLight off", "Objective: Turn on the generator");
    }

    [Fact]
    public void DebugMinuteEndsHidingWithRunOutAndTheWinTrigger()
    {
        string said = Start("Menu", walkthrough.TakeWhile(c => c != "walk Lighter").Append("walk Lighter").ToArray());
        Assert.Equal("Objective: Hide", Last(said, "Objective"));
        // Setting minute to 60 makes the win trigger appear within 0.1 s.
        Find<Objetives>().minute = 60;
        InOrder(Do("wait 0.1"), "+WinTrigger", "Objective: ");
        InOrder(Do("walk WinTrigger"), "sound End", "anim Fade ScreenFadeOut", "+EndText");
        // Going through the win trigger removes the monster.
        Assert.Null(Find<Enemy>());
        Assert.Contains("scene Menu", Do("wait 3"));
    }

    [Fact]
    public void EveryTagHasItsPromptAndAction()
    {
        FindingKeys();
        // These items are switched on so that the walk can reach them.
        foreach (var item in new[] { "Knife", "Backpack", "GasCan", "Lighter", "SpecialKeys" })
            Named(item).SetActive(true);
        foreach (var (name, prompt, done) in new[] {
            ("Switch", "turn off the light", "light HallLight off"), ("Knife", "take the knife", "+KnifeIcon"),
            ("Drawer", "open the drawer", "anim Drawer Open"), ("Window2", "open/close the door", "anim Window2 Open"),
            ("Axe", "take the axe", "+AxeIcon"), ("Note", "read the note", "+NoteUI"), ("SpecialDoor", "open/close the door", "+Print"),
            ("Chest", "open/close the chest", "anim Chest OpenChest"), ("Backpack", "take the backpack", "-Backpack"),
            ("Lighter", "take the lighter", "-Lighter"), ("SpecialKeys", "take the key", "-SpecialKeys"),
            ("GasCan", "take the gasoline can", "+JerryCan"), ("Keys", "take the key", "-Keys") })
        {
            Assert.Equal("Message: Press E to " + prompt, Last(Do("walk " + name), "Message"));
            Assert.Contains(done, Do("press E", "wait 0.1"));
            // The note holds the player until Escape, so it is closed before the next walk.
            if (name == "Note")
                Do("press Escape", "wait 1.1");
        }
    }

    [Fact]
    public void ChestClosesAgainAndTheSpecialDoorWantsItsKey()
    {
        string said = FindingKeys("walk SpecialDoor", "press E");
        InOrder(said, "anim Print show", "+Print", "Print: You need the special key");
        // Without the special key the door only prints its message and plays no animation.
        Assert.DoesNotContain("anim SpecialDoor", said);
        Named("SpecialKeys").SetActive(true);
        Assert.Contains("anim SpecialDoor Open", Do("walk SpecialKeys", "press E", "walk SpecialDoor", "press E"));
        InOrder(Do("walk Chest", "press E", "press E"), "anim Chest OpenChest", "anim Chest CloseChest");
    }

    [Fact]
    public void GeneratorAndSwitchDriveTheLights()
    {
        InOrder(Started("wait 10.1"), "sound PowerDown", "light HallLight off", "Objective: Turn on the generator");
        string said = Do("wait 9", "walk Switch", "press E");
        Assert.Contains("sound Switch", said);
        // With the power down, the switch plays its sound but changes no light.
        Assert.DoesNotContain("light HallLight", said);
        var noise = Named("Generator").GetComponent<AudioSource>();
        Assert.Equal(0, noise.volume);
        Assert.Contains("light HallLight on", Do("walk Generator", "press E", "wait 3"));
        // The generator noise goes from silent to 0.6 once it runs.
        Assert.Equal(0.6f, noise.volume);
        Find<PowerGenerator>().SetPowerGenerator(false);
        Do("press E", "wait 3");
        // Turning the generator off and pressing E again leaves the noise at 0.6.
        Assert.Equal(0.6f, noise.volume);
        // The monster reaching the switch turns the hall light off.
        Find<Enemy>().UpdatePosition(Named("Switch").transform.position);
        Assert.Contains("light HallLight off", Do("wait 0.1"));
    }

    [Fact]
    public void DoorsAndWindowsToggleOpenAllRandomWindowsAndLock()
    {
        FindingKeys("walk Window1", "press E");
        var doors = Find<DoorManager>();
        // Window1 was just opened, so the check for all windows being closed fails.
        Assert.False(doors.CheckAllWindows(false));
        Assert.Contains("anim Window1 Close", Do("press E"));
        Assert.True(doors.CheckAllWindows(false));
        string said = Do("walk Keys", "press E", "wait 0.1");
        InOrder(said, "anim FrontDoor Open", "anim BackDoor Open");
        Assert.True(doors.CheckAllExteriorDoors(true));
        // The keys open windows at random, so each window's flag must match whether its open
        // animation was logged.
        Assert.All(doors.sceneWindows, w => Assert.Equal(said.Contains($"anim {w.name} Open"), w.windowOppened));
        // Every open window and both exterior doors must be closed before the knife objective
        // appears.
        foreach (var w in doors.sceneWindows.Where(w => w.windowOppened).Select(w => w.name).Concat(new[] { "FrontDoor", "BackDoor" }))
            Do("walk " + w, "press E");
        Assert.Contains("Objective: Find a knife", Do("wait 0.1"));
        Assert.All(doors.exteriorDoors, d => Assert.True(d.locked));
    }

    [Fact]
    public void FlashlightAndJerryCan()
    {
        InOrder(Started("press Mouse1"), "sound Flashlight", "light Lamp on");
        Named("GasCan").SetActive(true);
        Assert.Contains("+JerryCan", Do("walk GasCan", "press E", "wait 0.1"));
    }

    [Fact]
    public void LeftClickThrowsTheKnifeFirstTheLighterOnlyWhenSprayedThenEquipsTheAxe()
    {
        FindingKeys();
        Named("Knife").SetActive(true);
        Named("Lighter").SetActive(true);
        Do("walk Knife", "press E", "walk Axe", "press E", "walk Lighter", "press E");
        // Mouse0 while paused throws nothing.
        Assert.DoesNotContain("ThrownKnife", Do("press Escape", "press Mouse0", "click Resume"));
        string said = Do("press Mouse0", "wait 0.1");
        InOrder(said, "+ThrownKnife(Clone)", "-KnifeIcon");
        Assert.DoesNotContain("HeldAxe", said);
        said = Do("press Mouse0", "wait 0.1");
        // The lighter is not thrown yet because no zone has been sprayed; the axe is equipped
        // instead.
        Assert.DoesNotContain("ThrownLighter", said);
        InOrder(said, "+HeldAxe", "-AxeIcon");
    }

    [Fact]
    public void NoteHoldsThePlayerUntilEscapeAndBlocksPause()
    {
        string said = FindingKeys("walk Note", "press E", "wait 0.1");
        InOrder(said, "Message: Press E to read the note", "+NoteUI");
        // The message line is cleared while the note shows.
        Assert.Equal("Message: ", Last(said, "Message"));
        Vector3 at = Named("Player").transform.position;
        Do("hold W 1");
        // Holding W for a second must not move the player while the note is open.
        Assert.Equal(at, Named("Player").transform.position);
        said = Do("press Escape");
        Assert.Contains("-NoteUI", said);
        // Escape closes the note without also opening the pause menu.
        Assert.DoesNotContain("PauseMenu", said);
        Do("hold S 0.5");
        Assert.NotEqual(at, Named("Player").transform.position);
        var otherUI = new GameObject("OtherNoteUI");
        otherUI.SetActive(false);
        // The clone points at its own UI, so only that UI must show when it is read.
        Object.Instantiate(Named("Note"), V(9, 1, 9.6f), Quaternion.identity).GetComponent<Note>().noteUI = otherUI;
        said = Do("wait 1", "walk Note(Clone)", "press E", "wait 0.1", "press Escape", "wait 1.1");
        Assert.Contains("+OtherNoteUI", said);
        Assert.DoesNotContain("+NoteUI", said);
    }

    [Fact]
    public void PauseFreezesTimeUntilResumeAndQuitsToTheMenu()
    {
        // At 3.5 s the chat is up and Escape does not pause; Return skips the chat, and then
        // Escape pauses.
        Assert.DoesNotContain("PauseMenu", Start("Game", "wait 3.5", "press Escape"));
        Assert.Contains("+PauseMenu", Do("press Return", "press Escape"));
        string said = Do("wait 2");
        // Two paused seconds must pass with no clock text and no footsteps.
        Assert.DoesNotContain("Hour", said);
        Assert.DoesNotContain("WoodStep", said);
        Assert.Contains("-PauseMenu", Do("click Resume"));
        Assert.Contains("Hour", Do("wait 1"));
        Assert.Contains("scene Menu", Do("press Escape", "click Quit", "wait 0.02"));
    }

    [Fact]
    public void SoundsFadeInsideAndInAndOneShotsAreThreeDimensional()
    {
        FindingKeys();
        var wind = Named("Wind").GetComponent<AudioSource>();
        Assert.Equal(1, Named("Ambience").GetComponent<AudioSource>().volume);
        // Inside the house the wind is nearly silent; six seconds at Wind bring it above 0.9.
        Assert.True(wind.volume < 0.05f);
        Do("walk Wind", "wait 6");
        Assert.True(wind.volume > 0.9f);
        GameManager.CreateSound(Find<Enemy>().scream, V(1, 2, 3), 30);
        var sound = Named("Scream").GetComponent<AudioSource>();
        // A range of 30 gives a minimum of 10 and a fully 3D source with linear rolloff.
        Assert.Equal((10, 30, 1, AudioRolloffMode.Linear), (sound.minDistance, sound.maxDistance, sound.spatialBlend, sound.rolloffMode));
        // The one-shot plays and its object is removed within 2.1 s.
        InOrder(Do("wait 2.1"), "sound Scream", "+Scream", "-Scream");
    }

    [Fact]
    public void SprayZonesOverrideThePromptAndCountAndTheHouseZoneFollowsThePlayer()
    {
        FindingKeys();
        Assert.True(HouseZone.playerInsideHouse);
        Named("SprayZones").SetActive(true);
        Assert.Equal("Message: Press E to spray gasoline", Last(Do("walk SprayZone3"), "Message"));
        InOrder(Do("press E", "wait 0.1"), "+GasolineMark3", "-SprayZone3");
        // One sprayed zone counts 1 and does not yet complete the set.
        Assert.Equal(1, SprayZone.sprayZones);
        Assert.False(SprayZone.allZonesSprayed);
        Do("walk Wind");
        Assert.False(HouseZone.playerInsideHouse);
    }

    [Fact]
    public void FinalCutShowsTheFinalScreenThenTheMenu()
    {
        // At 16.4 s the final screen is not up yet; by 16.6 s it is.
        Assert.DoesNotContain("FinalScreen", Start("Final", "wait 16.4"));
        Assert.Contains("+FinalScreen", Do("wait 0.2"));
        Assert.Contains("scene Menu", Do("wait 3"));
    }
}
