// A plain stand-in for the Unity engine: time, screen, application, resources, saved data, sound and logging.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale = 1f;

        // Host side: one frame of frameSeconds, slowed or sped up by timeScale.
        public static void Step(float frameSeconds)
        {
            deltaTime = frameSeconds * timeScale;
            time += deltaTime;
        }

        public static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            timeScale = 1f;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 480 by 320 unless a test assigns them; Unity's Screen.width and height cannot
        /// be assigned and report the real window size.
        /// </summary>
        public static int width = 480;
        public static int height = 320;
    }

    public static class Application
    {
        /// <summary>
        /// True here by default and assignable; Unity's Application.isEditor is read-only and true
        /// only inside the editor.
        /// </summary>
        public static bool isEditor = true;

        // The level asked for by LoadLevel, -1 when none; the host reads and resets it.
        public static int requestedLevel = -1;

        public static void LoadLevel(int index)
        {
            requestedLevel = index;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public float pitch = 1f;
        public float volume = 1f;

        public void Play()
        {
            // Only sets the flag, which stays true until Stop; Unity's isPlaying is read-only and
            // turns false by itself once a non-looping clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Reads Resources/<path>.txt for a TextAsset; finds Resources/<path>.png for a Texture
        // (the pixels are not read). Null when the file is missing.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (systemTypeInstance == typeof(TextAsset))
            {
                if (!File.Exists(file + ".txt"))
                {
                    return null;
                }
                TextAsset asset = new TextAsset();
                asset.name = Path.GetFileName(path);
                asset.text = File.ReadAllText(file + ".txt");
                return asset;
            }
            if (typeof(Texture).IsAssignableFrom(systemTypeInstance))
            {
                if (!File.Exists(file + ".png"))
                {
                    return null;
                }
                Texture texture = new Texture();
                texture.name = path;
                return texture;
            }
            return null;
        }
    }

    // The saved-data store, kept in a text file with one key a line: key, type letter (i, f, s)
    // and value, separated by tabs. Every change is written at once.
    public static class PlayerPrefs
    {
        private static string filePath = "PlayerPrefs.txt";
        private static Dictionary<string, object> values;

        public static string path
        {
            get { return filePath; }
            set
            {
                filePath = value;
                Load();
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v = Find(key);
            return v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v = Find(key);
            return v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v = Find(key);
            return v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Store(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Store(key, value);
        }

        public static void SetString(string key, string value)
        {
            Store(key, value ?? "");
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Values())
            {
                string type = "s";
                string text = pair.Value as string;
                if (pair.Value is int)
                {
                    type = "i";
                    text = ((int)pair.Value).ToString(CultureInfo.InvariantCulture);
                }
                else if (pair.Value is float)
                {
                    type = "f";
                    text = ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture);
                }
                sb.Append(pair.Key).Append('\t').Append(type).Append('\t').Append(text).Append('\n');
            }
            File.WriteAllText(filePath, sb.ToString());
        }

        private static Dictionary<string, object> Values()
        {
            if (values == null)
            {
                Load();
            }
            return values;
        }

        private static object Find(string key)
        {
            object v;
            Values().TryGetValue(key, out v);
            return v;
        }

        private static void Store(string key, object value)
        {
            Values()[key] = value;
            // Writes the whole file on each change, where Unity's PlayerPrefs keeps changes in
            // memory until Save is called or the application quits.
            Save();
        }

        private static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(filePath))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(filePath))
            {
                string[] parts = line.Split('\t');
                if (parts[1] == "i")
                {
                    values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                }
                else if (parts[1] == "f")
                {
                    values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                }
                else
                {
                    values[parts[0]] = parts[2];
                }
            }
        }
    }
}
