/*
 * Runs the in-game HUD through a static instance set in Awake. Init places the action buttons from
 * the saved layout and wires the click handlers for layout choice, double-tap skill, bomb,
 * shot/laser toggle, pause, resume and quit. BossMode triggers the warning effect and slides the
 * status panels and boss HP bar into view, and BossEnd slides them back out. Update forces weapon
 * switches during item auto-change, blinks the laser button and maps Escape to pause or resume.
 * m_bDoubleTabEnable lets ShowButton bring the double-tap button back only when it was enabled.
 */
using UnityEngine;
using System.Collections;
using SolteZo;

public class CGameUI : MonoBehaviour 
{
	public static CGameUI Instance;

	public CGameUIBossHP	m_BossHP;
	public Transform[] 		m_PlayerStatus;
	public CGameUIPlayerData m_1P;
	public CGameUIPlayerData m_2P;
	public CGameUIRound	 	m_Round;
	public CGameUIStart		m_Start;
	public CInGamePopupSurrendEnd m_SurrendEnd;
	public GameObject m_SkillActivate;
	public GameObject m_AddBombEffect;
	public CInGamePopupWaitPlayer m_PopupWaitPlayer;
	public GameObject m_DoubleTab = null;

	/// <summary>
	/// Scratch target reused by both slide coroutines; it is rebuilt from the current position each
	/// step, so only its y value matters.
	/// </summary>
	Vector3 m_StatusDestPos;

	public tk2dSprite m_FadeSprite;

	// 2015.03.11 BombButton
	public tk2dUIItem m_BombButton;
	public tk2dUIItem m_ShotButton;
	public tk2dUIItem m_LaserButton;

	public GameObject m_BombEffect;
	public GameObject[] m_AttackEffect;

	public tk2dUIItem m_PauseButton;
	public GameObject m_PopupPause;
	public tk2dUIItem m_ResumeButton;
	public tk2dUIItem m_QuitButton;

	public GameObject m_MenuBackground;

	public GameObject m_PopupWaitResume;
	public CInGamePopupGameEnd m_PopupGameEnd;

	public CGameUIControlBox m_ControlBox;

	/// <summary>
	/// Set by Pause and cleared only by Init and ActivateButton; Resume leaves it set, so Escape
	/// keeps calling Resume until ActivateButton runs.
	/// </summary>
	private bool m_bPause = false;

	private Color m_Color = new Color(0, 0, 0, 1);

	/// <summary>
	/// Indexed by layout type 0–3; within a row, [0] is the shot/laser spot, [1] the bomb spot and
	/// [2] the double-tap spot. Rows 0 and 1 stack all three on one side, while rows 2 and 3 split
	/// shot/laser from the other two.
	/// </summary>
	private Vector3[][] m_vecButtonPos = new Vector3[][] 
	{
		new Vector3[]{ new Vector3(-2.6f, -3.3f, 0.0f), new Vector3(-2.6f, -2.1f, 0.0f), new Vector3(-2.6f, -0.9f, 0.0f) },
		new Vector3[]{ new Vector3(2.6f, -3.3f, 0.0f), new Vector3(2.6f, -2.1f, 0.0f), new Vector3(2.6f, -0.9f, 0.0f ) },
		new Vector3[]{ new Vector3(2.6f, -3.3f, 0.0f), new Vector3(-2.6f, -3.3f, 0.0f ), new Vector3(-2.6f, -2.1f, 0.0f ) },
		new Vector3[]{ new Vector3(-2.6f, -3.3f, 0.0f), new Vector3(2.6f, -3.3f, 0.0f ), new Vector3(2.6f, -2.1f, 0.0f ) },
	};

	/// <summary>
	/// Layout choice buttons whose index matches the layout type; m_ButtonLayoutSelect is moved
	/// onto the chosen one.
	/// </summary>
	public tk2dUIItem[] m_ButtonLayout;
	public Transform m_ButtonLayoutSelect;

