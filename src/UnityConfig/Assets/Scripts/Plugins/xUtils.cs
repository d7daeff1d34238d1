/*
 * Bridges the game to a native Android SDK for payment, consumption of orders, code exchange and
 * sharing. doPay builds a JSON request and marks the shared static order as in progress. The SDK
 * then replies through the instance methods marked sdk reply. orderCreated stores the order id and
 * token in PlayerData's unfinished-order list. payResult shows the outcome, credits packets on
 * success and resets order. consumeResult and exchangeResult also credit packets, with packetId 0
 * going to money and any other id to tickets. Pending orders are matched by order id in
 * UnFinishOrder.PayList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class xUtils : MonoBehaviour {
	public class Order{
		/// <summary>
		/// ordered starts false, so a fresh Order allows one doPay call.
		/// </summary>
		public Order()
		{
			ordered = false;
		}
		public string orderId{ get; set;}
		public string token{ get; set;}
		public bool ordered{ get; set;}
	}
	public class ShareBundle
	{
		public ShareBundle()
		{
			imageUri = string.Empty;
			webUrl = string.Empty;
			webTitle = string.Empty;
			text = string.Empty;
			shareCallback = null;
		}
		
		public string imageUri {get;set;}
		public string webUrl {get;set;}
		public string webTitle {get;set;}
		public string text {get;set;}
		public Social.ShareDelegate shareCallback {get;set;}
	}

	public const int PAY_SUCCESS = 0;
	public const int PAY_CANCEL  = 2;
	public const int PAY_ERROR   = 3;
	private static Order order = null;
	private static bool ordered = false;
	public static Order getOrder(){
		return order;
	}

	/// <summary>
	/// While order.ordered is true, further doPay calls do nothing. payResult clears this by
	/// setting order back to null.
	/// </summary>
	public static void doPay(int waresId){	//order
		if(order == null){
			order = new Order();
		}
		if(order.ordered){
			return;
		}
		order.ordered = true;
		JsonObject param = new JsonObject(TinyJSON.JsonNode.Type.TABLE);
		// The device's unique identifier is sent as the user id.
		param.AddField("userId", SystemInfo.deviceUniqueIdentifier);
		param.AddField("waresId", waresId);

		// Both doPay and doConsume reach the IAP module through the same chain of calls:
		// getInstance, then getModuleMgr, then getIAPModule.
		AndroidJavaClass jc = new AndroidJavaClass("com.pelsalia.ppsdk.ppsdk");	
		AndroidJavaObject ppsdk = jc.CallStatic<AndroidJavaObject>("getInstance");
		param.AddField("pid", ppsdk.Call<int>("getPid"));	
		AndroidJavaObject moduleMgr = ppsdk.Call<AndroidJavaObject>("getModuleMgr");
		AndroidJavaObject iapModule = moduleMgr.Call<AndroidJavaObject>("getIAPModule");
		iapModule.Call("doPay", param.print());
	}

	public static void doConsume(string orderId, string token){
		JsonObject param = new JsonObject(TinyJSON.JsonNode.Type.TABLE);
		param.AddField("userId", SystemInfo.deviceUniqueIdentifier);
		param.AddField("orderId", orderId);
		param.AddField("token", token);
		
		AndroidJavaClass jc = new AndroidJavaClass("com.pelsalia.ppsdk.ppsdk");	
		AndroidJavaObject ppsdk = jc.CallStatic<AndroidJavaObject>("getInstance");
		AndroidJavaObject moduleMgr = ppsdk.Call<AndroidJavaObject>("getModuleMgr");
		AndroidJavaObject iapModule = moduleMgr.Call<AndroidJavaObject>("getIAPModule");
		iapModule.Call("doConsume", param.print());
	}

	public static void doExchangeNative(string id){
		// The mask opened here is closed in exchangeResult.
		GlobalMonoSingleton <WindowManager>.Instance.OpenWindow(WindowDef.MaskUI);
		
		JsonObject param = new JsonObject(TinyJSON.JsonNode.Type.TABLE);
		param.AddField("id", id);
		
		AndroidJavaClass jc = new AndroidJavaClass("com.pelsalia.ppsdk.ppsdk");	
		AndroidJavaObject ppsdk = jc.CallStatic<AndroidJavaObject>("getInstance");
		AndroidJavaObject moduleMgr = ppsdk.Call<AndroidJavaObject>("getModuleMgr");
		AndroidJavaObject iapModule = moduleMgr.Call<AndroidJavaObject>("getIAPModule");
		iapModule.Call("doExchange", param.print());
	}
	
	//sdk reply
	void payResult(string data)
    {
		//无论返回信息，将是否点击order重置为false
		JsonObject obj = new JsonObject ();
		// code can come back as an int or a numeric string. If it is neither, it stays -1 and no
		// case matches.
		obj.MergeFrom (data);
		int code = -1;
		if (obj["code"].IsInt()) {
			code = obj ["code"].AsInt ();
		} else if(obj["code"].IsString()) {
			code = System.Convert.ToInt32( obj ["code"].AsString ());
		}

		switch (code) {
			case xUtils.PAY_SUCCESS:
				// The UI and balance changes are inside a lambda handed to
				// SyncEventHelper.AddEvent, not run directly in this reply.
				MonoSingleton <SyncEventHelper>.Instance.AddEvent (() => 
				                                                   {
					GlobalMonoSingleton<WindowManager>.Instance.CloseWindow(WindowDef.MaskUI);
					MessageBoxUI messageBox = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;
					
					Debug.Log(string.Format("支付成功:{0}",data));
					
					JsonObject result = obj["packets"];
					for(int i = 0; i < result.count; ++i)
					{
						// packetId 0 adds packetNum to money, and any other id adds it to tickets.
						// Example: packets [{0,100},{3,2}] gives 100 money and 2 tickets.
						int id = result[i]["packetId"].i;
						if(id == 0)
						{
							Singleton<PlayerData>.Instance.money.Count += result[i]["packetNum"].i;
						}
						else{
							Singleton<PlayerData>.Instance.ticket.Count += result[i]["packetNum"].i;
						}
					}
					string orderId = obj["orderId"].AsString();
					// The paid order leaves the pending list. RemoveLocalOrder saves when it finds
					// the order.
					RemoveLocalOrder(orderId);
					
					messageBox.Refresh(string.Empty, LanguageModel.GetLabel(108), MessageBoxType.MB_Ok);
				});
				break;
			case xUtils.PAY_CANCEL:
				MonoSingleton <SyncEventHelper>.Instance.AddEvent(() => 
				 {
					GlobalMonoSingleton<WindowManager>.Instance.CloseWindow(WindowDef.MaskUI);
					MessageBoxUI messageBox = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;
					messageBox.Refresh(string.Empty, LanguageModel.GetLabel(109), MessageBoxType.MB_Ok);
					Debug.Log(string.Format("支付取消!"));
				});
				
				break;
			case xUtils.PAY_ERROR:

				MonoSingleton <SyncEventHelper>.Instance.AddEvent(() => 
				{
					GlobalMonoSingleton<WindowManager>.Instance.CloseWindow(WindowDef.MaskUI);
					MessageBoxUI messageBox = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;
					string err = obj["message"].AsString();
					messageBox.Refresh(LanguageModel.GetLabel(110), err, MessageBoxType.MB_Ok);
					Debug.Log("支付失败：" + err);
				});
				break;
		}
		// Runs for every code, including unknown ones, so a new doPay can start afterwards.
		order = null;
	}

	//sdk reply
	void consumeResult(string data)
	{
		JsonObject obj = new JsonObject ();
		obj.MergeFrom (data);

		
		// When code is not 200 and status is not 1, the order is dropped from the pending list
		// with no credit.
		if(obj["code"].i != 200 && obj["status"].i != 1)
		{
			RemoveLocalOrder(obj["order"].ToString());
			return;
		}
		
		JsonObject result = obj["packets"];
		for(int i = 0; i < result.count; ++i)
		{
			int id = result[i]["packetId"].i;
			if(id == 0)
			{
				Singleton<PlayerData>.Instance.money.Count += result[i]["packetNum"].i;
			}
			else{
				Singleton<PlayerData>.Instance.ticket.Count += result[i]["packetNum"].i;
			}
		}
		string orderId = obj["orderId"].AsString();
		RemoveLocalOrder(orderId);
		
		Debug.Log("consume=" + data);
	}

	//sdk reply
	void exchangeResult(string data)
	{
		Debug.Log("exchange=" + data);
		MonoSingleton <SyncEventHelper>.Instance.AddEvent (() => 
         {
			GlobalMonoSingleton<WindowManager>.Instance.CloseWindow(WindowDef.MaskUI);
			MessageBoxUI messageBox = GlobalMonoSingleton<WindowManager>.Instance.OpenWindow(WindowDef.MessageBoxUI) as MessageBoxUI;
			JsonObject result = new JsonObject(data);
			int code = result["code"].i;
			int status = result["status"].i;
			
			// code 200 with status 0 credits the packets and shows label 117. Status 1 shows label
			// 119. Anything else shows 118. PlayerData is saved in all three cases.
			if(code == 200 && status == 0)
			{
				JsonObject packets = result["packets"];
				for(int i = 0; i < packets.count; ++i)
				{
					int id = packets[i]["packetId"].i;
					if(id == 0)
					{
						Singleton<PlayerData>.Instance.money.Count += packets[i]["packetNum"].i;
					}
					else{
						Singleton<PlayerData>.Instance.ticket.Count += packets[i]["packetNum"].i;
					}
				}
				messageBox.Refresh(string.Empty, LanguageModel.GetLabel(117), MessageBoxType.MB_Ok);
			}
			else if(code == 200 && status == 1)
			{
				messageBox.Refresh(string.Empty, LanguageModel.GetLabel(119), MessageBoxType.MB_Ok);
			}
			else{
				messageBox.Refresh(string.Empty, LanguageModel.GetLabel(118), MessageBoxType.MB_Ok);
			}
			Singleton<PlayerData>.Instance.Save();
		});
	}

	//sdk reply
	void orderCreated(string data)
	{
		Debug.Log("order=" + data);
		
		try
		{
			JsonObject result = new JsonObject();
			result.MergeFrom(data);
			
			// A reply that arrives with no order in progress still gets an Order object, so the id
			// and token can be recorded.
			if(order == null)
			{
				Debug.Log("order is null!");
				order = new Order();
			}
			order.orderId = result["orderId"].AsString();
			order.token = result["token"].AsString();
			
			//local save
			AddLocalOrder(order.token, order.orderId);
			
		}catch(Exception e)
		{
			Debug.Log(e.Message);
		}
	}
    /// <summary>
    /// Runs both reward-mail timers. Each adds at most one mail of its own kind.
    /// </summary>
    public static void CheckAdsComment()
    {
        AdsModel.CheckAds();
        CommentsModel.CheckComments();
    }
	void stateResult(string data)
	{
		MonoSingleton <SyncEventHelper>.Instance.AddEvent (() => 
                                                     {
			JsonObject result = new JsonObject(data);
			int status = result["status"].i;
			// Only status 1 runs the ads and comments checks, the same pair CheckAdsComment calls.
			if(status == 1){
				AdsModel.CheckAds();
                CommentsModel.CheckComments();
			}
		});
	}

	public void AddLocalOrder(string token, string orderId)
	{
		// Empty values are logged, and the item is still added and saved.
		if(string.IsNullOrEmpty(token) || string.IsNullOrEmpty(orderId))
		{
			Debug.LogErrorFormat("OrderId Or token is null");
		}
		
		PayItem item = new PayItem();
		item.token = token;
		item.order = orderId;
		Singleton<PlayerData>.Instance.UnFinishOrder.PayList.Add(item);
		Singleton<PlayerData>.Instance.Save();
	}
	
	public void AddGoods(int index)
	{
		// index selects a Pay config entry under group 1. A missing entry changes nothing.
		cfg_Pay payPcg = GameConfig.Pay(1, index);
		if(payPcg == null)
		{
			Debug.LogErrorFormat("PayInfo {0} Not Found", index);
			return;
		}
		
		Singleton<PlayerData>.Instance.money.Count += payPcg.MoneyCount;
		Singleton<PlayerData>.Instance.ticket.Count += payPcg.TicketCount;
		Singleton<PlayerData>.Instance.Save();
	}
	
	public PayItem GetLocalOrderInfo(string orderId)
	{
		PayItem data = null;
		// The loop does not stop at the first match, so with duplicate order ids the last one is
		// returned.
		for(int i = 0; i < Singleton<PlayerData>.Instance.UnFinishOrder.PayList.Count; ++i)
		{
			if(orderId == Singleton<PlayerData>.Instance.UnFinishOrder.PayList[i].order)
			{
				data = Singleton<PlayerData>.Instance.UnFinishOrder.PayList[i];
			}
		}
		return data;
	}
	
	public void RemoveLocalOrder(string orderId)
	{
		PayItem item = GetLocalOrderInfo(orderId);
		if(item == null)
		{
			Debug.Log("找不到订单");
			return;
		}
		// Only one matching entry is removed per call.
		Singleton<PlayerData>.Instance.UnFinishOrder.PayList.Remove(item); 
		Singleton<PlayerData>.Instance.Save();
	}

	public static void doShare(ShareBundle bundle){

		// Sharing always offers the same three platforms.
		Platform[] platforms = new Platform[]{Platform.FACEBOOK, Platform.WEIXIN, Platform.WEIXIN_CIRCLE};
		Social.OpenShareWithImagePath(platforms, bundle.text, bundle.imageUri, bundle.webTitle, bundle.webUrl, bundle.shareCallback);
	}

	public static void postBug(string error, string stackTrace)
	{

	}

    public static void OpenComment()
    {
        
    }
}
