/*
 * Fills the player profile screen. Each OnShow reads the current character and pet from the user
 * inventory and writes the sprites, levels, experience bar and world and special-match record
 * labels from the user singleton. It then starts a special match list request whose callback can
 * chain into a ranking request, so the special-match rank label is filled in asynchronously after
 * the screen is already showing. The large character sprite is placed per sprite name through
 * makeCharSprite and setSpriteBorder. The back key closes the top popup first and leaves for the
 * main menu only when no popup is open.
 */
using UnityEngine;
using System.Collections.Generic;
using SolteZo;
using SimpleJSON;


public class CMyInfo : CBaseScreen {

	public GameObject Back_Blink;
	public GameObject Btn_Back;

	// 캐릭터 정보
	public UISprite m_imgChar = null;
	public UISprite m_imgPet = null;
	public UISlider m_Progress = null;

	public UILabel m_lblLVChar = null;
	public UILabel m_lblLevel = null;
	public UILabel m_lblLVPet = null;

	public UILabel m_lblNameChar = null;
	public UILabel m_lblNickName = null;
	public UILabel m_lblPetName = null;

	public UILabel m_lblWRCurRank = null;
	public UILabel m_lblWRBestRound = null;
	public UILabel m_lblWRBestScore = null;

	public UILabel m_lblWRWeekScore = null;
	public UILabel m_lblWRRecordWin = null;
	public UILabel m_lblWRRecordLose = null;
	public UIButton m_btnWRRecord = null;

	// 월드 전적
	public UILabel m_lblWRMy1stCnt = null;
	public UILabel m_lblWRMy2stCnt = null;
	public UILabel m_lblWRMy3stCnt = null;

	// 스페셜매치 전적
	public UILabel m_lblSCurRank = null;
	public UILabel m_lblSMy1stCnt = null;
	public UILabel m_lblSMy2stCnt = null;
	public UILabel m_lblSMy3stCnt = null;

	public UILabel m_lblS1stLabel = null;
	public UILabel m_lblS2stLabel = null;
	public UILabel m_lblS3stLabel = null;

	public UILabel m_lblSMy1stPer = null;
	public UILabel m_lblSMy2stPer = null;
	public UILabel m_lblSMy3stPer = null;

	private static Dictionary<string, int> qr = null;

	public override void Init(bool hasBackKey) {
		base.Init(hasBackKey);
		CSolteZo.DebugLog("CIntroScreen:Init(" + hasBackKey + ")");
	}

	public override void OnBackKeyReleased()
	{
		base.OnBackKeyReleased();

		// Open popups take the back key first, so one press closes one popup and the screen is
		// left only once the popup stack is empty.
		if(CPopupManager.Instance.popupCount() == 0)
		{
			onClickBtnCancel();
		}
		else
		{
			CPopupManager.Instance.HideTop();
		}
	}

