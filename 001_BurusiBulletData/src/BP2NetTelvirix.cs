/*
 * Handles the game's server traffic and in-app purchases. Each Send method builds a JSON request
 * whose "ifid" field names the packet, stores it in strPacketSend and starts the SendPacket
 * coroutine. SendPacket encrypts the request, posts it, decrypts the reply and passes it to the
 * Receive method that matches the reply's "ifid". Some replies start further requests: a load
 * reply sends the confirm request, and a score update can fetch the overall rank list, then the
 * national rank list, and then open the ranking screen. State that spans these steps is kept in
 * fields here and mostly in the BP2NetUser singleton; the class also registers six consumable
 * store products in Awake and credits jewels in ProcessPurchase.
 */
using System;
using UnityEngine;
using System.Collections;
using SolteZo;
using SeedCs;
using UnityEngine.Purchasing;

using SimpleJSON;					// for Json

/// <summary>
/// Implements IStoreListener so that UnityPurchasing.Initialize can take this component and call it
/// back when the store initializes and when purchases complete.
/// </summary>
public class BP2NetTelvirix : MonoBehaviour , IStoreListener{

	/// <summary>
	/// Cached singleton instance, filled on first use of Instance.
	/// </summary>
	private static BP2NetTelvirix _instance;

	/// <summary>
	/// Holds the request body for the next SendPacket run. Every Send method overwrites it before
	/// it starts the coroutine.
	/// </summary>
	private string strPacketSend;
	/// <summary>
	/// Callers set this to 1 so that the server-time reply runs CheckAttendance. It goes back to 0
	/// only when today's reward has already been taken.
	/// </summary>
	public int purposeCheckTime = 0;

	/// <summary>
	/// Server user id read from the downloaded save data; the confirm request sends it as "userid".
	/// </summary>
	private int		uid_new;
	/// <summary>
	/// Downloaded save string, kept from the load reply until the confirm reply writes it to
	/// savegame.dat.
	/// </summary>
	private string	strTempSaveData;

	/// <summary>
	/// When true, a finished best-score update goes on to fetch the rank lists.
	/// </summary>
	public bool bFlagShowRank = false;
	public JSONNode jRankAll;
	public JSONNode jRankNation;

	/// <summary>
	/// When true, a successful mail-list reply opens the gift case. The flag is cleared after every
	/// successful mail-list reply.
	/// </summary>
	public bool bFlagOpenMailList = false;
	public JSONArray jArrayMail;
	/// <summary>
	/// Gift case window that receives ReceiveMailComplete when a mail-receive reply succeeds; it is
	/// set only by the mail-list reply.
	/// </summary>
	public CGiftCase	csMail = null;
	/// <summary>
	/// Number of the mail in the last receive request, with all bits set until the first one. The
	/// success handler passes it back to csMail.
	/// </summary>
	public ulong idxMail = 0xFFFFFFFFFFFFFFFF; 

	/// <summary>
	/// Coupon code that SendCoupon adds to its URL.
	/// </summary>
	private string	strCoupon;

	/// <summary>
	/// Receipt text that SendReceipt posts as UTF-8 bytes.
	/// </summary>
	public string strReceipt;


	// IAP..........
	private string[] strInappIDs = { "bp_jewel_1", "bp_jewel_2", "bp_jewel_3",
										"bp_jewel_4", "bp_jewel_5", "bp_jewel_6" };

	// instance
	public static BP2NetTelvirix Instance
	{
		// Reuses a component already in the scene if there is one. Otherwise it creates a
		// persistent GameObject tagged "singleton"; Unity throws if that tag is not defined in the
		// project.
		get {
			if (!_instance)
            {
				_instance = FindObjectOfType(typeof(BP2NetTelvirix)) as BP2NetTelvirix;
                if (!_instance) 
                {
                    GameObject go = new GameObject { name = "BP2NetTelvirix", tag = "singleton" };
                    _instance = go.AddComponent(typeof(BP2NetTelvirix)) as BP2NetTelvirix;
                    DontDestroyOnLoad(go);
                }
			}

			return _instance;
		}
	}

	// awake
	void Awake() {
		// Store setup starts here, so m_Controller stays null until OnInitialized is called back.
		InitUnityInapp();

	}

