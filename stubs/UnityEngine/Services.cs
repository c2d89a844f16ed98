/*
 * Stand-in of the Unity engine (not Unity's code): Input fed by the console, PlayerPrefs kept in a
 * file, Application, Debug, WWW and scene loading by build index.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        internal static bool mouseHeld;
        internal static bool mouseUp;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// Only the left button (0) is ever reported in this stub; 1 and 2 always give false, while
        /// Unity reports the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }

        internal static void endFrame()
        {
            mouseHeld = false;
            mouseUp = false;
            keysDown.Clear();
            axes.Clear();
        }
    }

    /// <summary>
    /// Kept in prefs.txt under persistentDataPath, one "key type value" line each, written at each
    /// Set.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string file
        {
            get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); }
        }

        internal static void load()
        {
            values = new Dictionary<string, string>();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('\t')))
                {
                    values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
                }
            }
        }

        static string get(string key)
        {
            if (values == null)
            {
                load();
            }
            return values.TryGetValue(key, out string v) ? v : null;
        }

        static void set(string key, string value)
        {
            get(key);
            values[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = get(key);
            return v == null ? defaultValue : (int)float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            string v = get(key);
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value) { set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
    }

    public static class Application
    {
        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        /// <summary>
        /// The folder that GAME_DATA_DIR names, else one under the user's local data.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "wordbattle3d");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static void OpenURL(string url)
        {
            // The address is only printed in this stub; Unity opens it with the system's handler.
            Engine.Print("open url: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print("log: " + message);
        }
    }

    /// <summary>
    /// Reads a local path or file:// address at once.
    /// </summary>
    public class WWW
    {
        public readonly byte[] bytes;
        /// <summary>
        /// The whole read happens in the constructor, so isDone is true at once; Unity's WWW
        /// finishes over later frames.
        /// </summary>
        public bool isDone { get { return true; } }

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    /// <summary>
    /// The start registers one builder per build index. A load takes a few frames with progress
    /// rising, then every object not kept by DontDestroyOnLoad is destroyed, the builder lays out
    /// the new scene, Awake runs on it and `scene N` is printed.
    /// </summary>
    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static int active = -1;
        static int loading;
        static AsyncOperation operation;

        public static void Register(int buildIndex, Action build)
        {
            builders[buildIndex] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            loading = sceneBuildIndex;
            operation = new AsyncOperation();
            return operation;
        }

        internal static void reset()
        {
            active = -1;
            operation = null;
        }

        internal static void step()
        {
            if (operation == null)
            {
                return;
            }
            if (operation.progress < 0.9f)
            {
                operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
                return;
            }
            AsyncOperation done = operation;
            operation = null;
            foreach (GameObject go in Engine.roots().Where(o => !o.keep))
            {
                Engine.destroyNow(go);
            }
            Engine.building = true;
            try
            {
                builders[loading]();
            }
            finally
            {
                Engine.building = false;
            }
            active = loading;
            foreach (GameObject go in Engine.roots())
            {
                Engine.wake(go);
            }
            done.progress = 1;
            done.isDone = true;
            Engine.Print("scene " + active);
        }
    }
}
