using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerInterData
{
	//玩家名字
	public string name;
	public Money money;
	public Ticket ticket;
	public Table table;
	public Package package;
	public Repository repository;
	// 投入包裹
	public FuturePackage fuPackage;
	public Shop ShopData;

	public Title TitleData;

	[SerializeField]
	public PlayerStatus mPlayerStatus;
	// 时间管理
	public TimeData timeData;
	/// <summary>
	/// 未完成订单
	/// </summary>
	public PayInfo UnFinishOrder;

	public Friend VisitFriend;
	// 菊花比例
	public List<GrassInfo> grassInfo = new List<GrassInfo>();
	// 明信片
	public List<Postcard> Postcards = new List<Postcard>();

	public int shareLastTime;
	public long adsLastTime;
	public long commentsLastTime;
	public int dayNightStatus;

	// 邮箱
	public List<Mail> MailList = new List<Mail>();
}
