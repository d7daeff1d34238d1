using UnityEngine;

public class AppSetting : GlobalMonoSingleton<AppSetting>
{

	public float BGMVolume
    {
		set
		{
			PlayerPrefs.SetFloat("BGMVolume", value);
		}
		get
		{
			return PlayerPrefs.GetFloat("BGMVolume", 1.0f);
		}
	}

	public float SEVolume
    {
		set
		{
			PlayerPrefs.SetFloat("SEVolume", value);
		}
		get
		{
			return PlayerPrefs.GetFloat("SEVolume", 1.0f);
		}
	}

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
