/*
 * Stand-in of the Unity engine (not Unity's code): the console that plays the part of the screen,
 * mouse and keyboard. One command a line, each running at least one frame:
 *   look [PATH]            each active object under PATH, with what it shows and `tap` where it can be tapped
 *   where PATH             its world position and eulerAngles
 *   tap [PATH]             a press and release there (without PATH, on empty screen)
 *   send PATH METHOD [ARG] SendMessage with an int, float, bool or text
 *   key NAME               GetKeyDown(KeyCode.NAME) for one frame
 *   drag DX DY [SECONDS]   mouse button 0 held, axes Horizontal = DX and Vertical = DY
 *   wait SECONDS           runs the frames
 *   quit
 * A path is names from a root, a/b/c; a part #N is the Nth child (from 0).
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineConsole
    {
        public static void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null && Execute(line))
            {
            }
        }

        /// <summary>
        /// Runs one command; false after quit.
        /// </summary>
        public static bool Execute(string line)
        {
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            if (words[0] == "quit")
            {
                return false;
            }
            GameObject target = words.Length > 1 && words[0] != "wait" && words[0] != "drag" && words[0] != "key" ? resolve(words[1]) : null;
            if (target == null && words.Length > 1 && (words[0] == "look" || words[0] == "where" || words[0] == "tap" || words[0] == "send"))
            {
                Engine.Print("no object: " + words[1]);
                Engine.Frame();
                return true;
            }
            switch (words[0])
            {
                case "look":
                    foreach (GameObject go in target == null ? Engine.roots() : new[] { target })
                    {
                        look(go.transform, path(go.transform));
                    }
                    Engine.Frame();
                    break;
                case "where":
                    Engine.Print(words[1] + " position " + target.transform.position + " euler " + target.transform.eulerAngles);
                    Engine.Frame();
                    break;
                case "tap":
                    if (target != null)
                    {
                        tap(target);
                    }
                    Input.mouseUp = true;
                    frame();
                    break;
                case "send":
                    object arg = words.Length > 3 ? parse(string.Join(" ", words.Skip(3))) : null;
                    target.SendMessage(words[2], arg);
                    frame();
                    break;
                case "key":
                    Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    frame();
                    break;
                case "drag":
                    int frames = words.Length > 3 ? Math.Max(1, (int)Math.Round(number(words[3]) / Time.frameTime)) : 1;
                    for (int i = 0; i < frames; i++)
                    {
                        Input.mouseHeld = true;
                        Input.axes["Horizontal"] = number(words[1]);
                        Input.axes["Vertical"] = number(words[2]);
                        frame();
                    }
                    break;
                case "wait":
                    Engine.Run(words.Length > 1 ? number(words[1]) : 0);
                    break;
                default:
                    Engine.Print("unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        static void frame()
        {
            Engine.Frame();
            Input.endFrame();
        }

        static float number(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        static object parse(string s)
        {
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
            {
                return i;
            }
            if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
            {
                return f;
            }
            if (bool.TryParse(s, out bool b))
            {
                return b;
            }
            return s;
        }

        /// <summary>
        /// An active object by its path from a root, or a name found as GameObject.Find finds it.
        /// </summary>
        public static GameObject resolve(string pathText)
        {
            string[] parts = pathText.Trim('/').Split('/');
            Transform t = Engine.roots().FirstOrDefault(g => g.name == parts[0] && g.activeSelf)?.transform ?? GameObject.Find(parts[0])?.transform;
            for (int i = 1; t != null && i < parts.Length; i++)
            {
                t = parts[i].StartsWith("#") ? (int.Parse(parts[i].Substring(1)) < t.childCount ? t.GetChild(int.Parse(parts[i].Substring(1))) : null)
                    : t.Cast<Transform>().FirstOrDefault(c => c.name == parts[i] && c.gameObject.activeSelf);
            }
            return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
        }

        static string path(Transform t)
        {
            return t.parent == null ? t.name : path(t.parent) + "/" + t.name;
        }

        static void look(Transform t, string at)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            StringBuilder line = new StringBuilder(at);
            GameObject go = t.gameObject;
            if (go.GetComponent<Text>() != null)
            {
                line.Append(" text \"" + go.GetComponent<Text>().text + "\"");
            }
            Sprite sprite = go.GetComponent<Image>()?.sprite ?? (go.GetComponent<SpriteRenderer>() != null && go.GetComponent<SpriteRenderer>().enabled ? go.GetComponent<SpriteRenderer>().sprite : null);
            if (sprite != null)
            {
                line.Append(" sprite " + sprite.name);
            }
            if (go.GetComponent<Slider>() != null)
            {
                line.Append(" slider " + go.GetComponent<Slider>().value.ToString("0.##", CultureInfo.InvariantCulture) + "/" + go.GetComponent<Slider>().maxValue.ToString("0.##", CultureInfo.InvariantCulture));
            }
            if (tappable(go))
            {
                line.Append(" tap");
            }
            Engine.Print(line.ToString());
            foreach (Transform child in t)
            {
                look(child, at + "/" + child.name);
            }
        }

        static bool tappable(GameObject go)
        {
            Button button = go.GetComponent<Button>();
            return (button != null && button.enabled) || (hasCollider(go) && mouseDown(go).Any());
        }

        static bool hasCollider(GameObject go)
        {
            return (go.GetComponent<Collider>() != null && go.GetComponent<Collider>().enabled) || (go.GetComponent<Collider2D>() != null && go.GetComponent<Collider2D>().enabled);
        }

        static System.Collections.Generic.IEnumerable<Action> mouseDown(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                MethodInfo m = c is MonoBehaviour ? Engine.method(c.GetType(), "OnMouseDown", 0) : null;
                if (m != null)
                {
                    yield return () => m.Invoke(c, null);
                }
            }
        }

        /// <summary>
        /// Its Button's onClick, or OnMouseDown of its scripts where it has an enabled collider.
        /// </summary>
        static void tap(GameObject go)
        {
            Button button = go.GetComponent<Button>();
            if (button != null && button.enabled)
            {
                Engine.call(button.onClick.Invoke);
            }
            else if (hasCollider(go))
            {
                foreach (Action a in mouseDown(go).ToList())
                {
                    Engine.call(a);
                }
            }
        }
    }
}
