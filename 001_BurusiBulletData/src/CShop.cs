/*
 * Runs the gacha popup that sells one random character or pet for jewels. onInit reads weight
 * lists and prices from the JSon/Gacha config and caches whichever of the main menu or management
 * screen is open. Each buy button checks funds, draws a type by cumulative weight, deducts and
 * saves jewels locally, and hands the type to that screen's GetNewChar or GetNewPet. The box
 * animation methods store a result that later stops onHide from refreshing the parent screen. The
 * static current points at the shop from construction until it hides.
 */
using System;
using UnityEngine;
using HighStreetProject;

public class CShop : CPopupManager.CPopupBase {

    /// <summary>
    /// Set in the constructor and cleared in onHide.
    /// </summary>
    public static CShop current = null;

    public GameObject m_Parent;


    public UIButton Btn_GachaChar;
    public UIButton Btn_GachaPet;
    public UILabel lbPriceChar;
    public UILabel lbPricePet;

    public GameObject Normal_Lucky_effect;
    public GameObject Premium_Lucky_effect;

    Transform BoxPos;

    int Index;
    string Lottery_type;
    SimpleJSON.JSONNode Lottery_Config;
    
    public SimpleJSON.JSONNode LotteryConfig()
    {
        return Lottery_Config;
    }

    public GameObject Box;
    bool isOpen; // 오픈효과체크용입니다.
    /// <summary>
    /// A non-null value means a box animation was started; onHide then returns early and skips
    /// refreshing the parent screen.
    /// </summary>
    public SimpleJSON.JSONNode result;

    /// <summary>
    /// Weights indexed by character or pet type, read from comma-separated config values. A draw is
    /// a roll from 0 to 99 compared against their running total, so a roll at or above the sum of
    /// all weights selects nothing.
    /// </summary>
    int[] arrRatioChar;
    int[] arrRatioPet;
    int typeBuyChar;
    int priceChar;
    int typeBuyPet;
    int pricePet;
    int m_nTypePet;
    CMainMenu m_CMainMenu;
    CManagement m_CManagement;

    public CShop( GameObject parent )
    {
        m_Parent = parent;
        Init( "BP2UI/Prefabs/Shop" );
        current = this;
        result = null;
    }


    protected override void onInit()
    {
        BoxPos = GameObject.Find("BoxPos").transform;
        Transform tf = m_goWindow.transform;
    
        Normal_Lucky_effect = tf.Find("Normal_Lucky_effect").gameObject;
        Premium_Lucky_effect = tf.Find("Premium_Lucky_effect").gameObject;

        Normal_Lucky_effect.SetActive(false);
        Premium_Lucky_effect.SetActive(false);

        Btn_GachaChar = tf.Find("Gacha_Character").gameObject.GetComponent<UIButton>();
        Btn_GachaChar.onClick.Add( new EventDelegate(OnClick_GachaChar));
        Btn_GachaPet = tf.Find("Gacha_Pet").gameObject.GetComponent<UIButton>();
        Btn_GachaPet.onClick.Add( new EventDelegate(OnClick_GachaPet));



        lbPriceChar = Btn_GachaChar.transform.Find("PriceBox").Find("BG_Box").Find("LB_Price").gameObject.GetComponent<UILabel>();
        lbPricePet = Btn_GachaPet.transform.Find("PriceBox").Find("BG_Box").Find("LB_Price").gameObject.GetComponent<UILabel>();

        backToClose = true;

        // 뽑기확률

        SimpleJSON.JSONNode lCfg = null;
        BP2Net.Instance.LoadJsonDataFromFile( ref lCfg, "JSon/Gacha");

        string szRatio = lCfg["rChar"];
        // rChar is a comma list such as "50,30,20", which becomes {50,30,20}; int.Parse throws on
        // any entry that is not an integer.
        string[] arrRatio = szRatio.Split(',');
        arrRatioChar = new int[arrRatio.Length];
        for (int i = 0; i < arrRatioChar.Length; i++)
        {
            arrRatioChar[i] = int.Parse(arrRatio[i]);
        }



        szRatio = lCfg["rPet"];
        arrRatio = szRatio.Split(',');
        arrRatioPet = new int[arrRatio.Length];
        for (int i = 0; i < arrRatioPet.Length; i++)
        {
            arrRatioPet[i] = int.Parse(arrRatio[i]);
        }

        typeBuyChar = lCfg["typeBuyChar"].AsInt;
        priceChar = lCfg["priceBuyChar"].AsInt;

        typeBuyPet = lCfg["typeBuyPet"].AsInt;
        pricePet = lCfg["priceBuyPet"].AsInt;


        UpdateTicketCount();

        // The screens are found by their clone paths under UI Root. The buy handlers use the main
        // menu when it was found, and otherwise the management screen.
        if (GameObject.Find("UI Root/MainMenu(Clone)"))
        {
            m_CMainMenu = GameObject.Find("UI Root/MainMenu(Clone)").GetComponent<CMainMenu>();
        }

        if (GameObject.Find("UI Root/Management(Clone)"))
        {
            m_CManagement = GameObject.Find("UI Root/Management(Clone)").GetComponent<CManagement>();
        }

        base.onInit();
    }

