/*
 * Runs the popup for linking a social account through the Google and Facebook buttons. Type 1 uses
 * the Social_1 prefab and shows the jewel reward from baseData; any other type uses Social_2. Link
 * results arrive in SNSMappingResult. Success drops any account chosen for removal, failure shows
 * an alert, and a conflict fetches the other account so CPopSelectAccount can let the player keep
 * the old one or drop it and relink with overwrite. ShowAlert holds the messages and wires the
 * yes/no handlers.
 */
using UnityEngine;
using System.Collections;

public class CSocial : CPopupManager.CPopupBase {

	private int m_Type;
	
	public GameObject m_btnGoogle;
	public GameObject m_btnGameCenter;
	public GameObject m_btnFacebook;
	
	public bool m_bOverWrite;
	public bool m_bAccountState;
	
	public int m_requestLoginType;
	/// <summary>
	/// Set in onInit to the most recently initialised popup; onHide does not clear it.
	/// </summary>
	public static CSocial Instance = null;
    /// <summary>
    /// Set when a relink must wait for auto login to finish; OnHSPLoginComplete consumes and resets
    /// it.
    /// </summary>
    public bool isReMapRequest = false;
    /// <summary>
    /// Holds the user index chosen for removal between OnSelectAccount and SNSMappingResult.
    /// </summary>
    string m_strDropUserIndex = null;

	public CSocial(int type) {
		m_Type = type;
		if(m_Type == 1) {
			Init("BP2UI/Prefabs/Social_1");
		} else {
			Init("BP2UI/Prefabs/Social_2");
		}
	}

	protected override void onInit() {
		Instance = this;
		GameObject btnSocial = m_goWindow.transform.Find("BtnLayer").gameObject;
		m_btnGoogle = btnSocial.transform.Find("Btn_Google").gameObject;
        m_btnGameCenter = btnSocial.transform.Find("Btn_GameCenter").gameObject;
        // The Game Center button is hidden; only Google and Facebook get click handlers.
        m_btnGameCenter.SetActive(false);
		m_btnGoogle.GetComponent<UIButton>().AddOnClick(OnClickBtnGoogleLogin);
        m_btnGoogle.SetActive(true);

		m_btnFacebook = btnSocial.transform.Find("Btn_FaceBook").gameObject;
		m_btnFacebook.GetComponent<UIButton>().AddOnClick(OnClickBtnFacebookLogin);
        m_btnFacebook.SetActive(true);

		if(m_Type == 1) {
			// The first static_social_login entry's rewardSocialLogin fills both the formatted
			// title and the amount label.
			int valueJewel = BP2Net.Instance.baseData["static_social_login"][0]["rewardSocialLogin"].AsInt; 
			m_goWindow.transform.Find("BGPanel/Title2").GetComponent<UILabel>().text = string.Format(Localization.Get("SC_LBL_SOCIAL1_DESC"), valueJewel);
			m_goWindow.transform.Find("DescBox/LblAmount").GetComponent<UILabel>().text = valueJewel.ToString();
		}

		base.onInit();
	}

	protected override void onHide() {
		base.onHide();
	}
	
	public void OnClickBtnGoogleLogin() {
        // Both login buttons make the same call with overwrite false. Overwrite true is used only
        // on the retry and account-choice paths.
        requestMappingSNS(false);
	}
	
	public void OnClickBtnGameCenterLogin() {
	}
	
	public void OnClickBtnFacebookLogin() {
		requestMappingSNS(false);
	}
	
