/*
 * Shows a popup where the player picks a nation from a scrolling, centering list, then registers
 * that choice. onInit looks up the loading indicator, panel, OK button, scroll view and grid under
 * m_goWindow, and it must run before onShow, whose coroutine uses them. onShow starts
 * showNationList, which waits for appendNationList to build one NationItem row per entry in a
 * hard-coded table. The rows are sorted by localized name, with the ZZ entry added last. When the
 * rows exist, the loading indicator is swapped for the panel, and the row whose code equals
 * m_strCode is centered. OnClickBtnOK reads the centered row's NationData, writes the country code
 * and the device identifier into BP2NetUser, sends the registration request, empties the grid and
 * hides the popup.
 */
using UnityEngine;
using System.Collections;
using SolteZo;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class CPopSetNickName: CPopupManager.CPopupBase
{
	/// <summary>
	/// Found by name in onInit, which wires its click to OnClickBtnOK.
	/// </summary>
	GameObject m_btnOK;
	UIScrollView	m_ScrollView;	// 스크롤 뷰
	UIGrid			m_Grid;			// 그리드

	public GameObject m_goIntro;

	/// <summary>
	/// Code of the row that moveScrollView centers once the list is built; the constructor sets it
	/// to "EN". If no row carries this code, moveScrollView clicks nothing, and the row chosen by
	/// Recenter stays centered.
	/// </summary>
	public string		m_strCode;


	/// <summary>
	/// Made visible in onInit and hidden by showNationList once every row has been added.
	/// </summary>
	GameObject 		m_Loading;
	/// <summary>
	/// Kept inactive until the list is built, so the OK button inside it cannot be pressed while
	/// the grid is still empty.
	/// </summary>
	GameObject		m_Panel;


	/// <summary>
	/// One table row: code is used as the NationData code and as the flag sprite name, name is the
	/// localized label and the sort key, and factor is copied into NationData.m_nFactor.
	/// </summary>
	private class Nations
	{
		public string code;
		public string name;
		public int    factor;
		
		public Nations( string _code, string _name, int _factor )
		{
			code = _code;
			name = _name;
			factor = _factor;
		}
	}


	/// <summary>
	/// Gives the popup base the prefab path and sets the default nation code before any onShow can
	/// read it.
	/// </summary>
	public CPopSetNickName()
	{
		Init("BP2UI/Prefabs/PopSetNickname");

		m_strCode = "EN";
	}
	
	/// <summary>
	/// Each lookup is by child name under m_goWindow; m_Grid and m_ScrollView must be set here
	/// before onShow's coroutine touches them.
	/// </summary>
	protected override void onInit()
	{
		CSolteZo.DebugLog("onInit() - function call");
		m_Loading = CSolteZo.FindObject("Loading", m_goWindow);
		// The loading indicator stays up, and the panel stays hidden, until showNationList
		// finishes.
		m_Loading.SetActive(true);
		m_Panel = CSolteZo.FindObject("Panel", m_goWindow);
		m_Panel.SetActive(false);

		m_btnOK = CSolteZo.FindObject ("BtnOK", m_goWindow);
		m_btnOK.GetComponent<UIButton>().AddOnClick(OnClickBtnOK);

		m_ScrollView = CSolteZo.FindObject("Scroll View", m_goWindow).GetComponent<UIScrollView>();
		m_Grid = CSolteZo.FindObject("Scroll View:Grid", m_goWindow).GetComponent<UIGrid>();

			base.onInit();
	}

	/// <summary>
	/// The coroutine runs on CPopupManager.Instance, and onShow and base.onShow return before any
	/// row exists; the list appears only after appendNationList completes.
	/// </summary>
	protected override void onShow()
	{
		CSolteZo.DebugLog ("====OnShow()");
	
		CPopupManager.Instance.StartCoroutine(showNationList());
		base.onShow();
	}

	/// <summary>
	/// Walks the grid children in grid order and stops at the first row whose NationData code
	/// equals m_strCode. It calls that row's UICenterOnClick.Click, which asks the grid's
	/// UICenterOnChild to center it, so OnClickBtnOK will read that row as centeredObject.
	/// </summary>
	public void moveScrollView()
	{
		string strCode;
		int count = 0;
		foreach(Transform trans in m_Grid.GetChildList())
		{
			strCode = trans.gameObject.GetComponent<NationData>().m_strCode;
			if(strCode == m_strCode)
			{
				trans.gameObject.GetComponent<UICenterOnClick>().Click();
				break;
			}
			count++;
		}
	}

	public void getMessage()
	{

	}

	/// <summary>
	/// The selection is whatever row UICenterOnChild currently has centered, not a separately
	/// tracked index.
	/// </summary>
	public void OnClickBtnOK()
	{
		// Without network, the click does nothing and the popup stays open with the list intact.
		if (!BP2NetTelvirix.Instance.CheckNetworkState())
			return;
		
		GameObject centeredObject = m_Grid.GetComponent<UICenterOnChild>().centeredObject;
		
		string strCode = centeredObject.GetComponent<NationData>().m_strCode;
		int nFactor = centeredObject.GetComponent<NationData>().m_nFactor;
		
		// Both BP2NetUser fields are written before SendRequestRegNickname is called; the nickname
		// is the device's unique identifier, not user input.
		BP2NetUser.Instance.strCountryCode = strCode;
		BP2NetUser.Instance.nickName = SystemInfo.deviceUniqueIdentifier;
		BP2NetTelvirix.Instance.SendRequestRegNickname ();

		// Destroy only takes effect at the end of the frame, so DetachChildren below is what
		// removes the rows from the grid's transform at once.
		foreach(Transform trans in m_Grid.GetChildList())
		{
			GameObject.Destroy(trans.gameObject);
		}
		m_Grid.transform.DetachChildren();
		
		// Hides only after the request is sent and the grid is emptied.
		Hide();
	}

	/// <summary>
	/// Runs the build as a nested coroutine and waits for it to finish. The panel swap and
	/// moveScrollView then run only after every row exists, because centering by code needs the
	/// rows to search.
	/// </summary>
	IEnumerator showNationList()
	{
		yield return CPopupManager.Instance.StartCoroutine(appendNationList());
		m_Loading.SetActive(false);
		m_Panel.SetActive(true);
		moveScrollView();
	}



	/// <summary>
	/// Builds the whole list in one pass after a single yield. Table order does not matter, because
	/// the list is sorted by localized name before any row is created.
	/// </summary>
	IEnumerator appendNationList()
	{
		// Yields until the next fixed update, so the rows are not built inside the onShow call
		// itself.
		yield return new WaitForFixedUpdate();

		// Unparents any rows left under the grid without destroying them, so the new rows are not
		// laid out next to old ones.
		m_Grid.transform.DetachChildren();

		List<Nations> countrys = new List<Nations>();
		countrys.Add (new Nations ("AL", Localization.Get ("NATION_AL"), 8));
		countrys.Add (new Nations ("DZ", Localization.Get ("NATION_DZ"), 12));
		countrys.Add (new Nations ("AO", Localization.Get ("NATION_AO"), 24));
		countrys.Add (new Nations ("AG", Localization.Get ("NATION_AG"), 28));
		countrys.Add (new Nations ("AZ", Localization.Get ("NATION_AZ"), 31));
		countrys.Add (new Nations ("AR", Localization.Get ("NATION_AR"), 32));
		countrys.Add (new Nations ("AU", Localization.Get ("NATION_AU"), 36));
		countrys.Add (new Nations ("AT", Localization.Get ("NATION_AT"), 40));
		countrys.Add (new Nations ("BS", Localization.Get ("NATION_BS"), 44));
		countrys.Add (new Nations ("BH", Localization.Get ("NATION_BH"), 48));
		countrys.Add (new Nations ("AM", Localization.Get ("NATION_AM"), 51));
		countrys.Add (new Nations ("BB", Localization.Get ("NATION_BB"), 52));
		countrys.Add (new Nations ("BE", Localization.Get ("NATION_BE"), 56));
		countrys.Add (new Nations ("BM", Localization.Get ("NATION_BM"), 60));
		countrys.Add (new Nations ("BT", Localization.Get ("NATION_BT"), 64));
		countrys.Add (new Nations ("BO", Localization.Get ("NATION_BO"), 68));
		countrys.Add (new Nations ("BW", Localization.Get ("NATION_BW"), 72));
		countrys.Add (new Nations ("BR", Localization.Get ("NATION_BR"), 76));
		countrys.Add (new Nations ("BZ", Localization.Get ("NATION_BZ"), 84));
		countrys.Add (new Nations ("SB", Localization.Get ("NATION_SB"), 90));
		countrys.Add (new Nations ("VG", Localization.Get ("NATION_VG"), 92));
		countrys.Add (new Nations ("BN", Localization.Get ("NATION_BN"), 96));
		countrys.Add (new Nations ("BG", Localization.Get ("NATION_BG"), 100));
		countrys.Add (new Nations ("BY", Localization.Get ("NATION_BY"), 112));
		countrys.Add (new Nations ("KH", Localization.Get ("NATION_KH"), 116));
		countrys.Add (new Nations ("CA", Localization.Get ("NATION_CA"), 124));
		countrys.Add (new Nations ("CV", Localization.Get ("NATION_CV"), 132));
		countrys.Add (new Nations ("KY", Localization.Get ("NATION_KY"), 136));
		countrys.Add (new Nations ("LK", Localization.Get ("NATION_LK"), 144));
		countrys.Add (new Nations ("TD", Localization.Get ("NATION_TD"), 148));
		countrys.Add (new Nations ("CL", Localization.Get ("NATION_CL"), 152));
		countrys.Add (new Nations ("CN", Localization.Get ("NATION_CN"), 156));
		countrys.Add (new Nations ("TW", Localization.Get ("NATION_TW"), 158));
		countrys.Add (new Nations ("CO", Localization.Get ("NATION_CO"), 170));
		countrys.Add (new Nations ("CG", Localization.Get ("NATION_CG"), 178));
		countrys.Add (new Nations ("CR", Localization.Get ("NATION_CR"), 188));
		countrys.Add (new Nations ("HR", Localization.Get ("NATION_HR"), 191));
		countrys.Add (new Nations ("CY", Localization.Get ("NATION_CY"), 196));
		countrys.Add (new Nations ("CZ", Localization.Get ("NATION_CZ"), 203));
		countrys.Add (new Nations ("BJ", Localization.Get ("NATION_BJ"), 204));
		countrys.Add (new Nations ("DK", Localization.Get ("NATION_DK"), 208));
		countrys.Add (new Nations ("DM", Localization.Get ("NATION_DM"), 212));
		countrys.Add (new Nations ("DO", Localization.Get ("NATION_DO"), 214));
		countrys.Add (new Nations ("EC", Localization.Get ("NATION_EC"), 218));
		countrys.Add (new Nations ("SV", Localization.Get ("NATION_SV"), 222));
		countrys.Add (new Nations ("EE", Localization.Get ("NATION_EE"), 233));
		countrys.Add (new Nations ("FJ", Localization.Get ("NATION_FJ"), 242));
		countrys.Add (new Nations ("FI", Localization.Get ("NATION_FI"), 246));
		countrys.Add (new Nations ("FR", Localization.Get ("NATION_FR"), 250));
		countrys.Add (new Nations ("GM", Localization.Get ("NATION_GM"), 270));
		countrys.Add (new Nations ("DE", Localization.Get ("NATION_DE"), 726));
		countrys.Add (new Nations ("GH", Localization.Get ("NATION_GH"), 288));
		countrys.Add (new Nations ("GR", Localization.Get ("NATION_GR"), 300));
		countrys.Add (new Nations ("GD", Localization.Get ("NATION_GD"), 308));
		countrys.Add (new Nations ("GT", Localization.Get ("NATION_GT"), 320));
		countrys.Add (new Nations ("GY", Localization.Get ("NATION_GY"), 328));
		countrys.Add (new Nations ("HN", Localization.Get ("NATION_HN"), 340));
		countrys.Add (new Nations ("HK", Localization.Get ("NATION_HK"), 344));
		countrys.Add (new Nations ("HU", Localization.Get ("NATION_HU"), 348));
		countrys.Add (new Nations ("IS", Localization.Get ("NATION_IS"), 352));
		countrys.Add (new Nations ("IN", Localization.Get ("NATION_IN"), 356));
		countrys.Add (new Nations ("ID", Localization.Get ("NATION_ID"), 360));
		countrys.Add (new Nations ("IE", Localization.Get ("NATION_IE"), 372));
		countrys.Add (new Nations ("IL", Localization.Get ("NATION_IL"), 376));
		countrys.Add (new Nations ("IT", Localization.Get ("NATION_IT"), 380));
		countrys.Add (new Nations ("JM", Localization.Get ("NATION_JM"), 388));
		countrys.Add (new Nations ("JP", Localization.Get ("NATION_JP"), 392));
		countrys.Add (new Nations ("KZ", Localization.Get ("NATION_KZ"), 398));
		countrys.Add (new Nations ("JO", Localization.Get ("NATION_JO"), 400));
		countrys.Add (new Nations ("KE", Localization.Get ("NATION_KE"), 404));
		countrys.Add (new Nations ("KR", Localization.Get ("NATION_KR"), 410));
		countrys.Add (new Nations ("KW", Localization.Get ("NATION_KW"), 414));
		countrys.Add (new Nations ("KG", Localization.Get ("NATION_KG"), 417));
		countrys.Add (new Nations ("LA", Localization.Get ("NATION_LA"), 418));
		countrys.Add (new Nations ("LB", Localization.Get ("NATION_LB"), 422));
		countrys.Add (new Nations ("LV", Localization.Get ("NATION_LV"), 428));
		countrys.Add (new Nations ("LR", Localization.Get ("NATION_LR"), 430));
		countrys.Add (new Nations ("LT", Localization.Get ("NATION_LT"), 440));
		countrys.Add (new Nations ("LU", Localization.Get ("NATION_LU"), 442));
		countrys.Add (new Nations ("MO", Localization.Get ("NATION_MO"), 446));
		countrys.Add (new Nations ("MG", Localization.Get ("NATION_MG"), 450));
		countrys.Add (new Nations ("MW", Localization.Get ("NATION_MW"), 454));
		countrys.Add (new Nations ("MY", Localization.Get ("NATION_MY"), 458));
		countrys.Add (new Nations ("ML", Localization.Get ("NATION_ML"), 466));
		countrys.Add (new Nations ("MT", Localization.Get ("NATION_MT"), 470));
		countrys.Add (new Nations ("MR", Localization.Get ("NATION_MR"), 478));
		countrys.Add (new Nations ("MU", Localization.Get ("NATION_MU"), 480));
		countrys.Add (new Nations ("MX", Localization.Get ("NATION_MX"), 484));
		countrys.Add (new Nations ("MN", Localization.Get ("NATION_MN"), 496));
		countrys.Add (new Nations ("MD", Localization.Get ("NATION_MD"), 498));
		countrys.Add (new Nations ("MS", Localization.Get ("NATION_MS"), 500));
		countrys.Add (new Nations ("MZ", Localization.Get ("NATION_MZ"), 508));
		countrys.Add (new Nations ("OM", Localization.Get ("NATION_OM"), 512));
		countrys.Add (new Nations ("NA", Localization.Get ("NATION_NA"), 516));
		countrys.Add (new Nations ("NP", Localization.Get ("NATION_NP"), 524));
		countrys.Add (new Nations ("NL", Localization.Get ("NATION_NL"), 528));
		countrys.Add (new Nations ("NZ", Localization.Get ("NATION_NZ"), 554));
		countrys.Add (new Nations ("NI", Localization.Get ("NATION_NI"), 558));
		countrys.Add (new Nations ("NE", Localization.Get ("NATION_NE"), 562));
		countrys.Add (new Nations ("NG", Localization.Get ("NATION_NG"), 566));
		countrys.Add (new Nations ("NO", Localization.Get ("NATION_NO"), 578));
		countrys.Add (new Nations ("FM", Localization.Get ("NATION_FM"), 583));
		countrys.Add (new Nations ("PW", Localization.Get ("NATION_PW"), 585));
		countrys.Add (new Nations ("PK", Localization.Get ("NATION_PK"), 586));
		countrys.Add (new Nations ("PA", Localization.Get ("NATION_PA"), 591));
		countrys.Add (new Nations ("PG", Localization.Get ("NATION_PG"), 598));
		countrys.Add (new Nations ("PY", Localization.Get ("NATION_PY"), 600));
		countrys.Add (new Nations ("PE", Localization.Get ("NATION_PE"), 604));
		countrys.Add (new Nations ("PH", Localization.Get ("NATION_PH"), 608));
		countrys.Add (new Nations ("PL", Localization.Get ("NATION_PL"), 616));
		countrys.Add (new Nations ("PT", Localization.Get ("NATION_PT"), 620));
		countrys.Add (new Nations ("GW", Localization.Get ("NATION_GW"), 624));
		countrys.Add (new Nations ("QA", Localization.Get ("NATION_QA"), 634));
		countrys.Add (new Nations ("RO", Localization.Get ("NATION_RO"), 642));
		countrys.Add (new Nations ("RU", Localization.Get ("NATION_RU"), 643));
		countrys.Add (new Nations ("KN", Localization.Get ("NATION_KN"), 659));
		countrys.Add (new Nations ("AI", Localization.Get ("NATION_AI"), 660));
		countrys.Add (new Nations ("LC", Localization.Get ("NATION_LC"), 662));
		countrys.Add (new Nations ("VC", Localization.Get ("NATION_VC"), 670));
		countrys.Add (new Nations ("ST", Localization.Get ("NATION_ST"), 678));
		countrys.Add (new Nations ("SA", Localization.Get ("NATION_SA"), 682));
		countrys.Add (new Nations ("SN", Localization.Get ("NATION_SN"), 686));
		countrys.Add (new Nations ("SC", Localization.Get ("NATION_SC"), 690));
		countrys.Add (new Nations ("SL", Localization.Get ("NATION_SL"), 694));
		countrys.Add (new Nations ("SG", Localization.Get ("NATION_SG"), 702));
		countrys.Add (new Nations ("SK", Localization.Get ("NATION_SK"), 703));
		countrys.Add (new Nations ("VN", Localization.Get ("NATION_VN"), 704));
		countrys.Add (new Nations ("SI", Localization.Get ("NATION_SI"), 705));
		countrys.Add (new Nations ("ZA", Localization.Get ("NATION_ZA"), 710));
		countrys.Add (new Nations ("ZW", Localization.Get ("NATION_ZW"), 716));
		countrys.Add (new Nations ("ES", Localization.Get ("NATION_ES"), 724));
		countrys.Add (new Nations ("SR", Localization.Get ("NATION_SR"), 740));
		countrys.Add (new Nations ("SZ", Localization.Get ("NATION_SZ"), 748));
		countrys.Add (new Nations ("SE", Localization.Get ("NATION_SE"), 752));
		countrys.Add (new Nations ("CH", Localization.Get ("NATION_CH"), 756));
		countrys.Add (new Nations ("TJ", Localization.Get ("NATION_TJ"), 762));
		countrys.Add (new Nations ("TH", Localization.Get ("NATION_TH"), 764));
		countrys.Add (new Nations ("TT", Localization.Get ("NATION_TT"), 780));
		countrys.Add (new Nations ("AE", Localization.Get ("NATION_AE"), 784));
		countrys.Add (new Nations ("TN", Localization.Get ("NATION_TN"), 788));
		countrys.Add (new Nations ("TR", Localization.Get ("NATION_TR"), 792));
		countrys.Add (new Nations ("TM", Localization.Get ("NATION_TM"), 795));
		countrys.Add (new Nations ("TC", Localization.Get ("NATION_TC"), 796));
		countrys.Add (new Nations ("UG", Localization.Get ("NATION_UG"), 800));
		countrys.Add (new Nations ("UA", Localization.Get ("NATION_UA"), 804));
		countrys.Add (new Nations ("MK", Localization.Get ("NATION_MK"), 807));
		countrys.Add (new Nations ("EG", Localization.Get ("NATION_EG"), 818));
		countrys.Add (new Nations ("GB", Localization.Get ("NATION_GB"), 826));
		countrys.Add (new Nations ("TZ", Localization.Get ("NATION_TZ"), 834));
		countrys.Add (new Nations ("US", Localization.Get ("NATION_US"), 840));
		countrys.Add (new Nations ("BF", Localization.Get ("NATION_BF"), 854));
		countrys.Add (new Nations ("UY", Localization.Get ("NATION_UY"), 858));
		countrys.Add (new Nations ("UZ", Localization.Get ("NATION_UZ"), 860));
		countrys.Add (new Nations ("VE", Localization.Get ("NATION_VE"), 862));
		countrys.Add (new Nations ("YE", Localization.Get ("NATION_YE"), 887));
		// Sorts by string.Compare on the localized names, which is culture-sensitive, so the order
		// follows the current language's names and not the codes. For example, "AT" and "DE"
		// change order depending on how each name is spelled in the active language.
		countrys.Sort (delegate(Nations x, Nations y) {
			return string.Compare(x.name, y.name);
		});
		// Added after the sort, so ZZ is always the last row whatever its localized name is.
		countrys.Add (new Nations ("ZZ", Localization.Get ("NATION_ZZ"), 9999));
		for (int i = 0; i < countrys.Count; i++) {
			// Each iteration loads the NationItem prefab and instantiates one row.
			GameObject objNationItem = (GameObject)GameObject.Instantiate (Resources.Load ("BP2UI/Prefabs/NationItem"));
			objNationItem.SetActive (true);
			objNationItem.GetComponent<NationData> ().m_strCode = countrys[i].code;
			objNationItem.GetComponent<NationData> ().m_nFactor = countrys[i].factor;
			// The flag sprite is looked up by the nation code, so the atlas needs one sprite named
			// after each code in the table.
			objNationItem.transform.Find ("Flag").GetComponent<UISprite> ().spriteName = countrys[i].code;
			objNationItem.transform.Find ("LblName").GetComponent<UILabel> ().text = countrys[i].name;
			objNationItem.transform.localPosition = Vector3.zero;
			// localPosition is zeroed before AddChild, and localScale is set after it, so each row
			// ends up under the grid at unit scale.
			m_Grid.AddChild (objNationItem.transform);
			objNationItem.transform.localScale = Vector3.one;
		}
		
		// Lays out all rows in one pass after the loop, scrolls back to the start, and lets
		// UICenterOnChild pick a centered row. moveScrollView then replaces that pick with the
		// m_strCode row if one matches.
		m_Grid.Reposition();
		m_ScrollView.ResetPosition();
		m_Grid.GetComponent <UICenterOnChild>().Recenter();

		countrys.Clear ();
		countrys = null;
	}

	private int compare(Nations x, Nations y)
	{
		return string.Compare (x.name, y.name);
	}
}
