using UnityEngine;

/// <summary>
/// Button layout popup opened from the settings screen. Its four buttons choose TYPE A to D;
/// cb gets the chosen layout 0 to 3 when a choice closes the popup, or -1 when it is closed
/// without one.
/// </summary>
public class CPopBtnLayout : CPopupManager.CPopupBase
{
	public delegate void OnButtonLayoutCB(int nSelValue);
	public OnButtonLayoutCB cb;

	int m_nSelValue = -1;

	public CPopBtnLayout()
	{
		Init("BP2UI/Prefabs/PopBtnLayout");
	}

	protected override void onInit()
	{
		m_goWindow.transform.Find("BtnTypeA").GetComponent<UIButton>().AddOnClickOneshot(onClickTypeA);
		m_goWindow.transform.Find("BtnTypeB").GetComponent<UIButton>().AddOnClickOneshot(onClickTypeB);
		m_goWindow.transform.Find("BtnTypeC").GetComponent<UIButton>().AddOnClickOneshot(onClickTypeC);
		m_goWindow.transform.Find("BtnTypeD").GetComponent<UIButton>().AddOnClickOneshot(onClickTypeD);

		backToClose = true;

		base.onInit();
	}

	public void onClickTypeA() { Select(0); }
	public void onClickTypeB() { Select(1); }
	public void onClickTypeC() { Select(2); }
	public void onClickTypeD() { Select(3); }

	void Select(int nSelValue)
	{
		m_nSelValue = nSelValue;
		Hide();
	}

	protected override void onHide()
	{
		base.onHide();

		if (cb != null)
		{
			cb(m_nSelValue);
		}
	}
}
