/*
 * Gets player one ready for a single-play stage, shows a random background and tip, then reloads
 * asset bundles and loads the game scene asynchronously. Start calls Init, which starts the
 * StartLevel coroutine, and Update reads the AsyncOperation that the coroutine stores to step the
 * status label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using SolteZo;

public class CLoadingScreen : CBaseScreen
{
	public UILabel m_lblLoadingTip;
	public UILabel m_lblLoadingStatus;
	public UITexture m_txtBackground;

	AsyncOperation  asyncLevel;

	int				m_nStatus = 0;

	public void Init(){

		// Random.Range with ints excludes the maximum, so background0 to background4 can be
		// picked. Tips likewise come from ids 291 to 312.
		m_txtBackground.mainTexture =  SolteZo.CSolteZo.Instance.assetBundleManager.LoadObject<Texture>( "Loading:background" + Random.Range(0,5) ); 

		Singleton<CGameData>.Instance.m_bDevelopmentMode = false;
		Singleton<CGameData>.Instance.m_bTutorialMode = false;
		Singleton<CGameData>.Instance.m_nButtonLayoutType =  BP2NetUser.Instance.btnLayoutType;

		m_lblLoadingTip.text		= BP2Net.Instance.GetLangText( Random.Range(291,313) );

		// 정렬 (레벨순)
		BP2NetUser.Instance.petInventory.Sort( new PetCompare() );

		// Player data and stage setup happen only in single play; other states go straight to the
		// scene load.
		if( CCarrier.Instance.State() == CCarrier.STATE.INGAME_SINGLE_PLAY ){

			Player1Setting();

			Singleton<CGameData>.Instance.initStage (CGameData.SEQUENCE_RULE.SEQUENCIALY);

		}

		UITexture background = this.transform.Find("Background").GetComponent<UITexture>();
		{
			background.width = (int)(Screen.width*cv);
		}
		StartCoroutine( StartLevel("game") );

	}

	IEnumerator StartLevel( string strScene ){

		// Each step waits 0.1 s, so Sound and SpriteCollectionCommon are reloaded in turn before
		// the scene load begins.
		yield return new WaitForSeconds(0.1f);
		SolteZo.CSolteZo.Instance.assetBundleManager.Reload("Sound");

		yield return new WaitForSeconds(0.1f);
		SolteZo.CSolteZo.Instance.assetBundleManager.Reload("SpriteCollectionCommon");

		yield return new WaitForSeconds(0.1f);
		asyncLevel = Application.LoadLevelAsync(strScene);

		yield return asyncLevel;


	}	

	void Start() {
		Init();
	}

	public override void Update()
	{
		base.Update();
		if( asyncLevel != null ){
			// Progress maps to a step from 0 to 5. For example, 0.45 gives (int)4.5 = 4, halved to
			// 2, and 1.0 gives 5. m_nStatus climbs at most one step per frame toward it, and only
			// steps 1 to 5 have a LOADING_MSG_ label.
			int iStatus = (int)(asyncLevel.progress * 10) / 2;

			if( m_nStatus < iStatus ){
				m_nStatus++;
			} 

			if( 1 <= m_nStatus && 5 >= m_nStatus ) 
				m_lblLoadingStatus.text = Localization.Get( "LOADING_MSG_" + (m_nStatus) );
		}
	}
	
	public void Player1Setting()
	{
		Singleton<CGameData>.Instance.m_1P.SetCharacterData( BP2NetUser.Instance.currentCharacter );
		Singleton<CGameData>.Instance.m_1P.SetPetData( BP2NetUser.Instance.currentPet );

		Singleton<CGameData>.Instance.m_1P.m_nFighterLevel = 	(ObscuredInt)BP2NetUser.Instance.level;
		Singleton<CGameData>.Instance.m_1P.m_nKillCount = 	(ObscuredUShort)0;
		Singleton<CGameData>.Instance.m_1P.m_nScore = ( ObscuredULong )0;	
		Singleton<CGameData>.Instance.m_1P.m_nAmberScore = ( ObscuredULong )0;	

		Singleton<CGameData>.Instance.m_1P.m_nAmber1 = 0;
		Singleton<CGameData>.Instance.m_1P.m_nAmber2 = 0;
		Singleton<CGameData>.Instance.m_1P.m_nAmber3 = 0;
		Singleton<CGameData>.Instance.m_1P.m_nAmber4 = 0;
		Singleton<CGameData>.Instance.m_1P.ResetAddValue();


		SolteZo.CSolteZo.DebugLog("CGameData.Instance.m_nAddHPValue: " + Singleton<CGameData>.Instance.m_nAddHPValue );

		// Bombs come from the carrier in multiplay. Every other state, including the single play
		// that calls this from Init, starts with 1.
		if( CCarrier.Instance.State() == CCarrier.STATE.INGAME_MULTI_PLAY ){
			Singleton<CGameData>.Instance.m_1P.m_nBombCount = (int)CCarrier.Instance.bombCnt;	
		}else{
			Singleton<CGameData>.Instance.m_1P.m_nBombCount = 1;			
		}

		BP2NetUser.MiniPet mini = null;

		// The loop runs over currentMiniPet.Count slots, so m_MiniPet needs at least that many
		// entries.
		for( int idx = 0; idx < BP2NetUser.Instance.currentMiniPet.Count; ++idx ) {

			// int.MaxValue marks an empty slot, which is reset. A filled slot passes level - 1
			// together with its slot index.
			if( BP2NetUser.Instance.currentMiniPet[ idx ] == int.MaxValue ) {
				Singleton<CGameData>.Instance.m_1P.m_MiniPet[ idx ].Reset();

			}else{

				mini = BP2NetUser.Instance.FindMiniPetInInventory( BP2NetUser.Instance.currentMiniPet[ idx ] );
				Singleton<CGameData>.Instance.m_1P.m_MiniPet[ idx ].SetData( mini.type, mini.level - 1, idx );

			}

		}

		mini = null;
		

		// 아이템 소지행렬정보 할당.
		Singleton<CGameData>.Instance.m_1P.m_nItem = BP2NetUser.Instance.currentItem.ToArray();

	}
	
	public void Player2Setting()
	{
	}		

	public void SpecialMatchSetting()
	{
	}		

	class CharacterCompare : IComparer<BP2NetUser.Character> {
		/// <summary>
		/// Orders characters by ascending level.
		/// </summary>
		public int Compare( BP2NetUser.Character a, BP2NetUser.Character b ) {
			if( a.level > b.level )			return 1;
			else if( a.level < b.level )	return -1;
			else 							return 0;
		}
	}

	class PetCompare : IComparer<BP2NetUser.Pet> {
		/// <summary>
		/// Sorts pets by descending shotLevel + laserLevel. For example, 3+2 comes before 1+1, and
		/// equal sums compare as 0.
		/// </summary>
		public int Compare( BP2NetUser.Pet a, BP2NetUser.Pet b ) {
			if( ( a.shotLevel + a.laserLevel ) < ( b.shotLevel + b.laserLevel) )			return 1;
			else if( ( a.shotLevel + a.laserLevel ) > ( b.shotLevel + b.laserLevel) )	return -1;
			else 							return 0;
		}
	}
}
