/// <summary>
/// Func test.
/// 功能：用于内部测试GM使用
/// </summary>

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;


/// <summary>
///　快速双击屏幕左上角会出现这样的按钮
/// </summary>
public class FuncTest : MonoBehaviour 
{
	List<string> StrList = new List<string>();
	Queue<int> intList = new Queue<int>();

	/// <summary>
	/// Time of the previous left press, in realtimeSinceStartup seconds, used to detect a double
	/// press.
	/// </summary>
	float lastClickTime;
	float clickTime;
	/// <summary>
	/// When false, OnGUI returns at once and draws no buttons.
	/// </summary>
	bool show;
	/// <summary>
	/// Simulated clock in the units TimeUtil returns. It is seeded from the real time on first use
	/// and then only moves forward.
	/// </summary>
	long timeStamp;

	void Update()
	{
		// 控制按钮的显示
		if (Input.GetMouseButtonDown(0))
		{
			clickTime = Time.realtimeSinceStartup;
			// The check looks only at timing and not at screen position. Presses at 3.00 and 3.10
			// s are 0.10 apart, which is under 0.15, so the panel toggles. A third press at 3.20
			// toggles it again, because it is compared with the second.
			if(clickTime - lastClickTime < 0.15)
			{
				show = !show;
			}
			lastClickTime = clickTime;
		}
	}

