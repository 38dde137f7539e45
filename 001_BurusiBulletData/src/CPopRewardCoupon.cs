/*
 * Shows a reward popup loaded from the PopRewardCoupon prefab, with a localized title (text 283)
 * and back-key closing. The static current field holds the latest instance from construction until
 * onHide clears it.
 */
using UnityEngine;

public class CPopRewardCoupon : CPopupManager.CPopupBase
{
    public UISprite spriteIcon;
    public UILabel lbAmount;

    public UILabel lbDesc;
    public UILabel lbTitle;

    public CPopRewardCoupon()
    {
        Init("BP2UI/Prefabs/PopRewardCoupon");
        // Set after Init so other code can reach the open popup through the static field.
        current = this;
    }
    public static CPopRewardCoupon current = null;

    override protected void onInit()
    {
        Transform tr2 = m_goWindow.transform;

        var objFrame = tr2.transform.Find("BG/TitleBG/LB_Title").gameObject;
        lbTitle = objFrame.GetComponent<UILabel>();
        lbTitle.text = BP2Net.Instance.GetLangText(283);

        backToClose = true;

        base.onInit();
    }

    public void OnEndEggAnimation()
    {

    }

    public void Show(int type, int amount)
    {
        Show();
    }

    public void onClickBtnCancel()
    {
        Hide();
    }

    protected override void onHide()
    {
        current = null;

        base.onHide();
    }
}
