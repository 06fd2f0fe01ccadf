using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the example's host and plays it with the example's commands.</summary>
static class Play
{
    /// <summary>Starts the game on a saved game holding these values (none: a first launch).</summary>
    public static void Launch(params (string key, object value)[] saves)
    {
        GoogleMobileAds.Api.AdAnswers.NoFill = false;
        UnityEngine.Purchasing.UnityPurchasing.ClearForTest();
        Social.Reported.Clear();
        string file = Path.GetTempFileName();
        PlayerPrefs.UseFile(file);
        foreach (var (key, value) in saves)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else if (value is Color c) PlayerPrefsX.SetColor(key, c);
            else PlayerPrefs.SetString(key, (string)value);
        }
        PlayerPrefs.Save();
        Host.Start(file, 7);
        Host.Wait(0.1f);
    }

    /// <summary>From the menu to the highway with the car on show.</summary>
    public static void Drive(params (string key, object value)[] saves)
    {
        Launch(saves);
        Do("tap SpecialCheck", "tap StartButton", "wait 0.5");
        Assert.Equal("PlayScene", Application.loadedLevelName);
    }

    public static string Do(params string[] commands) { return string.Concat(commands.Select(Host.Command)); }
    public static GameObject Obj(string name) { return GameObject.Find(name) ?? Engine.Objects.First(o => o.name == name); }
    public static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }
    public static string Text(string name) { return Get<Text>(name).text; }
    public static bool Shown(string name) { return GameObject.Find(name) != null; }
    public static PathFollover Car { get { return Get<PathFollover>("PlayerCar"); } }
    public static RoadEngine Road { get { return Get<RoadEngine>("RoadEngine"); } }

    /// <summary>Everything the game prints while the action runs.</summary>
    public static string Printed(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        try { action(); }
        finally { Console.SetOut(old); }
        return w.ToString();
    }

    /// <summary>Leaves only this traffic car on the road, as if the others were far away.</summary>
    public static AIC Alone(int index)
    {
        for (int i = 0; i < Road.TrafficCars.Length; i++)
            if (i != index) Road.TrafficCars[i].SetActive(false);
        return Road.TrafficCars[index].GetComponent<AIC>();
    }
}
