/*
 * A level-up popup whose confirm button closes it. Show(string) sets the title and then opens the
 * window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CLevelUpPop : CPopupManager.CPopupBase
{
	public CLevelUpPop()
	{
		Init("BP2UI/Prefabs/LevelupPop");
	}

	protected override void onInit()
	{
		m_goWindow.transform.Find("Btn_Confirm").gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(onClickBtnClose));
		backToClose = true;

		base.onInit();
	}

	public void Show(string str)
	{
		m_goWindow.transform.Find("Title").gameObject.GetComponent<UILabel>().text = str;

		Show();
	}

	/// <summary>
	/// As a coroutine, this hides the popup 1.5 seconds after it starts.
	/// </summary>
	IEnumerator ClosePop()
	{
		yield return new WaitForSeconds(1.5f);
		Hide();
	}
}
