/*
 * Keeps one scene-wide manager that stacks NGUI popups, hands out panel depths from a shared
 * counter and maps server error codes to alerts. A CPopupBase copies a Resources prefab under UI
 * Root, then runs InitCoroutine on the manager. That coroutine waits while an Invite_pop popup is
 * on top, takes depths, wires the close button and pushes the popup onto the stack in onInit. Show
 * waits for that init and plays the window tween. Hide plays the tween back, and onHide returns
 * the depths, leaves the stack and destroys the root. Restart, logout and quit actions are hung on
 * an alert's OnHide event.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SolteZo;

public class CPopupManager : MonoBehaviour
{

	// 싱글톤 인스턴스 
	private static CPopupManager _instance;
	/// <summary>
	/// Looks up any active CPopupManager first; otherwise it creates a GameObject named
	/// CPopupManager and adds the component, so the first popup constructed can create the manager.
	/// </summary>
	public static CPopupManager Instance {

		get {
			if (!_instance) {

				// 주어진 타입의 액티브 오브젝트를 검색합니다.
				_instance = GameObject.FindObjectOfType (typeof(CPopupManager)) as CPopupManager;

				if (!_instance) {

					GameObject popup = new GameObject ();		
					popup.name = "CPopupManager";					

					// 새로운 인스턴스를 생성합니다.
					_instance = popup.AddComponent (typeof(CPopupManager)) as CPopupManager;
				}
			}
			return _instance;
		}
	}

	private CPopupBase popup = null;
	/// <summary>
	/// Shared by the restart, logout and maintenance alerts; it is created once, and its OnHide
	/// handlers are attached only at that moment.
	/// </summary>
	private CAlert restartAppAlert;

	private object depthLock = new object ();

	/// <summary>
	/// Starts at 10; increaseDepth and decreaseDepth step it by one under depthLock and return the
	/// new value. With nothing open, a popup whose root has two child panels takes 11 for the root
	/// and 12 and 13 for the children; its onHide decrements three times, back to 10.
	/// </summary>
	private int depth = 10;
	public int increaseDepth()
	{

		lock (depthLock) {
			return ++depth;
		}
	}
	public int decreaseDepth()
	{
		lock (depthLock) {
			return --depth;
		}
	}

    /// <summary>
    /// Open popups, newest on top: onInit pushes, onHide removes through RemoveFromStack, and
    /// RemoveAll pops. popupList holds the roots still waiting in InitCoroutine.
    /// </summary>
    private Stack<CPopupBase> popupStack = new Stack<CPopupBase>();
    private List<GameObject> popupList = new List<GameObject>();

    public int popupCount()
    {
        return this.popupStack.Count;
    }

    /// <summary>
    /// Enumerating a Stack yields the top first and its constructor pushes in order, so the list is
    /// reversed before rebuilding to keep the order. Example: top-to-bottom C, B, A without B gives
    /// list C, A, reversed to A, C, rebuilt with C on top. A target not in the stack changes
    /// nothing.
    /// </summary>
    private void RemoveFromStack(CPopupBase target)
    {
        if (!popupStack.Contains(target))
            return;
        List<CPopupBase> items = new List<CPopupBase>(popupStack);
        items.Remove(target);
        items.Reverse();
        popupStack = new Stack<CPopupBase>(items);
    }

    /// <summary>
    /// Hides the top popup only when its backToClose is set, and returns false for an empty stack
    /// or a popup that does not allow it. True means the hide has started; the popup leaves the
    /// stack only when onHide runs.
    /// </summary>
    public bool HideTop()
    {
        if (this.popupStack.Count > 0)
        {
            // Peek, not Pop: onHide takes the popup off the stack itself once the hide animation ends.
            popup = popupStack.Peek();
            if (popup.backToClose == true)
            {
                popup.Hide();
                popup = null;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Each popup is popped before Hide, so onHide's RemoveFromStack finds nothing left to remove.
    /// forceHide makes onHide drop the OnHide subscribers uncalled, so restart, logout or quit
    /// handlers on those alerts do not run.
    /// </summary>
    public void RemoveAll()
    {
        CPopupBase p = null;
        while(popupStack.Count > 0)
        {
            // onHide gives back the root panel depth, along with one depth per child panel.
            p = Instance.popupStack.Pop();
            p.forceHide = true;
            p.Hide();
        }

        // Every popup's init and show coroutines run on this manager, so this cancels them; roots
        // still waiting in InitCoroutine are then destroyed from popupList.
        StopAllCoroutines();
        while(popupList.Count > 0)
        {
            GameObject g = popupList[0];
            GameObject.Destroy(g);
            popupList.Remove(g);
        }
    }

	void OnDestory ()
	{
		CPopupBase p = null;

		// 스택에 저장되어 있는 팝업창들을 하나씩 꺼내 Hide 해준다
		while ((p = popupStack.Pop ()) != null) {
			p.Hide ();
		}

		// 스택을 초기화 한다
		popupStack = null;

		// 락을 초기화 한다
		depthLock = null;
	}

	// Error에 맞는 알림창을 띄워줌
	public void ShowAlert (BP2Net.ERRORCODE err)
	{
		// The message always comes from getLocalizedErrorString, and the switch picks only a title
		// and the follow-up; some titles are localized and some are fixed ERROR literals. A code
		// absent from the switch leaves title null, and when title or message is empty nothing is
		// shown.
		string title = null;
		string desc = null;
		bool restart = false;
		bool logout = false;

        // 디폴트 처리
        desc = BP2Net.Instance.getLocalizedErrorString(err);
		
		switch (err) {
		case BP2Net.ERRORCODE.NOT_TERM_LOTTERY:
        case BP2Net.ERRORCODE.DAILY_LARVACOUNT_OVER:
        case BP2Net.ERRORCODE.FRIEND_COUNT_OVER:
        case BP2Net.ERRORCODE.PAYMENTCODE_ERROR:
			title = Localization.Get ("TITLE_NOTIFICATION");
			break;
        case BP2Net.ERRORCODE.DONT_SAIL_PRODUCT:
        case BP2Net.ERRORCODE.DONT_BUY_MAX_CHAR:
        case BP2Net.ERRORCODE.DONT_BUY_MAX_PET:
        case BP2Net.ERRORCODE.MINIPET_INVEN_FULL:
        case BP2Net.ERRORCODE.HSP_API_CALL_FAIL:
        case BP2Net.ERRORCODE.ERROR_RECEIPT:
        case BP2Net.ERRORCODE.LEFT_SEND_GIFT_TIME:
        case BP2Net.ERRORCODE.DAY_GIFT_COUNT_OVER:
            title = Localization.Get ("TITLE_NOTIFICATION");
            break;
        case BP2Net.ERRORCODE.NOT_ENOUGH_GOLD_POINT:
            title = Localization.Get("NOT_ENOUGH_GOLD_POINT");
            break;
        case BP2Net.ERRORCODE.PLAY_KEY_DOESNOT_MATCH:
            title = Localization.Get("PLAY_KEY_DOESNOT_MATCH");
            break;
        case BP2Net.ERRORCODE.FULL_MINIPET_INVENTORY:
            title = Localization.Get("FULL_MINIPET_INVENTORY");
            break;
        case BP2Net.ERRORCODE.NOT_EXIST_MAX_LEVEL_PET_FOR_EXTRACT_SPIRIT:
        case BP2Net.ERRORCODE.NOT_EXIST_ITEM_NUMBER:
        case BP2Net.ERRORCODE.NOT_EXIST_CAPSULE:
        case BP2Net.ERRORCODE.WRONG_MINIPET_INVENTORY_IDX:
        case BP2Net.ERRORCODE.NOT_ENOUGH_MINIPETS_FOR_LEVEL_UP:
			title = "ERROR 4";
			break;
		case BP2Net.ERRORCODE.LEVEL_POINT_DOESNOT_MATCH:
        case BP2Net.ERRORCODE.NOT_EXIST_SPIRIT:
			title = "ERROR 9";
			break;
        case BP2Net.ERRORCODE.ALREADY_OPENED_PRESENT:
			title = "ERROR 8";
			break;
        case BP2Net.ERRORCODE.ALREADY_SUPPLIED_WEEKLY_RANKING_REWARD:
			title = "ERROR 7";
			break;
        case BP2Net.ERRORCODE.CANNOT_REVIBE_ANYMORE:
			title = "ERROR 6";
			break;
        case BP2Net.ERRORCODE.CANNOT_CONTINUE_ANYMORE:
			title = "ERROR 5";
			break;
        case BP2Net.ERRORCODE.NOT_SALES_PERIOD:
			title = Localization.Get ("NOT_SALES_PERIOD");
			break;
        case BP2Net.ERRORCODE.CANNOT_EQUIP_ITME:
        case BP2Net.ERRORCODE.NOT_EXIST_WEAPON:
        case BP2Net.ERRORCODE.NOT_EXIST_MINIPET:
        case BP2Net.ERRORCODE.NOT_EXIST_PET:
        case BP2Net.ERRORCODE.NO_ITEM:
			title = "ERROR 3";
			break;
        case BP2Net.ERRORCODE.OBTAIN_GOLD_ERROR:
        case BP2Net.ERRORCODE.OBTAIN_SCORE_ERROR:
			title = "ERROR 2";
			break;
        case BP2Net.ERRORCODE.LEVEL_ERROR:
			title = "ERROR 1";
			break;
        case BP2Net.ERRORCODE.NOT_EXIST_CHARACTER:
			title = Localization.Get ("NOT_EXIST_CHARACTER");
			break;
        case BP2Net.ERRORCODE.ABNORMAL_ACCESS:
			title = Localization.Get ("ABNORMAL_ACCESS");
			logout = true;
			break;
        case BP2Net.ERRORCODE.NOT_EXIST_PRODUCT:
			title = Localization.Get ("NOT_EXIST_PRODUCT");
			break;
        // FAIL reuses the PLAY_KEY_DOESNOT_MATCH title key and restarts the game once the alert
        // closes.
        case BP2Net.ERRORCODE.FAIL:
			title = Localization.Get ("PLAY_KEY_DOESNOT_MATCH");
			restart = true;
			break;
        // Shows its own fixed alert; title stays null, so the check below returns without showing
        // a second one.
        case BP2Net.ERRORCODE.BLOCKED_USER:
			ShowBlockedUserAlertAndLogoutAndRestartApp ();
			break;
		}
		if (string.IsNullOrEmpty (title) || string.IsNullOrEmpty (desc))
			return;

		// Only ABNORMAL_ACCESS sets logout and only FAIL sets restart; every other code gets a
		// plain alert with no follow-up.
		if (logout) {
			ShowAlertAndLogoutAndRestartApp (title, desc);
		} else if (restart) {
			ShowAlertAndRestartApp (title, desc);
		} else {
			ShowAlert (title, desc);
		}
	}

	public CAlert CreateAlert ()
	{
		CAlert alert = new CAlert ();
		return alert;
	}

	//알림창 띄우기
	public void ShowAlert (string title, string msg)
	{
		CAlert alert = new CAlert ();
		alert.Show (title, msg);
		alert = null;
	}

	//알림창츨 띄우고 It Closed Event를 구해서 재시작을 한다
	public void ShowAlertAndRestartApp (string title, string msg)
	{
		// RestartApp is subscribed only when the shared alert is first created, so whichever
		// restart method runs first decides whether ForceLogout is attached as well.
		if (restartAppAlert == null) {
			restartAppAlert = new CAlert ();
			restartAppAlert.OnHide += RestartApp;
		}
		restartAppAlert.Show (title, msg);
	}

	public void ShowNetworkAlertAndRestartApp (string detail)
	{
	}

	private IEnumerator ShowNetwrokAlertAndRestartAppCoroutine (string title, string message)
	{
		yield return new WaitForSeconds (0.1f);

		if (restartAppAlert == null) {
			restartAppAlert = new CAlert ();
			restartAppAlert.OnHide += RestartApp;
		}
		restartAppAlert.Show (title, message);

		yield break;
	}

	public void ShowMaintenanceAlertAndRestartApp (string msg)
	{
		if (restartAppAlert == null) {
			restartAppAlert = new CAlert ();
			restartAppAlert.OnHide += RestartApp;
		}
		restartAppAlert.Show (Localization.Get ("TITLE_NOTIFICATION"), msg);
	}

	public void ShowBlockedUserAlertAndLogoutAndRestartApp ()
	{
		// ForceLogout is added before RestartApp, so the logout runs first on hide. Each handler
		// unsubscribes itself from the alert. This does not skip the other handler in the same
		// raise, because the invocation list is fixed when OnHide is raised.
		if (restartAppAlert == null) {
			restartAppAlert = new CAlert ();
			restartAppAlert.OnHide += ForceLogout;
			restartAppAlert.OnHide += RestartApp;
		}
		restartAppAlert.Show (Localization.Get ("TITLE_NOTIFICATION"), Localization.Get ("PM_LBL_BLOCK_ACCOUNT"));
	}

	public void ShowAlertAndLogoutAndRestartApp (string title, string msg)
	{
		if (restartAppAlert == null) {
			restartAppAlert = new CAlert ();
			restartAppAlert.OnHide += ForceLogout;
			restartAppAlert.OnHide += RestartApp;
		}
		restartAppAlert.Show (title, msg);
	}

	public void ShowNotEnoughMemoryAlert ()
	{
		CAlert alert = new CAlert ();
		alert.Show (Localization.Get ("TITLE_NOTIFICATION"), Localization.Get ("PM_LBL_NOTENOUGH_MEMORY"));
		alert = null;
	}

	public void ShowKickedAndTerminateApp ()
	{
		// The connection is closed before the alert appears; TerminateApp quits the app once the
		// alert is hidden.
		BP2NetClient.Instance.DisconnectForTerminate ();

		CAlert alert = new CAlert ();
		alert.OnHide += TerminateApp;
		alert.Show (Localization.Get ("TITLE_NOTIFICATION"), Localization.Get ("STR_CONNECTION_RESET"));
		alert = null;
	}

	public void ShowNotEnoughStorageAndTerminateApp ()
	{
		CAlert alert = new CAlert ();
		alert.OnHide += TerminateApp;
		alert.Show (Localization.Get ("TITLE_NOTIFICATION"), Localization.Get ("STR_NOT_ENOUGH_STORAGE"));
		alert = null;
	}

	private void TerminateApp (CPopupBase a)
	{
		a.OnHide -= TerminateApp;
		BP2Net.Instance.ApplicationQuit ();
	}

	public CAlert ShowWaitAlert (string title, string msg)
	{
		CAlert alert = new CAlert ();
		alert.Show (title, msg, true);

		return alert;
	}

	private void RestartApp (CPopupBase a)
	{
		CSolteZo.DebugLog("CPopupManager::RestartApp() !");
		a.OnHide -= RestartApp;
		BP2Net.Instance.RestartGame ();
	}

	private void ForceLogout (CPopupBase a)
	{
		a.OnHide -= ForceLogout;
		BP2Net.Instance.ForceLogout ();
	}

	/// <summary>
	/// Only the top popup gets OnUpdate, and only while canupdate is set, which lasts from onShow
	/// until Hide.
	/// </summary>
	void Update ()
	{
		//팝업 스택에 팝업창이 존재하는지 확인한다
		if (popupStack.Count > 0) {

			CPopupBase top = popupStack.Peek ();
			if (top != null && top.canupdate == true) {
				top.OnUpdate ();
			}
		}
	}

	public class CPopupBase
	{

		public GameObject m_goRoot { get; protected set; }

        public int depth
        {
            set 
            {
                m_goRoot.GetComponent<UIPanel>().depth = value;
            }
            get 
            {
                return m_goRoot.GetComponent<UIPanel>().depth;
            }
        }

        public Vector2 pos; // 위치

		// UI 요소들의 인스턴스
		protected GameObject m_goBackground;
		protected GameObject m_goWindow;
		protected GameObject m_goBtnClose;
		GameObject m_goInviteFriendsGrid;
		public bool canupdate = false;
		public bool initialized = false;
		public bool forceHide = false;
        
		/// <summary>
		/// Set only by onClickBtnClose and cleared by onShow, so repeated close clicks start just
		/// one hide.
		/// </summary>
		protected bool isHideState = false;

        public CPopupBase()
        { 
        }

		/// <summary>
		/// When no Invite_pop popup is on top, InitCoroutine, including the subclass onInit,
		/// finishes before this constructor returns. By then subclass field initializers have run,
		/// but subclass constructor bodies have not.
		/// </summary>
		public CPopupBase (string prefab)
		{
            this.canupdate = false;

            this.Init(prefab);
		}

		protected void Init (string prefab)
		{
			if(string.IsNullOrEmpty(prefab)){
				prefab = "BP2UI/Prefabs/PopupBase";
			}
			m_goRoot = (GameObject)GameObject.Instantiate (Resources.Load (prefab));
			m_goRoot.transform.parent = GameObject.Find ("UI Root").transform;
			m_goRoot.transform.localScale = Vector3.one;
			m_goRoot.transform.localPosition = Vector2.zero;
			initialized = false;
			CPopupManager.Instance.StartCoroutine( InitCoroutine() );
		}
        
		/// <summary>
		/// Polls every 0.01 seconds while the stack's top popup has a root name starting with
		/// Invite_pop, so no popup is stacked above it until it leaves the top.
		/// </summary>
		public IEnumerator InitCoroutine()
		{
			m_goRoot.SetActive(false);

			CPopupBase top = null;
			CPopupManager.Instance.popupList.Add (m_goRoot);
			while(true)
			{
				if (CPopupManager.Instance.popupStack.Count == 0)
					break;

				top = CPopupManager.Instance.popupStack.Peek ();
				if (top != null && top.m_goRoot != null && ((GameObject)top.m_goRoot).name.StartsWith("Invite_pop"))
				{
					yield return new WaitForSeconds(0.01f);
				}
				else
				{
					break;
				}
			}

			CPopupManager.Instance.popupList.Remove (m_goRoot);
			UIPanel panel = m_goRoot.GetComponent<UIPanel>();

			if (panel == null)
			{
				m_goRoot.AddComponent<UIPanel> ();
				panel = m_goRoot.GetComponent<UIPanel>();
			}
			
			panel.depth = CPopupManager.Instance.increaseDepth ();

			Transform tmp = m_goRoot.transform.Find ("Background");
			if (tmp != null) {
				m_goBackground = tmp.gameObject;
			}

			// Window is required; Background and BtnClose are optional. BtnClose is found directly
			// under Window, or else through CSolteZo.Find.
			m_goWindow = m_goRoot.transform.Find ("Window").gameObject;

			tmp = m_goWindow.transform.Find ("BtnClose");
			if( tmp == null ){
				GameObject go = CSolteZo.Find("BtnClose", m_goWindow);
				if( go != null )
					tmp = go.transform;
			}

			// A close button gets a one-shot click to onClickBtnClose and enables HideTop. Without
			// one, backToClose is false unless the subclass onInit sets it.
			if( tmp != null )
			{
				m_goBtnClose = tmp.gameObject;
				m_goBtnClose.GetComponent<UIButton> ().AddOnClickOneshot (new EventDelegate.Callback (this.onClickBtnClose));
				this.backToClose = true;
			} else {
                this.backToClose = false;
            }

			
			// The subclass onInit runs here and has to call base.onInit, which pushes this popup
			// onto the stack.
			onInit ();
			
			// The search includes inactive children and the root's own panel, which the loop
			// skips. Children are sorted by their prefab depth and renumbered from the counter,
			// keeping their order: after a root at 11, children with depths 5 and 2 get 13 and 12.
			UIPanel[] childPanels = m_goRoot.GetComponentsInChildren<UIPanel>(true);
			
			if (childPanels != null && childPanels.Length > 0) {
				
                foreach (UIPanel childPanel in childPanels) {      
                    if (panel != childPanel)
                        childPanelList.Add (childPanel);
                }
                childPanelList.Sort (delegate(UIPanel r1, UIPanel r2) {
                    if (r2.depth == r1.depth)
                        return 0;
                    else if (r2.depth > r1.depth)
                        return -1;
                    else
                        return 1;
                });
                foreach (UIPanel childPanel in childPanelList) {
					
                    childPanel.depth = CPopupManager.Instance.increaseDepth ();
                }
            }

            childPanels = null;
			
            // initialized is set last, so ShowCoroutine waits for all the steps above.
            m_goRoot.SetActive (false);
            initialized = true;
			
			yield break;
		}

        private List<UIPanel> childPanelList = new List<UIPanel> ();

		// 자식 클래스에서 공통적으로 실행할 onInit() 를 구현한다
		protected virtual void onInit ()
		{
			// 팝업매니져가 가지고 있는 스택에다가 넣어준다
			CPopupManager.Instance.popupStack.Push (this);

			if (OnInit != null)
				OnInit (this);
		}

        public bool backToClose { get; set; }
        public event Action<CPopupBase> OnInit;

		// 화면에 팝업을 보여준다
		public virtual void Show ()
		{
			CPopupManager.Instance.StartCoroutine(ShowCoroutine());
		}

        private IEnumerator ShowCoroutine()
        {
            while (initialized == false)
            {
                yield return new WaitForSeconds(0.01f);
            }

            // If the window's scale x is not 1, the tween's end value becomes that current scale;
            // onShow is registered as a one-shot on the tween's finish.
            if (m_goWindow.GetComponent<TweenScale>() != null)
            {
                if (m_goWindow.transform.localScale.x != 1)
                {
                    m_goWindow.GetComponent<TweenScale>().to = m_goWindow.transform.localScale;
                }
                m_goWindow.GetComponent<TweenScale>().AddOnFinishedOneshot(onShow);
            }

            // An already active root only replays the forward tweens. Otherwise activating the
            // root shows it, and onShow is called directly when no TweenScale will call it.
            if (m_goRoot.activeSelf == true)
            {
                    if (m_goWindow.GetComponent<TweenScale>() != null)
                        m_goWindow.GetComponent<TweenScale>().PlayForward();

                    if (m_goBackground != null)
                    {
                        if (m_goBackground.GetComponent<TweenAlpha>() != null)
                            m_goBackground.GetComponent<TweenAlpha>().PlayForward();
                    }
            }
            else
            {
                m_goRoot.SetActive(true);
                if (m_goWindow == null || m_goWindow.GetComponent<TweenScale>() == null)
                    onShow();
            }
        }

		public void Show (Vector2 _pos)
		{
			Vector3 tmp = new Vector3 (_pos.x, _pos.y, 0); 
			m_goRoot.transform.localPosition = tmp;
			m_goRoot.transform.localScale = Vector3.one;
			Show ();	
		}

		public event Action<CPopupBase> OnShow;

		/// <summary>
		/// Raises OnShow, re-arms the close guard, enables OnUpdate and sets refreshTick to 0 on
		/// the scene manager, cast to the type of the main, intro or loading scene; other scenes
		/// skip the reset.
		/// </summary>
		protected virtual void onShow ()
		{

			if (OnShow != null)
				OnShow (this);
			isHideState = false;
            this.canupdate = true;

			// refresh
			if(Application.loadedLevelName.Equals("main")){
				((CSceneManager)CSolteZo.Instance.sceneManager).refreshTick = 0;
			}else if(Application.loadedLevelName.Equals("intro")){
				((CIntroSceneManager)CSolteZo.Instance.sceneManager).refreshTick = 0;
			}else if(Application.loadedLevelName.Equals("loading")){
				((CLoadingSceneManager)CSolteZo.Instance.sceneManager).refreshTick = 0;
			}
		}

		public virtual void onClickBtnClose ()
		{
			if (isHideState == true)
				return;
			isHideState = true;
			this.Hide ();
		}

		/// <summary>
		/// The first of TweenScale, TweenPosition or TweenAlpha found on the window plays back and
		/// calls onHide when done; with none, onHide runs at once. The background fade does not
		/// gate onHide. Once onHide has cleared m_goWindow, a later Hide calls no onHide.
		/// </summary>
		public virtual void Hide ()
		{
            this.canupdate = false;
			if (m_goWindow != null) {
				if (m_goWindow.GetComponent <TweenScale> () != null) {
					m_goWindow.GetComponent <TweenScale> ().AddOnFinishedOneshot (onHide);
					m_goWindow.GetComponent<TweenScale> ().PlayReverse ();
				} else if (m_goWindow.GetComponent <TweenPosition> () != null) {
					m_goWindow.GetComponent <TweenPosition> ().PlayReverse ();
					m_goWindow.GetComponent <TweenPosition> ().AddOnFinishedOneshot (onHide);
				} else if (m_goWindow.GetComponent <TweenAlpha> () != null) {
					m_goWindow.GetComponent <TweenAlpha> ().from = 1;
					m_goWindow.GetComponent <TweenAlpha> ().PlayReverse ();
					m_goWindow.GetComponent <TweenAlpha> ().AddOnFinishedOneshot (onHide);
				} else {
					onHide ();
				}
			}

			if (m_goBackground != null) {
				if (m_goBackground.GetComponent<TweenAlpha> () != null) {
					m_goBackground.GetComponent<TweenAlpha> ().PlayReverse ();
				}
			}
		}

		public event Action<CPopupBase> OnHide;

		/// <summary>
		/// Must run once per popup: it releases this popup's depths, takes itself off the stack and
		/// destroys the root.
		/// </summary>
		protected virtual void onHide ()
		{
			m_goRoot.SetActive (false);

			if (childPanelList != null && childPanelList.Count > 0)
			{
				for (int k=0; k < childPanelList.Count; k++)
				{
					CPopupManager.Instance.decreaseDepth ();
				}
				childPanelList.Clear ();
			}
			childPanelList = null;
			
			CPopupManager.Instance.decreaseDepth ();

			if (CPopupManager.Instance.popupStack.Count > 0) {
				// Removes the popup being hidden, wherever it sits in the stack.
				CPopupManager.Instance.RemoveFromStack (this);
			}

			// With forceHide set by RemoveAll, the subscribers are dropped uncalled; otherwise
			// they run after the popup has left the stack.
			if (OnHide != null)
            {
                if (this.forceHide == false)
                {
                    OnHide(this);
                }
                else
                {
                    OnHide = null;
                }
            }

			m_goBtnClose = null;
			m_goWindow = null;
			m_goBackground = null;

			m_goRoot.transform.parent = null;
			GameObject.Destroy( m_goRoot );
			m_goRoot = null;
		}

        public virtual void OnUpdate()
        {
        }

		protected GameObject FindObject(string path)
		{
			return FindObject (path, null);
		}
		
		/// <summary>
		/// Walks a colon-separated path with Transform.Find, starting from objParent, or from the
		/// window when objParent is null: Panel:Label finds Label under Panel. An empty path
		/// returns null. A segment that is not found resets cur, so the next segment is searched
		/// from the start object again.
		/// </summary>
		protected GameObject FindObject(string path, GameObject objParent)
		{
			GameObject ret = null;
			Transform cur = null;
			
			if (path.Length > 0)
			{
				string []strPath = path.Split(':');
				
				if (strPath.Length > 0)
				{
					foreach (string dir in strPath)
					{
						if( cur==null )
						{
							// 가장 먼저 시작시 m_goWindow.transform로 시작
							if( objParent != null )
							{
								cur = objParent.transform.Find (dir);
							}
							else
							{
								cur = m_goWindow.transform.Find (dir);
							}
						}
						else
						{
							cur = cur.Find (dir);
						}
					}
					
					if (cur != null)
					{
						ret = cur.gameObject;
					}
				}
			}
			
			return ret;
			
		}		

	};

}; // end of class CPopupManager
