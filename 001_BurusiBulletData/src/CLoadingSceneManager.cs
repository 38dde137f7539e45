/*
 * Runs the loading scene. It shows the tutorial or the normal loading screen according to the
 * carrier state, and redraws labels when the app regains focus.
 */
using UnityEngine;
using SolteZo;

public class CLoadingSceneManager : CBaseSceneManager
{
	/// <summary>
	/// Tracks focus so that a regain is handled only after a real loss.
	/// </summary>
	bool focused = true;
	
	public int refreshTick = 0;
	private float refreshDelta = 0f;

	protected override void onAwake(string cryptionKey) {
		CSolteZo.DebugLog("CLoadingSceneManager::onAwake(string)");
		
		base.onAwake(cryptionKey);
	}
	
	// ===========================================================
	// MonoBehaviours
	// ===========================================================
	
	void Awake()
	{
		CSolteZo.DebugLog("CLoadingSceneManager::Awake()");
		
		this.onAwake("BugPrincess_2_BlackLabel_Unity3D");
		m_screenPackageName = "UI:Loading/";
	}
	
	void Start() {
		
		// The tutorial state uses the TutorialLoading screen; every other state uses Loading.
		if( CCarrier.Instance.State() == CCarrier.STATE.INGAME_TUTORIAL ){
			m_screen = GetScreen("TutorialLoading");
		}else{
			m_screen = GetScreen("Loading");
		}
		
		CSolteZo.Assert(m_screen != null, "CLoadingSceneManager::Start() : m_screen is null");
		// false is passed for hasBackKey, and OnShow runs only after the object is active.
		m_screen.Init( false );
		m_screen.gameObject.SetActive(true);
		m_screen.OnShow();
	}
	
	private void refreshLabels() {
		// false skips inactive children, so only active labels are marked dirty.
		UILabel[] labels = this.gameObject.GetComponentsInChildren<UILabel>( false );
		
		if( labels != null && labels.Length > 0 ) {
			foreach( UILabel l in labels ) {
				l.SetDirty();
			}
			
			CSolteZo.DebugLog("has " + labels.Length + " uilabels : " + this.refreshTick );
		}
		
		labels = null;
	}
	
	protected override void onUpdate()
	{	
		base.onUpdate();

	}
	
	void OnApplicationFocus( bool focusStatus ) 
	{	
		CSolteZo.DebugLog("OnApplicationFocus : " + focusStatus );
		// Repeated true events while already focused are ignored. A regain after a loss broadcasts
		// SetDirty through every UI root so labels redraw.
		if (focusStatus && focused == false) 
		{
			onApplicationFocus(true);
			focused = true;
			CSolteZo.DebugLog("=====Intro Pause redraw Label UI");
			UIRoot.Broadcast("SetDirty");
		} 
		else if (!focusStatus) 
		{
			onApplicationFocus(false);
			focused = false;
		}		
	}
}