    void OnLotteryConfigComplete(int retCode, SimpleJSON.JSONNode node)
    {
        Debug.Log("아아아아아아아아아 지웠는데 콜된다. 젠장맞을~~~!");
    }

    public void UpdateTicketCount()
    {
        // The "#,###0" format adds thousands separators and keeps at least one digit: 1500 shows
        // as "1,500" and 0 as "0".
        lbPriceChar.text = string.Format("{0:#,###0}", priceChar);
        lbPricePet.text = string.Format("{0:#,###0}", pricePet);
    }

    void OnClick_GachaPet()
    {

        bool bFlag = false;

        int iToget = 0;
        m_nTypePet = 0;

        BP2NetUser.Pet findPet = null;

        // Insufficient jewels end the click before any roll or inventory change.
        if (! CBuyManager.Instance.checkEnoughAsset(CBuyManager.BUYTYPE.JEWEL, pricePet) ) { return; }

        while (!bFlag)
        {
            // 0 ~ 99
            int ratioPet = UnityEngine.Random.Range(0, 100);

            int curRatioPet = 0;
            iToget = 0;
            // Walks the weights as a running sum until the roll falls below it. With weights
            // 50,30,20, a roll of 65 passes type 0 (65 < 50 is false) and stops at type 1 (65 <
            // 80).
            for (; iToget < arrRatioPet.Length; iToget++)
            {
                curRatioPet += arrRatioPet[iToget];
                if (ratioPet < curRatioPet)
                {
                    findPet = BP2NetUser.Instance.FindPetInInventory( iToget );
                    if (findPet == null)
                    {
                        // An unowned pet is added to petInventory right away with both levels at 0
                        // and inventoryIdx equal to its type, before any jewels are deducted.
                        BP2NetUser.Pet newPet = new BP2NetUser.Pet();
                        newPet.type = iToget;
                        newPet.shotLevel = 0;    // 신규 유저정보 샷레벨 0
                        newPet.laserLevel = 0;  //신규 유저정보 레이져 0
                        newPet.inventoryIdx = iToget;
                        BP2NetUser.Instance.petInventory.Add(newPet);

                        bFlag = true;
                        m_nTypePet = iToget;
                        break;
                    }
                    else
                    {
                        // 10 레벨 다 되어 있으면 다음걸로..
                        if (findPet.shotLevel < 10 || findPet.laserLevel < 10)
                        {
                            bFlag = true;
                            m_nTypePet = iToget;
                            break;
                        }
                        else
                        {
                            // Because the running sum only grows, every later type also passes the
                            // roll test. A maxed pet therefore hands the draw to the next type in
                            // table order; with the weights above, a maxed type 1 moves the draw
                            // on to type 2.
                            findPet = null;
                        }
                    }
                }
            }
            // The trailing break ends the while after one pass, so each click makes a single roll.
            break;
        }

        // After the loop, iToget is either the chosen type or arrRatioPet.Length when no type
        // qualified. A null lookup here stops the purchase with an alert before any jewels are
        // spent.
        findPet = BP2NetUser.Instance.FindPetInInventory(iToget);
        if (findPet == null)
        {
            CAlert alert = new CAlert();
            alert.Show("뽑기 불가", "모든 펫이 최고 레벨입니다.");
            return;
        }
        // Jewels are deducted and saved locally before the reward screen is shown.
        BP2NetUser.Instance.jewel -= pricePet;
        BP2NetUser.Instance.SaveGameData();
        // Unity's object test; when the main menu was not found, m_CManagement is used.
        if (m_CMainMenu)
        {
            m_CMainMenu.bFlagIsReward = false;
            m_CMainMenu.typeNewPet = m_nTypePet;
            m_CMainMenu.GetNewPet();
        }
        else
        {
            m_CManagement.bFlagIsReward = false;
            m_CManagement.typeNewPet = m_nTypePet;
            m_CManagement.GetNewPet();
        }
    }
    void OnClick_GachaChar()
    {
        bool bFlag = false;
        int iToget = 0;
        bool bFlagAllMaxed = false;

        if (!CBuyManager.Instance.checkEnoughAsset(CBuyManager.BUYTYPE.JEWEL, priceChar)) { return; }

        // bFlagAllMaxed becomes true when any table index has no inventory entry at that position
        // or one below level 10. It stays false only when every position holds level 10 or more.
        // It checks inventory by position i, while the draw below looks characters up by type.
        for (int i = 0; i < BP2Net.Instance.tblCharacter["Characters"].Count; i++)
        {
            if (i >= BP2NetUser.Instance.characterInventory.Count ||
                BP2NetUser.Instance.characterInventory[i].level < 10)
            {
                bFlagAllMaxed = true;
                break;
            }
        }
        if (!bFlagAllMaxed)
        {
            CAlert alert = new CAlert();
            alert.Show("뽑기 불가", "모든 캐릭터가 최고 레벨입니다.");
            return;
        }

        // Unlike the pet draw, this loop rolls again until a roll lands on a type that is unowned
        // or below level 10.
        while (!bFlag)
        {
            int ratioChar = UnityEngine.Random.Range(0, 100);

            int curRatioChar = 0;
            iToget = 0;
            for (; iToget < arrRatioChar.Length; iToget++)
            {
                curRatioChar += arrRatioChar[iToget];
                if (ratioChar < curRatioChar)
                {

                    BP2NetUser.Character findChar = BP2NetUser.Instance.FindCharacterInInventory(iToget);
                    if (findChar == null ||
                        findChar.level < 10)
                    {
                        bFlag = true;
                        break;
                    }
                }
            }
        }

        BP2NetUser.Instance.jewel -= priceChar;
        BP2NetUser.Instance.SaveGameData();
        if (m_CMainMenu)
        {
            // After the break, iToget is the drawn character type.
            m_CMainMenu.typeNewChar = iToget;
            m_CMainMenu.bFlagIsReward = false;
            m_CMainMenu.GetNewChar();
        }
        else
        {
            m_CManagement.typeNewChar = iToget;
            m_CManagement.bFlagIsReward = false;
            m_CManagement.GetNewChar();
        }
    }

