/*
 * Runs the title screen from start-up until the game moves to the main scene. Init and OnShow
 * prepare the network layer and start single-mode loading. Its callback, onLoadBaseData or a
 * successful TCP OnLogin then calls EnableTouchScreen, which shows the blinking touch prompt and
 * makes the title tappable. Each tap passes a fixed chain of gates (terms agreement, privacy
 * popup, server user id, nickname) before the carrier state is set and the main scene is
 * requested. Update polls a connect flag to begin the TCP login, animates the prompt and starts
 * the social login once a nickname exists, and the back key checks the same gates before offering
 * to quit.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Detectors;
using System.Collections.Generic;
using Components;
using SolteZo;



public class CIntroScreen : CBaseScreen
{
	CHiddenMenu m_HiddenMenu;
	public GameObject					m_Title;
	public GameObject					m_TouchScreen;
	public GameObject					m_LblNetState;
	public GameObject					m_LoadingProgress;
	public UISlider						m_ProgressBar;

	bool m_bLoadFriendsComplete = false;
	bool m_bLoadResourcesComplete = false;
	bool m_bTcpLoginComplete = false;
	/// <summary>
	/// Set by OnConnect and consumed by Update, which starts the TCP login on its next frame.
	/// </summary>
	bool connectSuccess = false;

	/// <summary>
	/// Seconds built up toward the next blink, and which of the two prompt sprites is shown (0 or
	/// 1).
	/// </summary>
	float mDelta = 0f;
	int m_touchScreenFrame = 0;
	/// <summary>
	/// Makes Update request SocialLogin at most once for this screen instance; Init does not reset
	/// it.
	/// </summary>
	bool bTryLogin = false;

	public override void Init( bool hasBackKey )
	{
		base.Init ( hasBackKey );
		m_bLoadFriendsComplete = false;
		m_bLoadResourcesComplete = false;
	
		BP2Net.Instance.Init();

		// The title stays untappable until EnableTouchScreen sizes and enables this collider.
		m_Title.GetComponent<BoxCollider>().enabled = false; ;
		m_TouchScreen.SetActive( false );
		m_LoadingProgress.SetActive( false );
		CSolteZo.Instance.web.Resume();
	}

	void OpenPopAgreement()
	{
		CPopAgreement pop = new CPopAgreement();
		pop.m_goIntro = this.transform.gameObject;
		// Whenever the agreement popup hides, OnHideAgreement opens the privacy popup, so the two
		// consents always come in that order.
		pop.OnHide += OnHideAgreement;
		pop.Show();
		pop = null;
	}

	void OpenPopSetNickname()
	{
		CPopSetNickName pop = new CPopSetNickName();
		pop.m_goIntro = this.transform.gameObject;
		// loadCountry runs first so strCountryCode is filled before it is handed to the popup.
		BP2NetUser.Instance.loadCountry();
		pop.m_strCode = BP2NetUser.Instance.strCountryCode;
		pop.Show();
		pop = null;
	}

	public override void OnShow()
	{
		// -1 stops the device screen from dimming while the intro waits for input.
		Screen.sleepTimeout = -1;
		{
			UI2DSprite title = this.transform.Find("AnchorTop/Title").GetComponent<UI2DSprite>();
			// The title width follows the screen width scaled by cv and is set before base.OnShow
			// runs.
			title.width = (int)(Screen.width*cv);
		}
		base.OnShow();

		(CSolteZo.Instance.sceneManager as CIntroSceneManager).m_BlackFadeIn.GetComponent< AudioSource >().volume = BP2NetUser.Instance.volumeBgm * 0.3f;
		(CSolteZo.Instance.sceneManager as CIntroSceneManager).m_BlackFadeIn.GetComponent< AudioSource >().Play();
		// The result arrives in onInitializeSingleMode; until it reports success, the touch prompt
		// stays hidden.
		BP2Net.Instance.InitializeSingleMode( this.onInitializeSingleMode );
	}

	void OnHideAgreement( CPopupManager.CPopupBase pop )
	{
		ShowPopPrivate();
	}

	private void onInitializeSingleMode( bool isLoaded )
	{
		// A false result does nothing, which leaves the title with no prompt and no enabled
		// collider.
		if( isLoaded ) {
			BP2Net.Instance.InitializeSingleModeSubData();

			m_bLoadResourcesComplete = true;
			m_LoadingProgress.SetActive( false );
			m_bLoadFriendsComplete = true;
			
			EnableTouchScreen();
		}
	}

	public void LoadServiceProperties()
	{
		updateLogLabel( Localization.Get("STR_VERSION_CHECK") );
		// The label keeps the version-check text until onLoadServiceProperties clears it.
		BP2Net.Instance.LoadServiceProperties( onLoadServiceProperties );
	}

	//--------------------------------------------------------------------------
	IEnumerator LoginForShowHSPPopup()
	{
		yield return new WaitForSeconds(1);
	}
	
	//--------------------------------------------------------------------------
	private void onLoadServiceProperties( int hspresultcode )
	{
		updateLogLabel( string.Empty );
	}

	public void OnToastTermsAgree( CPopupManager.CPopupBase p )
	{	
	}

	private void onLoginReady( bool success )
	{
	}
	
	//--------------------------------------------------------------------------
	private void onResourceDownloadReady( bool success )
	{
	}
	
	//--------------------------------------------------------------------------
	private void onLoadBaseData( bool success )
	{
		// Failure shows a network alert that restarts the app, tagged with this callback's name.
		// Success does the same steps as onInitializeSingleMode.
		if( success == false ) {
			CSolteZo.DebugLog("false");
			CPopupManager.Instance.ShowNetworkAlertAndRestartApp( "onLoadBaseData" );
		} else {
			m_bLoadResourcesComplete = true;
			m_LoadingProgress.SetActive( false );
			m_bLoadFriendsComplete = true;
			EnableTouchScreen();
		}
	}
	
	//--------------------------------------------------------------------------
	private void onGameServerWebLoginComplete( int retCode )
	{
	}
	
	//--------------------------------------------------------------------------
	public void BP2NetLoadFriends()
	{
		updateLogLabel(Localization.Get("IM_STR_LOADING_FRIENDS_LIST"));
		// onBP2NetFriendsComplete reveals the prompt whatever _loaded reports.
		BP2Net.Instance.LoadFriends(
			new BP2NetResponseHandler.delegateComplete(onBP2NetFriendsComplete));
	}
	
	//--------------------------------------------------------------------------
	void onBP2NetFriendsComplete(bool _loaded)
	{
		m_bLoadFriendsComplete = true;
		EnableTouchScreen();
	}
	
	//--------------------------------------------------------------------------
	public void EnableTouchScreen()
	{
		updateLogLabel("");
		// The sprite key is built from m_touchScreenFrame+1, so frame 0 reads IM_SPR_TOUCH_01 and
		// frame 1 reads IM_SPR_TOUCH_02, both looked up through Localization.
		m_TouchScreen.GetComponent<UISprite>().spriteName = Localization.Get("IM_SPR_TOUCH_0" + (m_touchScreenFrame+1));
		m_TouchScreen.GetComponent<UISprite>().MakePixelPerfect();
		m_TouchScreen.SetActive( true );
		
		// The collider takes the title sprite's size and is centered half a height below the
		// origin, so it spans from the origin downward. For example, a 400x200 sprite gives a box
		// centered at y = -100.
		m_Title.GetComponent<BoxCollider>().size = (Vector3)m_Title.GetComponent<UI2DSprite>().localSize;
		m_Title.GetComponent<BoxCollider>().center = new Vector3( 0, -0.5f * m_Title.GetComponent<BoxCollider>().size.y, 0 );
		m_Title.GetComponent<UIButton>().enabled = true;
		m_Title.GetComponent<BoxCollider>().enabled = true;

		Debug.Log("============================================ Start Check Permission");

		// This can run more than once (from each load callback and from OnLogin), and each run
		// opens a new instance of whichever consent popup is still pending.
		if( BP2NetUser.Instance.bFlagDisplayAgreement == false ){
			
			OpenPopAgreement();
			
		}else{
			if( BP2NetUser.Instance.bFlagDisplayPrivate == false ){
				
				CPopPrivate pop = new CPopPrivate();
				pop.m_goIntro = this.transform.gameObject;
				pop.Show();
				pop = null;
			}
			
		}

	}
	
	//--------------------------------------------------------------------------
	public void OnTouchScreen()
	{
		// Gates are checked in order, and a tap stops at the first one not yet met.
		if( BP2NetUser.Instance.bFlagDisplayAgreement == false ){
			
			OpenPopAgreement();

		}else{
			if( BP2NetUser.Instance.bFlagDisplayPrivate == false ){
				
				CPopPrivate pop = new CPopPrivate();
				pop.m_goIntro = this.transform.gameObject;
				pop.Show();
				pop = null;
				
			}else{
				// int.MaxValue marks a user without a server id. The same tap requests an id and
				// opens the nickname popup.
				if( BP2NetUser.Instance.uid_Server == int.MaxValue ){					
					BP2NetTelvirix.Instance.SendRequestUserID();
					OpenPopSetNickname();
					return;
				}
				if( BP2NetUser.Instance.nickName == null ){
					OpenPopSetNickname();
				}else{
					// The prompt and title input are turned off before the scene change, so
					// further taps cannot start it again.
					m_TouchScreen.SetActive( false );
					m_Title.GetComponent<UIButton>().enabled = false;
					m_Title.GetComponent<BoxCollider>().enabled = false;

					CCarrier.Instance.SetState( CCarrier.STATE.START );
					(CSolteZo.Instance.sceneManager as CIntroSceneManager).DoNextScene( "main" );

				}
			}
		
		}
	}
	
	//--------------------------------------------------------------------------
	private void onChangeLoginType( int retCode, bool isReward )
	{
		// Only a result code of 1 together with isReward counts as a received reward, and both
		// branches only log.
		if( retCode == 1 && isReward == true ) {
			CSolteZo.DebugLog("get social mapping reward");
		} else {
			CSolteZo.DebugLog("no receive social mapping reward");
		}
	}

	//--------------------------------------------------------------------------
	private void updateLogLabel( string text )
	{
		m_LblNetState.GetComponent<UILabel>().text = text;
	}
	
	//--------------------------------------------------------------------------
	public void OnConnect()
	{
		CSolteZo.DebugLog("");
		// Only raises a flag; Update does the follow-up work on its next frame.
		connectSuccess = true;
	}
	
	//--------------------------------------------------------------------------
	public void OnError( uint errorno )
	{
		CSolteZo.DebugLog("login error");
		CPopupManager.Instance.ShowAlertAndRestartApp("", BP2NetPacket.getErrorString( errorno ) );
		// This handler removes neither itself nor OnLogin. Only OnLogin unsubscribes both.
		BP2NetClient.Instance.Disconnect();
	}

	//--------------------------------------------------------------------------
	public void OnLogin( uint errorno )
	{
		// 0 means success. Both branches remove both handlers so that a later packet cannot call
		// back into this screen.
		if( errorno == 0 ){
			CSolteZo.DebugLog("login success");
			BP2NetClient.Instance.pktManager.onLogin -= OnLogin;	
			BP2NetClient.Instance.pktManager.onError -= OnError;
			// onFocusReconnect is cleared only on a successful login.
			BP2NetClient.Instance.onFocusReconnect = false;
			updateLogLabel("");
			m_bTcpLoginComplete = true;
			EnableTouchScreen();
			StartCoroutine( enumRequestPaymentInfo() );
		}else{
			CSolteZo.DebugLog("login failed");
			BP2NetClient.Instance.pktManager.onLogin -= OnLogin;
			BP2NetClient.Instance.pktManager.onError -= OnError;
			CPopupManager.Instance.ShowAlertAndRestartApp("", BP2NetPacket.getErrorString( errorno ) );
			BP2NetClient.Instance.Disconnect();
		}
	}

	//--------------------------------------------------------------------------
	IEnumerator enumRequestPaymentInfo()
	{
		yield return new WaitForSeconds(0.1f);
	}

	public override void Update()
	{
		base.Update();

		// OnConnect is unsubscribed as soon as the flag is seen. If pktManager does not exist yet,
		// the flag is set back to true, so the check repeats every frame until it does.
		if( connectSuccess == true ) {
			BP2NetClient.Instance.OnConnect -= OnConnect;
			connectSuccess = false;
			if( BP2NetClient.Instance.pktManager != null ) {
				updateLogLabel(Localization.Get("IM_STR_LOGIN_TO_GAME_SERVER"));
				BP2NetClient.Instance.pktManager.onLogin += OnLogin;
				BP2NetClient.Instance.pktManager.onError += OnError;
				BP2NetClient.Instance.Login(0, 0);
			} else {
				connectSuccess = true;
			}
		}


		// 터치 화면 깜빡임
		if (m_TouchScreen.activeSelf == true)
		{
			// RealTime.deltaTime builds up toward a 0.5 s period and the overshoot is carried
			// over. For example, 0.52 s swaps the frame and leaves 0.02 s, so the prompt
			// alternates between its two sprites about twice a second.
			mDelta += RealTime.deltaTime;
			float animationFps = 0.5f;
			if (animationFps < mDelta)
			{
				mDelta = animationFps > 0f ? (mDelta - animationFps) : 0f;
				m_touchScreenFrame = (m_touchScreenFrame == 1 ? 0 : 1);
				m_TouchScreen.GetComponent<UISprite>().spriteName = Localization.Get("IM_SPR_TOUCH_0" + (m_touchScreenFrame+1));
				m_TouchScreen.GetComponent<UISprite>().MakePixelPerfect();
			}
		}

		// Fires on the first frame a nickname is present; bTryLogin blocks any repeat.
		if(BP2NetUser.Instance.nickName != null && !bTryLogin){
			bTryLogin = true;
			BP2NetTelvirix.Instance.SocialLogin();
		}
	}

	public override void OnBackKeyReleased()
	{
		// The gates are checked in the same order as in OnTouchScreen. Each alert is built only
		// when no alert is current, so repeated presses do not stack them, and closing with OK
		// quits through GameOut.
		if( BP2NetUser.Instance.bFlagDisplayAgreement == false && CAlert.current == null ){
			CAlert alert = new CAlert();
			alert.OnHide += GameOut;
			alert.SetButtonType( CAlert.BTN_TYPE.BTN_TYPE_CANCEL_CLOSE );
			// Title and message here are literal Korean strings, not Localization keys like the
			// other alerts.
			alert.Show("서비스 이용 약관", "서비스 이용 약관에 동의하지 않을 경우 게임이 종료됩니다.\n종료하시겠습니까?");
			return;
		}
		
		if( BP2NetUser.Instance.bFlagDisplayPrivate == false && CAlert.current == null  ){
			CAlert alert = new CAlert();
			alert.OnHide += GameOut;
			alert.SetButtonType( CAlert.BTN_TYPE.BTN_TYPE_CANCEL_CLOSE );
			alert.Show("개인정보 취급 방침 약관", "개인정보 취급 방침 약관에 동의하지 않을 경우 게임이 종료됩니다.\n종료하시겠습니까?");
			return;
		}
		
		if( BP2NetUser.Instance.nickName == null && CAlert.current == null  ){
			CAlert alert = new CAlert();
			alert.OnHide += GameOut;
			alert.SetButtonType( CAlert.BTN_TYPE.BTN_TYPE_CANCEL_CLOSE );
			alert.Show( Localization.Get("GS_LBL_SETNATION"), Localization.Get("DESC_SELECT_NATION") );
			return;
		}

		// With no popup open, the back key asks to quit. Otherwise it closes the top popup, and it
		// quits directly when HideTop returns false.
		if( CPopupManager.Instance.popupCount() == 0 ) {
			CAlert alert = new CAlert();
			alert.OnHide += GameOut;
			alert.SetButtonType( CAlert.BTN_TYPE.BTN_TYPE_CANCEL_CLOSE );
			alert.Show( Localization.Get( "TITLE_NOTIFICATION" ), Localization.Get( "CM_STR_QUIT_CONFIRM" ) );
		} else {
			if (CPopupManager.Instance.HideTop() == false)
			{
				BP2Net.Instance.ApplicationQuit();
			}
		}
	}

	void GameOut(CPopupManager.CPopupBase a) {
		// Quits only when the current alert was closed with its OK button. Any other close leaves
		// this handler attached and the game running.
		if( CAlert.current != null && CAlert.current.closeReason == CAlert.CLOSE_REASON.CLOSE_BUTTON_OK ) {
			a.OnHide -= GameOut;
			BP2Net.Instance.ApplicationQuit();
		}
	}

/// <summary>
/// This is the same privacy popup that EnableTouchScreen and OnTouchScreen build inline.
/// </summary>
public void ShowPopPrivate()
{
		CPopPrivate pop = new CPopPrivate();
		pop.m_goIntro = this.transform.gameObject;
		pop.Show();
		pop = null;
}
}

/// <summary>
/// This subclass and the next register themselves as CAlert.current before loading the shared alert
/// prefab, so back-key checks see them as the open alert.
/// </summary>
public class csPopPermissionInfo : CAlert {

	public csPopPermissionInfo() 
	{
		CAlert.current = this;
		Init("BP2UI/Prefabs/Alert");
	}
}

public class csPopPermissionReject : CAlert {
	
	public csPopPermissionReject() 
	{
		CAlert.current = this;
		Init("BP2UI/Prefabs/Alert");
	}
}
