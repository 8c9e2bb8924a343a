// Stand-in for the Unity engine (UnityEngine), which can't run here: only the members that src/
// calls, plus Engine, the host's side (scene, frame loop, coroutines, what happened). No rendering,
// physics simulation or sound device: a sound or an animation played is only written down.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null check: Unity's operator also gives false for an object that has been
        /// destroyed.
        /// </summary>
        public static implicit operator bool (Object o) => o is not null;

        // Copies a prefab's components onto a new scene object, each script to be started anew.
        public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be cloned, and not its children; fields are copied shallowly,
            // so a reference to another component of the prefab still points at the prefab's,
            // where Unity redirects it to the clone's own. Awake waits for the next pass of
            // Engine.Frame instead of running inside Instantiate as in Unity.
            var source = (GameObject)original;
            var clone = new GameObject (source.name + "(Clone)") { tag = source.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var component in source.components.Where (c => c is not Transform)) {
                var copy = (Component)component.MemberwiseClone ();
                copy.gameObject = clone;
                if (copy is MonoBehaviour script)
                    script.awake = script.started = false;
                clone.components.Add (copy);
            }
            return clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new ();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject (string name)
        {
            this.name = name;
            transform = AddComponent<Transform> ();
            Engine.scene.Add (this);
        }

        public GameObject gameObject => this;
        public bool active { get => activeSelf; set => SetActive (value); }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive (bool value) => activeSelf = value;

        public T AddComponent<T> () where T : Component, new ()
        {
            var component = new T { gameObject = this };
            components.Add (component);
            return component;
        }

        public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
        public Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);
        public Component GetComponent (string type) => components.FirstOrDefault (c => c.GetType ().Name == type);

        // Calls the method on each script of the object; one that returns IEnumerator runs as a coroutine.
        public void SendMessage (string methodName, object value)
        {
            foreach (var script in components.OfType<MonoBehaviour> ().ToList ())
                script.Call (methodName, value);
        }

        public static GameObject Find (string name) => Active ().FirstOrDefault (g => g.name == name);
        /// <summary>
        /// Gives null for a tag no active object carries, defined or not; Unity throws for a tag
        /// that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();
        public static GameObject[] FindGameObjectsWithTag (string tag) => Active ().Where (g => g.tag == tag).ToArray ();
        static IEnumerable<GameObject> Active () => Engine.scene.Where (g => g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T> () => gameObject.GetComponent<T> ();
        public Component GetComponent (Type type) => gameObject.GetComponent (type);
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled {
            get => on;
            // Turning a script off calls nothing here, where Unity calls OnDisable.
            set {
                bool turnedOn = value && !on;
                on = value;
                if (turnedOn && gameObject.activeInHierarchy)
                    (this as MonoBehaviour)?.Call ("OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new ();

        /// <summary>
        /// Coroutines belong to Engine, not to the script: they stop only when a level loads, where
        /// Unity also stops them when the object is deactivated or destroyed; no Coroutine handle
        /// is returned.
        /// </summary>
        public void StartCoroutine (IEnumerator routine) => Engine.Run (routine);

        internal void Call (string name, params object[] args)
        {
            var key = (GetType (), name);
            if (!methods.TryGetValue (key, out var method))
                methods[key] = method = GetType ().GetMethod (name);
            if (method?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
                StartCoroutine (routine);
        }
    }

    // The host's side: the scene, the frame loop (dt 0.02 s), coroutines, and what happened.
    public static class Engine
    {
        public static List<GameObject> scene = new ();
        public static readonly List<string> happened = new ();
        public static readonly List<string> drawn = new ();   // what OnGUI drew in the last frame
        public static string click;                            // the OnGUI button clicked in the next frame
        internal static bool layout;                           // OnGUI's layout pass: nothing drawn or clicked
        public static Action<string> build;                    // builds a scene by its name
        internal static string levelToLoad;
        internal static int frames;
        static readonly List<(IEnumerator routine, float at)> routines = new ();

        public static void Reset ()
        {
            PlayerPrefs.prefs.Clear ();
            Advertisements.Advertisement.ready.Clear ();
            Input.axes.Clear ();
            Input.Clear ();
            Random.InitState (0);
            happened.Clear ();
            frames = 0;
        }

        public static void Load (string level)
        {
            levelToLoad = null;
            scene = new ();
            routines.Clear ();
            happened.Add ("level loaded: " + level);
            build (level);
        }

        internal static void Run (IEnumerator routine)
        {
            if (routine.MoveNext ())
                routines.Add ((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime)));
        }

        public static void Frame ()
        {
            // Scripts that a Start creates start in the same frame.
            for (List<MonoBehaviour> fresh; (fresh = Scripts ().Where (s => !s.awake || s.enabled && !s.started).ToList ()).Count > 0;)
                foreach (var script in fresh) {
                    if (!script.awake) {
                        script.awake = true;
                        script.Call ("Awake");
                        if (script.enabled)
                            script.Call ("OnEnable");
                    }
                    if (script.enabled && !script.started) {
                        script.started = true;
                        script.Call ("Start");
                    }
                }
            foreach (var message in new[] { "FixedUpdate", "Update" })
                foreach (var script in Scripts ().Where (s => s.enabled && s.started))
                    script.Call (message);
            foreach (var entry in routines.ToList ())
                if (Time.time >= entry.at - 0.001f) {
                    routines.Remove (entry);
                    Run (entry.routine);
                }
            drawn.Clear ();
            // As in Unity, OnGUI runs once for each GUI event of a frame: layout, then repaint.
            foreach (bool pass in new[] { true, false }) {
                layout = pass;
                foreach (var script in Scripts ().Where (s => s.enabled && s.started))
                    script.Call ("OnGUI");
            }
            Input.Clear ();
            click = null;
            frames++;
            if (levelToLoad != null)
                Load (levelToLoad);
        }

        static List<MonoBehaviour> Scripts () =>
            scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2 (float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => default;
        public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
        public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator - (Vector3 a, Vector3 b) => new (a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator * (Vector3 a, float d) => new (a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp (t, 0f, 1f);

        public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 gap = target - current;
            float distance = gap.magnitude;
            return distance <= maxDistanceDelta ? target : current + gap * (maxDistanceDelta / distance);
        }

        public override string ToString () => FormattableString.Invariant ($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    // Keeps the Euler angles as they were given: nothing here composes rotations.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => default;
        public static Quaternion Euler (float x, float y, float z) => new () { eulerAngles = new (x, y, z) };
    }

    // No parent offsets: a child's position is its own.
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent;
        public Vector3 localPosition { get => position; set => position = value; }
        public Quaternion rotation { get => new () { eulerAngles = eulerAngles }; set => eulerAngles = value.eulerAngles; }

        // Turns a direction by the yaw, the only turn a walker makes.
        public Vector3 TransformDirection (Vector3 direction)
        {
            double yaw = eulerAngles.y * Math.PI / 180;
            return new ((float)(direction.x * Math.Cos (yaw) + direction.z * Math.Sin (yaw)), direction.y,
                (float)(direction.z * Math.Cos (yaw) - direction.x * Math.Sin (yaw)));
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString () => FormattableString.Invariant ($"({x:0.##}, {y:0.##}, {width:0.##}, {height:0.##})");
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new (1, 1, 1, 1);
    }

    public static class Screen
    {
        public static int width = 1000, height = 1000, sleepTimeout;
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time => Engine.frames * deltaTime;
    }

    public static class Random
    {
        static System.Random random = new (0);

        public static void InitState (int seed) => random = new System.Random (seed);
        public static int Range (int min, int max) => random.Next (min, max);

        public static Vector3 insideUnitSphere {
            get {
                Vector3 point;
                do point = new Vector3 (Next (), Next (), Next ()); while (point.magnitude > 1);
                return point;
            }
        }

        static float Next () => (float)random.NextDouble () * 2 - 1;
    }

    public static class Mathf
    {
        public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0f, 1f);
    }

    public static class Application
    {
        public static void LoadLevel (string name) => Engine.levelToLoad = name;
    }

    // Kept in memory for the program's run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new ();
        public static int GetInt (string key) => prefs.GetValueOrDefault (key) is int value ? value : 0;
        public static void SetInt (string key, int value) => prefs[key] = value;
        public static string GetString (string key) => prefs.GetValueOrDefault (key) as string ?? "";
        public static void SetString (string key, string value) => prefs[key] = value;
    }

    public enum KeyCode { LeftArrow, RightArrow }
    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    // The host fills in a frame's input; keys, buttons and touches are cleared after the frame.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<string> pressed = new ();   // keys and buttons, by name
        public static readonly Dictionary<string, float> axes = new ();

        /// <summary>
        /// Answers in the frame the host presses the key, just as GetKeyDown does; Unity tells the
        /// frame a key goes down from the frame it is released.
        /// </summary>
        public static bool GetKeyUp (KeyCode key) => pressed.Contains (key.ToString ());
        public static bool GetKeyDown (string name) => pressed.Contains (name);
        /// <summary>
        /// True only in the frame of the press, since Clear empties the set; Unity's GetButton
        /// stays true while the button is held.
        /// </summary>
        public static bool GetButton (string buttonName) => pressed.Contains (buttonName);
        /// <summary>
        /// The host's raw value, without the smoothing Unity applies to keyboard axes, and 0 for an
        /// unknown axis, where Unity throws.
        /// </summary>
        public static float GetAxis (string axisName) => axes.GetValueOrDefault (axisName);

        internal static void Clear ()
        {
            touches = new Touch[0];
            pressed.Clear ();
        }
    }

    // Writes down what OnGUI draws; a button answers true in the frame the host clicks it.
    public static class GUI
    {
        public static void Label (Rect position, string text) => Draw ($"label \"{text}\" {position}");
        public static void DrawTexture (Rect position, Texture image) => Draw ($"texture {image.name} {position}");
        public static bool Button (Rect position, Texture image, GUIStyle style) => Button (position, image.name);

        public static bool Button (Rect position, string text)
        {
            Draw ($"button \"{text}\" {position}");
            return !Engine.layout && Engine.click == text;
        }

        static void Draw (string what)
        {
            if (!Engine.layout)
                Engine.drawn.Add (what);
        }
    }

    public class GUIStyle
    {
        public int fontSize;
        public Font font;
        public GUIStyleState normal = new ();
        /// <summary>
        /// Any style name gives a default style; Unity looks the name up in the current GUI skin.
        /// </summary>
        public static implicit operator GUIStyle (string styleName) => new ();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Font : Object { }
    public class AudioClip : Object { }

    public class Material
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class GUITexture : Behaviour { public Rect pixelInset; }
    public class GUIText : Behaviour { public string text = ""; }
    public class Renderer : Component { public Material material = new (); }
    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play () => Engine.happened.Add ($"{gameObject.name} plays sound {clip?.name}");
    }

    public class Animator : Behaviour
    {
        public void Play (string stateName) => Engine.happened.Add ($"{gameObject.name} plays {stateName}");
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    [Flags]
    public enum CollisionFlags { None = 0, Below = 4 }

    // The ground is the plane y = 0.
    public class CharacterController : Component
    {
        public CollisionFlags Move (Vector3 motion)
        {
            Vector3 position = transform.position + motion;
            bool below = position.y <= 0;
            if (below)
                position.y = 0;
            transform.position = position;
            return below ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds (float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage (AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The argument is ignored: Unity adds the named component when the script is added.
        /// </summary>
        public RequireComponent (Type requiredComponent) { }
    }
}
