// Stand-in for the Unity player loop: object registry, messages, activation, Instantiate, Destroy, Invoke, coroutines, scenes (Unity can't be had here); only what src/ relies on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static GameObject s_NextOwner;
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();          // live scene roots, in order
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>(); // every MonoBehaviour, creation order
        internal static readonly List<GameObject> s_All = new List<GameObject>();
        internal static bool s_Building;
        internal static bool s_QuitPending;   // Application.Quit: OnApplicationQuit and the PlayerPrefs save come at the end of the frame
        internal static string s_ActiveScene = "";
        internal static string s_BuildingScene;
        internal static readonly List<string> s_LoadedScenes = new List<string>();

        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<(string name, AsyncOperation op)> s_PendingLoads = new List<(string, AsyncOperation)>();

        class InvokeEntry { public MonoBehaviour mb; public string name; public double due; public float repeat; public long seq; }
        static long s_InvokeSeq;

        // ---------- objects ----------
        internal static void InitGameObject(GameObject go, string name, bool asset)
        {
            go.name = name;
            go.m_IsAsset = asset;
            go.m_Scene = s_Building && s_BuildingScene != null ? s_BuildingScene : s_ActiveScene;
            CreateComponent(go, typeof(Transform));
            s_All.Add(go);
            if (!asset) s_Roots.Add(go);
        }

        internal static Component CreateComponent(GameObject go, Type type)
        {
            var prev = s_NextOwner;
            s_NextOwner = go;
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            finally { s_NextOwner = prev; }
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
            return c;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) throw new ArgumentException("AddComponent: not a component type: " + type);
            if (type == typeof(Transform)) return go.transform;
            if (type == typeof(RectTransform))
            {
                if (go.transform is RectTransform rt0) return rt0;
                return ReplaceTransform(go);
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
            // RequireComponent is honoured above, but DisallowMultipleComponent is not checked, so
            // a second copy is added where Unity would refuse it.
            var c = CreateComponent(go, type);
            if (c is MonoBehaviour mb) Sync(mb);
            return c;
        }

        static RectTransform ReplaceTransform(GameObject go)
        {
            var old = go.transform;
            var prev = s_NextOwner;
            s_NextOwner = go;
            var rt = new RectTransform();
            s_NextOwner = prev;
            rt.m_GameObject = go;
            rt.m_Parent = old.m_Parent;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Children.AddRange(old.m_Children);
            foreach (var c in rt.m_Children) c.m_Parent = rt;
            if (!ReferenceEquals(old.m_Parent, null)) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            go.m_Components[0] = rt;
            old.m_Destroyed = true;
            return rt;
        }

        internal static IEnumerable<GameObject> AllLive()
        {
            foreach (var r in s_Roots.ToArray()) foreach (var g in Subtree(r)) if (!g.m_Destroyed) yield return g;
        }
        internal static List<GameObject> Subtree(GameObject go)
        {
            var l = new List<GameObject>();
            void Walk(GameObject g) { l.Add(g); foreach (var c in g.transform.m_Children) Walk(c.m_GameObject); }
            Walk(go);
            return l;
        }

        internal static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool rooted = path.StartsWith("/");
            var segs = path.Trim('/').Split('/');
            foreach (var go in AllLive())
            {
                if (go.name != segs[segs.Length - 1] || !go.activeInHierarchy) continue;
                var t = go.transform.m_Parent;
                bool ok = true;
                for (int i = segs.Length - 2; i >= 0 && ok; i--)
                {
                    if (ReferenceEquals(t, null) || t.name != segs[i]) ok = false;
                    else t = t.m_Parent;
                }
                if (ok && rooted && !ReferenceEquals(t, null)) ok = false;
                if (ok) return go;
            }
            return null;
        }

        internal static List<Object> FindObjects(Type type)
        {
            var l = new List<Object>();
            foreach (var go in AllLive())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) l.Add(go);
                foreach (var c in go.m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) l.Add(c);
            }
            return l;
        }

        internal static void SetParent(Transform t, Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(t.m_Parent, p) || IsNullRef(p) && ReferenceEquals(t.m_Parent, null)) return;
            if (!IsNullRef(p) && p.IsChildOf(t)) { Debug.LogError("Cannot make a transform a child of itself or of its children"); return; }
            Vector3 pos = t.position, scale = t.lossyScale;
            Quaternion rot = t.rotation;
            Detach(t);
            var go = t.m_GameObject;
            if (IsNullRef(p))
            {
                t.m_Parent = null;
                if (!go.m_IsAsset) s_Roots.Add(go);
            }
            else
            {
                t.m_Parent = p;
                p.m_Children.Add(t);
                foreach (var g in Subtree(go)) { g.m_IsAsset = p.m_GameObject.m_IsAsset; g.m_Scene = p.m_GameObject.m_Scene; }
            }
            if (worldPositionStays)
            {
                t.position = pos;
                t.rotation = rot;
                var ps = IsNullRef(p) ? Vector3.one : p.lossyScale;
                t.m_LocalScale = new Vector3(ps.x == 0 ? scale.x : scale.x / ps.x, ps.y == 0 ? scale.y : scale.y / ps.y, ps.z == 0 ? scale.z : scale.z / ps.z);
            }
            Refresh(go);
        }
        static bool IsNullRef(Transform t) => ReferenceEquals(t, null);
        static void Detach(Transform t)
        {
            if (!ReferenceEquals(t.m_Parent, null)) t.m_Parent.m_Children.Remove(t);
            else s_Roots.Remove(t.m_GameObject);
        }

        // ---------- messages ----------
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, bool hasArg = false)
        {
            if (s_Methods.TryGetValue((type, name + (hasArg ? "/1" : "")), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition).ToArray();
                if (ms.Length > 0) { m = ms.OrderBy(x => hasArg ? -x.GetParameters().Length : x.GetParameters().Length).First(); break; }
            }
            s_Methods[(type, name + (hasArg ? "/1" : ""))] = m;
            return m;
        }
        internal static bool Call(Object target, string name, object arg) { CallResult(target, name, arg, out bool found); return found; }
        internal static object CallResult(Object target, string name, object arg) => CallResult(target, name, arg, out _);
        static object CallResult(Object target, string name, object arg, out bool found)
        {
            var m = FindMethod(target.GetType(), name, arg != null);
            found = m != null;
            if (m == null) return null;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Report(e); return null; }
        }
        internal static void Report(Exception e)
        {
            // Prints the exception to standard output with at most four filtered stack lines,
            // whereas Unity logs it to the Console with its full stack trace.
            Console.Out.WriteLine("[Exception] " + e.GetType().Name + ": " + e.Message);
            if (e.StackTrace != null)
                foreach (var line in e.StackTrace.Split('\n').Select(l => l.Trim())
                             .Where(l => l.Length > 0 && !l.StartsWith("at System.Reflection.") && !l.StartsWith("at InvokeStub_") && !l.StartsWith("at UnityEngine.Engine.")).Take(4))
                    Console.Out.WriteLine("  " + line);
        }

        internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
        {
            if (Object.IsNull(go) || !go.activeInHierarchy) return;
            bool found = false;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) found |= Call(mb, name, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---------- activation ----------
        internal static void Refresh(GameObject go)
        {
            if (s_Building) return;
            foreach (var g in Subtree(go))
                foreach (var c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb) Sync(mb);
        }
        internal static void SyncAll()
        {
            foreach (var mb in s_Behaviours.ToArray()) Sync(mb);
        }
        internal static void Sync(MonoBehaviour mb)
        {
            if (s_Building || mb.m_Destroyed) return;
            var go = mb.m_GameObject;
            if (go.activeInHierarchy && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake", null);
            }
            bool on = !mb.m_Destroyed && mb.m_Awoken && go.activeInHierarchy && mb.m_Enabled;
            if (on && !mb.m_EnableCalled) { mb.m_EnableCalled = true; Call(mb, "OnEnable", null); }
            else if (!on && mb.m_EnableCalled) { mb.m_EnableCalled = false; Call(mb, "OnDisable", null); }
            if (!go.activeInHierarchy) StopCoroutines(mb);
        }

        // ---------- Instantiate ----------
        internal static Object Clone(Object original, Transform parent, bool worldStays, bool hasPose, Vector3 pos, Quaternion rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.m_GameObject;
            if (srcGo == null) return CloneAsset(original);
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var root = CopyTree(srcGo, null, map, pairs);
            root.name = srcGo.name + "(Clone)";
            foreach (var (s, d) in pairs) CopyComponent(s, d, map);
            var t = root.transform;
            var st = srcGo.transform;
            Transform p = Object.IsNull(parent) ? null : parent;
            foreach (var g in Subtree(root))
            {
                g.m_IsAsset = p != null && p.m_GameObject.m_IsAsset;
                g.m_Scene = p != null ? p.m_GameObject.m_Scene : (s_Building && s_BuildingScene != null ? s_BuildingScene : s_ActiveScene);
            }
            if (p != null) { t.m_Parent = p; p.m_Children.Add(t); }
            else s_Roots.Add(root);
            if (hasPose) { t.position = pos; t.rotation = rot; }
            else if (p == null || worldStays) { t.position = st.position; t.rotation = st.rotation; }
            Refresh(root);
            return original is GameObject ? root : map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, true);
            go.m_Active = src.m_Active;
            go.tag = src.tag;
            map[src] = go;
            var st = src.transform;
            Transform dt = st is RectTransform ? ReplaceTransform(go) : go.transform;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            map[st] = dt;
            if (st is RectTransform) pairs.Add((st, dt));
            for (int i = 1; i < src.m_Components.Count; i++)
            {
                var sc = src.m_Components[i];
                if (sc.m_Destroyed) continue;
                var dc = CreateComponent(go, sc.GetType());
                map[sc] = dc;
                pairs.Add((sc, dc));
            }
            if (parent != null) { dt.m_Parent = parent; parent.m_Children.Add(dt); }
            foreach (var ch in st.m_Children.ToArray()) CopyTree(ch.m_GameObject, dt, map, pairs);
            return go;
        }

        static readonly Assembly s_EngineAssembly = typeof(Engine).Assembly;
        static readonly HashSet<Type> s_Bases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(ScriptableObject), typeof(object) };

        static void CopyComponent(Component s, Component d, Dictionary<Object, Object> map)
        {
            if (s is Behaviour sb) ((Behaviour)d).m_Enabled = sb.m_Enabled;
            CopyFields(s, d, s.GetType(), map, 0);
        }

        static void CopyFields(object s, object d, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (var t = type; t != null && !s_Bases.Contains(t); t = t.BaseType)
            {
                bool engineType = t.Assembly == s_EngineAssembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    if (!engineType && !IsSerialized(f)) continue;
                    if (engineType && typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(d, CloneValue(f.GetValue(s), map, depth, engineType));
                }
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return IsSerializableType(f.FieldType, true);
        }

        static bool IsSerializableType(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return allowCollection && IsSerializableType(t.GetGenericArguments()[0], false);
            if (t.Assembly == s_EngineAssembly && t.IsValueType) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsSerializable;
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth, bool lenient)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var r) ? r : o;
            if (v is UnityEventBase ev) return ev.CloneWith(x => x is Object uo && map.TryGetValue(uo, out var rr) ? rr : x);
            var t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth, lenient), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var src = (IList)v;
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in src) nl.Add(CloneValue(e, map, depth, lenient));
                return nl;
            }
            bool engineType = t.Assembly == s_EngineAssembly;
            if (depth < 10 && t.IsSerializable && !(t.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t))
            {
                object n;
                try { n = Activator.CreateInstance(t, true); }
                catch (MissingMethodException) { n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
                CopyFields(v, n, t, map, depth + 1);
                return n;
            }
            return lenient ? v : null;
        }

        static Object CloneAsset(Object original)
        {
            Object copy;
            if (original is ScriptableObject)
            {
                copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, original.GetType(), new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
            }
            else
            {
                // Any other asset is copied member by member, so its reference fields still point
                // at the same objects, whereas Unity's Instantiate makes an independent copy of
                // the asset's data.
                copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.m_InstanceID = new Object().m_InstanceID;
            }
            copy.name = original.name + "(Clone)";
            return copy;
        }

        // ---------- Destroy ----------
        internal static void Destroy(Object obj)
        {
            if (!Object.IsNull(obj) && !s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                var gos = Subtree(go);
                var mbs = gos.SelectMany(g => g.m_Components).OfType<MonoBehaviour>().ToList();
                foreach (var mb in mbs)
                    if (mb.m_EnableCalled && !mb.m_Destroyed) { mb.m_EnableCalled = false; Call(mb, "OnDisable", null); }
                foreach (var mb in mbs)
                    if (mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy", null);
                if (go.m_Destroyed) return;
                Detach(go.transform);
                foreach (var g in gos)
                {
                    foreach (var c in g.m_Components) Kill(c);
                    g.m_Destroyed = true;
                    s_All.Remove(g);
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_EnableCalled) { mb.m_EnableCalled = false; Call(mb, "OnDisable", null); }
                    if (mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy", null);
                }
                if (c.m_Destroyed) return;
                Kill(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else
            {
                if (obj is ScriptableObject so) { Call(so, "OnDisable", null); Call(so, "OnDestroy", null); }
                obj.m_Destroyed = true;
            }
        }
        static void Kill(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb)
            {
                s_Behaviours.Remove(mb);
                StopCoroutines(mb);
                CancelInvokes(mb);
            }
        }

        // ---------- Invoke ----------
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
        {
            if (FindMethod(mb.GetType(), name) == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return; }
            s_Invokes.Add(new InvokeEntry { mb = mb, name = name, due = Time.s_Time + Math.Max(0f, time), repeat = repeat, seq = ++s_InvokeSeq });
        }
        static void CancelInvokes(MonoBehaviour mb) => s_Invokes.RemoveAll(e => e.mb == (object)mb);

        static void RunInvokes()
        {
            var due = s_Invokes.Where(e => e.due <= Time.s_Time + 1e-6).OrderBy(e => e.due).ThenBy(e => e.seq).ToList();
            foreach (var e in due)
            {
                if (!s_Invokes.Contains(e)) continue;
                if (e.mb.m_Destroyed) { s_Invokes.Remove(e); continue; }
                if (e.repeat > 0) e.due += e.repeat; else s_Invokes.Remove(e);
                Call(e.mb, e.name, null);
            }
        }

        // ---------- coroutines ----------
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!mb.m_GameObject.activeInHierarchy && !s_Building)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = mb, m_MethodName = methodName };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var co in s_Coroutines.ToArray())
                if (co.m_Owner == (object)mb) { co.m_Done = true; s_Coroutines.Remove(co); }
        }

        static void Step(Coroutine co)
        {
            co.m_Wait = Coroutine.WaitKind.None;
            while (!co.m_Done)
            {
                var top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); Finish(co); return; }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                var y = top.Current;
                switch (y)
                {
                    case IEnumerator nested: co.m_Stack.Push(nested); continue;
                    case WaitForSeconds ws: co.m_Wait = Coroutine.WaitKind.Time; co.m_Until = Time.s_Time + ws.m_Seconds; return;
                    // Resumes right after LateUpdate in this loop because nothing is rendered
                    // here; Unity resumes only after cameras and GUI have rendered.
                    case WaitForEndOfFrame _: co.m_Wait = Coroutine.WaitKind.EndOfFrame; return;
                    case AsyncOperation op: co.m_Wait = Coroutine.WaitKind.Condition; co.m_Condition = () => op.isDone; return;
                    case Coroutine other: co.m_Wait = Coroutine.WaitKind.Condition; co.m_Condition = () => other.m_Done; return;
                    // Any other yielded value, including null and WaitForFixedUpdate, resumes on
                    // the next frame; Unity resumes WaitForFixedUpdate only after the next physics
                    // step.
                    default: co.m_Wait = Coroutine.WaitKind.Frame; co.m_Frame = Time.frameCount; return;
                }
            }
        }
        static void Finish(Coroutine co) { co.m_Done = true; s_Coroutines.Remove(co); }

        static bool Ready(Coroutine co)
        {
            switch (co.m_Wait)
            {
                case Coroutine.WaitKind.Frame: return Time.frameCount > co.m_Frame;
                case Coroutine.WaitKind.Time: return Time.s_Time + 1e-6 >= co.m_Until;
                case Coroutine.WaitKind.Condition:
                    try { return co.m_Condition(); } catch (Exception e) { Report(e); return true; }
                default: return false;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (endOfFrame ? co.m_Wait == Coroutine.WaitKind.EndOfFrame : Ready(co)) Step(co);
            }
        }

        // ---------- frame ----------
        internal static void Frame(float dt)
        {
            Time.s_UnscaledDelta = dt;
            // No cap on the delta is applied, unlike Unity, which limits deltaTime to
            // Time.maximumDeltaTime.
            Time.s_Delta = dt * Time.s_TimeScale;
            Time.s_Time += Time.s_Delta;
            Time.s_UnscaledTime += dt;
            Time.s_FrameCount++;

            RunSceneLoads();
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (var mb in s_Behaviours.ToArray())
                    if (!mb.m_Started && mb.m_EnableCalled && !mb.m_Destroyed)
                    {
                        mb.m_Started = true; any = true;
                        if (CallResult(mb, "Start", null) is IEnumerator e && mb.m_GameObject.activeInHierarchy) StartCoroutine(mb, e, "Start");
                    }
                if (!any) break;
            }
            // Only Start, Update and LateUpdate are sent by this loop; none of Unity's
            // FixedUpdate, OnGUI or rendering callbacks are called.
            foreach (var mb in s_Behaviours.ToArray())
                if (mb.m_Started && mb.m_EnableCalled && !mb.m_Destroyed) Call(mb, "Update", null);
            RunInvokes();
            RunCoroutines(false);
            foreach (var mb in s_Behaviours.ToArray())
                if (mb.m_Started && mb.m_EnableCalled && !mb.m_Destroyed) Call(mb, "LateUpdate", null);
            RunCoroutines(true);
            RunDestroys();
            Input.EndFrame();
            if (s_QuitPending) { s_QuitPending = false; Player.Quit(); }
        }

        static void RunDestroys()
        {
            for (int pass = 0; pass < 10 && s_DestroyQueue.Count > 0; pass++)
            {
                var q = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (var o in q) DestroyNow(o);
            }
        }

        // ---------- scenes ----------
        internal static void RunSceneLoads()
        {
            foreach (var p in s_PendingLoads.ToArray())
            {
                if (!p.op.allowSceneActivation) { p.op.m_Progress = 0.9f; continue; }
                s_PendingLoads.Remove(p);
                LoadNow(p.name);
                p.op.m_Progress = 1f;
                p.op.m_IsDone = true;
            }
        }

        internal static void LoadNow(string name)
        {
            bool prevBuilding = s_Building;
            string prevScene = s_BuildingScene;
            s_Building = true;
            s_BuildingScene = name;
            if (!s_LoadedScenes.Contains(name)) s_LoadedScenes.Add(name);
            try { Player.SceneBuilders[name](); }
            catch (Exception e) { Report(e); }
            finally { s_Building = prevBuilding; s_BuildingScene = prevScene; }
            if (!s_Building) SyncAll();
        }

        internal static void Unload(string name)
        {
            foreach (var r in s_Roots.ToArray()) if (r.m_Scene == name) DestroyNow(r);
            s_LoadedScenes.Remove(name);
        }

        internal static void Reset()
        {
            foreach (var go in s_All.ToArray())
            {
                foreach (var c in go.m_Components) c.m_Destroyed = true;
                go.m_Destroyed = true;
            }
            s_All.Clear(); s_Roots.Clear(); s_Behaviours.Clear();
            s_DestroyQueue.Clear(); s_Invokes.Clear(); s_Coroutines.Clear(); s_PendingLoads.Clear();
            s_LoadedScenes.Clear();
            s_ActiveScene = ""; s_BuildingScene = null; s_Building = false; s_QuitPending = false;
            Time.Reset();
            Input.Reset();
            Resources.s_Cache.Clear();
        }

        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out var known)) return known;
            return s_Types[name] = SearchType(name);
        }
        static Type SearchType(string name)
        {
            Type best = null;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                foreach (var t in types)
                    if (t.Name == name || t.FullName == name)
                    {
                        if (typeof(ScriptableObject).IsAssignableFrom(t)) return t;
                        best ??= t;
                    }
            }
            return best;
        }
    }
}
