// Small builders the scene files share: what Unity's editor would do when a scene is laid out.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SceneKit
{
    public static GameObject Make(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    public static Text Text(string name, GameObject parent, string text = "")
    {
        var t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, GameObject parent) => Make(name, parent).AddComponent<Image>();

    public static Button Button(string name, GameObject parent, UnityAction onClick)
    {
        var b = Make(name, parent).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>A toggle whose changes call a handler with no argument, as the inspector wires it.</summary>
    public static Toggle Toggle(string name, GameObject parent, UnityAction onChange)
    {
        var t = Make(name, parent).AddComponent<Toggle>();
        if (onChange != null) t.onValueChanged.AddListener(_ => onChange());
        return t;
    }

    /// <summary>Calls a method of any visibility by name, as a scene's event reaches private handlers.</summary>
    public static UnityAction Call(object target, string method)
    {
        MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?? throw new ArgumentException(target.GetType().Name + " has no method " + method);
        return () => m.Invoke(target, null);
    }

    public static AudioClip Clip(string name, float length = 1f) => new AudioClip(name, length);

    public static AudioClip[] Clips(string name, int n)
    {
        var clips = new AudioClip[n];
        for (int i = 0; i < n; i++) clips[i] = Clip(name + " " + (i + 1));
        return clips;
    }

    /// <summary>The scene's main camera (orthographic, tagged MainCamera).</summary>
    public static Camera MainCamera(Vector3 position, float size = 5f)
    {
        GameObject go = Make("Main Camera");
        go.tag = "MainCamera";
        go.transform.position = position;
        Camera camera = go.AddComponent<Camera>();
        camera.orthographicSize = size;
        return camera;
    }

    public static GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        Simulation.MakePrefab(go);
        return go;
    }
}
