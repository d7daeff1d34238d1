/*
 * FlowerItem sits on each flower: a press or drag-over picks it once, reports the index held in
 * its name to OutdoorModel, and plays an animation that ends with the flower hidden. OutdoorMgr
 * runs the outdoor scene: Refresh rebuilds the flowers, starts the event chain, shows any visiting
 * friend and the mail tip, and sets day/night and the home marker. It also pans the DragMono view
 * to the flowers when picking is allowed. Events show one at a time: each tips or follow-up window
 * calls RefreshEvent on close, which fetches the next event until none remain. Guided pans wait in
 * DragMonoIsReach, then advance GuideManager.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class FlowerItem : MonoBehaviour
{
    /// <summary>
    /// Makes a press followed by a drag over the same flower count as a single pick.
    /// </summary>
    bool m_haveFlower = false;

    void OnPress(bool bPress)
    {
        HaveFlower();
    }

    public void OnDragOver()
    {
        HaveFlower();
    }

    public void HaveFlower()
    {
        if(m_haveFlower){
            return ;
        }
        m_haveFlower = true;
        // RefreshFlower sets the name to the flower's child index under the flower root.
        int index = int.Parse(this.transform.name);

        OutdoorModel.HaveFlower(index);
        HaveFlowerView();

    }

    public void HaveFlowerView()
    {
        GlobalMonoSingleton<MusicManager>.Instance.PlaySE("have_flower");
        transform.ExPlayUITween();
        // The collider is turned off so the flower takes no more input while it animates.
        this.transform.ExComponent<BoxCollider>().enabled = false;

        this.transform.localScale = new Vector3(0.8f,0.8f);

        // Both rises are measured from the y read at call time: starting at y=0, the flower rises
        // to 20 over 0.5s, then from 0.5s to 0.75s moves toward 60 while fading out.
        this.transform.DOLocalMoveY(this.transform.localPosition.y + 20.0f,0.5f);

        TweenAlpha alpha = NGUITools.AddMissingComponent<TweenAlpha> (gameObject);
        alpha.from = 1f;
        alpha.to = 0f;
        alpha.duration = 0.25f;
        alpha.delay = 0.5f;
        alpha.PlayForward();

        this.transform.DOLocalMoveY(this.transform.localPosition.y + 60.0f,0.25f).SetDelay(0.5f).OnComplete(()=>{
            // The TweenAlpha added above is removed before the flower is hidden; RefreshFlower
            // shows it again later if needed.
            GameObject.Destroy(alpha);
            transform.gameObject.SetActive(false);
        });
    }
}

public class OutdoorMgr : MonoSingleton<OutdoorMgr>
{
    const string FriendPath = "Prefab/Role/Friend";

    [SerializeField]
    DragMono    m_dragMono;

    [SerializeField]
    Transform m_flowerRoot;
    
    [SerializeField]
    Transform m_friendNode;
    
    [SerializeField]
    Transform m_moodRoot;
    [SerializeField]
    Transform m_mailRoot;

    [SerializeField]
    Transform m_inHomeRoot;

    [SerializeField]
    Transform m_shopNode;

    [SerializeField]
    Transform m_dayNight;

    public bool m_dragIsReach;

    public DragMono dragMono
    {
        get{ return m_dragMono; }
    }

    // Use this for initialization
    void Start () {
        Refresh();
    }
    
    public void Refresh()
    {
        RefreshFlower();
        RefreshEvent();
        RefreshFriend();
        RefreshMail();
        m_dayNight.ExSetTab(Singleton<PlayerData>.Instance.dayNightStatus);
        m_inHomeRoot.ExSetActive(IndoorModel.IsInHome());
        // The view pans to the flowers only when OutdoorModel allows picking.
        if(OutdoorModel.CanHaveFlower()){
            FocusFlower();
        }
    }

    public void RefreshFlower()
    {
        // All flowers are hidden first, so only the ones listed by GetFlowerInfo end up shown.
        for(int i = 0,max = m_flowerRoot.childCount; i < max; ++i){
            m_flowerRoot.GetChild(i).gameObject.SetActive(false);
        }

        List<GrassInfo> list = OutdoorModel.GetFlowerInfo();
        for(int i =0,max = list.Count;i < max; ++i)
        {
            GrassInfo  info = list[i];
            // info.Index is a child index under m_flowerRoot and must be below its childCount.
            Transform trans = m_flowerRoot.GetChild(info.Index);
            trans.gameObject.SetActive(true);
            trans.name = info.Index.ToString();
            // Tab 1 shows the lucky look and tab 0 the normal one.
            trans.ExComponent<TabGroup>().SetTab((info.bLuck == true)?1:0);
            // Turned back on because HaveFlowerView turns it off when a flower is picked.
            trans.ExComponent<BoxCollider>().enabled = true;
        }
    }

    public void HaveLuckFlowerView()
    {
        int index = OutdoorModel.GetLuckFlowerIndex();
        // -1 means there is no lucky flower to show.
        if(index == -1){
            return ;
        }
        
        // Calls HaveFlowerView directly, which plays the pick animation without calling
        // OutdoorModel.HaveFlower or setting m_haveFlower.
        m_flowerRoot.GetChild(index).SendMessage("HaveFlowerView");
    }
    
    public void RightToLeft()
    {
        // Dragging is turned off for the guided pan; the coroutine advances the guide once
        // DragMono reports it has arrived.
        m_dragMono.SetCanDrag(false);
        RightToLeftSteady();

        StartCoroutine(DragMonoIsReach());
    }

    public void  ToRight()
    {
        m_dragMono.SetCanDrag(false);
        m_dragMono.ToRightSteady();
        StartCoroutine(DragMonoIsReach());
    }
    
    public void RefreshEvent()
    {
        MsgWrapper msg = OutdoorModel.GetEvent();

        // A null event ends the chain that tips windows continue through RefreshEvent.
        if(msg == null)
        {
            return ;
        }

        StartCoroutine(DoEvent(msg));
    }

    IEnumerator DoEvent(MsgWrapper msg)
    {
        // The tips window is opened at the end of the frame rather than inside the calling code.
        yield return new WaitForEndOfFrame();
        TipsUI tips = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.TipsUI) as TipsUI;
        // This default continues the chain; cases with a follow-up window replace it so that
        // window's close continues the chain instead.
        tips.OnCloseEvent = this.RefreshEvent;
        switch(msg.evt)
        {
        case AsynEventType.eg_GetOut:
            // go out
            tips.SetTipsType(TipsType.GoOut);
            break;
        case AsynEventType.eg_ReturnHome:
            // come back
            tips.SetTipsType(TipsType.ComeBack);
            break;

        case AsynEventType.eg_FriendCome:
            // 小王子来找你玩
            tips.SetTipsType(TipsType.FriendCome);
            tips.RefreshFriendName(msg.FriendId);
            break;
            
        case AsynEventType.eg_FriendLeave:

            // 小王子回家了
            tips.SetTipsType(TipsType.FriendLeave);
            tips.RefreshFriendName(msg.FriendId);
            break;
        case AsynEventType.eg_GainTitle:
            // 解锁头衔
            tips.SetTipsType(TipsType.GainTitle);
            tips.RefreshTitle(msg.TitleIndex);
            break;
        case AsynEventType.eg_GainMoneyTicket:
            // 获得金钱 或者 邮票
            tips.SetTipsType(TipsType.GainMonetyTicket);
            tips.SetGainMoneyTicket(msg.MoneyCount,msg.TicketCount);
            break;
        case AsynEventType.eg_GainPostCard:
            tips.SetTipsType(TipsType.Phtot);
            tips.OnCloseEvent = ()=>{

                PhotoDetailUI ui = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.PhotoDetailUI) as PhotoDetailUI;
                ui.Refresh(msg.posList);
                ui.OnCloseEvent = this.RefreshEvent;

            };
            break;
        case AsynEventType.eg_GainSpAndTrea:
            tips.SetTipsType(TipsType.GainTreasureSp);
            tips.OnCloseEvent = ()=>{
                GainTreasureSpUI  ui = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.GainTreasureSpUI) as GainTreasureSpUI;
                ui.OnCloseEvent = RefreshEvent;
                // Only the first treasure is used, looked up again in the repository by gid; it is
                // null when the list is empty or the lookup fails.
                Treasure treasure = msg.TreaList.Count > 0 ? msg.TreaList[0] : null;
                if(treasure != null){
                    treasure = Singleton<PlayerData>.Instance.repository.FindGoods(treasure.mGid) as Treasure;
                }

                ui.Refresh(treasure,msg.SpeaList);
            };
            break;
        case AsynEventType.eg_GainVoice:
            tips.SetTipsType(TipsType.GainVoice);
            tips.OnCloseEvent = ()=>{
                SoundDetailUI  ui = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.SoundDetailUI) as SoundDetailUI;
                ui.OnCloseEvent = RefreshEvent;
                // The sound window opens in Rare or Normal mode based on the voice's IsRare.
                ui.Refresh(msg.voice.id,msg.voice.IsRare() ? SoundType.Rare : SoundType.Normal );
            };
            break;
        case AsynEventType.eg_GainDairy:
            tips.SetTipsType(TipsType.GainDairy);
            tips.OnCloseEvent = ()=>{
                DairyDetailUI  ui = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.DairyDetailUI) as DairyDetailUI;
                ui.OnCloseEvent = RefreshEvent;
                ui.RefreshLbID(msg.dairy.DesLb);
            };
            break;
        default:
            // Event types with no case close the tips window straight away.
            GlobalMonoSingleton<WindowManager>.Instance.CloseWindow(WindowDef.TipsUI);
            break;
        }
    }

    /// <summary>
    /// The mood bubble is hidden at zero scale on each refresh, then the friend node is shown with
    /// a freshly loaded model, or hidden when no friend is visiting.
    /// </summary>
    public void RefreshFriend()
    {
        // 凳重新显示 mood
        m_moodRoot.localScale = Vector2.zero;

        if(!OutdoorModel.VisitFriend())
        {
            m_friendNode.gameObject.SetActive(false);
            return ;
        }

        m_friendNode.gameObject.SetActive(true);
        FriendType type = OutdoorModel.GetFriendType();

        // The path is the prefix plus the friend type's number; for example, type 2 gives
        // "Prefab/Role/Friend2".
        GameObject item = Resources.Load<GameObject>(FriendPath+(int)type);
        GameObject obj = Instantiate<GameObject>(item);
        obj.transform.parent = m_friendNode;
        obj.transform.name = item.name;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
    }

    public void RefreshMail()
    {
        // The mail tip shows whenever MailModel reports mail.
        m_mailRoot.ExChild("tip_root").gameObject.SetActive(!MailModel.MailIsEmpty());
    }

    public void IndoorBtn()
    {
        GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Indoor);
    }

    public void ShopBtn()
    {
        GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Shop);
    }

    public void LotteryBtn()
    {
        GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Lottery);
    }

    public void MailBtn()
    {
        GlobalMonoSingleton<MusicManager>.Instance.PlaySE("click");
        MailUI ui = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.MailUI) as MailUI;
        ui.OnCloseEvent = this.MailClose;
    }

    public void MailClose()
    {
        RefreshMail();
    }

    public void FeedBtn()
    {
        GlobalMonoSingleton<MusicManager>.Instance.PlaySE("click");
        
        // When feeding is allowed, the package window opens for choosing food; otherwise the
        // friend's mood bubble pops up.
        if(OutdoorModel.CanFeed())
        {
            OpenPack();
        }
        else
        {
            // The mood picks the bubble's tab, and the friend's name fills that tab's label
            // parameter.
            Transform active = m_moodRoot.ExSetTab(OutdoorModel.GetFriendMood());
            active.ExSetLocalLabelParam(OutdoorModel.GetCurrentFriendName());

            // Skipped while a tween is running, so repeat taps do not stack; the bubble grows over
            // 0.25s, then shrinks from 3.0s to 3.25s.
            if(!DOTween.IsTweening(m_moodRoot)){
                m_moodRoot.localScale = Vector3.zero;
                m_moodRoot.DOScale(1.0f,0.25f).SetEase(Ease.OutBack);
                m_moodRoot.DOScale(0,0.25f).SetEase(Ease.InBack).SetDelay(3.0f);
            }
        }
    }

    void OpenPack()
    {
        PackageUI ui = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.PackageUI) as PackageUI;
        ui.SetStyle(PackageStyle.CanSelect);
        ui.SetTab(GoodsType.Gs_Specialty, false, true);
        // Subscribed here and removed in ClosePack, so each opened package window has one
        // SelectPack handler.
        ui.OnClickEvent += SelectPack;
    }

    void ClosePack()
    {
        PackageUI ui = GlobalMonoSingleton<WindowManager>.Instance.CloseWindow(WindowDef.PackageUI) as PackageUI;
        ui.OnClickEvent -= SelectPack;
    }

    void SelectPack(Transform trans)
    {
        // The package item's name holds the gid of the chosen goods.
        int gid = int.Parse(trans.name);
        OutdoorModel.DoFeed(gid);
        ClosePack();
        MessageBoxUI ui = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;
        string des = LanguageModel.GetLabel(85,ItemModel.GetItemNameByGid(gid),OutdoorModel.GetCurrentFriendName());
        ui.Refresh(string.Empty,des,MessageBoxType.None);
    }

    public void RightToLeftSteady()
    {
        m_dragMono.RightToLeftSteady();
    }

    public void FocusFlower()
    {
        m_dragMono.ToLeft();
    }

    public void FocusHome()
    {
        m_dragMono.ToCenter();
    }
    
    public void FocusMail()
    {
        // Moves to the negated x of the mail root; for example, a mail root at x=300 gives
        // MoveTo(-300, 0, 0).
        m_dragMono.MoveTo(new Vector3(-m_mailRoot.localPosition.x,0,0));
    }
    
    public void FocusShop()
    {
        m_dragMono.MoveTo(new Vector3(-m_shopNode.localPosition.x,0,0));
    }

    public void FocusLottery()
    {
        m_dragMono.ToRight();
    }

    IEnumerator DragMonoIsReach()
    {
        while(!m_dragMono.IsReach()){
            // Checked once per second, so the guide step can start up to about a second after the
            // view arrives.
            yield return new WaitForSeconds(1.0f);
        }
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

}
