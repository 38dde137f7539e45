/*
 * Popup with an extract button whose price label is set to 10 when the window is initialized.
 * Pressing extract writes a debug log line, and the two public button handlers both hide the
 * popup.
 */
using UnityEngine;
using SolteZo;

public class CExtract_Spirit : CPopupManager.CPopupBase
{       
    public GameObject Btn_Extract;
    public GameObject Price;
    

    public CExtract_Spirit()
    {        
        Init("BP2UI/Prefabs/Extract_Spirit");
    }

    protected override void onInit()
    {        
        Price = m_goWindow.transform.Find("Btn_Extract").Find("Price").gameObject;
        Price.GetComponent<UILabel>().text = "10";
        Btn_Extract = m_goWindow.transform.Find("Btn_Extract").gameObject;
        Btn_Extract.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Extract));
        backToClose = true;
        base.onInit();
    }
    
   

    /// <summary>
    /// Only logs; the popup stays open.
    /// </summary>
    private void OnClick_Extract()
    {
        CSolteZo.DebugLog("OnClick_Extract");
    }    
    
    public void onClickBtnConfirm()
    {
        Hide();
    }

    public void onClickBtnCancel()
    {
        Hide();
    }
}
