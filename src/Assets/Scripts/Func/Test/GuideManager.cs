/*
 * Runs the tutorial flow. Enter loads the indoor scene and passes StartGuide to it; StartGuide
 * resets the player data, adds two package items, opens GuideUI and shows the first step. NextStep
 * shows the step in m_step and then advances it, and is also called from outside. Over finishes
 * the tutorial once: it clears and saves the NeedGuide flag, invalidates the package goods, and
 * broadcasts a set of gain events and mails.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 教程系统管理工具类
/// </summary>
public class GuideManager : GlobalMonoSingleton<GuideManager>
{
	/// <summary>
	/// Index of the next step to show. It starts at 0, only NextStep increments it, and it is not
	/// reset here.
	/// </summary>
	int m_step;


	public int step
	{
		get
		{
			return m_step;
		}
	}

	public void Enter()
	{
		GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Indoor,StartGuide);
	}

	void StartGuide()
	{
		Singleton<PlayerData>.Instance.Init();
		PackageModel.AddPackItem(100001, 1);
		PackageModel.AddPackItem(200001, 1);

		GlobalMonoSingleton<WindowManager>.Instance.OpenWindow<GuideUI>(WindowDef.GuideUI);
		NextStep();
	}

	public Transform NextStep()
	{
		GuideUI guide = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow<GuideUI>(WindowDef.GuideUI);
		// Shows the current step, then advances, so the first call shows step 0 and leaves step
		// reading 1.
		guide.SetStep(m_step);
		m_step++;

		// The GuideUI transform is returned to the caller.
		return guide.transform;
	}

	public void Over()
	{
		// NeedGuide is set to false and saved below, so any later call to Over returns here and
		// does nothing.
		if (!GlobalMonoSingleton<AppSetting>.Instance.NeedGuide)
			return;

		GlobalMonoSingleton<SceneManager>.Instance.LoadScene(SceneType.Loading,null);

		GlobalMonoSingleton<AppSetting>.Instance.NeedGuide = false;
		GlobalMonoSingleton<AppSetting>.Instance.Save();

		// Each goods entry in the package gets SetInValid at the end of the tutorial.
		for (int i = 0; i < Singleton<PlayerData>.Instance.package.GoodsList.Count; i++)
		{
			Singleton<PlayerData>.Instance.package.GoodsList[i].SetInValid();
		}

		EventCenter.BroadCast (EventDef.eMsg_Time_Outdoor);
		// Makes sure at least one postcard exists by creating a default one when the list is
		// empty. Either way the gain event carries Postcards[0].
		if (Singleton<PlayerData>.Instance.Postcards.Count > 0)
		{
			List<Postcard> list = new List<Postcard>();

			list.Add(Singleton<PlayerData>.Instance.Postcards[0]);
			EventCenter.BroadCast<List<Postcard>>(EventDef.eMsg_GainPostcard,list);
		}
		else
		{
			Postcard pc = new Postcard();
			pc.cardLv = CardLLv.L_R_Card;
			pc.SCardType = CardSLv.S_R_Card;
			pc.BgIndex = 5;
			Singleton<PlayerData>.Instance.Postcards.Add(pc);
			List<Postcard> list = new List<Postcard>();

			list.Add(Singleton<PlayerData>.Instance.Postcards[0]);
			EventCenter.BroadCast<List<Postcard>>(EventDef.eMsg_GainPostcard,list);
		}
		// Indexes the first diary and the first voice directly, so both lists must be non-empty
		// when Over runs.
		EventCenter.BroadCast<Dairy> (EventDef.eMsg_GainDairy,Singleton<PlayerData>.Instance.repository.DairyList[0]);
		EventCenter.BroadCast<Voice> (EventDef.eMsg_GainVoice,Singleton<PlayerData>.Instance.repository.VoiceList[0]);
		EventCenter.BroadCast<int> (EventDef.eMsg_GainTitle,1);
		EventCenter.BroadCast (EventDef.eMsg_Time_Indoor);
		// The first owned title becomes the current one, if the list exists and is not empty.
		if (Singleton<PlayerData>.Instance.TitleData.listTitle != null && Singleton<PlayerData>.Instance.TitleData.listTitle.Count > 0)
		{
			Singleton<PlayerData>.Instance.TitleData.Current = Singleton<PlayerData>.Instance.TitleData.listTitle[0];
		}


		// 临时给予珍品和特产
		Treasure treasure1 = GoodsFactory.CreateTreasure(400001);
		// Same treasure and specialty ids as the "发送珍品" test button. They are added to the
		// repository before the gain event is broadcast.
		List<Treasure> tlist = new List<Treasure>();
		tlist.Add(treasure1);

		Specialty specialty2 = GoodsFactory.CreateSpecialty(500006, 1);
		Specialty specialty3 = GoodsFactory.CreateSpecialty(500012, 1);
		Specialty specialty4 = GoodsFactory.CreateSpecialty(500026, 1);
		List<Specialty> slist = new List<Specialty>();
		slist.Add(specialty2);
		slist.Add(specialty3);
		slist.Add(specialty4);
		Singleton<PlayerData>.Instance.repository.AddRange<Treasure>(tlist);
		Singleton<PlayerData>.Instance.repository.AddRange<Specialty>(slist);
		EventCenter.BroadCast<List<Specialty>,List<Treasure>> (EventDef.eMsg_GainTreasueAndSpecial,slist,tlist);
		// 发送邮件
		MailHelper.FireMail(500,0,0);
		// Two mails fired with different first and second arguments.
		MailHelper.FireMail(0,5,0);
	}
}
