/*
 * Runs the level's scripted night: an intro with a date card and a chat screen, then a chain of
 * objectives driven by the state machine in States, which Update calls every frame alongside a
 * stopwatch. Each state rewrites the localized objective text and checks an exit condition, such
 * as a pickup object becoming null, a static flag on another class or a door-manager check. When
 * the condition passes, the state calls ChangeState, which runs the entry actions for the next
 * state (spawning items, moving the monster, opening or locking doors) before storing it. The
 * shared counter field serves as a per-state timer. Win stops the stopwatch and freezes the
 * elapsed time on screen once minute reaches winMinute.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DateTime = System.DateTime;
using UnityStandardAssets.Characters.FirstPerson;
using AutoLocalization;

public class Objetives : MonoBehaviour
{
    /// <summary>
    /// Write-only shortcut: assigning it replaces objetiveText's text, so objetiveText must be
    /// assigned before the first write, which happens in Start.
    /// </summary>
    string objetiveString { set => objetiveText.text = value; }
    public FirstPersonController player;
    [Header("Triggers")]
    public Transform specialKeys;
    public Transform keys;
    public Transform knife;
    public Transform gasCan;
    public Transform matches;
    public Transform backpack;
    public Transform winTrigger;
    public Transform sprayTriggerZones;
    /// <summary>
    /// Copied into SprayZone.totalSprayZones in Start; SPRAY_GASOLINE waits until that many zones
    /// have been sprayed.
    /// </summary>
    public int sprayZones = 8;
    public Transform outsidePath;
    public Transform firstFloorPath;
    public Transform secondFloorPath;
    public Transform housePath;
    public DoorOpening exteriorDoor;

    [Header("UI")]
    public Animator fadeScreen;
    public Text dateText;
    public RectTransform timerUI;
    public Text hourText;
    public Text objetiveText;
    public WhatssapUI whatsap;

    [Header("SpawnPoints")]
    public Transform[] knifeSpawnPoints;
    public Transform entrace;
    public Transform bassement;
    public Transform bathroom;
    public Transform bedroom;
    public Transform garage;
    public Transform outside;

    [Header("Debug Only")] 
    public int minute;
    public float timer;
    DoorManager doorMgr;
    Enemy monster;

    bool timerActivated;
    int minuteLimit;
    public int winMinute = 60;
    public float timeMult = 10;
    /// <summary>
    /// Per-state timer in seconds, advanced with Time.deltaTime by the states that need it and
    /// reset to 0 by most ChangeState branches.
    /// </summary>
    float counter;
    OBJETIVE state;

    /// <summary>
    /// Seconds since startTime, recomputed each frame by StopwatchCount rather than accumulated.
    /// </summary>
    float stopwatch;
    bool stopwatchActivated;
    float startTime;
    private void Start()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;

        // Static fields keep their values across scene loads, so they are reset here for a fresh
        // run; otherwise a replay could start with spray zones already counted or the lighter
        // already thrown.
        SprayZone.totalSprayZones = sprayZones;
        SprayZone.sprayZones = 0;
        Lighter.lighterThrowed = false;

        objetiveString = string.Empty;

        // Both lookups take the first active instance in the scene, and the states use them
        // repeatedly, so both objects must exist when the scene starts.
        doorMgr = FindObjectOfType<DoorManager>();
        monster = FindObjectOfType<Enemy>();

        StartCoroutine(StartGame());
    }
    /// <summary>
    /// Freezes player control and pausing, then shows the date card for 3 seconds using the current
    /// system date and a fixed 2:00 AM. After that it fades in and hands off to the chat screen.
    /// </summary>
    IEnumerator StartGame()
    {
        player.enabled = false;
        Pause.canPause = false;
        fadeScreen.gameObject.SetActive(true);
        timerUI.gameObject.SetActive(false);
        dateText.gameObject.SetActive(true);
        
        dateText.text = DateTime.Now.ToShortDateString() + "\n2:00 AM";
        yield return new WaitForSeconds(3);
        
        fadeScreen.Play("ScreenFadeIn");
        dateText.gameObject.SetActive(false);
        StartCoroutine(ShowWhatssap());
    }
    /// <summary>
    /// Shows the chat for 30 seconds, after which QuitWhatssap starts play; Update can cut this
    /// wait short.
    /// </summary>
    IEnumerator ShowWhatssap()
    {
        whatsap.gameObject.SetActive(true);
        yield return new WaitForSeconds(30);
        QuitWhatssap();
    }
    /// <summary>
    /// Restores control and pausing, starts the stopwatch from the current time and enters START.
    /// It is reached either from the 30-second wait or from a key skip, so it must run only once
    /// per intro.
    /// </summary>
    void QuitWhatssap()
    {
        whatsap.gameObject.SetActive(false);
        player.enabled = true;
        timerUI.gameObject.SetActive(true);
        stopwatchActivated = true;
        startTime = Time.time;
        ChangeState(OBJETIVE.START);
        Pause.canPause = true;
    }
    private void Update()
    {
        // Return or Space skips the intro, only while the chat is showing.
        if ((Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space)) && whatsap.gameObject.activeSelf)
        {
            // Stopping the pending ShowWhatssap wait keeps QuitWhatssap from running again 30
            // seconds later, which would restart the stopwatch and reset the state to START.
            StopAllCoroutines();
            QuitWhatssap();
        }

        States();
        if (stopwatchActivated)
        {
            StopwatchCount();
            // Win sets stopwatchActivated to false, so this check leads to a single Win call.
            if (minute >= winMinute)
            {
                Win();
            }
        }
    }
    void Win()
    {
        stopwatchActivated = false;
        winTrigger.gameObject.SetActive(true);
        timerUI.gameObject.SetActive(true);

        // Uses the same formatting as StopwatchCount, done once so the final time stays on screen;
        // t = 61.5 seconds gives 1 minute, 1 second and 500 milliseconds, shown as "01 : 01 :
        // 500".
        float t = Time.time - startTime;
        int minutes = Mathf.FloorToInt(t / 60);
        int seconds = Mathf.FloorToInt(t % 60);
        int milliseconds = Mathf.FloorToInt((t * 1000) % 1000);
        hourText.text = string.Format("{0:D2} : {1:D2} : {2:D3}", minutes, seconds, milliseconds);
    }
    /// <summary>
    /// Each state refetches its localized text every frame and checks its exit condition, and a
    /// ChangeState call takes effect in the next frame's switch. When two checks in one state pass
    /// in the same frame, the later call wins because each one overwrites state.
    /// </summary>
    public void States()
    {

        switch (state)
        {
            case OBJETIVE.START:
                counter += Time.deltaTime;
                objetiveString = LanguageManager.instance.GetMeaning("with you",MenuUI.gameLanguage);
                // START lasts 10 seconds, counted from the reset in ChangeState(START).
                if (counter >= 10)
                {
                    ChangeState(OBJETIVE.POWER_GENERATOR);
                }
                break;
            case OBJETIVE.POWER_GENERATOR:
                objetiveString = LanguageManager.instance.GetMeaning("generator",MenuUI.gameLanguage);
                // powerGeneratorOn turns false when ChangeState(POWER_GENERATOR) shuts the
                // generator off, so this waits for the player to switch it back on.
                if (PowerGenerator.powerGeneratorOn)
                {
                    ChangeState(OBJETIVE.FIND_KEYS);
                }
                minuteLimit = 40;
                break;
            case OBJETIVE.FIND_KEYS:
                objetiveString = LanguageManager.instance.GetMeaning("find keys",MenuUI.gameLanguage);
                counter += Time.deltaTime;
                // Unity's == reports a destroyed object as null, so this passes once the keys
                // object has been destroyed.
                if (keys == null)
                {
                    ChangeState(OBJETIVE.CLOSE_DOORS);
                }
                minuteLimit = 30;
                break;
            case OBJETIVE.CLOSE_DOORS:
                objetiveString = LanguageManager.instance.GetMeaning("doors",MenuUI.gameLanguage);
                counter += Time.deltaTime;
                if (doorMgr.CheckAllExteriorDoors(false) && doorMgr.CheckAllWindows(false))
                {
                    ChangeState(OBJETIVE.SEARCH_KNIFE);
                }
                // The counter is reset on entry, so after 120 seconds without success the run
                // falls back to POWER_GENERATOR, which cuts the power again; if the door check
                // also passes in that frame, this later call wins.
                if (counter >= 120)
                {
                    ChangeState(OBJETIVE.POWER_GENERATOR);
                }
                minuteLimit = 20;
                break;
            case OBJETIVE.SEARCH_KNIFE:
                objetiveString = LanguageManager.instance.GetMeaning("knife",MenuUI.gameLanguage);
                if (knife == null)
                {
                    ChangeState(OBJETIVE.SEARCH_BACKPACK);
                }
                minuteLimit = 15;
                break;
            case OBJETIVE.SEARCH_BACKPACK:
                objetiveString = LanguageManager.instance.GetMeaning("backpack",MenuUI.gameLanguage);
                // If the backpack and the matches are both gone in the same frame, the second
                // check wins and the run goes to FIND_GASOLINE instead of GET_OUT.
                if (backpack == null)
                {
                    ChangeState(OBJETIVE.GET_OUT);
                }
                if (matches == null)
                {
                    ChangeState(OBJETIVE.FIND_GASOLINE);
                }
                minuteLimit = 10;
                break;
            case OBJETIVE.GET_OUT:
                objetiveString = LanguageManager.instance.GetMeaning("get out",MenuUI.gameLanguage);
                if (!HouseZone.playerInsideHouse)
                {
                    ChangeState(OBJETIVE.HIDE);
                }
                // This call comes after the house check, so picking up the matches outranks
                // leaving the house.
                if (matches == null)
                {
                    ChangeState(OBJETIVE.FIND_GASOLINE);
                }
                minuteLimit = 5;
                break;
            case OBJETIVE.FIND_GASOLINE:
                objetiveString = LanguageManager.instance.GetMeaning("find can",MenuUI.gameLanguage);
                minuteLimit = 0;

                if (PlayerController.haveCan)
                {
                    ChangeState(OBJETIVE.SPRAY_GASOLINE);
                }
                break;
            case OBJETIVE.SPRAY_GASOLINE:
                minuteLimit = 0;
                // The lighter only counts after every spray zone is done; before that, the monster
                // path changes every 50 seconds.
                if (SprayZone.sprayZones >= SprayZone.totalSprayZones)
                {
                    objetiveString = LanguageManager.instance.GetMeaning("fire house",MenuUI.gameLanguage);
                    if (Lighter.lighterThrowed)
                    {
                        // Reached only after every zone is sprayed and the lighter has been
                        // thrown.
                        GameManager.LoadFireCinematic();
                    }
                }
                else
                {
                    counter += Time.deltaTime;
                    objetiveString = LanguageManager.instance.GetMeaning("spray gas",MenuUI.gameLanguage);
                    if (counter >= 50)
                    {
                        // Random.Range with int arguments excludes the upper bound, so this yields
                        // 0, 1 or 2, cast to the PathType with that underlying value.
                        int randomInt = Random.Range(0, 3);
                        SetMonsterPath((PathType)randomInt);
                        counter = 0;
                    }
                }
                break;
            case OBJETIVE.HIDE:
                objetiveString = LanguageManager.instance.GetMeaning("hide",MenuUI.gameLanguage);
                counter += Time.deltaTime;
                if (matches == null)
                {
                    ChangeState(OBJETIVE.FIND_GASOLINE);
                }
                // While the player hides, the monster is sent every 20 seconds to a random
                // waypoint on a random path.
                if (counter > 20)
                {
                    int randomInt = Random.Range(0, 3);
                    SetMonsterPath((PathType)randomInt);
                    counter = 0;
                }
                // HIDE is the only state that moves to RUN_OUT, and it does so only once minute
                // reaches winMinute.
                if (minute >= winMinute)
                {
                    ChangeState(OBJETIVE.RUN_OUT);
                }
                minuteLimit = 0;
                break;
            case OBJETIVE.RUN_OUT:
                objetiveString = LanguageManager.instance.GetMeaning("run",MenuUI.gameLanguage);
                objetiveString = string.Empty;
                minuteLimit = 0;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Sends the monster to one random Waypoint among those under the chosen path root;
    /// GetComponentsInChildren also includes a Waypoint on the root itself. Random.Range(0, Length)
    /// never returns Length, so the index is in range for a non-empty path.
    /// </summary>
    void SetMonsterPath(PathType path)
    {
        Waypoint[] currentPath = new Waypoint[0];
        switch (path)
        {
            case PathType.OUTSIDE:
                currentPath = outsidePath.GetComponentsInChildren<Waypoint>();
                break;
            case PathType.FIRST_FLOOR:
                currentPath = firstFloorPath.GetComponentsInChildren<Waypoint>();
                break;
            case PathType.SECOND_FLOOR:
                currentPath = secondFloorPath.GetComponentsInChildren<Waypoint>();
                break;
            case PathType.ENTIRE_HOUSE:
                currentPath = housePath.GetComponentsInChildren<Waypoint>();
                break;
            default:
                break;
        }
        monster.waypoint = currentPath[Random.Range(0, currentPath.Length)];
    }
    /// <summary>
    /// Runs the entry actions for newState and stores it last. Re-entering a state repeats its
    /// actions, as when CLOSE_DOORS times out back into POWER_GENERATOR.
    /// </summary>
    void ChangeState(OBJETIVE newState)
    {
        if (newState == OBJETIVE.START)
        {
            counter = 0;
        }
        else if (newState == OBJETIVE.POWER_GENERATOR)
        {
            monster.UpdatePosition(entrace.position);
            // Cutting the power makes powerGeneratorOn false; POWER_GENERATOR then waits for that
            // flag to become true again.
            FindObjectOfType<PowerGenerator>().SetPowerGenerator(false);
            SetMonsterPath(PathType.FIRST_FLOOR);
            counter = 0;
        }
        else if (newState == OBJETIVE.FIND_KEYS)
        {
            SetMonsterPath(PathType.ENTIRE_HOUSE);
            // On a second pass through FIND_KEYS the keys may already be destroyed, hence the null
            // check.
            if (keys != null)
            {
                keys.gameObject.SetActive(true);
            }
        }
        else if (newState == OBJETIVE.CLOSE_DOORS)
        {
            doorMgr.OpenAllExteriorDoors();
            doorMgr.OpenRandomWindows();
            SetMonsterPath(PathType.OUTSIDE);
            counter = 0;
        }
        else if (newState == OBJETIVE.SEARCH_KNIFE)
        {
            counter = 0;
            SetMonsterPath(PathType.OUTSIDE);
            doorMgr.LockAllDoors();
            knife.gameObject.SetActive(true);
        }
        else if (newState == OBJETIVE.SEARCH_BACKPACK)
        {
            if (matches != null)
            {
                matches.gameObject.SetActive(true);
            }
            SetMonsterPath(PathType.ENTIRE_HOUSE);
            backpack.gameObject.SetActive(true);
            counter = 0;
        }
        else if (newState == OBJETIVE.GET_OUT)
        {
            counter = 0;
            monster.UpdatePosition(bedroom.position);
            // Moves the monster to the bedroom, calls LockEnemy(2.5f) and switches it into
            // pursuit.
            monster.LockEnemy(2.5f);
            monster.pursuit = true;
        }
        else if (newState == OBJETIVE.FIND_GASOLINE)
        {
            if (gasCan != null)
            {
                gasCan.gameObject.SetActive(true);
            }
            // FIND_GASOLINE and HIDE both move the monster outside, end its pursuit and send it to
            // a random house waypoint.
            monster.UpdatePosition(outside.position);
            SetMonsterPath(PathType.ENTIRE_HOUSE);
            monster.pursuit = false;
            counter = 0;

        }
        else if (newState == OBJETIVE.SPRAY_GASOLINE)
        {
            // Enables the spray trigger zones, whose count is compared against the totalSprayZones
            // set in Start.
            sprayTriggerZones.gameObject.SetActive(true);
            SetMonsterPath(PathType.OUTSIDE);
        }
        else if (newState == OBJETIVE.HIDE)
        {
            if (specialKeys != null)
                specialKeys.gameObject.SetActive(true);
            monster.UpdatePosition(outside.position);
            SetMonsterPath(PathType.ENTIRE_HOUSE);
            monster.pursuit = false;
            counter = 0;
        }
        else if (newState == OBJETIVE.RUN_OUT)
        {
            timerActivated = false;
            // Shows a fixed 00:00 and opens the win trigger.
            hourText.text = "00:00";
            counter = 0;
            winTrigger.gameObject.SetActive(true);
        }
        state = newState;
    }
    /// <summary>
    /// Floors each part of the elapsed time; the modulo keeps seconds below 60 and milliseconds
    /// below 1000 while minutes grow without a cap, so 3725.25 seconds shows as "62 : 05 : 250".
    /// </summary>
    void StopwatchCount()
    {
        if (!stopwatchActivated) return;

        stopwatch = Time.time - startTime;
        int minutes = Mathf.FloorToInt(stopwatch / 60);
        int seconds = Mathf.FloorToInt(stopwatch % 60);
        int milliseconds = Mathf.FloorToInt((stopwatch * 1000) % 1000);

        hourText.text = string.Format("{0:D2} : {1:D2} : {2:D3}", minutes, seconds, milliseconds);
    }
}
