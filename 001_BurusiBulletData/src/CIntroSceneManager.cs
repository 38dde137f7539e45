/*
 * Runs the intro scene: Awake sets up the base manager, user data, shared memory and Google Play
 * Games, then requests memory and locale info whose callbacks set the memory level and UI
 * language. Start fills the version label and shows the Intro screen. Pause and focus events reach
 * the base class only on a real state change, and DoNextScene fades to black before loading a
 * level.
 */
using System;
using BP2UI;
using SolteZo;
using ZWCryption;
using UnityEngine;

public class CIntroSceneManager : CBaseSceneManager
{
	public GameObject m_BlackFadeIn = null;
	private UILabel m_lblVersionInfo;
	
	/// <summary>
	/// Remembers the last pause state so repeated pause or resume events reach the base handler
	/// only once.
	/// </summary>
	private bool paused = false;
	
	public int refreshTick = 0;
	private float refreshDelta = 0f;
	
	private string m_nextSceneName;

	/// <summary>
	/// Starts true, so a focus-gained event at launch is ignored; only a gain that follows a loss
	/// takes the foreground path.
	/// </summary>
	private bool focused = true;
	
	protected override void onAwake(string cryptionKey)
	{
		CSolteZo.DebugLog("CIntroSceneManager::onAwake(string)");
		
		base.onAwake(cryptionKey
		             , "YOUR_NCLIENT_APP_KEY" // nClient app key for release		
		             , "YOUR_GOOGLE_PLAY_APP_ID"  // google play app id for release
		             );
	}
	
	void Awake()
	{
		CSolteZo.DebugLog("CIntroSceneManager::Awake()");
		
		onAwake("YOUR_CRYPTION_KEY");
		
		// preloads
		BP2NetUser.Instance.Init();
		BP2NetUser.Instance.loadVolume();
		
		// shared memory
		CBPSharedMemory memory = new CBPSharedMemory("bugprcs");
		m_sharedMemory = memory;
		
		// bare minimum :: we have no internet connection or assets
		m_screenPackageName = "UI:Intro/";
		
		// send device memory info
		CSolteZo.Instance.getMemoryInfo(onGetMemoryInfo);
		
		// send device locale info
		CSolteZo.Instance.getLocaleInfo(onGetLocaleInfo);
		
		// GPGS Activation
		GooglePlayGames.PlayGamesPlatform.Activate();
	}
	
