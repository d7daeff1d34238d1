using UnityEngine;

public class LanguageModel 
{
	
	public static string GetLabel(int lableId)
	{
		return CommonModel.GetLabel (lableId);
	}
}
