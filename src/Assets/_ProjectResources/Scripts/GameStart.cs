/*
 * Bootstraps the game. Awake initializes ads, spawns the CommonConfig prefab so it persists across
 * scenes, and calls IgnoreOnce on AppDetech. Start then loads the HealthGame scene, so the scene
 * change happens only after all of that setup is done.
 */
using UnityEngine;

public class GameStart : MonoBehaviour 
{   
    void Awake()
    {
        AdsModel.Init();
        LoadGlobal();
        MonoSingleton<AppDetech>.Instance.IgnoreOnce();
    }

    void Start()
    {
        GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.HealthGame);
    }

    void LoadGlobal()
    {
        GameObject commonGo = Resources.Load<GameObject>("Prefab/CommonConfig");
        GameObject commonIns = Instantiate(commonGo);
        commonIns.name = commonGo.name;
        // DontDestroyOnLoad keeps the config instance alive through the scene load that Start
        // triggers.
        DontDestroyOnLoad(commonIns);
        Debug.Log("_______________________________________________Create CommonConfig");
    }   
}
