/*
 * Builds a rank-change popup from the RankChange prefab. onInit fills in the last best score, a
 * localized title sprite and two rank rows, mine and the other player's, then pushes the popup
 * through base.onInit. The rank numbers come from the fixed fields MyCount and TargetCount. The
 * confirm button hides the popup, and onShow and onHide only forward to the base.
 */
using UnityEngine;
using UnityEngine.UI;
using SolteZo;
using Event = SolteZo.CNotifier.Event;

public class CRankChange : CPopupManager.CPopupBase
{
    UIButton Btn_Confirm;
    UILabel Score;
    UISprite Title;

    /// <summary>
    /// Fixed values displayed as my rank and the other player's rank.
    /// </summary>
    int MyCount = 15;
    int TargetCount = 3;

    public class RANKER
    {
        public GameObject root;
        public int rankNum;
    }

    RANKER myRank = new RANKER();
    RANKER otherRank = new RANKER();



    public CRankChange()
        : base("BP2UI/Prefabs/RankChange") { 
    }
	protected override void onInit()
	{
        GameObject newRank = m_goWindow.transform.Find("01").gameObject;

        Score = newRank.transform.Find("Score").gameObject.GetComponent<UILabel>();
        Score.text = BP2NetUser.Instance.lastBestScore.ToString();

        Title = newRank.transform.Find("Title").gameObject.GetComponent<UISprite>();
        Title.spriteName = Localization.Get("txt_title_rankchange_");

        
        GameObject ChangeRank = m_goWindow.transform.Find("02_Up").gameObject;

        myRank.root = ChangeRank.transform.Find("MyRank").gameObject;
        otherRank.root = ChangeRank.transform.Find("OtherRank").gameObject;

        Btn_Confirm = m_goWindow.transform.Find("Btn_Confirm").gameObject.GetComponent<UIButton>();
        Btn_Confirm.onClick.Add(new EventDelegate(this.onClick_Confirm));
        Btn_Confirm.enabled = true;

        // Clears the highlight, nickname and exp on the row before its rank is filled in.
        otherRank.root.transform.Find("BG_on").gameObject.SetActive(false);
        otherRank.root.transform.Find("UserNick").GetComponent<UILabel>().text = string.Empty;
        otherRank.root.transform.Find("UserExp").gameObject.GetComponent<UILabel>().text = string.Empty;

        otherRank.rankNum = TargetCount;
        
        // Ranks above 3 show the number in the Rank label and hide the sprite; ranks 1 to 3 show
        // the sprite named rank_ plus the number and hide the label. With TargetCount 3 this row
        // shows sprite rank_3, and with MyCount 15 my row shows the label 15.
        if (otherRank.rankNum > 3)
        {
            otherRank.root.transform.Find("Rank_Box").Find("Sprite").gameObject.SetActive(false);
            otherRank.root.transform.Find("Rank_Box").Find("Rank").GetComponent<UILabel>().text = otherRank.rankNum.ToString();
        }
        else
        {
            UISprite sprite = otherRank.root.transform.Find("Rank_Box").Find("Sprite").GetComponent<UISprite>();
            sprite.spriteName = "rank_" + otherRank.rankNum.ToString();
            otherRank.root.transform.Find("Rank_Box").Find("Rank").gameObject.SetActive(false);
        }


        myRank.root.transform.Find("BG_on").gameObject.SetActive(false);
        myRank.root.transform.Find("UserNick").GetComponent<UILabel>().text = string.Empty;
        myRank.root.transform.Find("UserExp").gameObject.GetComponent<UILabel>().text = string.Empty;

        myRank.rankNum = MyCount;
        
        if (myRank.rankNum > 3)
        {
            myRank.root.transform.Find("Rank_Box").Find("Sprite").gameObject.SetActive(false);
            myRank.root.transform.Find("Rank_Box").Find("Rank").GetComponent<UILabel>().text = myRank.rankNum.ToString();
        }
        else
        {
            UISprite sprite = myRank.root.transform.Find("Rank_Box").Find("Sprite").GetComponent<UISprite>();
            sprite.spriteName = "rank_" + myRank.rankNum.ToString();
            myRank.root.transform.Find("Rank_Box").Find("Rank").gameObject.SetActive(false);
        }

        // The profile texture is set only when BP2NetUser has one; the implicit UnityEngine.Object
        // check treats null or destroyed as false.
        if (BP2NetUser.Instance.profileImage)
        {
            UITexture texture = myRank.root.transform.Find("User_Frame").Find("Img_User").GetComponent<UITexture>();
            texture.mainTexture = BP2NetUser.Instance.profileImage;
        }

        // backToClose is forced on before base.onInit pushes the popup, so HideTop can close it.
        backToClose = true;
		base.onInit();
	}

    protected override void onShow()
    {
        base.onShow();
    }

    void onClick_Confirm()
    {
        Hide();
    }

    protected override void onHide()
    {
        base.onHide();
    }
}
