// Stand-in for Unity's runtime services (Time, Input, Application, Resources, Debug, attributes, enums): what the scripts call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;

        public static float timeSinceLevelLoad
        {
            get { return time - Engine.levelLoadTime; }
        }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public enum SystemLanguage
    {
        English,
        Vietnamese
    }

    public enum TextAnchor
    {
        LowerCenter
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            // Always English in this stub, while Unity reports the operating system's language.
            get { return SystemLanguage.English; }
        }

        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { sceneName = name };
            Engine.operations.Add(op);
            return op;
        }

        public static void Quit()
        {
            Engine.Quit();
        }

        // No browser here: the address is only logged.
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public class AsyncOperation
    {
        internal string sceneName;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();

        // A prefab that the host registered under that path, else the file of that path (any extension)
        // under the Resources folder that the build copies from src/Assets/Resources.
        public static Object Load(string path)
        {
            if (Engine.prefabs.TryGetValue(path, out GameObject prefab))
            {
                return prefab;
            }
            if (!texts.TryGetValue(path, out TextAsset asset))
            {
                string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                string dir = Path.GetDirectoryName(full);
                string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*") : new string[0];
                asset = files.Length == 0 ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(files[0]) };
                texts[path] = asset;
            }
            return asset;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Writes to standard error here, where Unity writes to its console and log file.
            Console.Error.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
