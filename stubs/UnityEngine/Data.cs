// Stand-in for the game engine's (Unity) data services: PlayerPrefs in a file, Resources read from
// the Resources folder beside the program, JsonUtility and Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Belarusian,
        English,
        French,
        German,
        Italian,
        Portuguese,
        Russian,
        Spanish,
        Turkish,
        Unknown,
    }

    public static class Application
    {
        private static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage>
        {
            { "be", SystemLanguage.Belarusian }, { "en", SystemLanguage.English }, { "fr", SystemLanguage.French },
            { "de", SystemLanguage.German }, { "it", SystemLanguage.Italian }, { "pt", SystemLanguage.Portuguese },
            { "ru", SystemLanguage.Russian }, { "es", SystemLanguage.Spanish }, { "tr", SystemLanguage.Turkish },
        };

        /// <summary>Addresses opened since the host last read them.</summary>
        public static readonly List<string> opened_urls = new List<string>();

        /// <summary>The host or a test may point it at another folder.</summary>
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "truck-cargo");

        public static int targetFrameRate { get; set; }

        /// <summary>Read from the LANG variable, such as de_DE.UTF-8.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                // Only these nine languages are mapped, so a LANG such as ja_JP gives Unknown
                // here, where Unity reports the system's own language.
                return languages.TryGetValue(lang.Length < 2 ? lang : lang.Substring(0, 2), out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url)
        {
            // Only records the address; Unity opens it in the browser.
            opened_urls.Add(url);
        }

        /// <summary>Sends OnApplicationQuit to every script and ends the frame loop.</summary>
        public static void Quit()
        {
            Engine.Broadcast(false, "OnApplicationQuit");
            Engine.is_quit = true;
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string loaded_file;

        private static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        private static Dictionary<string, string> Values()
        {
            if (loaded_file != file)
            {
                loaded_file = file;
                values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            }
            return values;
        }

        public static bool HasKey(string key)
        {
            return Values().ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return Values().TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Values()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // Writes the file on every set, while Unity keeps changes in memory until Save or
            // quit.
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }

        public override string ToString()
        {
            return text;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds, from the WAV header: data bytes over bytes per second.</summary>
        public float length { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Null when no file of that name lies in the Resources folder.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            if (typeof(T) == typeof(AudioClip))
            {
                byte[] bytes = File.ReadAllBytes(file);
                // Only a length is made, assuming a 44-byte WAV header with the byte rate at
                // offset 28: 88244 bytes at 88200 a second give 1 second. Unity decodes the audio.
                return new AudioClip { name = path, length = (bytes.Length - 44) / (float)BitConverter.ToInt32(bytes, 28) } as T;
            }
            return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>Public fields, as the engine reads them.</summary>
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
