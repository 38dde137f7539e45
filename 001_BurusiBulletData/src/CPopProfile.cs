/*
 * Shows another user's profile. onInit looks up the labels, sprites and progress bar in the
 * PopProfile window, hides the character and pet images, and requests that user's data from BP2Net
 * using the stored find type and member number. OnCBUserInfo fills the window from the first
 * userBase entry, resolving character and pet through BP2Net's tables. makeCharSprite and
 * setSpriteBorder then position the character image according to its sprite name.
 */
using UnityEngine;
using SimpleJSON;

using SolteZo;

public class CPopProfile : CPopupManager.CPopupBase
{

    private UISprite    m_imgChar;
    private UISprite    m_imgPet;

    private UISlider    m_Progress;

    private UILabel     m_lblLVChar;
    private UILabel     m_lblLevel;
    private UILabel     m_lblLVPet;
    private UILabel     m_lblNameChar;
    private UILabel     m_lblNickName;
    private UILabel     m_lblPetName;

    private UILabel     m_lblWRBestRound;
    private UILabel     m_lblWRBestScore;
    private UILabel     m_lblWRWeekScore;
    private UILabel     m_lblWRRecordWin;
    private UILabel     m_lblWRRecordLose;
    private UILabel     m_lblSCurRank;

    /// <summary>
    /// The find type and member number given to the constructor are passed unchanged to
    /// getOtherUserData.
    /// </summary>
    int         m_nFindType = 0;
    string      m_MemberNo;
    string      userIndex;

    public CPopProfile(int findType,string memNo) : base()
    {
        CSolteZo.DebugLog("생성자 ======" + memNo);
        m_nFindType = findType;
        m_MemberNo = memNo;
        Init("BP2UI/Prefabs/PopProfile");
    }

    protected override void onInit()
    {
        CSolteZo.DebugLog("onInit() - function call");

        var BtnClose        = m_goWindow.transform.Find("BGPanel/Title/BtnClose");
        BtnClose.GetComponent<UIButton>().AddOnClickOneshot(onClickBtnClose);

        Transform BoxInfo       = m_goWindow.transform.Find("01_Info_Box");
        m_imgChar               = BoxInfo.Find("Char_Img/Image").GetComponent<UISprite>();
        // Both images stay hidden until the callback finds a matching table row, so an unresolved
        // character or pet shows no image.
        m_imgChar.gameObject.SetActive(false);

        m_imgPet                = BoxInfo.Find("Pet_Box/PetImg").GetComponent<UISprite>();
        m_imgPet.gameObject.SetActive(false);

        m_Progress              = BoxInfo.Find("Nick_Box/Progress Bar").GetComponent<UISlider>();

        m_lblLVChar             = BoxInfo.Find("box/Level_Num").GetComponent<UILabel>();
        m_lblLevel              = BoxInfo.Find("Nick_Box/Level").GetComponent<UILabel>();
        m_lblLVPet              = BoxInfo.Find("Pet_Box/Level").GetComponent<UILabel>();
        m_lblNameChar           = BoxInfo.Find("box/CharName").GetComponent<UILabel>();
        m_lblNickName           = BoxInfo.Find("Nick_Box/Nickname").GetComponent<UILabel>();
        m_lblPetName            = BoxInfo.Find("Pet_Box/PetName").GetComponent<UILabel>();

        Transform BoxTable      = m_goWindow.transform.Find("02_RankBox/Table");
        m_lblWRBestRound        = BoxTable.Find("2_BestRound/LblValue").GetComponent<UILabel>();
        m_lblWRBestScore        = BoxTable.Find("3_BestScore/LblValue").GetComponent<UILabel>();
        m_lblWRWeekScore        = BoxTable.Find("4_WeekScore/LblValue").GetComponent<UILabel>();
        m_lblWRRecordWin        = BoxTable.Find("5_VSRecord/LblWin").GetComponent<UILabel>();
        m_lblWRRecordLose       = BoxTable.Find("5_VSRecord/LblLose").GetComponent<UILabel>();

        CSolteZo.DebugLog("m_MemberNo = " + m_MemberNo);
        // The request is sent during initialisation; its result arrives in OnCBUserInfo.
        BP2Net.Instance.getOtherUserData(m_MemberNo, -1, m_nFindType, OnCBUserInfo);

        base.onInit();
    }

    public override void OnUpdate()
    {
    }

    protected override void onShow()
    {
        base.onShow();
    }

    protected override void onHide()
    {
        base.onHide();
    }

