using UnityEngine;
using System;
using System.Collections.Generic;

public class TimeLine : Singleton<TimeLine>
{
	public const int CS_InfiniteTime = -1;

	public static long CheckTimeStamp;
	public bool CheckNow(long CurrentTimeStamp)
	{
		CheckTimeStamp = CurrentTimeStamp;
		long ms = CurrentTimeStamp - PlayerData.Instance.timeData.LastTimeStamp;
		if (ms <= 0) 
		{
			Debug.Log ("检测到你快进过游戏");
			return false;
		}
		CheckGrass ();
		CheckPlayerState (CurrentTimeStamp);
		CheckFriendStatus (ms);
		CheckDayNight (CurrentTimeStamp);
		PlayerData.Instance.timeData.LastTimeStamp = CurrentTimeStamp;
		return true;
	}

	// 检查昼夜时间点
	public void CheckDayNight(long CurrentTimeStamp)
	{
		int curMini = TimeUtil.MsToMin (CurrentTimeStamp);
		int dayTime = GameConfig.Common().DayTime * 60;
		int nightTime = GameConfig.Common().NightTime * 60;
		int total = dayTime + nightTime;
		int offset = curMini % total;
		PlayerData.Instance.dayNightStatus = offset < dayTime ? 0 : 1;
	}

	public void CheckPlayerState(long currentTimeStamp)
	{
		if (PlayerData.Instance.IsOutDoor) 
		{
			// 装备过包裹
			if (PlayerData.Instance.fuPackage.bVaild) 
			{
				if (currentTimeStamp > PlayerData.Instance.fuPackage.ArrivedTime) 
				{
					PlayerData.Instance.timeData.LastBigStateStamp = PlayerData.Instance.fuPackage.ArrivedTime;
					PlayerData.Instance.timeData.AtHomeTimeStamp = PlayerData.Instance.timeData.LastBigStateStamp;
					ReturnHome ();
					CheckPlayerState(currentTimeStamp);
				}
				// 以明信片为节点 刷新
				else 
				{
					CheckPostcard (currentTimeStamp);
				}
			}
			else 
			{
				FleeCheckComeBack (currentTimeStamp);
			}

		} 
		else 
		{
			// 方法缓存，防止状态留空
			long inDoorStateTimeCache = PlayerData.Instance.timeData.AtHomeStateTime;
			// 超时
			if (currentTimeStamp > (PlayerData.Instance.timeData.AtHomeStateTime + PlayerData.Instance.timeData.LastBigStateStamp)) 
			{
				// 还原正确时间
				PlayerData.Instance.timeData.LastBigStateStamp = PlayerData.Instance.timeData.LastBigStateStamp + inDoorStateTimeCache;
				ToTravel ();
				CheckPlayerState (currentTimeStamp);
			} 
			else 
			{
				HomeChangeStatus (currentTimeStamp);
			}
		}
	}

	private void CheckGrass()
	{
		int offsetMin = TimeUtil.MsToMin(CheckTimeStamp - PlayerData.Instance.timeData.LastGrassRefreshTime);
		int refreshTimes = offsetMin / TimeUtil.GetGrassRefreshLerp ();
		cfg_Common cfg = GameConfig.Common ();
		if (PlayerData.Instance.grassInfo.Count >= cfg.GrassCount || refreshTimes == 0) 
		{
			return;
		}

		List<int> indexList = new List<int> ();
		for (int i = 0; i < cfg.GrassCount; ++i) 
		{
			bool exist = false;
			for (int j = 0; j < PlayerData.Instance.grassInfo.Count; j++) 
			{
				if (PlayerData.Instance.grassInfo [j].Index == i) 
				{
					exist = true;
				}
			}	
			// 没有发现既有id
			if (!exist) 
			{
				indexList.Add (i);
			} 
		}

		int refreshCount = Math.Min(cfg.GrassCount - PlayerData.Instance.grassInfo.Count, refreshTimes);
		if (refreshCount > indexList.Count) 
		{
			Debug.LogError ("Grass Logic Error");
			return;
		}

		List<GrassInfo> refreshList = new List<GrassInfo> ();
		for (int i = 0; i < refreshCount; i++) 
		{
			GrassInfo gs = new GrassInfo ();
			gs.bLuck = RandomUtil.RandomInt(0,10000) < cfg.fLuckGrassProp * 10000;
			int index = RandomUtil.RandomInt (0, indexList.Count-1);
			gs.Index = indexList [index];
			indexList.Remove (indexList [index]);
			refreshList.Add (gs);
		} 
		if (refreshCount > 0) 
		{
			PlayerData.Instance.timeData.LastGrassRefreshTime = CheckTimeStamp;
		}
		PlayerData.Instance.grassInfo.AddRange (refreshList);
	}

