using UnityEngine;

/// <summary>
/// The first-buy offer that C1P_ResultPop opens every fifth play while the player has never bought
/// anything: its BUY opens the jewel tab of the store, close just closes it.
/// </summary>
public class CPopBuyFirst : CPopupManager.CPopupBase
{
	public CPopBuyFirst()
	{
		Init("BP2UI/Prefabs/PopBuyFirst");
	}

	protected override void onInit()
	{
		m_goWindow.transform.Find("BtnBuy").GetComponent<UIButton>().AddOnClickOneshot(onClickBtnBuy);
		backToClose = true;
		base.onInit();
	}

	void onClickBtnBuy()
	{
		BP2Net.Instance.collectLogData(1602, 1);
		Hide();
		new CBuy_pop().Show(CBuy_pop.TAB_TYPE.JEWEL);
	}
}
