/*
 * Lets the player choose between two accounts, a previous one and a current one, each shown as a
 * toggle with a character portrait, level, country flag and nickname. The caller fills
 * m_AccountOldInfo and m_AccountCurInfo before the popup is shown. onShow draws whichever of them
 * are set, and onHide clears both. Toggle changes move the SelectBG highlight, and the OK button
 * hides the popup.
 */
using UnityEngine;
using SolteZo;
using SimpleJSON;

// 계정 선택창
public class CPopSelectAccount : CPopupManager.CPopupBase
{
    UIToggle m_btnPrevAccount;
    UIToggle m_btnCurAccount;
    GameObject m_imgPrevAccount;
    GameObject m_imgCurAccount;

    public CGameSetting m_gameSetting; // UI 갱신용.
    public CSocial m_Social;
    public AccountInfo m_AccountOldInfo;
    public AccountInfo m_AccountCurInfo;
    GameObject m_goBtnOk; // 선택 버튼.

    public OnComfirmCB cbComfirm; // 선택 완료 후 콜백.


    public CPopSelectAccount()
    {
    }

    override protected void onInit()
    {
        CSolteZo.DebugLog("onInit() - function call");
        m_goBtnOk = m_goWindow.transform.Find("BtnOK").gameObject;
        m_goBtnOk.GetComponent<UIButton>().AddOnClickOneshot(onClickBtnOk);

        m_btnPrevAccount = CSolteZo.FindObject("02_Account:PrevAccount", m_goWindow).GetComponent<UIToggle>();
        m_btnCurAccount = CSolteZo.FindObject("02_Account:CurAccount", m_goWindow).GetComponent<UIToggle>();

        // Both toggles report changes to the same handler, which reads only the previous-account
        // toggle to decide which highlight to show.
        EventDelegate.Add(m_btnPrevAccount.onChange, OnChangeAccount);
        EventDelegate.Add(m_btnCurAccount.onChange, OnChangeAccount);


        base.onInit();
    }

    protected override void onShow()
    {
        CSolteZo.DebugLog("====OnShow()");
        string sno = null;

        CSolteZo.DebugLog("계정 네임 선택 : " + sno);

        // 변경할 계정 정보가 있을 경우 갱신해 준다.
        if (sno != null)
        {
            var porfileBG = CSolteZo.FindObject("01_LayerDesc", m_goWindow).GetComponent<UILabel>();

            porfileBG.text = string.Format(Localization.Get("ACCOUNT_HAS_OTHER_DATA"), sno);
        }
        

        // Each side is drawn only when its info is set, so a missing entry leaves that toggle's
        // labels and sprites as they were.
        if(m_AccountOldInfo != null)
        {
            updateAccountUI(m_btnPrevAccount.transform.gameObject, m_AccountOldInfo);
        }
        if (m_AccountCurInfo != null)
        {
            updateAccountUI(m_btnCurAccount.transform.gameObject, m_AccountCurInfo);
        }

        base.onShow();
    }

    /// <summary>
    /// Fills one account toggle. The portrait sprite is "S_" plus the Characters table's ename at
    /// info.chrIdx, and the flag sprite is named by countryCode directly. chrIdx must index an
    /// existing entry in Characters.
    /// </summary>
    void updateAccountUI(GameObject objParent, AccountInfo info)
    {
        
        CSolteZo.FindObject("User_Frame:Img_User", objParent).GetComponent<UISprite>().spriteName = "S_" + BP2Net.Instance.tblCharacter["Characters"][info.chrIdx]["ename"];
        CSolteZo.FindObject("User_Frame:Level", objParent).GetComponent<UILabel>().text = info.userLevel.ToString();
        CSolteZo.FindObject("FlagBox:Flag", objParent).GetComponent<UISprite>().spriteName = info.countryCode;
        CSolteZo.FindObject("BGNickName:LbnNickname", objParent).GetComponent<UILabel>().text = info.nickname;
    }



    protected override void onHide()
    {
        // Both infos are cleared on hide so the next show draws only the accounts the caller
        // supplies again.
        m_AccountOldInfo = null;
        m_AccountCurInfo = null;
        base.onHide();
    }

    public void OnChangeAccount()
    {
        // After every change exactly one SelectBG is active: the previous account's when its
        // toggle is on, otherwise the current account's.
        if(m_btnPrevAccount.value)
        {
            CSolteZo.FindObject("SelectBG", m_btnPrevAccount.transform.gameObject).SetActive(true);
            CSolteZo.FindObject("SelectBG", m_btnCurAccount.transform.gameObject).SetActive(false);
        }
        else
        {
            CSolteZo.FindObject("SelectBG", m_btnPrevAccount.transform.gameObject).SetActive(false);
            CSolteZo.FindObject("SelectBG", m_btnCurAccount.transform.gameObject).SetActive(true);
        }
        


    }


    public void onClickBtnOk()
    {
        Hide();
    }

    string getCharname(int chrIdx, bool bActive)
    {
        var charname = "S_" + BP2Net.Instance.tblCharacter["Characters"][chrIdx]["ename"];
        return charname;
    }

    public class AccountInfo
    {
        public string userIdx;
        public string sno;
        public int chrIdx;
        public int userLevel;
        public string countryCode;
        public string nickname;
    }

    public delegate void OnComfirmCB(bool isOld, string sno, string dropUserIdx);

}
