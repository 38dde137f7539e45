/*
 * Shows a best-score popup. onInit localizes the title sprite, wires Confirm to close and Boast to
 * sharing, and hides the reward balloon once the boast reward has been claimed. Show formats the
 * score and displays the popup. Boasting first checks the network, then shares right away if
 * logged in; otherwise it initializes the Facebook SDK and logs in, and the login callback does
 * the share. The first share adds 2 jewels and saves the flag that keeps the reward from
 * repeating.
 */
using System;
using UnityEngine;
using Facebook.Unity;
public class CBestScore : CPopupManager.CPopupBase
{
	
	GameObject Btn_Confirm;
	GameObject Btn_Boast;
	UILabel Score_Num;
	GameObject LevelUp;
	UISprite Title;

	GameObject goRewardBoast;

	public CBestScore()
	{
		Init("BP2UI/Prefabs/BestScore_pop");
	}
	protected override void onInit()
	{
		Title = m_goWindow.transform.Find("Anchor_Center/01_Title").gameObject.GetComponent<UISprite> ();
		// The sprite name comes from the localization table, so each language can select its own
		// title image.
		Title.spriteName = Localization.Get ("txt_title_bestscore_");

		Transform Anchor_Center = m_goWindow.transform.Find("Anchor_Center");

		Btn_Confirm = Anchor_Center.Find("BtnConfirm").gameObject;
		Btn_Confirm.GetComponent<UIButton>().onClick.Add(new EventDelegate(onClickBtnClose));

		Btn_Boast = Anchor_Center.Find("BtnBoast").gameObject;
		Btn_Boast.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickBtnBoast));

		Score_Num = Anchor_Center.transform.Find("ScoreBox").Find("Score").gameObject.GetComponent<UILabel>();

		goRewardBoast = Btn_Boast.transform.Find ("Buloon").gameObject;
		// The flag is checked only here at init, so the balloon's visibility is not updated while
		// the popup is open.
		if(BP2NetUser.Instance.bFlagRewardBoast)
		{
			goRewardBoast.SetActive(false);
		}

		backToClose = true;

		base.onInit ();
	}

	public void Show(ulong bestscore)
	{
		BP2Net.Instance.AddLarvaCountImmediate();
		// For example, 1234567 displays as "1,234,567" and 0 as "0".
		Score_Num.text = string.Format("{0:#,###0}", bestscore);
		Show ();
	}
	public void OnClickBtnBoast()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			CAlert pop = new CAlert();
			pop.Show(Localization.Get("TITLE_NOTIFICATION"), Localization.Get("PM_LBL_CHECK_NETWORK"));
			return;
		}

		Debug.Log ("OnClickBtnBoast");                                                                                                                                                                              
		
		
		// There are three paths: initialize then log in, share now when logged in, or log in and
		// share from the callback.
		if (!FB.IsInitialized) {
			Debug.Log ("OnClickBtnBoast !FB.IsInitialized");
			FB.Init(CBInitFacebook, CBHideFacebook);
		}
		else if (FB.IsLoggedIn) {
			Debug.Log ("OnClickBtnBoast FB.ShareLink");
			Uri link=new Uri("http://studio.example/");
			Uri photoLink=new Uri("http://studio.example/mushihemesama/1.png");
			// The share text uses currentBestScore from the user data, not the value passed to
			// Show.
			FB.ShareLink(link,"BugPrincess : Gold Label","Score : " + BP2NetUser.Instance.currentBestScore,photoLink);

			// bFlagRewardBoast is saved with the jewels, so the 2-jewel reward is granted once per
			// saved game.
			if(!BP2NetUser.Instance.bFlagRewardBoast)
			{
				BP2NetUser.Instance.jewel += 2;
				BP2NetUser.Instance.bFlagRewardBoast = true;
				BP2NetUser.Instance.SaveGameData();
			}
		}
		else {
			Debug.Log ("OnClickBtnBoast !FB.IsLoggedIn");
			FB.ActivateApp();
			FB.LogInWithReadPermissions(null, CBLoginFacebook);
		}
	}
	//Initialize the Facebook SDK
	private void CBInitFacebook()
	{
		if (FB.IsInitialized)
		{
			Debug.Log ("FB Activate n Try Login");
			FB.ActivateApp();
			FB.LogInWithReadPermissions(null, CBLoginFacebook);
		}
		else
		{
			Debug.Log("Fail to Initialize the FB SDK");
		}
	}
	
	//Login Facebook
	private void CBLoginFacebook(IResult res)
	{
		Debug.Log ("FB Login n ShareLink");
		Uri link=new Uri("http://studio.example/");
		Uri photoLink=new Uri("http://studio.example/mushihemesama/1.png");
		FB.ShareLink(link,"BugPrincess : Gold Label","Score : " + BP2NetUser.Instance.currentBestScore,photoLink);

		if(!BP2NetUser.Instance.bFlagRewardBoast)
		{
			BP2NetUser.Instance.jewel += 2;
			BP2NetUser.Instance.bFlagRewardBoast = true;
			BP2NetUser.Instance.SaveGameData();
		}
	}

	/// <summary>
	/// Freezes game time while the SDK reports the game hidden and restores normal speed when it is
	/// shown again.
	/// </summary>
	private void CBHideFacebook(bool isGamwShown)
	{
		if (!isGamwShown)
		{
			Time.timeScale = 0f;
		}
		else
		{
			Time.timeScale = 1f;
		}
	}
}
