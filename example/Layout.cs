// Helpers the scene builders use to lay out objects in code, as the Unity editor would: objects
// under a parent, UI elements, and events wired by target and method name like the Inspector.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static class Layout
{
    /// <summary>Pass as the argument of a wired button to hand the button itself, as the
    /// Inspector's object field does when it points at the button.</summary>
    public static readonly object Self = new object();

    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
    static readonly Dictionary<string, Mesh> meshes = new Dictionary<string, Mesh>();

    public static GameObject Obj(string name, Transform parent = null, params Type[] components)
    {
        var g = new GameObject(name, components);
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }

    public static T Add<T>(string name, Transform parent) where T : Component =>
        Obj(name, parent, typeof(RectTransform)).AddComponent<T>();

    public static GameObject Panel(string name, Transform parent, bool active = true)
    {
        var g = Obj(name, parent, typeof(RectTransform));
        g.SetActive(active);
        return g;
    }

    public static Button Button(string name, Transform parent, UnityEngine.Object target = null, string method = null, object argument = null)
    {
        var g = Obj(name, parent, typeof(RectTransform));
        g.AddComponent<Image>();
        var button = g.AddComponent<Button>();
        if (target != null) Wire(button, target, method, argument);
        return button;
    }

    /// <summary>Adds an onClick call; Layout.Self as the argument hands the button itself.</summary>
    public static Button Wire(Button button, UnityEngine.Object target, string method, object argument = null)
    {
        button.onClick.AddPersistentListener(target, method, argument == Self ? button : argument);
        return button;
    }

    public static TMP_Text Tmp(string name, Transform parent, string text = "")
    {
        var t = Add<TextMeshProUGUI>(name, parent);
        t.text = text;
        return t;
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, Sprite sprite = null)
    {
        var i = Add<Image>(name, parent);
        i.sprite = sprite;
        return i;
    }

    /// <summary>A slider set to its Inspector value, its changes wired to a method by name.</summary>
    public static Slider Slider(string name, Transform parent, float value, UnityEngine.Object target, string method)
    {
        var s = Add<Slider>(name, parent);
        s.SetValueWithoutNotify(value);
        s.onValueChanged.AddPersistentListener(target, method);
        return s;
    }

    /// <summary>Blank placeholder art: a named sprite, one per name.</summary>
    public static Sprite Sprite(string name) => Get(sprites, name, () => UnityEngine.Sprite.Create(name));
    public static AudioClip Clip(string name) => Get(clips, name, () => AudioClip.Create(name));
    public static Mesh Mesh(string name) => Get(meshes, name, () => UnityEngine.Mesh.Create(name));

    static T Get<T>(Dictionary<string, T> cache, string name, Func<T> make)
    {
        if (!cache.TryGetValue(name, out var value)) cache[name] = value = make();
        return value;
    }

    /// <summary>A box collider of the given size, a trigger or not.</summary>
    public static BoxCollider Box(GameObject g, Vector3 size, bool trigger)
    {
        var c = g.AddComponent<BoxCollider>();
        c.size = size;
        c.isTrigger = trigger;
        return c;
    }
}
