/*
 * Friends send-message popup from the Friends_SendMessage prefab. onInit finds the cancel, send
 * and confirm buttons plus the sprite, description and title objects, then pushes the popup.
 * Cancel and confirm both hide it.
 */
using UnityEngine;
using UnityEngine.UI;
using SolteZo;
using Event = SolteZo.CNotifier.Event;

public class CSendMessage : CPopupManager.CPopupBase
{
    GameObject Btn_Cancel;
    GameObject Btn_Send;
    GameObject Btn_Confirm;

    GameObject Desc;
    GameObject Title;

    GameObject Img;

    public CSendMessage()
        : base("BP2UI/Prefabs/Friends_SendMessage") { 
    }
	protected override void onInit()
	{
        Btn_Cancel = m_goWindow.transform.Find("BtnCancel").gameObject;
        Btn_Cancel.GetComponent<UIButton>().onClick.Add(new EventDelegate(this.onClickBtnCancel));

        Btn_Send = m_goWindow.transform.Find("BtnSend").gameObject;
        Btn_Send.GetComponent<UIButton>().onClick.Add(new EventDelegate(this.onClick_Send));

        Btn_Confirm = m_goWindow.transform.Find("BtnConfirm").gameObject;
        Btn_Confirm.GetComponent<UIButton>().onClick.Add(new EventDelegate(this.onClickBtnCancel));
        // Confirm starts hidden, leaving cancel and send visible; it is wired to the same hide
        // handler as cancel.
        Btn_Confirm.SetActive(false);
        
        Img = m_goWindow.transform.Find("Sprite").gameObject;

        Desc = m_goWindow.transform.Find("Desc").gameObject;
        Title = m_goWindow.transform.Find("Title").gameObject;

        // backToClose is forced on before base.onInit, so HideTop can close this popup even
        // without a BtnClose.
        backToClose = true;
		base.onInit();
	}

    private void CreateReward(int n)
    {

    }

    private void ChangeValue()
    {
    }

    private void onClick_Send()
    {
    }

    public void Show(int n)
    {
        Show();
    }

    public void onClickBtnCancel()
    {
        Hide();
    }

    protected override void onHide()
    {
        base.onHide();
    }
}
