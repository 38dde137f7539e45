/*
 * Shows a popup whose grid is laid out once on init and scrolled back to its start each time it
 * opens.
 */
using UnityEngine;

public class CPopPrivate : CPopupManager.CPopupBase
{
    public      GameObject  m_goIntro;

    private     UIScrollView m_Scroll;

    private     GameObject goAgreement;

    public CPopPrivate() : base()
    {
        Init("BP2UI/Prefabs/PopPrivate");
    }

    protected override void onInit()
    {
        m_Scroll = m_goWindow.transform.Find("Scroll View").GetComponent<UIScrollView>();
        UIGrid Grid = m_goWindow.transform.Find("Scroll View/Grid").GetComponent<UIGrid>();
        
        Grid.repositionNow = true;
        Grid.Reposition();

        base.onInit();
    }

    protected override void onShow()
    {
        m_Scroll.ResetPosition();
        base.onShow();
    }

    void Update()
    {

    }

    public override void onClickBtnClose()
    {
        // The flag is set before SaveGameData, so the save includes it; closing then proceeds as
        // in the base class.
        BP2NetUser.Instance.bFlagDisplayPrivate = true;
        BP2NetUser.Instance.SaveGameData();

        base.onClickBtnClose();
    }
}
