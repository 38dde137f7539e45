/*
 * Picks and shows the first UI screen from the carrier state, runs every screen change behind a
 * black fade overlay, and manages the network connect-and-login sequence. A screen change goes
 * from DoNextScreen or DoPrevScreen to a reversed fade tween, then OnFadeInFinishedDoNextScreen
 * switches the screen and plays the tween forward, and OnFadeOutFinishedDoNextScreen hides the
 * overlay. The connect callback only sets connectSuccess; Update consumes it, subscribes the login
 * and error handlers, and counts down connectingTimeOut. Every failure path ends in
 * onHideReconnectAlert, which shows the network alert that restarts the app.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using SolteZo;
using System;
using System.Collections.Generic;

public class CSceneManager : CBaseSceneManager
{
	public bool isPassUnloadTexure = false;
	public GameObject m_BlackFadeIn;
	public Camera _MainCamera;
	UILabel m_lblMemoryInfo;
	UILabel m_lblVersionInfo;
	CAlert reconnectAlert;
	/// <summary>
	/// True until focus is lost, so that only a real return from a lost focus triggers the redraw
	/// in OnApplicationFocus.
	/// </summary>
	bool focused = true;
	bool paused = false;
	public int refreshTick = 0; 
	float refreshDelta = 0;
	/// <summary>
	/// Set by OnConnect and handled on the next Update, not inside the connect callback.
	/// </summary>
	bool connectSuccess = false;
	/// <summary>
	/// Frames left before the connect attempt is treated as failed; 0 means no countdown is
	/// running.
	/// </summary>
	int connectingTimeOut = 0;

	protected override void onAwake(string cryptionKey)
	{
		CSolteZo.DebugLog("CSceneManager::onAwake(string)");
		base.onAwake(cryptionKey);
	}

	void Awake()
	{
		CSolteZo.DebugLog("CSceneManager::Awake()");
		onAwake("CRYPTION_KEY_PLACEHOLDER");
		m_lblMemoryInfo = CSolteZo.FindObject("MemoryInfo", this.gameObject).GetComponent<UILabel>();
		m_lblVersionInfo = CSolteZo.FindObject("Version", this.gameObject).GetComponent<UILabel>();
		CSolteZo.DebugLog("CSceneManager::Awake() : get moemory info object .... ");
		CSolteZo.DebugLog("CSceneManager::Awake() : get version info object .... ");

		// Falls back to the main UI package only when the base class left the name unset.
		if (m_screenPackageName == null)
		{
			m_screenPackageName = "UI:Main/";
		}
		CSolteZo.DebugLog("CSceneManager::Awake() : done .... ");
	}

	// Use this for initialization
	void Start()
	{
		CSolteZo.DebugLog("CSceneManager::Start() : started .... ");

		CSolteZo.Instance.getMemoryInfo(onGetMemoryInfo);

		// The overlay starts active so that the first screen appears behind it; DoFirstScreen then
		// fades it out.
		m_BlackFadeIn.SetActive(true);



		// The version label gets a suffix per server, e.g. "Version : " + version + "_rev_api_" +
		// revision; any other server gets "_rev_alpha_".
		if (BP2Net.Instance.connectDevServer == BP2Net.SERVER.VELTETEC_SOLTARO)
		{
			m_lblVersionInfo.text = "Version : " + BP2Net.Instance.version_string + "_rev_soltaro_" + BP2Net.Instance.revision;
		}
		else if (BP2Net.Instance.connectDevServer == BP2Net.SERVER.VELTETEC_API_ADMIN)
		{
			m_lblVersionInfo.text = "Version : " + BP2Net.Instance.version_string + "_rev_api_" + BP2Net.Instance.revision;
		}
		else if (BP2Net.Instance.connectDevServer == BP2Net.SERVER.VELTETEC_PRIVILIX)
		{
			m_lblVersionInfo.text = "Version : " + BP2Net.Instance.version_string + "_rev_privilix_" + BP2Net.Instance.revision;
		}
		else
		{
			m_lblVersionInfo.text = "Version : " + BP2Net.Instance.version_string + "_rev_alpha_" + BP2Net.Instance.revision;
		}


		CSolteZo.DebugLog("CSceneManager::Start() : set version info .... ");

		DoFirstScreen();

	}
	//Indicator until scene loading start
	IEnumerator LoadIndicator()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		// Starts the platform activity indicator and yields a single zero-second wait before the
		// coroutine ends.
		yield return new WaitForSeconds(0.0f);
	}

	void OnApplicationFocus(bool focusStatus)
	{
		CSolteZo.DebugLog("OnApplicationFocus : " + focusStatus);
		// Repeated focus-true events are ignored; only the first one after a loss rebroadcasts
		// SetDirty to redraw the UI.
		if (focusStatus && !focused)
		{
			
			onApplicationFocus(true);
			focused = true;
			CSolteZo.DebugLog("=====Intro Pause redraw Label UI");
			UIRoot.Broadcast("SetDirty");

		}
		else if (!focusStatus)
		{
			onApplicationFocus(false);
			focused = false;
		}
	}

	void refreshLabels()
	{
		// Passing false collects only active labels, so inactive ones are not marked dirty.
		UILabel[] lbls = gameObject.GetComponentsInChildren<UILabel>(false);
		if (lbls != null && lbls.Length > 0)
		{
			foreach (UILabel lab in lbls)
			{
				lab.SetDirty();
			}
			CSolteZo.DebugLog("has " + lbls.Length + " uilabels : " + refreshTick);
		}

		lbls = null;
	}

	protected override void onUpdate()
	{
		base.onUpdate();
	}
	
	// Update is called once per frame
	void Update()
	{
		onUpdate();
		// When pktManager is still null, the flag is set again so that the next frame retries the
		// login subscription.
		if (connectSuccess)
		{
			BP2NetClient.Instance.OnConnect -= this.OnConnect;
			connectSuccess = false;
			connectingTimeOut = 0;
			if (BP2NetClient.Instance.pktManager != null)
			{
				BP2NetClient.Instance.pktManager.onLogin += this.OnLogin;
				BP2NetClient.Instance.pktManager.onError += this.OnError;
				// Login gets 1 while a reconnect alert is showing and 0 otherwise.
				if (null != reconnectAlert)
				{
					BP2NetClient.Instance.Login(1);
				}
				else
				{
					BP2NetClient.Instance.Login(0);
				}
			}
			else
			{
				connectSuccess = true;
			}
		}

		// Counts down once per Update, so 300 frames is about 5 seconds at 60 fps; reaching 0 goes
		// down the same failure path as a failed login.
		if (connectingTimeOut > 0)
		{
			--connectingTimeOut;
			if (connectingTimeOut == 0)
			{
				if (null != reconnectAlert)
				{
					reconnectAlert.OnHide += onHideReconnectAlert;
					reconnectAlert.Hide();
				}
				else
				{
					onHideReconnectAlert(null);
				}
			}
		}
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

	string m_nextScreenName;
	public void DoNextScreen(string screenname)
	{
		CSolteZo.DebugLog("CScreenManager::DoNextScreen(" + screenname + ")");
		m_nextScreenName = screenname;
		m_BlackFadeIn.SetActive(true);
		// The collider stays on for the whole transition so the overlay, not the screen below,
		// takes touches; OnFadeOutFinishedDoNextScreen turns it off.
		m_BlackFadeIn.GetComponent<BoxCollider>().enabled = true;

		m_BlackFadeIn.GetComponent<TweenAlpha>().AddOnFinishedOneshot(OnFadeInFinishedDoNextScreen);
		m_BlackFadeIn.GetComponent<TweenAlpha>().enabled = true;
		m_BlackFadeIn.GetComponent<TweenAlpha>().PlayReverse();
	}

	public void DoPrevScreen()
	{
		// Unity appends "(Clone)" to instantiated objects, so "MainMenu(Clone)" becomes
		// "MainMenu", the name NextScreen expects.
		m_nextScreenName = m_prevScreen.name.Replace("(Clone)", string.Empty);
		CSolteZo.DebugLog("CScreenManager::DoPrevScreen() : " + m_nextScreenName);
		m_BlackFadeIn.SetActive(true);
		m_BlackFadeIn.GetComponent<BoxCollider>().enabled = true;

		m_BlackFadeIn.GetComponent<TweenAlpha>().AddOnFinishedOneshot(OnFadeInFinishedDoNextScreen);
		m_BlackFadeIn.GetComponent<TweenAlpha>().enabled = true;
		m_BlackFadeIn.GetComponent<TweenAlpha>().PlayReverse();
		BP2Net.Instance.refreshBaseData(null);
		BP2Net.Instance.RefreshUserData(-1, null);
	}

	public void OnFadeInFinishedDoNextScreen()
	{
		CSolteZo.DebugLog("CScreenManager::OnFadeInFinishedDoNextScreen");
		CConnectingIndicator.Instance.Hide();
		// Switches screens while the overlay covers the view, then plays the tween forward to
		// reveal the new screen.
		NextScreen(m_nextScreenName);

		m_BlackFadeIn.GetComponent<TweenAlpha>().AddOnFinishedOneshot(OnFadeOutFinishedDoNextScreen);
		m_BlackFadeIn.GetComponent<TweenAlpha>().PlayForward();
	}

	public void OnFadeOutFinishedDoNextScreen()
	{
		m_BlackFadeIn.GetComponent<BoxCollider>().enabled = false;
		m_BlackFadeIn.SetActive(false);
		// Resets the counter that refreshLabels prints, once the overlay is gone.
		refreshTick = 0;	
	}

	public void DoFirstScreen()
	{
		CSolteZo.DebugLog("CSceneManager::DoFirstScreen : " + CCarrier.Instance.State());

		if (CCarrier.Instance.State() == CCarrier.STATE.UI_RESULT_SINGLE_PLAY) 
		{
			// Casting the score to long before comparing avoids truncating it; the new best is
			// stored back as int.
			if ((long)Singleton<CGameData>.Instance.m_1P.m_nScore > BP2NetUser.Instance.currentBestScore)
			{
                    CCarrier.Instance.isBestScore = true;

				BP2NetUser.Instance.currentBestScore = (int)Singleton<CGameData>.Instance.m_1P.m_nScore;
				// A new best score raises larva to at least 6, leaving counts above 6 unchanged.
				if (BP2NetUser.Instance.larva < 6)
				{
					BP2NetUser.Instance.larva = 6;
				}
                
				BP2NetUser.Instance.SaveGameData();

				BP2NetTelvirix.Instance.bFlagShowRank = false;
				BP2NetTelvirix.Instance.SendRequestUpdateBestScore();

				// update leaderboard, if log-in state
					if (Social.localUser.authenticated == true)
					{
						Social.ReportScore(BP2NetUser.Instance.currentBestScore, "LEADERBOARD_ID_PLACEHOLDER", delegate(bool success) {
							// 등록 여부 false라도 relogin은 하지 않음 
						});
					}
			}
			m_nextScreenName = "1P_Result_pop";
		} 
		else if (CCarrier.Instance.State() == CCarrier.STATE.UI_EXIT_TUTORIAL)
		{
			BP2NetUser.Instance.SaveGameData();
			m_nextScreenName = "MainMenu";
			// The tutorial exit is consumed by resetting the carrier to START, unlike the result
			// states, which are left as they are.
			CCarrier.Instance.SetState(CCarrier.STATE.START);
		}
		else if (CCarrier.Instance.State() == CCarrier.STATE.UI_RESULT_SPECIAL_MATCH || CCarrier.Instance.State() == CCarrier.STATE.UI_EXIT_SPECIAL_MATCH)
		{
			m_nextScreenName = "Mission_Match";
		}
		else
		{
			m_nextScreenName = "MainMenu";
		}
		
		// The Show calls come after NextScreen, because GetScreen returns the screen instance that
		// NextScreen created.
		NextScreen(m_nextScreenName);
		if (CCarrier.Instance.State() == CCarrier.STATE.UI_RESULT_SINGLE_PLAY)
		{
			((C1P_ResultPop)GetScreen(m_nextScreenName)).Show();
		}
		else if (CCarrier.Instance.State() == CCarrier.STATE.UI_RESULT_SPECIAL_MATCH || CCarrier.Instance.State() == CCarrier.STATE.UI_EXIT_SPECIAL_MATCH)
		{
			((CMission_Match)GetScreen(m_nextScreenName)).Show((CMission_Match.TAB)(BP2Net.Instance.specialMatchInfo["openState"].AsInt));
		}

		// DoFirstScreen plays only the forward half of the fade, since Start already activated the
		// overlay.
		m_BlackFadeIn.GetComponent<TweenAlpha>().AddOnFinishedOneshot(OnFadeOutFinishedDoNextScreen);
		m_BlackFadeIn.GetComponent<TweenAlpha>().PlayForward();
	}

	/// <summary>
	/// Repeats the special-match branch of DoFirstScreen: shows Mission_Match on the tab given by
	/// openState, then fades out.
	/// </summary>
	void onRefreshFromResultSpecialMatch(int retCode)
	{
		m_nextScreenName = "Mission_Match";
		
		NextScreen(m_nextScreenName);
		((CMission_Match)GetScreen(m_nextScreenName)).Show((CMission_Match.TAB)(BP2Net.Instance.specialMatchInfo["openState"].AsInt));

		m_BlackFadeIn.GetComponent<TweenAlpha>().AddOnFinishedOneshot(OnFadeOutFinishedDoNextScreen);
		m_BlackFadeIn.GetComponent<TweenAlpha>().PlayForward();
	}

	void onGetMemoryInfo(int code, uint total, uint free , uint used)
	{
		if (0 == code)
		{
			// Integer division truncates, e.g. 1,610,612,736 free becomes 1536 MB; free memory is
			// shown before total.
			m_lblMemoryInfo.text = "Memory : " + (free / 1024 / 1024).ToString() + "MB / " + (total / 1024 / 1024).ToString() + "MB";
		}

	}
	
	void onRefreshServerList(int retCode)
	{
		// Only retCode 1 starts a connection and arms the 300-frame timeout; any other value goes
		// straight to the restart alert.
		if (1 == retCode)
		{
			BP2NetClient.Instance.OnConnect += this.OnConnect;
			BP2NetClient.Instance.Connect();
			connectingTimeOut = 300;
		}
		else
		{
			if (null != reconnectAlert)
			{
				reconnectAlert.OnHide += onHideReconnectAlert;
				reconnectAlert.Hide();
			}
			else
			{
				onHideReconnectAlert(null);
			}
		}
	}
	
	void onHideReconnectAlert(CPopupManager.CPopupBase p)
	{
		// p is null when no alert existed; otherwise the handler unsubscribes itself so that it
		// runs once per alert.
		if (null != p)
		{
			p.OnHide -= onHideReconnectAlert;
		}
		reconnectAlert = null;
		
		CPopupManager.Instance.ShowNetworkAlertAndRestartApp(null);
	}
	
	public void OnConnect()
	{
		CSolteZo.DebugLog("OnConnect");
		connectSuccess = true;
	}
	

	public void OnError(uint errorno)
	{
		CSolteZo.DebugLog("login error");
		// Clearing the timeout stops Update from starting a second failure path for the same
		// attempt.
		connectingTimeOut = 0;
		if (null != reconnectAlert)
		{
			reconnectAlert.OnHide += onHideReconnectAlert;
			reconnectAlert.Hide();
		}
		else
		{
			onHideReconnectAlert(null);
		}		
		BP2NetClient.Instance.Disconnect();	
	}
	
	public void OnLogin(uint errorno)
	{
		if (0 == errorno)
		{
			CSolteZo.DebugLog("login success");
			connectingTimeOut = 0;
			BP2NetClient.Instance.pktManager.onLogin -= this.OnLogin;
			BP2NetClient.Instance.pktManager.onError -= this.OnError;

			BP2NetClient.Instance.onFocusReconnect = false;


			// On success the alert is hidden without subscribing onHideReconnectAlert, so no
			// restart alert follows.
			if (null != reconnectAlert)
			{
				reconnectAlert.Hide();
				reconnectAlert = null;
			}

			BP2Net.Instance.LoadFriends(null);

			// Builds the first screen only when none exists, as on a first connect; a reconnect
			// keeps the current screen.
			if (CSolteZo.Instance.sceneManager.screen == null)
			{
				DoFirstScreen();
			}
		}
		else
		{
			CSolteZo.DebugLog("login failed");
			connectingTimeOut = 0;
			BP2NetClient.Instance.pktManager.onLogin -= this.OnLogin;
			BP2NetClient.Instance.pktManager.onError -= this.OnError;

			if (null != reconnectAlert)
			{
				reconnectAlert.OnHide += onHideReconnectAlert;
				reconnectAlert.Hide();
			}
			else
			{
				onHideReconnectAlert(null);
			}

			BP2NetClient.Instance.Disconnect();
		}
	}


	string m_nextSceneName;
	public void DoNextScene(string scenename)
	{
		m_nextSceneName = scenename;
		
		// Unlike DoNextScreen, this plays the tween forward and loads the scene when it finishes,
		// with no second fade.
		m_BlackFadeIn.GetComponent<TweenAlpha>().AddOnFinishedOneshot(OnFadeInFinishedDoNextScene);
		m_BlackFadeIn.SetActive(true);
		m_BlackFadeIn.GetComponent<TweenAlpha>().enabled = true;
		m_BlackFadeIn.GetComponent<TweenAlpha>().PlayForward();
	}
	
	public void OnFadeInFinishedDoNextScene()
	{
		Application.LoadLevel(m_nextSceneName);
	}
}
