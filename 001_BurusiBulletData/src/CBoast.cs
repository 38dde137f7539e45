/*
 * Shows a share popup. The close button closes it, and the Facebook, Twitter, Line and Kakao
 * buttons each call a handler that, as written, only writes a debug log line. All wiring happens
 * in onInit before base.onInit runs. The popup has no state beyond the button references.
 */
using UnityEngine;

public class CBoast : CPopupManager.CPopupBase
{
	GameObject goBtnFacebook;
	GameObject goBtnTwitter;
	GameObject goBtnLine;
	GameObject goBtnKakao;

	public CBoast()
	{
		Init("BP2UI/Prefabs/PopBoast");
	}

	protected override void onInit()
	{
		// Close uses the onClick list directly, while the share buttons use the AddOnClick helper.
		m_goWindow.transform.Find("BtnClose").gameObject.GetComponent<UIButton> ().onClick.Add (new EventDelegate (onClickBtnClose));

		m_goWindow.transform.Find("Frame_Facebook/Btn").gameObject.GetComponent<UIButton> ().AddOnClick (OnClickBtnFacebook);

		m_goWindow.transform.Find("Frame_Twitter/Btn").gameObject.GetComponent<UIButton> ().AddOnClick (OnClickBtnTwitter);

		m_goWindow.transform.Find("Frame_Line/Btn").gameObject.GetComponent<UIButton> ().AddOnClick (OnClickBtnLine);

		m_goWindow.transform.Find("Frame_Kakao/Btn").gameObject.GetComponent<UIButton> ().AddOnClick (OnClickBtnKakao);

		base.onInit ();
	}

	public void OnClickBtnFacebook()
	{
		Debug.Log ("OnClickBtnFacebook");
	}

	public void OnClickBtnTwitter()
	{
		Debug.Log ("OnClickBtnTwitter");
	}

	public void OnClickBtnLine()
	{
		Debug.Log ("OnClickBtnLine");
	}

	public void OnClickBtnKakao()
	{
		Debug.Log ("OnClickBtnKakao");
	}
}
