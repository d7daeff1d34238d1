using System;
using System.Collections.Generic;

[Serializable]
public class Friend : Role
{
	// 好友最终表现行为
	public FriendMode	Mode;
	public string		Name;
	public int			FriendId;
	public long			ComeBackTime;

	public Money money = new Money();
	public Ticket ticket = new Ticket();
	public List<Goods> AmuletList = new List<Goods> ();

	public static int GetFriendNameById(int frdId)
	{
		cfg_Friend friendCfg = GameConfig.Friend(1, frdId);
		return friendCfg.NameLbId;
	}

	public void EatSpecialty(Specialty sp) 
	{
		if (!Valid()) 
		{
			return;
		}
		switch (FriendId) 
		{
		case 1:
			Mode = sp.Friend1EatMode;
			break;
		case 2:
			Mode = sp.Friend2EatMode;
		    break;
		case 3:
			Mode = sp.Friend3EatMode;
			break;
		default:
			break;
		}
		if (Mode == FriendMode.Md_None) 
		{
			return;
		}

		cfg_ModeState modeState = GameConfig.ModeState(FriendId, (int)Mode);
		int money = RandomUtil.RandomInt(modeState.MoneyMin, modeState.MoneyMax);
		int ticket = RandomUtil.RandomInt(modeState.TicketMin, modeState.TicketMax);

		if (money > 0) 
		{
			this.money.Count += money;
		}
		if (ticket > 0) 
		{
			this.ticket.Count += ticket;
		}

		cfg_Common cfg = GameConfig.Common();
		if (RandomUtil.RandomInt(0, 100) < modeState.ModeLuckProp) 
		{
			Goods good = GoodsFactory.CreateGoods(cfg.LuckGrassGid, 1);
			AmuletList.Add(good);
		}

	}

	public bool Valid() 
	{
		return FriendId != 0;
	}

	public void SetInValid()
	{
		Mode = FriendMode.Md_None;
		Name = string.Empty;
		FriendId = 0;
		money.Count = 0;
		ticket.Count = 0;
		ComeBackTime = 0;
		AmuletList.ForEach (gd => {gd.SetInValid();});
		AmuletList.Clear ();
	}

	public bool bFeed()
	{
		return FriendMode.Md_None != Mode;
	}
}
