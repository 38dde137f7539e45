/*
 * Fills the single-player result screen when it is shown. OnShow reads the finished run from
 * CCarrier (score, gold, level bonus, dropped mini pets, level-up and best-score flags), the
 * player profile from BP2NetUser and lookup tables from BP2Net, and writes them into NGUI labels
 * and sprites. It also sets background audio volumes, may open purchase offers, a best-score popup
 * or a one-time review prompt, and counts the play. Leaving goes through OnClickBackToMain, which
 * refreshes user data and then moves to the level-up screen or the game-mode screen.
 */
using System;
using UnityEngine;
using  SolteZo;
using  SimpleJSON;

// 기록 화면
public class C1P_ResultPop : CBaseScreen
{

	/// <summary>
	/// Cached across shows: the object named "BGM" is looked up only while this is still null.
	/// </summary>
	private AudioSource BGM = null;
	// 1P Char Infomation
	public UISprite Char_Img_1P;
	public UILabel Level_1p;
	public UILabel Nick_1p;

	public GameObject Score_Main;
	public GameObject Best_Score;

	// 대천룡 상자
	public GameObject Score1;
	public GameObject Score2;
	public GameObject Score3;
	public GameObject Score4;
	public GameObject Gold_Score;
	public UILabel CurrentRank;
	public UILabel Gap;

	public UISprite Arrow;

	public UISprite BG_Char_Img;

	public GameObject goDropMPet1;
	public GameObject goDropMPet2;

	public GameObject BtnClose;
	public GameObject BtnBoast;

	public GameObject LevelBonus;
	public GameObject Confirm_Blink;

    /// <summary>
    /// Set to true by onClick_Again and to false by onClick_Confirm, just before both call
    /// OnClickBackToMain.
    /// </summary>
    private bool backtoMountItem = false;

	public override void Init(bool hasBackKey)
	{
		base.Init(hasBackKey);

		CSolteZo.DebugLog("Init(" + hasBackKey + ")");

        // Gives the background character sprite a 150-pixel slice border on the edge held by the
        // third component; the other edges stay at zero.
        BG_Char_Img.border = new Vector4(0f, 0f, 150, 0f);
		// Called once in Init, ahead of the ShowAD call made when leaving for the game-mode
		// screen.
		BP2NetUser.Instance.LoadAD();
	}

