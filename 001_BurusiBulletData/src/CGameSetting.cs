/*
 * Runs the game's settings screen. Each time the screen is shown, initialize looks up its UI
 * children by name and fills the sound toggles, vibration toggle, layout label, language list,
 * coupon button and login captions from BP2NetUser and from the Google Play Games (Social) and
 * Facebook login state. Toggle and popup handlers compare the new value with the stored one, apply
 * it to audio or vibration, and persist it through BP2NetUser. Popups and alerts report back
 * through callbacks or events, which most handlers unsubscribe as soon as they run. SNS account
 * mapping results are dispatched by return code to success, failure, an account-selection popup or
 * an error alert. Leaving the screen re-applies the BGM volume before returning to the previous
 * screen.
 */
using UnityEngine;
using System.Collections;
using SolteZo;
using System.Collections.Generic;
using Facebook.Unity;
using System;
using System.Security.Cryptography;
using SimpleJSON;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Instance is set in Init. The UI fields below are filled only by initialize, which runs from
/// OnShow, so the click and toggle handlers expect the screen to have been shown first.
/// </summary>
public class CGameSetting : CBaseScreen{

	public GameObject memberNum;

	/// <summary>
	/// 각각의 설정 버튼들
	/// </summary>
	GameObject m_chkBoxBGM;
	GameObject m_chkBoxEGM;
	GameObject m_chkBoxVib;
	GameObject m_btnLayout;
	GameObject m_listLanguage;
	GameObject m_lblAccount;
	public GameObject m_btnGoogle;
	public GameObject m_btnGameCenter;
	public GameObject m_btnCoupon;
	GameObject m_btnFacebook;
	UILabel m_lbLoginG;
	UILabel m_lbLoginF;
	public bool m_bOverWrite = false;
	public bool m_bAccountState = false;

	/// <summary>
	/// AudioSource found on the scene object named "BGM" during Init; OnChangeChkBoxEGM writes the
	/// effect volume into it.
	/// </summary>
	AudioSource BGM;
    public static CGameSetting Instance = null;
    public int m_requestLoginType;
    /// <summary>
    /// Set by OnGetOtherUserData when auto-login has not finished, so that OnHSPLoginComplete
    /// retries the mapping once and then clears it.
    /// </summary>
    public bool isReMapRequest = false;

    /// <summary>
    /// Account index picked for dropping in OnSelectAccount. SNSMappingResult sends the drop
    /// request only on return code 0, and clears the value after any result.
    /// </summary>
    private string m_strDropUserIndex;

    /// <summary>
    /// Registers this screen as Instance on every call, but looks up the BGM source only when it is
    /// not cached yet. The lookup needs an active object named "BGM" in the scene.
    /// </summary>
    public override void Init(bool hasBackKey)
	{
		base.Init(hasBackKey);

		CSolteZo.DebugLog("CIntroScreen:Init(" + hasBackKey + ")");
        Instance = this;
		if(BGM == null)
		{
			BGM = GameObject.Find("BGM").gameObject.GetComponent<AudioSource> ();
		}
	}	

	/// <summary>
	/// 스마트폰 BackKey 입력
	/// 
	/// </summary>
	public override void OnBackKeyReleased()
	{		
		// With no popup open, the back key leaves the screen, which also saves the BGM volume.
		// Otherwise it only closes the topmost popup, so one press never does both.
		if (CPopupManager.Instance.popupCount() == 0)
		{
			OnClickBackToMain();
		}
		else {
			if (!CPopupManager.Instance.HideTop())
			{
				CSolteZo.DebugLog("====팝업창 지우기 실패");
			}
		}
		
		base.OnBackKeyReleased();
	}

