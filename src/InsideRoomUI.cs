/*
 * Indoor room popup with four buttons. Each one loads a scene through SceneManager (record, photo,
 * sound or diary) and passes no load callback.
 */
using UnityEngine;

public class InsideRoomUI : PopUIBase {

    public void RecordBtn()
    {
        GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Record);
    }

    public void PhotoBtn()
    {
        GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Photo);
    }

    public void SoundBtn()
    {
        GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Sound);
    }

    public void DiaryBtn()
    {
        GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Dairy);
    }
}
