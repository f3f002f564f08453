// Stands in for the Unity engine: only the members that ADManager.cs and the example call,
// each doing what the engine does, with no scene file, renderer or player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> live = new List<Object>();
        internal bool kept;

        public Object() => live.Add(this);

        public static T FindObjectOfType<T>() where T : Object => live.OfType<T>().FirstOrDefault();

        public static void DontDestroyOnLoad(Object target) => Holder(target).kept = true;

        /// <summary>
        /// Removes the object at once, whereas Unity delays the actual destruction until after the
        /// current frame's Update loop.
        /// </summary>
        public static void Destroy(Object target) => live.RemoveAll(o => ReferenceEquals(o, target) || ReferenceEquals(Holder(o), target));

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || b is null) && !live.Contains(a ?? b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        internal static Object Holder(Object target) => (target as Component)?.gameObject ?? target;
    }

    public class GameObject : Object
    {
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            component.Call("Awake");
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public void SendMessage(string methodName)
        {
            if (!Call(methodName))
            {
                Console.WriteLine($"SendMessage {methodName} has no receiver!");
            }
        }

        internal bool Call(string methodName)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(this, null);
            return method != null;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Holds values in memory only, so they are lost when the process ends, unlike Unity's
        /// PlayerPrefs, which saves them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Object.live.RemoveAll(o => !Object.Holder(o).kept);
            Console.WriteLine($"Scene {sceneBuildIndex} loaded");
        }
    }
}
