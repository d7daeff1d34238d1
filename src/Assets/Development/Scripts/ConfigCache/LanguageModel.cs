using UnityEngine;

public partial class LanguageModel 
{
	
}