	private void CheckFriendStatus(long ms)
	{
		if (PlayerData.Instance.VisitFriend.Valid ()) 
		{
			if (CheckTimeStamp > PlayerData.Instance.VisitFriend.ComeBackTime) 
			{
				if (PlayerData.Instance.VisitFriend.bFeed()) 
				{
					MailHelper.FireMail (PlayerData.Instance.VisitFriend.money.Count,
						PlayerData.Instance.VisitFriend.ticket.Count,
						PlayerData.Instance.VisitFriend.FriendId,
						null);
				}
				EventCenter.BroadCast (EventDef.eMsg_FriendLeave, PlayerData.Instance.VisitFriend.FriendId);
				if (PlayerData.Instance.VisitFriend.AmuletList != null && PlayerData.Instance.VisitFriend.AmuletList.Count != 0) 
				{
					MailHelper.FireMail (0, 0,
						PlayerData.Instance.VisitFriend.FriendId,
						new List<Goods> (PlayerData.Instance.VisitFriend.AmuletList));
				}
				PlayerData.Instance.VisitFriend.SetInValid ();
			}

		} 
		else 
		{
			int num = (int)(ms / TimeUtil.GetFriendComeLerp ());
			if (num <= 0) 
			{
				return;
			}
			cfg_Common cfg = GameConfig.Common ();
			bool bCome = false;
			for (int i = 0; i < num; i++) 
			{
				int Prop = RandomUtil.RandomInt (0, 100);
				if (Prop < cfg.FriendComeProp) 
				{
					bCome = true;
				}
			}

			if (!bCome) 
			{
				return;
			}
			int count = GameConfig.Friend_Num();

			List<int> propList = new List<int> ();

			for (int i = 1; i <= count; ++i) 
			{
				cfg_Friend cfgFriend = GameConfig.Friend (1, i);
				propList.Add (cfgFriend.VisitorProp);
			}
			int friendId = RandomUtil.RandomArray(propList) + 1;

			Friend frd = GoodsFactory.CreateFriend (friendId, CheckTimeStamp);
			PlayerData.Instance.VisitFriend = frd;
			EventCenter.BroadCast(EventDef.eMsg_FriendVisit, friendId);
		}

	}

	private void CheckPostcard(long currentTimeStamp)
	{
		List<UnArrivedPostcard> arrivelist = PlayerData.Instance.fuPackage.GetArrivePostcard (currentTimeStamp);
		if (arrivelist.Count == 0) 
		{
			return;
		}
		List<Postcard> clist = new List<Postcard> ();
		for (int i = 0; i < arrivelist.Count; i++) 
		{
			PlayerData.Instance.fuPackage.postcardList.Remove (arrivelist [i]);
			clist.Add (arrivelist [i].postcard);
			PlayerData.Instance.Postcards.Add (arrivelist [i].postcard);
		}
		EventCenter.BroadCast<List<Postcard>> (EventDef.eMsg_GainPostcard, clist);
	}