	/// <summary>
	/// 설정 화면 내 버튼값들 및 UI 초기화
	/// </summary>
	void initialize()
	{
        m_bAccountState = false;

        m_requestLoginType = -1;

		// Every lookup below goes by child name under Anchor_Center, so these names must match the
		// screen's hierarchy.
		GameObject AC = CSolteZo.FindObject("Anchor_Center", gameObject);

		UI2DSprite bg = transform.Find("Anchor_Center/BG/Background").GetComponent<UI2DSprite>();
		// The width is Screen.width times cv, truncated to an int; for example 1080 and 0.75 give
		// 810.
		bg.width = (int)(Screen.width * cv);

		GameObject boxSetting = CSolteZo.FindObject("01_Box_Setting", AC);
		m_chkBoxBGM = CSolteZo.FindObject("01_ChkBGM", boxSetting);
		m_chkBoxEGM = CSolteZo.FindObject("02_ChkEGM", boxSetting);
		m_chkBoxVib = CSolteZo.FindObject("03_ChkVib", boxSetting);

		m_chkBoxVib.GetComponent<UIToggle> ().value = BP2NetUser.Instance.isVibrate;

		// boxLanguage holds the Btn_Coupon child, not the language box itself; its visibility
		// follows bFlagDisplayCoupon.
		GameObject boxLanguage = AC.transform.Find ("03_Box_Language/Btn_Coupon").gameObject;

		if (BP2NetUser.Instance.bFlagDisplayCoupon == true)
		{
			boxLanguage.SetActive (true);
		}
		else
		{
			boxLanguage.SetActive (false);
		}

		GameObject boxLayout = CSolteZo.FindObject("02_Box_Layout", AC);
		m_btnLayout = CSolteZo.FindObject("BtnLayout", boxLayout);
		
		GameObject boxLanguage2 = CSolteZo.FindObject("03_Box_Language", AC);
		m_listLanguage = CSolteZo.FindObject("LanguageBox:Language", boxLanguage2);
		EventDelegate.Add(m_listLanguage.GetComponent<UIPopupList>().onChange, OnChangeLanguage);

		GameObject boxAccount = CSolteZo.FindObject("05_Box_Account", AC);
		m_lblAccount = CSolteZo.FindObject("Lbl_Account", boxAccount);

		// On every initialize the Game Center button is hidden, while the Google and Facebook
		// buttons are shown.
		m_btnGameCenter.SetActive (false);
		m_btnGoogle.SetActive (true);
		m_lbLoginG = m_btnGoogle.transform.Find ("Btn_Title").GetComponent<UILabel> ();

		m_btnFacebook = CSolteZo.FindObject("02_Btn_FaceBook", boxAccount);
		m_btnFacebook.SetActive (true);
		m_lbLoginF = m_btnFacebook.transform.Find ("Btn_Title").GetComponent<UILabel> ();

		// Any nonzero stored volume counts as on; only exactly 0 turns a toggle off.
		m_chkBoxBGM.GetComponent<UIToggle> ().value = BP2NetUser.Instance.volumeBgm == 0.0f ? false : true;
		m_chkBoxEGM.GetComponent<UIToggle> ().value = BP2NetUser.Instance.volumeEffect == 0.0f ? false : true;

		m_lblAccount.GetComponent<UILabel> ().text = BP2NetUser.Instance.strUID_Client;

		CSolteZo.DebugLog("BP2NetUser.Instance.btnLayoutType : " + BP2NetUser.Instance.btnLayoutType);
		changeButtonLayout (BP2NetUser.Instance.btnLayoutType);

		// Text 290 is used when the account is authenticated or logged in, and 289 otherwise.
		// changeLanguage and the login callbacks apply the same pair.
		if (Social.localUser.authenticated == true) {
			m_lbLoginG.text = BP2Net.Instance.GetLangText (290);
		} else {
			m_lbLoginG.text = BP2Net.Instance.GetLangText (289);
		}

		if (FB.IsLoggedIn == true) {
			m_lbLoginF.text = BP2Net.Instance.GetLangText (290);
		} else {
			m_lbLoginF.text = BP2Net.Instance.GetLangText (289);
		}
	}

	public void OnClickLobi()
	{		
	}

	public void OnClick_License()
	{
	}

	/// <summary>
	/// The stored BGM volume is 1 or 0, but the camera's AudioSource plays at 0.3 of it; switching
	/// on stores 1.0 and plays at 0.3. When the toggle already matches the stored value, nothing
	/// happens.
	/// </summary>
	public void OnChangeChkBoxBGM()
	{
		CSolteZo.DebugLog("BGM 값 변경시 호출" + m_chkBoxBGM.GetComponent<UIToggle>().value);
		float volume = m_chkBoxBGM.GetComponent<UIToggle> ().value ? 1.0f : 0.0f;
		if (volume != BP2NetUser.Instance.volumeBgm)
		{
			// Only cameras named exactly "Camera" are touched. The stored volume is written inside
			// the loop, so with no such camera it stays the same, though saveVolume still runs.
			foreach(Camera cam in Camera.allCameras)
			{
				if(string.Compare(cam.name,"Camera") == 0)
				{
					cam.GetComponent<AudioSource> ().Pause();
					BP2NetUser.Instance.volumeBgm = volume;
					cam.GetComponent<AudioSource> ().volume = BP2NetUser.Instance.volumeBgm * 0.3f;
					cam.GetComponent<AudioSource> ().Play ();
					CSolteZo.DebugLog("camera : " + BP2NetUser.Instance.volumeBgm + ", " + cam.name);
				}
			}



			BP2NetUser.Instance.saveVolume ();
		}
	}

