/*
 * Holds the scale from the 750×1334 design size to the real screen, plus the user's settings
 * (volumes, notice flag, language, guide flag) in one serializable record. Awake works out the
 * scale first, then fills the record from DataSaveHelper, or saves the defaults when nothing is
 * stored yet. The setting properties only change the in-memory record, so a change is kept only
 * once Save is called.
 */
using System;
using UnityEngine;

/// <summary>
/// 本地化数据，存储设置，语言等配置
/// </summary>
public partial class AppSetting : GlobalMonoSingleton<AppSetting>
{
	/// <summary>
	/// 设计尺寸
	/// </summary>
	public readonly static Vector2 DesignSize = new Vector2(750f,1334f);

	/// <summary>
	/// NGUI到屏幕的绽放比值
	/// </summary>
	[HideInInspector]
	public float NGUI2ScreenRatio = 1f;
	/// <summary>
	/// 屏幕分辨率比值
	/// </summary>
	[HideInInspector]
	public float ResolutionRatio = 1f;
	/// <summary>
	/// 设备分辨率比值
	/// </summary>
	[HideInInspector]
	public float ScreenRatio = 1f;

	/// <summary>
	/// Stored and loaded as one unit by DataSaveHelper; these initial values are what gets saved on
	/// the first run.
	/// </summary>
	[System.Serializable]
	private class AppSettingData {
		public float			BGMVolume = 1f;
		public float			SEVolume = 1f;
		public bool				Notice = true; 
		public LanguageType 	Language = LanguageType.FTZW;
		public bool 			NeedGuide = true;
	}

	private AppSettingData m_settingData = new AppSettingData();

	public float BGMVolume				
	{ 
		get { return m_settingData.BGMVolume; } 
		set { m_settingData.BGMVolume = value; } 
	}
	public float SEVolume				
	{ 
		get { return m_settingData.SEVolume; } 
		set { m_settingData.SEVolume = value; } 
	}
    public bool notice
    {
        get { return m_settingData.Notice; }
        set { m_settingData.Notice = value; }
    }

	public LanguageType language	
	{ 
		get { return m_settingData.Language; } 
		set { m_settingData.Language = value; } 
	}

	public bool NeedGuide
	{
		get { return m_settingData.NeedGuide; }
		set { m_settingData.NeedGuide = value; }
	}

	/// <summary>
	/// Picks the axis that limits the fit. Example: a 1080×1920 screen gives 0.5625, a little wider
	/// than 750/1334 ≈ 0.5622, so the scale is 1920/1334 ≈ 1.44; a 1080×2340 screen is narrower, so
	/// the scale is 1080/750 = 1.44.
	/// </summary>
	void CalcScreenRatio()
	{
		ScreenRatio = 1.0f * Screen.width / Screen.height;
		ResolutionRatio = DesignSize.x/DesignSize.y;

		float sr = 1f;

		if(ScreenRatio > ResolutionRatio){
			sr = (1f * Screen.height)/DesignSize.y;
		}else {
			sr = (1f * Screen.width)/DesignSize.x;
		}

		NGUI2ScreenRatio = sr;
	}

	protected override void Awake()
	{		
		base.Awake();
		CalcScreenRatio();
		//读取本地设置，没有存档时保存默认值
		bool hasData = DataSaveHelper.ReadData(ref m_settingData);
		if (!hasData) {
			Save();
		}
	}


	/// <summary>
	/// Writes the whole record at once; call it after changing any setting property.
	/// </summary>
	public void Save(){
		DataSaveHelper.SaveData(m_settingData);
	}
}
