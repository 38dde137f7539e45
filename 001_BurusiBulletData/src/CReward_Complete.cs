/*
 * Reward-complete popup from the Reward_Complete prefab; it shows two caller-given texts, count
 * and reward, and a confirm button hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using SolteZo;
using Event = SolteZo.CNotifier.Event;

public class CReward_Complete : CPopupManager.CPopupBase
{
    GameObject Count;
    GameObject Reward;

    GameObject Btn_Confirm;

    public CReward_Complete()
        : base("BP2UI/Prefabs/Reward_Complete") { 
    }
	protected override void onInit()
	{
        Count = m_goWindow.transform.Find("Count").gameObject;
        Reward = m_goWindow.transform.Find("Reward").gameObject;

        Btn_Confirm = m_goWindow.transform.Find("BtnConfirm").gameObject;
        Btn_Confirm.GetComponent<UIButton>().onClick.Add(new EventDelegate(this.onClickBtnCancel));

        backToClose = true;
		base.onInit();
	}

    /// <summary>
    /// Sets both labels before Show. Count and Reward are found in onInit, so this needs init to
    /// have run.
    /// </summary>
    public void Show(string count, string reward)
    {
        Count.GetComponent<UILabel>().text = count;
        Reward.GetComponent<UILabel>().text = reward;

        Show();
    }

    public void onClickBtnCancel()
    {
        Hide();
    }

    protected override void onHide()
    {
        base.onHide();
    }
}