	public void ShowAlert(CAlert.SNSType alertType) {
		string title = Localization.Get("TITLE_NOTIFICATION");
		string msg = string.Empty;
		switch(alertType) {
			case CAlert.SNSType.SUCCESS:
				msg = Localization.Get("SC_LBL_SUCCESS_CONNECT");
				break;
			case CAlert.SNSType.FAIL:
				msg = Localization.Get("SC_LBL_FAIL_CONNECT");
				break;
			case CAlert.SNSType.SUCCESS_FIRST:
				title = Localization.Get("SC_LBL_SUCCESS_ACCOUNT");
				// This reads the same reward value as onInit, through AsArray[0].
				msg = string.Format(Localization.Get("SC_LBL_REWARD_JEWEL"), BP2Net.Instance.baseData["static_social_login"].AsArray[0]["rewardSocialLogin"].AsInt);
				break;
			case CAlert.SNSType.LOGOUT_TO_RELOGIN:
				msg = Localization.Get("SC_LBL_RESTART_DATA");
				break;
			case CAlert.SNSType.LOGIN_OTHER_SNS:
				string szOldSNSTypeName = string.Empty;
				string szNewSNSTypeName = string.Empty;
				msg = string.Format(Localization.Get("SC_LBL_LOGIN_CHANGE"), szOldSNSTypeName, szNewSNSTypeName);
				break;
		}
		
		CAlert alert = new CAlert();
        // Only these two alert types get yes/no buttons and a handler; the other types use the
        // alert's default buttons.
        if (alertType == CAlert.SNSType.LOGIN_OTHER_SNS)
        {
            alert.SetButtonType(CAlert.BTN_TYPE.BTN_TYPE_YESNO);
            // OnSuccessOtherSNS removes itself when it runs, so the subscription lasts for a
            // single response.
            alert.OnSuccess += OnSuccessOtherSNS;
        }
        else if (alertType == CAlert.SNSType.LOGOUT_TO_RELOGIN)
        {
            alert.SetButtonType(CAlert.BTN_TYPE.BTN_TYPE_YESNO);
            alert.OnHide += OnHideLogoutToReLogin;
        }

        alert.Show(title, msg);
		alert = null;
	}

	public void requestMappingSNS(bool overwrite) {
	}

    public void OnHSPLoginComplete()
    {
        // The login callback is cleared first, so it fires once per registration.
        BP2NetClient.Instance.m_loginCB = null;
        if (isReMapRequest)
        {//로그인 완료 후 연동 요청 요청 해야함.
            SolteZo.CSolteZo.DebugLog("=== 로그인 완료 콜백");
            requestMappingSNS(true);
            isReMapRequest = false;
        }
    }
    /// <summary>
    /// Sets the label text only when a Label child exists. It then tints the label and sprite white
    /// when enabled or gray when disabled, and sets the button's isEnabled to match.
    /// </summary>
    void SetButtonLabel(GameObject objButton, string key, bool isEnabled)
    {
        Transform tfLabel = objButton.transform.Find("Label");
        if (tfLabel != null)
        {
            tfLabel.gameObject.GetComponent<UILabel>().text = Localization.Get(key);
        }
        
        if (isEnabled)
        {
            objButton.transform.Find("Label").GetComponent<UILabel>().color = Color.white;
            objButton.transform.Find("Sprite").GetComponent<UISprite>().color = Color.white;
        }
        else
        {
            objButton.transform.Find("Label").GetComponent<UILabel>().color = Color.gray;
            objButton.transform.Find("Sprite").GetComponent<UISprite>().color = Color.gray;
        }
        objButton.GetComponent<UIButton>().isEnabled = isEnabled;
    }
    void setSocialButtonState() {
    }

	public void OnMappingSuccess() {
	}
	
	IEnumerator changeLoginTypeToServer() {
		yield return new WaitForSeconds(0.5f);
	}

	void onChangeLoginType( int retCode, bool isReward ) {
		// Only retCode 1 with a reward shows the first-link reward alert; every other combination
		// shows the plain success alert.
		if(retCode == 1 && isReward == true) {
			ShowAlert(CAlert.SNSType.SUCCESS_FIRST);
		} else {
			ShowAlert(CAlert.SNSType.SUCCESS);
		}
	}

	public void OnMappingFail() {
		ShowAlert(CAlert.SNSType.FAIL);
	}

    public void OnSuccessOtherSNS(CAlert popup)
    {
        popup.OnSuccess -= OnSuccessOtherSNS;
    }
	
	public void OnClickReMappingOk() {
        SolteZo.CSolteZo.DebugLog("계정 연동 강행!!! == 그걸로 다시 매핑 요청");
		requestMappingSNS(true);
	}

