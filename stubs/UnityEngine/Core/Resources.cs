// Stand-in for UnityEngine.Resources: a registry, filled by the host, from resource path to the
// asset (a prefab or data) that Unity would load from a Resources folder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Func<Object>> s_Builders = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        /// <summary>Registers what the path holds; it is built, as an asset, when first loaded.</summary>
        public static void Register(string path, Func<Object> build)
        {
            s_Builders[path] = build;
            s_Loaded.Remove(path);
        }

        internal static void ClearLoaded() { s_Loaded.Clear(); }

        public static Object Load(string path)
        {
            Object asset;
            if (s_Loaded.TryGetValue(path, out asset) && asset != null) return asset;
            Func<Object> build;
            if (!s_Builders.TryGetValue(path, out build)) return null;
            asset = Engine.CreateAsset(build);
            s_Loaded[path] = asset;
            return asset;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        public static Object Load(string path, Type systemTypeInstance) { var a = Load(path); return systemTypeInstance.IsInstanceOfType(a) ? a : null; }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest();
            // Ready at the end of the frame, as an asynchronous load would be a little later.
            Engine.QueueAsync(request, () => request.asset = Load(path, type));
            return request;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Finish();
            return op;
        }
    }
}
