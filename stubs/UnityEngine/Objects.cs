// Stand-in for Unity: the object model (Object, Component, MonoBehaviour, GameObject, Transform).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>A new object in the scene, named original.name + "(Clone)", with a fresh component of each of the original's types.</summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = (GameObject)original;
            GameObject clone = new GameObject { name = source.name + "(Clone)" };
            List<Component> added = source.components.Skip(1).Select(c => clone.AddComponent(c.GetType(), false)).ToList();
            added.ForEach(c => SceneManager.Send(c, "Awake"));
            return clone;
        }

        /// <summary>Done at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            SceneManager.pendingDestroys.Add(obj);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool started, destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;

        public GameObject() : this(true)
        {
        }

        /// <summary>An object outside the scene is a prefab: its components never run.</summary>
        internal GameObject(bool inScene)
        {
            name = "New Game Object";
            this.inScene = inScene;
            AddComponent(typeof(Transform), false);
            if (inScene)
            {
                SceneManager.objects.Add(this);
            }
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T), true);

        internal Component AddComponent(Type type, bool awake)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (awake && inScene)
            {
                SceneManager.Awake(c);
            }
            return c;
        }

        /// <summary>The first component that is a T, interfaces included, else null.</summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>A live object of the current scene with that name, else null.</summary>
        public static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(o => o.name == name);
    }
}
