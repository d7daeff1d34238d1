/*
 * Switches Unity scenes, remembers one previous scene for back navigation, and runs an optional
 * callback after loading. When a UIRoot exists, Load starts an async load with activation held
 * back and adds a fade-out. OnFadeOutOver then lets the scene activate and starts SceneLoadOver,
 * which waits and fires the callback once. Without a UIRoot the scene loads directly.
 * m_sceneLoading rejects new requests while a fade is in progress.
 */
using UnityEngine;
using System.Collections;


public class SceneManager : GlobalMonoSingleton<SceneManager>
{
    private string m_currentScene;
    /// <summary>
    /// Before any LoadScene call, going back leads to the Loading scene.
    /// </summary>
    private string m_lastScene = SceneType.Loading.ToString();

    private AsyncOperation m_asyncLoadScene;

    private FadeInOutMono m_fadeOut;
    private bool m_sceneLoading = false;

    private System.Action m_loadSceneComplete;


    public void LoadScene(SceneType type, System.Action loadCompleteOver = null)
    {
        if (m_sceneLoading)
            return;
        m_loadSceneComplete = loadCompleteOver;

        string scene = type.ToString();
        // The current name is read from the active scene here. LoadLastScene uses the stored name
        // instead.
        m_currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        if (m_currentScene == scene)
            return;
        m_lastScene = m_currentScene;
        m_currentScene = scene;
        Load(m_currentScene);

    }

    public void LoadLastScene(System.Action loadCompleteOver = null)
    {
        if (m_sceneLoading)
            return;
        
        m_loadSceneComplete = loadCompleteOver;

        // Swaps current and last, so two back calls in a row return to the starting scene. For
        // example, A→B then back gives B→A, and back again gives A→B.
        string _temp = m_currentScene;
        m_currentScene = m_lastScene;
        m_lastScene = _temp;
        Load(m_currentScene);
    }


    private void Load(string name)
    {
        MusicManager.Instance.PlaySE("scene_change");
        UIRoot _ui = (UIRoot)FindObjectOfType(typeof(UIRoot));
        if (_ui != null)
        {
            m_fadeOut = _ui.gameObject.AddComponent<FadeInOutMono>();
            m_fadeOut.fadeType = FadeType.Out;
            m_fadeOut.OnComplete = this.OnFadeOutOver;
            m_asyncLoadScene = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name, UnityEngine.SceneManagement.LoadSceneMode.Single);
            // Holds activation until the fade-out finishes, so the old scene stays visible under
            // the fade.
            m_asyncLoadScene.allowSceneActivation = false;
            m_sceneLoading = true;
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(name);
            m_asyncLoadScene = null;
            // m_asyncLoadScene is null here, so SceneLoadOver's yield waits one frame before
            // firing the callback.
            StartCoroutine(SceneLoadOver());
        }
    }

    private void OnFadeOutOver()
    {
        m_fadeOut = null;
        m_sceneLoading = false;
        {
            m_asyncLoadScene.allowSceneActivation = true;
            StartCoroutine(SceneLoadOver());
        }
    }

    /// <summary>
    /// Waiting on the AsyncOperation resumes once loading and activation are done. The callback is
    /// cleared after use so it fires only once.
    /// </summary>
    IEnumerator SceneLoadOver()
    {
        yield return m_asyncLoadScene;
        if (m_loadSceneComplete != null)
        {
            m_loadSceneComplete();
            m_loadSceneComplete = null;
        }
    }

}
