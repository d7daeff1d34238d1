/*
 * Drives the tutorial popup, with one tab in m_tabGroup per step. SetStep shows a step, replays
 * the pop animation and starts a half-second input lock. Most button handlers call
 * GuideManager.NextStep, and many also do the action the step asks for: sending messages to other
 * windows, loading scenes, renaming the player or buying goods. Handlers that load a scene advance
 * the guide only from the load callback, sometimes after waiting for the end of the frame. Some
 * steps advance later, from coroutines that poll OutdoorModel until a condition changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuideUI : PopUIBase
{

    [SerializeField]
    TabGroup m_tabGroup;

    [SerializeField]
    UIInput m_nameInput;

    /// <summary>
    /// Input gate. NextStepWait sets it to false for 0.5 s after each SetStep, so a tap arriving
    /// just as a step appears is ignored. Only the handlers that test it are gated.
    /// </summary>
    private bool bClick = true;


    public override void Open(System.Collections.Hashtable param = null)
    {
        base.Open(param);
        m_nameInput.value = PlayerModel.GetName();
        m_nameInput.defaultText = m_nameInput.value;
    }

    IEnumerator NextStepWait()
    {
        bClick = false;
        yield return new WaitForSeconds(0.5f);
        bClick = true;
    }

    public override void Close()
    {
        base.Close();
    }

    public void SetStep(int i)
    {
        // An index outside 0..count-1 closes the guide instead of showing a tab. With 3 tabs,
        // SetStep(3) or SetStep(-1) closes it.
        if (i < 0 || i >= m_tabGroup.count)
        {
            Close();
            return;
        }

        StartCoroutine(NextStepWait());
        m_tabGroup.SetTab(i);
        GlobalMonoSingleton<WindowManager>.Instance.PlayPopAnimation(transform);

    }

    /// <summary>
    /// OnLabelBtn1, OnLabelBtn2 and OnLabelBtn3 behave the same: while the gate is open, each just
    /// advances the guide.
    /// </summary>
    public void OnLabelBtn1()
    {
        if (!bClick)
        {
            return;
        }

        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void OnLabelBtn2()
    {
        if (!bClick)
        {
            return;
        }

        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void OnLabelBtn3()
    {
        if (!bClick)
        {
            return;
        }

        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }



    //name
    public void NameChangeValue()
    {
        // Removes every occurrence of the platform's newline sequence, so the entered name stays
        // on one line.
        m_nameInput.value = m_nameInput.value.Replace(System.Environment.NewLine, string.Empty);
    }

    public void NameOkBtn()
    {
        // The name is stored before the guide advances. LoadIndoorOver later reads it back to fill
        // the indoor dialogs.
        PlayerModel.Rename(m_nameInput.value);
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();

        Debug.Log("取名字:" + m_nameInput.value);
    }


    public void ReadyBtn()
    {
        // SendMessage calls "LuggageBtn" by name on IndoorMgr's object. Without
        // DontRequireReceiver, Unity logs an error if no component has that method.
        MonoSingleton<IndoorMgr>.Instance.gameObject.SendMessage("LuggageBtn");
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }


    public void OpenPackFoodBtn()
    {
        // Needs LuggageDeskUI to be open already. Its OnLuggageFood picks luggage slot 0 and opens
        // PackageUI filtered to food. DontRequireReceiver keeps a missing method silent.
        GameObject obj = GlobalMonoSingleton<WindowManager>.Instance.GetWindow(WindowDef.LuggageDeskUI);
        obj.SendMessage("OnLuggageFood", SendMessageOptions.DontRequireReceiver);
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void SelectFoodBtn()
    {
        GameObject obj = GlobalMonoSingleton<WindowManager>.Instance.GetWindow(WindowDef.PackageUI);
        // Asks the open PackageUI to select the item at index 0.
        obj.SendMessage("SelectItem", 0, SendMessageOptions.DontRequireReceiver);
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void OpenPackLuckBtn()
    {
        GameObject obj = GlobalMonoSingleton<WindowManager>.Instance.GetWindow(WindowDef.LuggageDeskUI);
        // Same as OpenPackFoodBtn, but OnLuggageLuck picks luggage slot 1 and opens PackageUI
        // filtered to amulets.
        obj.SendMessage("OnLuggageLuck", SendMessageOptions.DontRequireReceiver);
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void SelectLuckBtn()
    {
        GameObject obj = GlobalMonoSingleton<WindowManager>.Instance.GetWindow(WindowDef.PackageUI);
        obj.SendMessage("SelectItem", 0, SendMessageOptions.DontRequireReceiver);
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void PackSelectOverBtn()
    {
        // Closes the desk window first, then moves on to the next step.
        GlobalMonoSingleton<WindowManager>.Instance.CloseWindow(WindowDef.LuggageDeskUI);
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }



    public void Ready2Outdoor()
    {
        if (!bClick)
        {
            return;
        }

        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void FocusInsidRoom()
    {
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void Go2Outdoor()
    {
        MailHelper.FireMail(300, 0, 1, null);
        // The guide advances only once the Outdoor scene has loaded and Go2OutdoorOver runs.
        GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Outdoor, Go2OutdoorOver);
    }

    void Go2OutdoorOver()
    {
        // Runs on the GlobalCoroutine singleton rather than on this component, so the wait does
        // not depend on this popup staying active.
        GlobalMonoSingleton<GlobalCoroutine>.Instance.StartCoroutine(WaitForFrame2Outdoor());
    }

    IEnumerator WaitForFrame2Outdoor()
    {
        // Advancing the guide and panning the outdoor view are put off until the end of the frame
        // in which the load callback ran.
        yield return new WaitForEndOfFrame();
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
        MonoSingleton<OutdoorMgr>.Instance.RightToLeft();
    }

    public void HaveLuck()
    {
        MonoSingleton<OutdoorMgr>.Instance.HaveLuckFlowerView();
        OutdoorModel.HaveLuckFlower();
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void OnShowMoneyLabelBtn()
    {
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void OnGuideHaveFlowerBtn()
    {
        if (!bClick)
        {
            return;
        }

        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
        // Advances once now. The coroutine advances again later, once the flower count drops below
        // 10.
        GlobalMonoSingleton<GlobalCoroutine>.Instance.StartCoroutine(IsHaveFlowerNumberOverTen());
    }

    public void OnGuideHaveFlowerOverBtn()
    {
        if (!bClick)
        {
            return;
        }

        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
        GlobalMonoSingleton<GlobalCoroutine>.Instance.StartCoroutine(IsHaveFlowerOver());
    }

    IEnumerator IsHaveFlowerOver()
    {
        // Polls once per second while CanHaveFlower is true. If it is already false,
        // HaveFlowerOver runs on the first step, without waiting.
        while (OutdoorModel.CanHaveFlower())
        {
            yield return new WaitForSeconds(1f);
        }

        HaveFlowerOver();
    }

    void HaveFlowerOver()
    {
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void OnHaveFlowerOverBtn()
    {
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void ShowNoteMailLabel()
    {
        if (!bClick)
        {
            return;
        }

        MonoSingleton<OutdoorMgr>.Instance.FocusMail();
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void OnGuideToClickMail()
    {
        if (!bClick)
        {
            return;
        }

        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void OnMailBoxBtn()
    {
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
        // The guide advances before OutdoorMgr receives "MailBtn".
        MonoSingleton<OutdoorMgr>.Instance.SendMessage("MailBtn");
    }

    public void ShowFriendReturnNoteLabel()
    {
        if (!bClick)
        {
            return;
        }

        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void OnFriendReturnMailBtn()
    {
        GameObject obj = GlobalMonoSingleton<WindowManager>.Instance.GetWindow(WindowDef.MailUI);
        // MailUI.SelectItem(0) opens the first mail's message box through its ItemBtn. An empty
        // mail list makes it a no-op.
        obj.SendMessage("SelectItem", 0, SendMessageOptions.DontRequireReceiver);
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void CloseMailBtn()
    {
        GlobalMonoSingleton<WindowManager>.Instance.CloseWindow(WindowDef.MailUI);
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
        // After the mail window closes, the outdoor view is focused on the shop for the next step.
        MonoSingleton<OutdoorMgr>.Instance.FocusShop();
    }

    public void ShowShopNoteLabel()
    {
        if (!bClick)
        {
            return;
        }
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void OnShopBtn()
    {
        // Unlike the outdoor loads, the shop load callback advances the guide at once, without an
        // end-of-frame wait.
        GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Shop, LoadShopOver);
    }

    void LoadShopOver()
    {
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void OnChooseFoodLabel()
    {
        if (!bClick)
        {
            return;
        }

        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void ShopRightBtn()
    {
        MonoSingleton<ShopMgr>.Instance.NextPage();
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void OnFoodBtn()
    {
        ShopModel.BuyGoods(100019);
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void OnFoodReadyLabel()
    {
        if (!bClick)
        {
            return;
        }
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void OnShopCloseBtn()
    {
        // Returning from the shop follows the Go2Outdoor pattern, but the deferred step ends by
        // calling ToRight instead of RightToLeft.
        GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Outdoor, ShopClose);
    }

    void ShopClose()
    {
        GlobalMonoSingleton<GlobalCoroutine>.Instance.StartCoroutine(WaitForFrameOutdoor2());
    }

    IEnumerator WaitForFrameOutdoor2()
    {
        yield return new WaitForEndOfFrame();
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
        MonoSingleton<OutdoorMgr>.Instance.ToRight();
    }

    public void ShowLotttery()
    {
        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }

    public void GoIndoorNote()
    {
        if (!bClick)
        {
            return;
        }

        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
        MonoSingleton<OutdoorMgr>.Instance.FocusHome();
    }

    public void IndoorBtn()
    {
        GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Indoor, LoadIndoorOver);
    }

    void LoadIndoorOver()
    {

        // NextStep returns the root holding the step objects. The player's name is put into the
        // dialogs of steps 27, 28, 30 and 33, which come later in the guide.
        Transform root = GlobalMonoSingleton<GuideManager>.Instance.NextStep();

        root.ExChild("step27").ExChild("dialog_root").ExSetLocalLabelParam(PlayerModel.GetName());
        root.ExChild("step28").ExChild("dialog_root").ExSetLocalLabelParam(PlayerModel.GetName());
        root.ExChild("step30").ExChild("dialog_root").ExSetLocalLabelParam(PlayerModel.GetName());
        root.ExChild("step33").ExChild("dialog_root").ExSetLocalLabelParam(PlayerModel.GetName());
    }



    public void GuideOver()
    {
        // Ends the guide through GuideManager instead of moving to another step.
        GlobalMonoSingleton<GuideManager>.Instance.Over();
    }

    IEnumerator IsHaveFlowerNumberOverTen()
    {
        // Checked once per frame. If the count is already below 10, the guide advances at once,
        // without yielding.
        while (OutdoorModel.FlowerNumber() >= 10)
        {
            yield return new WaitForEndOfFrame();
        }

        GlobalMonoSingleton<GuideManager>.Instance.NextStep();
    }
}