	private void Awake()
	{
		Instance = this;
	}

	private void SetButtonLayout()
	{
		// Laser and shot share one spot because ShowButton and the click handlers keep at most one
		// of them visible.
		m_LaserButton.transform.localPosition = m_vecButtonPos[CGameData.Instance.m_nButtonLayoutType][0];
		m_ShotButton.transform.localPosition = m_vecButtonPos[CGameData.Instance.m_nButtonLayoutType][0];
		m_BombButton.transform.localPosition = m_vecButtonPos[CGameData.Instance.m_nButtonLayoutType][1];
		m_DoubleTab.transform.localPosition = m_vecButtonPos[CGameData.Instance.m_nButtonLayoutType][2];
		
		// UI의 위치 정보를 받아서 이동.
		m_ButtonLayoutSelect.position = m_ButtonLayout[CGameData.Instance.m_nButtonLayoutType].transform.position;

		// The choice is stored in the network user data and saved only outside development mode.
		if( CGameData.Instance.m_bDevelopmentMode == false )
		{
			BP2NetUser.Instance.btnLayoutType = CGameData.Instance.m_nButtonLayoutType;
			BP2NetUser.Instance.SaveGameData();
		}
	}

	/// <summary>
	/// Handlers are appended with += and never removed, so every extra call makes each layout click
	/// run its handler once more.
	/// </summary>
	private void SetButtonLayoutEvent()
	{

		m_ButtonLayout[0].OnClick += ()=>{ 
			CGameSystem.Instance.PlayAudio( CGameSystem.Instance.m_AudioBtn2 );
			CGameData.Instance.m_nButtonLayoutType = 0; SetButtonLayout(); };
		m_ButtonLayout[1].OnClick += ()=>{ 
			CGameSystem.Instance.PlayAudio( CGameSystem.Instance.m_AudioBtn2 );
			CGameData.Instance.m_nButtonLayoutType = 1; SetButtonLayout(); };
		m_ButtonLayout[2].OnClick += ()=>{ 
			CGameSystem.Instance.PlayAudio( CGameSystem.Instance.m_AudioBtn2 );
			CGameData.Instance.m_nButtonLayoutType = 2; SetButtonLayout(); };
		m_ButtonLayout[3].OnClick += ()=>{ 
			CGameSystem.Instance.PlayAudio( CGameSystem.Instance.m_AudioBtn2 );
			CGameData.Instance.m_nButtonLayoutType = 3; SetButtonLayout(); };
	}

	public void Set2P()
	{
		m_PauseButton.gameObject.SetActive(false);
		m_2P.gameObject.SetActive(true);
	}

	/// <summary>
	/// The order of steps: play the warning, switch the overlay to type 1, flag the enemy and the
	/// game system as boss, bind and show the HP bar, then start the slide that sets m_bStart at
	/// its end.
	/// </summary>
	public void BossMode( CEnemyBase enemy, int nCheckPoint1 = -1, int nCheckPoint2 = -1 )
	{
		CGameSystem.Instance.PlayAudio( CGameSystem.Instance.m_AudioWarning );

		CGameSystem.Instance.m_Damaged.GetComponent<CDamagedEffect>().On( 1 );

		enemy.IsBoss = true;
		CGameSystem.Instance.IsBoss = true;

		m_BossHP.m_Enemy = enemy;
		m_BossHP.SetCheckPoint( nCheckPoint1, nCheckPoint2 );
		m_BossHP.gameObject.SetActive( true );

		StartCoroutine( BossMode() );
	}

	// [2016.05.19] 방1P 무한 로딩 오류 (패킷 끊어지는 현상)에 의해 초기 화면 처리)
	public void ClosePopupWaitPlayer()
	{
		m_PopupWaitPlayer.gameObject.SetActive (false);
	}