	public void OnChangeChkBoxEGM()
	{
		CSolteZo.DebugLog("EGM 값 변경시 호출!!" + m_chkBoxEGM.GetComponent<UIToggle>().value);
		// Effect volume is stored as 0.3 or 0, not as 1 or 0 like BGM, and the same value is
		// written to the cached BGM source.
		float vol2 = m_chkBoxEGM.GetComponent<UIToggle> ().value ? 0.3f : 0.0f;
		if (vol2 != BP2NetUser.Instance.volumeEffect)
		{
			BGM.volume = BP2NetUser.Instance.volumeEffect = vol2;
			BP2NetUser.Instance.saveVolume ();
		}
		// The toggle's click sound plays whenever effects are on, even when the value did not
		// change.
		if (BP2NetUser.Instance.volumeEffect != 0) {
			m_chkBoxEGM.GetComponent<UIPlaySound> ().Play();
		}
	}

	public void OnChangeChkBoxVib()
	{
		// Acts only on a real change, so repeated events with the same value neither save nor
		// vibrate.
		if (m_chkBoxVib.GetComponent<UIToggle> ().value != BP2NetUser.Instance.isVibrate) {
			CSolteZo.DebugLog ("Vib 값 변경시 호출!! == value 다름 + " + m_chkBoxVib.GetComponent<UIToggle> ().value + " " + BP2NetUser.Instance.isVibrate);
			BP2NetUser.Instance.isVibrate = m_chkBoxVib.GetComponent<UIToggle> ().value;
			BP2NetUser.Instance.saveVibrate ();
			if (BP2NetUser.Instance.isVibrate) {
				// Vibrates once as feedback, and only when the setting is switched on.
				Handheld.Vibrate ();
			}
		}
	}

	public void OnChangeChkBoxInviteNoti()
	{
	}

	public void OnChangeChkBoxLarvaNoti()
	{
	}

	public void OnChangeChkBoxEtcNoti()
	{
	}

	/// <summary>
	/// 버튼 레이아웃 변경 팝업
	/// </summary>
	public void OnClickBtnLayout()
	{
		CSolteZo.DebugLog("==== Button Layout Click m_btnLayout 타이틀 변경");
		CPopBtnLayout popUp = new CPopBtnLayout ();
		// The popup reports its choice back through OnButtonLayoutCB.
		popUp.cb = new CPopBtnLayout.OnButtonLayoutCB(OnButtonLayoutCB);
		popUp.Show ();
	}

	/// <summary>
	/// 버튼 레이아웃 팝업창에서 선택된 결과를 전달 받는다.
	/// </summary>
	/// <param name="nSelValue">N sel value.</param>
	public void OnButtonLayoutCB(int nSelValue)
	{
		CSolteZo.DebugLog("==== Sel Value : " + nSelValue);
		// -1 from the popup means nothing was chosen. Any other value is saved before the label is
		// updated.
		if (nSelValue != -1)
		{
			BP2NetUser.Instance.btnLayoutType = nSelValue;
			BP2NetUser.Instance.SaveGameData();

			changeButtonLayout (nSelValue);
		}
	}

	/// <summary>
	/// Maps 0 to 3 onto the letters A to D for the button title. Any other value leaves the letter
	/// empty, so the title becomes "TYPE ".
	/// </summary>
	private void changeButtonLayout(int nSelValue)
	{
		string strVersion = string.Empty;
		switch (nSelValue)
		{
		case 0:
			strVersion = "A";
			break;
		case 1:
			strVersion = "B";
			break;
		case 2:
			strVersion = "C";
			break;
		case 3:
			strVersion = "D";
			break;
		}

		CSolteZo.FindObject ("Title", m_btnLayout.gameObject).GetComponent<UILabel>().text = "TYPE " + strVersion;
	}

