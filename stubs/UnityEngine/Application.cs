// Stand-in for Unity's Application (level loading through the host's level builders, OpenURL
// printing the URL), WWW (file:// only), Resources (sprites from the blank placeholder PNG files
// under Resources/ beside the program), Debug, WaitForSeconds and the attributes the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isLoadingLevel { get { return Engine.IsLoadingLevel; } }

        public static void LoadLevel(string level) { Engine.LoadLevel(level, false); }
        public static void LoadLevelAdditive(string level) { Engine.LoadLevel(level, true); }
        public static void OpenURL(string url) { Engine.Print("[url] " + url); }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float _seconds) { seconds = _seconds; }
    }

    public class WWW
    {
        public string error;
        public bool isDone = true;

        public WWW(string _url)
        {
            const string scheme = "file://";
            if (!_url.StartsWith(scheme))
            {
                error = "no network here";
                return;
            }
            try { File.ReadAllBytes(_url.Substring(scheme.Length)); }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { error = e.Message; }
        }

        /// <summary>
        /// The version is ignored, and nothing is cached.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string _url, int version) { return new WWW(_url); }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Sprite> loaded = new Dictionary<string, Sprite>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        /// <summary>
        /// Only PNG files become assets here, always as sprites, so a T that a Sprite can't be cast
        /// to gives null. Unity loads any asset type.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Root, path + ".png");
            return File.Exists(file) ? LoadSprite(file, path) as T : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> all = new List<T>();
            string folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder)) return all.ToArray();
            string[] files = Directory.GetFiles(folder, "*.png");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                T item = LoadSprite(file, Path.Combine(path, Path.GetFileNameWithoutExtension(file))) as T;
                if (item != null) all.Add(item);
            }
            return all.ToArray();
        }

        public static void UnloadAsset(Object asset)
        {
            foreach (KeyValuePair<string, Sprite> pair in loaded)
            {
                if (ReferenceEquals(pair.Value, asset))
                {
                    loaded.Remove(pair.Key);
                    return;
                }
            }
        }

        /// <summary>A sprite as big as the PNG's width and height.</summary>
        static Sprite LoadSprite(string file, string key)
        {
            key = key.Replace("//", "/");
            if (loaded.TryGetValue(key, out Sprite sprite)) return sprite;
            byte[] header = new byte[24];
            using (FileStream stream = File.OpenRead(file)) stream.Read(header, 0, 24);
            int width = header[16] << 24 | header[17] << 16 | header[18] << 8 | header[19];
            int height = header[20] << 24 | header[21] << 16 | header[22] << 8 | header[23];
            sprite = new Sprite(Path.GetFileNameWithoutExtension(file), width, height);
            loaded[key] = sprite;
            return sprite;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("[log] " + message); }
        public static void LogWarning(object message) { Engine.Print("[warning] " + message); }
        public static void LogError(object message) { Engine.Print("[error] " + message); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type _type) { type = _type; }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class NotConvertedAttribute : Attribute { }
    public class NotRenamedAttribute : Attribute { }
}
