// Stand-in for the Unity engine, not Unity's code: scene loading as the scripts in src/ call it.
// Scenes are not written: whoever handles sceneLoaded builds the new scene's objects.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        private static Scene activeScene;
        private static string requestedScene;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => activeScene;

        /// <summary>
        /// Takes effect at the end of the frame; the last request of a frame wins.
        /// </summary>
        public static void LoadScene(string sceneName) => requestedScene = sceneName;

        internal static void LoadRequested()
        {
            if (requestedScene == null)
            {
                return;
            }

            foreach (var go in Host.objects.Where(o => !o.kept).ToList())
            {
                Object.Destroy(go);
            }
            activeScene = new Scene { name = requestedScene };
            requestedScene = null;
            sceneLoaded?.Invoke(activeScene, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            activeScene = default;
            requestedScene = null;
            sceneLoaded = null;
        }
    }
}