	private void FleeCheckComeBack(long currentTime)
	{
		long fleeTime = TimeUtil.GetFleeComeLerp ();
		if (PlayerData.Instance.table.GetGoodsByType (GoodsType.Gs_Food) == null) 
		{
			return;
		}
		if (currentTime > fleeTime + PlayerData.Instance.timeData.LastBigStateStamp) 
		{
			PlayerData.Instance.playerStatus = RandomUtil.RandomHomeState ();

			EventCenter.BroadCast(EventDef.eMsg_Time_Indoor);
			// 重置了切换状态逻辑事件
			PlayerData.Instance.timeData.LastBigStateStamp = currentTime;
			PlayerData.Instance.timeData.AtHomeTimeStamp = PlayerData.Instance.timeData.LastBigStateStamp;

		}
		GoodsUtil.FillPackage ();
	}

	// 回家逻辑
	public void ReturnHome()
	{
		// 随机随机状态
		PlayerData.Instance.playerStatus = RandomUtil.RandomHomeState ();
		// 事件通知
		PlayerData.Instance.timeData.AtHomeStateTime = TimeUtil.GetInDoorTime ();

		EventCenter.BroadCast (EventDef.eMsg_Time_Indoor);
		// UI相对reward
		// 1 钱和抽奖券

		if (PlayerData.Instance.fuPackage.money.Count != 0 || PlayerData.Instance.fuPackage.ticket.Count != 0) 
		{
			Debug.Log ("获得钱和抽奖券");
			EventCenter.BroadCast (EventDef.eMsg_GainMoneyAndTicket, 
				PlayerData.Instance.fuPackage.money.Count,
				PlayerData.Instance.fuPackage.ticket.Count);
		}
		if (PlayerData.Instance.fuPackage.specialtyList.Count != 0 || PlayerData.Instance.fuPackage.treasureList.Count != 0) 
		{
			Debug.Log ("获得珍品和特产");
			PlayerData.Instance.repository.AddRange<Specialty> (PlayerData.Instance.fuPackage.specialtyList);
			PlayerData.Instance.repository.AddRange<Treasure> (PlayerData.Instance.fuPackage.treasureList);
			EventCenter.BroadCast (EventDef.eMsg_GainTreasueAndSpecial, 
				PlayerData.Instance.fuPackage.specialtyList,
				PlayerData.Instance.fuPackage.treasureList);
		}

		if (PlayerData.Instance.fuPackage.voice != null && PlayerData.Instance.fuPackage.voice.id != 0) 
		{
			Debug.Log ("获得声音");
			PlayerData.Instance.repository.AddVoice (PlayerData.Instance.fuPackage.voice);
			EventCenter.BroadCast (EventDef.eMsg_GainVoice, PlayerData.Instance.fuPackage.voice);
		}
		if (PlayerData.Instance.fuPackage.dairy != null && PlayerData.Instance.fuPackage.dairy.id != 0) 
		{
			Debug.Log ("获得日记");
			PlayerData.Instance.repository.AddDairy (PlayerData.Instance.fuPackage.dairy);
			EventCenter.BroadCast (EventDef.eMsg_GainDairy, PlayerData.Instance.fuPackage.dairy);
		}
		if (PlayerData.Instance.fuPackage.postcardList.Count != 0) 
		{
			Debug.Log ("获得明信片");
			List<Postcard> clist = new List<Postcard> ();
			for (int i = 0; i < PlayerData.Instance.fuPackage.postcardList.Count; i++) 
			{
				clist.Add (PlayerData.Instance.fuPackage.postcardList [i].postcard);
				PlayerData.Instance.Postcards.Add (PlayerData.Instance.fuPackage.postcardList [i].postcard);
			}
			EventCenter.BroadCast<List<Postcard>> (EventDef.eMsg_GainPostcard, clist);
		}
		cfg_Common cfg = GameConfig.Common();
		List<int> TitleIdList = new List<int> ();
		if (RandomUtil.RandomInt(1,100) < cfg.TitleProp) 
		{
			int num = GameConfig.Title_Num ();
			for (int i = 1; i <= num; i++) 
			{
				if (!PlayerData.Instance.TitleData.Contain (i)) 
				{
					TitleIdList.Add (i);
				}
			}
			if (TitleIdList.Count > 0) 
			{
				int randomIndex = RandomUtil.RandomInt (0, TitleIdList.Count - 1);
				TitleItem item = PlayerData.Instance.TitleData.AddTitle (TitleIdList [randomIndex]);
				if (item != null) 
				{
					EventCenter.BroadCast (EventDef.eMsg_GainTitle, item.index);
				}
			}
		}

		PlayerData.Instance.fuPackage.Clear ();
		// clear 状态
		for (int i = 0; i < PlayerData.Instance.package.GoodsList.Count; ++i) 
		{
			if (PlayerData.Instance.package.GoodsList [i].bPermanent) 
			{
				Goods cloneGood = (Goods)PlayerData.Instance.package.GoodsList [i].Clone ();
				PlayerData.Instance.package.GoodsList [i].SetInValid ();
				PlayerData.Instance.repository.AddGoods<IGoods> (cloneGood);
			} 
			else if (PlayerData.Instance.package.GoodsList [i].Valid ()) 
			{
				PlayerData.Instance.package.GoodsList [i].SetInValid ();
			}
		}
		GoodsUtil.FillPackage ();
	}

