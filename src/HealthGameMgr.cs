/*
 * Keeps this scene up for 2.5 seconds, then loads the Loading scene.
 */
using UnityEngine;

public class HealthGameMgr : MonoSingleton<HealthGameMgr>
{
    // Use this for initialization
    void Start () {
        Invoke("NextScene",2.5f);
    }

    void NextScene()
    {
        GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Loading);
    }
}
