// Stand-in for the Unity player's own control (Unity can't be had here): scene building, frames, input, pause and quit, for the host and tests.
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    public static class Player
    {
        public static string PrefsPath = "playerprefs.json";
        public static bool DebugBuild;
        public static bool QuitRequested;
        public static float Step = 1f / 30f;
        public static Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();

        public static void Reset()
        {
            Engine.Reset();
            QuitRequested = false;
            Debug.unityLogger.logEnabled = true;
            PlayerPrefs.Load();
        }

        public static void BeginScene(string name)
        {
            Engine.s_Building = true;
            Engine.s_BuildingScene = name;
            Engine.s_ActiveScene = name;
            if (!Engine.s_LoadedScenes.Contains(name)) Engine.s_LoadedScenes.Add(name);
        }

        public static void EndScene()
        {
            Engine.s_Building = false;
            Engine.s_BuildingScene = null;
            Engine.SyncAll();
        }

        public static void Frame(float dt) => Engine.Frame(dt);

        public static void Run(float seconds, float step)
        {
            if (step <= 0) step = Step;
            double done = 0;
            while (done < seconds - 1e-6) { Engine.Frame(step); done += step; }
        }

        public static void MakePrefab(GameObject go)
        {
            var t = go.transform;
            if (!ReferenceEquals(t.m_Parent, null)) t.m_Parent.m_Children.Remove(t);
            else Engine.s_Roots.Remove(go);
            t.m_Parent = null;
            foreach (var g in Engine.Subtree(go)) g.m_IsAsset = true;
            foreach (var g in Engine.Subtree(go))
                foreach (var c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb) Engine.Sync(mb);
        }

        public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);

        public static void Quit()
        {
            Engine.s_QuitPending = false;
            Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        static void Broadcast(string message, object arg)
        {
            foreach (var mb in Engine.s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Awoken && mb.m_GameObject.activeInHierarchy) Engine.Call(mb, message, arg);
        }

        public static IEnumerable<GameObject> Roots() => Engine.s_Roots.ToArray();

        public static void SetMouse(Vector3 pos, bool down, bool held, bool up)
        {
            Input.s_MousePosition = pos;
            Input.s_MouseDown = down;
            Input.s_MouseHeld = held;
            Input.s_MouseUp = up;
        }

        public static void PressKey(KeyCode key) => Input.s_Keys.Add(key);
    }
}
