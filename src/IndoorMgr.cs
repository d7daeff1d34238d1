/*
 * Runs the indoor scene: Refresh shows the frog model that matches IndoorModel's role status, and
 * it shows a notice when LuggageDeskModel reports no food. Buttons open the luggage/desk window,
 * the room or rename windows, or switch scenes. Each luggage/desk window rechecks the food notice
 * when it closes. The food notice button opens a message box whose OK runs LuggageBtn, so
 * confirming leads into that same window flow.
 */
using UnityEngine;

public class IndoorMgr :  MonoSingleton<IndoorMgr>
{
    /// <summary>
    /// Prefix only; the status offset is appended, giving paths such as "Prefab/Role/Frog0".
    /// </summary>
    const string RolePath = "Prefab/Role/Frog";

    [SerializeField]
    Transform m_roleRoot;
    [SerializeField]
    Transform m_putFoodNotice;
    [SerializeField]
    TabGroup m_roleStatus;

    void Awake()
    {
    }

    // Use this for initialization
    void Start () {
        Refresh();
    }

    public void Refresh()
    {
        RefreshRole();
        RefreshPutFoodNotice();
    }

    public void RefreshRole()
    {
        PlayerStatus status = IndoorModel.GetRoleStatus();
        // None and Travel show tab 0 and load no model; every other status shows tab 1 and loads a
        // frog prefab.
        if(status == PlayerStatus.None || status == PlayerStatus.Travel)
        {
            m_roleStatus.SetTab(0);
            return ;
        }

        m_roleStatus.SetTab(1);
        // The offset from Eat picks both the child tab under m_roleRoot and the prefab suffix; Eat
        // itself maps to 0, giving "Prefab/Role/Frog0".
        int index = (int)status - (int)PlayerStatus.Eat;
        Transform parent = m_roleRoot.ExSetTab(index);
        GameObject item = Resources.Load<GameObject>(RolePath + index);
        GameObject obj = Instantiate<GameObject>(item);
        // The instance is placed under the chosen tab with zero local position and unit scale, so
        // it sits at that tab's origin.
        obj.transform.parent = parent;
        // Reuses the prefab's name so the instance does not carry Unity's "(Clone)" suffix.
        obj.transform.name = item.name;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
    }

    public void RefreshPutFoodNotice()
    {
        this.SetFoodNotice(LuggageDeskModel.IsFoodEmpty());
    }

    void SetFoodNotice(bool active)
    {
        m_putFoodNotice.gameObject.SetActive(active);
    }

    public void LuggageBtn()
    {
        GlobalMonoSingleton<MusicManager>.Instance.PlaySE("click");
        LuggageDeskUI luggageDeskUI = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow<LuggageDeskUI>(WindowDef.LuggageDeskUI);

        // Away from home, the window opens on the Desk tab with TabLock(true); at home it opens on
        // the Luggage tab.
        if(IndoorModel.IsInHome() == false){
            luggageDeskUI.SetTab(LuggageDeskTabType.Desk,false);
            luggageDeskUI.TabLock(true); 
        }
        else{
            luggageDeskUI.SetTab(LuggageDeskTabType.Luggage,false);
        }

        // The food notice is rechecked once the window closes.
        luggageDeskUI.OnCloseEvent = ()=>{
            RefreshPutFoodNotice();
        };
    }

    public void DeskBtn()
    {
        GlobalMonoSingleton<MusicManager>.Instance.PlaySE("click");
        LuggageDeskUI luggageDeskUI = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow<LuggageDeskUI>(WindowDef.LuggageDeskUI);

        luggageDeskUI.SetTab(LuggageDeskTabType.Desk,false);
        luggageDeskUI.TabLock(true); 
        luggageDeskUI.OnCloseEvent = ()=>{
            RefreshPutFoodNotice();
        };
    }

    public void PackBtn()
    {
        this.LuggageBtn();
    }
    
    public void OutdoorBtn()
    {
        GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Outdoor);
    }
    
    public void ShopBtn()
    {
        GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Shop);
    }
    
    public void InsideRoomBtn()
    {
        GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.InsideRoomUI);
    }
    
    public void RoleBtn()
    {
        GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.RenameUI);
        GlobalMonoSingleton<MusicManager>.Instance.PlaySE("role_se");
    }

    public void PutFoodNoticeBtn()
    {
        GlobalMonoSingleton<MusicManager>.Instance.PlaySE("click");
        MessageBoxUI ui = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;

        string label = string.Empty;
        // Label 89 takes the player name twice as format arguments; label 88 takes none.
        if(IndoorModel.IsRunawayHome() == false){
            label = LanguageModel.GetLabel(88);
        }
        else{
            label = LanguageModel.GetLabel(89,PlayerModel.GetName(),PlayerModel.GetName());
        }
        ui.Refresh(string.Empty, label, MessageBoxType.MB_OkCancle);
        // OK runs LuggageBtn, so its home/away tab choice applies here too.
        ui.OnOkEvent = LuggageBtn;
    }
}
