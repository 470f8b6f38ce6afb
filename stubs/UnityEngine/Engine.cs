// Stand-in of the Unity engine's API, for running the game's scripts here: the life cycle, the
// frame loop and its input, the GUI, and the host's entry (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's entry: register scene builders, Start a scene, then run frames with their input.
    /// </summary>
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        /// <summary>The GUI controls drawn in the last frame.</summary>
        public static List<string> gui = new List<string>();
        internal static List<Action> later = new List<Action>();
        internal static string levelToLoad;
        static List<Routine> _routines = new List<Routine>();
        static List<MonoBehaviour> _loading;
        static bool _button;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
        }

        /// <summary>Clears everything, kept objects too, and loads the scene at time 0.</summary>
        public static void Start(string scene)
        {
            DestroyScene(false);
            Time.time = 0;
            _button = false;
            later.Clear();
            _routines.Clear();
            levelToLoad = null;
            Load(scene);
        }

        static void DestroyScene(bool spareKept)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !(spareKept && go.kept))
                    Object.Destroy(go);
        }

        /// <summary>Builds the scene, then Awake for every behaviour of its active objects.</summary>
        static void Load(string scene)
        {
            _loading = new List<MonoBehaviour>();
            scenes[scene]();
            List<MonoBehaviour> built = _loading;
            _loading = null;
            foreach (MonoBehaviour b in built)
                Awake(b);
        }

        internal static void Added(MonoBehaviour b)
        {
            if (_loading != null)
                _loading.Add(b);
            else
                Awake(b);
        }

        internal static void AwakeAll(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                Awake(c as MonoBehaviour);
            foreach (Transform child in go.transform)
                AwakeAll(child.gameObject);
        }

        static void Awake(MonoBehaviour b)
        {
            if (b != null && !b.awoken && !b.destroyed && b.gameObject.active)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        /// <summary>Runs a script's method whatever its access; what it throws is logged and the frame goes on.</summary>
        internal static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null)
                return;
            try
            {
                m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException, b.GetType().Name + "." + method);
            }
        }

        static void Log(Exception e, string where)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
        }

        internal static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Log(e, r.owner.GetType().Name + " coroutine");
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.until = Time.time + (wait != null ? wait.seconds : 0);
            _routines.Add(r);
        }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.active)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour && ((MonoBehaviour)c).enabled)
                            running.Add((MonoBehaviour)c);
            return running;
        }

        static bool Runs(MonoBehaviour b)
        {
            return b.started && !b.destroyed && b.enabled && b.gameObject.active;
        }

        /// <summary>
        /// One frame: mouse in pixels from the bottom left, button 0 held or not, the wheel's turn,
        /// the key pressed (KeyCode.None for none) and the frame's length in seconds.
        /// </summary>
        public static void Frame(Vector3 mouse, bool button, float wheel, KeyCode key, float deltaTime)
        {
            List<Action> answers = later;
            later = new List<Action>();
            Input.mousePosition = mouse;
            Input.down = button && !_button;
            Input.up = !button && _button;
            Input.held = _button = button;
            Input.key = key;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            foreach (MonoBehaviour b in Running())
            {
                Awake(b);
                if (!b.started && !b.destroyed && b.gameObject.active)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Running())
                if (Runs(b))
                    Call(b, "Update");

            List<Routine> waiting = _routines;
            _routines = new List<Routine>();
            foreach (Routine r in waiting)
                if (r.owner.destroyed)
                    continue;
                else if (Time.time >= r.until && Runs(r.owner))
                    Step(r);
                else
                    _routines.Add(r);

            foreach (GameObject go in objects)
                if (go.active && go.animation != null)
                    foreach (AnimationState state in go.animation.clips.Values)
                        if (state.playing)
                            state.time += state.speed * deltaTime;

            // One event is built per frame and OnGUI is called once with it, so scripts never see
            // a Layout event, unlike Unity, which calls OnGUI several times a frame, at least for
            // Layout and Repaint.
            Event e = new Event();
            e.type = wheel != 0 ? EventType.ScrollWheel : Input.down ? EventType.MouseDown : Input.up ? EventType.MouseUp : key != KeyCode.None ? EventType.KeyDown : EventType.Repaint;
            e.delta = new Vector2(0, wheel);
            e.mousePosition = new Vector2(mouse.x, Screen.height - mouse.y);
            Event.current = e;
            gui.Clear();
            foreach (MonoBehaviour b in Running())
                if (Runs(b))
                    Call(b, "OnGUI");

            foreach (Action answer in answers)
                answer();
            if (levelToLoad != null)
            {
                DestroyScene(true);
                string scene = levelToLoad;
                levelToLoad = null;
                Load(scene);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 600 pixels here, unlike Unity, where these give the real window's size.
        /// </summary>
        public static int width = 800;
        public static int height = 600;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool down, up, held;
        internal static KeyCode key;

        /// <summary>
        /// Only button 0 is tracked and any other number gives false, unlike Unity, which also
        /// reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetKeyDown(KeyCode code) { return code == key; }
    }

    public enum EventType { MouseDown, MouseUp, KeyDown, ScrollWheel, Repaint }

    public class Event
    {
        public static Event current;
        public EventType type;
        public Vector2 delta;
        /// <summary>GUI position: y runs down from the top of the screen.</summary>
        public Vector2 mousePosition;
    }

    public static class GUI
    {
        /// <summary>True on a mouse-up inside the button.</summary>
        public static bool Button(Rect position, string text)
        {
            // A release inside the rectangle counts even when the press began elsewhere, unlike
            // Unity, which returns true only when the press also started on the button; nothing is
            // drawn, the control is only listed.
            Engine.gui.Add("button \"" + text + "\" " + position);
            Event e = Event.current;
            return e.type == EventType.MouseUp && position.Contains(e.mousePosition.x, e.mousePosition.y);
        }

        public static void Label(Rect position, string text)
        {
            Engine.gui.Add("label \"" + text + "\" " + position);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>Kept in a key=value text file, so the choices outlive the run as on a device.</summary>
    public static class PlayerPrefs
    {
        static string _path = "PlayerPrefs.txt";
        static Dictionary<string, int> _values;

        /// <summary>For the host and tests.</summary>
        public static string path
        {
            get { return _path; }
            set { _path = value; _values = null; }
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in _values)
                lines.Add(pair.Key + "=" + pair.Value);
            // Each SetInt rewrites the whole file, unlike Unity, which keeps the values in the
            // platform's own storage and writes them on quit or PlayerPrefs.Save.
            File.WriteAllLines(_path, lines);
        }

        static Dictionary<string, int> Values()
        {
            if (_values == null)
            {
                _values = new Dictionary<string, int>();
                if (File.Exists(_path))
                    foreach (string line in File.ReadAllLines(_path))
                        _values[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
            }
            return _values;
        }
    }

    public static class Application
    {
        /// <summary>At the end of the frame: what DontDestroyOnLoad didn't keep goes, then the scene is built.</summary>
        public static void LoadLevel(string name)
        {
            Console.WriteLine("LoadLevel: " + name);
            Engine.levelToLoad = name;
        }

        public static void OpenURL(string url)
        {
            // Only prints the address, unlike Unity, which opens it in the browser.
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HideInInspector : Attribute
    {
    }
}