	public void ShowPopupWaitPlayer()
	{
		m_PopupWaitPlayer.gameObject.SetActive (true);
	}

	/// <summary>
	/// Each step moves the status panels toward y 5.13 by at most 1/60 unit and the HP bar toward y
	/// 5.63 by at most 1/30 unit, for up to 60 steps. A bar 1 unit away arrives after 30 steps, so
	/// the panels may stop short. WaitForSeconds uses scaled time, so a pause freezes the slide.
	/// </summary>
	IEnumerator BossMode()
	{
		int j = 0;

		while( j < 60 )
		{
			for( int i = 0; i < m_PlayerStatus.Length; ++i )
			{
				m_StatusDestPos = m_PlayerStatus[i].position;
				m_StatusDestPos.y = 5.13f;

				m_PlayerStatus[i].position = Vector3.MoveTowards( m_PlayerStatus[i].position, m_StatusDestPos, 1.0f / 60.0f );
			}

			m_StatusDestPos = m_BossHP.transform.position;
			m_StatusDestPos.y = 5.63f;

			m_BossHP.transform.position = Vector3.MoveTowards( m_BossHP.transform.position, m_StatusDestPos, 1.0f / 30.0f );

			// The early exit tests only the bar, so the bar starts its countdown as soon as it
			// arrives.
			if( Mathf.Abs( m_BossHP.transform.position.y  - m_StatusDestPos.y ) < 0.01f )
			{
				break;
			}

			yield return new WaitForSeconds( 1.0f / 60.0f );

			++j;
		}

		m_BossHP.m_bStart = true;
	}
	
	public void OnAutoChange()
	{
		m_AttackEffect[0].SetActive( true );
		m_AttackEffect[1].SetActive( true );
	}
	
	public void OffAutoChange()
	{
		m_AttackEffect[0].SetActive( false );
		m_AttackEffect[1].SetActive( false );
	}
	
	public void OnAutoBomb()
	{
		m_BombEffect.SetActive(true);
	}
	public void OffAutoBomb()
	{
		m_BombEffect.SetActive(false);
	}
	
	public void BossEnd()
	{
		// The enemy is unbound before the slide starts, so the bar has no enemy while it leaves.
		m_BossHP.m_Enemy = null;
		StartCoroutine( BossEndImpl() );
	}

	/// <summary>
	/// This slide has no early exit and always runs all 60 steps, moving the panels toward y 5.53
	/// and the bar toward y 6.53 before the bar is stopped and hidden.
	/// </summary>
	IEnumerator BossEndImpl()
	{
		int j = 0;

		while( j < 60 )
		{
			for( int i = 0; i < m_PlayerStatus.Length; ++i )
			{
				m_StatusDestPos = m_PlayerStatus[i].position;
				m_StatusDestPos.y = 5.53f;

				m_PlayerStatus[i].position = Vector3.MoveTowards( m_PlayerStatus[i].position, m_StatusDestPos, 1.0f / 60.0f );
			}

			m_StatusDestPos = m_BossHP.transform.position;
			m_StatusDestPos.y = 6.53f;

			m_BossHP.transform.position = Vector3.MoveTowards( m_BossHP.transform.position, m_StatusDestPos, 1.0f / 30.0f );

			yield return new WaitForSeconds( 1.0f / 60.0f );

			++j;
		}

		m_BossHP.m_bStart = false;
		m_BossHP.gameObject.SetActive( false );
	}


