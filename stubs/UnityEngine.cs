// Stand-in for the Unity engine, a host that is not rebuilt: only the engine members that the menu
// scripts and the start call, kept in memory so the scripts run outside the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // every object of the scene, in the order it was made
        internal static readonly List<GameObject> scene = new List<GameObject>();

        public string name;

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        // active components of the type, in an array of that type as the engine gives it
        public static Object[] FindObjectsOfType(Type type)
        {
            Object[] found = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .Where(type.IsInstanceOfType).ToArray();
            Object[] typed = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return typed;
        }

        // a destroyed object takes its children with it
        public static void Destroy(Object obj)
        {
            scene.RemoveAll(g => g.is_under((GameObject)obj));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        internal Transform parent;

        public void SetParent(Transform new_parent)
        {
            parent = new_parent;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            scene.Add(this);
        }

        public bool activeSelf => active;

        // false when the object or any parent is inactive
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool is_under(GameObject other)
        {
            return this == other || (transform.parent != null && transform.parent.gameObject.is_under(other));
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // calls the method, public or private, on each component that has it
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName,
                    BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
                    received = true;
                }
            }
            if (!received)
            {
                Console.WriteLine($"error: no receiver for message {methodName} on {name}");
            }
        }

        // only active objects are found
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public struct Color
    {
        public float a;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out object value) && value is int number ? number : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object value) && value is string text ? text : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum ScreenOrientation
    {
        Portrait,
        Landscape,
    }

    public static class Screen
    {
        public static int sleepTimeout;
        public static ScreenOrientation orientation;
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL " + url);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    // a blank image: only its color is kept, white and opaque at first
    public class Image : MonoBehaviour
    {
        public Color color = new Color { a = 1f };
    }
}
