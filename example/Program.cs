/*
 * The host's part, as the engine's player would do it: builds the scene, sets it going (Awake,
 * Start, then frames of 1/60 s) and plays it from typed commands, one a line (see README.md).
 * After each command it prints each Text whose content changed and each object that came or went.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the engine from standard input. Main calls Start once, passes each line to Run until
/// input ends or the engine stops, then runs quit itself. Run splits a line into a verb and its
/// rest and turns the verb into an engine, application, dialog or MainGame call. It then finishes
/// with Report. Report compares the live scene with two pieces of state, shown and seen, so each
/// report prints only what changed since the one before.
/// </summary>
public static class Program
{
    /// <summary>
    /// Holds the last text printed for each Text. A Text with no entry counts as holding "", so a
    /// Text that is still empty is not printed at its first report.
    /// </summary>
    static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
    static List<GameObject> seen = new List<GameObject>();

    public static void Main()
    {
        Start();
        string line;
        // running is tested before reading, so no further line is read once a quit frame has
        // stopped the engine.
        while (Engine.running && (line = Console.ReadLine()) != null)
            Run(line);
        // Covers input that ends without a quit command: OnApplicationQuit and the PlayerPrefs
        // save still happen. After a typed quit, Run returns at once.
        Run("quit");
    }

    /// <summary>Builds the scene and runs its first frame.</summary>
    public static void Start()
    {
        Scene.Build();
        shown.Clear();
        // The snapshot is taken before the first frame, so the built objects are not listed as
        // new. Anything created in that frame's Awake or Start is printed with a plus sign.
        seen = Engine.objects.ToList();
        Engine.Frame();
        Report();
    }

    public static void Run(string line)
    {
        line = line.Trim();
        if (line == "" || line.StartsWith("#") || !Engine.running) return;
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        // For "click 320 480", words is [click, "320 480"] and pair is [320, 480]. A rest of one
        // word leaves pair with one entry, so pair[1] throws IndexOutOfRangeException, which is
        // reported as an unknown command.
        string[] pair = rest.Split(' ', 2);
        try
        {
            switch (words[0])
            {
                // Wait runs round(seconds × 60) frames: "wait 0.5" gives 30 frames and "wait
                // 0.001" gives none.
                case "wait": Engine.Wait(Number(rest)); break;
                case "click": Engine.Click(Number(pair[0]), Number(pair[1])); break;
                case "key": Engine.Press(rest); break;
                case "button": Button(rest, line); break;
                case "enter": Touch("OnTriggerEnter", pair); break;
                case "exit": Touch("OnTriggerExit", pair); break;
                case "collide": Touch("OnCollisionEnter", pair); break;
                case "part": Touch("OnCollisionExit", pair); break;
                case "pause": Engine.SendToAll("OnApplicationPause", true); break;
                case "resume": Engine.SendToAll("OnApplicationPause", false); break;
                // Quit only sets a flag. This frame then sends OnApplicationQuit, removes every
                // object and saves PlayerPrefs, after which Report and any later command print
                // nothing.
                case "quit": Application.Quit(); Engine.Frame(); break;
                case "platform": Application.platform = Enum.Parse<RuntimePlatform>(rest, true); break;
                case "language": Application.systemLanguage = Enum.Parse<SystemLanguage>(rest, true); break;
                case "answer": DialogManager.Instance.Answer(rest); Engine.Frame(); break;
                case "show": Show(Find(rest)); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            // Only these parse and lookup failures are caught. Anything else, such as an exception
            // thrown by a game script, leaves Run and ends Main.
            Console.WriteLine("unknown command: " + line);
        }
        Report();
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>The on-screen buttons, then one frame.</summary>
    static void Button(string name, string line)
    {
        MainGame game = GameObject.Find("MainGame").GetComponent<MainGame>();
        if (name == "start") game.start_game();
        else if (name == "sound") game.chenge_sound();
        else if (name == "store") game.push_cm_sq2();
        else Console.WriteLine("unknown command: " + line);
        Engine.Frame();
    }

    static void Touch(string message, string[] names)
    {
        GameObject a = Find(names[0]), b = Find(names[1]);
        if (a != null && b != null) Engine.Contact(message, a, b);
    }

    /// <summary>NAME is the first live object of that name, NAME#K the K-th from 0.</summary>
    static GameObject Find(string name)
    {
        int k = 0, mark = name.LastIndexOf('#');
        // For "HitArea#3", plain is HitArea and k is 3, the fourth object of that name. For "a#b"
        // the suffix is not a number, so TryParse leaves k at 0 and the whole text is used as the
        // name.
        string plain = mark >= 0 && int.TryParse(name.Substring(mark + 1), out k) ? name.Substring(0, mark) : name;
        GameObject found = Engine.objects.Where(g => g.name == plain).ElementAtOrDefault(k);
        if (found == null) Console.WriteLine("no object " + name);
        return found;
    }

    static void Show(GameObject g)
    {
        if (g == null) return;
        string line = g.name + ": position " + g.transform.position + ", eulerAngles " + g.transform.eulerAngles;
        foreach (Graphic graphic in g.GetComponents<Graphic>())
        {
            line += graphic is Text text ? ", text \"" + text.text + "\"" : ", image";
            line += (graphic.enabled ? " enabled" : " disabled") + ", alpha " + graphic.color.a.ToString("0.##", CultureInfo.InvariantCulture);
        }
        Rigidbody body = g.GetComponent<Rigidbody>();
        if (body != null) line += ", velocity " + body.velocity;
        Console.WriteLine(line);
    }

    static void Report()
    {
        if (!Engine.running) return;
        foreach (Text text in Engine.objects.SelectMany(g => g.GetComponents<Text>()))
        {
            if (text.text == shown.GetValueOrDefault(text, "")) continue;
            shown[text] = text.text;
            Console.WriteLine(text.name + ": " + text.text);
        }
        // Except compares by reference. An object created and destroyed between two reports
        // appears in neither list.
        foreach (GameObject g in Engine.objects.Except(seen))
            Console.WriteLine("+ " + g.name + " " + g.transform.position);
        foreach (GameObject g in seen.Except(Engine.objects))
            Console.WriteLine("- " + g.name);
        seen = Engine.objects.ToList();
    }
}