	/// <summary>
	/// Outside multiplayer the pause button follows bShow; the double-tap button returns only when
	/// ShowDoubleTab last enabled it.
	/// </summary>
	public void ShowButton( bool bShow )
	{
		if( CCarrier.Instance.State() != CCarrier.STATE.INGAME_MULTI_PLAY )
		{
			m_PauseButton.gameObject.SetActive( bShow );
		}
		m_BombButton.gameObject.SetActive( bShow );

		// 2015.03.05 더블 탭 강제 종료 연출에 대한 업데이트 문제로 Damage 효과도 종료 처리 되는 문제.
		if( !bShow )
		{
			m_DoubleTab.SetActive( false );
		}
		else if( bShow && m_bDoubleTabEnable )
		{
			m_DoubleTab.SetActive( true );
		}

		// When shown, only the button that switches away from the current weapon appears: laser
		// mode shows shot, and any other mode shows laser. Hiding turns both off.
		if( CGameSystem.Instance.m_Fighter1P.m_AttackStatus == CFighter.ST_ATTACK.LASER )
		{
			if( !bShow )
			{
				m_LaserButton.gameObject.SetActive( bShow );
				m_ShotButton.gameObject.SetActive( bShow );
			}
			else
			{
				m_LaserButton.gameObject.SetActive( false );
				m_ShotButton.gameObject.SetActive( true );
			}
		}
		else
		{
			if( !bShow )
			{
				m_LaserButton.gameObject.SetActive( bShow );
				m_ShotButton.gameObject.SetActive( bShow );
			}
			else
			{
				m_LaserButton.gameObject.SetActive( true );
				m_ShotButton.gameObject.SetActive( false );
			}
		}
	}
	
	bool m_bDoubleTabEnable = false;
	
	/// <summary>
	/// While true, Update blinks the laser button; a laser click clears it.
	/// </summary>
	public bool m_bLaserButtonAni = false;
	int m_nCheckScoreEffect = 0;
	/// <summary>
	/// Frame counter for the blink, so the blink rate depends on frame rate.
	/// </summary>
	int m_nFrameCheck = 0;

	/// <summary>
	/// A timeScale of 0 stalls every coroutine here that waits on WaitForSeconds. The layout marker
	/// is re-synced so it matches the saved choice when the popup opens.
	/// </summary>
	public void Pause()
	{
		Time.timeScale = 0;
		m_bPause = true;
		m_PopupPause.SetActive( true );
		m_MenuBackground.SetActive(true);
		m_PauseButton.gameObject.SetActive( false );
		m_ButtonLayoutSelect.position = m_ButtonLayout[CGameData.Instance.m_nButtonLayoutType].transform.position;
		ShowButton( false );
	}
	
	/// <summary>
	/// Resume only swaps popups; it leaves Time.timeScale at 0 and m_bPause set, and the buttons
	/// stay hidden until ActivateButton runs.
	/// </summary>
	public void Resume()
	{
		m_PopupWaitResume.SetActive( true );
		m_PopupPause.SetActive( false );
		m_MenuBackground.SetActive(false);
	}
	
	public void ActivateButton()
	{
		ShowButton( true );
		m_bPause = false;
		m_PauseButton.gameObject.SetActive( true );
	}

	/// <summary>
	/// The stored flag is what ShowButton(true) reads later to decide whether to restore this
	/// button.
	/// </summary>
	public void ShowDoubleTab( bool bShow )
	{
		m_bDoubleTabEnable = bShow;
		m_DoubleTab.SetActive( bShow );
	}
	
	public void GameOver()
	{
		ShowButton(false);
		
		// The color is reset to transparent black each time, so the fade always starts from alpha
		// 0.
		m_Color.r = 0;
		m_Color.g = 0;
		m_Color.b = 0;
		m_Color.a = 0;
		m_FadeSprite.color = m_Color;
		m_FadeSprite.gameObject.SetActive(true);
		
		StartCoroutine(FadeInBlack());
	}
	
	/// <summary>
	/// Adds 0.03 alpha per step of about 1/30 s, reaching 1 after 34 steps (about 1.1 s). The loop
	/// has no exit, so it runs until this object is disabled or destroyed.
	/// </summary>
	IEnumerator FadeInBlack()
	{
		while( true )
		{
			m_Color.a += 0.03f;
			m_FadeSprite.color = m_Color;
			yield return new WaitForSeconds( 1.0f / 30.0f );
		}
	}
	
