/*
 * Notice popup built from a prefab. Show(idx) wires the close button and the toggle before
 * showing, and storing idx lets Hide call hideNotice for this notice when the toggle is on.
 * Turning the toggle on hides the popup at once.
 */
using UnityEngine;
using SolteZo;
using SolteZo.Effect;
using SimpleJSON;

public class CNotice : CPopupManager.CPopupBase
{
	UIToggle donotshowToday;
	int noticeIdx;

	public CNotice()
	{
		Init( "BP2UI/Prefabs/Notice" );
		donotshowToday  =  m_goWindow.transform.Find( "Toggle" ).gameObject.GetComponent<UIToggle>();
	}

	public void Show( int idx )
	{
		m_goWindow.transform.Find( "BGPanel/Title/BtnClose" ).gameObject.GetComponent<UIButton>().AddOnClickOneshot(onClickBtnClose);
		UIToggle toggle = m_goWindow.transform.Find( "Toggle" ).gameObject.GetComponent<UIToggle>();
		EventDelegate.Add( toggle.onChange, OnChangeToggleValue );
		
		noticeIdx = idx;
		Show ();
	}

	public override void Hide()
	{
		// Checked on every hide, so both the close button and the toggle path record the notice
		// when the toggle is on.
		if( donotshowToday.value )
			BP2NetUser.Instance.hideNotice( noticeIdx );

		base.Hide ();
	}

	public void OnChangeToggleValue()
	{
		if( UIToggle.current.value )
			Hide();
	}
}
