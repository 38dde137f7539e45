/*
 * Popup showing a progress bar and a count. Show writes both values and opens the popup, and
 * confirm writes a debug log line and hides it.
 */
using UnityEngine;
using SolteZo;

public class CGoldPoint : CPopupManager.CPopupBase
{
    private GameObject Btn_Confirm;
    private GameObject GoldPoint;
    private GameObject PoketCount;

    public CGoldPoint()
    {        
        Init("BP2UI/Prefabs/GoldPoint");
    }

    protected override void onInit()
    {
        Btn_Confirm = m_goWindow.transform.Find("BtnConfirm").gameObject;
        Btn_Confirm.GetComponent<UIButton>().onClick.Add(new EventDelegate(onClick_Confirm));
        backToClose = true;
        base.onInit();
    }

    public void Show(int point, int count)
    {
        // The lookups run in Show rather than onInit, so the GoldTable children are found again on
        // each call.
        GoldPoint = m_goWindow.transform.Find("GoldTable").Find("Progress").gameObject;
        // point is treated as a percentage, so 45 gives a bar value of 0.45.
        GoldPoint.GetComponent<UIProgressBar>().value = point * 0.01f;        
        PoketCount = m_goWindow.transform.Find("GoldTable").Find("PoketBox").Find("Num").gameObject;
        PoketCount.GetComponent<UILabel>().text = count.ToString();

        Show();
    }

    private void onClick_Confirm()
    {
        CSolteZo.DebugLog("onClick_Boast");
        Hide();
    }

    protected override void onHide()
    {
        base.onHide();
    }
}
