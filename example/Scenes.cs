/*
 * Builds the game's scenes in code and registers them with Engine. Register first creates the
 * shared materials and the blank texture, then gives Engine one builder for each scene index from
 * 0 to 2. The builders put objects together with the small helpers below, which parent each new
 * object, size UI rectangles and attach components such as buttons with listeners and silent audio
 * sources. Register has to run before any builder, since the helpers and builders read the static
 * assets it sets.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's three scenes, built in code as Unity would load them from their scene files: the
/// objects, their components with the fields that the scripts read set as in the inspector, and
/// the buttons wired to the methods they stand for. Art is blank: plain materials, placeholder
/// textures, silent clips.
/// </summary>
public static partial class Scenes
{
    // Project assets: shared by every scene, as Unity's material and texture assets are.
    static Material carMenu, carGame;
    static Texture blank;

    /// <summary>
    /// CityNames and CityDistances hold eleven entries each; ColorKeys and colorValues hold six
    /// each, in the same colour order.
    /// </summary>
    public static readonly string[] CityNames = { "SILIVRI", "CORLU", "LULEBURGAZ", "BABAESKI", "EDIRNE", "KIRKLARELI", "VIZE", "SARAY", "PINARHISAR", "DEMIRKOY", "BOZKIR" };
    public static readonly float[] CityDistances = { 3, 6, 10, 15, 20, 25, 30, 40, 50, 60, 70 };
    public static readonly string[] ColorKeys = { "White", "Black", "Red", "Blue", "Yellow", "Green" };
    static readonly Color[] colorValues = { Color.white, Color.black, Color.red, Color.blue, Color.yellow, Color.green };

    public static void Register()
    {
        carMenu = Mat(Color.black);
        carGame = Mat(Color.black);
        // Textures fills all its slots with this one object, so any array it makes before Register
        // runs is all null.
        blank = new Texture { name = "Placeholder" };
        Engine.AddScene(0, "MainMenu", MainMenu);
        Engine.AddScene(1, "PlayScene", PlayScene);
        Engine.AddScene(2, "Loading", Loading);
    }

    // ---- building blocks ----

    static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        // The parent is set before the local position, so the offset is measured from the parent;
        // with no parent it is a world position.
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static GameObject Ui(string name, Transform parent, float w = 100, float h = 40)
    {
        GameObject g = new GameObject(name, typeof(RectTransform));
        g.transform.parent = parent;
        ((RectTransform)g.transform).sizeDelta = new Vector2(w, h);
        return g;
    }

    static GameObject Hidden(GameObject g) { g.SetActive(false); return g; }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, Transform parent, UnityAction onClick)
    {
        GameObject g = Ui(name, parent);
        g.AddComponent<Image>();
        Button b = g.AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    static Material Mat(Color c) { return new Material((Shader)null) { color = c }; }

    static AudioSource Sound(GameObject g, float seconds, bool loop = false)
    {
        AudioSource s = g.AddComponent<AudioSource>();
        // The clip is mono at 44100 samples a second, so 0.5 seconds gives 22050 samples.
        s.clip = AudioClip.Create("Silence", (int)(44100 * seconds), 1, 44100, false);
        s.loop = loop;
        return s;
    }

    static Transform[] Points(Transform parent, params Vector3[] at)
    {
        Transform[] t = new Transform[at.Length];
        // Children are named by index, so Points(p, (0,0,0), (0,0,5)) gives Point0 at the parent
        // and Point1 five units along its local z.
        for (int i = 0; i < at.Length; i++) t[i] = Go("Point" + i, parent, at[i].x, at[i].y, at[i].z).transform;
        return t;
    }

    static T[] Array<T>(int n, Func<int, T> make)
    {
        T[] a = new T[n];
        for (int i = 0; i < n; i++) a[i] = make(i);
        return a;
    }

    static Texture[] Textures(int n) { return Array(n, i => blank); }

    // ---- Loading ----

    static void Loading()
    {
        GameObject root = Go("Loading");
        loadinng load = root.AddComponent<loadinng>();
        // While the component is disabled, its Update does not run until something enables it.
        load.enabled = false;
        load.Needle = Go("Needle", root.transform).transform;
        GameObject inter = Ui("Interstitial", root.transform);
        inter.AddComponent<CallAndShowInterstitial>().fillimg = Ui("Fill", inter.transform).AddComponent<Image>();
        Label("LoadingText", root.transform, "LOADING...");
    }
}
