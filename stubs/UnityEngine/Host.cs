// The host API of the engine stand-in: it plays Unity's part for the example and the tests
// (register scenes, run seconds of frames, press a key, reset the world) and runs the lifecycle
// messages, coroutines, scene loads and end-of-frame destroys. It is not a Unity member.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>One frame is this much real time.</summary>
        const float FrameTime = 0.02f;
        const float FixedTime = 0.02f;

        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static double time, realTime, fixedTime;
        internal static int frame, loadedLevel, pendingScene = -1;
        static bool building;

        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            while (scenes.Count <= buildIndex) scenes.Add((null, null));
            scenes[buildIndex] = (name, build);
        }

        /// <summary>Clears every object, coroutine, saved pref and pressed key; scenes stay registered.</summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            keysDown.Clear();
            keysPressed.Clear();
            PlayerPrefs.ints.Clear();
            Random.generator = new System.Random(0);
            Time.timeScale = 1;
            Time.deltaTime = 0;
            time = realTime = fixedTime = 0;
            frame = loadedLevel = 0;
            pendingScene = -1;
        }

        /// <summary>Input.GetKeyDown(key) is true during the next frame.</summary>
        public static void Press(KeyCode key) => keysPressed.Add(key);

        public static void Run(float seconds)
        {
            for (int i = 0, frames = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i < frames; i++) Frame();
        }

        static void Frame()
        {
            if (pendingScene >= 0) LoadNow();
            frame++;
            // Every frame lasts exactly 0.02 s of real time, and scaled time advances by 0.02
            // times timeScale, whereas Unity measures each frame. The same Run therefore always
            // gives the same number of frames and the same clock values.
            realTime += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            (keysDown, keysPressed) = (keysPressed, new HashSet<KeyCode>());
            foreach (var b in Live())
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            for (fixedTime += Time.deltaTime; fixedTime >= FixedTime - 1e-6; fixedTime -= FixedTime)
                foreach (var b in Live().Where(b => b.started)) Call(b, "FixedUpdate");
            foreach (var b in Live().Where(b => b.started)) Call(b, "Update");
            foreach (var c in coroutines.ToArray())
                if (coroutines.Contains(c) && c.frame < frame && time >= c.scaledUntil - 1e-6 && realTime >= c.realUntil - 1e-6) Step(c);
            foreach (var b in Live().Where(b => b.started)) Call(b, "LateUpdate");
            foreach (var o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingScene >= 0) LoadNow();
        }

        static IEnumerable<Behaviour> Live() =>
            objects.ToArray().SelectMany(o => o.components.ToArray()).OfType<Behaviour>()
                .Where(b => !b.destroyed && b.live && b.enabled && b.gameObject.activeInHierarchy);

        internal static void Step(Coroutine c)
        {
            c.frame = frame;
            try
            {
                if (!c.routine.MoveNext())
                {
                    coroutines.Remove(c);
                    return;
                }
            }
            catch (Exception e)
            {
                coroutines.Remove(c);
                Debug.Log(e);
                return;
            }
            // Any other yielded value resumes on the next frame, including a Coroutine returned by
            // StartCoroutine. Unity would instead wait for that coroutine to finish.
            c.scaledUntil = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
            c.realUntil = c.routine.Current is WaitForSecondsRealtime r ? realTime + r.seconds : 0;
        }

        static void LoadNow()
        {
            var scene = scenes[pendingScene];
            // Objects unloaded with the scene get OnDisable but never OnDestroy, whereas Unity
            // sends OnDestroy to them.
            foreach (var b in objects.SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.live).ToArray()) Call(b, "OnDisable");
            foreach (var o in objects.ToArray()) Mark(o);
            objects.Clear();
            coroutines.Clear();
            loadedLevel = pendingScene;
            pendingScene = -1;
            building = true;
            scene.build();
            building = false;
            foreach (var o in objects.ToArray()) Wake(o, false);
        }

        /// <summary>Awake and OnEnable reach each component of the object that is active now.</summary>
        internal static void Wake(GameObject root, bool withChildren = true)
        {
            foreach (var c in root.components.ToArray())
            {
                if (!root.activeInHierarchy || c.destroyed || !(c is Behaviour b)) continue;
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (b.enabled && !b.live && root.activeInHierarchy)
                {
                    b.live = true;
                    Call(b, "OnEnable");
                }
            }
            if (withChildren)
                foreach (var child in root.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static void ActiveChanged(GameObject root, bool active)
        {
            if (building) return;
            if (active)
            {
                Wake(root);
                return;
            }
            foreach (var c in root.components.ToArray())
            {
                coroutines.RemoveAll(co => co.owner == c);
                if (c is Behaviour b && b.live)
                {
                    b.live = false;
                    Call(b, "OnDisable");
                }
            }
            foreach (var child in root.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, false);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (building || !b.awoken || !b.gameObject.activeInHierarchy || b.live == b.enabled) return;
            b.live = b.enabled;
            Call(b, b.enabled ? "OnEnable" : "OnDisable");
        }

        /// <summary>Fills serialized fields the way the engine's loader does, then wakes the component.</summary>
        internal static void Added(Component c)
        {
            for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(c) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsInitOnly) continue;
                    if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsDefined(typeof(SerializableAttribute)) && f.FieldType.IsClass && !typeof(Object).IsAssignableFrom(f.FieldType))
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            if (!building && c.gameObject.activeInHierarchy) Wake(c.gameObject, false);
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            building = true;
            var clone = CloneTree(original, map);
            building = false;
            foreach (var pair in map)
                for (var type = pair.Key.GetType(); type != typeof(Component) && type != typeof(Object); type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || pair.Key is GameObject || pair.Key is Transform) continue;
                        var value = f.GetValue(pair.Key);
                        f.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out var mapped) ? mapped : value);
                    }
            return clone;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            clone.SetActive(original.activeSelf);
            map[original] = clone;
            var t = original.transform;
            clone.transform.localPosition = t.localPosition;
            clone.transform.localRotation = t.localRotation;
            clone.transform.localScale = t.localScale;
            foreach (var c in original.components.Skip(1)) map[c] = clone.AddComponent(c.GetType());
            foreach (var child in t.children)
            {
                var copy = CloneTree(child.gameObject, map);
                copy.name = child.gameObject.name;
                copy.transform.parentTransform = clone.transform;
                clone.transform.children.Add(copy.transform);
            }
            return clone;
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                ActiveChanged(go, false);
                go.transform.parentTransform?.children.Remove(go.transform);
                Mark(go);
                return;
            }
            var c = (Component)o;
            // A destroyed component or object receives only OnDisable here. Unity also calls
            // OnDestroy.
            if (c is Behaviour b && b.live) Call(b, "OnDisable");
            coroutines.RemoveAll(co => co.owner == c);
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        static void Mark(GameObject go)
        {
            foreach (var child in go.transform.children) Mark(child.gameObject);
            foreach (var c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Call(Behaviour b, string message)
        {
            try { FindMethod(b.GetType(), message, 0)?.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        /// <summary>A method found by name and parameter count, whatever its access, on the type or a base.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }
    }
}
