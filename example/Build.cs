using System;
using UnityEngine;
using UnityEngine.UI;

// What the engine's editor does when a scene or prefab is put together: objects, components and
// the calls wired to buttons.
public static class Build
{
    public static GameObject Object(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static GameObject Object(string name, float x, float y, params Type[] components)
    {
        var go = Object(name, null, components);
        go.transform.position = new Vector3(x, y);
        return go;
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        var label = Object(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    // Each call is a target, a public method name and at most one argument.
    public static Button Button(string name, Transform parent, params object[] calls)
    {
        var button = Object(name, parent, typeof(Button)).GetComponent<Button>();
        for (int i = 0; i < calls.Length; i += 3)
            button.onClick.AddCall((UnityEngine.Object)calls[i], (string)calls[i + 1], calls[i + 2]);
        return button;
    }

    public static T Trigger<T>(GameObject go) where T : Collider2D
    {
        var collider = go.AddComponent<T>();
        collider.isTrigger = true;
        return collider;
    }

    public static TextAsset Text(string name) { return Resources.Load<TextAsset>("TextAssets/" + name); }

    // Missing art: a blank placeholder.
    public static Sprite Sprite(string name) { return new Sprite { name = name }; }
}
