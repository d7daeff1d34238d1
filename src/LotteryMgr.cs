/*
 * Runs the lottery scene: it shows the draw cost, and on a draw either shows an OK-only message
 * when LotteryModel refuses, or draws and opens DoingLotteryUI with the result.
 */
using UnityEngine;

public class LotteryMgr : MonoSingleton<LotteryMgr>
{
    [SerializeField]
    Transform m_lottertDetail;

    void Awake()
    {
    }
    
    // Use this for initialization
    void Start () {
        Refresh();
    }
    
    public void Refresh()
    {
        // Label 28 is used as a format string, with the consume cost as its {0}.
        string des = string.Format(LanguageModel.GetLabel(28),LotteryModel.lotteryConsume);
        m_lottertDetail.ExChild("consume_des_lb").ExSetLabel(des);
    }
    
    public void Return()
    {
        GlobalMonoSingleton<SceneManager>.Instance.LoadLastScene();
    }
    
    public void DoLotteryBtn()
    {
        GlobalMonoSingleton<MusicManager>.Instance.PlaySE("click");

        if(LotteryModel.CanDoLottery() == false)
        {
            MessageBoxUI ui = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;
            ui.Refresh(string.Empty,LanguageModel.GetLabel(46),MessageBoxType.MB_Ok);
            return ;
        }
        
        // DoLottery takes these by ref; their values after the call, not these defaults, are what
        // the window shows.
        int id = 0;
        LotteryType type = LotteryType.LT_DaJi;

        LotteryModel.DoLottery(ref id,ref type);
        DoingLotteryUI doingLotteryUI = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.DoingLotteryUI) as DoingLotteryUI;
        doingLotteryUI.Refresh(id,(int)type);
    }
    
    public void LotteryDetailBtn()
    {
        GlobalMonoSingleton<MusicManager>.Instance.PlaySE("click");
        GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.PrizeDetailUI);
    }
}
