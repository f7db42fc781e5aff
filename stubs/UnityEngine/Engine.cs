// Stand-in for the Unity engine: the scene, the frame loop, messages, Instantiate, Destroy and level loading.
// Not part of Unity's API: the host program and the tests drive the stand-in through this class.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static List<GameObject> scene = new List<GameObject>();
        static List<Object> doomed = new List<Object>();
        static Dictionary<int, Action> levels = new Dictionary<int, Action>();
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int pendinglevel = -1;

        public static int loadedLevel { get; private set; }
        public static int errors { get; private set; }
        public static bool quit { get; internal set; }

        internal static void Add(GameObject go) { scene.Add(go); Physics.Changed(); }
        internal static List<GameObject> Live() { return scene; }

        public static void AddLevel(int index, Action build) { levels[index] = build; }

        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject g in Hierarchy(go)) scene.Remove(g);
            prefabs[go.name] = go;
            Physics.Changed();
            return go;
        }
        internal static GameObject FindPrefab(string name)
        {
            GameObject go;
            return prefabs.TryGetValue(name, out go) ? go : null;
        }

        public static void Reset()
        {
            scene.Clear();
            doomed.Clear();
            levels.Clear();
            prefabs.Clear();
            pendinglevel = -1;
            loadedLevel = 0;
            errors = 0;
            quit = false;
            Time.Reset();
            Screen.Reset();
            QualitySettings.Reset();
            Input.Reset();
            GUI.Reset();
            Network.Reset();
            Physics.Changed();
        }

        // one frame: network messages in, Start, Update, physics, LateUpdate, OnGUI, end-of-frame destroys and level load
        public static void Frame(float dt)
        {
            Time.Advance(dt);
            Network.Poll();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started || !Runs(b)) continue;
                b.started = true;
                Call(b, "Start");
            }
            Pass("Update");
            // Physics steps once a frame by the whole dt, after Update. Unity steps it in fixed
            // time steps, zero or more a frame, before Update.
            Physics.Simulate(dt);
            foreach (GameObject go in scene.ToArray())
                foreach (Component c in go.comps)
                    if (c is Animation && go.activeInHierarchy) ((Animation)c).Step(dt);
            Pass("LateUpdate");
            GUI.Begin();
            // OnGUI runs once a frame here, while Unity calls it several times a frame, once for
            // each GUI event such as layout, repaint and input.
            Pass("OnGUI");
            GUI.End();
            EndOfFrame();
            Input.EndFrame();
        }

        static void Pass(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Runs(b)) Call(b, message);
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.go.activeInHierarchy; }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in scene)
                foreach (Component c in go.comps)
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        internal static void EndOfFrame()
        {
            Flush();
            if (pendinglevel >= 0)
            {
                int n = pendinglevel;
                pendinglevel = -1;
                LoadLevel(n);
                SendAll("OnLevelWasLoaded", n);
            }
        }

        internal static void RequestLevel(int index) { pendinglevel = index; }

        // the first scene as the program starts: unlike Application.LoadLevel, no OnLevelWasLoaded
        public static void LoadLevel(int index)
        {
            foreach (GameObject go in scene.ToArray())
                if (go.transform.parent == null && !go.keep) Destroy(go);
            Flush();
            loadedLevel = index;
            Action build;
            if (levels.TryGetValue(index, out build)) build();
            Network.LevelLoaded();
        }

        // a message by name to every script of one object, whatever its access; disabled scripts get it too (as Unity's RPCs and callbacks do)
        public static void Send(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.comps.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Call((MonoBehaviour)c, message, args);
        }

        public static void SendAll(string message, params object[] args)
        {
            foreach (GameObject go in scene.ToArray())
                if (!go.destroyed && go.activeInHierarchy) Send(go, message, args);
        }

        internal static MethodInfo Method(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == argc) { found = m; break; }
            methods[key] = found;
            return found;
        }

        internal static bool Call(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), message, args.Length);
            if (m == null && args.Length > 0 && message.StartsWith("On"))
            {
                m = Method(b.GetType(), message, 0);
                args = new object[0];
            }
            if (m == null) return false;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }

        internal static void LogException(Exception e)
        {
            errors++;
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static List<GameObject> Hierarchy(GameObject root)
        {
            List<GameObject> all = new List<GameObject>();
            all.Add(root);
            for (int i = 0; i < all.Count; i++)
                foreach (Transform t in all[i].transform.children) all.Add(t.gameObject);
            return all;
        }

        internal static void Destroy(Object obj)
        {
            if (!Object.Alive(obj) || doomed.Contains(obj)) return;
            doomed.Add(obj);
        }

        static void Flush()
        {
            while (doomed.Count > 0)
            {
                Object[] now = doomed.ToArray();
                foreach (Object obj in now)
                {
                    if (obj.destroyed) continue;
                    GameObject go = obj as GameObject;
                    if (go != null)
                    {
                        List<GameObject> all = Hierarchy(go);
                        foreach (GameObject g in all) Send(g, "OnDestroy");
                        if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                        go.transform.par = null;
                        foreach (GameObject g in all)
                        {
                            foreach (Component c in g.comps) { c.OnRemoved(); c.destroyed = true; }
                            g.destroyed = true;
                            scene.Remove(g);
                        }
                    }
                    else
                    {
                        Component c = (Component)obj;
                        if (c is MonoBehaviour) Call((MonoBehaviour)c, "OnDestroy");
                        c.OnRemoved();
                        c.destroyed = true;
                        c.go.comps.Remove(c);
                    }
                }
                doomed.RemoveAll(o => o.destroyed);
                Physics.Changed();
            }
        }

        // Instantiate: clones the whole hierarchy with every component's fields, references inside it pointing at the clones
        internal static Object Clone(Object original, Vector3? position, Quaternion rotation, bool placed)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> made = new List<GameObject>();
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject root = CloneNode(src, null, map, made, pairs);
            foreach (var p in pairs) p.Item2.CopyFrom(p.Item1, map);
            root.name = src.name + "(Clone)";
            if (placed) { root.transform.position = position.Value; root.transform.rotation = rotation; }
            else { root.transform.position = src.transform.position; root.transform.rotation = src.transform.rotation; }
            foreach (GameObject g in made) scene.Add(g);
            Physics.Changed();
            Object result;
            return original is GameObject ? root : map.TryGetValue(original, out result) ? result : null;
        }

        static GameObject CloneNode(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made, List<(Component, Component)> pairs)
        {
            GameObject dst = new GameObject(src.name, false);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.SetActive(src.activeSelf);
            dst.transform.CopyPlacement(src.transform);
            if (parent != null) { dst.transform.par = parent; parent.children.Add(dst.transform); }
            map[src] = dst;
            map[src.transform] = dst.transform;
            made.Add(dst);
            foreach (Component c in src.comps)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.go = dst;
                dst.comps.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in src.transform.children)
                CloneNode(child.gameObject, dst.transform, map, made, pairs);
            return dst;
        }
    }
}