    void OnClick_Event()
    {
        Debug.Log("아아아아아아아아아 지웠는데 콜된다. 젠장맞을~~~!");
    }

    void OnLotteryConfigCompleteOnClick(int retCode, SimpleJSON.JSONNode node)
    {
        Debug.Log("아아아아아아아아아 지웠는데 콜된다. 젠장맞을~~~!");
    }

    /// <summary>
    /// The activeSelf guard ignores repeat calls while the effect is showing. Storing result here
    /// makes onHide skip the parent refresh.
    /// </summary>
    public void Normal_Animation( SimpleJSON.JSONNode result)
    {
        if (!Normal_Lucky_effect.activeSelf)
        {
            this.result = result;
            // The box is looked up under BoxPos on every call, re-parented there at the local
            // origin, and then its clip is played.
            Box = GameObject.Find("BoxPos").transform.Find("gold_box").gameObject;
            Box.SetActive(true);
            Box.transform.parent = BoxPos;
            Box.transform.localPosition = Vector3.zero;
            Box.GetComponent<Animation>().Play("normal_Box_All");
            Normal_Lucky_effect.SetActive(true);
        }
    }
    public void Premium_Animation( SimpleJSON.JSONNode result)
    {
        if (!Premium_Lucky_effect.activeSelf)
        {
            this.result = result;
            Box = GameObject.Find("BoxPos").transform.Find("nomal_box").gameObject;
            Box.SetActive(true);
            Box.transform.parent = BoxPos;
            Box.transform.localPosition = Vector3.zero;
            Box.GetComponent<Animation>().Play("gold_Box_All");
            Premium_Lucky_effect.SetActive(true);
        }
    }

    /// <summary>
    /// Box is assigned only by Normal_Animation and Premium_Animation, so one of them has to run
    /// before this.
    /// </summary>
    public void ExitAni()
    {
        UpdateTicketCount();
        // Asks for a user data refresh with no callback.
        BP2Net.Instance.RefreshUserData(-1, null);
        Box.SetActive(false);
        Hide();
    }

    public void Show()
    {
        base.Show();
    }

    public void Show(bool open)
    {
        base.Show();
    }

    
    public void onClickBtnCancel()
    {
        Hide();
    }

    /// <summary>
    /// Clears current first. When no animation result is stored, it refreshes only the Management
    /// tab whose toggle is on, or else the main menu image.
    /// </summary>
    protected override void onHide()
    {
        current = null;
        base.onHide();

        if (result != null)
        {
            return;
        }

        // 부모를 새로고침..
        if (CManagement.current != null)
        {
            if (CManagement.current.CharTab.GetComponent<UIToggle>().value == true)
            {
                CManagement.current.Clear_CharList();
                CManagement.current.InitChar();
            }
            else if (CManagement.current.PetTab.GetComponent<UIToggle>().value == true)
            {
                CManagement.current.Clear_PetList();
                CManagement.current.InitPet();
                CManagement.current.ShowFighter();
            }
            else if (CManagement.current.mPetTab.GetComponent<UIToggle>().value == true)
            {
                CManagement.current.RefreshScroll_mPet();
            }
        }
        else if (CMainMenu.current != null)
        {
            CMainMenu.current.UpdateMainImage();
        }
        else
        {
            SolteZo.CSolteZo.DebugLog("management is null ...");
        }

    }
}
