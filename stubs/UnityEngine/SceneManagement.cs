// Stands in for Unity's engine (UnityEngine.SceneManagement), written from the project's callers. There are no scene
// files: a load ends every object not kept by DontDestroyOnLoad and makes the scene in Engine.ActivateScene.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only a name here; Unity's Scene also gives buildIndex, path and isLoaded.
    /// </summary>
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public struct Scene
    {
        internal string m_name;

        public string name { get { return m_name; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            Scene s = new Scene();
            s.m_name = Engine.s_activeScene;
            return s;
        }

        // done in the next frame, as Unity does
        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.LoadScene(sceneName, mode, false);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Engine.LoadScene(sceneName, mode, true);
        }
    }
}
