/*
 * Shows a popup offering the next mini-pet inventory expansion from the "Bags" market table and
 * applies the purchase. onInit fills the slot through setButtonUI, which leaves m_idxBags at the
 * first tier whose max exceeds the user's current capacity. onClick_Buy reads its cost and buy
 * type from that same index, so setButtonUI must run first. A purchase raises capacity, deducts
 * gold or jewels, saves and hides the popup.
 */
using UnityEngine;

public class CBuy_Extension : CPopupManager.CPopupBase
{
	private GameObject		m_btnSlot01;
	/// <summary>
	/// Bags table index chosen by setButtonUI; it equals the table count when no tier has a larger
	/// max.
	/// </summary>
	int						m_idxBags;
	
	public CBuy_Extension() : base()
	{
		Init("BP2UI/Prefabs/PopMpetBoxUpgrade");
	}
	
	protected override void onInit()
	{
		m_btnSlot01 			= SolteZo.CSolteZo.FindObject("ContentPanel:Slot01", m_goWindow);
		setButtonUI(m_btnSlot01);

		SolteZo.CSolteZo.FindObject("BtnOK", m_goWindow).GetComponent<UIButton>().AddOnClick(onClick_Buy);
		//close button setting
		if(BP2NetUser.Instance.cntMaxInvenMPet == BP2Net.Instance.tblMarket["Bags"][BP2Net.Instance.tblMarket["Bags"].Count-1]["max"].AsInt)
		{
			// When capacity already equals the last tier's max, nothing is left to buy, so OK is
			// relabelled as close.
			SolteZo.CSolteZo.FindObject("BtnOK:Title", m_goWindow).GetComponent<UILabel>().text = Localization.Get("BTN_CLOSE");
		}

		backToClose				= true;

		base.onInit();
	}

	private void	setButtonUI(GameObject button)
	{
		UILabel			lblSlotCnt 		= SolteZo.CSolteZo.FindObject("LblSlotCount", button).GetComponent<UILabel>();
		UISprite		spriteActive	= SolteZo.CSolteZo.FindObject("ImgActive", button).GetComponent<UISprite>();
		GameObject 		goImgComplete	= SolteZo.CSolteZo.FindObject("ImgComplete", button);
		UILabel			lblBuyCost		= SolteZo.CSolteZo.FindObject("BGCost:LblCost", button).GetComponent<UILabel>();
		UISprite		spriteBuyCost 	= SolteZo.CSolteZo.FindObject("BGCost:Icon", button).GetComponent<UISprite>();
		int count = BP2Net.Instance.tblMarket["Bags"].Count;
		// Example: with maxes 20, 30 and 40 and a capacity of 30, the loop stops at index 2.
		for(m_idxBags=0; m_idxBags < count; ++m_idxBags)
		{
			if(BP2NetUser.Instance.cntMaxInvenMPet < BP2Net.Instance.tblMarket["Bags"][m_idxBags]["max"].AsInt)
			{
				break;
			}
		}
		int buyType = BP2Net.Instance.tblMarket["Bags"][m_idxBags]["typeBuy"].AsInt;
		lblSlotCnt.text = BP2Net.Instance.tblMarket["Bags"][m_idxBags]["plus"];
		lblBuyCost.text = BP2Net.Instance.tblMarket["Bags"][m_idxBags]["price"];

		// Type 3 keeps the prefab's cost icon; any other type shows gold.
		if(buyType != 3)	spriteBuyCost.spriteName = "icon_gold";
	}

	public void onClick_Buy()
	{
		int		cost = BP2Net.Instance.tblMarket["Bags"][m_idxBags]["price"].AsInt;
		int		buyType = BP2Net.Instance.tblMarket["Bags"][m_idxBags]["typeBuy"].AsInt;
		// Reaching the end of the table means no tier is left, so the button only closes the
		// popup.
		if(m_idxBags == BP2Net.Instance.tblMarket["Bags"].Count)
		{
			Hide();
		}
		else if(CBuyManager.Instance.checkEnoughAsset((CBuyManager.BUYTYPE)buyType, cost))
		{
			// Capacity becomes the tier's max; "plus" is only displayed.
			BP2NetUser.Instance.cntMaxInvenMPet = BP2Net.Instance.tblMarket["Bags"][m_idxBags]["max"].AsInt;
			// Any type other than GOLD is charged in jewels.
			if(buyType == (int)CBuyManager.BUYTYPE.GOLD)	BP2NetUser.Instance.gold -= cost;
			else											BP2NetUser.Instance.jewel -= cost;

			//save
			BP2NetUser.Instance.SaveGameData();

			Hide();
		}
	}

	public void OnExpandMiniPetInventory(int retCode)
	{
	}

	public void onClickBtnCancel()
	{
		Hide();
	}
	
	public void OnHideExtension_Result(CPopupManager.CPopupBase p)
	{
	}
}
