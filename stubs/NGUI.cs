// Stand-in for NGUI, the UI plugin: a working replacement of the members the scripts call
// (labels, sliders, buttons, textures, button messages, AddChild, sound volume, Localization).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; }
public class UISlider : MonoBehaviour { public float value; }

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public Color defaultColor = Color.white;
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
    public Color color = Color.white;
}

// Sends functionName to target (or its own object) when clicked.
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick() { (target != null ? target : gameObject).SendMessage(functionName); }
}

public static class NGUITools
{
    public static float soundVolume = 1;

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        return go;
    }
}

// Strings from the CSV TextAsset "Localization": a KEY column, then one column a language.
public static class Localization
{
    static string current;
    static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

    public static string language
    {
        get { return current; }
        set
        {
            current = value;
            strings.Clear();
            var csv = Resources.Load<TextAsset>("Localization");
            if (csv == null) return;
            var rows = csv.text.Split('\n').Select(l => l.TrimEnd('\r').Split(',')).ToArray();
            int column = Array.IndexOf(rows[0], value);
            if (column < 1) return;
            foreach (var row in rows.Skip(1).Where(r => r.Length > column)) strings[row[0]] = row[column];
        }
    }

    public static string Get(string key)
    {
        string v;
        return strings.TryGetValue(key, out v) ? v : key;
    }
}
