using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the host's command loop as a player would, from cleared PlayerPrefs.
/// </summary>
public abstract class GameTest
{
    protected string output;

    protected GameTest()
    {
        PlayerPrefs.values.Clear();
    }

    protected void Play(params string[] commands)
    {
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        Program.Run(new StringReader(string.Join("\n", commands)));
        output = printed.ToString();
    }

    /// <summary>From the car selection, through the Levels scene, into the race of that level.</summary>
    protected void Race(int level, int env, int car, params string[] commands)
    {
        List<string> start = new List<string> { "load VehicleSelection" };
        start.AddRange(Enumerable.Repeat("click Right", car));
        start.Add("click select");
        start.Add("click Level" + level + "play");
        start.AddRange(level <= 5 ? new[] { "wait 2" } : new[] { "click environment " + env, "wait 1" });
        Play(start.Concat(commands).ToArray());
        Assert.Contains("loaded scene GamePlay", output);
    }

    /// <summary>The lines were printed in this order, each whole.</summary>
    protected void Saw(params string[] lines)
    {
        string[] printed = output.Split('\n');
        int at = 0;
        foreach (string line in lines)
        {
            int found = Array.IndexOf(printed, line, at);
            Assert.True(found >= 0, "not printed in order: " + line + "\n" + output);
            at = found + 1;
        }
    }

    protected static GameObject Find(string name)
    {
        return Engine.objects.First(o => o.name == name);
    }

    protected static bool On(string name)
    {
        return Find(name).activeSelf;
    }

    protected static bool ChildOn(string name, int index)
    {
        return Find(name).transform.GetChild(index).gameObject.activeSelf;
    }

    protected static string TextOf(string name)
    {
        return Find(name).transform.GetComponent<Text>().text;
    }

    protected static T Script<T>(string name) where T : class
    {
        return Find(name).transform.GetComponent<T>();
    }
}
