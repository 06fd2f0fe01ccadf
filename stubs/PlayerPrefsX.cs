// Replacement for the PlayerPrefsX script: colours kept through PlayerPrefs.
using System.Globalization;
using System.Linq;
using UnityEngine;

public class PlayerPrefsX
{
    public static void SetColor(string key, Color color)
    {
        PlayerPrefs.SetString(key, string.Join(";", new[] { color.r, color.g, color.b, color.a }.Select(f => f.ToString("R", CultureInfo.InvariantCulture))));
    }

    public static Color GetColor(string key)
    {
        string[] p = PlayerPrefs.GetString(key).Split(';');
        if (p.Length != 4) return Color.black;
        float[] f = p.Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        return new Color(f[0], f[1], f[2], f[3]);
    }
}
