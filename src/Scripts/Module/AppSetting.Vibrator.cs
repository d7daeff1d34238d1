/*
 * Keeps the vibration toggle in PlayerPrefs as 1 or 0; a missing key reads as enabled.
 */
using UnityEngine;

public partial class AppSetting : GlobalMonoSingleton<AppSetting>
{

	public bool VibratorStatus
    {
		set
		{
			PlayerPrefs.SetInt("VibratorStatus", value ? 1 : 0);
		}
		get
		{
			int status = PlayerPrefs.GetInt("VibratorStatus", 1);
			return status != 0;
		}
	}
}
