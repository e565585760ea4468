// The scenes, built in code with the objects that their scripts need and wired as Unity's loader
// wires them from the scene files. Blank clips and empty objects stand for the missing art and sound.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Builds each scene in code: Register stores a name with its builder method in
/// SceneManager.scenes, and each builder makes its GameObjects through the helpers at the bottom.
/// Obj places and tags an object, Ui makes one with a RectTransform, and Box adds a sized collider.
/// Wall, Zone and Item build on Box.
/// </summary>
static class Scenes
{
    // Layers: 0 Default (what the camera can use), 2 Ignore Raycast (zones, player, monster), 8 the
    // walls, which also block the monster's sight.
    const int NoRay = 2, Walls = 8;

    /// <summary>
    /// List order gives each scene's index. Host loads Math.Max(0, FindIndex(name)), so a missing
    /// or unknown name gives -1, then 0, and Menu loads. Final and Final2 share one builder, so
    /// both names build the same scene. Host calls Register only while the list is empty.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes.Add(("Menu", Menu));
        SceneManager.scenes.Add(("Game", Game));
        SceneManager.scenes.Add(("Final", Final));
        SceneManager.scenes.Add(("Final2", Final));
        SceneManager.scenes.Add(("Wheel", Wheel));
    }

    /// <summary>
    /// The controls are children of one Canvas that carries MenuUI, and Screen starts inactive.
    /// Each button's label is a child Text whose TranslatedText wordID, "play" or "quit", is a key
    /// of LanguageManager's table.
    /// </summary>
    static void Menu()
    {
        Transform canvas = Obj("Canvas", V(0, 0, 0)).transform;
        var menu = canvas.gameObject.AddComponent<MenuUI>();
        menu.screen = Ui("Screen", canvas, false).AddComponent<Animator>();
        menu.playBtn = Ui("Play", canvas).AddComponent<Button>();
        menu.quitBtn = Ui("Quit", canvas).AddComponent<Button>();
        menu.langDropdown = Ui("Language", canvas).AddComponent<Dropdown>();
        Label("PlayLabel", menu.playBtn.transform).gameObject.AddComponent<TranslatedText>().wordID = "play";
        Label("QuitLabel", menu.quitBtn.transform).gameObject.AddComponent<TranslatedText>().wordID = "quit";
    }

    static void Final() => Obj("FinalCut", V(0, 0, 0)).AddComponent<FinalCut>().finalScreen = Ui("FinalScreen", null, false);

    /// <summary>
    /// The Rigidbody has gravity off, and one Renderer is both the wheel's look and its
    /// motionVectorRenderer. Host prints each float set on the material as "Wheel &lt;property&gt;
    /// &lt;value&gt;" when that value changes.
    /// </summary>
    static void Wheel()
    {
        GameObject wheel = Obj("Wheel", V(0, 1, 0));
        wheel.AddComponent<Rigidbody>().useGravity = false;
        var look = wheel.AddComponent<Renderer>();
        look.material = new Material(new Shader("Standard")) { name = "Wheel" };
        var controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 10;
        controller.motionVectorRenderer = look;
    }

    /// <summary>
    /// The house (x 0..20, z 0..14): front rooms and kitchen on the ground floor where the player
    /// plays, a back hall behind them, the bedroom and bathroom above and the attic over them. The
    /// front yard lies south of the house, the back yard north of it behind garden walls. The
    /// monster's paths keep to the back of the upper floors and to the back yard.
    /// </summary>
    static void Game()
    {
        // The floor is 400 by 400 and 1 thick, centred at y -0.5. Its top is therefore y 0, and it
        // reaches x -190..210 and z -193..207, which lies under both yards, the paths and the win
        // zone at z -40.
        Wall("Floor", V(10, -0.5f, 7), 400, 1, 400).tag = "Floor";
        // Each slab is 0.4 thick, so the ceiling spans y 3.0..3.4 and the attic floor y 7.0..7.4.
        // That puts the upper floor's surface at 3.4 and the attic's at 7.4, and their waypoints
        // sit 1 above, at 4.4 and 8.4.
        Wall("Ceiling", V(10, 3.2f, 7), 20, 0.4f, 14);
        Wall("AtticFloor", V(10, 7.2f, 7), 20, 0.4f, 14);
        Wall("FrontWall", V(10, 5.5f, 0), 20, 11, 0.2f);
        Wall("BackWall", V(10, 5.5f, 14), 20, 11, 0.2f);
        Wall("WestWall", V(0, 5.5f, 7), 0.2f, 11, 14);
        Wall("EastWall", V(20, 5.5f, 7), 0.2f, 11, 14);
        // HallWall at z 10 parts the front rooms (z 0..10) from the back hall (z 10..14) up to y
        // 3.4. KitchenWall runs along x 14 over z 1..9, and BedroomWall runs along x 10 on the
        // upper floor over z 10..14.
        Wall("HallWall", V(10, 1.7f, 10), 20, 3.4f, 0.2f);
        Wall("KitchenWall", V(14, 1.7f, 5), 0.2f, 3.4f, 8);
        Wall("BedroomWall", V(10, 5.2f, 12), 0.2f, 3.6f, 4);
        // Each garden wall is 200 long at z 7: the west one spans x -200..0 and the east one x
        // 20..220. Together with the house they cut the floor into a front yard to the south and a
        // back yard to the north.
        Wall("WestGardenWall", V(-100, 3, 7), 200, 6, 0.4f);
        Wall("EastGardenWall", V(120, 3, 7), 200, 6, 0.4f);
        // House and Indoors share one box, x 0..20, y 0..3, z 0..14, which holds the ground floor
        // only. The Wind source given to Indoors sits 20 south of the front wall.
        Zone("House", V(10, 1.5f, 7), 20, 3, 14).AddComponent<HouseZone>();
        Zone("Indoors", V(10, 1.5f, 7), 20, 3, 14).AddComponent<SoundFade>().sound = Source(Obj("Wind", V(10, 2, -20)), "Wind");
        GameObject ambience = Obj("Ambience", V(10, 2, 7));
        Source(ambience, "Ambience").volume = 0;
        ambience.AddComponent<SoundFadeIn>();

        Transform ui = Obj("Canvas", V(0, 0, 0)).transform;
        // Message and Objective start shown, while Print and Date start hidden. Host reports a
        // Text only while its object is active, as "name: text".
        Text message = Label("Message", ui), print = Label("Print", ui, false), objective = Label("Objective", ui), date = Label("Date", ui, false);
        print.gameObject.AddComponent<Animator>();
        GameObject timer = Ui("Timer", ui, false);
        Text hour = Label("Hour", timer.transform);
        Animator fade = Ui("Fade", ui).AddComponent<Animator>();
        var chat = Ui("Chat", ui, false).AddComponent<WhatssapUI>();
        chat.messages = new[] { 1f, 2f, 2f }.Select((t, i) => new WhatssapMessage { message = (RectTransform)Ui($"ChatMessage{i + 1}", chat.transform, false).transform, showTime = t }).ToArray();
        GameObject pauseMenu = Ui("PauseMenu", ui, false);
        var pause = ui.gameObject.AddComponent<Pause>();
        pause.pauseUI = pauseMenu.transform;
        pause.resumeBtn = Ui("Resume", pauseMenu.transform).AddComponent<Button>();
        pause.quitBtn = Ui("Quit", pauseMenu.transform).AddComponent<Button>();
        Animator endText = Ui("EndText", ui, false).AddComponent<Animator>();

        // The player is a 0.6 by 2 by 0.6 trigger at (17, 1, 5), east of KitchenWall. Because it
        // is on layer 2, it is in neither the camera's mask nor the monster's sight mask.
        GameObject player = Box(Obj("Player", V(17, 1, 5), null, "Player"), 0.6f, 2, 0.6f, true);
        player.layer = NoRay;
        var controller = player.AddComponent<FirstPersonController>();
        Source(player);
        var pc = player.AddComponent<PlayerController>();
        GameObject cam = Obj("Camera", V(17, 1.6f, 5), player.transform, "MainCamera");
        cam.AddComponent<Camera>();
        var interact = cam.AddComponent<CameraInteract>();
        // 1 | 1 << 8 is 1 | 256 = 257. Layers 0 and 8 are set and layer 2 is not, so zones, the
        // player and the monster fall outside this mask.
        interact.mask = 1 | 1 << Walls;
        interact.messageText = message;
        interact.printText = print;
        pc.lamp = Obj("Lamp", V(17, 1.5f, 5), player.transform).AddComponent<Light>();
        pc.lamp.enabled = false;
        pc.jerryCan = Obj("JerryCan", V(17, 0.5f, 5), player.transform, active: false).transform;
        pc.axe = Obj("HeldAxe", V(17, 1.2f, 5), player.transform, active: false).transform;
        pc.dieScreen = Ui("DieScreen", ui, false);
        pc.knifeUI = Ui("KnifeIcon", ui, false);
        pc.lighterUI = Ui("LighterIcon", ui, false);
        pc.axeUI = Ui("AxeIcon", ui, false);
        pc.knife = Thrown<Knife>("ThrownKnife");
        pc.lighter = Thrown<Lighter>("ThrownLighter");
        pc.lightSound = Clip("Flashlight");

        // The monster starts on the upper floor at (5, 4.4, 12), west of BedroomWall and near
        // FirstFloorPath's first point at (3, 4.4, 11).
        GameObject monster = Box(Obj("Monster", V(5, 4.4f, 12), null, "Enemy"), 1, 2, 1, true);
        monster.layer = NoRay;
        var enemy = monster.AddComponent<Enemy>();
        monster.AddComponent<NavMeshAgent>();
        monster.AddComponent<Animator>();
        Source(monster);
        enemy.player = player.transform;
        enemy.seePoint = Obj("SeePoint", V(5, 5.1f, 12), monster.transform).transform;
        enemy.seePoint2 = Obj("SeePoint2", V(5, 4.9f, 12.3f), monster.transform).transform;
        enemy.seeMask = 1 << Walls;
        enemy.faceLight = Obj("FaceLight", V(5, 5, 12.3f), monster.transform).AddComponent<Light>();
        enemy.faceLight.enabled = false;
        enemy.scream = Clip("Scream", 2);
        enemy.attackSound = Clip("Attack");
        enemy.breakSound = Clip("DoorBreak", 2);
        enemy.woodSteps = new[] { Clip("WoodStep") };
        enemy.dirtSteps = new[] { Clip("DirtStep") };
        enemy.particlesDamage = Obj("Blood", V(0, -50, 0), null, active: false);
        Zone("LightOffs", V(5, 4.4f, 12), 4, 4, 4, monster.transform).AddComponent<TriggerLightOffs>();

        GameObject generator = Box(Obj("Generator", V(19, 0.5f, 8), null, "PowerGenerator"), 1, 1, 1);
        var power = generator.AddComponent<PowerGenerator>();
        power.shutDownAudio = Source(generator, "GeneratorNoise");
        power.shutDownAudio.volume = power.noiseVolume = 0.6f;
        power.shutDownSfx = Clip("PowerDown");
        GameObject lightSwitch = Box(Obj("Switch", V(5, 1.5f, 9.8f), null, "Switcher"), 0.2f, 0.3f, 0.2f);
        var switcher = lightSwitch.AddComponent<LightSwitcher>();
        Source(lightSwitch);
        switcher.target = Obj("HallLight", V(5, 2.8f, 6)).AddComponent<Light>();
        switcher.switchSound = Clip("Switch");
        switcher.lightIsOn = true;

        var doors = Obj("Doors", V(10, 0, 7)).AddComponent<DoorManager>();
        // The front and back doors sit in the outer walls at z 0 and z 14, each 1.2 wide along x.
        // The interior door sits in BedroomWall at x 10, so its box is 1.2 along z instead. The
        // windows sit in the west and east walls.
        doors.exteriorDoors = new[] { Door<DoorOpening>("FrontDoor", V(10, 1, 0), 1.2f, 0.4f), Door<DoorOpening>("BackDoor", V(10, 1, 14), 1.2f, 0.4f) };
        doors.interiorDoors = new[] { Door<DoorOpeningInterior>("InteriorDoor", V(10, 4.4f, 12), 0.4f, 1.2f) };
        doors.sceneWindows = new[] { Door<WindowOpening>("Window1", V(0, 1.5f, 5), 0.4f, 1.2f), Door<WindowOpening>("Window2", V(20, 1.5f, 5), 0.4f, 1.2f) };

        var chain = Obj("Objetives", V(0, 0, 0)).AddComponent<Objetives>();
        chain.player = controller;
        chain.exteriorDoor = doors.exteriorDoors[0];
        chain.fadeScreen = fade;
        chain.dateText = date;
        chain.timerUI = (RectTransform)timer.transform;
        chain.hourText = hour;
        chain.objetiveText = objective;
        chain.whatsap = chat;
        // Item hides its object unless active is true. The keys, knife, backpack, lighter, gas can
        // and special keys start hidden, and the axe, chest, drawer and note start shown. The
        // lighter, gas can and special keys lie south of the front wall, in the front yard.
        chain.keys = Item("Keys", "Keys", V(4, 1, 6)).transform;
        chain.knife = Item("Knife", "Knife", V(16, 1, 8)).transform;
        chain.backpack = Item("Backpack", "Backpack", V(3, 0.5f, 2)).transform;
        chain.matches = Item("Lighter", "Lighter", V(4, 0.5f, -6)).transform;
        chain.gasCan = Item("GasCan", "GasolineCan", V(16, 0.5f, -6)).transform;
        chain.specialKeys = Item("SpecialKeys", "KeysSpecial", V(10, 0.5f, -10)).transform;
        Item("Axe", "Axe", V(12, 1, 9.5f), true);
        GameObject chest = Item("Chest", "Chest", V(1, 0.5f, 2.5f), true);
        chest.AddComponent<Chest>().chestAnim = chest.AddComponent<Animator>();
        // The drawer and the special door each get an Animator that is off. Host prints "anim
        // <name> Open" on the frame a script switches it on.
        Still(Item("Drawer", "Drawer", V(19, 1, 2), true));
        Item("Note", "Note", V(7, 1, 9.6f), true).AddComponent<Note>().noteUI = Ui("NoteUI", ui, false);
        Still(Box(Obj("SpecialDoor", V(3, 1, 9.8f), null, "SpecialDoor"), 1.2f, 2, 0.2f));

        // The spray zones share one inactive parent. Each zone's mark sits 0.95 lower, at y 0.05,
        // just above the floor's top, and starts hidden. sprayZones gets the count, 3.
        Transform sprays = Obj("SprayZones", V(8, 1, 5), null, active: false).transform;
        Vector3[] spots = { V(4, 1, 4), V(8, 1, 6.5f), V(12, 1, 4) };
        for (int i = 0; i < spots.Length; i++)
            Zone($"SprayZone{i + 1}", spots[i], 3, 2, 3, sprays).AddComponent<SprayZone>().referenceObject =
                Obj($"GasolineMark{i + 1}", spots[i] - V(0, 0.95f, 0), sprays, active: false);
        chain.sprayTriggerZones = sprays;
        chain.sprayZones = spots.Length;
        GameObject winZone = Zone("WinTrigger", V(10, 1, -40), 20, 4, 4);
        winZone.SetActive(false);
        Source(winZone);
        var win = winZone.AddComponent<WinTrigger>();
        win.endSound = Clip("End");
        win.screen = fade;
        win.text = endText;
        chain.winTrigger = winZone.transform;

        // Each path loops through four waypoints. OutsidePath runs in the back yard at z 30..70,
        // FirstFloorPath on the upper floor at y 4.4, SecondFloorPath in the attic at y 8.4, and
        // HousePath climbs from the upper floor to the attic. All indoor points keep to z 11..13.
        chain.outsidePath = Path("OutsidePath", V(10, 1, 30), V(30, 1, 45), V(10, 1, 70), V(-10, 1, 45));
        chain.firstFloorPath = Path("FirstFloorPath", V(3, 4.4f, 11), V(8, 4.4f, 13), V(12, 4.4f, 11), V(17, 4.4f, 13));
        chain.secondFloorPath = Path("SecondFloorPath", V(3, 8.4f, 11), V(17, 8.4f, 11), V(17, 8.4f, 13), V(3, 8.4f, 13));
        chain.housePath = Path("HousePath", V(3, 4.4f, 12), V(17, 4.4f, 12), V(17, 8.4f, 12.5f), V(3, 8.4f, 12.5f));
        enemy.waypoint = chain.firstFloorPath.GetComponentsInChildren<Waypoint>()[0];
        chain.entrace = Obj("Entrance", V(10, 1, -1.5f)).transform;
        chain.bassement = Obj("Basement", V(5, -3, 5)).transform;
        chain.bathroom = Obj("Bathroom", V(15, 4.4f, 12)).transform;
        chain.bedroom = Obj("Bedroom", V(5, 4.4f, 12)).transform;
        chain.garage = Obj("Garage", V(40, 1, 60)).transform;
        chain.outside = Obj("Outside", V(10, 1, 80)).transform;
    }

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    static GameObject Obj(string name, Vector3 at, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent);
        o.transform.position = at;
        o.SetActive(active);
        return o;
    }

    static GameObject Ui(string name, Transform parent, bool active = true)
    {
        var o = new GameObject(name, typeof(RectTransform));
        o.transform.SetParent(parent);
        o.SetActive(active);
        return o;
    }

    static Text Label(string name, Transform parent, bool active = true) => Ui(name, parent, active).AddComponent<Text>();

    static GameObject Box(GameObject o, float x, float y, float z, bool trigger = false)
    {
        var box = o.AddComponent<Collider>();
        box.size = V(x, y, z);
        box.isTrigger = trigger;
        return o;
    }

    /// <summary>
    /// Layer 8 puts walls in both the camera's mask and the monster's sight mask.
    /// </summary>
    static GameObject Wall(string name, Vector3 at, float x, float y, float z)
    {
        GameObject o = Box(Obj(name, at), x, y, z);
        o.layer = Walls;
        return o;
    }

    static GameObject Zone(string name, Vector3 at, float x, float y, float z, Transform parent = null)
    {
        GameObject o = Box(Obj(name, at, parent), x, y, z, true);
        o.layer = NoRay;
        return o;
    }

    static GameObject Item(string name, string tag, Vector3 at, bool active = false) => Box(Obj(name, at, null, tag, active), 0.5f, 0.5f, 0.5f);

    /// <summary>An Animator that stays off until a script switches it on, then plays "Open".</summary>
    static void Still(GameObject o)
    {
        var anim = o.AddComponent<Animator>();
        anim.enabled = false;
        anim.state = "Open";
    }

    /// <summary>
    /// T must derive from DoorOpening so that doorAnim can be set; DoorOpeningInterior and
    /// WindowOpening both qualify. Every door and window is a solid box 2 tall, tagged "Door".
    /// </summary>
    static T Door<T>(string name, Vector3 at, float x, float z) where T : DoorOpening, new()
    {
        GameObject o = Box(Obj(name, at, null, "Door"), x, 2, z);
        var door = o.AddComponent<T>();
        door.doorAnim = o.AddComponent<Animator>();
        return door;
    }

    /// <summary>An inactive prefab that the player throws: a small rigid box with its script.</summary>
    static GameObject Thrown<T>(string name) where T : Component, new()
    {
        GameObject o = Box(Obj(name, V(0, -50, 0), null, active: false), 0.1f, 0.1f, 0.3f);
        o.layer = NoRay;
        o.AddComponent<Rigidbody>();
        o.AddComponent<T>();
        return o;
    }

    static AudioClip Clip(string name, float length = 1) => new AudioClip(name, length);

    static AudioSource Source(GameObject o, string clip = null)
    {
        var source = o.AddComponent<AudioSource>();
        source.clip = clip == null ? null : Clip(clip);
        return source;
    }

    /// <summary>
    /// Waypoint keeps its next in a non-public instance field, so Path sets it through reflection.
    /// </summary>
    static readonly FieldInfo nextWaypoint = typeof(Waypoint).GetField("nextWaypoint", BindingFlags.NonPublic | BindingFlags.Instance);

    /// <summary>A looping path: each waypoint's next is the following one, the last's the first.</summary>
    static Transform Path(string name, params Vector3[] points)
    {
        Transform path = Obj(name, points[0]).transform;
        Waypoint[] w = points.Select((p, i) => Obj($"{name}{i + 1}", p, path).AddComponent<Waypoint>()).ToArray();
        for (int i = 0; i < w.Length; i++)
            nextWaypoint.SetValue(w[i], w[(i + 1) % w.Length]);
        return path;
    }
}