	GameObject lastPostcard;
	static int PostcardIndex = -1;
	/// <summary>
	/// Slot counter for GetBtRect. It is reset at the start of each OnGUI pass, so every pass lays
	/// the buttons out from slot 0 in the same order.
	/// </summary>
	static int rect_index = 0;
	void OnGUI()
	{
		if(!show)
			return;

        rect_index = 0;

		// 最后一个角色的形态
        if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "过1分钟")))
		{
            //过1分钟 保存结果
            if (timeStamp == 0)
                timeStamp = TimeUtil.GetCurrentTimeStamp();
            // Each press moves the simulated time ahead by TimeUtil.MinToMs(100) from its last
            // value, so repeated presses add up.
            timeStamp = timeStamp + TimeUtil.MinToMs(100);
            // The timeline is evaluated at the simulated time rather than the real one, and the
            // result is saved right after.
            TimeLine.Instance.CheckNow(timeStamp);
            PlayerData.Instance.Save();
            Debug.LogFormat("最终形态{0}",PlayerData.Instance.playerStatus);
		}
        //test 
        if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "测试支付")))
        {
            xUtils.doPay(1);
        }

		// 赠送抽奖券
		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "Add Ticket")))
		{
			// Adds tickets without saving; the "添加钱和抽奖券" button adds the same amount and also
			// saves.
			PlayerData.Instance.ticket.Count += 10086;
		}

		// test for 状态的切换
		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "呱呱状态下一个")))
		{
			// Steps through status values 0 to 7 and wraps, so 7 becomes 0.
			PlayerData.Instance.playerStatus = (PlayerStatus)(((int)PlayerData.Instance.playerStatus + 1) % 8);
			Debug.Log(PlayerData.Instance.playerStatus);
			PlayerData.Instance.Save();
		}

		//给自己添加商品
		if(GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "商品")))
		{
            // Adds a fixed set of goods ids with the counts shown, then saves once after all of
            // them are added.
            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(100001, 2));
            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(100001, 3));
            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(100002, 3));
            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(100003, 3));
            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(100004, 3));
            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(100005, 3));
            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(100006, 3));

            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(200001, 1));
            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(200002, 1));
            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(200003, 1));
            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(200004, 1));
            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(200005, 1));
            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(200006, 1));
            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(200007, 1));

            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(300001, 1));
            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(300002, 1));
            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(300003, 1));
            PlayerData.Instance.repository.AddGoods<Goods>(GoodsFactory.CreateGoods(300004, 1));

			PlayerData.Instance.Save();
		}

		//生成明信片
		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "生成明信片")))
		{
			eSDireciton dire = eSDireciton.None;
			// dire is passed by ref as required by CreatePostcard; the value it ends up with is
			// not read here.
			List<Postcard> Plist = GoodsFactory.CreatePostcard(PlayerData.Instance.package, ref dire);
			PlayerData.Instance.Postcards.AddRange(Plist);
			PlayerData.Instance.Save();
		}

        //test shop
        if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "购买随机商品")))
        {
            // Puts a stack of 10086 at the head of the list, then splits 10 off it and logs the
            // split count and the count left. This button does not save.
            PlayerData.Instance.repository.GoodsList.Insert(0, GoodsFactory.CreateGoods(100001, 10086));
            Debug.Log(PlayerData.Instance.repository.GoodsList.Count);
            Goods goods = (Goods)GoodsUtil.SeparateGoods(PlayerData.Instance.repository.GoodsList[0], 10);
            Debug.Log(goods.Count);
            Debug.Log(PlayerData.Instance.repository.GoodsList[0].Count);
        }

		//test 添加邮件

		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "添加邮件")))
		{
			// 一般邮件
            MailHelper.FireMail(100,0,1);

			// 发布评论
            MailHelper.FireMail(0,1,2);
			
			// 发送礼物
			int money =0;
			int ticket =0;
			int friendId = 3;
			var lstGoods = new List<Goods>();
			lstGoods.Add(GoodsFactory.CreateGoods(200001,1));
            // Gift mail with a goods list; the argument order follows the local names money,
            // ticket and friendId.
            MailHelper.FireMail(money, ticket, friendId, lstGoods);
			PlayerData.Instance.Save();
		}

		// 朋友到访
		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "朋友来访")))
		{
			Friend friend = GoodsFactory.CreateFriend(1, 0);
			// Stores the created friend as the current visitor and saves it.
			PlayerData.Instance.VisitFriend = friend;
			PlayerData.Instance.Save();
		}

		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "测试朋友")))
		{
			var fname = Friend.GetFriendNameById(1);
			Debug.Log(fname);
		}

		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "测试通知事件")))
		{
			PlayerDataMsgHelper.Instance.Test();
		}
			
		// 取得称号
		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "随机称号")))
		{

			List<int> randomIndex = new List<int>();
			if(RandomUtil.RandomInt(1,100)<100)
			{
				int titleNum = GameConfig.Title_Num(1);
				for (int i = 1; i <= titleNum; i++)
				{
					if (!PlayerData.Instance.TitleData.Contain(i))
						randomIndex.Add(i);
				}
				// randomIndex holds the title ids from 1 to titleNum that are not yet owned, and
				// the draw is 1-based. Example: titleNum 5 with {1,3} owned gives [2,4,5], and a
				// roll of 2 adds title 4. When every title is owned, nothing is added.
				int index = RandomUtil.RandomInt(1, randomIndex.Count);
				if (randomIndex.Count > 0)
				{
					PlayerData.Instance.TitleData.AddTitle(randomIndex[index - 1]);
				}

			}
			PlayerData.Instance.Save();
		}

		//　得到全部日记
		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "得到全部日记")))
		{
			// The list is cleared first, so pressing again does not stack copies. The two groups
			// both number ids from 1 and differ by bRare and by a DesLb offset of 10000 or 20000.
			PlayerData.Instance.repository.DairyList.Clear();
			for(int i=1; i<=GameConfig.Dairy_Num(1); i++)
			{
				PlayerData.Instance.repository.AddDairy (new Dairy(){id = i, index = i, DesLb = i+10000,bRare = false});
			}
			for(int i=1; i<=GameConfig.Dairy_Num(2); i++)
			{
				PlayerData.Instance.repository.AddDairy (new Dairy(){id = i, index = i, DesLb = i+20000,bRare = true});
			}
			PlayerData.Instance.Save();
		}
		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "得到全部珍品特产")))
		{
			
			// Specialty ids are 500000+i and treasure ids are 400000+i, for the counts GameConfig
			// reports. Nothing is cleared first.
			for(int i=1; i<=GameConfig.specialty_Num(1); i++)
			{
				PlayerData.Instance.repository.AddGoods<Specialty> (GoodsFactory.CreateSpecialty(500000 +i, 1));
			}
			for(int i=1; i<=GameConfig.Treasure_Num(1); i++)
			{
				PlayerData.Instance.repository.AddGoods<Treasure> (GoodsFactory.CreateTreasure(400000 +i));
			}

			PlayerData.Instance.Save();
		}
		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "清空珍品特产")))
		{

			// Only the treasure and specialty lists are emptied; other goods stay.
			PlayerData.Instance.repository.TreasureList.Clear();
			PlayerData.Instance.repository.SpecialtyList.Clear();
			PlayerData.Instance.Save();
		}

		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "得到全部称号")))
		{
			
			// Calls AddTitle for every id from 1 to the title count. How already-owned titles are
			// handled is up to AddTitle.
			for(int i=1; i<=GameConfig.Title_Num(1); i++)
			{
				PlayerData.Instance.TitleData.AddTitle(i);
			}
			PlayerData.Instance.Save();
		}

		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "添加钱和抽奖券")))
		{

			PlayerData.Instance.ticket.Count += 10086;
			PlayerData.Instance.money.Count += 10086;
			PlayerData.Instance.Save();
		}

		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "退出按钮")))
		{

			MonoSingleton<AppDetech>.Instance.QuitGame();



		}
		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "广告邮件")))
		{

			// Mail
			MailHelper.FireMail(GameConfig.Ads(1,1).adsMoney,0,-2);

		}
		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "检查评论")))
		{

			CommentsModel.CheckComments();

		}
		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "发送珍品")))
		{
			// Same treasure and specialty grant as GuideManager.Over: the items are added to the
			// repository, then the gain event is broadcast with both lists. This button does not
			// save.
			Treasure treasure1 = GoodsFactory.CreateTreasure(400001);
			List<Treasure> tlist = new List<Treasure>();
			tlist.Add(treasure1);

			Specialty specialty2 = GoodsFactory.CreateSpecialty(500006, 1);
			Specialty specialty3 = GoodsFactory.CreateSpecialty(500012, 1);
			Specialty specialty4 = GoodsFactory.CreateSpecialty(500026, 1);
			List<Specialty> slist = new List<Specialty>();
			slist.Add(specialty2);
			slist.Add(specialty3);
			slist.Add(specialty4);
			PlayerData.Instance.repository.AddRange<Treasure>(tlist);
			PlayerData.Instance.repository.AddRange<Specialty>(slist);
			EventCenter.BroadCast<List<Specialty>,List<Treasure>> (EventDef.eMsg_GainTreasueAndSpecial,slist,tlist);

		}		
		if (GUI.Button(GetBtRect(), string.Format("<color=#00FFFF><size=18>{0}</size></color>", "白天/晚上")))
		{
			// Flips 0 and 1: 1-0=1 and 1-1=0. Any other value would map to 1 minus itself, for
			// example 2 gives -1.
			PlayerData.Instance.dayNightStatus  = 1 - PlayerData.Instance.dayNightStatus ;


		}			
		StrList.Clear();

		// A 600x1000 area anchored to the right edge of the screen, where the StrList lines are
		// drawn in red at font size 35. GUI.color stays red for the rest of this pass.
		float width = 600f;
		float height = 1000f;
		int screenWidth = Screen.width;
		int screenHight = Screen.height;
		GUILayout.BeginArea(new Rect(screenWidth - width, 0, width, height));
		GUI.color = Color.red;
		var toStyle = new GUIStyle();
		toStyle.fontSize = 35;
		for(int i = 0, count = StrList.Count; i < count; ++i)
		{
			GUILayout.Label(StrList[i], toStyle);
		}
		GUILayout.EndArea();

	}

	Rect GetBtRect()
	{
		int border = 10;
		// Nine buttons per column, each 120x40, with a 10 px border and a 50 px row pitch.
		// Example: slot 10 gives column 1 and row 1, so the rect is (140, 60, 120, 40).
		Rect r = new Rect(border+(rect_index/9)*(120+border), border+rect_index%9*50, 120, 40);

        // Advancing here ties each button's position to the order of the GetBtRect calls in OnGUI.
        rect_index++;
		return r;
	}

}
