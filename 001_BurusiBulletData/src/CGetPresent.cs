/*
 * Popup with a get button and an item image, both found under Anchor_Center. Pressing get writes a
 * debug log line and hides the popup, and the back handler also hides it.
 */
using UnityEngine;
using SolteZo;


public class CGetPresent : CPopupManager.CPopupBase
{
    public GameObject Btn_Get;
    public GameObject Img_Item;

    public GameObject root;
    public CGetPresent()
    {        
        Init("BP2UI/Prefabs/GetPresent");
    }

    protected override void onInit()
    {
        root = m_goWindow.transform.Find("Anchor_Center").gameObject;
        Btn_Get = root.transform.Find("Btn_Get").gameObject;
        Btn_Get.GetComponent<UIButton>().onClick.Add(new EventDelegate(onClick_Get));
        Img_Item = root.transform.Find("Img_Item").gameObject;
        base.onInit();
    }

    private void onClick_Get()
    {
        CSolteZo.DebugLog("선물 받기");
        Hide();
    }

    /// <summary>
    /// Opens the popup as it is; the title and message are not written to any widget.
    /// </summary>
    public void Show(string title, string message)
    {
        Show();
    }

    public void onClickBtnBack()
    {
        Hide();
    }

    protected override void onHide()
    {
        base.onHide();
    }
}