	/// <summary>
	/// Needs the CGameData, CGameSystem and network singletons to exist, because it reads the
	/// layout, the fighter state and the network config.
	/// </summary>
	public void Init()
	{
		m_bPause = false;
		
		SetButtonLayout();
		SetButtonLayoutEvent();

		// 1P, 2P 2중으로 갱신하는 문제가 발생해서 Init쪽으로 이동.
		Renderer[] r = m_AddBombEffect.GetComponentsInChildren<Renderer>();
		for( int i = 0; i < r.Length; ++i )
		{
			r[i].sortingLayerName = "ui";
			r[i].sortingOrder = 10;
		}
		m_AddBombEffect.SetActive( false );

		if( m_DoubleTab != null )
		{
			m_DoubleTab.GetComponent<tk2dUIItem>().OnClick += ()=>{
				// The skill fires only for a live, user-controlled 1P whose character is present
				// and reports the skill as available; in multiplayer the server is asked to start
				// it instead of running it locally.
				if( CGameSystem.Instance.m_Fighter1P.m_Character != null &&
				   CGameSystem.Instance.m_Fighter1P.m_Character.IsAvailableSkill() &&
				   CGameSystem.Instance.m_Fighter1P.m_PlayerType == CFighter.PLAYER_TYPE.USER &&
				   CGameSystem.Instance.m_Fighter1P.m_bAlive == true )
				{
					// Send Server
					if( CCarrier.Instance.State() == CCarrier.STATE.INGAME_MULTI_PLAY )
					{
						BP2NetClient.Instance.SkillStart(true);
					}
					else
					{
						CGameSystem.Instance.m_Fighter1P.m_Character.SkillRun();
					}
				}
			};
		}

		if( m_BombButton != null )
		{
			#region CheatArea
			// Extra buttons cloned from the bomb button appear only when the network config sets
			// this flag: one toggles the 1P cheat flag, one raises the attack level, and one
			// advances the round and shows the round number.
			if (BP2Net.Instance.trash != null && BP2Net.Instance.trash["cheat button"].AsBool)
			{
				var cheatButton = Instantiate(m_BombButton) as tk2dUIItem;
				cheatButton.transform.position = new Vector3(m_BombButton.transform.position.x, m_BombButton.transform.position.y - 2.8f);
				cheatButton.transform.parent = transform;
				var text = cheatButton.GetComponentInChildren<tk2dTextMesh>();
				text.text = CGameSystem.Instance.m_Fighter1P.m_bCheat ? "1" : "0";
				text.Commit();

				cheatButton.OnClick += ()=>{
					CGameSystem.Instance.m_Fighter1P.m_bCheat = !CGameSystem.Instance.m_Fighter1P.m_bCheat;
					text = cheatButton.GetComponentInChildren<tk2dTextMesh>();
					text.text = CGameSystem.Instance.m_Fighter1P.m_bCheat ? "1" : "0";
					text.Commit();
				};


				var upgradeButton=  Instantiate(m_BombButton) as tk2dUIItem;
				upgradeButton.transform.position = new Vector3(m_BombButton.transform.position.x + 3f, m_BombButton.transform.position.y - 2.8f);
				upgradeButton.OnClick+= ()=>{
					CGameSystem.Instance.m_Fighter1P.ChangeAttackLevel(1, 1);
				};

				var nextButton = Instantiate(m_BombButton) as tk2dUIItem;
				nextButton.transform.position = new Vector3(m_BombButton.transform.position.x + 5.5f, m_BombButton.transform.position.y - 2.8f);

				text = nextButton.GetComponentInChildren<tk2dTextMesh>();
				text.text = CGameSystem.Instance.m_Ground.m_nRound + "";
				text.Commit();
				nextButton.OnClick += () =>
				{
					if (CCarrier.Instance.State() == CCarrier.STATE.INGAME_MULTI_PLAY)
					{
						BP2NetClient.Instance.BossHPDecrease(1000, (byte)(CGameData.Instance.m_nStage <= 4 ? 0 : 1));
					}
					CGameSystem.Instance.m_Ground.Next( true );
					text = nextButton.GetComponentInChildren<tk2dTextMesh>();
					text.text = CGameSystem.Instance.m_Ground.m_nRound + "";
					text.Commit();
				};
			}
			#endregion

			m_BombButton.OnClick += () => { 
				// Clicks are ignored while a bomb is already starting.
				if( !CGameSystem.Instance.m_Fighter1P.m_bFireBombStart )
				{
					CGameSystem.Instance.m_Fighter1P.FireBomb();
				}
			};
		}
		if( m_ShotButton != null )
		{
			m_ShotButton.OnClick += () => { 
				// Manual weapon switches are blocked while item auto-change is active. In
				// multiplayer the server gets true for shot and false for laser.
				if( !CGameSystem.Instance.m_Fighter1P.m_bItemAutoChange )
				{
					CGameSystem.Instance.PlayAudio( CGameSystem.Instance.m_AudioBtn );

					m_LaserButton.gameObject.SetActive( true );
					m_ShotButton.gameObject.SetActive( false );

					CGameSystem.Instance.m_Fighter1P.AttackShot();

					// Send Server
					if( CCarrier.Instance.State() == CCarrier.STATE.INGAME_MULTI_PLAY )
					{
						CSolteZo.DebugLog( "ChangeWeapon : " + true );
						BP2NetClient.Instance.ChangeWeapon( true );
					}
				}
			};
		}
		
		if( m_LaserButton != null )
		{
			m_LaserButton.OnClick += () => { 
				// A laser click stops the blink even when auto-change blocks the weapon switch.
				if( m_bLaserButtonAni == true )
				{
					m_bLaserButtonAni = false;
				}

				if( !CGameSystem.Instance.m_Fighter1P.m_bItemAutoChange )
				{
					CGameSystem.Instance.PlayAudio( CGameSystem.Instance.m_AudioBtn );

					m_LaserButton.gameObject.SetActive( false );
					m_ShotButton.gameObject.SetActive( true );

					CGameSystem.Instance.m_Fighter1P.AttackLaser();

					// Send Server
					if( CCarrier.Instance.State() == CCarrier.STATE.INGAME_MULTI_PLAY )
					{
						CSolteZo.DebugLog( "ChangeWeapon : " + false );
						BP2NetClient.Instance.ChangeWeapon( false );
					}
				}
			};
		}

		if( m_PauseButton != null )
		{
			m_PauseButton.OnClick += () => { 
				CGameSystem.Instance.PlayAudio( CGameSystem.Instance.m_AudioBtn );
				Pause();
			};
		}
		if( m_ResumeButton != null )
		{
			m_ResumeButton.OnClick += () => { 
				CGameSystem.Instance.PlayAudio( CGameSystem.Instance.m_AudioBtn );
				Resume();
			};
		}
		if( m_QuitButton != null )
		{
			m_QuitButton.OnClick += () => { 
				CGameSystem.Instance.PlayAudio( CGameSystem.Instance.m_AudioBtn );
				m_PopupPause.SetActive(false);
				Time.timeScale = 0;

				// Only single play and special match change state before Exit; other states are
				// left as they are.
				if(CCarrier.Instance.State() == CCarrier.STATE.INGAME_SINGLE_PLAY)
				{
					CCarrier.Instance.SetState(CCarrier.STATE.UI_EXIT_SINGLE_PLAY);
				}
				else if(CCarrier.Instance.State() == CCarrier.STATE.INGAME_SPECIAL_MATCH)
				{
					CCarrier.Instance.SetState(CCarrier.STATE.UI_EXIT_SPECIAL_MATCH);
				}


				CGameSystem.Instance.Exit(); 

			};
		}
	}