	/// <summary>
	/// Signs in only when no user is authenticated. On success it sets the auto-login flag and
	/// saves it; a failed sign-in changes nothing.
	/// </summary>
	public void SocialLogin()
	{
		if( !Social.localUser.authenticated ){
			Social.localUser.Authenticate((bool success) => {
				if (!success) return;
				BP2NetUser.Instance.bFlagAutoLoginGoogle = true;
				BP2NetUser.Instance.SaveGameData();
			});
		}
	}
	
	// Send ..
	IEnumerator SendPacket()
	{
		Debug.Log ( "====== SendPacket ======" );
		Debug.Log ( strPacketSend );

		// The JSON text is encrypted with SEED.Encrypt, and the encrypted string goes out as UTF-8
		// bytes in the request body.
		string	strEn = SEED.Encrypt( strPacketSend );
		byte[]	btSend = System.Text.Encoding.UTF8.GetBytes( strEn );

		string strTByte = System.Text.Encoding.UTF8.GetString( btSend );
		string strTDe = SEED.Decrypt( strTByte );

		// The base address comes from the GAME_SERVER environment variable, with a default host if
		// it is not set. Because a byte body is given, WWW sends a POST.
		WWW receive = new WWW((Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://game-server.example") + "/Games/BugPrincess.aspx", btSend);
		yield return receive;
		// On a transport error, only the save, load, rank-list, mail-list and mail-receive packets
		// show the network alert; the other packets fail quietly. The connecting indicator is
		// hidden in every case.
		if (!string.IsNullOrEmpty (receive.error)) 
		{
			string[] strPacketID = { "BP_SAVESAVEDATA", "BP_REQSAVEDATA", "BP_RANKLIST", "BP_MAILLIST", "BP_MAILRECV" };
			// This re-reads strPacketSend after the wait, so it holds whichever request was stored
			// last.
			JSONNode jPKSend = JSONNode.Parse( strPacketSend );
			string strID = jPKSend[ "ifid" ];

			for( int i = 0; i < strPacketID.Length ; i ++ )
			{
				if( strID.Equals( strPacketID[ i ] ) )
				{
					CAlert alert = new CAlert( );
					alert.Show( Localization.Get( "TITLE_NOTIFICATION" ), Localization.Get( "PM_LBL_CHECK_NETWORK" ) );
					alert = null;

					break;
				}
			}

			CConnectingIndicator.Instance.Hide();
		} 
		else 
		{
			Debug.Log ( "==== NetWork Packet Receive" );
			
			// The reply is read as UTF-8, decrypted and parsed, and its "ifid" chooses the
			// handler. Replies with an unknown id are ignored.
			string strByte = System.Text.Encoding.UTF8.GetString( receive.bytes );
			string strReceive = SEED.Decrypt( strByte );
			Debug.Log ( "[ Receive Packet ]\n" + strReceive );
			
			JSONNode	jReceive = JSONNode.Parse( strReceive );
			string		strPacketID = jReceive[ "ifid" ];
			
			if( strPacketID.Equals( "BP_REQUSERID" ) ){
				ReceiveRequestUserID( jReceive );
			}
			else if( strPacketID.Equals( "BP_REGNICKNAME" ) ){
				ReceiveRequestRegNickname( jReceive );
			}
			else if( strPacketID.Equals( "BP_REQTIME" ) ){
				ReceiveRequestServerTime( jReceive );
			}
			else if( strPacketID.Equals( "BP_SAVESAVEDATA" ) ){
				ReceiveRequestSaveGame( jReceive );
			}
			else if( strPacketID.Equals( "BP_REQSAVEDATA" ) ){
				ReceiveRequestLoadGame( jReceive );
			}
			else if( strPacketID.Equals( "BP_CONSAVEDATA" ) ){
				ReceiveRequestConfirmLoadSaveData( jReceive );
			}
			else if( strPacketID.Equals( "BP_UPDATESCORE" ) ){
				ReceiveRequestUpdateBestScore( jReceive );
			}
			else if( strPacketID.Equals( "BP_RANKLIST" ) ){
				ReceiveRequestAllRankList( jReceive );
			}
			else if( strPacketID.Equals( "BP_NAT_RANKLIST" ) ){
				ReceiveRequestNationRankList( jReceive );
			}
			else if( strPacketID.Equals( "BP_MAILLIST" ) ){
				ReceiveRequestMailList( jReceive );
			}
			else if( strPacketID.Equals( "BP_MAILRECV" ) ){
				ReceiveRequestMailReceive( jReceive );
			}
		}
	}
	
	// [ Request ) unique user AID
	public void SendRequestUserID( )
	{
		JSONClass jSend = new JSONClass();
		
		jSend[ "ifid" ] = "BP_REQUSERID";
		// Sends the client-side id; the reply carries the numeric server id.
		jSend[ "stuserid" ] = BP2NetUser.Instance.strUID_Client;

		strPacketSend = jSend.ToString();

		StartCoroutine( "SendPacket" );
	}
	
	// [ Receive ) unique user ID
	private void ReceiveRequestUserID( JSONNode jReceive )
	{
		int res = jReceive[ "result" ].AsInt;
		// Only a result of 1 counts as success, here and in every other Receive method.
		if( res == 1 )
		{
			BP2NetUser.Instance.uid_Server = jReceive[ "userid" ].AsInt;
			BP2NetUser.Instance.SaveGameData();
		}
	}
	
	// [ Request ) register nickname
	public void SendRequestRegNickname( )
	{
		JSONClass jSend = new JSONClass();

		jSend[ "ifid" ] = "BP_REGNICKNAME";
		jSend[ "userid" ].AsInt = BP2NetUser.Instance.uid_Server;
		jSend[ "nation" ] = BP2NetUser.Instance.strCountryCode;
		jSend[ "nickname" ] = BP2NetUser.Instance.nickName;

		strPacketSend = jSend.ToString();

		StartCoroutine( "SendPacket" );
	}
	
	/// <summary>
	/// On failure it clears the nickname, reloads the country code for the nickname popup, shows
	/// the popup and saves the cleared name.
	/// </summary>
	private void ReceiveRequestRegNickname( JSONNode jReceive )
	{
		int res = jReceive[ "result" ].AsInt;
		if( res == 1 )
		{
			BP2NetUser.Instance.SaveGameData();
		}
		else
		{
			BP2NetUser.Instance.nickName = string.Empty;
			CPopSetNickName		popup = new CPopSetNickName( );
			popup.m_goIntro = this.gameObject;
			BP2NetUser.Instance.loadCountry( );
			popup.m_strCode = BP2NetUser.Instance.strCountryCode;
			popup.Show();
			popup = null;
			BP2NetUser.Instance.SaveGameData();
		}
	}
	
	// [ Request ] server time
	public void SendRequestServerTime( )
	{
		JSONClass jSend = new JSONClass();
		
		jSend[ "ifid" ] = "BP_REQTIME";
		jSend[ "userid" ].AsInt = BP2NetUser.Instance.uid_Server;

		strPacketSend = jSend.ToString();
		
		StartCoroutine( "SendPacket" );
	}
	
	// [ Receive ] server time
	private void ReceiveRequestServerTime( JSONNode jReceive )
	{
		int result = jReceive[ "result" ].AsInt;
		if( result == 1 )
		{
			// curtime is a count of seconds since the Unix epoch, and it is read through AsInt.
			long stime = jReceive[ "curtime" ].AsInt;
			Debug.Log ( "[ ServerTime ] : " + stime );

			DateTime startTime = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc ) ;
			
			// Splits the seconds into days, hours, minutes and seconds for a TimeSpan. For
			// example, 90061 gives 1 day, 1 h, 1 min and 1 s, and adding that to 1970-01-01 UTC
			// gives 1970-01-02 01:01:01.
			int Rday = (int)(stime / (3600 * 24));
			stime %= (3600 * 24) ;
			int Rhour = (int)(stime / 3600);
			stime %= 3600 ;
			int Rmin = (int)(stime / 60);
			int Rsec = (int)(stime % 60);
			
			TimeSpan span = new TimeSpan( Rday, Rhour, Rmin, Rsec );

			// The time reply leads to the attendance check only when purposeCheckTime is 1.
			if( purposeCheckTime == 1 ){
				CheckAttendance( startTime.Add( span ) );
			}
		}
		else
		{
			Debug.Log ( "이럴땐 어떻하지??" );
		}
	}
	
	private void CheckAttendance( DateTime dtCurrent )
	{
		DateTime dtLastAttendance = BP2NetUser.Instance.timeAttendance;

		// If the date matches the last attendance date, no reward is given and the reward flag is
		// cleared.
		if( dtCurrent.Year == dtLastAttendance.Year && dtCurrent.Month == dtLastAttendance.Month && dtCurrent.Day == dtLastAttendance.Day )
		{
			// today already checked attendance reward
			purposeCheckTime = 0;
			BP2NetUser.Instance.bFlagRewardAttendance = false;
		}
		else
		{
			// not today
			TimeSpan compare = dtCurrent.Date - dtLastAttendance.Date;
			// Both dates drop their time of day, so only whole calendar days are compared.
			TimeSpan oneday = new TimeSpan( 1, 0, 0, 0 );
			// A gap of more than one day resets the streak to 1. A gap of exactly one day adds
			// one, and 8 wraps to 1. For example, last attendance on the 3rd and now the 5th gives
			// 2 days, so the streak becomes 1; a streak of 7 on the next day becomes 1.
			if( compare > oneday )
				BP2NetUser.Instance.countAttendance = 1;
			else
			{
				BP2NetUser.Instance.countAttendance ++;
				if( BP2NetUser.Instance.countAttendance > 7 )
					BP2NetUser.Instance.countAttendance = 1;
			}

			// Records today as the attendance date, raises the reward flag and clears the boast
			// flag.
			BP2NetUser.Instance.timeAttendance = dtCurrent;
			BP2NetUser.Instance.bFlagRewardAttendance = true;
			BP2NetUser.Instance.bFlagRewardBoast = false;

			JSONNode jTable = BP2Net.Instance.tblAttendance;
			// countAttendance runs from 1 to 7 and picks rows 0 to 6 of tblAttendance.
			int i = BP2NetUser.Instance.countAttendance - 1;
			int typeR = jTable[ i ][ "typeReward" ].AsInt;
			int amountR = jTable[ i ][ "amountReward" ].AsInt;
			// Type 2 adds gold, type 3 adds jewels and types 5 to 8 add to item inventory slots 0
			// to 3. Types 1, 4 and any other value add nothing here.
			switch( typeR )
			{
			case 1:
				break;
			case 2:
				BP2NetUser.Instance.gold += amountR;
				break;
			case 3:
				BP2NetUser.Instance.jewel += amountR;
				break;
			case 4:
				break;
			case 5: case 6: case 7: case 8:
				// For example, typeR 7 adds amountR to itemInventory[2].
				BP2NetUser.Instance.itemInventory[ typeR - 5 ].amount += amountR;
				break;
			}

			BP2NetUser.Instance.SaveGameData();

			CPopAttendance popup = new CPopAttendance();
			popup.Show();
			popup = null;
		}
	}
	
	// [ Request ) save game
	public void SendRequestSaveGame() 
	{
		// When offline, CheckNetworkState shows its alert and nothing is sent or shown here.
		if( !CheckNetworkState() ){
			return;
		}

		CConnectingIndicator.Instance.Show();

		// Authenticates on every save to get Social.localUser.id, which is sent as the account
		// key. If sign-in fails, the indicator is hidden and nothing is sent.
		Social.localUser.Authenticate( ( bool success ) => {
			if (success)
			{
				JSONClass jSend = new JSONClass();
				jSend[ "ifid" ] = "BP_SAVESAVEDATA";
				jSend[ "userid" ].AsInt = BP2NetUser.Instance.uid_Server;
				jSend[ "mailid" ] = "googlesocialID1";
				jSend[ "mailid" ] = Social.localUser.id;

				// The contents of savegame.dat are sent exactly as they were read.
				string strEn = CFileManager.readStringFromFile( "savegame.dat" );
				string strSaveData = strEn;

				jSend[ "savedata" ] = strSaveData;

				strPacketSend = jSend.ToString();
				
				StartCoroutine( "SendPacket" );
			}
			else
			{
				CConnectingIndicator.Instance.Hide();
			}
		});
	}
	
	private void ReceiveRequestSaveGame( JSONNode jReceive )
	{
		int result = jReceive[ "result" ].AsInt;

		CAlert alert = new CAlert();
		string strTitle = Localization.Get( "LB_DATASAVE" );
		string strDesc = "Save Fail";
		// On success it resets local game data and shows an alert that restarts the app. The plain
		// alert below is shown on both paths, with "Save Fail" on failure.
		if( result == 1 ) {
			strDesc = BP2Net.Instance.GetLangText( 319 );
			BP2NetUser.Instance.CreateInitGameData( );
			CPopupManager.Instance.ShowAlertAndRestartApp( strTitle, strDesc );
		}
		alert.Show( strTitle, strDesc );
		alert = null;
		
		CConnectingIndicator.Instance.Hide();
	}
	
	public void SendRequestLoadGame()  
	{
		if( !CheckNetworkState() ){
			return;
		}

		CConnectingIndicator.Instance.Show();
		
		// Same sign-in step as the save: the social id names the account whose save is fetched.
		Social.localUser.Authenticate( ( bool success ) => {
			if (success)
			{
				JSONClass jSend = new JSONClass();
				jSend[ "ifid" ] = "BP_REQSAVEDATA";
				jSend[ "mailid" ] = "googlesocialID1";
				jSend[ "mailid" ] = Social.localUser.id;
				
				strPacketSend = jSend.ToString();

				StartCoroutine( "SendPacket" );
			}
			else
			{
				CConnectingIndicator.Instance.Hide();
			}
		});
	}
	
	private void ReceiveRequestLoadGame( JSONNode jReceive )
	{
		int result = jReceive[ "result" ].AsInt;
		
		// On success the raw save string is kept, and a decrypted copy made with CAES256.dec is
		// used only to read uid_Server before asking the server to confirm. Nothing is written to
		// disk at this point.
		if( result == 1 )
		{
			string strSaveData = jReceive[ "savedata" ];
			string strDe = strSaveData;
			strTempSaveData = strDe;

			JSONNode jSaveData = JSON.Parse( CAES256.dec( strSaveData ) );
			uid_new = jSaveData[ "uid_Server" ].AsInt;

			SendRequestConfirmLoadSaveData();
		}
		else
		{
			CAlert alert = new CAlert();
			string strTitle = Localization.Get( "LB_DATALOAD" );
			string strDesc = BP2Net.Instance.GetLangText( 321 );
			alert.Show( strTitle, strDesc );
			alert = null;
		}

		// The indicator is hidden here even on success, while the confirm request is still
		// running.
		CConnectingIndicator.Instance.Hide();
	}
	
	// [ Request ) confirm load save data
	void SendRequestConfirmLoadSaveData()
	{
		JSONClass jSend = new JSONClass();
		
		jSend[ "ifid" ] = "BP_CONSAVEDATA";
		// userid is the account from the downloaded save, and deluserid is the account this device
		// uses now.
		jSend[ "userid" ].AsInt = uid_new;
		jSend[ "deluserid" ].AsInt = BP2NetUser.Instance.uid_Server;
		
		strPacketSend = jSend.ToString();

		StartCoroutine( "SendPacket" );
	}
	
	// [ Receive ) confirm load save data
	private void ReceiveRequestConfirmLoadSaveData( JSONNode jReceive )
	{
		int result = jReceive[ "result" ].AsInt;

		CAlert alert = new CAlert();
		string strTitle = Localization.Get( "LB_DATALOAD" );
		string strDesc = "초기값";
		if( result == 1 ) {
			strDesc = BP2Net.Instance.GetLangText( 320 );
			// Only after the confirm succeeds is the downloaded save written over savegame.dat and
			// loaded.
			CFileManager.writeStringToFile( strTempSaveData, "savegame.dat" );
			BP2NetUser.Instance.LoadGameData( );
		}
		else	
		{
			strDesc = BP2Net.Instance.GetLangText( 321 );
			Debug.Log ( "뭔가 잘못됐다. [ ReceiveLoadGame ]" );
			Debug.Log ( jReceive.ToString() );
		}
		alert.Show( strTitle, strDesc );
		alert = null;
	}
	
	// [ Request ) save game to server _ Best Scroe
	public void SendRequestUpdateBestScore()
	{
		JSONClass jSend = new JSONClass();

		jSend[ "ifid" ] = "BP_UPDATESCORE";
		jSend[ "userid" ].AsInt = BP2NetUser.Instance.uid_Server;
		jSend[ "score" ].AsInt = BP2NetUser.Instance.currentBestScore;
		
		strPacketSend = jSend.ToString();

		StartCoroutine( "SendPacket" );
	}
	
	private void ReceiveRequestUpdateBestScore( JSONNode jReceive )
	{
		int result = jReceive[ "result" ].AsInt;
		if( result == 1 )
		{
		}
		else	
		{
			Debug.Log ( "뭔가 잘못됐다. [ ReceiveRequestUpdateBestScore ]" );
			Debug.Log ( jReceive.ToString() );
		}

		// The rank fetch runs whatever the update result was, provided bFlagShowRank is set.
		if( bFlagShowRank ){
			SendRequestAllRankList();
		}
	}
	
	/// <summary>
	/// Starts the chain: overall list, then national list, then the ranking screen.
	/// </summary>
	public void SendRequestAllRankList()
	{
		if( !CheckNetworkState() ){
			return;
		}
		
		JSONClass jSend = new JSONClass();
		
		jSend[ "ifid" ] = "BP_RANKLIST";
		jSend[ "userid" ].AsInt = BP2NetUser.Instance.uid_Server;
		
		strPacketSend = jSend.ToString();
		
		StartCoroutine( "SendPacket" );
	}

	private void ReceiveRequestAllRankList( JSONNode jReceive )
	{
		int result = jReceive[ "result" ].AsInt;
		if( result == 1 ){
			// Keeps the whole reply and then asks for the national list.
			jRankAll = jReceive;
			SendRequestNationRankList();
		}
		else{
			Debug.Log ( "뭔가 잘못됐다. [ ReceiveRequestAllRankList ]" );
			Debug.Log ( jReceive.ToString() );
		}
	}
	
	public void SendRequestNationRankList()
	{
		JSONClass jSend = new JSONClass();
		
		jSend[ "ifid" ] = "BP_NAT_RANKLIST";
		jSend[ "userid" ].AsInt = BP2NetUser.Instance.uid_Server;
		jSend[ "nation" ] = BP2NetUser.Instance.strCountryCode;
		
		strPacketSend = jSend.ToString();
		
		StartCoroutine( "SendPacket" );
	}
	
	private void ReceiveRequestNationRankList( JSONNode jReceive )
	{
		int result = jReceive[ "result" ].AsInt;
		if( result == 1 ){
			jRankNation = jReceive;

			// The screen changes only after both lists have been stored.
			CSceneManager scene = SolteZo.CSolteZo.Instance.sceneManager as  CSceneManager;
			scene.DoNextScreen( "RankingList" );
		}
		else{
			Debug.Log ( "뭔가 잘못됐다. [ ReceiveRequestNationRankList ]" );
			Debug.Log ( jReceive.ToString() );
		}
		// Hides the indicator on both paths, which ends the rank chain.
		CConnectingIndicator.Instance.Hide();
	}
	
	public void SendRequestMailList( )
	{
		if( !CheckNetworkState() ){
			return;
		}
		
		JSONClass jSend = new JSONClass();
		jSend[ "ifid" ] = "BP_MAILLIST";
		jSend[ "userid" ].AsInt = BP2NetUser.Instance.uid_Server;
		strPacketSend = jSend.ToString();

		StartCoroutine( "SendPacket" );
	}
	
	private void ReceiveRequestMailList( JSONNode jReceive )
	{
		int result = jReceive[ "result" ].AsInt;
		if( result == 1 ){
			// Stores the "maillist" array from the reply.
			jArrayMail = jReceive[ "maillist" ].AsArray;
			
			if( bFlagOpenMailList == true ){
				csMail = new CGiftCase();
				csMail.Show();
			}
			
			bFlagOpenMailList = false;
		}
		else{
			Debug.Log ( "뭔가 잘못됐다. [ ReceiveRequestMailList ]" );
			Debug.Log ( jReceive.ToString() );
		}
	}
	
	public void SendRequestMailReceive( ulong _idxMail )
	{
		if( !CheckNetworkState() ){
			return;
		}

		// The index is stored before sending so that the reply handler can tell csMail which mail
		// was received.
		idxMail = _idxMail;
		
		JSONClass jSend = new JSONClass();
		jSend[ "ifid" ] = "BP_MAILRECV";
		jSend[ "userid" ].AsInt = BP2NetUser.Instance.uid_Server;
		jSend[ "mailno" ] = idxMail.ToString();

		strPacketSend = jSend.ToString();
		
		StartCoroutine( "SendPacket" );
	}
	
	public void ReceiveRequestMailReceive( JSONNode jReceive )
	{
		int result = jReceive[ "result" ].AsInt;
		if( result == 1 ){
			csMail.ReceiveMailComplete( idxMail );
			result = 0;
		}
		else{
			Debug.Log ( "뭔가 잘못됐다. [ ReceiveRequestMailReceive ]" );
			Debug.Log ( jReceive.ToString() );
		}
	}
	
	public void SendRequestCoupon( string _str )
	{
		if( !CheckNetworkState() ){
			return;
		}
		
		// SendCoupon reads the code from strCoupon when it runs.
		strCoupon = _str;
		StartCoroutine( "SendCoupon" );
	}
	
	IEnumerator SendCoupon()
	{
		// The code is added to the query string as given. The base address comes from GAME_SERVER,
		// with a default if it is not set.
		string strurl = (Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://203.0.113.10:33364") + "/GameData/CouponCheck.aspx?coupon=";
		string strPost = strurl + strCoupon;
		
		WWW	receive = new WWW( strPost );
		
		Debug.Log ( "Send Coupon : " + strPost );
		
		yield return receive;
		
		string strReceive = System.Text.Encoding.UTF8.GetString( receive.bytes );
		// The reply body is compared as plain text. "OK01" grants 20 jewels and a level-1 mini pet
		// of type 6, saves, and shows the reward popup.
		if( strReceive.Equals( "OK01" ) )
		{
			BP2NetUser.Instance.bFlagDisplayRewardCoupon = false;
			BP2NetUser.Instance.strRetCoupon = "OK01";
			BP2NetUser.Instance.jewel += 20;

			BP2NetUser.MiniPet mpet = new BP2NetUser.MiniPet();
			mpet.type = 6;
			mpet.level = 1;
			mpet.idx = 1;
			mpet.point = 0;
			BP2NetUser.Instance.miniPetInventory.Add( mpet );
			mpet = null;

			BP2NetUser.Instance.SaveGameData();
			
			CPopRewardCoupon	popup = new CPopRewardCoupon();
			popup.Show();
			popup = null;
		}
		else{
			CAlert alert = new CAlert();
			string strTitle = BP2Net.Instance.GetLangText( 283 );
			string strDesc = strReceive;
			
			// Known error codes map to localized or fixed texts; any other reply is shown as it
			// is.
			if( strReceive.Equals( "ERR01" ) ) {
				strDesc = "일반 에러";
			}
			else if( strReceive.Equals( "ERR02" ) ) {
				strDesc = BP2Net.Instance.GetLangText( 315 );
			}
			else if( strReceive.Equals( "ERR03" ) ) {
				strDesc = BP2Net.Instance.GetLangText( 316 );
			}
			else if( strReceive.Equals( "ERR04" ) ) {
				strDesc = BP2Net.Instance.GetLangText( 317 );
			}
			else if( strReceive.Equals( "ERR99" ) ) {
				strDesc = BP2Net.Instance.GetLangText( 318 );
			}
			else if( strReceive.Equals( "ERR98" ) ) {
				strDesc = "알 수 없는 에러";
			}
			
			alert.Show( strTitle, strDesc );
			alert = null;
		}
		
		Debug.Log ( strReceive );
	}
	
	IEnumerator SendReceipt()
	{
		byte[] btSend = System.Text.Encoding.UTF8.GetBytes( strReceipt );
		WWW	receive = new WWW( "http://203.0.113.11:8199/VerifyServer/Google201605.aspx", btSend);
		yield return receive;
		
		// The reply is only logged; the verify result changes no game data here.
		if (!string.IsNullOrEmpty (receive.error)) 
		{
			Debug.Log ( "====== Network Packet Error" );
			Debug.Log ( receive.error );
		} 
		else 
		{
			Debug.Log ( "==== NetWork Packet Receive" );
			
			string strByte = System.Text.Encoding.UTF8.GetString( receive.bytes );
			Debug.Log ( "[ Receive Packet ]\n" + strByte );
		}
	}
	
	/// <summary>
	/// Posts whatever is currently in strReceipt.
	/// </summary>
	public void RequestSendReceipt( )
	{
		StartCoroutine( "SendReceipt" );
	}

	#region Unity Purchasing

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Keeps the controller, which BuyInappItem and GetItemPrice need.
		m_Controller = controller;
		m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
	}

	public void OnPurchaseFailed( Product item, PurchaseFailureReason r )
	{
	}

	public void OnInitializeFailed(UnityEngine.Purchasing.InitializationFailureReason error)
	{
		Debug.Log ( error );
	}
	
	private void InitUnityInapp()
	{
		var module = StandardPurchasingModule.Instance();
		var builder = ConfigurationBuilder.Instance(module);
		
		// Registers every id in strInappIDs as a consumable, in array order.
		for( int i = 0; i < strInappIDs.Length; i++ ){
			builder.AddProduct( strInappIDs[ i ], ProductType.Consumable );
		}
		
		UnityPurchasing.Initialize( this, builder );
	}

	public IStoreController m_Controller;
	private IAppleExtensions m_AppleExtensions;

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		// The jewels credited come from BP2NetUser.iapBuyJewel, which is set before the purchase,
		// not from the product id. It is zeroed after crediting, so a repeated callback adds
		// nothing.
		Debug.Log ( "Purchase OK: " + e.purchasedProduct.definition.id);
		Debug.Log ( "Receipt: " + e.purchasedProduct.receipt);

		try
		{
			//	check receipt
			var validator = new UnityEngine.Purchasing.Security.CrossPlatformValidator(
				UnityEngine.Purchasing.Security.GooglePlayTangle.Data(), UnityEngine.Purchasing.Security.AppleTangle.Data(), Application.bundleIdentifier);
			// If Validate throws IAPSecurityException, the credit and save below are skipped.
			var result = validator.Validate(e.purchasedProduct.receipt);

			//	item give...
			BP2NetUser.Instance.jewel += BP2NetUser.Instance.iapBuyJewel;
			BP2NetUser.Instance.iapBuyJewel = 0;

			BP2NetUser.Instance.SaveGameData();
		}
		catch( UnityEngine.Purchasing.Security.IAPSecurityException ){
		}

		// Complete is returned on every path, so the store finishes the transaction.
		return PurchaseProcessingResult.Complete;
	}
	
