// Stand-in for UnityEngine.SceneManagement: LoadScene empties the scene at the end of the frame and
// raises sceneLoaded, whose handler builds the new scene (the scene assets are not written here).
using System;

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
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) => Engine.scene_to_load = sceneName;

        internal static void loaded(string scene_name) => sceneLoaded?.Invoke(new Scene { name = scene_name }, LoadSceneMode.Single);
    }
}