	// 出门逻辑
	private void ToTravel()
	{
		// fill package
		if (!PlayerData.Instance.package.bLock) 
		{
			GoodsUtil.FillPackage ();
		}
		long goOutTime = 0;
		if (!PlayerData.Instance.package.HaveFood ()) {
			GoodsUtil.FillPackage ();
		}
		if (!PlayerData.Instance.package.HaveFood()) 
		{
			return;
		}
		PlayerData.Instance.playerStatus = PlayerStatus.Travel;
		FuturePackage fp = null;
		EventCenter.BroadCast(EventDef.eMsg_Time_Outdoor);
		fp = new FuturePackage ();
		goOutTime = PlayerData.Instance.package.GetGoOutTime ();
		fp.ArrivedTime = PlayerData.Instance.timeData.LastBigStateStamp + goOutTime;
		fp.bVaild = true;

		float fSpeProp = 0;
		float fTreProp = 0;
		float fSpeLerp = 0;

		cfg_Common cfg = GameConfig.Common ();

		int DairyProp = cfg.DairyProp;
		int DairyLuckProp = cfg.DairyLuckProp;
		int VoiceProp = cfg.VoiceProp;
		int VoiceLuckProp = cfg.VoiceLuckProp;

		for (int i =0; i < PlayerData.Instance.package.GoodsList.Count; ++i) 
		{
			if (!PlayerData.Instance.package.GoodsList[i].Valid ()) 
			{
				continue;
			}

			cfg_Goods cfgGood = GoodsUtil.GetGoodsCfg (PlayerData.Instance.package.GoodsList [i].mGid);
			if (cfgGood == null) 
			{
				Debug.LogErrorFormat ("GoodsCfg null {0}",PlayerData.Instance.package.GoodsList[i].mGid);
				return;
			}		
			fp.money.Count += RandomUtil.RandomInt (cfgGood.MoneyCountMin, cfgGood.MoneyCountMax);
			int randomTicket = RandomUtil.RandomInt (cfgGood.TicketMin, cfgGood.TicketMax);
			fp.ticket.Count += randomTicket > 0 ? randomTicket : 0;
			fSpeProp += cfgGood.SpeaciProp;
			fTreProp += cfgGood.TreaProp;
			fSpeLerp += cfgGood.SpeaciLerp;

			DairyProp += cfgGood.DairyGainProp;
			DairyLuckProp += cfgGood.DairyLuckProp;
			VoiceProp += cfgGood.VoiceGainProp;
			VoiceLuckProp += cfgGood.VoiceLuckProp;
		}

		cfg_Time timeCfg = GameConfig.Time ();
		float TreasureProp = (fTreProp + timeCfg.TreasureProp) * 100;
		int TreasurePropRand = RandomUtil.RandomInt(0, 100);
		if (TreasurePropRand < TreasureProp) 
		{
			int treasureCount = GameConfig.Treasure_Num ();
			int randomIndex =  RandomUtil.RandomInt(1, treasureCount);
			Treasure treasure = GoodsFactory.CreateTreasure (GameConfig.Treasure (1, randomIndex).Gid);
			treasure.Count = treasure.Count > 10 ? 10 : treasure.Count;
			fp.AddGoods<Treasure> (treasure);
		}

		// 日记
		if (RandomUtil.RandomInt(0,100) < DairyProp) 
		{
			bool bLucky = RandomUtil.RandomInt (0, 100) < DairyLuckProp;
			Dairy dairy = null;
			if (bLucky) 
			{
				int luckyID = RandomUtil.RandomInt (1, GameConfig.Dairy_Num (2));
				dairy = GoodsFactory.CreateDairy (2, luckyID);
			} 
			else 
			{
				int id = RandomUtil.RandomInt (1, GameConfig.Dairy_Num (1));
				dairy = GoodsFactory.CreateDairy (1, id);
			}
			fp.dairy = dairy;

		}
		// 声音
		if (RandomUtil.RandomInt (0, 100) < VoiceProp) 
		{
			bool bLucky = RandomUtil.RandomInt (0, 100) < VoiceLuckProp;
			Voice voice = null;
			if (bLucky) {
				int luckyID = RandomUtil.RandomInt (1, cfg.SoundRareCount);
				voice = GoodsFactory.CreateVoice (2, luckyID);
			} else {
				int id = RandomUtil.RandomInt (1, cfg.SoundCount);
				voice = GoodsFactory.CreateVoice (1, id);
			}
			fp.voice = voice;
		}

		// 外出获得特产
		eSDireciton dirType = eSDireciton.None;
		List<Postcard> postcardList = GoodsFactory.CreatePostcard (PlayerData.Instance.package, ref dirType);
		if (postcardList.Count == 0) 
		{
			PlayerData.Instance.fuPackage = fp;
			return;
		}
		long postcardOffsetTimeOutDoor = goOutTime / postcardList.Count;

		for (int j = 0; j < postcardList.Count; ++j) 
		{
			UnArrivedPostcard uap = new UnArrivedPostcard ();
			uap.ArriveTime = PlayerData.Instance.timeData.LastBigStateStamp + postcardOffsetTimeOutDoor * (j + 1);
			uap.postcard = postcardList [j];
			fp.postcardList.Add (uap);
		}

		int Count = (int)(TimeUtil.MsToMin (goOutTime) / (timeCfg.SpeaTrigTime * (1 + fSpeLerp)));
		float speciProp = timeCfg.SpeaProp + fSpeProp;
		List<int> filterGidList = new List<int> ();
		List<int> filterGidPropList = new List<int> ();
		GoodsUtil.GetSpeacGidByEsDir (dirType, ref filterGidList, ref filterGidPropList);
		if (filterGidList.Count == 0) {
			Debug.LogWarning ("logic Error!");
			PlayerData.Instance.fuPackage = fp;
			return;
		}
		for (int i = 0; i < Count; ++i) 
		{
			bool bGain = RandomUtil.RandomInt (0, 100) < (speciProp * 100);
			if (bGain) 
			{
				int index = RandomUtil.RandomArray (filterGidPropList);
				int baseid = filterGidList [index];
				Specialty specialty = GoodsFactory.CreateSpecialty (baseid, 1);
				specialty.Count = specialty.Count > 10 ? 10 : specialty.Count;
				fp.AddGoods<Specialty> (specialty);
			}

		}
		PlayerData.Instance.fuPackage = fp;
	}

	// 在家状态变化逻辑
	private void HomeChangeStatus(long currentTimeStamp)
	{
		long homeChangeTime = TimeUtil.GetHomeCgTime ();
		if (currentTimeStamp > PlayerData.Instance.timeData.AtHomeTimeStamp + homeChangeTime) 
		{
			// 记录状态切换次数
			long offsetTime = currentTimeStamp - PlayerData.Instance.timeData.AtHomeTimeStamp;
			int count = (int)(offsetTime / homeChangeTime); 
			PlayerData.Instance.playerStatus = RandomUtil.RandomHomeState(); 
			PlayerData.Instance.timeData.AtHomeTimeStamp += count * homeChangeTime;
		}
	}
}
