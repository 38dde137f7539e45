/*
 * Level-up bonus popup. The constructor stores itself in the static current, which onHide clears,
 * and Show(type, amount) fills the icon and amount label before showing.
 */
using UnityEngine;


public class CPopLvupBonus : CPopupManager.CPopupBase 
{
	public UISprite spriteIcon;
	public UILabel lbAmount;
	public UILabel lbDesc;
	public UILabel lbTitle;


	public static CPopLvupBonus current = null;
	
	public CPopLvupBonus()
	{
		Init("BP2UI/Prefabs/PopLvupBonus");
		current = this;
	}

	protected override void onInit()
	{
        GameObject go;
		Transform hTr = m_goWindow.transform;

		go = hTr.transform.Find("FrameReward/Icon").gameObject;
		spriteIcon = go.GetComponent<UISprite>();

		go = hTr.transform.Find("FrameReward/LB_Amount").gameObject;
		lbAmount = go.GetComponent<UILabel>();

		go = hTr.transform.Find("BG/TitleBG/LB_Title").gameObject;
		lbTitle = go.GetComponent<UILabel>();
		lbTitle.text = BP2Net.Instance.GetLangText(182);
		
		backToClose = true;

		base.onInit();
	}

	public void OnEndEggAnimation()
	{
	}

	public void Show(int type, int amount)
	{
		// The icon is item_Jewelry01 for any type value; amount 5 shows as "x5".
		spriteIcon.spriteName = "item_Jewelry01";				
		lbAmount.text = "x" + amount.ToString();
		Show();
	}
	
	public void onClickBtnCancel()
	{
		Hide();		
	}
	
	protected override void onHide()
	{
		// current is cleared before the base hide runs, so code reading it sees null once hiding
		// starts.
		current = null;
		
		base.onHide ();
	}	
}
