/*
 * Stands in for BgmManager, the ready-made music player the game calls as
 * BgmManager.Instance.Play(name). There is no sound device: the clip that starts is written out as
 * "bgm: NAME" while the listener's volume is up.
 */
using System;
using UnityEngine;

public class BgmManager
{
    static BgmManager instance;

    public static BgmManager Instance
    {
        get
        {
            if (instance == null) instance = new BgmManager();
            return instance;
        }
    }

    /// <summary>Switches the music to the clip of that name.</summary>
    public void Play(string name)
    {
        if (AudioListener.volume > 0) Console.WriteLine("bgm: " + name);
    }
}
