/// <summary>
/// 分享: 成功后每天一次, 奖励以分享邮件发放
/// </summary>
public class ShareModel
{
    const int SHARE_SUCCESS = 200;
    /// <summary>
    /// Dividing the timestamp by this gives the day number kept in shareLastTime, e.g. 172800000 /
    /// 86400000 = 2.
    /// </summary>
    const long DAY_MS = 24L * 60 * 60 * 1000;

    public static void DoShare(string path)
    {
        cfg_Share cfg = GameConfig.Share(1, 1);
        xUtils.ShareBundle bundle = new xUtils.ShareBundle();
        bundle.imageUri = path;
        bundle.text = cfg.shareContent;
        bundle.webTitle = cfg.shareTitle;
        bundle.webUrl = cfg.shareUrl;
        // The reward is granted only in ShareCallback, once the platform reports back.
        bundle.shareCallback = ShareCallback;
        xUtils.doShare(bundle);
    }

    static void ShareCallback(Platform platform, int stCode, string errorMsg)
    {
        //shareLastTime: 上次得到分享奖励的日子
        int today = (int)(TimeUtil.GetCurrentTimeStamp() / DAY_MS);
        // A failed share, or a second success on the same day, gives nothing.
        if (stCode != SHARE_SUCCESS || Singleton<PlayerData>.Instance.shareLastTime == today)
        {
            return;
        }

        cfg_Share cfg = GameConfig.Share(1, 1);
        MailHelper.FireMail(cfg.shareMoney, cfg.shareTicket, -1, null);
        // The day is stored after the mail is fired and is saved at once, so a later success that
        // day returns early.
        Singleton<PlayerData>.Instance.shareLastTime = today;
        Singleton<PlayerData>.Instance.Save();
    }
}
