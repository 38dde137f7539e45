/*
 * Popup with one logout button that serves two modes picked by Show. Show swaps the button's title
 * sprite and the localized description, and rebinds the button's click to the handler for the
 * chosen mode. Both handlers only write a debug log line, and cancel hides the popup.
 */
using UnityEngine;
using SolteZo;
public class CGameOut : CPopupManager.CPopupBase
{
    public enum TAB
    {
        GameOut = 0,
        KakaotalkOut,
    }

    public GameObject Desc;
    public GameObject Btn_LogOut;
    public GameObject Title;
    

    public CGameOut()
    {        
        Init("BP2UI/Prefabs/GameOut");
    }

    protected override void onInit()
    {
        Desc = m_goWindow.transform.Find("Desc").gameObject;
        Btn_LogOut = m_goWindow.transform.Find("Btn_LogOut").gameObject;
        // Title is a child of the button, so the sprite swap in Show changes the button's own
        // caption image.
        Title = Btn_LogOut.transform.Find("Title").gameObject;

        backToClose = true;
        base.onInit();
    }    

    private void Kakao_LogOut()
    {
        CSolteZo.DebugLog("Kakao_LogOut");
    }
    private void Game_LogOut()
    {
        CSolteZo.DebugLog("Game_LogOut");
    }

    /// <summary>
    /// Each Show sets the click handler for the chosen mode and removes the other mode's handler,
    /// so one press runs only the current mode's action.
    /// </summary>
    public void Show(TAB t)
    {
        if (t == TAB.GameOut)
        {
            Title.GetComponent<UISprite>().spriteName = "btn_gameout_02";
            // Resizes the widget to the native size of the newly chosen sprite.
            Title.GetComponent<UISprite>().MakePixelPerfect();
            Desc.GetComponent<UILabel>().text = Localization.Get("GO_LBL_DELETE_ACCOUNT");
            EventDelegate.Remove(Btn_LogOut.GetComponent<UIButton>().onClick, Kakao_LogOut);
            EventDelegate.Add(Btn_LogOut.GetComponent<UIButton>().onClick, Game_LogOut);
        }
        else
        {
            Title.GetComponent<UISprite>().spriteName = "btn_logout_01";
            Title.GetComponent<UISprite>().MakePixelPerfect();
            Desc.GetComponent<UILabel>().text = Localization.Get("GO_LBL_LOGOUT");
            EventDelegate.Remove(Btn_LogOut.GetComponent<UIButton>().onClick, Game_LogOut);
            EventDelegate.Add(Btn_LogOut.GetComponent<UIButton>().onClick, Kakao_LogOut);
        }

        base.Show();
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
