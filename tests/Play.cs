/*
 * Plays the game as the example does: the scene example/Scene.cs builds, the example's commands and
 * the stand-in's frames, from empty PlayerPrefs or a given save, with what the game printed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static StringWriter output = new StringWriter();

    public static string Output { get { return output.ToString(); } }
    public static long Now { get { return DateTime.Now.Ticks / TimeSpan.TicksPerSecond; } }
    public static MainGame Game { get { return GameObject.Find("MainGame").GetComponent<MainGame>(); } }
    public static DataControl.Gamedata Data { get { return GameObject.Find("DataManager").GetComponent<DataControl>().data; } }

    public static void Start(DataControl.Gamedata saved = null)
    {
        output = new StringWriter();
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        if (saved != null) SaveAndLoad.Save("MainData", saved);
        Program.Start();
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    /// <summary>Runs frames until done holds, for at most the given seconds.</summary>
    public static bool Until(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += Engine.frameTime) Engine.Frame();
        return done();
    }

    public static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
    public static bool Lit(string name) { return GameObject.Find(name).GetComponent<Image>().enabled; }
    public static float Alpha(string name) { return GameObject.Find(name).GetComponent<Image>().color.a; }
    public static int Count(string name) { return Engine.objects.Count(g => g.name == name); }
    public static int Lines(string start) { return Output.Split('\n').Count(l => l.StartsWith(start)); }
    public static Vector3 Position(string name) { return GameObject.Find(name).transform.position; }
    public static float Angle(string name) { return GameObject.Find(name).transform.eulerAngles.z; }

    /// <summary>The symbol reel N came to rest on: the lower strip's place, 13 a symbol.</summary>
    public static int Symbol(int reel)
    {
        float y = Math.Min(Position("reel" + reel + "-1").y, Position("reel" + reel + "-2").y);
        return 6 - (int)Math.Round(y / 13);
    }

    /// <summary>Starts the game with a coin on the field and draws the next slot with a seed.</summary>
    public static void Draw(int seed)
    {
        Run("click 320 100");
        UnityEngine.Random.InitState(seed);
        Run("enter inbox coin 1(Clone)");
    }

    /// <summary>From a save with three red or blue balls, to the challenge's balls on the field.</summary>
    public static void Challenge(DataControl.Gamedata saved)
    {
        Start(saved);
        Run("button start");
        Assert.True(Until(() => Count("JP_Red_Ball_1(Clone)") + Count("JP_Blue_Ball_1(Clone)") > 0, 15));
    }
}
