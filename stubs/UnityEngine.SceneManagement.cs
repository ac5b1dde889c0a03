// Stand-in for Unity's scene loading (UnityEngine.SceneManagement). Scenes are not written: a load
// drops the current scene's objects and sceneLoaded tells the host, which builds the new scene's.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        static Scene _active;
        static string _pending;
        static AsyncOperation _async;

        public static Scene GetActiveScene()
        {
            return _active;
        }

        /// <summary>The load happens at the start of the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            _pending = sceneName;
            _async = null;
        }

        /// <summary>One frame loads the scene to 0.9, the next switches to it.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            _async = new AsyncOperation();
            return _async;
        }

        internal static void Update()
        {
            if (_pending == null)
                return;
            if (_async != null && _async.progress < 0.9f)
            {
                _async.progress = 0.9f;
                return;
            }
            _active = new Scene { name = _pending };
            Reset();
            GameObject.UnloadAll();
            if (sceneLoaded != null)
                sceneLoaded(_active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            _pending = null;
            _async = null;
        }
    }
}
