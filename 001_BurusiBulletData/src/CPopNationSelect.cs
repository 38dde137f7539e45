/*
 * Builds a scrollable, centering list of nations and hands on the one that is centered when OK is
 * pressed. onInit finds the loading indicator, panel, close and OK buttons, scroll view and grid
 * in the prefab window. onShow starts showNationList, which waits for appendNationList to fill the
 * grid, then swaps the loading indicator for the panel and calls moveScrollView to center the item
 * whose code equals m_strCode. OnClickBtnOK reads the centered item's code and factor and passes
 * them to the CGameSetting on m_goGameSetting. It then destroys every grid item and hides the
 * popup, so each showing rebuilds the list from an empty grid.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using SolteZo;

public class CPopNationSelect : CPopupManager.CPopupBase
{
    /// <summary>
    /// OK button object; onInit wires its click to OnClickBtnOK.
    /// </summary>
    private      GameObject     m_btnOK;
    /// <summary>
    /// Scroll view and grid holding one NationItem per nation; the grid also carries the
    /// UICenterOnChild that decides which item counts as selected.
    /// </summary>
    private      UIScrollView   m_ScrollView;
    private      UIGrid         m_Grid;
    /// <summary>
    /// Object carrying the CGameSetting that receives the chosen code and factor; it is public and
    /// not set in this class, so it must be assigned before OK is pressed.
    /// </summary>
    public       GameObject     m_goGameSetting;
    public       string         m_strCode;  //현재 국가 코드

    /// <summary>
    /// Loading indicator shown while the list is built; m_Panel is the list panel, kept hidden
    /// until the grid is filled.
    /// </summary>
    private      GameObject     m_Loading;
    private      GameObject     m_Panel;

    /// <summary>
    /// Loads the popup prefab and starts with "KR" as the code to center on; because m_strCode is
    /// public, a caller can overwrite it before the popup is shown to center a different item.
    /// </summary>
    public CPopNationSelect() : base()
    {
        CSolteZo.DebugLog("생성자 ======");
        Init("BP2UI/Prefabs/PopNationSelect");

        m_strCode = "KR";
    }

    protected override void onInit()
    {
        CSolteZo.DebugLog("onInit() - function call");

        m_Loading = CSolteZo.FindObject("Loading", m_goWindow);
        // Loading starts visible and the panel hidden; showNationList reverses both once every
        // item exists.
        m_Loading.SetActive(true);
        m_Panel = CSolteZo.FindObject("Panel", m_goWindow);
        m_Panel.SetActive(false);

        CSolteZo.FindObject("BGPanel:Title:BtnClose", m_goWindow).GetComponent<UIButton>().AddOnClickOneshot(onClickBtnClose);

        m_btnOK = CSolteZo.FindObject("BtnOK", m_goWindow);
        m_btnOK.GetComponent<UIButton>().AddOnClick(OnClickBtnOK);
        m_ScrollView = CSolteZo.FindObject("ScrollView", m_goWindow).GetComponent<UIScrollView>();
        m_Grid = CSolteZo.FindObject("ScrollView:Grid", m_goWindow).GetComponent<UIGrid>();

        base.onInit();
    }

    protected override void onShow()
    {
        CSolteZo.DebugLog("====OnShow()");

        // The coroutine runs on CPopupManager.Instance, so onShow returns at once and base.onShow
        // runs while the list is still being built behind the loading indicator.
        CPopupManager.Instance.StartCoroutine(showNationList());

        base.onShow();
    }

    /// <summary>
    /// Walks the grid children in order and calls UICenterOnClick.Click on the first whose
    /// NationData code equals m_strCode, which centers that item and makes it the object
    /// OnClickBtnOK reads. With the default "KR", that is the item created with factor 410. If no
    /// child matches, nothing is clicked and the grid stays where Recenter left it.
    /// </summary>
    public void moveScrollView()
    {
        int index = 0;

        foreach (Transform chiletem in m_Grid.GetChildList())
        {
            if (chiletem.gameObject.GetComponent<NationData>().m_strCode == m_strCode)
            {
                chiletem.gameObject.GetComponent<UICenterOnClick>().Click();
                break;
            }

            index++;
        }
    }

    public void OnClickBtnOK()
    {
        // The selection is whichever item UICenterOnChild currently has centered, not necessarily
        // the last item tapped.
        GameObject obj = m_Grid.GetComponent<UICenterOnChild>().centeredObject;

        // With nothing centered, the popup stays open and nothing is passed on.
        if (obj == null)
        {
            CSolteZo.DebugLog("=== 가운데 아이템이 널임!!");
            return;
        }

        string strcode = obj.GetComponent<NationData>().m_strCode;
        int nFactor = obj.GetComponent<NationData>().m_nFactor;

        // Example: with the "KR" item centered, OnChangedNation receives "KR" and 410.
        m_goGameSetting.GetComponent<CGameSetting>().OnChangedNation(strcode, nFactor);

        // Items are destroyed and then detached: Destroy only takes effect at the end of the
        // frame, so DetachChildren empties the grid at once and the next build starts from no
        // children.
        foreach (Transform child in m_Grid.GetChildList())
        {
            GameObject.Destroy(child.gameObject);
        }
        m_Grid.transform.DetachChildren();

        Hide();
    }

    IEnumerator showNationList()
    {
        // Waits for the whole grid to be built before revealing the panel.
        yield return CPopupManager.Instance.StartCoroutine(appendNationList());

        m_Loading.SetActive(false);
        m_Panel.SetActive(true);

        // Must come after appendNationList, because it searches the grid's children for the
        // matching code.
        moveScrollView();
    }

    IEnumerator appendNationList()
    {
        // Waits one fixed-update step before building, leaving the loading indicator on screen in
        // the meantime.
        yield return new WaitForFixedUpdate();

        // Removes any children already under the grid before new items are added.
        m_Grid.transform.DetachChildren();
        // Each entry pairs a two-letter code with a localized display name and an integer factor.
        // The code serves both as the NationData code and as the flag sprite name; the factor is
        // passed unchanged to OnChangedNation.
        List<Nations> items = new List<Nations>();

        items.Add(new Nations("AL", Localization.Get("NATION_AL"), 8));
        items.Add(new Nations("DZ", Localization.Get("NATION_DZ"), 12));
        items.Add(new Nations("AO", Localization.Get("NATION_AO"), 24));
        items.Add(new Nations("AG", Localization.Get("NATION_AG"), 28));
        items.Add(new Nations("AZ", Localization.Get("NATION_AZ"), 31));
        items.Add(new Nations("AR", Localization.Get("NATION_AR"), 32));
        items.Add(new Nations("AU", Localization.Get("NATION_AU"), 36));
        items.Add(new Nations("AT", Localization.Get("NATION_AT"), 40));
        items.Add(new Nations("BS", Localization.Get("NATION_BS"), 44));
        items.Add(new Nations("BH", Localization.Get("NATION_BH"), 48));
        items.Add(new Nations("AM", Localization.Get("NATION_AM"), 51));
        items.Add(new Nations("BB", Localization.Get("NATION_BB"), 52));
        items.Add(new Nations("BE", Localization.Get("NATION_BE"), 56));
        items.Add(new Nations("BM", Localization.Get("NATION_BM"), 60));
        items.Add(new Nations("BT", Localization.Get("NATION_BT"), 64));
        items.Add(new Nations("BO", Localization.Get("NATION_BO"), 68));
        items.Add(new Nations("BW", Localization.Get("NATION_BW"), 72));
        items.Add(new Nations("BR", Localization.Get("NATION_BR"), 76));
        items.Add(new Nations("BZ", Localization.Get("NATION_BZ"), 84));
        items.Add(new Nations("SB", Localization.Get("NATION_SB"), 90));
        items.Add(new Nations("VG", Localization.Get("NATION_VG"), 92));
        items.Add(new Nations("BN", Localization.Get("NATION_BN"), 96));
        items.Add(new Nations("BG", Localization.Get("NATION_BG"), 100));
        items.Add(new Nations("BY", Localization.Get("NATION_BY"), 112));
        items.Add(new Nations("KH", Localization.Get("NATION_KH"), 116));
        items.Add(new Nations("CA", Localization.Get("NATION_CA"), 124));
        items.Add(new Nations("CV", Localization.Get("NATION_CV"), 132));
        items.Add(new Nations("KY", Localization.Get("NATION_KY"), 136));
        items.Add(new Nations("LK", Localization.Get("NATION_LK"), 144)); //스리랑카, 실론
        items.Add(new Nations("TD", Localization.Get("NATION_TD"), 148));
        items.Add(new Nations("CL", Localization.Get("NATION_CL"), 152));
        items.Add(new Nations("CN", Localization.Get("NATION_CN"), 156));
        items.Add(new Nations("TW", Localization.Get("NATION_TW"), 158));
        items.Add(new Nations("CO", Localization.Get("NATION_CO"), 170));
        items.Add(new Nations("CG", Localization.Get("NATION_CG"), 178));
        items.Add(new Nations("CR", Localization.Get("NATION_CR"), 188));
        items.Add(new Nations("HR", Localization.Get("NATION_HR"), 191));
        items.Add(new Nations("CY", Localization.Get("NATION_CY"), 196));
        items.Add(new Nations("CZ", Localization.Get("NATION_CZ"), 203));
        items.Add(new Nations("BJ", Localization.Get("NATION_BJ"), 204));
        items.Add(new Nations("DK", Localization.Get("NATION_DK"), 208));
        items.Add(new Nations("DM", Localization.Get("NATION_DM"), 212));
        items.Add(new Nations("DO", Localization.Get("NATION_DO"), 214));
        items.Add(new Nations("EC", Localization.Get("NATION_EC"), 218));
        items.Add(new Nations("SV", Localization.Get("NATION_SV"), 222));
        items.Add(new Nations("EE", Localization.Get("NATION_EE"), 233));
        items.Add(new Nations("FJ", Localization.Get("NATION_FJ"), 242));
        items.Add(new Nations("FI", Localization.Get("NATION_FI"), 246));
        items.Add(new Nations("FR", Localization.Get("NATION_FR"), 250));
        items.Add(new Nations("GM", Localization.Get("NATION_GM"), 270));
        items.Add(new Nations("DE", Localization.Get("NATION_DE"), 276));
        items.Add(new Nations("GH", Localization.Get("NATION_GH"), 288));
        items.Add(new Nations("GR", Localization.Get("NATION_GR"), 300));
        items.Add(new Nations("GD", Localization.Get("NATION_GD"), 308));
        items.Add(new Nations("GT", Localization.Get("NATION_GT"), 320));
        items.Add(new Nations("GY", Localization.Get("NATION_GY"), 328));
        items.Add(new Nations("HN", Localization.Get("NATION_HN"), 340));
        items.Add(new Nations("HK", Localization.Get("NATION_HK"), 344));
        items.Add(new Nations("HU", Localization.Get("NATION_HU"), 348));
        items.Add(new Nations("IS", Localization.Get("NATION_IS"), 352));
        items.Add(new Nations("IN", Localization.Get("NATION_IN"), 356));
        items.Add(new Nations("ID", Localization.Get("NATION_ID"), 360));
        items.Add(new Nations("IE", Localization.Get("NATION_IE"), 372));
        items.Add(new Nations("IL", Localization.Get("NATION_IL"), 376));
        items.Add(new Nations("IT", Localization.Get("NATION_IT"), 380));
        items.Add(new Nations("JM", Localization.Get("NATION_JM"), 388));
        items.Add(new Nations("JP", Localization.Get("NATION_JP"), 392));
        items.Add(new Nations("KZ", Localization.Get("NATION_KZ"), 398));
        items.Add(new Nations("JO", Localization.Get("NATION_JO"), 400));
        items.Add(new Nations("KE", Localization.Get("NATION_KE"), 404));
        items.Add(new Nations("KR", Localization.Get("NATION_KR"), 410));
        items.Add(new Nations("KW", Localization.Get("NATION_KW"), 414));
        items.Add(new Nations("KG", Localization.Get("NATION_KG"), 417));
        items.Add(new Nations("LA", Localization.Get("NATION_LA"), 418));
        items.Add(new Nations("LB", Localization.Get("NATION_LB"), 422));
        items.Add(new Nations("LV", Localization.Get("NATION_LV"), 428));
        items.Add(new Nations("LR", Localization.Get("NATION_LR"), 430));
        items.Add(new Nations("LT", Localization.Get("NATION_LT"), 440));
        items.Add(new Nations("LU", Localization.Get("NATION_LU"), 442));
        items.Add(new Nations("MO", Localization.Get("NATION_MO"), 446));
        items.Add(new Nations("MG", Localization.Get("NATION_MG"), 450));
        items.Add(new Nations("MW", Localization.Get("NATION_MW"), 454));
        items.Add(new Nations("MY", Localization.Get("NATION_MY"), 458));
        items.Add(new Nations("ML", Localization.Get("NATION_ML"), 466));
        items.Add(new Nations("MT", Localization.Get("NATION_MT"), 470));
        items.Add(new Nations("MR", Localization.Get("NATION_MR"), 478));
        items.Add(new Nations("MU", Localization.Get("NATION_MU"), 480));
        items.Add(new Nations("MX", Localization.Get("NATION_MX"), 484));
        items.Add(new Nations("MN", Localization.Get("NATION_MN"), 496));
        items.Add(new Nations("MD", Localization.Get("NATION_MD"), 498));
        items.Add(new Nations("MS", Localization.Get("NATION_MS"), 500));
        items.Add(new Nations("MZ", Localization.Get("NATION_MZ"), 508));
        items.Add(new Nations("OM", Localization.Get("NATION_OM"), 512));
        items.Add(new Nations("NA", Localization.Get("NATION_NA"), 516));
        items.Add(new Nations("NP", Localization.Get("NATION_NP"), 524));
        items.Add(new Nations("NL", Localization.Get("NATION_NL"), 528));
        items.Add(new Nations("NZ", Localization.Get("NATION_NZ"), 554));
        items.Add(new Nations("NI", Localization.Get("NATION_NI"), 558));
        items.Add(new Nations("NE", Localization.Get("NATION_NE"), 562));
        items.Add(new Nations("NG", Localization.Get("NATION_NG"), 566));
        items.Add(new Nations("NO", Localization.Get("NATION_NO"), 578));
        items.Add(new Nations("FM", Localization.Get("NATION_FM"), 583));
        items.Add(new Nations("PW", Localization.Get("NATION_PW"), 585));
        items.Add(new Nations("PK", Localization.Get("NATION_PK"), 586));
        items.Add(new Nations("PA", Localization.Get("NATION_PA"), 591));
        items.Add(new Nations("PG", Localization.Get("NATION_PG"), 598));
        items.Add(new Nations("PY", Localization.Get("NATION_PY"), 600));
        items.Add(new Nations("PE", Localization.Get("NATION_PE"), 604));
        items.Add(new Nations("PH", Localization.Get("NATION_PH"), 608));
        items.Add(new Nations("PL", Localization.Get("NATION_PL"), 616));
        items.Add(new Nations("PT", Localization.Get("NATION_PT"), 620));
        items.Add(new Nations("GW", Localization.Get("NATION_GW"), 624));
        items.Add(new Nations("QA", Localization.Get("NATION_QA"), 634));
        items.Add(new Nations("RO", Localization.Get("NATION_RO"), 642));
        items.Add(new Nations("RU", Localization.Get("NATION_RU"), 643));
        items.Add(new Nations("KN", Localization.Get("NATION_KN"), 659));
        items.Add(new Nations("AI", Localization.Get("NATION_AI"), 660));
        items.Add(new Nations("LC", Localization.Get("NATION_LC"), 662));
        items.Add(new Nations("VC", Localization.Get("NATION_VC"), 670));
        items.Add(new Nations("ST", Localization.Get("NATION_ST"), 678));
        items.Add(new Nations("SA", Localization.Get("NATION_SA"), 682));
        items.Add(new Nations("SN", Localization.Get("NATION_SN"), 686));
        items.Add(new Nations("SC", Localization.Get("NATION_SC"), 690));
        items.Add(new Nations("SL", Localization.Get("NATION_SL"), 694));
        items.Add(new Nations("SG", Localization.Get("NATION_SG"), 702));
        items.Add(new Nations("SK", Localization.Get("NATION_SK"), 703));
        items.Add(new Nations("VN", Localization.Get("NATION_VN"), 704));
        items.Add(new Nations("SI", Localization.Get("NATION_SI"), 705));
        items.Add(new Nations("ZA", Localization.Get("NATION_ZA"), 710));
        items.Add(new Nations("ZW", Localization.Get("NATION_ZW"), 716));
        items.Add(new Nations("ES", Localization.Get("NATION_ES"), 724));
        items.Add(new Nations("SR", Localization.Get("NATION_SR"), 740));
        items.Add(new Nations("SZ", Localization.Get("NATION_SZ"), 748));
        items.Add(new Nations("SE", Localization.Get("NATION_SE"), 752));
        items.Add(new Nations("CH", Localization.Get("NATION_CH"), 756));
        items.Add(new Nations("TJ", Localization.Get("NATION_TJ"), 762));
        items.Add(new Nations("TH", Localization.Get("NATION_TH"), 764));
        items.Add(new Nations("TT", Localization.Get("NATION_TT"), 780));
        items.Add(new Nations("AE", Localization.Get("NATION_AE"), 784));
        items.Add(new Nations("TN", Localization.Get("NATION_TN"), 788));
        items.Add(new Nations("TR", Localization.Get("NATION_TR"), 792));
        items.Add(new Nations("TM", Localization.Get("NATION_TM"), 795));
        items.Add(new Nations("TC", Localization.Get("NATION_TC"), 796));
        items.Add(new Nations("UG", Localization.Get("NATION_UG"), 800));
        items.Add(new Nations("UA", Localization.Get("NATION_UA"), 804));
        items.Add(new Nations("MK", Localization.Get("NATION_MK"), 807));
        items.Add(new Nations("EG", Localization.Get("NATION_EG"), 818));
        items.Add(new Nations("GB", Localization.Get("NATION_GB"), 826));
        items.Add(new Nations("TZ", Localization.Get("NATION_TZ"), 834));
        items.Add(new Nations("US", Localization.Get("NATION_US"), 840));
        items.Add(new Nations("BF", Localization.Get("NATION_BF"), 854));
        items.Add(new Nations("UY", Localization.Get("NATION_UY"), 858));
        items.Add(new Nations("UZ", Localization.Get("NATION_UZ"), 860));
        items.Add(new Nations("VE", Localization.Get("NATION_VE"), 862));
        items.Add(new Nations("YE", Localization.Get("NATION_YE"), 887));
        // The list is sorted by localized name, so the order follows the current language. "ZZ" is
        // added after sorting, so it always sits last whatever its display name.
        items.Sort(compare);
        items.Add(new Nations("ZZ", Localization.Get("NATION_ZZ"), 9999));

        // Creates one NationItem prefab instance per entry in list order, so the grid order is the
        // sorted order followed by "ZZ".
        for (int i = 0; i < items.Count; i++)
        {
            GameObject objNationItem = (GameObject)GameObject.Instantiate(Resources.Load("BP2UI/Prefabs/NationItem"));
            objNationItem.SetActive(true);
            objNationItem.GetComponent<NationData>().m_strCode = items[i].code;
            objNationItem.GetComponent<NationData>().m_nFactor = items[i].factor;
            // The flag sprite is looked up by the code itself, so each code needs a sprite of the
            // same name in the item's atlas.
            objNationItem.transform.Find("Flag").GetComponent<UISprite>().spriteName = items[i].code;
            objNationItem.transform.Find("LblName").GetComponent<UILabel>().text = items[i].name;

            // Local position is zeroed here; Reposition later places each item.
            objNationItem.transform.localPosition = Vector3.zero;

            m_Grid.AddChild(objNationItem.transform);
            // Scale is reset after AddChild, so every item keeps its prefab size under the grid.
            objNationItem.transform.localScale = Vector3.one;
        }
        // Layout, then scroll reset, then recentering: Recenter picks the child nearest the
        // center, so the children must already be in their final positions.
        m_Grid.Reposition();
        m_ScrollView.ResetPosition();
        m_Grid.GetComponent<UICenterOnChild>().Recenter();

        items.Clear();
        items = null;
    }

    /// <summary>
    /// Orders entries with String.Compare on display names, which is culture-sensitive; with names
    /// from Localization.Get, this sorts in the active language.
    /// </summary>
    private int compare(Nations x, Nations y)
    {
        return String.Compare(x.name, y.name);
    }

    /// <summary>
    /// Plain holder for one list entry, used only while appendNationList builds the grid.
    /// </summary>
    class Nations
    {
        public string code;
        public string name;
        public int factor;

        public Nations(string _code, string _name, int _factor)
        {
            code    = _code;
            name    = _name;
            factor  = _factor;
        }
    }
}
