// Stand-in for UnityEngine.SceneManagement (Unity can't be had here); only the members src/ calls.
// A scene is loaded by running UnityEngine.StandIn.Player.SceneBuilders[name] (always additive).
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        readonly string m_Name;
        internal Scene(string name) { m_Name = name; }
        public string name => m_Name ?? "";
        public bool IsValid() => m_Name != null && Engine.s_LoadedScenes.Contains(m_Name);
        public static bool operator ==(Scene a, Scene b) => a.m_Name == b.m_Name;
        public static bool operator !=(Scene a, Scene b) => a.m_Name != b.m_Name;
        public bool Equals(Scene o) => m_Name == o.m_Name;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => m_Name?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(Engine.s_ActiveScene);
        public static Scene GetSceneByName(string name) => Engine.s_LoadedScenes.Contains(name) ? new Scene(name) : default;

        /// <summary>
        /// The mode is not read, so Single leaves open scenes loaded in this stub, unlike Unity,
        /// which closes them.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (sceneName == null || !Player.SceneBuilders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            var op = new AsyncOperation();
            Engine.s_PendingLoads.Add((sceneName, op));
            return op;
        }

        public static bool UnloadScene(string sceneName)
        {
            if (!Engine.s_LoadedScenes.Contains(sceneName)) return false;
            Engine.Unload(sceneName);
            return true;
        }
    }
}
