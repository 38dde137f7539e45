/*
 * Serves as the abstract base for a scene's manager. It starts CSolteZo, registers itself, and
 * switches between screens loaded from asset bundles. Each screen is loaded on first request from
 * m_screenPackageName plus its name, attached under this object, hidden, and kept in a cache for
 * reuse. NextScreen hides the current screen and shows the requested one, and RemoveScreen drops a
 * screen from the cache and destroys it. UI material textures are filled from the "UIAtlas" bundle
 * on awake and released on destroy.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SolteZo
{
	public abstract class CBaseSceneManager : MonoBehaviour
	{
		public string screenPackageName
		{
			get{ return m_screenPackageName; }
		}
		
		public CBaseScreen screen
		{
			get{ return m_screen; }
		}
		
		/// <summary>
		/// Registers this object as CSolteZo's scene manager and creates m_dic, which GetScreen
		/// needs.
		/// </summary>
		protected virtual void onAwake( string cryptionKey, string adxTrackingClientId, string adxAppleId )
		{
			// Frees assets unused by the previous scene before this one loads its own.
			Resources.UnloadUnusedAssets();
			System.GC.Collect();

			CSolteZo.DebugLog( "CSceneManagerBase::onAwake(string)" );
			CSolteZo.Instance.Init( cryptionKey, adxTrackingClientId, adxAppleId );
			CSolteZo.Instance.sceneManager = this;
			
			m_dic = new Dictionary<string, CBaseScreen>();

			LoadTexture();

			// Keeps the device screen from sleeping while this scene runs.
			Screen.sleepTimeout = -1;
		}
		
		/// <summary>
		/// Same as the other overload but without the tracking IDs.
		/// </summary>
		protected virtual void onAwake( string cryptionKey )
		{
			Resources.UnloadUnusedAssets();
			System.GC.Collect();

			CSolteZo.DebugLog( "CSceneManagerBase::onAwake(string)" );
			CSolteZo.Instance.Init( cryptionKey );
			CSolteZo.Instance.sceneManager = this;
			
			m_dic = new Dictionary<string, CBaseScreen>();
			LoadTexture();
			Screen.sleepTimeout = -1;
		}
		
		/// <summary>
		/// Destroys each cached screen component, then releases the UI textures and unused assets.
		/// </summary>
		protected virtual void OnDestroy()
		{
			if( m_dic != null )
			{
				if( m_dic.Count > 0 )
				{
					foreach( KeyValuePair<string, CBaseScreen> kv in m_dic )
					{
						Destroy( kv.Value );
					}
				}
				m_dic.Clear();
				m_dic = null;
			}

			UnLoadTexture();

			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}

		/// <summary>
		/// Fills only the materials that have no texture yet. Each texture is the asset in the
		/// "UIAtlas" bundle named after its material.
		/// </summary>
		public void LoadTexture()
		{
			for( int i=0; m_materialUI2 != null && i<m_materialUI2.Length; ++i )
			{
				if( m_materialUI2[i] != null && m_materialUI2[i].mainTexture == null ){
					m_materialUI2[i].SetTexture( "_MainTex", CSolteZo.Instance.assetBundleManager.LoadObject<Texture2D> ( "UIAtlas:" + m_materialUI2[i].name ) );
				}
			}		

			for( int i=0; m_materialUI != null && i<m_materialUI.Length; ++i )
			{
				if( m_materialUI[i] != null && m_materialUI[i].mainTexture == null ){
					m_materialUI[i].SetTexture( "_MainTex", CSolteZo.Instance.assetBundleManager.LoadObject<Texture2D> ( "UIAtlas:" + m_materialUI[i].name ) );
				}
			}		
		}

		/// <summary>
		/// Releases each material's texture and clears its reference so LoadTexture can refill it.
		/// </summary>
		public void UnLoadTexture( bool isCamOff = true )
		{
			Camera Cam = GetComponentInChildren<Camera>();

			//! カメラを非表示にするか
			if( isCamOff && Cam != null )
			{
				Cam.gameObject.SetActive( false );
			}

			for( int i=0; m_materialUI2 != null && i<m_materialUI2.Length; ++i )
			{
				if( m_materialUI2[i] != null && m_materialUI2[i].mainTexture != null ){
					Resources.UnloadAsset( m_materialUI2[i].mainTexture );
					m_materialUI2[i].mainTexture = null;
				}
			}
			
			for( int i=0; m_materialUI != null && i<m_materialUI.Length; ++i )
			{
				if( m_materialUI[i] != null && m_materialUI[i].mainTexture != null ){
					Resources.UnloadAsset( m_materialUI[i].mainTexture );
					m_materialUI[i].mainTexture = null;
				}
			}		
		}

		/// <summary>
		/// Every call runs Init(true), on cached and new screens alike. The name is appended to
		/// m_screenPackageName, so "Screens:" plus "Title" gives bundle "Screens" and asset
		/// "Title".
		/// </summary>
		public virtual CBaseScreen GetScreen( string screenname )
		{
			CBaseScreen screen = null;
			if( m_dic.TryGetValue( screenname, out screen ) == true )
			{
				return screen;
			}
			else
			{
				if( m_screenPackageName != null ){
					GameObject obj = CSolteZo.Instance.assetBundleManager.Load( m_screenPackageName+screenname );
					CSolteZo.Assert( obj != null, "CBaseSceneManager::GetScreen("+screenname+") : obj is null" );
					screen = (CBaseScreen) (obj.GetComponent<CBaseScreen>());
					CSolteZo.Assert( screen != null, "CBaseSceneManager::GetScreen("+screenname+") : screen is null" );
					
					(screen).transform.parent = transform;
					(screen).transform.localScale = Vector3.one;
					(screen).transform.localPosition = Vector3.zero;
					
					// New screens start hidden; NextScreen activates them.
					obj.SetActive( false );
					
					m_dic.Add( screenname, screen );
				}
			}

			screen.Init( true );
			
			return screen;
		}
		
		/// <summary>
		/// GetScreen runs before the old screen is hidden, so OnHide receives the screen being
		/// shown.
		/// </summary>
		protected virtual bool NextScreen( string screenname )
		{
			m_prevScreen = m_screen;
			m_screen = GetScreen( screenname );
			
			if( m_prevScreen != null )
			{
				(m_prevScreen).gameObject.SetActive( false );
				(m_prevScreen).OnHide( m_screen );
			}
			
			CSolteZo.Assert( m_screen != null, "CBaseSceneManager::DoNextScreen("+screenname+") : m_screen is null" );
			
			(m_screen).gameObject.SetActive( true );
			(m_screen).OnShow();
			
			return true;
		}
		
		public void RemoveScreen( string screenname )
		{
			CBaseScreen screen = null;
			if( m_dic.TryGetValue( screenname, out screen ) == true )
			{
				RemoveScreen( screen );
			}
		}
		
		/// <summary>
		/// Clears m_screen or m_prevScreen when they refer to this screen. It then finds the cache
		/// key by scanning values and destroys the GameObject.
		/// </summary>
		public void RemoveScreen( CBaseScreen screen )
		{
			if( m_screen == screen )
			{
				m_screen = null;
				CSolteZo.DebugLog( "CBaseSceneManager::RemoveScreen("+(screen).name+") : !! WARNNING !! this scene is current scene!" );
			}
			else if( screen == m_prevScreen )
			{
				m_prevScreen = null;
			}
			
			string key = null;
			if( m_dic != null )
			{
				foreach( KeyValuePair<string, CBaseScreen> kv in m_dic )
				{
					if( kv.Value == screen )
					{
						key = kv.Key;
						break;
					}
				}
				if( key != null )
				{
					m_dic.Remove( key );
				}
			}
			
			Destroy( (screen).gameObject );
			
			screen = null;
		}
		
		/// <summary>
		/// The Escape key is routed to the current screen's back-key handler.
		/// </summary>
		protected virtual void onUpdate()
		{
			if( Input.GetKeyUp( KeyCode.Escape ) )
			{
				onBackKeyReleased();
			}
		}
		
		protected virtual void onBackKeyReleased()
		{
		    if( m_screen != null )
			{
		   		m_screen.OnBackKeyReleased();
			}
		}
		
		protected virtual void onApplicationPause( bool bPaused )
		{
		}
		
		/// <summary>
		/// Suspends the shared memory when focus is lost and resumes it when focus returns.
		/// </summary>
		protected virtual void onApplicationFocus( bool bFocused )
		{
			if( bFocused == false )
			{
				if( m_sharedMemory != null )
					m_sharedMemory.Suspend();
			}
			else if( ( bFocused == true ) && ( m_sharedMemory != null ) )
			{
				m_sharedMemory.Resume();
			}
		}

		/// <summary>
		/// Screen cache keyed by screen name, created in onAwake; GetScreen needs it to exist.
		/// </summary>
		private Dictionary<string, CBaseScreen> m_dic;

		protected string m_screenPackageName;
		protected CBaseScreen m_prevScreen;
		protected CBaseScreen m_screen;
		protected CBaseSharedMemory m_sharedMemory;

		public Material[] m_materialUI;
		public Material[] m_materialUI2;
	}
}
