using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is shared by the whole run, so tests run one at a time, each from a fresh host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
    protected StringWriter log = new StringWriter();
    protected Host host;

    protected Play()
    {
        Console.SetOut(log);
        host = new Host();
    }

    protected void Do(params string[] actions)
    {
        foreach (string action in actions)
        {
            host.Do(action);
        }
    }

    // Every pickup of the first level, from vehicle selection: a win worth 40.
    protected void Win()
    {
        Do("Play", "BtnOk", "touch Coin", "touch Coin", "touch Coin", "touch Petrol");
    }

    protected static int Saved(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
}