	private void Update()
	{
		// 009.02 아이템 자동 변경 횟수 초과 시 강제 전환 코드 추가.
		// Game Status 가 Reday인 시점부터 체크하는게 좋음.
		// 크레딧 연출 때 캐릭터를 숨겨놓아서 Update가 체크 되지 않음.
		if( CGameSystem.Instance.m_Fighter1P.m_FighterStatus != CFighter.ST_FIGHTER.PrepairGameOver &&
			CGameSystem.Instance.m_Fighter1P.m_bItemAutoChange )
		{
			// The weapon follows the parity of amber score / 1000 (integer division): 2500 gives
			// 2, which selects shot, and 3500 gives 3, which selects laser. A switch happens only
			// when the weapon differs, so the sound plays once per change, and no server message
			// is sent.
			if( CGameSystem.Instance.m_Fighter1P.m_PlayerData.m_nAmberScore / 1000 % 2 == 0 &&
				CGameSystem.Instance.m_Fighter1P.m_AttackStatus != CFighter.ST_ATTACK.SHOT )
			{
				CGameSystem.Instance.PlayAudio( CGameSystem.Instance.m_AudioBtn );
				
				m_LaserButton.gameObject.SetActive( true );
				m_ShotButton.gameObject.SetActive( false );
				
				CGameSystem.Instance.m_Fighter1P.AttackShot();
			}
			else if( CGameSystem.Instance.m_Fighter1P.m_PlayerData.m_nAmberScore / 1000 % 2 == 1 &&
					 CGameSystem.Instance.m_Fighter1P.m_AttackStatus != CFighter.ST_ATTACK.LASER )
			{
				CGameSystem.Instance.PlayAudio( CGameSystem.Instance.m_AudioBtn );
				
				m_LaserButton.gameObject.SetActive( false );
				m_ShotButton.gameObject.SetActive( true );
				
				CGameSystem.Instance.m_Fighter1P.AttackLaser();
			}
		}

		if( m_bLaserButtonAni == true )
		{
			++m_nFrameCheck;
			// Every 5 frames the up and down state objects swap, about every 83 ms at 60 fps.
			if( m_nFrameCheck % 5 == 0 )
			{
				if( m_LaserButton.GetComponent<tk2dUIUpDownButton>().upStateGO.activeSelf )
				{
					m_LaserButton.GetComponent<tk2dUIUpDownButton>().upStateGO.SetActive( false );
					m_LaserButton.GetComponent<tk2dUIUpDownButton>().downStateGO.SetActive( true );
				}
				else
				{
					m_LaserButton.GetComponent<tk2dUIUpDownButton>().upStateGO.SetActive( true );
					m_LaserButton.GetComponent<tk2dUIUpDownButton>().downStateGO.SetActive( false );
				}
				
				m_nFrameCheck = 0;
			}
		}

		// Pause hides the pause button, so a second Escape falls through to the Resume branch.
		if( m_PauseButton.gameObject.activeSelf && Input.GetKeyUp( KeyCode.Escape ) && CGameSystem.Instance.m_bIsReady )
		{
			Pause();
		}
		else if( m_bPause && Input.GetKeyUp( KeyCode.Escape ) )
		{
			Resume();
		}
	}

	/// <summary>
	/// Only the colliders are toggled, so the buttons stay visible but ignore touches.
	/// </summary>
	public void EnableButton( bool bEnable )
	{
		// 발사, 레이저, 폭탄, 더블탭 비 활성화
		m_BombButton.GetComponent<Collider>().enabled = bEnable;
		m_ShotButton.GetComponent<Collider>().enabled = bEnable;
		m_LaserButton.GetComponent<Collider>().enabled = bEnable;

		m_DoubleTab.GetComponent<Collider>().enabled = bEnable;
	}

	public void HideUI( bool bHide )
	{
	}
}
