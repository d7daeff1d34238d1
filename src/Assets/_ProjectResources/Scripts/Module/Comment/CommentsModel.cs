/*
 * Handles the review-request reward. CheckComments mirrors AdsModel.CheckAds: it uses FriendId -3
 * mails, commentsLastTime and the Comments config. GoComments opens a mask and calls
 * xUtils.OpenComment. After two seconds it closes the mask and reports CommentsRlt.Succ to the
 * stored callback.
 */
using UnityEngine;
using System.Collections;
using System;

public class CommentsModel
{
    static Action<CommentsRlt> m_rltCallback = null;
    public static void CheckComments()
    {
        long now = TimeUtil.GetCurrentTimeStamp();
        for (int i = 0, count = Singleton<PlayerData>.Instance.MailList.Count; i < count; ++i)
        {
            Mail mail = Singleton<PlayerData>.Instance.MailList[i];
            // An uncollected comments mail (FriendId -3, MailType.Comments in MailModel) stops
            // another one being sent.
            if (mail.FriendId == -3)
            {
                return;
            }
        }

        long diffTime = now - Singleton<PlayerData>.Instance.commentsLastTime;
        int diffMin = TimeUtil.MsToMin(diffTime);
        cfg_Comments comments = GameConfig.Comments(1, 1);
        if (diffMin >= comments.commentsShowMin)
        {
            MailHelper.FireMail(comments.commentsMoney, 0, -3);
            Singleton<PlayerData>.Instance.commentsLastTime = now;
            Singleton<PlayerData>.Instance.Save();
        }
    }

    public static void GoComments(Action<CommentsRlt> callback)
    {
        GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.MaskUI);
        xUtils.OpenComment();

        m_rltCallback = callback;

        // The result is always CommentsRlt.Succ, delivered through the coroutine after its fixed
        // two-second wait.
        GlobalMonoSingleton<GlobalCoroutine>.Instance.PlayCoroutine(CallBack(CommentsRlt.Succ));
        
    }

    static IEnumerator CallBack(CommentsRlt rlt)
    {
        yield return new WaitForSeconds(2f);
        if (m_rltCallback != null)
        {
            GlobalMonoSingleton<WindowManager>.Instance.CloseWindow(WindowDef.MaskUI);
            m_rltCallback(rlt);
        }
    }
}
