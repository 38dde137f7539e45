/*
 * Agreement popup. onInit lays out the scroll view's grid once, and each show resets the scroll to
 * its start. Closing records that the agreement was displayed and saves the game data before the
 * base close.
 */
using UnityEngine;
using UnityEngine.UI;

//Agreement Message
public class CPopAgreement : CPopupManager.CPopupBase
{
	public GameObject m_goIntro;
	UIScrollView m_Scroll;

	GameObject goAgreement;

	public CPopAgreement()
	{
		Init("BP2UI/Prefabs/PopAgreement");
	}

	protected override void onInit()
	{
		m_Scroll = m_goWindow.transform.Find("Scroll View").GetComponent<UIScrollView>();
		UIGrid grid = m_goWindow.transform.Find ("Scroll View/Grid").GetComponent<UIGrid>();
		grid.repositionNow = true;
		grid.Reposition ();
		base.onInit();
	}

	protected override void onShow()
	{
		m_Scroll.ResetPosition();

		base.onShow();
	}

	void Update()
	{}

	public override void onClickBtnClose()
	{
		BP2NetUser.Instance.bFlagDisplayAgreement = true;
		BP2NetUser.Instance.SaveGameData();
		base.onClickBtnClose();
	}
}