	// Use this for initialization
	void Start()
	{
		// The inspector reference is optional; if unset, the child named BlackFadeIn is used, and
		// its tween is disabled so the fade only plays once DoNextScene enables it.
		if (m_BlackFadeIn == null)
			m_BlackFadeIn = CSolteZo.FindObject("BlackFadeIn", gameObject);
		
		m_BlackFadeIn.GetComponent<TweenAlpha>().enabled = false;
		
		m_lblVersionInfo = CSolteZo.FindObject("Version", gameObject).GetComponent<UILabel>();
		
		// The label is the version, a server tag and the revision, e.g. "Version :
		// <version>_rev_api_<revision>" on the API server; any server not listed gets the alpha
		// tag.
		if(BP2Net.Instance.connectDevServer == BP2Net.SERVER.VELTETEC_SOLTARO)
			m_lblVersionInfo.text = "Version : " + BP2Net.Instance.version_string + "_rev_soltaro_" + BP2Net.Instance.revision;
		else if(BP2Net.Instance.connectDevServer == BP2Net.SERVER.API)
			m_lblVersionInfo.text = "Version : " + BP2Net.Instance.version_string + "_rev_api_" + BP2Net.Instance.revision;
		else if(BP2Net.Instance.connectDevServer == BP2Net.SERVER.VELTETEC_PRIVILIX)
			m_lblVersionInfo.text = "Version : " + BP2Net.Instance.version_string + "_rev_privilix_" + BP2Net.Instance.revision;
		else
			m_lblVersionInfo.text = "Version : " + BP2Net.Instance.version_string + "_rev_alpha_" + BP2Net.Instance.revision;

		m_screen = GetScreen("Intro");
		CSolteZo.Assert(m_screen != null, "CIntroSceneManager::Start() : m_screen is null");
		m_screen.gameObject.SetActive(true);
		m_screen.OnShow();
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus == true)
		{
			if (paused == false)
			{
				paused = true;
				onApplicationPause(paused);
			}
		}
		else
		{
			
			if (paused == true)
			{
                // The flag is cleared first, so the base handler is called with false on resume.
            	paused = false;
                onApplicationPause(paused);
			}
		}
	}

	void OnApplicationFocus(bool focusStatus)
	{


		CSolteZo.DebugLog("OnApplicationFocus : " + focusStatus);
		
		// Losing focus always calls the base handler, even twice in a row; gaining focus calls it
		// only after a loss.
		if (focusStatus == true && focused == false) 
		{
			//foreground
			onApplicationFocus(true);
			focused = true;
			CSolteZo.DebugLog("=====Intro Pause redraw Label UI");
			// On return to the foreground every UI root is sent SetDirty so labels redraw.
			UIRoot.Broadcast("SetDirty");
		} 
		else if (focusStatus == false) 
		{
			//background
			onApplicationFocus(false);
			focused = false;
		}

	}
	
	void refreshLabels()
	{
		UILabel[] labels = this.gameObject.GetComponentsInChildren<UILabel>(false);
		if(labels != null && labels.Length > 0)
		{
			foreach(UILabel label in labels)
			{
				label.SetDirty();
			}
			CSolteZo.DebugLog("has " + labels.Length + " uilabels : " + this.refreshTick);
		}
		labels = null;
	}
	
	protected override void onUpdate()
	{
		base.onUpdate();
	}
	
	// Update is called once per frame
	void Update ()
	{
		onUpdate();
	}
	
	protected override void onBackKeyReleased()
	{
		CSolteZo.DebugLog("CSceneManager::onBackKeyReleased()");
		
		base.onBackKeyReleased();
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	public void DoNextScene(string scenename)
	{
		this.m_nextSceneName = scenename;
		
		// The one-shot finish callback is registered before the tween plays, so it fires once when
		// the fade ends and then loads m_nextSceneName.
		this.m_BlackFadeIn.GetComponent<TweenAlpha>().AddOnFinishedOneshot( this.OnFadeInFinishedDoNextScene );
		
		m_BlackFadeIn.SetActive(true);
		this.m_BlackFadeIn.GetComponent<TweenAlpha>().enabled = true;
		this.m_BlackFadeIn.GetComponent<TweenAlpha>().PlayForward();
	}
	
	public void OnFadeInFinishedDoNextScene()
	{
		Application.LoadLevel(m_nextSceneName);
	}
	
	void onGetMemoryInfo(int code, uint total, uint free, uint used)
	{
		if (code == 0)
		{
			// 1610612736 bytes is 1.5 × 1024³; the log divides by 1024 twice and prints 1536 MB. A
			// total below this marks the device LOW, anything else HIGH, and a nonzero code leaves
			// memoryLevel unchanged.
			const uint minimum = 1610612736U;	// 1.5GB
			if (total < minimum)
			{
				BP2Net.Instance.memoryLevel = BP2Net.MEMORY_LEVEL.LOW;
				CSolteZo.DebugLog(string.Format("CIntroSceneManger::onGetMemoryInfo({0},{1},{2},{3})\nlow memory device (under {4} MB)",
				                                code, total, free, used, minimum / 1024 / 1024));
			}
			else
			{
				BP2Net.Instance.memoryLevel = BP2Net.MEMORY_LEVEL.HIGH;
				CSolteZo.DebugLog(string.Format("CIntroSceneManger::onGetMemoryInfo({0},{1},{2},{3})\nhigh memory device (over {4} MB)",
				                                code, total, free, used, minimum / 1024 / 1024));
			}
		}
	}
	
	void onGetLocaleInfo(int code, int country_code_num, string country_code, string country, string language_code, string language)
	{
		if (code == 0)
		{
			// A saved language is kept; the locale only picks one when Language is null or empty.
			if (string.IsNullOrEmpty(BP2NetUser.Instance.Language))
			{
				// Korean and Japanese codes are stored as is; Chinese codes map to "zhbun" or
				// "zhgan" by code and country, e.g. "zh" with country "TW" gives "zhbun"; anything
				// else falls back to "en".
				if (string.Equals("ko", language_code) || string.Equals("ja", language_code))
				{
					BP2NetUser.Instance.Language = language_code;
				}
				
				
				//zh-Hant, zh-HK, zh-TW							: 번체, just analyse
				//zh, zh-Hans										: 간체, just analyse
				
				//아이폰같은 경우 zh-Hant, zh-HK, zh-TW을 사용하나 서버팀과 협의 끝에
				//안드로이드에서 들어오는 코드 기준으로 백체/간체를 구분하기로 함
				//예를들어 zh_HK, zh_TW, zh_TW면 번체
				//zh_CN, zh_SG나 간체 그 외나 간체
				//zh-Hans도 간체취급
				//zh는 TW면 번체, CN이면 간체
				else if (string.Equals("zh-Hant", language_code) ||
				         string.Equals("zh-HK", language_code) || string.Equals("zh_HK", language_code) ||
				         string.Equals("zh-TW", language_code) || string.Equals("zh_TW", language_code) ||
				         (string.Equals("zh", language_code) && string.Equals("TW", country_code)))
				{
					// zhbun (right) zhban (typo)
					BP2NetUser.Instance.Language = "zhbun";
				}
				else if (string.Equals("zh-Hans", language_code) ||
				         string.Equals("zh_CN", language_code) || string.Equals("zh_SG", language_code) ||
				         (string.Equals("zh", language_code) && string.Equals("CN", country_code)))
				{
					// zhgan (right) zhgan2 (legacy)
					BP2NetUser.Instance.Language = "zhgan";
				}
				else
				{
					BP2NetUser.Instance.Language = "en";
				}
			}
			
			// The postfix is the upper-cased key, e.g. "zhgan" gives "ZHGAN", which the popups
			// append to table field names such as "name".
			BP2NetUser.Instance.LanguagePostfix = BP2NetUser.Instance.Language.ToUpper();
			BP2NetUser.Instance.setfont( BP2NetUser.Instance.Language );
			
			BP2NetUser.Instance.numCountryCode = country_code_num;

			// Parallel arrays: the key equal to Language sets Localization.language to the display
			// name at the same index; a key with no match leaves it unchanged.
			string[] langName = new string[] {"한국어", "English", "日本語", "简体中文","繁体中文", "Deutsch", "français", "español", "русский", "português", "Indonesia"};
			string[] langKey = new string[] {"ko", "en", "ja", "zhgan","zhbun", "de", "fr", "es", "ru", "pt", "id"};

			for(int i = 0; i < langName.Length; ++i)
			{
				if(BP2NetUser.Instance.Language.Equals(langKey[i]))
				{
					Localization.language = langName[i];
				}
			}

			// Saving only happens on a successful locale callback, persisting the chosen language
			// and country code.
			BP2NetUser.Instance.SaveGameData();
		}
	}
}