	/// <summary>
	/// 언어 변경
	/// </summary>
	public void OnChangeLanguage()
	{
		// The placeholder entry "Language" is ignored.
		if(m_listLanguage.GetComponent<UIPopupList>().value == "Language")
		{
			return;
		}

		// The two arrays are parallel: the display name at index i maps to the code at the same
		// index, so "English" at index 1 gives "en". A value that is not in the list changes
		// nothing.
		string[] target = new string[] { "한국어", "English", "日本語", "简体中文", "繁体中文", "Deutsch", "français", "español", "русский", "português", "Indonesia" };
		string[] targetValue = new string[] { "ko", "en", "ja", "zhgan", "zhbun", "de", "fr", "es", "ru", "pt", "id" };

		for(int i = 0; i < target.Length; i++)
		{
			if(m_listLanguage.GetComponent<UIPopupList>().value.Equals(target[i]))
			{
				BP2NetUser.Instance.Language = targetValue[i];
				BP2NetUser.Instance.saveLanguage();
				StartCoroutine (changeLanguage ());
			}
		}		
	}

	/// <summary>
	/// Refreshes only the two login captions, 0.1 s after the new language has been saved.
	/// </summary>
	IEnumerator changeLanguage()
	{
		yield return new WaitForSeconds (0.1f);
		if (Social.localUser.authenticated == true) {
			m_lbLoginG.text = BP2Net.Instance.GetLangText (290);
		} else {
			m_lbLoginG.text = BP2Net.Instance.GetLangText (289);
		}

		if (Facebook.Unity.FB.IsLoggedIn == true) {
			m_lbLoginF.text = BP2Net.Instance.GetLangText (290);
		} else {
			m_lbLoginF.text = BP2Net.Instance.GetLangText (289);
		}
	}

	/// <summary>
	/// 국가 선택 버튼 클릭
	/// </summary>
	public void OnClickSelectNation()
	{
		CSolteZo.DebugLog("==== 국가 설정");
		CPopNationSelect popUp = new CPopNationSelect();
		// The nation popup gets this screen's GameObject and the country code that loadCountry has
		// just reloaded.
		popUp.m_goGameSetting = gameObject;
		BP2NetUser.Instance.loadCountry ();
		popUp.m_strCode = BP2NetUser.Instance.strCountryCode;
		popUp.Show();
	}

	/// <summary>
	/// 국가가 변경되면 변경된 값을 전달 받아 처리
	/// </summary>
	/// <param name="codeNation">Code nation.</param>
	public void OnChangedNation(string codeNation, int nRankFactor)
	{
	}

	public void OnClickBtnCustomCenter()
	{
	}

	public void OnClickBtnCafe()
	{
	}

	public void OnClickBtnTutorial()
	{
	}

	public void OnSuccessCallBack(CAlert popup)
	{
		// Unsubscribes itself so that a reused alert does not call it again.
		popup.OnSuccess -= OnSuccessCallBack;
		CSolteZo.DebugLog ("성공 콜백");
	}


	public void OnClickBtnMovie()
	{
	}

	public void OnClickBtnChangeNickName()
	{

	}
		
	public void OnClickBtnCoupon()
	{
		CPopCoupon popup = new CPopCoupon();
		popup.Show();
	}

