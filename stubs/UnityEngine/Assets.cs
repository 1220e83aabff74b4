// Stand-in for Unity's assets, audio, saved prefs and the rest the game's scripts call. Nothing here
// draws or sounds: it keeps the state that the scripts and the host read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public bool loop;
        private float _end = -1;

        public bool isPlaying
        {
            get { return clip != null && _end >= 0 && (loop || Time.time < _end); }
        }

        public void Play()
        {
            _end = clip == null ? -1 : Time.time + clip.length;
        }

        public void Stop()
        {
            _end = -1;
        }

        private void Awake()
        {
            if (playOnAwake)
                Play();
        }
    }

    public class Animator : Behaviour
    {
        internal int State;

        public void Play(int stateNameHash)
        {
            State = stateNameHash;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    // Ints, floats and strings as key=value lines in a file in the working directory.
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, string> _values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, string>();
                    if (File.Exists(FileName))
                    {
                        foreach (var line in File.ReadAllLines(FileName))
                        {
                            int split = line.IndexOf('=');
                            if (split > 0)
                                _values[line.Substring(0, split)] = line.Substring(split + 1);
                        }
                    }
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            float value;
            return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetString(string key, string value)
        {
            // Each set writes the whole file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        private static void Save()
        {
            File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    // One Sprite, named as its file, per image in Resources/path beside the program, in name order.
    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder))
                return new T[0];
            return Directory.GetFiles(folder, "*.png").OrderBy(file => file, StringComparer.Ordinal)
                .Select(file => (T)(Object)new Sprite { name = Path.GetFileNameWithoutExtension(file) }).ToArray();
        }
    }

    public static class Application
    {
        // The player's bundle identifier: here the program's name.
        public static string identifier
        {
            get { return Assembly.GetEntryAssembly().GetName().Name; }
        }

        // No browser here: the address is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Debug
    {
        // Editor only.
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped, so adding a component here adds nothing else, unlike Unity, where
        /// AddComponent also adds the required component.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}