    /// <summary>
    /// retCode 1 fills the window, 0 leaves it untouched, and any other value is shown as an alert
    /// by casting it to BP2Net.ERRORCODE. Every value shown is read from node["userBase"][0].
    /// </summary>
    void OnCBUserInfo(int retCode, JSONNode node)
    {
        if (retCode == 1)
        {
            userIndex = (string)node["userBase"][0]["userIdx"];
            int level = node["userBase"][0]["level"].AsInt;
            m_lblLevel.text = level.ToString();

            m_lblNickName.text  = (string)node["userBase"][0]["nickName"];

            JSONNode node_char = null;
            // chSlot indexes the character table; when the lookup yields null, the image stays
            // hidden and the character name and level labels are not touched.
            node_char = BP2Net.Instance.tblCharacter["Characters"][node["userBase"][0]["chSlot"].AsInt];
            if (node_char != null)
            {
                // The sprite name is "L_" plus the character's ename; makeCharSprite chooses its
                // layout by this full name.
                m_imgChar.spriteName = "L_" + (string)node_char["ename"];
                makeCharSprite(m_imgChar);
                m_lblNameChar.text  = BP2Net.Instance.GetLangText(node_char["idxTxtName"].AsInt);
                m_lblLVChar.text    = node["userBase"][0]["chLevel"].AsInt.ToString();
            }

            JSONNode node_pet = BP2Net.Instance.tblPet["Pets"][node["userBase"][0]["petSlot"].AsInt];
            if (node_pet != null)
            {
                m_imgPet.gameObject.SetActive(true);
                // Pet sprites use the "S_" prefix instead of "L_".
                m_imgPet.spriteName = "S_" + (string)node_pet["ename"];

                m_lblPetName.text   = BP2Net.Instance.GetLangText(node_pet["idxTxtName"].AsInt);
                m_lblLVPet.text     = node["userBase"][0]["petLevel"].AsInt.ToString();
            }

            float dExp = node["userBase"][0]["exp"].AsFloat;
            // The level table is read at row level - 1, so a level 1 user reads row 0.
            float dMaxExp = (float)BP2Net.Instance.baseData["static_tbl_level"][level - 1]["nextScore"].AsUInt32;

            // A zero nextScore would make the division give infinity or NaN, so the bar is set
            // empty instead. Example: exp 150 with nextScore 600 gives 0.25.
            if(dMaxExp == 0f)
            {
                m_Progress.value = 0;
            }
            else
            {
                m_Progress.value = dExp / dMaxExp;
            }

            CSolteZo.DebugLog("m_Progress.value : " + m_Progress.value + " exp : " + dExp + " nextlevelexp : " + dMaxExp);

            m_Progress.ForceUpdate();

            // Halves singleMaxRound and rounds up: 7 gives 3 + 1 = 4, and 6 gives 3 + 0 = 3.
            int round = node["userBase"][0]["singleMaxRound"].AsInt / 2 + (node["userBase"][0]["singleMaxRound"].AsInt%2) ;
            m_lblWRBestRound.text = string.Format(Localization.Get("IN_LBL_ROUND"), round);
            m_lblWRBestScore.text = string.Format(Localization.Get("IN_LBL_SCORE"), node["userBase"][0]["bestScore"].AsInt);
            m_lblWRWeekScore.text = string.Format(Localization.Get("IN_LBL_SCORE"), node["userBase"][0]["currentBestScore"].AsInt);
            m_lblWRRecordWin.text = string.Format(Localization.Get("IN_LBL_WIN"),  node["userBase"][0]["win"].AsInt);
            m_lblWRRecordLose.text = string.Format(Localization.Get("IN_LBL_LOSE"), node["userBase"][0]["lose"].AsInt);
        }
        else if (retCode != 0)
        {
            CPopupManager.Instance.ShowAlert((BP2Net.ERRORCODE)retCode);
        }
    }

    /// <summary>
    /// Makes the sprite visible and, for the listed sprite names, applies a per-sprite position and
    /// border. Any other name is only made visible and keeps its current size, position and scale.
    /// </summary>
    void makeCharSprite(UISprite target)
    {
        target.gameObject.SetActive(true);
        switch (target.spriteName)
        {
            case "L_RECO":        
                setSpriteBorder(target, new Vector3(-15, -29, 0), new Vector4(0, 100, 0, 31)); 
                break;
            case "L_RECO BLACK":  
                setSpriteBorder(target, new Vector3(-51, -24, 0), new Vector4(0, 93, 0, 37));  
                break;
            case "L_RECO GOLD":   
                setSpriteBorder(target, new Vector3(-68, -29, 0), new Vector4(19, 101, 0, 29));
                break;
            case "L_PALM":        
                setSpriteBorder(target, new Vector3(-90, -36, 0), new Vector4(0, 110, 0, 20)); 
                break;
            case "L_PALM BLACK":  
                setSpriteBorder(target, new Vector3(-107, -22, 0), new Vector4(0, 93, 0, 37)); 
                break;
            case "L_PALM GOLD":   
                setSpriteBorder(target, new Vector3(-103, -22, 0), new Vector4(60, 92, 0, 38));
                break;
            case "L_MIKI":        
                setSpriteBorder(target, new Vector3(-125, -29, 0), new Vector4(0, 101, 0, 29));
                break;
            case "L_YURI":        
                setSpriteBorder(target, new Vector3(-90, -30, 0), new Vector4(0, 102, 0, 28));
                break;
            case "L_YURI BLACK":  
            // Both variants share one layout.
            case "L_YURI GOLD" :  
                setSpriteBorder(target, new Vector3(-125, -55, 0), new Vector4(0, 135, 0, 0)); 
                break;
            case "L_MAI":         
                setSpriteBorder(target, new Vector3(-87, -30, 0), new Vector4(0, 102, 0, 28)); 
                break;
            case "L_KYOU":        
                setSpriteBorder(target, new Vector3(-103, -38, 0), new Vector4(0, 114, 0, 16));
                break;
        }
    }

    /// <summary>
    /// MakePixelPerfect runs first, setting the native size before the position, the 0.8 scale and
    /// the border are applied.
    /// </summary>
    void setSpriteBorder(UISprite target, Vector3 position, Vector4 border)
    {
        target.MakePixelPerfect();
        target.transform.localPosition = position;
        target.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        target.border = border;
    }
}
