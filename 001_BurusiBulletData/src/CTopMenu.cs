/*
 * Each frame updates the top bar: larva regenerate one per five minutes up to 6, with a countdown
 * label, and larva, gold and jewel counts are shown. The buy buttons open CBuy_pop and, when
 * pManagement is set, hide the fighter until the popup closes.
 */
using UnityEngine;
using System;

using SolteZo;

public class CTopMenu : MonoBehaviour {
    // Use this for initialization
    public GameObject Larva_count = null;
    public GameObject Larva_time = null;
    public GameObject Gold_count = null;
    public GameObject Jewelry_count = null;
    public GameObject Max = null;

	DateTime m_NowTime;
	TimeSpan m_Time;
	
	Int32 refreshcnt;
	

	public CManagement pManagement;
	void Start () 
	{
		refreshcnt = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		m_NowTime = DateTime.Now;

		// While full, the next-larva time is kept five minutes ahead, so a fresh countdown starts
		// once larva drops below 6.
		if (BP2NetUser.Instance.larva >= 6)
        {
            Larva_time.SetActive(false);
			Max.SetActive(true);
            TimeSpan tmpTime = new TimeSpan(0, 5, 0);
            BP2NetUser.Instance.nextLocalLarvaDateTime = m_NowTime + tmpTime;
        }
        else
        {
            // Catches up on elapsed periods, one larva each, up to 6. E.g. with 1 larva and the
            // next time 12 minutes past, it grants 3 and leaves 3 minutes on the timer.
            while (BP2NetUser.Instance.nextLocalLarvaDateTime < m_NowTime)
            {
                BP2NetUser.Instance.larva++;
                TimeSpan tmpTime = new TimeSpan(0, 5, 0);
                BP2NetUser.Instance.nextLocalLarvaDateTime = BP2NetUser.Instance.nextLocalLarvaDateTime + tmpTime;

                if (BP2NetUser.Instance.larva >= 6)
                    break;
            }


            m_Time = BP2NetUser.Instance.nextLocalLarvaDateTime - m_NowTime;

			// Still in the past only when the loop stopped at 6; the label update is skipped and
			// the next frame takes the full branch.
			if (BP2NetUser.Instance.nextLocalLarvaDateTime < m_NowTime)
			{
				if (refreshcnt == 0)
				{
					refreshcnt = 30;
				}
				else
				{
					refreshcnt--;
				}
				return;
			}
			else
			{
	            refreshcnt = 0;
			}

            Max.SetActive(false);
            Larva_time.SetActive(true);
			// Pads the seconds, so 4 minutes 7 seconds reads "4:07".
			if( m_Time.Seconds < 10 )
			{
                Larva_time.GetComponent<UILabel>().text = m_Time.Minutes + ":0" + m_Time.Seconds;
			}
			else
			{
                Larva_time.GetComponent<UILabel>().text = m_Time.Minutes + ":" + m_Time.Seconds;
            }
            // A countdown reading 0:00 grants a larva, restarts the timer from now and saves.
            if( m_Time.Minutes == 0 && m_Time.Seconds == 0 )
			{
				AddLarva();	
			}
        }
        
        // Counts above 5 show alone; lower ones show as "n/6".
        if (BP2NetUser.Instance.larva > 5)
        {
            Larva_count.GetComponent<UILabel>().text = BP2NetUser.Instance.larva.ToString();
        }
        else
        {
            Larva_count.GetComponent<UILabel>().text = BP2NetUser.Instance.larva.ToString() + "/6";
		}
        // "#,###0" adds group separators and always shows a digit, e.g. 1234567 becomes
        // "1,234,567" and 0 becomes "0".
        Gold_count.GetComponent<UILabel>().text = string.Format("{0:#,###0}", BP2NetUser.Instance.gold);
        Jewelry_count.GetComponent<UILabel>().text = string.Format("{0:#,###0}", BP2NetUser.Instance.jewel);

      
    }

    public void AddLarva()
    {
        BP2NetUser.Instance.larva++;

        TimeSpan temp = new TimeSpan(0, 5, 0);
        BP2NetUser.Instance.nextLocalLarvaDateTime = DateTime.Now + temp;
        BP2NetUser.Instance.SaveGameData();
    }

	public void OnClick_Larva_Btn()
	{


		CBuy_pop pop = new CBuy_pop();
		if(pManagement != null )
		{
			pManagement.HideFighter();
			pop.OnHide += hideFighter;
		}
		pop.Show(CBuy_pop.TAB_TYPE.LARBA);
	}

	public void OnClick_Gold_Btn()
	{

		CBuy_pop pop = new CBuy_pop();
		if(pManagement != null )
		{
			pManagement.HideFighter();
			pop.OnHide += hideFighter;
		}
		pop.Show(CBuy_pop.TAB_TYPE.GOLD);
	}

	public void OnClick_Jewelry_Btn()
	{

		CBuy_pop pop = new CBuy_pop();
		if(pManagement != null )
		{
			pManagement.HideFighter();
			pop.OnHide += hideFighter;
		}
		pop.Show(CBuy_pop.TAB_TYPE.JEWEL);
	}

	public void hideFighter(CPopupManager.CPopupBase p)
	{
		// Unsubscribes itself from the closing popup before showing the fighter again.
		p.OnHide -= hideFighter;
		pManagement.Fighter_Show();
	}
}
