/*
 * Shows a popup that reports a rank and up to two rewards described by a JSON node. The
 * constructor passes the prefab path to Init. onInit caches the rank label and the title sprite,
 * plus a count label, a name label and an icon sprite for each of the two reward slots. Show reads
 * the node's comma-separated itemType and amount lists as pairs, fills one slot per pair and opens
 * the popup. The confirm button only hides it.
 */
using UnityEngine;
using SimpleJSON;

public class CCongratulation : CPopupManager.CPopupBase
{
    private UISprite Title;
    /// <summary>
    /// Indices 0 and 1 map to the Reward_Item1 and Reward_Item2 children, and each of the three
    /// slot arrays has length 2.
    /// </summary>
    UISprite[] Img = new UISprite[2];
    UILabel[] Name = new UILabel[2];
    UILabel[] Count = new UILabel[2];
    UILabel Rank;

    //Private
    private UIButton Btn_Confirm;
    private GameObject Reward_Item1;
    private GameObject Reward_Item2;

    public CCongratulation()
    {
        Init("BP2UI/Prefabs/Congratulation");
    }

    protected override void onInit()
    {
        Btn_Confirm = m_goWindow.transform.Find("Btn_Confirm").gameObject.GetComponent<UIButton>();
        Btn_Confirm.onClick.Add(new EventDelegate(onClick_Confirm));
        Transform count = m_goWindow.transform.Find("01_Count");
        Title = count.Find("Title").gameObject.GetComponent<UISprite>();
        Rank = count.Find("Rank").gameObject.GetComponent<UILabel>();

        Transform reward = m_goWindow.transform.Find("02_Reward");
        // The loop bound comes from Count, so all three arrays are filled for the same two slot
        // indices. Child names are 1-based, so i = 0 reads Reward_Item1.
        for(int i=0; i < Count.Length; i++)
        {
            Count[i] = new UILabel();
            Name[i] = new UILabel();
            Img[i] = new UISprite();
            Count[i] = reward.Find("Reward_Item" + (i + 1).ToString()).Find("Count").gameObject.GetComponent<UILabel>();
            Name[i] = reward.Find("Reward_Item" + (i + 1).ToString()).Find("Name").gameObject.GetComponent<UILabel>();
            Img[i] = reward.Find("Reward_Item" + (i + 1).ToString()).gameObject.GetComponent<UISprite>();
        }
        Reward_Item1 = reward.Find("Reward_Item1").gameObject;
        Reward_Item2 = reward.Find("Reward_Item2").gameObject;
        // The sprite name comes from a localization key, so which title sprite shows follows the
        // active language.
        Title.spriteName = Localization.Get("txt_winning_");

        backToClose = true;
        base.onInit();
    }

    /// <summary>
    /// Entries in itemType and amount are paired by position. For example, itemType "1,13" with
    /// amount "500,2" fills slot 1 with icon gift_1 and count 500, and slot 2 with the gold key
    /// icon and count 2. Each entry must parse as an int, or int.Parse throws.
    /// </summary>
    public void Show(int rank,JSONNode node)
    {
        Rank.text = rank.ToString();

        string[] itemarr = null;
        string[] countarr = null;

       

      
        char[] chArr = new char[] { ',' };

        itemarr = ((string)node["itemType"]).Split(chArr);
        countarr = ((string)node["amount"]).Split(chArr);

        for (int i = 0; i < itemarr.Length; i++)
        {
            int itemType = int.Parse(itemarr[i]);
            int count = int.Parse(countarr[i]);
            // One itemIdx is read from the node for every entry, so types 7, 8 and 99 all resolve
            // against the same index.
            int itemIdx = node["itemIdx"].AsInt;

            string spriteName = string.Empty;
            string name = string.Empty;

            // Types 4, 11, 5, 12 and 6 keep both strings empty. That slot then shows no icon and
            // no name, but still shows its count.
            switch (itemType)
            {
                case 1:
                    spriteName = "gift_1";
                    name = Localization.Get("LBL_GOLD") + " ";
                    break;
                case 2:
                    spriteName = "gift_2";
                    name = Localization.Get("LBL_JEWEL") + " ";
                    break;
                case 3:
                    spriteName = "item_Larva03";
                    name = Localization.Get("LR_LBL_LARVA") + " ";
                    break;
                case 4:
                case 11:
                    break;
                case 5:
                case 12:
                    break;
                case 6:
                    break;
                case 7:
                    spriteName = "icon_jungsu_on";
                    // The pet name comes from the text index stored on the Pets row at itemIdx in
                    // tblPet, and it is inserted into the localized format string.
                    name = string.Format(Localization.Get("SS_LBL_OWN_SPIRIT"), BP2Net.Instance.GetLangText(BP2Net.Instance.tblPet["Pets"][itemIdx]["idxTxtName"].AsInt));
                    break;
                case 8:
                    // The boost sprite name is built from the index, e.g. itemIdx 3 gives Boost_3.
                    spriteName = "Boost_" + itemIdx;
                    name = BP2Net.Instance.GetItemName(itemIdx);
                    break;
                case 13:
                    spriteName = "pullout_key_gold";
                    name = Localization.Get("LR_LBL_GOLDKEY") + " ";
                    break;
                case 14:
                    spriteName = "pullout_key_silver";
                    name = Localization.Get("LR_LBL_SILVERKEY") + " ";
                    break;
                case 15:
                    spriteName = "gift_special";
                    name = Localization.Get("STORE_LBL_SPECIALMATCH") + " ";
                    break;
                case 99:
                    spriteName = "gift_6";
                    name = string.Empty;
                    // Searches the set table in order for the row whose idx equals itemIdx and
                    // takes its name from the column with the user's language postfix. If no row
                    // matches, the name stays empty.
                    for (int j = 0; j < BP2Net.Instance.baseData["static_tbl_settable"].Count; j++)
                    {
                        if (BP2Net.Instance.baseData["static_tbl_settable"][j]["idx"].AsInt == itemIdx)
                        {
                            name = (string)BP2Net.Instance.baseData["static_tbl_settable"][j]["name" + BP2NetUser.Instance.LanguagePostfix];
                            break;
                        }
                    }
                    break;
                default:
                    spriteName = string.Empty;
                    name = string.Empty;
                    break;
            }

           

            // Fields are written by position i, so the first pair always lands in slot 1 and the
            // second in slot 2.
            Count[i].text = count.ToString();
            Name[i].text = name;
            Img[i].spriteName = spriteName;

            // With a single reward, the second slot is hidden and the first is moved to local
            // position (0, -100, 0). The check sits inside the loop but acts only when the list
            // has one entry.
            if (itemarr.Length == 1)
            {
                Reward_Item2.SetActive(false);
                Reward_Item1.transform.localPosition = new Vector3(0, -100,0);
            }
        }
        base.Show();
    }
    //보상받기
    public void onClick_Confirm()
    {
        Hide();
    }

    protected override void onHide()
    {
        base.onHide();
    }
}
