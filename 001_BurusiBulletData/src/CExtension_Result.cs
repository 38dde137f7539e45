/*
 * Popup with a success panel and a fail panel; Show makes exactly one of them visible. Each button
 * records in closeBy which button closed the popup, then hides it: 2 for confirm on the success
 * panel, 1 for yes and 0 for no on the fail panel.
 */
using UnityEngine;

public class CExtension_Result : CPopupManager.CPopupBase
{   
    public enum TAB
    {
        SUCCESS=0,
        FAIL
    }

    /// <summary>
    /// Starts at 0, the same value the no button writes, so it reads 0 until yes or confirm is
    /// pressed.
    /// </summary>
    public int closeBy=0;

    private GameObject Success;
    private GameObject Fail;
    private GameObject BtnConfirm;   
    private GameObject Btn_No;
    private GameObject Btn_Yes;

    public CExtension_Result()
    {        
        Init("BP2UI/Prefabs/Extension_Result");
    }

    protected override void onInit()
    {
        Success = m_goWindow.transform.Find("Success").gameObject;
        Fail = m_goWindow.transform.Find("Fail").gameObject;

        BtnConfirm = Success.transform.Find("BtnConfirm").gameObject;
        Btn_No = Fail.transform.Find("BtnNo").gameObject;
        Btn_Yes = Fail.transform.Find("BtnYes").gameObject;
        BtnConfirm.GetComponent<UIButton>().onClick.Add(new EventDelegate(onClick_Confirm));
        Btn_No.GetComponent<UIButton>().onClick.Add(new EventDelegate(onClick_No));
        Btn_Yes.GetComponent<UIButton>().onClick.Add(new EventDelegate(onClick_Yes));
        backToClose = true;
        base.onInit();
    }

    public void onClick_Confirm()
    {

        closeBy = 2;
        Hide();
    }

    public void onClick_Yes()
    {
        closeBy = 1;
        Hide();
    }
    public void Show(TAB t)
    {
        // Any value other than SUCCESS shows the fail panel.
        if (t == TAB.SUCCESS)
        {
            Success.SetActive(true);
            Fail.SetActive(false);
        }
        else
        {
            Success.SetActive(false);
            Fail.SetActive(true);
        }
        base.Show();
    }
    public void onClick_No()
    {
        closeBy = 0;
        Hide();
    }
}
