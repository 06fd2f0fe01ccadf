/*
 * Drives the game without a player. Start resets the engine, picks the prefs file and an optional
 * random seed, registers the scenes and loads scene 0. Command then parses one text line into
 * either an input action followed by exactly one 60 Hz frame, or a report of scene text or of one
 * member's value. Wait steps frames directly, and input events go through Run so a handler's
 * exception is printed instead of ending the command.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>Stands for Unity's EventTrigger on a hold-down control: pointer down and pointer up.</summary>
public class HoldControl : MonoBehaviour
{
    /// <summary>
    /// The hold command invokes down and the release command invokes up; both start as empty events
    /// so listeners can be added as soon as the component exists.
    /// </summary>
    public UnityEvent down = new UnityEvent(), up = new UnityEvent();
}

/// <summary>
/// The host's part, as Unity's player would do it: loads the first scene, runs frames of 1/60 s
/// and turns typed commands into taps, keys, axes and drags.
/// </summary>
public static class Host
{
    public static void Start(string prefsFile = null, int? seed = null)
    {
        // Order as written: the engine is reset before the prefs file and seed are applied, and
        // the scenes are registered before index 0 is loaded.
        Engine.Reset();
        PlayerPrefs.UseFile(prefsFile);
        if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
        Scenes.Register();
        Engine.LoadScene(0);
    }

    public static void Wait(float seconds)
    {
        // Converts seconds to whole 1/60 s frames with Math.Round's default midpoint-to-even
        // rounding: 1.5 s gives 90 steps, and anything under half a frame gives none.
        for (int i = 0, n = (int)Math.Round(seconds * 60); i < n; i++) Engine.Step();
    }

    static GameObject Named(string name)
    {
        // GameObject.Find is used for active objects here, so commands aimed at hidden UI throw
        // this exception until that UI is shown.
        return GameObject.Find(name) ?? throw new ArgumentException("No active object named '" + name + "'");
    }

    /// <summary>Runs one command line and returns what it prints.</summary>
    public static string Command(string line)
    {
        // Splits only at the first space: "slide Volume 0.5" gives the command "slide" and the
        // argument "Volume 0.5", which two-value commands split again.
        string[] w = line.Trim().Split(' ', 2);
        string arg = w.Length > 1 ? w[1].Trim() : "";
        string[] two = arg.Split(' ');
        switch (w[0])
        {
            // wait and axis return without the extra frame; tap, hold, release, key, drag and
            // slide fall through to one Engine.Step; show and get only read.
            case "wait": Wait(Number(arg)); return "";
            case "tap": Tap(Named(arg)); break;
            case "hold": Run(Named(arg).GetComponent<HoldControl>().down); break;
            case "release": Run(Named(arg).GetComponent<HoldControl>().up); break;
            case "key": Input.PressKey(arg); break;
            case "axis": Input.SetAxis(two[0], Number(two[1])); return "";
            case "drag": Input.Drag(Number(two[0]), Number(two[1])); break;
            case "slide": Named(two[0]).GetComponent<Slider>().value = Number(two[1]); break;
            case "show": return Show();
            case "get": return Get(arg);
            case "": return "";
            default: throw new ArgumentException("Unknown command '" + w[0] + "'");
        }
        Engine.Step();
        return "";
    }

    /// <summary>
    /// Parses with the invariant culture, so "0.5" reads the same whatever the machine's locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Tap(GameObject g)
    {
        // An object without a Button gets OnMouseDown then OnMouseUp; a Button fires onClick only
        // when it is enabled, interactable and its Image, if any, takes raycasts, otherwise the
        // tap does nothing but the frame still steps.
        Button b = g.GetComponent<Button>();
        if (b == null)
        {
            Engine.SendMessage(g, "OnMouseDown");
            Engine.SendMessage(g, "OnMouseUp");
            return;
        }
        Image image = g.GetComponent<Image>();
        if (b.enabled && b.interactable && (image == null || image.raycastTarget)) Run(b.onClick);
    }

    /// <summary>Runs an input event's handlers as the event system does: an exception is printed and the frame goes on.</summary>
    static void Run(UnityEvent e)
    {
        try { e.Invoke(); }
        catch (Exception ex) { Console.WriteLine(ex); }
    }

    static string Show()
    {
        // Lists the scene name, then one line per active object with an enabled Text and one for
        // any TextMesh whatever its enabled state, in Engine.Objects order.
        StringBuilder sb = new StringBuilder("Scene: " + Application.loadedLevelName + "\n");
        foreach (GameObject g in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            Text t = g.GetComponent<Text>();
            if (t != null && t.enabled) sb.Append(g.name + ": " + t.text + "\n");
            TextMesh m = g.GetComponent<TextMesh>();
            if (m != null) sb.Append(g.name + ": " + m.text + "\n");
        }
        return sb.ToString();
    }

    static string Get(string path)
    {
        // Example: "PlayerCar.PathFollover.MaxSpeed" splits into three parts and any other count
        // of dots is rejected; the object is searched by Find first, then among all of
        // Engine.Objects, so inactive objects can be read too.
        string[] p = path.Split('.');
        if (p.Length != 3) throw new ArgumentException("get takes NAME.Component.member");
        GameObject g = GameObject.Find(p[0]) ?? Engine.Objects.FirstOrDefault(o => o.name == p[0]) ?? throw new ArgumentException("No object named '" + p[0] + "'");
        // The middle part may be "GameObject" for the object itself; otherwise it is matched by
        // simple type name across every loaded assembly, and typeof(void) is passed when no
        // Component type has that name.
        object target = p[1] == "GameObject" ? g : g.GetComponent(AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => t.Name == p[1] && typeof(Component).IsAssignableFrom(t)) ?? typeof(void));
        if (target == null) throw new ArgumentException(p[0] + " has no " + p[1]);
        const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        // Public and private instance members both count, fields before properties, and the value
        // is printed with the invariant culture.
        FieldInfo f = target.GetType().GetField(p[2], any);
        PropertyInfo prop = target.GetType().GetProperty(p[2], any);
        if (f == null && prop == null) throw new ArgumentException(p[1] + " has no member " + p[2]);
        object value = f != null ? f.GetValue(target) : prop.GetValue(target);
        return Convert.ToString(value, CultureInfo.InvariantCulture) + "\n";
    }
}
