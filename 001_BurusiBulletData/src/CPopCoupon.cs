/*
 * Coupon redemption popup. The input panel's OK button sends the typed code through
 * BP2NetTelvirix.SendRequestCoupon, and OnUseCoupon turns a result code and reward node into UI.
 * On code 1 it shrinks the background, swaps the input panel for the result panel and lists up to
 * two rewards. Those rewards come from getItemName, which expands a set (item type 99) into one
 * getItemInfo entry per component. Any other code clears the input and raises a localised alert;
 * the result panel's OK hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using SimpleJSON;
using SolteZo;

public class CPopCoupon : CPopupManager.CPopupBase {

	private int m_nType;

	private GameObject m_panelInput;
	private GameObject m_panelResult;
	
	private UIInput m_input01;

	public CPopCoupon()
	{
		CSolteZo.DebugLog("생성자 ======");
		Init ("BP2UI/Prefabs/PopCoupon");		
	}

	protected override void onInit()
	{
		CSolteZo.DebugLog("function call");

		m_panelInput = m_goWindow.transform.Find("Background/Input").gameObject;
		m_panelResult = m_goWindow.transform.Find("Background/Result").gameObject;

		m_input01 = m_panelInput.transform.Find("Input01").GetComponent<UIInput>();
		// Submitting the field calls OnInputFieldSubmit, whose body is empty, so the code is sent
		// only by the OK button.
		EventDelegate.Add(m_input01.onSubmit, new EventDelegate.Callback(this.OnInputFieldSubmit));
		
		m_panelInput.transform.Find("BtnOK").GetComponent<UIButton>().AddOnClick(OnClickExChange);
		m_panelResult.transform.Find("BtnOK").GetComponent<UIButton>().AddOnClickOneshot(OnClickOK);
		
		base.onInit ();
	}

	// Update is called once per frame
	public override void OnUpdate ()
	{
	}

	protected override void onShow()
	{
		CSolteZo.DebugLog("====OnShow()");
		base.onShow ();
	}

	protected override void onHide()
	{
		base.onHide();
	}

	public void OnClickExChange()
	{
		BP2NetTelvirix.Instance.SendRequestCoupon(m_input01.value);
	}

	private void OnUseCoupon( int retCode, JSONNode node )
	{
		CSolteZo.DebugLog("OnUseCoupon Code Value : " + retCode);
		// 1 is the only success code; every other value, including 0, takes the failure branch.
		if( retCode == 1 )
		{
			// 성공
			// 쿠폰 받은 스프라이트 보이게.
			UISprite bg = m_goWindow.transform.Find("Background").GetComponent<UISprite>();
			Vector4 drawing = bg.drawingDimensions;
			float width = bg.localSize.x;

			// Keeps the left and bottom edges and the width, and sets the height to 224 for the
			// result panel.
			bg.SetRect(drawing.x, drawing.y, width, 224.0f);
			bg.MakePixelPerfect();

			m_panelInput.SetActive(false);
			m_panelResult.SetActive(true);

			m_goWindow.transform.Find("LblDesc02").GetComponent<UILabel>().text = Localization.Get("LBL_COUPON_SUCCESE_DESC");
			
			// getItemName never returns null, but the list may be empty when a set idx is not
			// found, so its count is checked before list[0] is read.
			ArrayList list = getItemName(node["itemType"].AsInt, node["itemIdx"].AsInt, node["amount"].AsInt);

			if( list != null && list.Count > 0 )
			{
				Dictionary<string, object> dic1 = (Dictionary<string, object>)list[0];
				string strTotalReward = string.Empty;
				object t  = null;
				// The "name" key is always present, but its value is null when getItemInfo matched
				// no type or found no table row. string.Format renders a null argument as empty
				// text.
				dic1.TryGetValue("name", out t);
				strTotalReward = (string)t;
				m_panelResult.transform.Find("LblMent").GetComponent<UILabel>().text = string.Format( Localization.Get("LBL_CP_RESULT"), (string)t );
				t = null;

				// "icon" and "atlas" are added together, so when icon exists the atlas name does
				// too; for example, atlas "NewAtlas_UI_1" loads "UIAtlas/NewAtlas_UI_1".
				if( (dic1.TryGetValue("icon", out t)) )
				{
					object t2 = null;
					dic1.TryGetValue("atlas", out t2);
					m_panelResult.transform.Find("Icon").GetComponent<UISprite>().atlas = CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/" + (string)t2);
					m_panelResult.transform.Find("Icon").GetComponent<UISprite>().spriteName = (string)t;
					m_panelResult.transform.Find("Icon").GetComponent<UISprite>().MakePixelPerfect();
					t = null;
				}

				// Only list[0] and list[1] are shown; a set with three or more components
				// contributes only its first two, joined as "first + second" in the final label.
				if( list.Count > 1 )
				{
					dic1 = (Dictionary<string, object>)list[1];
					if( dic1 != null )
					{
						dic1.TryGetValue("name", out t);
						strTotalReward = strTotalReward + " + " + (string)t;

						if( (dic1.TryGetValue("icon", out t)) )
						{
							object t2 = null;
							dic1.TryGetValue("atlas", out t2);
							m_panelResult.transform.Find("Icon2").GetComponent<UISprite>().atlas = CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/" + (string)t2);
							m_panelResult.transform.Find("Icon2").GetComponent<UISprite>().spriteName = (string)t;
							m_panelResult.transform.Find("Icon2").GetComponent<UISprite>().MakePixelPerfect();
							t = null;

							// With two icons, Icon moves 75 left and Icon2 is activated and moved
							// 75 right of their current positions. A second reward without an icon
							// leaves both untouched.
							Vector3 pos = m_panelResult.transform.Find("Icon").localPosition;
							m_panelResult.transform.Find("Icon").localPosition = new Vector3(pos.x - 75.0f, pos.y, pos.z);
							m_panelResult.transform.Find("Icon2").gameObject.SetActive(true);
							pos = m_panelResult.transform.Find("Icon2").localPosition;
							m_panelResult.transform.Find("Icon2").localPosition = new Vector3(pos.x + 75.0f, pos.y, pos.z);
						}
					}
				}

				m_panelResult.transform.Find("LblMent").GetComponent<UILabel>().text = string.Format( Localization.Get("LBL_CP_RESULT"), strTotalReward );
			}
		}
		else
		{
			// 실패
			string errMsg = null;

			// Cleared for the next attempt; the input panel stays shown, so its OK button sends
			// again.
			m_input01.value = string.Empty;

			CSolteZo.DebugLog("===== retCode : " + retCode);

			// Positive codes: 81 and 72 map to the already-used message, 82 to the expired
			// message, 84 to invalid. Negative codes: -81 and -79 map to invalid, -80 to already
			// used. Zero falls into this second branch and, like any unlisted code, shows the
			// generic error.
			if( retCode > 0)
			{
				switch( retCode )
				{
					case 81: // Already Use
					case 72: // Duplicate code
						errMsg = Localization.Get("LBL_CP_MSG_ALREADY_USE");
						break;
						
					case 82: // End Duration
						errMsg = Localization.Get("LBL_CP_MSG_HAS_PASS_DURATION");
						break;

					case 84: // Closed
						errMsg = Localization.Get("LBL_CP_MSG_INVALID");
						break;

					default:
						errMsg = Localization.Get("LBL_CP_MSG_OCCURS_ERROR");
						break;
				}
			}
			else
			{
				switch( retCode )
				{
					case -81:
					case -79:
						errMsg = Localization.Get("LBL_CP_MSG_INVALID");
						break;

					case -80:
						errMsg = Localization.Get("LBL_CP_MSG_ALREADY_USE");
						break;

					default:
						errMsg = Localization.Get("LBL_CP_MSG_OCCURS_ERROR");
						break;
				}
			}

			CPopupManager.Instance.ShowAlert(Localization.Get("TITLE_NOTIFICATION"), errMsg);
		}
	}

	public void OnClickOK()
	{
		Hide();
	}

	public void OnInputFieldSubmit()
	{
	}
	

	/// <summary>
	/// Never returns null. For type 99, nCount is ignored: the first set-table row whose idx equals
	/// itemIdx yields one entry per comma-separated component, with amounts taken from the table.
	/// With no matching row the list is empty. Any other type yields one entry built from the given
	/// arguments.
	/// </summary>
	private ArrayList getItemName(int itemType, int itemIdx, int nCount)
	{
		ArrayList retArr = new ArrayList();
		
		switch( itemType )
		{
			case 99:
			{
				for(int i=0; i<BP2Net.Instance.baseData["static_tbl_settable"].Count; ++i)
				{
					if(BP2Net.Instance.baseData["static_tbl_settable"][i]["idx"].AsInt == itemIdx)
					{
						JSONNode node = BP2Net.Instance.baseData["static_tbl_settable"][i];
						
						char[] delimiterChars = {','};
						string[] typeArr = ((string)node["itemTypeList"]).Split(delimiterChars);
						string[] idxArr  = ((string)node["itemIdxList"]).Split(delimiterChars);
						string[] cntArr  = ((string)node["itemListAmount"]).Split(delimiterChars);
						
						for(int n=0; n<typeArr.Length; ++n)
						{
							CSolteZo.DebugLog(typeArr[n] + " " + idxArr[n] + " " + cntArr[n]);
				
							// The three lists are parallel and must hold numbers. A shorter index
							// or amount list throws IndexOutOfRangeException, and a non-numeric
							// piece throws FormatException.
							Dictionary<string, object> tDic = getItemInfo(System.Convert.ToInt32(typeArr[n]), System.Convert.ToInt32(idxArr[n]), System.Convert.ToInt32(cntArr[n]));
							retArr.Add(tDic);
						}
						
						break;
					}
				}
				
				break;
			}
				
			default:
			{
				Dictionary<string, object> tDic = getItemInfo(itemType, itemIdx, nCount);
				retArr.Add(tDic);
				break;
			}
		}
		
		return retArr;
	}

	/// <summary>
	/// Always returns a new dictionary holding "name", which is null when no case matched or the
	/// table row was null. "atlas" and "icon" are added together only when an icon was chosen.
	/// </summary>
	private Dictionary<string, object> getItemInfo(int itemType, int itemIdx, int nCount)
	{
		Dictionary<string, object> tDic = null;
		string itemName = null;
		string itemIcon = null;
		string itemAtlas = null;
		
		switch( itemType )
		{
			case BP2Net.BUY_CHAR:	
			case BP2Net.GIFT_CHAR:
			{
                var tbl = BP2Net.Instance.tblCharacter["Characters"][ itemIdx ];
				if(tbl != null)
				{
					itemName = BP2Net.Instance.GetLangText(tbl["idxTxtName"].AsInt);
					itemIcon = "S_" + (string)tbl["ename"];
					itemAtlas = "NewAtlas_Char_1";
				}
				break;
			}

			case BP2Net.BUY_PET:	
			case BP2Net.GIFT_PET:
			{
                // Pet rows are looked up by itemIdx / 21 with integer division: itemIdx 45 reads
                // row 2.
                var tbl = BP2Net.Instance.tblPet["Pets"][ itemIdx/21 ];
				if(tbl != null)
				{
					itemName = BP2Net.Instance.GetLangText(tbl["idxTxtName"].AsInt);
					itemIcon = "S_" + (string)tbl["ename"];
					itemAtlas = "NewAtlas_Pet_1";
				}
				break;
			}

			case BP2Net.BUY_MINIPET:
			{
				itemName = BP2Net.Instance.GetLangText(BP2Net.Instance.tblMiniPet["MiniPets"][itemIdx]["idxTxtName"].AsInt);
				itemIcon = (string)BP2Net.Instance.tblMiniPet["MiniPets"][itemIdx]["ename"];
				itemAtlas = "NewAtlas_Pet_1";
				break;
			}

			case BP2Net.BUY_GOLD:
			{
				itemName = string.Format(Localization.Get("STORE_LBL_GOLD"), nCount);
				itemIcon = "gift_1";
				itemAtlas = "NewAtlas_UI_1";
				break;
			}

			case BP2Net.BUY_JEWEL:
			{
				itemName = string.Format(Localization.Get("STORE_LBL_JEWEL"), nCount);
				itemIcon = "gift_2";
				itemAtlas = "NewAtlas_UI_1";
				break;
			}

			case BP2Net.BUY_LARVA:
			{
				// The type label is joined to the STORE_LBL_LARVA text before formatting, so
				// nCount fills a placeholder of the combined string; the two key cases below build
				// their names the same way.
				string str = Localization.Get("LR_LBL_LARVA") + Localization.Get("STORE_LBL_LARVA");
				itemName = string.Format(str, nCount);
				itemIcon = "gift_3";
				itemAtlas = "NewAtlas_UI_1";
				break;
			}

			case BP2Net.BUY_GOLDKEY:
			{
				itemAtlas = "NewAtlas_UI_2";
				string str = Localization.Get("LR_LBL_GOLDKEY") + Localization.Get("STORE_LBL_LARVA");
				itemName = string.Format(str, nCount);
				itemIcon = "pullout_key_gold";
				break;
			}

			case BP2Net.BUY_SILVERKEY:
			{
				itemAtlas = "NewAtlas_UI_2";
				string str = Localization.Get("LR_LBL_SILVERKEY") + Localization.Get("STORE_LBL_LARVA");
				itemName = string.Format(str, nCount);
				itemIcon = "pullout_key_silver";
				break;
			}
		}

		tDic = new Dictionary<string, object>();
		tDic.Add("name", itemName);
		if( itemIcon != null )
		{
			tDic.Add("atlas", itemAtlas);
			tDic.Add("icon", itemIcon);
		}

		return tDic;
	}

}