	public override void OnShow()
	{
        // Every camera whose name is exactly "Camera" gets its AudioSource set to 30% of the
        // player's BGM volume and restarted; GetComponent is not checked, so each such camera
        // needs an AudioSource.
        foreach ( Camera cam in Camera.allCameras ) {
            if ( String.Compare(cam.name, "Camera") == 0 ) {
                cam.GetComponent<AudioSource>().volume = BP2NetUser.Instance.volumeBgm * 0.3f;
                cam.GetComponent<AudioSource>().Play();
            }

        }

        // A value of -1 means no first pet dropped. In that case the parent of goDropMPet1 is
        // hidden, while for the second pet only goDropMPet2 itself is hidden.
        if ( CCarrier.Instance.retMPIdx1 == -1 ) {
            goDropMPet1.transform.parent.gameObject.SetActive(false);
        } else {
            // The index selects a row of tblMiniPet["MiniPets"]; its text index is resolved to a
            // localized name.
            int nTxtIdx = BP2Net.Instance.tblMiniPet["MiniPets"][CCarrier.Instance.retMPIdx1]["idxTxtName"].AsInt;
            string name = BP2Net.Instance.GetLangText(nTxtIdx);

            UILabel lblName = (UILabel)goDropMPet1.transform.Find("txtName").GetComponent("UILabel");
            lblName.text = name;

            UISprite iconMPet = (UISprite)goDropMPet1.transform.Find("ImgIcon").GetComponent("UISprite");

            // The pet atlas is loaded from the asset bundle on every show, before the sprite name
            // is set.
            iconMPet.atlas = CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_Pet_1");

            string strEname = (string)BP2Net.Instance.tblMiniPet["MiniPets"][CCarrier.Instance.retMPIdx1]["ename"];
            // The icon sprite is named after the pet's "ename" field in the table.
            iconMPet.spriteName = (string)BP2Net.Instance.tblMiniPet["MiniPets"][CCarrier.Instance.retMPIdx1]["ename"];

        }

        if ( CCarrier.Instance.retMPIdx2 == -1 ) {
            goDropMPet2.SetActive(false);
        } else {
            int nTxtIdx = BP2Net.Instance.tblMiniPet["MiniPets"][CCarrier.Instance.retMPIdx2]["idxTxtName"].AsInt;
            string name = BP2Net.Instance.GetLangText(nTxtIdx);

            UILabel lblName = (UILabel)goDropMPet2.transform.Find("txtName").GetComponent("UILabel");
            lblName.text = name;

            UISprite iconMPet = (UISprite)goDropMPet2.transform.Find("ImgIcon").GetComponent("UISprite");
            
            iconMPet.atlas = CSolteZo.Instance.assetBundleManager.LoadObject<UIAtlas>("UIAtlas/NewAtlas_Pet_1");
            
            string strEname = (string)BP2Net.Instance.tblMiniPet["MiniPets"][CCarrier.Instance.retMPIdx2]["ename"];
            iconMPet.spriteName = (string)BP2Net.Instance.tblMiniPet["MiniPets"][CCarrier.Instance.retMPIdx2]["ename"];
        }

				// Here the BGM object follows the effect volume setting: 0.3 when it is above
				// zero, muted otherwise.
				if( BGM == null )
				{
					BGM = GameObject.Find ("BGM").gameObject.GetComponent<AudioSource> ();
				}

				if( BP2NetUser.Instance.volumeEffect > 0 )
					BGM.volume = 0.3f;
				else
					BGM.volume = 0f;

        // Players with no purchases get CPopBuyFirst on every fifth play: at 5, 10 and 15 plays
        // the remainder is 0, and 0 plays is excluded. Players who have bought get CPopBuySpecial
        // only when isLevelAfterSinglePlay is 1.
        if ( BP2NetUser.Instance.getTotalBillingCount() == 0 ) {
            int totalPlayCount = (int)BP2NetUser.Instance.getTotalPlayCount();

            if ( totalPlayCount > 0 && (totalPlayCount % 5) == 0 ) {
                CPopBuyFirst popBuyFirst = new CPopBuyFirst();
                popBuyFirst.Show();
            }

        } else {
            if ( BP2NetUser.Instance.isLevelAfterSinglePlay == 1 ) {
                CPopBuySpecial popBuySpecial = new CPopBuySpecial();
                popBuySpecial.Show();
            }
        }

				// The small character portrait is "S_" followed by the current character's ename.
				Char_Img_1P.spriteName = "S_" + (string)BP2Net.Instance.tblCharacter["Characters"][BP2NetUser.Instance.currentCharacter]["ename"];

		// When the run caused a level-up, the stored level is already raised, so one is subtracted
		// to show the level played at. For example, level 8 after leveling up shows 7.
		if( CCarrier.Instance.isLevelUp )
		{
			Level_1p.text = ( BP2NetUser.Instance.level - 1 ).ToString();
		}
		else
		{
			Level_1p.text = ( BP2NetUser.Instance.level ).ToString();
		}

		Nick_1p.text = BP2NetUser.Instance.nickName;

		// "{0:#,###0}" groups thousands and keeps at least one digit: 0 gives "0" and 12345 gives
		// "12,345".
		Score1.GetComponent<UILabel>().text = string.Format( "{0:#,###0}", Singleton<CGameData>.Instance.m_1P.m_nAmber1 );
		Score2.GetComponent<UILabel>().text = string.Format( "{0:#,###0}", Singleton<CGameData>.Instance.m_1P.m_nAmber2 );
		Score3.GetComponent<UILabel>().text = string.Format( "{0:#,###0}", Singleton<CGameData>.Instance.m_1P.m_nAmber3 );
		Score4.GetComponent<UILabel>().text = string.Format( "{0:#,###0}", Singleton<CGameData>.Instance.m_1P.m_nAmber4 );

		CSolteZo.DebugLog ( "nAddGold = " + CCarrier.Instance.playResult.obtainGold + " " + CCarrier.Instance.retGold + " - " + BP2NetUser.Instance.gold );
		Gold_Score.GetComponent<UILabel>().text = string.Format( "{0:#,###0}", CCarrier.Instance.playResult.obtainGold );
		Score_Main.GetComponent<UILabel>().text = string.Format( "{0:#,###0}", CCarrier.Instance.playResult.score );

		// The UserLevel table is zero-based while levels start at 1, so a level L reads row L-1.
		// On a level-up, levelBefore is used so that the rate matches the displayed level;
		// levelBefore 7 reads row 6.
		float rbs = 0f;

		if ( CCarrier.Instance.isLevelUp ) {
			rbs = BP2Net.Instance.tblUserLevel["UserLevel"][CCarrier.Instance.levelBefore-1]["RBS"].AsFloat;
		} else {
			rbs = BP2Net.Instance.tblUserLevel["UserLevel"][BP2NetUser.Instance.level-1]["RBS"].AsFloat;
		}
		// For example, a levelBonus of 1200 with an RBS of 5 renders "+1,200 ( 5% )".
		LevelBonus.GetComponent<UILabel>().text = "+" + string.Format( "{0:#,###0} ( {1}% )", CCarrier.Instance.playResult.levelBonus, rbs );
		// This label is written before the branch below updates currentBestScore, so on a new
		// record it shows the previous best.
		Best_Score.GetComponent<UILabel>().text = string.Format( "{0:#,###0}", BP2NetUser.Instance.currentBestScore );

		// The flag is cleared so the record popup appears once per record. Larva is raised to at
		// least 6: 2 becomes 6, while 8 stays 8.
		if ( CCarrier.Instance.isBestScore )
		{
			CCarrier.Instance.isBestScore = false;
			if ( BP2NetUser.Instance.larva < 6 )
			{
				BP2NetUser.Instance.larva = 6;
			}
			CBestScore cBest = new CBestScore ();
			cBest.Show (CCarrier.Instance.playResult.score);
			BP2NetUser.Instance.currentBestScore = (int)CCarrier.Instance.playResult.score;
		}

        ((UISprite)transform.Find("01_Box_Amber/Box1/FlagBox/Flag").gameObject.GetComponent("UISprite")).spriteName = 
            BP2NetUser.Instance.strCountryCode;

			// Stretches the background to the screen width times screenAspect.
			UITexture background = transform.Find("BG").GetComponent<UITexture>();
			background.width = (int)( UnityEngine.Screen.width * screenAspect );

		// On the 11th show (count above 10), while bFlagReview is false, a review prompt opens.
		// The flag is saved before the popup appears, so later plays do not show it again.
		BP2NetUser.Instance.countPlay++;

		if( !BP2NetUser.Instance.bFlagReview && BP2NetUser.Instance.countPlay > 10 )
		{
			BP2NetUser.Instance.bFlagReview = true;
			BP2NetUser.Instance.SaveGameData();

			CAlert popup = new CAlert ();
            popup.SetButtonType(CAlert.BTN_TYPE.BTN_TYPE_CONFIRM );
			string strTitle = BP2Net.Instance.GetLangText( 284 );
			string strDesc = BP2Net.Instance.GetLangText( 286 );

			// Confirming the alert runs OnClickGoReview.
			popup.OnSuccess += this.OnClickGoReview;

			popup.Show( strTitle, strDesc );
			popup = null;
		}
	}

