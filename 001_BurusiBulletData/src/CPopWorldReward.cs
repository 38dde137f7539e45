/*
 * Shows the world-ranking reward popup. onInit builds one grid row for each entry of baseData's
 * static_tbl_reward_prize, and onShow writes the player's rank line for the chosen ranking group.
 * OnUpdate refreshes a countdown to the time passed to Show. Callers set m_nCurGroupIndex and
 * m_nRank before Show, because onShow reads them. getItemName expands a row's reward, opening
 * type-99 sets into their parts, and getItemInfo turns each part into a display name and an
 * optional icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SolteZo;
using SimpleJSON;

// 월드 리워드 확인 팝업
public class CPopWorldReward : CPopupManager.CPopupBase
{
    GameObject m_btnClose;

    UIScrollView m_ScrollView;
    UIGrid m_Grid;

    UILabel m_lblRemainTime;
    
    public int m_nCurGroupIndex;
    public int m_nRank;
    /// <summary>
    /// Seconds gathered since the countdown label was last refreshed; OnUpdate keeps only the
    /// remainder past each 0.5 s step.
    /// </summary>
    float mDelta;

    System.DateTime m_restTimeUTC;

    public CPopWorldReward()
    {
        CSolteZo.DebugLog("생성자 ======");
        Init("BP2UI/Prefabs/PopWorldReward");
    }

    override protected void onInit()
    {
        CSolteZo.DebugLog("onInit() - function call");

        // 닫기
        m_btnClose = CSolteZo.FindObject("BGPanel:Title:BtnClose", m_goWindow);
        m_btnClose.GetComponent<UIButton>().AddOnClickOneshot(onClickBtnClose);

        // 리스트
        m_lblRemainTime = CSolteZo.FindObject("02_TimerLayout:LblRemainTime", m_goWindow).GetComponent<UILabel>();

        m_ScrollView = CSolteZo.FindObject("Scroll View", m_goWindow).GetComponent<UIScrollView>();
        m_Grid = CSolteZo.FindObject("Scroll View:Grid", m_goWindow).GetComponent<UIGrid>();

        // Reward rows are built here in onInit rather than in onShow; onClickBtnClose destroys
        // them.
        appendRewardItem();

        base.onInit();
    }

    public override void OnUpdate()
    {
        CSolteZo.DebugLog("here...");
        mDelta += RealTime.deltaTime;

        if(0.5f<mDelta)
        {
            // Subtracting 0.5 instead of zeroing keeps the overshoot: at mDelta 0.7 the label
            // updates and 0.2 carries into the next step.
            mDelta = mDelta - 0.5f;

            var leftTime = m_restTimeUTC  - System.DateTime.UtcNow;
            
            // Only days, hours and minutes are shown, so with 1 day 3 h 5 min left the text reads
            // "01 Day 03:05". Past the deadline the TimeSpan is negative, and the fields carry a
            // minus sign.
            m_lblRemainTime.text = string.Format( "{0:D2} Day {1:D2}:{2:D2}", leftTime.Days, leftTime.Hours, leftTime.Minutes);
        }    
    }

    public void Show(System.DateTime restTimeUTC)
    {
        m_restTimeUTC = restTimeUTC;

        base.Show();
    }

    protected override void onShow()
    {
        string txt;

        // A value of -1 selects the total ranking. Any other value indexes rankingGroupInfo and
        // must be in range.
        if(m_nCurGroupIndex == -1)
        {
            if (m_nRank == 0) // 기록이 없을 경우.
            {
                txt = string.Format(Localization.Get("WR_LBL_NO_RANK"), m_nRank);
            }
            else
            {
                txt = string.Format(Localization.Get("WR_LBL_CURRENT_RANK"), m_nRank);
            }

            txt = string.Format("[D6F600][{0}][-] {1}", Localization.Get("STR_TOTAL_RANKING"), txt);
        }
        else
        {
            string groupDesc = BP2Net.Instance.rankingGroupInfo[m_nCurGroupIndex]["description" + BP2NetUser.Instance.LanguagePostfix];

            // When the viewed group is not the player's own group, no rank is shown at all and a
            // not-my-group message replaces it.
            if( BP2Net.Instance.rankingGroupInfo[m_nCurGroupIndex]["groupIdx"].AsInt != BP2NetUser.Instance.groupForGroupRanking)
            {
                txt = string.Format("[D6F600][{0}][-] {1}", groupDesc, Localization.Get("STR_ITS_NOT_MY_RANKING_GROUP"));
            }
            else
            {
                // A rank of 0 means there is no record, so the no-rank text is used; both texts
                // receive m_nRank as argument {0}.
                if (m_nRank == 0) // 기록이 없을 경우.
                {
                    txt = string.Format(Localization.Get("WR_LBL_NO_RANK"), m_nRank);
                }
                else
                {
                    txt = string.Format(Localization.Get("WR_LBL_CURRENT_RANK"), m_nRank);
                }

                txt = string.Format("[D6F600][{0}][-] {1}", groupDesc, txt);
            }
        }

        var lblRank = CSolteZo.FindObject("03_RankLayout:LblRank", m_goWindow).GetComponent<UILabel>();
        lblRank.text = txt;

        base.onShow();
    }

    protected override void onHide()
    {
        base.onHide();
    }

    class RewardItem
    {
        public string rank;
        public int count;
        public int type1;
        public int type2;
        public int amount1;
        public int amount2;

        public RewardItem()
        {
            rank = string.Empty;
            count = 0;
            type1 = -1;
            type2 = -1;
            amount1 = 0;
            amount2 = 0;
        }
    }

    void appendRewardItem()
    {
        JSONNode node;

        // 표준 보상.
        node = BP2Net.Instance.baseData["static_tbl_reward_prize"];
        int nLower, nUpper;

        // Each prize row becomes one instance of the Resources RewardItem prefab, holding a rank
        // label, up to two reward labels with icons and a plus sign.
        foreach (JSONNode item in node.AsArray)
        {
            GameObject insObject = (GameObject)GameObject.Instantiate(Resources.Load("BP2UI/Prefabs/RewardItem"));
            insObject.SetActive(true);

            nLower = item["ranking"].AsInt;
            nUpper = item["endRanking"].AsInt;
            string rankstr = null;

            // A single-rank row such as ranking 1 to endRanking 1 shows "1" through SM_MATCH_RANK.
            // A range such as 4 to 10 shows "4~10" through SM_MATCH_RANK2.
            if (nLower == nUpper)
            {
                rankstr = string.Format("{0}", nLower);

                insObject.transform.Find("LblRank").GetComponent<UILabel>().text = string.Format(Localization.Get("SM_MATCH_RANK"), rankstr);
            }
            else
            {
                rankstr = string.Format("{0}~{1}", nLower, nUpper);

                insObject.transform.Find("LblRank").GetComponent<UILabel>().text = string.Format(Localization.Get("SM_MATCH_RANK2"),rankstr);
            }

            var test = getItemName(item["itemType"].AsInt, item["itemIdx"].AsInt, item["amount"].AsInt);
            if (test != null)
            {
                int i = 0;
                // Each list entry is a dictionary from getItemInfo. i counts the entries: the
                // first fills LblReward1 and later ones fill LblReward2.
                foreach (Dictionary<string, object> strs in test)
                {
                    object obj = null;
                    // getItemInfo always adds a "name" key, so this check passes for every entry,
                    // though the value is null for types that have no name.
                    if (strs.TryGetValue("name", out obj))
                    {
                        if (i == 0)
                        {
                            insObject.transform.Find("LblReward1").GetComponent<UILabel>().text = (string)obj;
                            insObject.transform.Find("LblReward1").gameObject.SetActive(true);
                        }
                        else
                        {
                            insObject.transform.Find("LblReward2").GetComponent<UILabel>().text = (string)obj;
                            insObject.transform.Find("LblReward2").gameObject.SetActive(true);
                        }

                        obj = null;
                        // Only gold, jewel and the two key types (13 and 14) supply an icon; other
                        // types leave the icon sprites as the prefab has them.
                        if (strs.TryGetValue("icon", out obj))
                        {
                            string name = "IcoReward1";
                            if (i == 1)
                                name = "IcoReward2";
                            insObject.transform.Find(name).gameObject.SetActive(true);
                            insObject.transform.Find(name).GetComponent<UISprite>().spriteName = (string)obj;
                            obj = null;
                        }
                    }
                    i++;
                }

                // With two rewards, the labels move 80 units left and right of their prefab
                // positions and the plus sign between them is shown.
                if (i > 1)  // 보상이 2개
                {
                    // "LblReward1" 은 좌측으로
                    // "LblReward2" 은 우측으로
                    insObject.transform.Find("LblReward1").gameObject.SetActive(true);
                    var tmpVect = insObject.transform.Find("LblReward1").localPosition;
                    insObject.transform.Find("LblReward1").localPosition = new Vector3(tmpVect.x - 80, tmpVect.y, tmpVect.z);

                    insObject.transform.Find("LblPlus").gameObject.SetActive(true);

                    insObject.transform.Find("LblReward2").gameObject.SetActive(true);
                    tmpVect = insObject.transform.Find("LblReward2").localPosition;
                    insObject.transform.Find("LblReward2").localPosition = new Vector3(tmpVect.x + 80, tmpVect.y, tmpVect.z);
                }
            }

            // Rescaled to one after parenting; the grid layout and scroll reset run once, after
            // all rows exist.
            m_Grid.AddChild(insObject.transform);
            insObject.transform.localScale = Vector3.one;
        }
        m_Grid.Reposition();
        m_ScrollView.ResetPosition();
    }

    /// <summary>
    /// Returns one reward dictionary for an ordinary type. For type 99 it returns one dictionary
    /// for each item of the matching static_tbl_settable set, and an empty list if no set idx
    /// matches.
    /// </summary>
    System.Collections.ArrayList getItemName(int itemType, int itemIdx, int nCount)
    {
        var result = new System.Collections.ArrayList();

        switch (itemType)
        {
            // Event... (item type : Box)
            case 99:
                {
                    JSONNode node = BP2Net.Instance.baseData["static_tbl_settable"];
                    for (int i = 0; i < node.Count; i++)
                    {
                        if (node[i]["idx"].AsInt == itemIdx)
                        {
                            node = node[i];

                            // The set row stores parallel comma-separated lists, and entry j of
                            // each describes one item: types "1,2", indexes "0,0" and amounts
                            // "500,3" give 500 gold and 3 jewels. Indexs and Amounts need at least
                            // as many entries as Lists, and every part must parse as an integer.
                            char[] delimiterChars = {
						                            ','
					                            };

                            string[] Lists = ((string)node["itemTypeList"]).Split(delimiterChars);
                            string[] Indexs = ((string)node["itemIdxList"]).Split(delimiterChars);
                            string[] Amounts = ((string)node["itemListAmount"]).Split(delimiterChars);

                            for (int j = 0; j < Lists.Length; j++)
                            {
                                CSolteZo.DebugLog(Lists[j] + " " + Indexs[j] + " " + Amounts[j]);

                                var info = getItemInfo(System.Convert.ToInt32(Lists[j]), System.Convert.ToInt32(Indexs[j]), System.Convert.ToInt32(Amounts[j]));
                                result.Add(info);
                            }

                            // Stops at the first matching idx. node now holds that row, so the
                            // loop must not continue.
                            break;
                        }
                    }
                }
                break;
            default:
                {
                    var info = getItemInfo(itemType, itemIdx, nCount);
                    result.Add(info);
                }
                break;
        }




        return result;
    }
    /// <summary>
    /// Maps one reward to a dictionary with a "name" string and, for some types, an "icon" sprite
    /// name.
    /// </summary>
    System.Collections.Generic.Dictionary<string, object> getItemInfo(int itemType, int itemIdx, int nCount)
    {
        System.Collections.Generic.Dictionary<string, object> result = null;

        string name     = null;
        string icon     = null;

        switch (itemType)
        {
            // Event... (item type : Character)
            case 4:
            case 11:
                // For character, pet and mini-pet rewards, nCount is used as the index into the
                // table, and the name comes from that entry's idxTxtName text id.
                name = BP2Net.Instance.GetLangText(BP2Net.Instance.tblCharacter["Characters"][nCount]["idxTxtName"].AsInt);
                break;
            // Event... (item type : Pet)
            case 5:
            case 12:
                name = BP2Net.Instance.GetLangText(BP2Net.Instance.tblPet["Pets"][nCount]["idxTxtName"].AsInt);
                break;
            // Event... (item type : MiniPet)
            case 6:
                name = BP2Net.Instance.GetLangText(BP2Net.Instance.tblMiniPet["MiniPets"][nCount]["idxTxtName"].AsInt);
                break;
            // Event... (item type : Gold)
            case 1:
                {
                    // Gold and jewel amounts get the current culture's thousands separators, for
                    // example 12345 shown as "12,345" under an English culture.
                    name = string.Format("{0:#,###0}", nCount);
                    icon = "compen_gold";
                    break;
                }
            // Event... (item type : jewel)
            case 2:
                {
                    name = string.Format("{0:#,###0}", nCount);
                    icon = "icon_jewel03";
                    break;
                }
            // These types, and any type not listed, produce a null name and no icon.
            case 3:
            case 7:
            case 8:
            case 10:
                {
                    break;
                }
            // Event... 보석 상자
            case 13:
                {
                    name = nCount.ToString();
                    icon = "icon_key_002";
                    break;
                }
            // Event... 자유 상자
            case 14:
                {
                    name = nCount.ToString();
                    icon = "icon_key_001";
                    break;
                }
        }


        result = new System.Collections.Generic.Dictionary<string, object>();
        result.Add("name", name);
        if (icon!=null)
            result.Add("icon", icon);


        return result;
    }

    public override void onClickBtnClose()
    {
        // GameObject.Destroy only takes effect at the end of the frame, so DetachChildren is what
        // removes the rows from the grid at once.
        foreach (var child in m_Grid.GetChildList())
        {
            GameObject.Destroy(child.gameObject);
        }

        m_Grid.transform.DetachChildren();

        base.onClickBtnClose();
    }
}
