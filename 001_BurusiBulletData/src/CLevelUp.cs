/*
 * Displays the rewards for one level-up and lets the player step through several. OnShow fills the
 * panel before the base display runs. SetLevelUpBonus reads the UserLevel row for
 * CCarrier.lvShowReward and fills four slots: a fixed larva slot, two slots for the first two
 * nonzero reward columns, and one for the RBS value. onClick_Confirm, also reached by the back key
 * when no popup is open, advances lvShowReward and refills the panel until it reaches the user's
 * level minus one, then switches to the GameMode screen.
 */
using UnityEngine;
using SimpleJSON;
using SolteZo;

public class CLevelUp : CBaseScreen
{
	
	public GameObject	_particle;
    public GameObject Btn_Boast;
    public GameObject Btn_Confirm;
    public GameObject Reward;
    public UISprite M_BG;
    GameObject Count_Level;
    GameObject Img_Item1;
	GameObject Img_Item2;
	GameObject Img_Item3;
	GameObject Img_Item4;
	GameObject Desc_Item1;
	GameObject Desc_Item2;
	GameObject Desc_Item3;
	GameObject Desc_Item4;
    JSONArray rewardTable;
    bool P1 = false;

    public override void	Init(bool hasBackKey)
	{
		base.Init (hasBackKey);

		CSolteZo.DebugLog("Init(" + hasBackKey + ")");
	}

	public override void	OnShow()
	{
        SetLevelUpBonus();
        base.OnShow();
    }

    void SetLevelUpBonus()
    {
        int level = CCarrier.Instance.lvShowReward;
        JSONNode levelTable = BP2Net.Instance.tblUserLevel["UserLevel"][level];
        // Sprite names line up with reward columns: entry n belongs to column n + 2 of the level
        // row, so column 2 is gold and column 7 is Boost_8.
        string[] imgname= { "compen_gold", "compen_jewel", "Boost_2", "Boost_4", "Boost_1", "Boost_8" };
        // Shared by both loops, so slot 3 resumes after the column slot 2 took.
        int index = 0;

        BP2Net.Instance.AddLarvaCountImmediate();
        Transform AnchorTop = this.transform.Find("Anchor_Top");
        Count_Level = AnchorTop.Find("Count_Level").gameObject;
        // Rows are zero-based, so lvShowReward 4 shows level 5.
        Count_Level.GetComponent<UILabel>().text = (level + 1).ToString();
        Transform content1 = Reward.transform.Find("Reward_Item1");
        Img_Item1 = content1.Find("Img_Item").gameObject;
        Desc_Item1 = content1.Find("Panel_Desc").Find("Label").gameObject;
        Img_Item1.GetComponent<UISprite>().spriteName = 
            "pullout_Larva";
        Desc_Item1.GetComponent<UILabel>().text = "FULL";

        Transform content2 = Reward.transform.Find("Reward_Item2");
        Img_Item2 = content2.Find("Img_Item").gameObject;
        Desc_Item2 = content2.Find("Panel_Desc").Find("Label").gameObject;

        // Takes the first nonzero column. Gold and jewel use NewAtlas_UI_2 at unit scale, and the
        // rest use NewAtlas_UI_1, sized to the slot frame minus 2. If no column is nonzero, the
        // slot keeps its previous sprite and text.
        for (; index < 6; index++) {
            if (levelTable[index + 2].AsInt != 0) {
                if (index < 2) {
                    Img_Item2.transform.localScale = Vector3.one;
                    Img_Item2.GetComponent<UISprite>().atlas =
                        CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_UI_2");
                }
                else {
                    Vector2 size = content2.GetComponent<UISprite>().localSize;
                    Img_Item2.GetComponent<UISprite>().SetRect(0, 0, size.x - 2, size.y - 2);
                    Img_Item2.GetComponent<UISprite>
                        ().atlas = CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_UI_1");
                }
                Img_Item2.GetComponent<UISprite>().spriteName = imgname[index];
                Desc_Item2.GetComponent<UILabel>().text = levelTable[index + 2].AsInt.ToString();
                // Steps past the used column, because break skips the loop's own increment. E.g.
                // columns 0, 50, 0, 3, 0, 0 put jewel 50 here and Boost_4 with 3 in slot 3.
                index++;
                break;
            }
        }

        Transform content3 = Reward.transform.Find("Reward_Item3");
        Img_Item3 = content3.Find("Img_Item").gameObject;
        Desc_Item3 = content3.Find("Panel_Desc").Find("Label").gameObject;

        for (; index < 6; index++) {
            if (levelTable[index + 2].AsInt != 0) {
                if (index < 2) {
                    Img_Item3.transform.localScale = Vector3.one;
                    Img_Item3.GetComponent<UISprite>().atlas =
                        CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_UI_2");
                } else {
                    Vector2 size = content3.GetComponent<UISprite>().localSize;
                    // Unlike slot 2, the rect is offset by half the frame size.
                    Img_Item3.GetComponent<UISprite>().SetRect(-size.x / 2, -size.y / 2, size.x - 2, size.y - 2);
                    Img_Item3.GetComponent<UISprite>().atlas =
                        CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_UI_1");
                }

                Img_Item3.GetComponent<UISprite>().spriteName = imgname[index];
                Desc_Item3.GetComponent<UILabel>().text = 
                    levelTable[index + 2].AsInt.ToString();
                break;
            }
        }
        Transform content4 = Reward.transform.Find("Reward_Item4");
        Img_Item4 = content4.Find("Img_Item").gameObject;
        Desc_Item4 = content4.Find("Panel_Desc").Find("Label").gameObject;
        Img_Item4.GetComponent<UISprite>().spriteName = "compen_score";
        Desc_Item4.GetComponent<UILabel>().text = "+" + levelTable["RBS"].AsFloat.ToString();
        // Cleared on every fill, including each step taken through onClick_Confirm.
        CCarrier.Instance.isLevelUp = false;
    }


    public override void	OnBackKeyReleased()
	{
		// With no popup open the back key acts as Confirm; otherwise it closes the top popup. The
		// base handler runs in either case.
		if (CPopupManager.Instance.popupCount() == 0) {
			onClick_Confirm();
		}
		else if (!CPopupManager.Instance.HideTop()){
		}
		
		base.OnBackKeyReleased();
	}

	public override void	OnHide(CBaseScreen nextscreen)
	{
		_particle.SetActive(false);
	}

    public void onClick_Confirm()
    {
        // E.g. level 7 with lvShowReward 4: two confirms show levels 6 and 7. At 6, equal to 7 -
        // 1, the next confirm leaves for GameMode.
        if (CCarrier.Instance.lvShowReward < BP2NetUser.Instance.level - 1)
        {
            CCarrier.Instance.lvShowReward += 1;
            SetLevelUpBonus();
            
        }
        else
            ((CSceneManager)CSolteZo.Instance.sceneManager).DoNextScreen("GameMode");
    }
}
