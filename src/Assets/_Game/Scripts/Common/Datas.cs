/*
 * Serializable game data: a treasure item whose gain count stops at three, and a voice entry whose
 * index selects a normal or rare resource name.
 */
using UnityEngine;

[System.Serializable]
public class Treasure : IGoods
{
	public int index;

	public int RegionLbId;

	public int GainTime;

	public Treasure(int gid) : base(gid)
	{
		this.mType = GoodsType.Gs_Treasure;

	}

	public void AddGainTime()
	{
		// GainTime stops at 3, and IsComplete is true from then on.
		if(GainTime < 3)
		{
			GainTime ++ ;
		}
	}

	public bool IsComplete()
	{
		return GainTime >= 3;
	}

}

[System.Serializable]
public class Voice
{
	public int id;
	public int index;


	public static string GetVoicePath(Voice voice)
	{
		// Index 1 means normal; any other index means rare, matching IsRare.
		if(voice.index == 1)
		{
			return "Voice_" + voice.id;
		}
		return "RVoice_" + voice.id;
	}

	public static string GetVoiceName(int id, bool bRare)
	{
		if(bRare == false)
		{
			return "Voice_" + id;
		}
		return "RVoice_" + id;
	}
	
	public bool IsRare()
	{
		return (index != 1);
	}
}