	public void BuyInappItem( int idx )
	{
		// The indicator is shown with 0.5f and hidden by Invoke after 3 seconds, whatever the
		// purchase outcome.
		CConnectingIndicator.Instance.Show( 0.5f );
		Invoke("HideConnectingIndicator", 3f );

		// idx indexes products.all, and m_Controller must already have been set by OnInitialized.
		m_Controller.InitiatePurchase( m_Controller.products.all[ idx ] );
	}

	void HideConnectingIndicator()
	{
		CConnectingIndicator.Instance.Hide();
	}
	
	public string GetItemPrice( int idx )
	{
		// Logs which part of the controller chain is null before reading the store's localized
		// price string for product idx.
		Debug.Log( "GetItemPrice [ " + idx + " ]" );
		if( m_Controller == null ){
			Debug.Log( "m_Controller is null" );
		}
		if( m_Controller.products == null ){
			Debug.Log( "products is null" );
		}
		if( m_Controller.products.all == null ){
			Debug.Log( "m_Controller.products.all is null" );
		}
		if( m_Controller.products.all[ idx ].metadata == null ){
			Debug.Log( "m_Controller.products.all[ idx ].metadata is null" );
		}
		if( m_Controller.products.all[ idx ].metadata.localizedPriceString == null ){
			Debug.Log( "m_Controller.products.all[ idx ].metadata.localizedPriceString is null" );
		}

		string str = m_Controller.products.all[ idx ].metadata.localizedPriceString;
		return str;
	}
	#endregion

	static System.Action<bool>	qc;

	/// <summary>
	/// Shows the network alert and returns false only when the device is NotReachable; mobile data
	/// and wifi both pass.
	/// </summary>
	public bool CheckNetworkState()
	{
		//NetworkReachability.ReachableViaCarrierDataNetwork	: mobile 3g, 4g.....
		//NetworkReachability.ReachableViaLocalAreaNetwork		: wifi
		if( Application.internetReachability == NetworkReachability.NotReachable ){
			CAlert alert = new CAlert( );
			alert.Show( Localization.Get( "TITLE_NOTIFICATION" ), Localization.Get( "PM_LBL_CHECK_NETWORK" ) );
			alert = null;
			
			return false;
		}
		
		return true;
	}
}
