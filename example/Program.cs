// The start: does the host's part for the game's scripts on the engine stand-in. It loads the scenes
// that Scenes.cs builds, runs frames, turns typed commands into keys and mouse looks, and prints
// what a player would see or hear change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Object = UnityEngine.Object;

public class Host
{
    readonly List<string> lines = new List<string>();
    readonly List<int> counts = new List<int>();
    readonly Dictionary<string, (int line, int frame)> keyed = new Dictionary<string, (int, int)>();
    readonly Dictionary<(Object, string), string> seen = new Dictionary<(Object, string), string>();
    HashSet<GameObject> shown = new HashSet<GameObject>();
    int frame;

    public Host(string scene = null)
    {
        if (SceneManager.scenes.Count == 0)
            Scenes.Register();
        Engine.quit = false;
        Time.timeScale = 1;
        Input.held.Clear();
        SceneManager.LoadScene(Math.Max(0, SceneManager.scenes.FindIndex(s => s.name == scene)));
    }

    static void Main(string[] args)
    {
        var host = new Host(args.FirstOrDefault());
        Console.WriteLine(host.Run("wait 0.02"));
        string command;
        while (!Engine.quit && (command = Console.ReadLine()) != null)
        {
            string said = host.Run(command);
            if (said.Length > 0)
                Console.WriteLine(said);
        }
    }

    /// <summary>
    /// Runs one command and returns what changed, one line each.
    /// </summary>
    public string Run(string command)
    {
        lines.Clear();
        counts.Clear();
        keyed.Clear();
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.FirstOrDefault())
            {
                case null:
                    break;
                case "wait":
                    Frames(Seconds(w[1]));
                    break;
                case "press":
                    Input.down.Add(Key(w[1]));
                    Step();
                    break;
                case "hold":
                    float seconds = Seconds(w[2]);
                    KeyCode key = Key(w[1]);
                    Input.down.Add(key);
                    Input.held.Add(key);
                    Frames(seconds);
                    Input.held.Remove(key);
                    break;
                case "look":
                    Look(Find(w[1]));
                    Step();
                    break;
                case "walk":
                    GameObject target = Find(w[1]);
                    Look(target);
                    Input.held.Add(KeyCode.W);
                    for (int i = 0; i < 1500 && Level(target) > 1.5f && !Engine.quit; i++)
                        Step();
                    Input.held.Remove(KeyCode.W);
                    Look(target);
                    Step();
                    break;
                case "click":
                    Find(w[1]).GetComponent<Button>().onClick.Invoke();
                    Step();
                    break;
                case "choose":
                    Find(w[1]).GetComponent<Dropdown>().value = int.Parse(w[2]);
                    Step();
                    break;
                default:
                    throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is NullReferenceException)
        {
            Say("can't do that: " + command);
        }
        return string.Join("\n", lines.Select((l, i) => counts[i] > 1 ? $"{l} x{counts[i]}" : l));
    }

    static float Seconds(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static KeyCode Key(string name) =>
        Enum.TryParse(name, out KeyCode k) && char.IsLetter(name[0]) ? k : throw new ArgumentException(name);

    static GameObject Find(string name) =>
        Engine.objects.LastOrDefault(o => o.name == name && o.activeInHierarchy) ?? throw new ArgumentException(name);

    static Transform Player => Object.FindObjectOfType<FirstPersonController>()?.transform;

    static float Level(GameObject target)
    {
        Vector3 to = target.transform.position - Player.position;
        return new Vector3(to.x, 0, to.z).magnitude;
    }

    /// <summary>
    /// The mouse look, which is the controller's: it turns the player level toward the target and
    /// points the camera straight at it.
    /// </summary>
    static void Look(GameObject target)
    {
        if (!Object.FindObjectOfType<FirstPersonController>().enabled)
            return;
        Vector3 to = target.transform.position - Player.position;
        Player.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
        Camera.main.transform.LookAt(target.transform);
    }

    void Frames(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 50) && !Engine.quit; i++)
            Step();
    }

    void Step()
    {
        int loads = SceneManager.loads;
        Engine.Frame();
        frame++;
        bool loaded = loads != SceneManager.loads;
        if (loaded)
        {
            Say("scene " + SceneManager.loadedScene);
            seen.Clear();
        }
        foreach (string s in Engine.heard)
            Say(s);
        Engine.heard.Clear();
        Observe(loaded);
    }

    /// <summary>
    /// Compares this frame with the last: objects shown and hidden (not their children), shown
    /// texts, lights, animators switched on and material values.
    /// </summary>
    void Observe(bool loaded)
    {
        var now = Engine.objects.Where(o => o.activeInHierarchy).ToHashSet();
        if (!loaded)
        {
            foreach (GameObject o in now.Where(o => !shown.Contains(o) && !Changed(o, now, shown)))
                Say("+" + o.name);
            foreach (GameObject o in shown.Where(o => !now.Contains(o) && !Changed(o, shown, now)))
                Say("-" + o.name);
        }
        shown = now;
        foreach (GameObject o in now)
        {
            if (o.GetComponent<Text>() is Text t)
                Show(t, $"{o.name}: ", (t.text ?? "").Replace('\n', ' '), "");
            if (o.GetComponent<Light>() is Light l)
                Show(l, $"light {o.name} ", l.enabled ? "on" : "off", null);
            if (o.GetComponent<Renderer>()?.material is Material m)
                foreach (var (property, value) in m.floats)
                    Show(m, $"{m.name} {property} ", value.ToString("0.###", CultureInfo.InvariantCulture), null);
            if (o.GetComponent<Animator>() is Animator a)
            {
                if (seen.GetValueOrDefault((a, "")) == "False" && a.enabled)
                    Say($"anim {o.name} {a.state}");
                seen[(a, "")] = a.enabled.ToString();
            }
        }
    }

    static bool Changed(GameObject o, HashSet<GameObject> inA, HashSet<GameObject> notInB) =>
        o.transform.parent is Transform p && inA.Contains(p.gameObject) && !notInB.Contains(p.gameObject);

    /// <summary>
    /// Says label + value when the value differs from the one last seen, or at first sight from
    /// first; a null first says nothing at first sight.
    /// </summary>
    void Show(Object thing, string label, string value, string first)
    {
        string was = seen.TryGetValue((thing, label), out string v) ? v : first ?? value;
        seen[(thing, label)] = value;
        if (value != was)
            Say(label + value, label);
    }

    /// <summary>
    /// Adds a line. A keyed line that changed again on the next frame is replaced, and a line
    /// repeated within one command is counted.
    /// </summary>
    void Say(string line, string key = null)
    {
        if (key != null && keyed.TryGetValue(key, out var k) && k.frame >= frame - 1)
        {
            lines[k.line] = line;
            keyed[key] = (k.line, frame);
            return;
        }
        int i = lines.IndexOf(line);
        if (i < 0)
        {
            lines.Add(line);
            counts.Add(0);
            i = lines.Count - 1;
        }
        counts[i]++;
        if (key != null)
            keyed[key] = (i, frame);
    }
}
