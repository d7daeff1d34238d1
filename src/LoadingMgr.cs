/*
 * Runs the loading scene: Start first runs a one-time data setup, which loads the language,
 * initializes the word filter, cleans player data, catches up the time line, handles pending
 * purchases and saves. It then sets a progress target and refreshes the localized labels. Update
 * moves the shown progress one percent per frame toward the target. On reaching 100 it calls
 * LoadOver, which enters the guide or loads the outdoor scene, then starts the background music.
 * ProgressStep sets the target to the full 100 at once, so the bar fills over about 100 frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingMgr : MonoSingleton<LoadingMgr>
{
    [SerializeField]
    UIProgressBar   m_progressBar;
    [SerializeField]
    UILabel m_progressLb;
    [SerializeField]
    Transform m_gamePlayTips;
    /// <summary>
    /// Progress is kept as whole steps from 0 to 100, and the bar value is step divided by 100.
    /// </summary>
    const  int MAX_PROGRESS = 100;
    int m_curProgress;
    int m_progressTarget;
    // Use this for initialization
    void Start () {
        Init();
        // StartCoroutine runs ProgressStep up to its first yield straight away, so the target is
        // already 100 when Refresh runs.
        StartCoroutine(ProgressStep());
        Refresh();
    }

    public void Refresh()
    {
        m_gamePlayTips.ExSetLocalLabel(GamePlayTipsModel.RandomTips());

        // Every LocalizationLabel under this object is refreshed after Init has loaded the
        // language.
        List<LocalizationLabel> list = transform.ExAllComponent<LocalizationLabel>();
        for(int i = 0, max = list.Count;i < max; ++i)
        {
            list[i].Refresh();
        }
    }

    void Init()
    {
        LanguageModel.LoadLanguage(GlobalMonoSingleton<AppSetting>.Instance.language);
        ShieldWord.Init();
        Singleton<PlayerDataMsgHelper>.GetInstance().Init();


        // Walks backwards so a removal does not skip the next entry; entries whose id is 0 are
        // removed, and null entries are left in place.
        for(int i = Singleton<PlayerData>.Instance.repository.VoiceList.Count - 1; i >= 0; i--){
            if(Singleton<PlayerData>.Instance.repository.VoiceList[i] != null
               &&  Singleton<PlayerData>.Instance.repository.VoiceList[i].id == 0)
            {
                Singleton<PlayerData>.Instance.repository.VoiceList.Remove( Singleton<PlayerData>.Instance.repository.VoiceList[i] );
            }
        }

        for(int i = Singleton<PlayerData>.Instance.repository.DairyList.Count - 1; i >= 0; i--){
            if(Singleton<PlayerData>.Instance.repository.DairyList[i] != null
               &&  Singleton<PlayerData>.Instance.repository.DairyList[i].id == 0)
            {
                Singleton<PlayerData>.Instance.repository.DairyList.Remove( Singleton<PlayerData>.Instance.repository.DairyList[i] );
            }
        }
        
        // Shop entries with bCanBy false whose goods are found in none of repository, package,
        // table or fuPackage get one unit added back to the repository.
        for(int i = Singleton<PlayerData>.Instance.ShopData.ShopList.Count - 1; i >= 0; i--){
            ShopItem item = Singleton<PlayerData>.Instance.ShopData.ShopList[i];
            if(!item.bCanBy)
            {
                IGoods goods = Singleton<PlayerData>.Instance.repository.FindGoods( item.Gid );
                if(goods != null){
                    continue;
                }

                goods = Singleton<PlayerData>.Instance.package.FindGoods( item.Gid );
                if(goods != null){
                    continue;
                }

                goods = Singleton<PlayerData>.Instance.table.FindGoods( item.Gid );
                if(goods != null){
                    continue;
                }

                goods = Singleton<PlayerData>.Instance.fuPackage.FindGoods( item.Gid );
                if(goods != null){
                    continue;
                }

                Singleton<PlayerData>.Instance.repository.AddGoods<Goods>( GoodsFactory.CreateGoods(item.Gid,1) );
            }
        }

        //补偿 
        long currentTime = TimeUtil.GetCurrentTimeStamp();
        // The time line is caught up to the current timestamp before the save below.
        Singleton<TimeLine>.Instance.CheckNow(currentTime);
        CheckPayInfo();
        // Saves after the cleanup, the time line check and the pay check, so their changes are
        // stored together.
        Singleton<PlayerData>.Instance.Save();
		xUtils.CheckAdsComment ();

    }

    private void CheckPayInfo()
    {
        // A null UnFinishOrder means there are no pending orders to pass on.
        if(Singleton<PlayerData>.Instance.UnFinishOrder == null)
            return;

        for (int i = 0; i < Singleton<PlayerData>.Instance.UnFinishOrder.PayList.Count; i++)
        {
            // Each pending order is handed to doConsume with its token, in list order.
            xUtils.doConsume(Singleton<PlayerData>.Instance.UnFinishOrder.PayList[i].order, Singleton<PlayerData>.Instance.UnFinishOrder.PayList[i].token);
            Debug.LogFormat("检测到未完成的订单 order {0}",Singleton<PlayerData>.Instance.UnFinishOrder.PayList[i].order);
        }
    }
    
    // Update is called once per frame
    void Update () {
        // One step per frame; from 0 to a target of 100 takes 100 frames, and the label shows
        // (int)(value*100), for example "37%".
        if(m_curProgress != m_progressTarget){
            m_curProgress ++;
            m_progressBar.value = 1.0f * m_curProgress / MAX_PROGRESS;
            m_progressLb.text = ((int)(m_progressBar.value * 100)).ToString() + "%";

            // LoadOver runs only on the frame the count lands exactly on MAX_PROGRESS.
            if(m_curProgress == MAX_PROGRESS){
                LoadOver();
            }
        }
    }

    void LoadOver()
    {
        if(GlobalMonoSingleton<AppSetting>.Instance.NeedGuide)
        {
            GlobalMonoSingleton<GuideManager>.Instance.Enter();
        }
        else{
            GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Outdoor);
        }

        GlobalMonoSingleton<MusicManager>.Instance.PlayBG("bgm");
    }
    
    IEnumerator ProgressStep()
    {
        SetProgressBar(1f);
        yield break;
    }

    void SetProgressBar(float value)
    {
        // Turns a fraction into steps; for example, 1f gives 100 and 0.5f gives 50.
        m_progressTarget = (int)(MAX_PROGRESS * value);
    }
}
