// Stand-in for the Unity engine: the scene, the frame loop that calls the scripts' messages, and
// the drawing of the screen as text. Not part of Unity's API; the start drives the game with it.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Object> destroyAtEnd = new List<Object>();
        internal static List<string> guiOutput = new List<string>();

        public static bool quitting { get; internal set; }

        // Replaces the scene with these objects (and their children), whose fields are set, then
        // wakes them.
        public static void loadScene(params GameObject[] objects)
        {
            foreach (GameObject o in scene.ToArray())
            {
                Object.DestroyImmediate(o);
            }
            destroyAtEnd.Clear();
            guiOutput.Clear();
            quitting = false;
            foreach (GameObject o in objects)
            {
                add(o);
            }
            foreach (GameObject o in objects)
            {
                awake(o);
            }
        }

        internal static void add(GameObject o)
        {
            scene.Add(o);
            foreach (Transform child in o.transform.children)
            {
                add(child.gameObject);
            }
        }

        internal static void awake(GameObject o)
        {
            send(o, "Awake");
            foreach (Transform child in o.transform.children)
            {
                awake(child.gameObject);
            }
        }

        // One frame: Start for scripts not yet started, Update, OnGUI, then what Destroy was given
        // goes. Objects made during the frame wait for the next one.
        public static void frame()
        {
            GameObject[] present = scene.ToArray();
            foreach (GameObject o in present)
            {
                foreach (MonoBehaviour script in scripts(o).Where(s => !s.started))
                {
                    script.started = true;
                    send(script, "Start");
                }
            }
            foreach (GameObject o in present)
            {
                send(o, "Update");
            }
            guiOutput.Clear();
            foreach (GameObject o in present)
            {
                send(o, "OnGUI");
            }
            foreach (Object o in destroyAtEnd)
            {
                Object.DestroyImmediate(o);
            }
            destroyAtEnd.Clear();
            Input.clear();
        }

        private static IEnumerable<MonoBehaviour> scripts(GameObject o)
        {
            return o.components.OfType<MonoBehaviour>().ToArray();
        }

        private static void send(GameObject o, string message)
        {
            foreach (MonoBehaviour script in scripts(o))
            {
                send(script, message);
            }
        }

        private static void send(MonoBehaviour script, string message)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (script && method != null)
            {
                method.Invoke(script, null);
            }
        }

        // The screen as text: a character per 50x50 pixel cell, top row first, for the sprite drawn
        // there (lower case when tinted), then what GUI drew in the last frame.
        public static string screen()
        {
            const int cell = 50;
            char[,] cells = new char[Screen.width / cell, Screen.height / cell];
            foreach (GameObject o in scene)
            {
                SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
                if (sprite != null && sprite.enabled && sprite.sprite != null)
                {
                    Vector3 point = Camera.main.WorldToScreenPoint(o.transform.position);
                    int x = (int)(point.x / cell);
                    int y = (int)(point.y / cell);
                    if (point.x >= 0 && point.y >= 0 && x < cells.GetLength(0) && y < cells.GetLength(1))
                    {
                        char letter = sprite.sprite.name[0];
                        cells[x, y] = sprite.material.color.Equals(Color.white) ? letter : char.ToLower(letter);
                    }
                }
            }
            StringBuilder text = new StringBuilder();
            for (int y = cells.GetLength(1) - 1; y >= 0; y--)
            {
                for (int x = 0; x < cells.GetLength(0); x++)
                {
                    text.Append(cells[x, y] == '\0' ? '.' : cells[x, y]);
                }
                text.AppendLine();
            }
            foreach (string line in guiOutput)
            {
                text.AppendLine(line);
            }
            return text.ToString();
        }
    }
}
