/*
 * Popup with a lucky button whose count label Show fills before opening the popup. The constructor
 * stores the instance in the static current, so current refers to the most recently constructed
 * one. OnEndEggAnimation either seeks the Poket animation or re-enables the lucky button's
 * collider, depending on done_Animation.
 */
using UnityEngine;

public class CGoldPoket : CPopupManager.CPopupBase
{
    private GameObject Btn_Lucky;
    
    private GameObject PoketCount;
    private GameObject poketAni;
    private bool done_Animation = false;
    private int Count;
    public static CGoldPoket current = null;
    public CGoldPoket()
    {
        current = this;
        Init("BP2UI/Prefabs/GoldPoket");
    }

    protected override void onInit()
    {
        Btn_Lucky = m_goWindow.transform.Find("Btn_Lucky").gameObject;
        Btn_Lucky.GetComponent<UIButton>().onClick.Add(new EventDelegate(onClick_Lucky));
        poketAni = m_goWindow.transform.Find("Before").Find("Img_Poket").gameObject;

        backToClose = true;
        base.onInit();
    }
    public void Show(int count)
    {
        Count = count;

        PoketCount = m_goWindow.transform.Find("Btn_Lucky").Find("Count").gameObject;
        PoketCount.GetComponent<UILabel>().text = Count.ToString();
      
        Show();
    }

    private void onClick_Lucky()
    {
    }

    public void OnEndEggAnimation()
    {
        if (!done_Animation)
        {
            // Sets the Poket clip's playback position to 1 second.
            poketAni.GetComponent<Animation>()["Poket"].time = 1f;
        }
        else
        {
            Btn_Lucky.GetComponent<BoxCollider>().enabled = true;
        }
    }
    protected override void onHide()
    {
        base.onHide();
    }
}