	/// <summary>
	/// Hides the alert, then opens the app's store listing through a market URI.
	/// </summary>
	void OnClickGoReview(CAlert popup)
	{
		popup.Hide();
		Application.OpenURL("market://details?id=com.garnemex.bugprincess_gg");
	}

	/// <summary>
	/// With no popups open, the back key leaves the screen through OnClickBackToMain without
	/// touching backtoMountItem. Otherwise it asks the popup manager to close the top popup. The
	/// base handler runs in both cases.
	/// </summary>
	public override void OnBackKeyReleased ()
	{
		if( CPopupManager.Instance.popupCount() == 0 )
		{

            {
                this.OnClickBackToMain();
            }
		}
		else if( !CPopupManager.Instance.HideTop() )
		{

		}

		base.OnBackKeyReleased();

	}


	public void onClick_Again()
	{
        backtoMountItem = true;
		OnClickBackToMain ();
	}

	public void onClick_Confirm()
	{
        backtoMountItem = false;
		OnClickBackToMain ();
	}

	/// <summary>
	/// RefreshUserData gets no callback here, so the screen change below does not wait for it.
	/// </summary>
	public void OnClickBackToMain()
	{
        BP2Net.Instance.RefreshUserData (-1, null);

		// A pending level-up sends the player to "Level_Up". Otherwise the game-mode screen
		// follows, m_autoDeny is cleared and an ad is shown.
		if( CCarrier.Instance.isLevelUp )
		{
            CSceneManager a = (CSceneManager)CSolteZo.Instance.sceneManager;
			a.DoNextScreen( "Level_Up" );
		}
		else
		{
                CSceneManager a = (CSceneManager)CSolteZo.Instance.sceneManager;
                a.DoNextScreen( "GameMode" );

                BP2NetClient.Instance.m_autoDeny = false;
				BP2NetUser.Instance.ShowAD();
		}
	}

    /// <summary>
    /// Turns off the confirm blink effect if it is still active before the base class hides the
    /// screen.
    /// </summary>
    public override void OnHide(CBaseScreen nextscreen)
    {
        if(Confirm_Blink.activeSelf)
        {
            Confirm_Blink.SetActive(false);
        }
        base.OnHide(nextscreen);
            
    }

}
