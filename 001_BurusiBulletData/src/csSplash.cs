/*
 * Startup splash for Android. It checks runtime permissions and, in the device language, explains
 * and requests any that are denied. It then plays a splash movie and two timed image screens
 * before loading the Intro scene. AndroidPermission callbacks only set flags, and Update acts on
 * them on the next frame by showing the reject popup or starting the GoogleSplash coroutine.
 * Denying anything listed in needPermissions ends at a popup whose button quits the app.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class csSplash : MonoBehaviour {

	/// <summary>
	/// Request codes passed to AndroidPermission: one for a single permission from
	/// OnCheckNonExplain, one for the batch request from the info popup.
	/// </summary>
	private const int SINGLE_PERMISSION = 0;
	private const int MULTIPLE_PERMISSION = 1;

	public GameObject goBGWhite;
	public GameObject goBGBlack;
	public GameObject goVelrovo;
	public GameObject goCave;

	public GameObject goPopInfoPermission;
	public GameObject goPopRejectPermission;

	AndroidPermission permissionCheck;
	string permission = null;

	bool bReadyPermissionReject = false;
	bool breadyPermissionOk = false;

	/// <summary>
	/// Each text array has eleven entries in the same order as the language table in Awake, and all
	/// are read with idxLanguage.
	/// </summary>
	private string[] strInfoPermission = {
		"[기기 사진, 미디어, 파일 엑세스]\n게임을 실행하는데 필요한 파일을 단말기에 저장하기 위해 필요한 권한입니다. \n권한 설정 거부시 게임 실행이 불가능 합니다.", 
		"[access photos, media, and files on your device]\nPermission required for play game data.\nIf you Permission Denied can't play game.", 
		"[端末の写真・メディア・ファイルへのアクセス]\nゲーム起動に必要なファイルを端末に保存するために必要な権限です。 \n権限設定を拒否した場合、ゲーム起動ができなくなります。", 
		"[访问设备照片，媒体，文件]\n为了把运行游戏所需要的文件保存到设备上而所需的权限。\n拒绝设置权限时，无法运行游戏。",
		"[存取裝置照片、多媒體、檔案]\n為於裝置儲存執行遊戲時所需檔案必要權限。\n拒絕設定權限時，無法執行遊戲。",
		"[access photos, media, and files on your device]\nPermission required for play game data.\nIf you Permission Denied can't play game.",
		"[access photos, media, and files on your device]\nPermission required for play game data.\nIf you Permission Denied can't play game.",
		"[access photos, media, and files on your device]\nPermission required for play game data.\nIf you Permission Denied can't play game.",
		"[access photos, media, and files on your device]\nPermission required for play game data.\nIf you Permission Denied can't play game.",
		"[access photos, media, and files on your device]\nPermission required for play game data.\nIf you Permission Denied can't play game.",
		"[access photos, media, and files on your device]\nPermission required for play game data.\nIf you Permission Denied can't play game."
	};
	
	private string[] strRejectPermission = {
		"기기의 설정 메뉴에서 권한설정을 다시할 수 있습니다.", 
		"You can reset permission settings at the settings menu of your device.", 
		"端末の設定メニューから権限を設定し直すことができます。", 
		"无法再设备的设置菜单内重新进行权限设置。",
		"在裝置的設定選單中可重新設定權限。",
		"Einstellungen zu Erlaubinis können im Einstellungen-Menü deines Geräts zurückgesetzt werden.",
		"Vous pouvez réinitialiser les paramètres d'autorisation dans le menu de paramètres de votre périphérique.",
		"Puedes reiniciar la configuración de los permisos en el menú de ajustes de tu dispositivo.",
		"Вы можете изменить настройки в меню настроек вашего устройства.",
		"Você pode redefinir as configurações de permissão no menu de configurações do dispositivo.",
		"Anda bisa reset pengaturan izin di menu pengaturan perangkat."
	};
	
	private string[] strConfirm = {
		"확인",
		"OK",
		"確認",
		"确认",
		"確定",
		"OK", 
		"OK", 
		"OK", 
		"OK", 
		"OK", 
		"OK" 
	};
	
	
	
	/// <summary>
	/// Every permission here is checked at start. needPermissions below is the subset whose denial
	/// blocks the game, so VIBRATE can be refused without quitting.
	/// </summary>
	string[] permissions = { 
		"android.permission.ACCESS_NETWORK_STATE", 
		"android.permission.INTERNET", 
		"android.permission.VIBRATE",
		"android.permission.WRITE_EXTERNAL_STORAGE", 
		"android.permission.READ_EXTERNAL_STORAGE", 
		"com.android.vending.BILLING"
	};

	string[] needPermissions = { 
		"android.permission.ACCESS_NETWORK_STATE", 
		"android.permission.INTERNET",
		"android.permission.WRITE_EXTERNAL_STORAGE", 
		"android.permission.READ_EXTERNAL_STORAGE", 
		"com.android.vending.BILLING"
	};

	/// <summary>
	/// Stays 1, the English entry, when the system language matches none of the eleven.
	/// </summary>
	int idxLanguage = 1;
	// Use this for initialization
	void Awake () {
		goPopInfoPermission.SetActive( false );
		goPopRejectPermission.SetActive( false );

		string[] language = {"한국어", "English", "日本語", "简体中文", "繁体中文", "Deutsch", "français", "español", "русский", "português", "Indonesia"};
		string[] unityLanguage = {SystemLanguage.Korean.ToString(), SystemLanguage.English.ToString(), SystemLanguage.Japanese.ToString(), SystemLanguage.ChineseSimplified.ToString(), SystemLanguage.ChineseTraditional.ToString(), SystemLanguage.German.ToString(), SystemLanguage.French.ToString(), SystemLanguage.Spanish.ToString(), SystemLanguage.Russian.ToString(), SystemLanguage.Portuguese.ToString(), SystemLanguage.Indonesian.ToString()};
		
		for(int i=0; i<language.Length; i++)
		{
			// Compares SystemLanguage names as strings; the first match wins.
			if( Application.systemLanguage.ToString().Equals(unityLanguage[i]) )
			{
				idxLanguage = i;
				break;
			}
		}

		// Callbacks are wired once, before Start runs the first check.
		if( null == permissionCheck )
		{
			permissionCheck = new AndroidPermission();
			permissionCheck.Init();
			permissionCheck.OnCheckNonExplainAction = OnCheckNonExplain;
			permissionCheck.OnCheckAlreadyAction = OnCheckAlready;
			permissionCheck.OnResultAction = OnRequestResult;
		}
	}

	void Start()
	{
		goBGWhite.SetActive( false );
		goBGBlack.SetActive( true );
		goVelrovo.SetActive( false );
		goCave.SetActive( false );

		// A missing checker or a null or empty denied list skips the popup and starts the splash
		// directly.
		if( null != permissionCheck && null != permissions )
		{
			Debug.Log("Check Permission 1");
			string[] deninedPermissions = permissionCheck.DeninedPermissions( permissions );
			if( null != deninedPermissions )
			{
				if( deninedPermissions.Length > 0 )
				{
					Debug.Log("Open Pop PermissionInfo");
					// The splash now waits for the info popup's button, which calls
					// OnClickBtnInfoPermission.
					goPopInfoPermission.SetActive( true );
					Text strInfo = goPopInfoPermission.transform.Find("Desc").GetComponent<Text>();
					strInfo.text = strInfoPermission[idxLanguage];
					Text strConf = goPopInfoPermission.transform.Find("Button/Text").GetComponent<Text>();
					strConf.text = strConfirm[idxLanguage];
				}
				else
				{
					Debug.Log("deninedPermissions.Length < 0");
					StartCoroutine("GoogleSplash");
				}
			}
			else
			{
				Debug.Log("deninedPermissions is null");
				StartCoroutine("GoogleSplash");
			}
		}
		else
		{
			if( null == permissionCheck)
				Debug.Log("permissionCheck is null");
			else if( null == permissions )
				Debug.Log("permissions is null");
			StartCoroutine("GoogleSplash");
		}
	}

	void Update()
	{
		// Each flag is cleared as it is consumed, so one result shows the popup or starts the
		// splash only once.
		if( bReadyPermissionReject )
		{
			bReadyPermissionReject = false;
			goPopRejectPermission.SetActive( true );
			Text strInfo = goPopRejectPermission.transform.Find("Desc").GetComponent<Text>();
			strInfo.text = strRejectPermission[idxLanguage];
			Text strConf = goPopRejectPermission.transform.Find("Button/Text").GetComponent<Text>();
			strConf.text = strConfirm[idxLanguage];
		}

		if( breadyPermissionOk )
		{
			breadyPermissionOk = false;
			StartCoroutine("GoogleSplash");
		}
	}
	
	#region 권한거부 상세설명 -----------------------------------------------
	public void OnCheckNonExplain(CheckEventArgs args)
	{
		Debug.Log("OnCheckNonExplain");
		if( null != permissionCheck )
		{
			Debug.Log("permissionCheck is not null " + args.permission);
			// Requests only the permission named in the event, tagged SINGLE_PERMISSION.
			permissionCheck.RequestPermission(args.permission, SINGLE_PERMISSION);
		}
	}
	#endregion

	#region 이미 권한을 얻었을때 ------------------------------------
	public void OnCheckAlready(CheckEventArgs args)
	{
		Debug.Log ("============= OnCheckAlready");
	}
	#endregion

	#region 권한 요청 결과 ------------------------------------------
	public void OnRequestResult( ResultEventArgs args )
	{
		Debug.Log ("OnRequestResult");
		
		// Denying any permission in needPermissions shows the reject popup, whose button quits.
		// Denying only the other permissions does not block, and the splash starts.
		if( 0 < args.denined.Length )
		{
			Debug.Log ("args.denined.Length > 0");
			bool forceQuit = false;
			// The search stops at the first denied entry found in needPermissions. For example,
			// denied {VIBRATE} starts the splash, while denied {VIBRATE, INTERNET} shows the
			// reject popup.
			for( int i = 0; i < args.denined.Length; i++ )
			{
				for( int j = 0; j < needPermissions.Length; j++ )
				{
					if( args.denined[i] == needPermissions[j] )
					{
						forceQuit = true;
						break;
					}
				}
				if( forceQuit ) break;
			}
			Debug.Log("forceQuit : " + forceQuit);
			if( forceQuit )
			{
				bReadyPermissionReject = true;
			}
			else
			{
				breadyPermissionOk = true;
			}
		}
		else
		{
			breadyPermissionOk = true;
		}
	}
	#endregion

	public void OnClickBtnInfoPermission()
	{
		// Queries the denied list again at click time and requests all of those permissions in one
		// MULTIPLE_PERMISSION batch. The answer comes back through OnRequestResult.
		string[] deninedPermissions = permissionCheck.DeninedPermissions( permissions );
		permissionCheck.RequestPermissions( deninedPermissions, MULTIPLE_PERMISSION );
		goPopInfoPermission.SetActive( false );
	}

	public void OnClickBtnRejectPermission()
	{
		// The reject popup's button quits; the splash is not reached from there.
		Application.Quit();
	}


	IEnumerator GoogleSplash() {
		// The movie plays over white with hidden controls, scaled to fill the screen. Two
		// end-of-frame waits pass before the image screens begin.
		Handheld.PlayFullScreenMovie( "splash.mp4", Color.white, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill ); 
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		SplashVelrovo();
	}
	
	void SplashVelrovo() {
		goBGWhite.SetActive( true );
		goBGBlack.SetActive( false );
		goVelrovo.SetActive( true );
		// Each image screen stays 4 seconds. Invoke looks methods up by name, so SplashCave and
		// GoIntroScene must keep these names.
		Invoke("SplashCave", 4.0f );
	}
	
	void SplashCave() {
		goVelrovo.SetActive( false );
		goCave.SetActive( true );
		Invoke("GoIntroScene", 4.0f );
	}
	
	void GoIntroScene() {
		goCave.SetActive( false );
		// Starts the asynchronous Intro load about 8 seconds after the movie call, once both image
		// screens have shown.
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Intro");
	}
}
