// Stand-in for the Unity engine: game objects holding components, which wake as they are added.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Adding a component runs Awake and then Start at once, where Unity calls Start later, just before
/// the component's first Update.
/// </summary>
public enum HideFlags { HideAndDontSave = 61 }

public class Object
{
    public HideFlags hideFlags;

    public static GameObject Instantiate(GameObject original)
    {
        var copy = new GameObject(original.name);
        original.components.ForEach(component => copy.Attach((Component)component.MemberwiseClone()));
        return copy;
    }
}

public class GameObject(string name) : Object
{
    public string name = name;
    internal readonly List<Component> components = new();

    public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    internal Component Attach(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        // As the engine does, public or not: Awake on adding, then Start.
        foreach (var name in new[] { "Awake", "Start" })
        {
            component.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, null);
        }
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
}

public class MonoBehaviour : Component { }

public class Collider : Component { }

public static class Time
{
    private static readonly DateTime startup = Process.GetCurrentProcess().StartTime;

    public static float realtimeSinceStartup => (float)(DateTime.Now - startup).TotalSeconds;
}

public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
