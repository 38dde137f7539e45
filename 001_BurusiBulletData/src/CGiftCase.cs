/*
 * Lists mail rewards and credits a claimed one. The constructor keeps the network singleton's
 * jArrayMail array. Each onShow parses that array into MailData entries and builds one grid row
 * per mail. A row's receive button sends a request with its mail number. ReceiveMailComplete,
 * given that number, removes the entry, rebuilds the rows, applies the reward to the user data or
 * the main menu by type, and saves.
 */
using UnityEngine;
using System.Collections.Generic;

using SolteZo;

using SimpleJSON;

/// <summary>
/// Gift inbox. It lists mail from BP2NetTelvirix.jArrayMail and, when a claim completes, credits the
/// reward locally and saves.
/// </summary>
public class CGiftCase : CPopupManager.CPopupBase
{
    public GameObject Num_Gift;

    private CMainMenu csMainMenu;

    public UIGrid m_Grid;
    public UIScrollView m_Scroll;
    public GameObject Empty;
    public GameObject _Slider;
    private int m_nReceiveType = 0;
    private bool m_bAllReceive = false;

    /// <summary>
    /// Holds the same array object as BP2NetTelvirix.Instance.jArrayMail had at construction.
    /// Changes made to that array in place are seen on the next show, but an array that replaces it
    /// is not.
    /// </summary>
    JSONArray jArrayMail;

    /// <summary>
    /// Parsed copy of the mail. It is rebuilt from jArrayMail on each show, shrunk by
    /// ReceiveMailComplete, and drives both the rows and the gift count label.
    /// </summary>
    private List<MailData> mailList = new List<MailData>();

	int idxGiftPet = int.MaxValue;

    public CGiftCase()
    {
        jArrayMail = BP2NetTelvirix.Instance.jArrayMail;

        Init("BP2UI/Prefabs/Gift_Case");
    }

    protected override void onInit()
    {
        m_goWindow.transform.Find("BGPanel/Title/BtnClose").GetComponent<UIButton>().AddOnClickOneshot(onClickBtnClose);

        backToClose = true;

        Num_Gift = m_goWindow.transform.Find("1_TopLayer/Num_Gift").gameObject;

        GameObject sl = m_goWindow.transform.Find("2_ScrollLayout").gameObject;

        m_Scroll = sl.transform.Find("Scroll").GetComponent<UIScrollView>();
        m_Grid = m_Scroll.gameObject.transform.Find("Grid").GetComponent<UIGrid>();

        Empty = sl.transform.Find("Empty").gameObject;
        Empty.SetActive(false);

        _Slider = sl.transform.Find("Slider").gameObject;

        m_goWindow.transform.Find("Btn_All").GetComponent<UIButton>().AddOnClick(OnClickBtnReceiveAll);

        BP2NetTelvirix.Instance.csMail = this;

        // The main menu clone must exist under UI Root when this popup initializes. If it is
        // absent, Find returns null and the GetComponent call throws. Its CMainMenu receives
        // character and pet rewards.
        GameObject objMainMenu = GameObject.Find("UI Root/MainMenu(Clone)");
        csMainMenu = objMainMenu.GetComponent<CMainMenu>();
        base.onInit();
    }

    protected override void onShow()
    {
        // Rebuilt from jArrayMail each time the popup opens.
        InitMailList();

        base.onShow();
    }

    protected override void onHide()
    {
        // Refreshes the main menu image when the popup closes; this is skipped if no main menu is
        // current.
        if (CMainMenu.current != null)
        {
            CMainMenu.current.UpdateMainImage();
        }
        base.onHide();
    }
    private void InitMailList()
    {
        mailList.Clear();

        for (int i = 0; i < jArrayMail.Count; i++)
		{
            MailData md = new MailData();
            md.idxMail = jArrayMail[i]["mailno"].AsUInt64;
            md.typeMail = jArrayMail[i]["type"].AsInt;
            md.typeReward = jArrayMail[i]["rewardtype"].AsInt;
            md.countReward = jArrayMail[i]["rewardcnt"].AsInt;
            // DateTime.Parse uses the current culture and throws if the time string does not
            // parse.
            md.timeExpire = System.DateTime.Parse(jArrayMail[i]["time"]);
            md.message = jArrayMail[i]["msg"];

            mailList.Add(md);
        }

        MakeUIMailList();
    }

