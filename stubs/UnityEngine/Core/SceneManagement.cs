// Stand-in for the Unity engine: UnityEngine.SceneManagement. Scenes are not files here: loading one destroys the old
// scene's objects (except DontDestroyOnLoad ones) and asks Host.SceneBuilder to build the new scene's root.
using System.IO;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene
    {
        readonly string m_Name;
        internal Scene(string name) { m_Name = name; }
        public string name { get { return m_Name ?? ""; } }
        public override int GetHashCode() { return name.GetHashCode(); }
        public override bool Equals(object other) { return other is Scene s && s.name == name; }
    }

    public static class SceneManager
    {
        internal static Scene s_Active = new Scene("");

        public static Scene GetActiveScene() { return s_Active; }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        /// <summary>Completes on a following frame (once allowSceneActivation is true; until then progress stays 0.9).</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            string name = Path.GetFileNameWithoutExtension(sceneName ?? "");
            var op = new AsyncOperation();
            op.m_Step = o =>
            {
                if (!o.allowSceneActivation) return;
                Host.LoadScene(name, mode);
                o.Finish();
            };
            Host.AddOperation(op);
            return op;
        }
    }
}
