// Stand-in for Unity's scene management and player loop: the host's build list, the live objects of
// the current scene, the messages sent to behaviours, and one frame of 0.02 s.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scenes by build index: a name and the build function that creates its objects.</summary>
        public static readonly List<KeyValuePair<string, Action>> buildList = new List<KeyValuePair<string, Action>>();

        /// <summary>The live objects of the current scene, in creation order.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();

        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static int pendingLoad = -1;
        internal static int loadedLevel, frames;
        static List<Component> building;

        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.GetParameters().Length == args.Length)
            {
                m.Invoke(c, args);
            }
        }

        /// <summary>At once, except for what a scene's build creates: that wakes after the build has finished.</summary>
        internal static void Awake(Component c)
        {
            if (building != null)
            {
                building.Add(c);
            }
            else
            {
                Send(c, "Awake");
            }
        }

        internal static IEnumerable<T> Live<T>() => objects.SelectMany(o => o.components).OfType<T>();

        /// <summary>Destroys every object of the current scene and builds the scene with that index.</summary>
        public static void LoadScene(int index)
        {
            objects.ToList().ForEach(Object.Destroy);
            DestroyPending();
            Physics.touching.Clear();
            frames = 0;
            loadedLevel = index;
            building = new List<Component>();
            buildList[index].Value();
            List<Component> built = building;
            building = null;
            built.ForEach(c => Send(c, "Awake"));
            Console.WriteLine("[scene] " + buildList[index].Key);
        }

        /// <summary>One frame: Start, FixedUpdate, physics, Update, OnGUI, pending Destroys, a pending scene load.</summary>
        public static void Frame()
        {
            frames++;
            foreach (Component c in Live<MonoBehaviour>().Where(c => !c.started).ToList())
            {
                c.started = true;
                Send(c, "Start");
            }
            List<Component> live = Live<Component>().Where(c => c.started).ToList();
            live.ForEach(c => Send(c, "FixedUpdate"));
            Physics.Step();
            live.ForEach(c => Send(c, "Update"));
            Screen.drawn.Clear();
            live.ForEach(c => Send(c, "OnGUI"));
            DestroyPending();
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                LoadScene(index);
            }
        }

        static void DestroyPending()
        {
            for (int i = 0; i < pendingDestroys.Count; i++)
            {
                if (pendingDestroys[i] is GameObject g)
                {
                    if (objects.Remove(g))
                    {
                        g.components.ToList().ForEach(OnDestroy);
                    }
                }
                else if (pendingDestroys[i] is Component c)
                {
                    OnDestroy(c);
                    c.gameObject.components.Remove(c);
                }
            }
            pendingDestroys.Clear();
        }

        static void OnDestroy(Component c)
        {
            if (!c.destroyed)
            {
                c.destroyed = true;
                Send(c, "OnDestroy");
            }
        }
    }
}
