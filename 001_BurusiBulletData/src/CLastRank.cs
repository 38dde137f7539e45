/*
 * Builds a ranking list inside an NGUI grid. Start creates six placeholder rows from the Ranker
 * prefab and one highlighted row for the local user carrying MyRank. It sorts all seven rows by
 * rankNum, then numbers, places and scales each row by its sorted position, repositions the grid
 * and scrolls it toward the row at index MyRank. OnRewardPrize copies medal counts from a reply
 * into BP2NetUser, and getItemName turns a reward type and index into display text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SolteZo;
using SimpleJSON;

public class CLastRank : MonoBehaviour {

    public GameObject		Grid;
    public GameObject       Scroll;
    /// <summary>
    /// One list row: its prefab instance and the rank number that orders it in the sort.
    /// </summary>
    public struct RANKER
    {
        public GameObject root;
        public int rankNum;
    }
    private List<RANKER> Ranker = new List<RANKER>();
    /// <summary>
    /// Used both as the user's rankNum for sorting and as a zero-based list index after sorting, so
    /// with 3 the grid scrolls to the fourth row.
    /// </summary>
    private int MyRank = 3;
    private Vector3 currentMyPos;


    void        Awake()
    {
    }


    /// <summary>
    /// Medals change only when retCode is 1, and a missing key leaves that count as it was. Slots
    /// 0, 1 and 2 take gold, silver and bronze.
    /// </summary>
    public void OnRewardPrize(int retCode, SimpleJSON.JSONNode node)
    {
        if (retCode == 1)
        {
            if (node["goldMedal"] != null)
                BP2NetUser.Instance.medals[0] = node["goldMedal"].AsInt;
            if (node["silverMedal"] != null)
                BP2NetUser.Instance.medals[1] = node["silverMedal"].AsInt;
            if (node["bronzeMedal"] != null)
                BP2NetUser.Instance.medals[2] = node["bronzeMedal"].AsInt;
        }
    }

	/// <summary>
	/// Unknown type codes return the empty string. Character, pet and mini-pet types look up
	/// idxTxtName in their table and resolve it through GetLangText, while currency and key types
	/// use fixed Localization keys.
	/// </summary>
	string getItemName(int item_type, int item_idx) 
	{
		string rewardText = string.Empty;
		
		switch (item_type) 
		{
		case 4: // 캐릭터
		case 11:
                rewardText = BP2Net.Instance.GetLangText(
                    BP2Net.Instance.tblCharacter["Characters"][item_idx]["idxTxtName"].AsInt);
			break;
		case 5: // 펫
		case 12:
                rewardText = BP2Net.Instance.GetLangText(
                    BP2Net.Instance.tblPet["Pets"][item_idx]["idxTxtName"].AsInt);
			break;
		case 6: // 미니펫
                rewardText = BP2Net.Instance.GetLangText(
                        BP2Net.Instance.tblMiniPet["MiniPets"][item_idx]["idxTxtName"].AsInt);
			break;
		case 1: // 골드
			rewardText = Localization.Get("LBL_GOLD");
			break;
		case 2: // 쥬얼
			rewardText = Localization.Get("LBL_JEWEL");
			break;
		case 3: // 라바
			rewardText = Localization.Get("LR_LBL_LARVA");
			break;
		case 7: // 펫 영혼
                rewardText = string.Format(Localization.Get("SS_LBL_OWN_SPIRIT")
                                , BP2Net.Instance.GetLangText(
                                    BP2Net.Instance.tblPet["Pets"][item_idx]["idxTxtName"].AsInt));
			break;
		case 8: // 아이템
			rewardText = BP2Net.Instance.GetItemName(item_idx);
			break;
		case 13: // 골드키
			rewardText = Localization.Get("LR_LBL_GOLDKEY");
			break;
		case 14: // 실버키
			rewardText = Localization.Get("LR_LBL_SILVERKEY");
			break;
		case 99:
            // Linear search for the row whose idx equals item_idx. The break below leaves only
            // this loop, and no match returns the empty string. The column read is "name" followed
            // by the user's LanguagePostfix.
            for (int i = 0; i < BP2Net.Instance.baseData["static_tbl_settable"].Count; i++)
            {
                if (BP2Net.Instance.baseData["static_tbl_settable"][i]["idx"].AsInt == item_idx)
                {
                    rewardText = (string)BP2Net.Instance.baseData["static_tbl_settable"][i]["name"
                            + BP2NetUser.Instance.LanguagePostfix];
                    break;
                }
            }
                    
            break;
		}
		return rewardText;
	}
	void Start () 
	{ 
		float  cellHeight = Grid.GetComponent<UIGrid>().cellHeight;
        // RANKER is a struct, so each Add stores a copy. Reusing this one local works because
        // every pass assigns a fresh root before adding.
        RANKER rank = new RANKER();
        for (int i = 0; i < 6; ++i)
        {
            rank.root = (GameObject)GameObject.Instantiate(Resources.Load("BP2UI/Prefabs/Ranker"));
            rank.root.transform.Find("Window").Find("UserNick").GetComponent<UILabel>().text = "친구 " + i;
            rank.root.transform.parent = Grid.transform;
            rank.rankNum = i + 1;
            Ranker.Add(rank);
        }

        rank.root = (GameObject)GameObject.Instantiate(Resources.Load("BP2UI/Prefabs/Ranker"));
        rank.root.transform.Find("Window").Find("UserNick").GetComponent<UILabel>().text = BP2NetUser.Instance.nickName;
        rank.root.transform.Find("Window").Find("BG").GetComponent<UISprite>().spriteName = "list_box_on";
        rank.root.transform.Find("Window").Find("Rank_Box").Find("Sprite").GetComponent<UISprite>().spriteName = MyRank.ToString();
        if (BP2NetUser.Instance.profileImage)
        {
            rank.root.transform.Find("Window").Find("User_Frame").Find("Img_User").GetComponent<UITexture>().mainTexture = BP2NetUser.Instance.profileImage;

        }
        rank.root.transform.Find("Window").Find("UserExp").gameObject.GetComponent<UILabel>().text = BP2NetUser.Instance.exp.ToString();
        rank.root.transform.parent = Grid.transform;
        rank.rankNum = MyRank;
        Ranker.Add(rank);

        // Ascending by rankNum. With MyRank 3 the user's row shares rankNum 3 with a placeholder,
        // and List.Sort is not stable, so which of the two comes first is not fixed.
        Ranker.Sort((x, y) =>
        {
            if (x.rankNum < y.rankNum)
            {
                return -1;
            }
            else if (x.rankNum > y.rankNum)
            {
                return 1;
            }
            return 0;
        }
        );

        for (int i = 0; i < Ranker.Count; ++i)
        {
            // Badge and label follow the sorted position, not rankNum: the row at index 4 gets
            // rank_5 and "5".
            Ranker[i].root.transform.Find("Window").Find("Rank_Box").Find("Sprite").GetComponent<UISprite>().spriteName = "rank_" +(i+1).ToString();
            Ranker[i].root.transform.Find("Window").Find("Rank_Box").Find("Rank").GetComponent<UILabel>().text = (i+1).ToString();
            Vector3 v = new Vector3();
            v.x = 0;
            // Rows are stacked one cellHeight apart starting one cell above the origin, e.g.
            // cellHeight 100 puts index 2 at y 300.
            v.y = cellHeight * (i + 1);
            v.z = 0;
            Ranker[i].root.transform.localPosition = v;
            Ranker[i].root.transform.localScale = Vector3.one;
            Ranker[i].root.transform.parent = Grid.transform;
        }
        Grid.GetComponent<UIGrid>().Reposition();

        // Read after Reposition. The grid's local y becomes this row's y minus 150, with x and z
        // reset to 0, e.g. row y 400 gives 250.
        currentMyPos = Ranker[MyRank].root.transform.localPosition;
        Grid.transform.localPosition = new Vector3(0, currentMyPos.y - 150, 0);
    }

     public void onClick_Confirm()
    {
        CSolteZo.DebugLog(string.Empty);

        this.gameObject.SetActive(false);

    }
   
}