    public void OnGetOtherUserData(int retCode, SimpleJSON.JSONNode node)
    {
        if (retCode == 1)
        { // 기존 회원 INFO 획득
            SolteZo.CSolteZo.DebugLog("node info : " + node.ToString());
            CPopSelectAccount popup = new CPopSelectAccount();
            popup.m_AccountOldInfo = new CPopSelectAccount.AccountInfo();

            // The old account's fields come from the first userBase entry; its hanoId goes into
            // sno.
            popup.m_AccountOldInfo.userIdx = node["userBase"][0]["userIdx"];
            popup.m_AccountOldInfo.sno = node["userBase"][0]["hanoId"];
            popup.m_AccountOldInfo.chrIdx = node["userBase"][0]["chSlot"].AsInt;
            popup.m_AccountOldInfo.countryCode = node["userBase"][0]["countryCode"];
            popup.m_AccountOldInfo.userLevel = node["userBase"][0]["level"].AsInt;
            popup.m_AccountOldInfo.nickname = node["userBase"][0]["nickName"];

            popup.m_AccountCurInfo = new CPopSelectAccount.AccountInfo();

            popup.m_AccountCurInfo.userIdx = BP2NetUser.Instance.userIdxString;
            popup.m_AccountCurInfo.sno = BP2NetUser.Instance.strUID_Client;
            popup.m_AccountCurInfo.chrIdx = BP2NetUser.Instance.currentCharacter;
            popup.m_AccountCurInfo.countryCode = BP2NetUser.Instance.strCountryCode;
            popup.m_AccountCurInfo.userLevel = BP2NetUser.Instance.level;
            popup.m_AccountCurInfo.nickname = BP2NetUser.Instance.nickName;

            // The player's choice returns through OnSelectAccount.
            popup.cbComfirm = OnSelectAccount;
            popup.Show();
            popup = null;
        }
        else
        {//에러 이므로 재로그인 요청
            // Auto login has not finished, so OnHSPLoginComplete is registered as m_loginCB and
            // the flag makes it retry the relink once login completes.
            if (BP2NetClient.Instance.m_bAutoLoginComplete == 0)
            {// 오토 로그인 완료 안되었으니 로그인 완료 후 다시 연동 요청.
                isReMapRequest = true;
                BP2NetClient.Instance.m_loginCB = new BP2NetClient.HSPLoginComplete(OnHSPLoginComplete);
            }
            else
            {
                requestMappingSNS(true);
            }
        }
    }

    public void OnSelectAccount(bool isOld, string sno, string dropUserIndex)
    {
        if (isOld)
        {//Old  유지하고 재시작
            SolteZo.CSolteZo.DebugLog("=== old : " + sno);
            // The coroutine runs on CPopupManager.Instance.
            CPopupManager.Instance.StartCoroutine(RequestLogout());
        }
        else
        {//New 드랍하고 유지하고 재시작.
            SolteZo.CSolteZo.DebugLog("=== drop user : " + dropUserIndex);
            // The dropped index is kept only until the next SNSMappingResult, which removes that
            // user on success.
            m_strDropUserIndex = dropUserIndex;
            requestMappingSNS(true);
        }
    }

    IEnumerator RequestLogout()
    {
        yield return new WaitForSeconds(0.1f);
    }
    IEnumerator ReStartGame()
    {
        // The popup hides first, and the relogin alert appears after 0.1 seconds.
        Hide();
        yield return new WaitForSeconds(0.1f);
        ShowAlert(CAlert.SNSType.LOGOUT_TO_RELOGIN);
    }
    void OnHideLogoutToReLogin(CPopupManager.CPopupBase alert)
    {
        alert.OnHide -= OnHideLogoutToReLogin;
        // DontRequireReceiver means no error is raised when BP2Net's object has no RestartGame
        // method.
        BP2Net.Instance.SendMessage("RestartGame", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Waits 0.5 seconds, then branches on retCode: 0 success, 1 failure, 2 conflict with an
    /// existing account (look up prevMemNo), 3 Game Center error alert.
    /// </summary>
    IEnumerator SNSMappingResult(int retCode, long prevMemNo)
    {
        yield return new WaitForSeconds(0.5f);

        if (retCode == 0)
        { // 성공
            if (m_strDropUserIndex != null)
            {//기존에 연동된 다른유저에 대한 drop처리.
                BP2Net.Instance.dropOutUser(m_strDropUserIndex);
                m_strDropUserIndex = null;
            }
            OnMappingSuccess();
        }
        else if (retCode == 1)
        {//실패
            OnMappingFail();
        }
        else if (retCode == 2)
        {//기존 회원과 계정 충돌.
            BP2Net.Instance.getOtherUserData(prevMemNo.ToString(),
                -1, new BP2NetResponseHandler.delegateCompleteWithReturnCodeAndJsonNode(OnGetOtherUserData));
        }
        else if(retCode == 3)
        {
            CPopupManager.Instance.ShowAlert(Localization.Get("TITLE_NOTIFICATION"), Localization.Get("LBL_SNS_MSG_GAMECENTER_ERROR"));
        }
        // Cleared after every outcome, so a chosen drop index applies to one mapping result only;
        // a failure or conflict discards it.
        m_strDropUserIndex = null;
    }
}