	/// <summary>
	/// This toggles Google sign-in. The auto-login flag is saved and the "signed in" caption is
	/// shown only when authentication succeeds.
	/// </summary>
	public void OnClickBtnGoogleLogin()
	{
		// Does nothing when the network check fails.
		if (!BP2NetTelvirix.Instance.CheckNetworkState()) return;

		if (Social.localUser.authenticated == false) {
			// 인증 요청 부분.
			Social.localUser.Authenticate((bool success) => {
				// A failed attempt leaves both the auto-login flag and the caption unchanged.
				if (!success) return;

				BP2NetUser.Instance.bFlagAutoLoginGoogle = true;
				BP2NetUser.Instance.SaveGameData();

				m_lbLoginG.text = BP2Net.Instance.GetLangText (290);
			});
		} else {
			((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut ();

			m_lbLoginG.text = BP2Net.Instance.GetLangText (289);
		}
	}

	public void OnClickBtnGameCenterLogin()
	{
		if (!BP2NetTelvirix.Instance.CheckNetworkState()) return;

		// Only shows an alert when the user is not authenticated; an authenticated user gets no
		// response.
		if (Social.localUser.authenticated == false) {
			CAlert popup = new CAlert();
			popup.Show(BP2Net.Instance.GetLangText(284),BP2Net.Instance.GetLangText(314));
		}
	}

    /// <summary>
    /// Handles three states. When logged in, it logs out. When the SDK is not initialized, it calls
    /// Init, and CBInitFacebook starts the login after that. When initialized but logged out, it
    /// activates the app and logs in directly.
    /// </summary>
    public void OnClickBtnFacebookLogin()
	{
		if (!BP2NetTelvirix.Instance.CheckNetworkState()) return;

		if (Facebook.Unity.FB.IsLoggedIn == true) {
			Debug.Log ("is Logged in and Call LogOut");
			Facebook.Unity.FB.LogOut ();

			m_lbLoginF.text = BP2Net.Instance.GetLangText (289);
		} else if (Facebook.Unity.FB.IsInitialized == false) {
			Debug.Log ("Not Initialized and Call Init");
			Facebook.Unity.FB.Init (CBInitFacebook, CBHideFacebook, null);
		} else {
			Debug.Log ("Initialized and Call ActivateApp");
			Facebook.Unity.FB.ActivateApp ();
            Facebook.Unity.FB.LogInWithReadPermissions(null, this.CBLoginFacebook);
		}
	}

	/// <summary>
	/// CBs the init facebook.
	/// </summary>
	void CBInitFacebook()
	{
		// Starts the read-permission login only after a successful init; a failed init is only
		// logged.
		if (Facebook.Unity.FB.IsInitialized == true) {
			// Signal an app activation App Event
			Facebook.Unity.FB.ActivateApp();
			Facebook.Unity.FB.LogInWithReadPermissions(null, this.CBLoginFacebook);
		} else {
			Debug.Log ("Fail to Initialize the FB SDK");
		}
	}

	/// <summary>
	/// The result object is not inspected. The caption follows FB.IsLoggedIn after the attempt, so
	/// a cancelled login shows text 289.
	/// </summary>
	private void CBLoginFacebook(IResult res)
	{
		if (Facebook.Unity.FB.IsLoggedIn == true) {
				m_lbLoginF.text = BP2Net.Instance.GetLangText (290);
		} else {
			m_lbLoginF.text = BP2Net.Instance.GetLangText (289);
		}
	}

	/// <summary>
	/// Stops game time when the flag is false and restores it when true, then refreshes the caption
	/// from the login state.
	/// </summary>
	private void CBHideFacebook(bool isGamwShown)
	{
		if (!isGamwShown) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
		if (Facebook.Unity.FB.IsLoggedIn == true) {
			m_lbLoginF.text = BP2Net.Instance.GetLangText (290);
		} else {
			m_lbLoginF.text = BP2Net.Instance.GetLangText (289);
		}
	}

	/// <summary>
	/// Rebuilds the BGM volume from the toggle, plays each camera named "Camera" at 0.3 of it,
	/// saves, then goes back through the scene manager.
	/// </summary>
	public void OnClickBackToMain()
	{
		foreach (Camera cam in Camera.allCameras)
		{
			if(string.Compare(cam.name,"Camera") == 0)
			{
				BP2NetUser.Instance.volumeBgm = !m_chkBoxBGM.GetComponent<UIToggle> ().value ? 0.0f : 1.0f;
				cam.GetComponent<AudioSource> ().volume = BP2NetUser.Instance.volumeBgm * 0.3f;
				cam.GetComponent<AudioSource> ().Play ();
				CSolteZo.DebugLog("camera : " + BP2NetUser.Instance.volumeBgm + ", " + cam.name);
			}
		}
		BP2NetUser.Instance.saveVolume ();
		((CSceneManager)CSolteZo.Instance.sceneManager).DoPrevScreen();
	}

    /// <summary>
    /// SNS 매핑 요청 처리
    /// </summary>
    /// <param name="overwrite">오버라이팅 여부</param>
    public void requestMappingSNS(bool overwrite)
    {
    }

    /// <summary>
    /// HSP 인증 완료
    /// </summary>
    public void OnHSPLoginComplete()
    {
        // Clears the login callback first, so it runs once per registration. The mapping is
        // retried only if OnGetOtherUserData deferred it.
        BP2NetClient.Instance.m_loginCB = null;
        if (isReMapRequest == true)
        {
            CSolteZo.DebugLog("===== OnHSPLoginComplete : 1");
            CSolteZo.DebugLog("=== 로그인 완료 콜백");
            requestMappingSNS(true);

            isReMapRequest = false;
        }
    }

    /// <summary>
    /// Sets the label from Localization.Get(key) only if Btn_Title exists. The color step looks up
    /// Btn_Title and Icon again, so both children are required. Disabled buttons are drawn gray and
    /// made non-clickable.
    /// </summary>
    private void SetButtonLabel(GameObject objButton, string key, bool isEnabled)
    {
        Transform objTransform = objButton.transform.Find("Btn_Title");
        if (objTransform != null)
        {
            CSolteZo.DebugLog("====Button Name : " + key + " " + Localization.Get(key));
            objTransform.gameObject.GetComponent<UILabel>().text = Localization.Get(key);
        }

        if (isEnabled == true)
        {
            objButton.transform.Find("Btn_Title").GetComponent<UILabel>().color = Color.white;
            objButton.transform.Find("Icon").GetComponent<UISprite>().color = Color.white;
        }
        else
        {
            objButton.transform.Find("Btn_Title").GetComponent<UILabel>().color = Color.gray;
            objButton.transform.Find("Icon").GetComponent<UISprite>().color = Color.gray;
        }

        objButton.GetComponent<UIButton>().isEnabled = isEnabled;
    }

    /// <summary>
    /// The title defaults to the notification text. SUCCESS_FIRST swaps in its own title, and
    /// LOGIN_OTHER_SNS keeps an empty message.
    /// </summary>
    public void ShowAlert(CAlert.SNSType alertType)
    {
        string title = Localization.Get("TITLE_NOTIFICATION");
        string message = string.Empty;
        switch (alertType)
        {
            case CAlert.SNSType.SUCCESS:
                message = Localization.Get("SC_LBL_SUCCESS_CONNECT");
                break;
            case CAlert.SNSType.FAIL:
                message = Localization.Get("SC_LBL_FAIL_CONNECT");
                break;
            case CAlert.SNSType.SUCCESS_FIRST:
                title = Localization.Get("SC_LBL_SUCCESS_ACCOUNT");
                // The reward count is read from the first entry of static_social_login in base
                // data; a rewardSocialLogin of 50 fills the format's placeholder with 50.
                message = string.Format(Localization.Get("SC_LBL_REWARD_JEWEL"), BP2Net.Instance.baseData["static_social_login"].AsArray[0]["rewardSocialLogin"].AsInt);
                break;
            case CAlert.SNSType.LOGOUT_TO_RELOGIN:
                message = Localization.Get("SC_LBL_RESTART_DATA");
                break;
            case CAlert.SNSType.LOGIN_OTHER_SNS:
                break;
        }

        CAlert popup = new CAlert();
        // Only these two types get yes/no buttons and a handler; every other type shows a plain
        // alert.
        if (alertType == CAlert.SNSType.LOGIN_OTHER_SNS)
        {
            popup.SetButtonType(CAlert.BTN_TYPE.BTN_TYPE_YESNO);
            popup.OnSuccess += OnSuccessOtherSNS;
        }
        else if (alertType == CAlert.SNSType.LOGOUT_TO_RELOGIN)
        {
            popup.SetButtonType(CAlert.BTN_TYPE.BTN_TYPE_YESNO);
            popup.OnHide += OnHideLogoutToReLogin;
        }

        popup.Show(title, message);
    }

    /// <summary>
    /// SNS 계정 과 매핑 성공
    /// </summary>
    public void OnMappingSuccess()
    {
	}

	IEnumerator changeLoginTypeToServer()
	{
		yield return new WaitForSeconds (0.5f);
	}

    void onChangeLoginType(int retCode, bool isReward)
    {
        CSolteZo.DebugLog("===== onChangeLoginType : 1");
        // The first-time reward alert needs both retCode 1 and isReward; every other combination
        // shows the plain success alert.
        if(retCode == 1 && isReward){
			CSolteZo.DebugLog("===== onChangeLoginType : 2");
			ShowAlert (CAlert.SNSType.SUCCESS_FIRST);
			CSolteZo.DebugLog("===== onChangeLoginType : 2-1");
		} else {
			CSolteZo.DebugLog("===== onChangeLoginType : 3");
			ShowAlert (CAlert.SNSType.SUCCESS);
			CSolteZo.DebugLog("===== onChangeLoginType : 3-1");
		}
    }

    /// <summary>
    /// SNS계정과 매핑 실패
    /// </summary>
    public void OnMappingFail()
    {
        CSolteZo.DebugLog("===== OnMappingFail : 1");
        ShowAlert(CAlert.SNSType.FAIL);
    }

    /// <summary>
    /// 페이스북과 구글을 동시에 연결 하려하는 경우
    /// </summary>
    /// <param name="popup">Popup.</param>
    public void OnSuccessOtherSNS(CAlert popup)
    {
		popup.OnSuccess -= OnSuccessOtherSNS;
    }

    /// <summary>
    /// OK 버튼 입력 시 처리 (NO 계정 선택 팝업창 발생)
    /// </summary>
    public void OnClickReMappingOk()
    {
        CSolteZo.DebugLog("===== OnClickReMappingOk : 1");
        requestMappingSNS(true);
        CSolteZo.DebugLog("===== OnClickReMappingOk : 2");
    }

    /// <summary>
    /// 매핑정보 요청 콜백
    /// </summary>
    /// <param name="retCode">Ret code.</param>
    public void OnGetOtherUserData(int retCode, JSONNode node)
    {
        // On retCode 1, the selection popup is filled with the other account from the first
        // userBase entry and the current account from BP2NetUser, and the choice comes back to
        // OnSelectAccount.
        if (retCode == 1)
        {
            CSolteZo.DebugLog("===== OnGetOtherUserData : 1");
            CSolteZo.DebugLog("node info : " + node.ToString());
            CPopSelectAccount popup2 = new CPopSelectAccount();
            popup2.m_AccountOldInfo.userIdx = (string)node["userBase"][0]["userIdx"];
            popup2.m_AccountOldInfo.sno = (string)node["userBase"][0]["hanoId"];
            popup2.m_AccountOldInfo.chrIdx = node["userBase"][0]["chSlot"].AsInt;
            popup2.m_AccountOldInfo.countryCode = (string)node["userBase"][0]["countryCode"];
            popup2.m_AccountOldInfo.userLevel = node["userBase"][0]["level"].AsInt;
            popup2.m_AccountOldInfo.nickname = (string)node["userBase"][0]["nickName"];

            popup2.m_AccountCurInfo.userIdx = BP2NetUser.Instance.userIdxString;
            popup2.m_AccountCurInfo.sno = BP2NetUser.Instance.strUID_Client;
            popup2.m_AccountCurInfo.chrIdx = BP2NetUser.Instance.currentCharacter;
            popup2.m_AccountCurInfo.countryCode = BP2NetUser.Instance.strCountryCode;
            popup2.m_AccountCurInfo.userLevel = BP2NetUser.Instance.level;
            popup2.m_AccountCurInfo.nickname = BP2NetUser.Instance.nickName;

            popup2.cbComfirm = OnSelectAccount;
            popup2.m_gameSetting = this;
            popup2.Show();

        }
        else if (BP2NetClient.Instance.m_bAutoLoginComplete == 0)
        {
            isReMapRequest = true;
            BP2NetClient.Instance.m_loginCB = OnHSPLoginComplete;
        }
        else
        {
            requestMappingSNS(true);
        }
    }

    /// <summary>
    /// 계정 선택 팝업에서 선택된 결과를 처리
    /// </summary>
    /// <param name="isOld">If set to <c>true</c> is old.</param>
    /// <param name="sno">Sno.</param>
    public void OnSelectAccount(bool isOld, string sno, string dropUserIndex)
    {
        // Choosing the old account starts RequestLogout. Choosing the new one stores the account
        // index to drop and requests the mapping with overwrite.
        if (isOld == true)
        {
            // 기존 계정으로 로그인하기
            CSolteZo.DebugLog("=== old : " + sno);
            StartCoroutine(RequestLogout());
        }
        else
        {
            // 새로운 계정으로 로그인하기
            CSolteZo.DebugLog("=== drop user : " + dropUserIndex);
            m_strDropUserIndex = dropUserIndex;
            CSolteZo.DebugLog("===== OnSelectAccount : 2");
            requestMappingSNS(true);
        }
    }


    IEnumerator RequestLogout()
    {
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// SNS계정 변경시 게임을 다시 시작하게 유도 한다.
    /// </summary>
    /// <returns>The game.</returns>
    IEnumerator ReStartGame()
    {
        yield return new WaitForSeconds(0.1f);
        ShowAlert(CAlert.SNSType.LOGOUT_TO_RELOGIN);
    }

    /// <summary>
    /// Snss the mapping result.
    /// </summary>
    /// <returns>The mapping result.</returns>
    /// <param name="retCode">Ret code.</param>
    /// <param name="prevMemNo">Previous member no.</param>
    IEnumerator SNSMappingResult(int retCode, long prevMemNo)
    {
        CSolteZo.DebugLog("=====Call Coroutine SnSMappingResult!!!!");
        yield return new WaitForSeconds(0.5f);

        CSolteZo.DebugLog("=====SNSMappingResult Call 1");
        if (retCode == 0)
        {
            CSolteZo.DebugLog("=====SNSMappingResult Call 2");


            if (m_strDropUserIndex != null)
            {
                BP2Net.Instance.dropOutUser(m_strDropUserIndex);
                m_strDropUserIndex = null;
            }
            OnMappingSuccess();

        }
        else if (retCode == 1)
        {
            CSolteZo.DebugLog("=====SNSMappingResult Call 3");
            OnMappingFail();
        }
        else if (retCode == 2)
        {
            CSolteZo.DebugLog("=====SNSMappingResult Call 4 : " + prevMemNo);
            BP2Net.Instance.getOtherUserData(prevMemNo.ToString(), -1, new BP2NetResponseHandler.delegateCompleteWithReturnCodeAndJsonNode(OnGetOtherUserData));
        }
        else if (retCode == 3)
        {
            CSolteZo.DebugLog("=====SNSMappingResult Call 5");
            CPopupManager.Instance.ShowAlert(Localization.Get("TITLE_NOTIFICATION"), Localization.Get("LBL_SNS_MSG_GAMECENTER_ERROR"));
        }
        // Cleared after every result, so an index from OnSelectAccount is used for the next result
        // at most.
        m_strDropUserIndex = null;

    }

    private void OnHideLogoutToReLogin(CPopupManager.CPopupBase alert)
    {
        // Unsubscribes itself, then asks BP2Net's object to run RestartGame; DontRequireReceiver
        // means no error is raised if nothing there handles it.
        alert.OnHide -= OnHideLogoutToReLogin;
        BP2Net.Instance.SendMessage("RestartGame", SendMessageOptions.DontRequireReceiver);
    }

	public void OnClick_MyInfo(){

	}

	/// <summary>
	/// 화면 출력
	/// </summary>
	public override void OnShow()
	{
		base.OnShow();
		// initialize runs on every show, so the UI always reflects the current stored settings and
		// login state.
		initialize();
	}

	public void onClickMessageBlockState()
	{
	}


	private void OnChangeComplete(int retCode)
	{
        CSolteZo.DebugLog("===== 기본 설정값 로그");
	}

	public void OnClickBtnSaveGame()
	{
		CAlert popup = new CAlert ();
		popup.SetButtonType (CAlert.BTN_TYPE.BTN_TYPE_CLOSE);
		popup.SetButtonType (CAlert.BTN_TYPE.BTN_TYPE_CONFIRM);
		// Confirming the popup sends the save request through RequestSaveGame.
		popup.OnSuccess += RequestSaveGame;
		string str = BP2Net.Instance.GetLangText(277);
		string str2 = BP2Net.Instance.GetLangText(238);
		popup.Show (str, str2);
	}
	public void RequestSaveGame(CAlert alert){
		// Unsubscribes itself before sending, so one confirmation sends one request.
		alert.OnSuccess -= RequestSaveGame;
		BP2NetTelvirix.Instance.SendRequestSaveGame ();

	}

	public void OnClickBtnLoadGame()
	{
		CAlert popup = new CAlert ();
		popup.SetButtonType (CAlert.BTN_TYPE.BTN_TYPE_CLOSE);
		popup.SetButtonType (CAlert.BTN_TYPE.BTN_TYPE_CONFIRM);
		// Confirming the popup sends the load request through RequestLoadGame.
		popup.OnSuccess += RequestLoadGame;
		string str = BP2Net.Instance.GetLangText(278);
		string str2 = BP2Net.Instance.GetLangText(239);
		popup.Show (str, str2);
	}

	public void RequestLoadGame(CAlert alert){
		// Unsubscribes itself before sending, so one confirmation sends one request.
		alert.OnSuccess -= RequestLoadGame;
		BP2NetTelvirix.Instance.SendRequestLoadGame ();
	}



}
