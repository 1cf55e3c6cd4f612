// Stand-in for the Unity player loop: steps frames of 0.02 s (Start, FixedUpdate, trigger
// overlaps, Update, coroutines, audio time, destruction, level loads), sends messages by name and
// clones objects. The host registers a builder for each level that it can build.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal Stack<IEnumerator> routines = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeTime;
        internal bool done;
    }

    public static class Engine
    {
        public const float frameTime = 0.02f;
        public static TextWriter output = Console.Out;
        public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<(Component, Component)> overlaps = new HashSet<(Component, Component)>();
        static int building;
        static string pendingLevel;
        static bool pendingAdditive;

        public static void Print(string line) { output.WriteLine(line); }

        /// <summary>All live objects, in the order they were made.</summary>
        public static List<GameObject> Objects { get { return objects.FindAll(x => !x.destroyed); } }

        /// <summary>Drops every object and all pending work, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            coroutines.Clear();
            destroyQueue.Clear();
            overlaps.Clear();
            pendingLevel = null;
            Time.time = 0f;
            Input.Release();
        }

        public static bool IsLoadingLevel { get { return pendingLevel != null; } }

        public static void LoadLevel(string level, bool additive)
        {
            if (!levels.ContainsKey(level))
            {
                Print("[level] no level named " + level + " can be built");
                return;
            }
            pendingLevel = level;
            pendingAdditive = additive;
        }

        /// <summary>Builds a level now, as a load at the end of a frame does.</summary>
        public static void BuildLevel(string level, bool additive)
        {
            Print("[level] " + (additive ? "loading additively " : "loading ") + level);
            if (!additive)
            {
                foreach (GameObject go in objects.ToArray()) DestroyNow(go);
                overlaps.Clear();
            }
            int first = objects.Count;
            building++;
            try { levels[level](); }
            finally { building--; }
            foreach (GameObject go in objects.GetRange(first, objects.Count - first).ToArray()) Refresh(go);
        }

        /// <summary>Takes the object and its children out of the scene, as a prefab that is only cloned.</summary>
        public static void MakePrefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / frameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>
        /// FixedUpdate runs exactly once per frame with the same 0.02 s step, and no LateUpdate is
        /// sent. Unity can run FixedUpdate zero or several times in a frame and calls LateUpdate
        /// after the Update pass.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = frameTime;
            Time.time += frameTime;
            List<MonoBehaviour> behaviours = LiveBehaviours();
            foreach (MonoBehaviour b in behaviours) Call(b, "Start");
            foreach (MonoBehaviour b in behaviours) Call(b, "FixedUpdate");
            Triggers();
            foreach (MonoBehaviour b in behaviours) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToArray()) Resume(c);
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is AudioSource source) source.Advance(frameTime);
                }
            }
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                BuildLevel(level, pendingAdditive);
            }
            Input.EndFrame();
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b && b.live) list.Add(b);
                }
            }
            return list;
        }

        static void Call(MonoBehaviour b, string message)
        {
            if (!b.live) return;
            if (message == "Start")
            {
                if (b.started) return;
                b.started = true;
            }
            else if (!b.started)
            {
                return;
            }
            Invoke(b, message, false, null);
        }

        public static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Calls the named method if the component has one; false if it has none.</summary>
        static bool Invoke(Component c, string name, bool hasArg, object arg)
        {
            MethodInfo method = FindMethod(c.GetType(), name);
            if (method == null) return false;
            try
            {
                object[] args = method.GetParameters().Length == 0 ? null : new object[] { hasArg ? arg : null };
                object result = method.Invoke(c, args);
                if (result is IEnumerator routine && c is MonoBehaviour b) StartCoroutine(b, routine, null);
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                Debug.LogError(inner.GetType().Name + " in " + c.GetType().Name + "." + name + ": " + inner.Message);
            }
            return true;
        }

        /// <summary>Calls the named method on each of the object's behaviours; false if none has it.</summary>
        public static bool SendMessage(GameObject go, string name, bool hasArg, object arg)
        {
            // A message with no receiver only makes this return false, while Unity's SendMessage
            // logs an error by default.
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed) received |= Invoke(c, name, hasArg, arg);
            }
            return received;
        }

        /// <summary>Sends Awake, OnEnable and OnDisable to the object's behaviours as its state now asks.</summary>
        internal static void Refresh(GameObject go)
        {
            if (building > 0) return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || c.destroyed) continue;
                if (active && !b.awoken)
                {
                    b.awoken = true;
                    Invoke(b, "Awake", false, null);
                }
                bool live = active && b.isEnabled && !b.destroyed;
                if (live && !b.live)
                {
                    b.live = true;
                    Invoke(b, "OnEnable", false, null);
                }
                else if (!live && b.live)
                {
                    b.live = false;
                    Invoke(b, "OnDisable", false, null);
                }
                if (!active) StopCoroutines(b, null);
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            Refresh(go);
            foreach (Transform child in go.transform.children.ToArray()) RefreshTree(child.gameObject);
        }

        internal static void QueueDestroy(Object target)
        {
            if (target != null && !destroyQueue.Contains(target)) destroyQueue.Add(target);
        }

        /// <summary>
        /// Destroyed behaviours get OnDisable here but never OnDestroy, unlike Unity, which sends
        /// OnDestroy to each of them.
        /// </summary>
        static void DestroyNow(Object target)
        {
            if (target == null) return;
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                go.active = false;
                Refresh(go);
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                Transform parent = go.transform.parent;
                if (!ReferenceEquals(parent, null)) parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (target is Component c)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b)
                {
                    StopCoroutines(b, null);
                    if (b.live)
                    {
                        b.live = false;
                        Invoke(b, "OnDisable", false, null);
                    }
                }
                c.gameObject.components.Remove(c);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, methodName = methodName };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because " + owner.name + " is inactive");
                c.done = true;
                return c;
            }
            c.routines.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == owner || ReferenceEquals(c.owner, owner))
                {
                    if (methodName == null || c.methodName == methodName)
                    {
                        c.done = true;
                        coroutines.Remove(c);
                    }
                }
            }
        }

        static void Resume(Coroutine c)
        {
            if (c.done) return;
            object wait = c.waitFor;
            if (wait is WaitForSeconds && Time.time < c.resumeTime - 0.0001f) return;
            if (wait is Coroutine inner && !inner.done) return;
            if (wait is WWW www && !www.isDone) return;
            Step(c);
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator routine = c.routines.Peek();
                bool more;
                try { more = routine.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogError(e.GetType().Name + " in a coroutine of " + c.owner.GetType().Name + ": " + e.Message);
                    more = false;
                    c.routines.Clear();
                }
                if (!more)
                {
                    if (c.routines.Count > 0) c.routines.Pop();
                    if (c.routines.Count == 0)
                    {
                        c.done = true;
                        coroutines.Remove(c);
                    }
                    continue;
                }
                c.waitFor = routine.Current;
                if (routine.Current is IEnumerator nested)
                {
                    c.routines.Push(nested);
                    continue;
                }
                if (routine.Current is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
                return;
            }
        }

        /// <summary>
        /// Trigger messages need no Rigidbody here, and 3D colliders are matched by their bounds in
        /// x and y only. Unity needs a Rigidbody (or Rigidbody2D) on one of the two colliders and
        /// tests 3D shapes in all three axes.
        /// </summary>
        static void Triggers()
        {
            List<Component> colliders = new List<Component>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if ((c is Collider2D c2 && c2.enabled) || (c is Collider c3 && c3.enabled)) colliders.Add(c);
                }
            }
            HashSet<(Component, Component)> now = new HashSet<(Component, Component)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Component a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (a is Collider2D) != (b is Collider2D)) continue;
                    if (!IsTrigger(a) && !IsTrigger(b)) continue;
                    if (Overlap(Bounds(a), Bounds(b))) now.Add((a, b));
                }
            }
            foreach ((Component a, Component b) in now)
            {
                if (overlaps.Add((a, b))) SendTrigger(a, b, "Enter");
            }
            foreach ((Component a, Component b) in new List<(Component, Component)>(overlaps))
            {
                if (now.Contains((a, b))) continue;
                overlaps.Remove((a, b));
                if (a != null && b != null && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) SendTrigger(a, b, "Exit");
            }
        }

        static bool IsTrigger(Component c) { return c is Collider2D c2 ? c2.isTrigger : ((Collider)c).isTrigger; }
        static Bounds Bounds(Component c) { return c is Collider2D c2 ? c2.bounds : ((Collider)c).bounds; }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
        }

        static void SendTrigger(Component a, Component b, string phase)
        {
            string message = "OnTrigger" + phase + (a is Collider2D ? "2D" : "");
            foreach (Component c in a.gameObject.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) Invoke(c, message, true, b);
            foreach (Component c in b.gameObject.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) Invoke(c, message, true, a);
        }

        /// <summary>
        /// Every instance field is copied here, private and unserialized ones too. References into
        /// the cloned tree are swapped for their copies, and lists and reference-type arrays are
        /// copied, while Unity's Instantiate copies only serialized fields. Arrays of value types
        /// stay shared between the original and the clone.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component comp ? comp.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            building++;
            GameObject clone;
            try
            {
                clone = CloneTree(source, map, null);
                clone.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
                }
                if (position.HasValue) clone.transform.position = position.Value;
                if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            }
            finally { building--; }
            RefreshTree(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, Transform parent)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.active = source.active;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                copy.owner = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            if (parent != null)
            {
                go.transform.SetParentRaw(parent);
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, map, go.transform);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(Transform) && field.Name.Contains("parent")) continue;
                    if (t == typeof(Transform) && field.Name == "children") continue;
                    field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
            if (from is Behaviour fb) ((Behaviour)to).isEnabled = fb.isEnabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array && !array.GetType().GetElementType().IsValueType)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
