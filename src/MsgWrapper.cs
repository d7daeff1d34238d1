using System.Collections.Generic;

public class MsgWrapper
{
	public AsynEventType evt;
	public int MoneyCount;
	public int TicketCount;
	public int FriendId;
	public List<Treasure> TreaList = new List<Treasure>();
	public List<Specialty> SpeaList = new List<Specialty>();
	public List<Postcard> posList = new List<Postcard>();
	public Voice voice;
	public Dairy dairy;
	public int TitleIndex;

}
