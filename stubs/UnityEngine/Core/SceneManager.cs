// Stand-in for UnityEngine.SceneManagement: a registry, filled by the host, from scene name to the
// code that builds the scene's objects; Single loads destroy all but DontDestroyOnLoad objects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal readonly Engine.SceneData m_Data;
        internal Scene(Engine.SceneData data) { m_Data = data; }

        public string name { get { return m_Data == null ? null : m_Data.name; } }
        public int handle { get { return m_Data == null ? 0 : m_Data.handle; } }

        public GameObject[] GetRootGameObjects()
        {
            var data = m_Data;
            return Engine.LiveGameObjects().Where(g => g.m_Scene == data && g.transform.parent == null).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) { return a.m_Data == b.m_Data; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Data != b.m_Data; }
        public override bool Equals(object o) { return o is Scene s && s == this; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, Action>> s_Builders = new List<KeyValuePair<string, Action>>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Registers a scene: its build index is its place in the registry.</summary>
        public static void Register(string sceneName, Action build)
        {
            s_Builders.RemoveAll(p => p.Key == sceneName);
            s_Builders.Add(new KeyValuePair<string, Action>(sceneName, build));
        }

        internal static int BuildIndex(string sceneName) { return s_Builders.FindIndex(p => p.Key == sceneName); }

        internal static Action Builder(string sceneName)
        {
            int i = BuildIndex(sceneName);
            // Both LoadScene and LoadSceneAsync call this first, so an unregistered name throws
            // ArgumentException here, unlike Unity, which logs this error and loads nothing.
            if (i < 0) throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            return s_Builders[i].Value;
        }

        internal static void ClearEvents()
        {
            sceneLoaded = null;
        }

        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode) { sceneLoaded?.Invoke(scene, mode); }

        public static Scene GetActiveScene() { return new Scene(Engine.ActiveScene); }
        public static Scene GetSceneAt(int index) { return new Scene(Engine.LoadedScenes()[index]); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(s_Builders[sceneBuildIndex].Key, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Builder(sceneName);
            Engine.QueueSceneLoad(sceneName, mode, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            Builder(sceneName);
            var op = new AsyncOperation();
            Engine.QueueSceneLoad(sceneName, mode, op);
            return op;
        }

    }
}
