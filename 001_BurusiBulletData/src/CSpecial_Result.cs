/*
 * Fills the post-match result popup for a special match. onInit caches its labels and fills them
 * from the local player's profile, amber counts and play result, then raises the camera music and
 * asks the server to refresh user data. onSpecialMatchRanking is public and takes the match
 * ranking later, filling the real-time rank board from the cached labels and rank boxes. So onInit
 * must have run before ranking data arrives.
 */
using UnityEngine;

public class CSpecial_Result : CPopupManager.CPopupBase
{
	private AudioSource 				BGM;

	private UISprite 					Char_Img_1P;
	private UILabel 					Level_1p;
	private UILabel 					Nick_1p;

	private UILabel[] 					Amber = new UILabel[4];
	private UILabel 					Bonus_Num;
	private UILabel 					Main_Score;

	private UILabel 					currentRank;
	private UILabel 					RankScore;

	private GameObject[] 				RankBox = new GameObject[3];

	private SimpleJSON.JSONNode			matchInfo = null;

	public CSpecial_Result()
	{
		Init("BP2UI/Prefabs/Special_Result");
	}

	protected override void onInit()
	{
		// Only cameras named exactly "Camera" are touched. Their AudioSource plays at 30% of the
		// player's BGM volume, e.g. a volumeBgm of 0.5 gives 0.15.
		foreach(Camera cam in Camera.allCameras)
		{
			if(string.Compare(cam.name, "Camera") == 0)
			{
				cam.GetComponent<AudioSource>().volume = BP2NetUser.Instance.volumeBgm * 0.3f;
				cam.GetComponent<AudioSource>().Play();
			}
		}

		if(BGM == null) { BGM = GameObject.Find("BGM").gameObject.GetComponent<AudioSource>(); }
		// The "BGM" object is not scaled. It is set to a fixed 0.3 when the effect volume is above
		// zero and muted otherwise.
		BGM.volume           = (BP2NetUser.Instance.volumeEffect > 0.0f) ? 0.3f : 0.0f;

		Transform mytransform = m_goWindow.transform.Find("01_Amber_Score");

		Char_Img_1P = mytransform.Find("User_Frame/Img_User").gameObject.GetComponent<UISprite>();
		Level_1p = mytransform.Find("User_Frame/Level").gameObject.GetComponent<UILabel>();
		Nick_1p = mytransform.Find("Box1/1P_Nick").gameObject.GetComponent<UILabel>();
		// Player portraits use the small-sprite naming rule "S_" plus the character's ename from
		// the character table.
		Char_Img_1P.spriteName = "S_" + BP2Net.Instance.tblCharacter["Characters"][BP2NetUser.Instance.currentCharacter]["ename"];
		Level_1p.text = BP2NetUser.Instance.level.ToString();
		Nick_1p.text  = BP2NetUser.Instance.nickName;
		mytransform.Find("Box1/FlagBox/Flag").GetComponent<UISprite>().spriteName = BP2NetUser.Instance.strCountryCode;

		for (int i = 0; i < Amber.Length; i++) {
			Amber[i] = mytransform.Find("Amber" + i.ToString() + "/Num").gameObject.GetComponent<UILabel>();
		}

		// "{0:#,###0}" adds group separators and keeps at least one digit. For example, 1234567
		// shows as "1,234,567" and 0 shows as "0".
		Amber[0].text = string.Format("{0:#,###0}", CGameData.Instance.m_1P.m_nAmber1);
		Amber[1].text = string.Format("{0:#,###0}", CGameData.Instance.m_1P.m_nAmber2);
		Amber[2].text = string.Format("{0:#,###0}", CGameData.Instance.m_1P.m_nAmber3);
		Amber[3].text = string.Format("{0:#,###0}", CGameData.Instance.m_1P.m_nAmber4);

		Bonus_Num = mytransform.Find("Box2").Find("Bonus_Num").gameObject.GetComponent<UILabel>();
		Bonus_Num.text = string.Format("{0:#,###0}", CCarrier.Instance.playResult.obtainGold);
		Main_Score = mytransform.Find("Box2").Find("Score_Main").gameObject.GetComponent<UILabel>();
		Main_Score.text = string.Format("{0:#,###0}", CCarrier.Instance.playResult.score);

		// The second half of the window is the real-time ranking board. From here on, mytransform
		// points at that panel instead.
		mytransform = m_goWindow.transform.Find("02_realTimeRank");

		currentRank = mytransform.Find("M_Board/Rank").gameObject.GetComponent<UILabel>();
		RankScore = mytransform.Find("M_Board/Score").gameObject.GetComponent<UILabel>();

		for (int i = 0; i < RankBox.Length; i++) {
			RankBox[i] = mytransform.Find("RankBox" + i.ToString()).gameObject;
		}

		// request userinfo
		BP2Net.Instance.RefreshUserData(-1, null);

		base.onInit();
	}

	/// <summary>
	/// ranking is the ordered top list and myRank is the local player's entry, which may be null.
	/// </summary>
	public void onSpecialMatchRanking(int matchIdx, int group, SimpleJSON.JSONArray ranking, SimpleJSON.JSONNode myRank) {

		foreach( SimpleJSON.JSONNode node in BP2Net.Instance.specialMatchInfo["list"].AsArray ) {
			if(node["idx"].AsInt == matchIdx ) {
				break;
			}
		}

		// With an empty ranking, nothing changes. The no-data label and board keep whatever state
		// the prefab gave them.
		if(ranking.Count > 0 ) {
			m_goWindow.transform.Find("02_realTimeRank/LblNoData").gameObject.SetActive(false);
			m_goWindow.transform.Find("02_realTimeRank/M_Board").gameObject.SetActive(true);

			// A null myRank leaves the player's own rank and score labels unchanged, while the top
			// list below is still filled.
			if(myRank != null) {
				currentRank.text = string.Format(Localization.Get("IN_LBL_RANK"), myRank["rank"].AsInt);
				RankScore.text = string.Format("{0:#,###0}" , myRank["score"].AsUInt64);
			}

			// At most three entries are shown, matching the three RankBox slots. A list of 10
			// fills slots 0 to 2.
			int rankJcount = ranking.Count;
			if(rankJcount > 3) rankJcount = 3;



			for (int i = 0; i < rankJcount; i++) {
				RankBox[i].SetActive(true);
				RankBox[i].transform.Find("Flag").gameObject.GetComponent<UISprite>().spriteName = ranking[i]["countryCode"].Value;
				RankBox[i].transform.Find("Nickname").gameObject.GetComponent<UILabel>().text = ranking[i]["nickName"].Value;
				RankBox[i].transform.Find("Score").gameObject.GetComponent<UILabel>().text = string.Format("{0:#,###0}" , ranking[i]["score"].AsInt);
				RankBox[i].transform.Find("User_Img").gameObject.GetComponent<UISprite>().spriteName = "S_" + BP2Net.Instance.tblCharacter["Characters"][ranking[i]["chIdx"].AsInt]["ename"];
			}
		}

	}
}