    private void MakeUIMailList()
    {
        for (int i = 0; i < mailList.Count; i++)
        {
            // Each row is a fresh prefab instance. The parsed data is copied onto the row's own
            // MailData component so the receive handler can read the mail number back from the
            // row.
            GameObject mail = (GameObject)GameObject.Instantiate(Resources.Load("BP2UI/Prefabs/Mail"));
            MailData md = mail.GetComponent<MailData>();
            md.idxMail = mailList[i].idxMail;
            md.typeMail = mailList[i].typeMail;
            md.typeReward = mailList[i].typeReward;
            md.countReward = mailList[i].countReward;
            md.timeExpire = mailList[i].timeExpire;
            md.message = mailList[i].message;

            // Rows are named by list index, e.g. 0, 1, 2.
            mail.name = i.ToString();
            mail.SetActive(true);
            mail.transform.localPosition = Vector3.zero;
            m_Grid.gameObject.SetActive(true);
            m_Grid.AddChild(mail.transform);
            mail.transform.localScale = Vector3.one;

            Transform mailtransfrom = mail.transform;
            mailtransfrom.Find("BG").Find("LblMent").GetComponent<UILabel>().text = md.message;
            mailtransfrom.Find("BG").Find("Time").GetComponent<UILabel>().text = md.timeExpire.ToString();
            mailtransfrom.Find("BG").Find("BtnReceive").GetComponent<UIButton>().AddOnClick(OnClickBtnReceive);
            UISprite sprite = mailtransfrom.Find("Slot").Find("IconReward").GetComponent<UISprite>();
            // The reward type's band picks the atlas, and the last two digits minus one index the
            // sprite name table. For example, 2 gives item_Gold01 in the UI atlas and 203 gives
            // S_HIROW in the pet atlas.
            if (md.typeReward < 100)
            {
                string[] spriteName = new string[] { "item_Larva01", "item_Gold01", "item_Jewelry01", "cash", "Boost_2", "Boost_4", "Boost_1", "Boost_8" };
                sprite.atlas = CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_UI_1");
                sprite.spriteName = spriteName[(md.typeReward % 100) - 1];//100의 자리 버림
            }
            else if (md.typeReward < 200)
            {
                string[] spriteName = new string[] { "S_YURI", "S_MIKI", "S_RECO", "S_PALM", "S_RECO BLACK", "S_PALM BLACK", "S_RECO GOLD", "S_PALM GOLD", "S_YURI BLACK", "S_YURI GOLD"};
                sprite.atlas = CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_Char_1");
                sprite.spriteName = spriteName[(md.typeReward % 100) - 1];//100의 자리 버림
            }
            else if (md.typeReward < 300)
            {
                string[] spriteName = new string[] { "S_ROKI", "S_BURUSI", "S_HIROW", "S_KINIRO", "S_HIROW RED", "S_KINIRO GREEN", "S_HIROW GOLD", "S_KINIRO BLUE"};
                sprite.atlas = CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_PET_1");
                sprite.spriteName = spriteName[(md.typeReward % 100) - 1];//100의 자리 버림
            }
            else
            {
                string[] spriteName = new string[] { "H_ROBIN", "H_BURI", "H_HICON", "H_KIO", "H_HICON RED", "H_KIO GREEN", "H_HICON GOLD", "S_KIO BLUE"};
                sprite.atlas = CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_PET_1");
                sprite.spriteName = spriteName[(md.typeReward % 100) - 1];//100의 자리 버림
            }

        }
        // The label shows the number of mails left after each rebuild.
        Num_Gift.GetComponent<UILabel>().text = mailList.Count.ToString();
        m_Grid.Reposition();
        m_Scroll.ResetPosition();
    }

