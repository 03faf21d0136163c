// Stand-in for Unity's runtime services: Time, Input, Debug, Application and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float timeSinceLevelLoad => SceneManager.frames * 0.02f;
    }

    public static class Input
    {
        static IDictionary<string, float> held = new Dictionary<string, float>();

        /// <summary>The host's input for the frames to come: the buttons it holds and the axes it sets; nothing else.</summary>
        public static void Hold(IDictionary<string, float> values)
        {
            held = values;
        }

        public static bool GetButton(string name) => held.ContainsKey(name);

        public static float GetAxis(string name) => held.TryGetValue(name, out float value) ? value : 0;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static int loadedLevel => SceneManager.loadedLevel;

        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            int index = SceneManager.buildList.FindIndex(s => s.Key == name);
            if (index < 0)
            {
                Console.WriteLine("Scene '" + name + "' is not in the build settings");
                return;
            }
            SceneManager.pendingLoad = index;
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(index >= 0 && index < SceneManager.buildList.Count ? SceneManager.buildList[index].Key : index.ToString());
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Load<Object>(path);

        /// <summary>
        /// Reads the Resources folder beside the build output: a .prefab file is a prefab with one component per
        /// line, by type name; any other file with that name is a blank placeholder; no file gives null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(full + ".prefab"))
            {
                GameObject prefab = new GameObject(false) { name = Path.GetFileName(path) };
                foreach (string line in File.ReadAllLines(full + ".prefab").Select(l => l.Trim()).Where(l => l.Length > 0))
                {
                    prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies()
                        .Select(a => a.GetType(line) ?? a.GetType("UnityEngine." + line)).First(t => t != null), false);
                }
                return prefab as T;
            }
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(full) + ".*").Length == 0)
            {
                return null;
            }
            T placeholder = (T)Activator.CreateInstance(typeof(T));
            placeholder.name = Path.GetFileName(path);
            return placeholder;
        }
    }
}
