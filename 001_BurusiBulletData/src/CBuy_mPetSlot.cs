/*
 * Runs a popup that buys one mini pet slot. Show stores the management screen and slot index, then
 * shows the slot's price from the unlock table. Buy asks CBuyManager to open the slot. On success
 * the popup sets isRefresh and hides. onHide then shows the opened-slot alert and refreshes the
 * management screen.
 */
using UnityEngine;

public class CBuy_mPetSlot : CPopupManager.CPopupBase
{
	private UIButton								Btn_Buy;
	private UILabel									Price;
	private CManagement                             m_pManagement;
	private int                                     openSlotIdx;
	private bool                                    isRefresh;

	public CBuy_mPetSlot() : base()
	{
		Init("BP2UI/Prefabs/Buy_mPetSlot");
	}
	
	protected override void onInit()
	{
		Btn_Buy = m_goWindow.transform.Find("Btn_Buy").gameObject.GetComponent<UIButton>();
		Btn_Buy.onClick.Add(new EventDelegate(OnClick_Buy));
		
		Price 							= Btn_Buy.transform.Find("Price").gameObject.GetComponent<UILabel>();

		backToClose						= true;

		base.onInit();
	}
	
	private void OnClick_Buy()
	{
		CBuyManager.Instance.openMiniPetSlot(openSlotIdx, onOpenMiniPetSlot);
	}

	private void onOpenMiniPetSlot(int retCode)
	{
		if (retCode == 1)
		{
			isRefresh = true;
			Hide();
		}
		else
		{
			CPopupManager.Instance.ShowAlert((BP2Net.ERRORCODE)retCode);
		}
	}

	public void Show(CManagement pManagement, int openSlotIdx)
	{
        isRefresh = false;
        m_pManagement = pManagement;
		this.openSlotIdx = openSlotIdx;
		
		Show();
		
		// The price is read after the base Show(). The unlock table row is chosen by openSlotIdx
		// directly.
		Price.text = string.Format("{0:#,###0}", BP2Net.Instance.baseData["static_tbl_minipet_unlockslotdata"][openSlotIdx]["buyValue"].AsInt);
	}

	public void onClickBtnCancel()
	{
       Hide();
	}

   protected override void onHide()
   {
      base.onHide();

      // isRefresh is reset in Show, so only a successful purchase during the current showing
      // triggers the alert and refresh.
      if (isRefresh)
      {
          CPopupManager.Instance.ShowAlert(string.Empty, Localization.Get("BS_LBL_OPEN_SLOT"));
          m_pManagement.refreshMiniPetSlot();
      }
   }
}