    public void OnClickBtnReceive()
    {
        // UIButton.current is the button being pressed during the click callback. BtnReceive sits
        // under BG, which sits under the row root, so two parents up is the row that carries
        // MailData.
        UIButton btnReceive = UIButton.current;
        MailData md = btnReceive.transform.parent.parent.GetComponent<MailData>();
        // The reward is not applied here; ReceiveMailComplete applies it once it is called with
        // this mail number.
        BP2NetTelvirix.Instance.SendRequestMailReceive(md.idxMail);
    }

    public void OnClickBtnReceiveAll()
    {
    }

    /// <summary>
    /// Only the first entry with a matching number is removed. If none matches, typeReward stays 0,
    /// the list is unchanged and the undefined-reward branch logs. The rows are rebuilt and the
    /// data saved either way.
    /// </summary>
    public void ReceiveMailComplete(ulong _idxMail)
    {
        int typeReward = 0;
        int countReward = 0;
        for(int i=0; i< mailList.Count; i++)
        {
            if (mailList[i].idxMail == _idxMail)
            {
                typeReward = mailList[i].typeReward;
                countReward = mailList[i].countReward;
                mailList.RemoveAt(i);
                break;
            }
        }

        Transform tr = m_Grid.transform;
        int cnt = tr.childCount;

        for (int i = 0; i < cnt; i++)
        {
            // Destroy takes effect at the end of the frame, so the old rows still count as
            // children until then.
            GameObject.Destroy(tr.GetChild(i).gameObject);
        }

        // Hidden so the old rows are not seen. MakeUIMailList reactivates the grid only when at
        // least one mail is left, so an empty list leaves the grid hidden.
        m_Grid.gameObject.SetActive(false);

        MakeUIMailList();

        // Asks the grid to lay out again on its next update, after the destroyed rows are gone.
        m_Grid.repositionNow = true;

        // These type bands match the icon bands in MakeUIMailList. Types 1 to 3 are currencies, 5
        // to 8 map to item slots 0 to 3, and 101+, 201+ and 301+ subtract their band base. For
        // example, 205 sets typeNewPet to 4.
        if (typeReward == 1)//라바
        {
            BP2NetUser.Instance.larva += countReward;
        }
        else if (typeReward == 2)//골드
        {
            BP2NetUser.Instance.gold += countReward;
        }
        else if (typeReward == 3)//보석
        {
            BP2NetUser.Instance.jewel += countReward;
        }
        else if (typeReward >= 5 && typeReward <= 8)// 아이템
        {
            // For example, type 7 adds to itemInventory slot 2.
            BP2NetUser.Instance.itemInventory[(typeReward - 5)].amount += countReward;
        }
        else if (typeReward >= 101 && typeReward <= 110) // 캐릭터
        {
            int idxNewChar = typeReward - 101;
            csMainMenu.typeNewChar = typeReward - 101;
            csMainMenu.bFlagIsReward = false;
            csMainMenu.GetNewChar();
        }
        else if (typeReward >= 201 && typeReward <= 208) // 펫
        {

            csMainMenu.typeNewPet = typeReward - 201;
            csMainMenu.bFlagIsReward = false;
            csMainMenu.GetNewPet();
        }
        else if (typeReward >= 301 && typeReward <= 308) // 팻
        {
            // Types 301 to 308 go straight to the user's mini-pet list as indices 0 to 7, without
            // going through the main menu.
            int typePet = typeReward - 301;
            BP2NetUser.Instance.AddNewMiniPet(typePet);
        }
        else
        {
            Debug.Log("정의 되지 않은 보상이다.");
        }

        // Saved after every completion, including one whose reward type is not handled.
        BP2NetUser.Instance.SaveGameData();
    }

}
