// Stand-in for the Unity player's frame loop: the host's part. Tests, the example and any try build
// a scene with ordinary UnityEngine calls, set input here and run Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public struct Line { public Vector3 start, end; public Color color; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool[] previousButtons = new bool[3];
        internal static HashSet<KeyCode> previousKeys = new HashSet<KeyCode>();
        internal static double time;
        internal static int frameCount;
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static bool[] heldButtons = new bool[3];
        internal static HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        static Texture2D screenImage;

        /// <summary>Pointer in pixels, origin bottom-left.</summary>
        public static Vector3 MousePosition;
        /// <summary>Mouse buttons held (0 left, 1 right, 2 middle).</summary>
        public static bool[] MouseButtons = new bool[3];
        public static HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        public static Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static List<Touch> Touches = new List<Touch>();
        public static Vector3 Acceleration;
        public static int ScreenWidth, ScreenHeight;
        public static RuntimePlatform Platform;
        public static string DataPath, PersistentDataPath;
        /// <summary>Every Debug.Log, print and error line.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Every Debug.DrawLine and DrawRay.</summary>
        public static readonly List<Line> Lines = new List<Line>();
        /// <summary>The text of every GUI box and button drawn in the last frame's OnGUI.</summary>
        public static readonly List<string> Gui = new List<string>();

        /// <summary>What the renderer shows: the main camera's background colour unless a host paints it.</summary>
        public static Texture2D ScreenImage
        {
            get
            {
                if (screenImage == null || screenImage.width != ScreenWidth || screenImage.height != ScreenHeight)
                {
                    screenImage = new Texture2D(ScreenWidth, ScreenHeight);
                    Camera cam = Camera.main;
                    Color bg = cam != null ? cam.backgroundColor : Color.black;
                    screenImage.SetPixels(Enumerable.Repeat(bg, ScreenWidth * ScreenHeight).ToArray());
                }
                return screenImage;
            }
            set { screenImage = value; }
        }

        static Host() { Reset(); }

        public static void Reset()
        {
            objects.Clear(); pendingDestroy.Clear(); coroutines.Clear(); touching.Clear(); Log.Clear(); Lines.Clear(); Gui.Clear();
            time = 0; frameCount = 0; Time.deltaTime = 0;
            MousePosition = Vector3.zero; MouseButtons = new bool[3]; previousButtons = new bool[3]; heldButtons = new bool[3];
            Keys = new HashSet<KeyCode>(); previousKeys = new HashSet<KeyCode>(); heldKeys = new HashSet<KeyCode>();
            Axes = new Dictionary<string, float>(); Touches = new List<Touch>(); Acceleration = Vector3.zero;
            ScreenWidth = 1024; ScreenHeight = 768; Platform = RuntimePlatform.Android; screenImage = null;
            DataPath = Directory.CreateTempSubdirectory("dataPath").FullName;
            PersistentDataPath = Directory.CreateTempSubdirectory("persistentDataPath").FullName;
            Application.loadedLevelName = ""; Application.loadedLevel = 0;
            GUI.skin = null;
        }

        /// <summary>Takes an object and its children out of the scene, to be used as a prefab.</summary>
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform t in go.transform.children) Prefab(t.gameObject);
            return go;
        }

        public static void Frame(float deltaTime = 1 / 60f)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            time += deltaTime;
            previousButtons = heldButtons; heldButtons = (bool[])MouseButtons.Clone();
            previousKeys = heldKeys; heldKeys = new HashSet<KeyCode>(Keys);

            // Awake and Start wait here for the next Frame call, while Unity runs Awake as soon as
            // an object is created or instantiated; the up to ten rounds also wake objects made
            // during another object's Awake.
            for (int round = 0; round < 10 && AwakeAll(); round++) { }
            foreach (MonoBehaviour b in Behaviours(false).Where(b => b.enabled && !b.started))
            {
                b.started = true;
                if (Call(b, "Start", null, false) is IEnumerator routine) b.StartCoroutine(routine);
            }
            // FixedUpdate and the physics step run exactly once per frame with the frame's
            // deltaTime, whereas Unity runs them zero or more times per frame on a fixed timestep.
            Broadcast("FixedUpdate");
            PhysicsStep(deltaTime);
            Camera cam = Camera.main;
            if (Input.GetMouseButtonDown(0) && cam != null && Physics.Raycast(cam.ScreenPointToRay(MousePosition), out RaycastHit hit))
                SendToEnabled(hit.collider.gameObject, "OnMouseDown", null, false);
            Broadcast("Update");
            RunCoroutines(false);
            foreach (GameObject g in objects.ToArray().Where(g => g.activeInHierarchy))
            {
                foreach (Animation a in g.components.OfType<Animation>()) a.Advance(deltaTime);
                foreach (AudioSource a in g.components.OfType<AudioSource>()) a.Advance(deltaTime);
            }
            Broadcast("LateUpdate");
            Broadcast("OnDrawGizmos");
            Gui.Clear();
            // OnGUI is called once per behaviour per frame here; Unity calls it several times per
            // frame, once for each GUI event such as layout, repaint and input.
            foreach (MonoBehaviour b in Behaviours(true))
            {
                GUI.BeginOnGUI();
                Call(b, "OnGUI", null, false);
            }
            RunCoroutines(true);
            DestroyPending();
        }

        static bool AwakeAll()
        {
            bool any = false;
            foreach (GameObject g in objects.ToArray().Where(g => g.activeInHierarchy))
                foreach (Component c in g.components.ToArray().Where(c => !c.awoken && !c.destroyed))
                {
                    c.awoken = any = true;
                    if (c is MonoBehaviour) Call(c, "Awake", null, false);
                }
            return any;
        }

        static IEnumerable<MonoBehaviour> Behaviours(bool started)
        {
            return objects.ToArray().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>()
                .Where(b => b.awoken && !b.destroyed && (!started || b.started && b.enabled)).ToList();
        }
        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours(true))
                if (b.enabled && b.gameObject.activeInHierarchy) Call(b, message, null, false);
        }

        internal static IEnumerable<Collider> ActiveColliders()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>()
                .Where(c => c.enabled && !c.destroyed).ToList();
        }

        static void PhysicsStep(float dt)
        {
            foreach (Rigidbody r in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody>().ToList())
                r.Step(dt);
            Collider[] all = ActiveColliders().ToArray();
            var min = new Vector3[all.Length];
            var max = new Vector3[all.Length];
            for (int i = 0; i < all.Length; i++) all[i].WorldBounds(out min[i], out max[i]);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Only pairs with a trigger are checked, by overlapping world-space bounding
                    // boxes, and only OnTriggerEnter is sent: unlike Unity there is no
                    // OnTriggerStay, OnTriggerExit or collision response, and no Rigidbody is
                    // needed on either object.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    Vector3 amin = min[i], amax = max[i], bmin = min[j], bmax = max[j];
                    if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    SendToEnabled(a.gameObject, "OnTriggerEnter", b, true);
                    SendToEnabled(b.gameObject, "OnTriggerEnter", a, true);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void DestroyPending()
        {
            foreach (Object o in pendingDestroy.ToArray())
            {
                if (o is GameObject g) DestroyGameObject(g);
                else if (o is Component c)
                {
                    c.destroyed = true;
                    if (c.gameObject != null) c.gameObject.components.Remove(c);
                }
                else o.destroyed = true;
            }
            pendingDestroy.Clear();
            coroutines.RemoveAll(co => co.owner.destroyed);
        }
        static void DestroyGameObject(GameObject g)
        {
            foreach (Transform child in g.transform.children.ToArray()) DestroyGameObject(child.gameObject);
            g.transform.SetParentRaw(null);
            foreach (Component c in g.components) c.destroyed = true;
            g.destroyed = true;
            objects.Remove(g);
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        internal static MethodInfo[] FindMethods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(l => l.GetBaseDefinition() == m.GetBaseDefinition())));
            return methodCache[(type, name)] = list.ToArray();
        }

        /// <summary>Calls a message on one behaviour; an exception is logged and the frame goes on.</summary>
        internal static object Call(Component target, string name, object value, bool hasValue)
        {
            MethodInfo m = FindMethods(target.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == (hasValue ? 1 : 0))
                ?? FindMethods(target.GetType(), name).FirstOrDefault();
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : new object[0]); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            catch (ArgumentException e) { LogException(e); }
            return null;
        }
        static void LogException(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

        static void SendToEnabled(GameObject g, string name, object value, bool hasValue)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.enabled && !b.destroyed).ToArray())
                Call(b, name, value, hasValue);
        }
        internal static void Send(GameObject g, string name, object value, bool hasValue)
        {
            MonoBehaviour[] receivers = g.components.OfType<MonoBehaviour>().Where(b => !b.destroyed && FindMethods(b.GetType(), name).Length > 0).ToArray();
            if (receivers.Length == 0 || !g.activeInHierarchy) { Debug.LogError("SendMessage " + name + " has no receiver!"); return; }
            foreach (MonoBehaviour b in receivers) Call(b, name, value, hasValue);
        }

        // ---- coroutines ----

        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine co in coroutines.Where(co => !co.owner.gameObject.activeInHierarchy)) co.done = true;
            coroutines.RemoveAll(co => co.done);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.atEndOfFrame != endOfFrame) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.waitFor != null ? !co.waitFor.done : !endOfFrame && (co.yieldFrame >= frameCount || time < co.resumeAt - 1e-6)) continue;
                Step(co);
            }
            coroutines.RemoveAll(co => co.done);
        }

        internal static void Step(Coroutine co)
        {
            co.waitFor = null;
            co.atEndOfFrame = false;
            while (co.stack.Count > 0)
            {
                bool more;
                try { more = co.stack.Peek().MoveNext(); }
                catch (Exception e) { LogException(e); co.stack.Clear(); break; }
                if (!more) { co.stack.Pop(); continue; }
                object current = co.stack.Peek().Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.yieldFrame = frameCount;
                co.resumeAt = current is WaitForSeconds w ? time + w.seconds : 0;
                co.atEndOfFrame = current is WaitForEndOfFrame;
                co.waitFor = current as Coroutine;
                return;
            }
            co.done = true;
        }

        internal static void Write(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }
    }
}