	public override void OnShow() {
		BP2Net.Instance.LoadFriends(null);
		BP2Net.Instance.SpecialMatchList( onSpecialMatchList );

		BP2NetUser.Character myChar = BP2NetUser.Instance.FindCharacterInInventory( BP2NetUser.Instance.currentCharacter );
		BP2NetUser.Pet myPet = BP2NetUser.Instance.FindPetInInventory( BP2NetUser.Instance.currentPet );

		m_imgChar.spriteName = "L_" + myChar.ename;
		// The sprite name must be assigned first because makeCharSprite switches on it to pick the
		// position and border.
		makeCharSprite( m_imgChar );
		m_imgPet.spriteName = "S_" + myPet.ename;

		m_lblNameChar.text = myChar.name;
		m_lblPetName.text = myPet.name;
		m_lblLevel.text = BP2NetUser.Instance.level.ToString();
		m_lblNickName.text = BP2NetUser.Instance.nickName;
		m_lblLVChar.text = myChar.level.ToString();
		// Pet level is the mean of shot and laser levels with integer division, so 3 and 4 show as
		// 3.
		m_lblLVPet.text = ((myPet.shotLevel + myPet.laserLevel) / 2).ToString();

		float exp = (float)BP2NetUser.Instance.exp;
		// The level table is indexed by level minus one, so level 1 reads row 0; a zero nextScore
		// is caught below to avoid dividing by zero, otherwise exp 150 over nextScore 600 gives a
		// bar value of 0.25.
		float nextScore = (float)BP2Net.Instance.baseData["static_tbl_level"][BP2NetUser.Instance.level - 1]["nextScore"].AsUInt32;
		if(nextScore == 0)
		{
			m_Progress.value = 0;
		}
		else
		{
			m_Progress.value = (float)(exp / nextScore);
		}
		
		m_Progress.ForceUpdate ();

		// World rank starts at 0 here and changes only when setMyWorldRank is called.
		m_lblWRCurRank.text = string.Format( Localization.Get("IN_LBL_RANK"), 0 );
		// Max round is halved rounding up: 7 gives 3 + 1 = 4, 6 gives 3 + 0 = 3.
		m_lblWRBestRound.text = string.Format( Localization.Get("IN_LBL_ROUND"), ( ( BP2NetUser.Instance.successiveMaxRound/2 ) + BP2NetUser.Instance.successiveMaxRound%2 ) );

		m_lblWRWeekScore.text = string.Format( Localization.Get("IN_LBL_SCORE"), BP2NetUser.Instance.currentBestScore );
		m_lblWRRecordWin.text = string.Format( Localization.Get("IN_LBL_WIN"), BP2NetUser.Instance.win );
		m_lblWRRecordLose.text = string.Format( Localization.Get("IN_LBL_LOSE"), BP2NetUser.Instance.lose );
		
		// The "#,###0" format adds group separators and keeps at least one digit, so 12345 prints
		// "12,345" and 0 prints "0".
		m_lblWRMy1stCnt.text = string.Format( "{0:#,###0}", BP2NetUser.Instance.medals[0] );
		m_lblWRMy2stCnt.text = string.Format( "{0:#,###0}", BP2NetUser.Instance.medals[1] );
		m_lblWRMy3stCnt.text = string.Format( "{0:#,###0}", BP2NetUser.Instance.medals[2] );

		// This 0 is replaced once onSpecialMatchList or onSpecialMatchRanking runs with the
		// network result.
		m_lblSCurRank.text = string.Format( "{0:#,###0}", 0 );
		m_lblSMy1stCnt.text = string.Format( "{0:#,###0}", BP2NetUser.Instance.specialMatchMedals[0] );
		m_lblSMy2stCnt.text = string.Format( "{0:#,###0}", BP2NetUser.Instance.specialMatchMedals[1] );
		m_lblSMy3stCnt.text = string.Format( "{0:#,###0}", BP2NetUser.Instance.specialMatchMedals[2] );

		// The three captions pass 1, 3 and 5 into the same text, pairing with
		// specialMatchHigherRanks entries 0, 1 and 2 shown below.
		m_lblS1stLabel.text = string.Format( Localization.Get("IN_LBL_SM_TOP"), 1 );
		m_lblS2stLabel.text = string.Format( Localization.Get("IN_LBL_SM_TOP"), 3 );
		m_lblS3stLabel.text = string.Format( Localization.Get("IN_LBL_SM_TOP"), 5 );

		m_lblSMy1stPer.text = string.Format( "{0:#,###0}", BP2NetUser.Instance.specialMatchHigherRanks[0] );
		m_lblSMy2stPer.text = string.Format( "{0:#,###0}", BP2NetUser.Instance.specialMatchHigherRanks[1] );
		m_lblSMy3stPer.text = string.Format( "{0:#,###0}", BP2NetUser.Instance.specialMatchHigherRanks[2] );

		requestMyWorldRank ();
	}

	/// <summary>
	/// A return code of 1 counts as success. The history is searched for the entry whose
	/// missionMatchIdx equals the idx of the list item at latestListIdx. noIdx becomes true when
	/// such an entry is found, which triggers one ranking request and stops the search. Any
	/// failure, missing history or no matching entry shows the no-data text.
	/// </summary>
	private void  onSpecialMatchList( int retCode )
	{
		if ( retCode == 1 )
		{
			if ( BP2Net.Instance.specialMatchInfo["history"] != null )
			{
				bool noIdx = false;

				foreach ( JSONNode hitem in BP2Net.Instance.specialMatchInfo["history"].AsArray )
				{
					if ( hitem["missionMatchIdx"].AsInt == BP2Net.Instance.specialMatchInfo["list"][ BP2Net.Instance.specialMatchInfo["latestListIdx"].AsInt ]["idx"].AsInt )
					{
						noIdx = true;
						BP2Net.Instance.SpecialMatchRanking( hitem["missionMatchIdx"].AsInt, onSpecialMatchRanking );
						break;
					}
				}
				
				if ( !noIdx )
				{
					m_lblSCurRank.text = Localization.Get("LBL_MATCH_NODATA");
				}
			}
			else
			{
				m_lblSCurRank.text = Localization.Get("LBL_MATCH_NODATA");
			}
		}
		else
		{
			m_lblSCurRank.text = Localization.Get("LBL_MATCH_NODATA");
		}
	}

