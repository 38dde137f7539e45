using UnityEngine;
using System.Collections;
using System.Linq;

/// <summary>
/// The play scene's system object (the __GameSystem prefab): it holds the scene's managers, camera,
/// fighter and ground, plays the sounds, starts the play once the in-game UI is loaded, resumes
/// after a pause, and leaves for "main" (a test menu's play for "TestGameMenu") when the play is
/// quit or over. In the menu scenes an instance with IsUI set only shows the fighter and holds the
/// menu music.
/// </summary>
public class CGameSystem : MonoBehaviour
{
	public enum BGM_TYPE
	{
		BGM_NORMAL = 0,
		BGM_BOSS,
	}

	public static CGameSystem Instance;

	public CFighter m_Fighter1P;
	public CGround m_Ground;

	public CAmberManager m_AmberManager;
	public CAmberScoreManager m_AmberScoreManager;
	public CFragmentManager m_FragmentManager;
	public CLeviManager m_LeviManager;

	/// <summary>Hosts of the weapons' coroutines: 0 for player 1, 1 for player 2.</summary>
	public CCoroutineObject[] m_TemporaryObject;

	public Camera m_MainCamera;
	public CCameraShake m_CameraShake;
	public GameObject m_Damaged;

	public AudioSource m_AudioSource;
	public AudioSource m_AudioSourceLaser;
	public AudioSource m_AudioSourceBGM;
	public AudioClip m_AudioBtn;
	public AudioClip m_AudioBtn2;
	public AudioClip m_AudioWarning;
	public AudioClip[] UI_BGM;

	public bool IsUI;
	public bool IsGameOver;
	public bool IsBoss;
	public bool IsSetServerData;
	public bool m_bIsReady;

	/// <summary>Difficulty of the stage: 0 original, 1 maniac, 2 god.</summary>
	public int m_nStageLevel;

	/// <summary>Seconds of the countdown before the play resumes after a pause.</summary>
	public float m_fResumeWaitTime = 3f;
	private float m_fResumeTimer;

	private void Awake()
	{
		Instance = this;
	}

	private IEnumerator Start()
	{
		if (IsUI)
			yield break;

		// The in-game UI is the other system prefab; the play starts once it is there.
		while (CGameUI.Instance == null)
			yield return null;

		// A play started from the test menu is a single play.
		if (CGameData.Instance.m_bDevelopmentMode)
			CCarrier.Instance.SetState(CCarrier.STATE.INGAME_SINGLE_PLAY);

		// A play started straight from the test menu loads the data tables itself.
		if (BP2Net.Instance.tblCharacter == null)
			BP2Net.Instance.InitializeSingleMode(bSuccess => { });

		m_nStageLevel = CCarrier.Instance.mapDifficulty;
		IsSetServerData = BP2Net.Instance.tblCharacter != null;
		IsGameOver = false;
		m_bIsReady = false;

		m_AmberManager.CreatePool(100);
		m_LeviManager.CreatePool(100);

		// The boost items chosen in GameMode, by Item.json's type: 1 a shot power item taken at the
		// start, 2 one more bomb, 4 the shield, which takes one hit (3, the amber magnet, is read by
		// CFighter.IsMagnetic for the whole play).
		CPlayerData p1 = CGameData.Instance.m_1P;
		if (p1.m_nItem.Contains(1) && p1.m_CurrentPet.m_nPetShotLevel < 9)
			p1.m_CurrentPet.m_nPetShotLevel += 1;
		if (p1.m_nItem.Contains(2))
			p1.m_nBombCount++;
		m_Fighter1P.Init(p1, CGameUI.Instance.m_1P, CFighter.PLAYER_TYPE.USER);
		m_Fighter1P.m_Shield.gameObject.SetActive(p1.m_nItem.Contains(4));
		CGameUI.Instance.Init();
		CGameUI.Instance.ShowButton(false);

		PlayBGM(BGM_TYPE.BGM_NORMAL);
		CGameUI.Instance.m_Start.Show();
		m_Fighter1P.Appear();
	}

	private void Update()
	{
		if (IsUI || CGameUI.Instance == null)
			return;

		// The wait-resume popup counts down in real time, since the paused game time stands still.
		if (CGameUI.Instance.m_PopupWaitResume.activeSelf)
		{
			m_fResumeTimer += Time.unscaledDeltaTime;
			if (m_fResumeTimer >= m_fResumeWaitTime)
			{
				m_fResumeTimer = 0f;
				CGameUI.Instance.m_PopupWaitResume.SetActive(false);
				Time.timeScale = 1f;
				CGameUI.Instance.ActivateButton();
			}
		}
	}

	public void PlayAudio(AudioClip clip)
	{
		PlayAudio(clip, 1f);
	}

	public void PlayAudio(AudioClip clip, float fVolume)
	{
		if (clip != null)
			m_AudioSource.PlayOneShot(clip, fVolume);
	}

	/// <summary>The laser sound loops until StopAudioLaser.</summary>
	public void PlayAudioLaser(AudioClip clip)
	{
		m_AudioSourceLaser.clip = clip;
		m_AudioSourceLaser.loop = true;
		m_AudioSourceLaser.Play();
	}

	public void StopAudioLaser()
	{
		m_AudioSourceLaser.Stop();
	}

	public void PlayBGM(BGM_TYPE type)
	{
		m_AudioSourceBGM.clip = UI_BGM[(int)type];
		m_AudioSourceBGM.loop = true;
		m_AudioSourceBGM.Play();
	}

	/// <summary>Removes every enemy bullet on screen (the bomb clears them).</summary>
	public void DestroyAllBullet(bool bAmber)
	{
		foreach (GameObject bullet in GameObject.FindGameObjectsWithTag("enemyBullet"))
			bullet.GetComponent<CBulletCollision>().m_Parent.DestroyBullet(bAmber);
	}

	/// <summary>The fighter has no life left: the screen fades, then the result is shown in "main".</summary>
	public void GameOver()
	{
		IsGameOver = true;
		CGameUI.Instance.GameOver();
		StartCoroutine(GameOverImpl());
	}

	private IEnumerator GameOverImpl()
	{
		yield return new WaitForSeconds(3f);

		if (CCarrier.Instance.State() == CCarrier.STATE.INGAME_SINGLE_PLAY)
		{
			// The play's score, ambers and kills in CGameData give the result main shows; the test
			// menu's plays have no player to credit.
			if (!CGameData.Instance.m_bDevelopmentMode)
				BP2Net.Instance.PlayEnd(CGameData.Instance.m_1P);
			CCarrier.Instance.SetState(CCarrier.STATE.UI_RESULT_SINGLE_PLAY);
		}
		else if (CCarrier.Instance.State() == CCarrier.STATE.INGAME_SPECIAL_MATCH)
			CCarrier.Instance.SetState(CCarrier.STATE.UI_RESULT_SPECIAL_MATCH);

		Exit();
	}

	/// <summary>Leaves the play for the main scene, which reads the carrier's state; a play started from
	/// the test menu goes back there.</summary>
	public void Exit()
	{
		StopAllCoroutines();
		StopAudioLaser();
		m_AudioSourceBGM.Stop();
		Time.timeScale = 1f;
		Application.LoadLevel(CGameData.Instance.m_bDevelopmentMode ? "TestGameMenu" : "main");
	}
}