	/// <summary>
	/// On success the label combines the localized rank and rank percent read from myRank as
	/// "top(per)"; any other return code shows the no-data text.
	/// </summary>
	private void onSpecialMatchRanking( int retCode, int matchIdx, int group, JSONArray ranking, JSONNode myRank )
	{
		if ( retCode == 1 )
		{
			string top = string.Format( Localization.Get("SM_MATCH_RANK"), myRank["rank"].AsInt );
			string per = string.Format( Localization.Get("SM_RANK_PERCENT"), myRank["rankPercent"].AsInt );
			m_lblSCurRank.text = string.Format( "{0}({1})", top, per );
		}
		else
		{
			m_lblSCurRank.text = Localization.Get("LBL_MATCH_NODATA");
		}
	}

	public void onClickBtnCancel() {
          //이전화면 (홈화면)
          ((CSceneManager)CSolteZo.Instance.sceneManager).DoNextScreen("MainMenu");
		
	}

	/// <summary>
	/// Only the listed sprite names are repositioned and bordered; any other name keeps the
	/// sprite's current transform and border.
	/// </summary>
	private void makeCharSprite( UISprite target )
	{
		switch ( target.spriteName )
		{
		case "L_RECO":
			setSpriteBorder( target, new Vector3(-15f, -29f, 0f), new Vector4 (0f, 100f, 0f, 31f) );
			break;
		case "L_RECO BLACK":
			setSpriteBorder( target, new Vector3(-51f, -24f, 0f), new Vector4 (0f, 93f, 0f, 37f) );
			break;
		case "L_RECO GOLD":
			setSpriteBorder( target, new Vector3 (-68f, -29f, 0f), new Vector4 (19f, 101f, 0f, 29f) );
			break;
		case "L_PALM":
			setSpriteBorder( target, new Vector3 (-90f, -36f, 0f), new Vector4 (0f, 110f, 0f, 20f) );
			break;
		case "L_PALM BLACK":
			setSpriteBorder( target, new Vector3 (-107f, -22f, 0f), new Vector4 (0f, 93f, 0f, 37f) );
			break;
		case "L_PALM GOLD":
			setSpriteBorder( target, new Vector3 (-103f, -22f, 0f), new Vector4 (60f, 92f, 0f, 38f) );
			break;
		case "L_MIKI":
			setSpriteBorder( target, new Vector3 (-125f, -29f, 0f), new Vector4 (0f, 101f, 0f, 29f) );
			break;
		case "L_YURI":
			setSpriteBorder( target, new Vector3 (-90f, -30f, 0f), new Vector4 (0f, 102f, 0f, 28f) );
			break;
		case "L_MAI":
			setSpriteBorder( target, new Vector3 (-87f, -30f, 0f), new Vector4 (0f, 102f, 0f, 28f) );
			break;
		case "L_KYOU":
			setSpriteBorder( target, new Vector3 (-103f, -38f, 0f), new Vector4 (0f, 114f, 0f, 16f) );
			break;
		case "L_YURI BLACK":
			setSpriteBorder( target, new Vector3 (-125f, -55f, 0f), new Vector4 (0f, 135f, 0f, 0f) );
			break;
		case "L_YURI GOLD":
			setSpriteBorder( target, new Vector3 (-125f, -55f, 0f), new Vector4 (0f, 135f, 0f, 0f) );
			break;
		}
	}

	/// <summary>
	/// MakePixelPerfect runs first so the position and the 0.8 scale set afterwards are the values
	/// that remain on the sprite.
	/// </summary>
	private void setSpriteBorder( UISprite target, Vector3 position, Vector4 border )
	{
		target.MakePixelPerfect ();
		target.transform.localPosition = position;
		target.transform.localScale = new Vector3 ( 0.8f, 0.8f, 1f );
		target.border = border;
	}



	public void OnClickBtnChangeNick() {
	}

	public void OnClickBtnShowVSRecord() {
		
	}

	/// <summary>
	/// Refreshes only the nickname label from user data, so a nickname change can be shown without
	/// running OnShow again.
	/// </summary>
	public void OnChangeNickName()
	{
		m_lblNickName.text = BP2NetUser.Instance.nickName;
	}


	public void requestMyWorldRank() {
	}

	public void setMyWorldRank(int rank)
	{
		// Overwrites the 0 rank written in OnShow with the given rank using the same localized
		// format.
		m_lblWRCurRank.text = string.Format( Localization.Get("IN_LBL_RANK"), rank);
	}

	public void HSPLoadRanking( int index, int count )
	{
		// 현재 사용하지 않음.
	}
}
