/*
 * Keeps a table of asset bundles keyed by bundle name and brings it up to date from a JSON version
 * list fetched from a base URL. Init starts a chain of steps. The list is fetched with up to three
 * retries, and entries CCache already holds are registered by GenerateCached. The free space at
 * the cache path is then checked against the remaining download size plus a fifth, and Download
 * runs several worker coroutines over one shared list of zipped bundles. CCache unzips each
 * download and reports it through onUnzipResult, which adds or updates the table, while Load and
 * LoadObject read from the table or fall back to Resources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

namespace SolteZo
{
	public class AssetBundleManager
	{
	/// <summary>
	/// Sent through cbAssetBundleManager. START_DOWNLOAD, NOW_DOWNLOADING and the two
	/// LOAD_ASSET_BUNDLE values also serve as per-bundle states in DOWNLOAD_INFO.
	/// </summary>
	public enum STATE
		{
		NULL_OR_EMPTY_VERSION_INFO_URL,
		ASSET_BUNDLE_VERSION_INFO_PARSING_FAIL,
		ASSET_BUNDLE_VERSION_INFO_FAIL,
		INVALID_ASSET_BUNDLE_VERSION_INFO,
		LOAD_ASSET_BUNDLE_SUCCESS,
		LOAD_ASSET_BUNDLE_FAIL,
		DONE_LOAD_ASSET_BUNDLE_VERSION_INFO,
		NOT_ENOUGH_DISK_SPACE,
		START_DOWNLOAD,
		NOW_DOWNLOADING,
		UNZIP_NOW,
		DONE_LOAD_ALL_ASSET_BUNDLE
		}
		
		public delegate void delegateAssetBundleManager( STATE state );
		/// <summary>
		/// current is the count of bundles finished, total is the number being downloaded, and
		/// progress runs from 0 to 1, weighted by each bundle's size.
		/// </summary>
		public delegate void delegateAssetBundleDownload( int current, int total, float progress );
		
	/// <summary>
	/// One entry of the table; exist marks a bundle CCache holds, so a null assetBundle can be
	/// loaded on demand through Reload.
	/// </summary>
	public class AssetBundleRef
	{
		public AssetBundle assetBundle;
		public int version;
		public string crc;
		public string changeTime;
		public string path;
		public string bundlename;

		public bool exist;
		
		public AssetBundleRef( int version, string crc, string changeTime, string path, string bundlename )
		{
			this.version = version;
			this.crc = crc;
			this.changeTime = changeTime;
			this.path = path;
			this.bundlename = bundlename;
		}
		
		/// <summary>
		/// Loads the bundle only when CCache reports it cached with this exact version, crc and
		/// changeTime; otherwise assetBundle stays as it was.
		/// </summary>
		public void Reload()
		{
			if( CCache.isCached( bundlename, version, crc, changeTime ) )
			{
				assetBundle = CCache.bundle( bundlename );
			}
		}
	}

	/// <summary>
	/// Filled by GenerateCached for bundles already cached and by onUnzipResult for new downloads.
	/// </summary>
	private Dictionary<string, AssetBundleRef> assetBundles;
	public AssetBundleManager.delegateAssetBundleManager cbAssetBundleManager;
	public AssetBundleManager.delegateAssetBundleDownload cbAssetBundleDownload;
	
	private string abBaseURL;
	private string abInfoName;
	
	private JSONArray abVersionInfoArr;
	/// <summary>
	/// The version list split in two: entries still to fetch and entries CCache already matches.
	/// </summary>
	private JSONArray downloadFiles;
	private JSONArray cachedFiles;
	
	/// <summary>
	/// Sum of the size fields of the entries that must be downloaded, used by the disk-space check.
	/// </summary>
	private ulong totaldownloadsize;
	/// <summary>
	/// Re-requests left for WaitForRequest; shared by every retry of the version-list fetch.
	/// </summary>
	private int retry;
	/// <summary>
	/// Kept so onUnzipResult can stop Download when an unzip fails.
	/// </summary>
	private IEnumerator downloadRoutine;

	/// <summary>
	/// Returns null both when the table hasn't been created yet and when the key is absent.
	/// </summary>
	public AssetBundleRef getBundle( string key )
	{
		AssetBundleRef asset;
		if( assetBundles != null )
		{
			if( assetBundles.TryGetValue( key, out asset ) )
			{
				return asset;
			}
		}
		return null;
	}

	/// <summary>
	/// The table is created only once, so entries survive a second Init. Both callbacks must be set
	/// before the chain runs, because most later reports call them without a null check.
	/// </summary>
	public void Init( string abBaseURL, string abInfoName, AssetBundleManager.delegateAssetBundleManager cbAssetBundleManager, AssetBundleManager.delegateAssetBundleDownload cbAssetBundleDownload )
	{
		if( assetBundles == null )
		{
			assetBundles = new Dictionary<string, AssetBundleRef>();
		}

		// Clears Unity's built-in cache; the bundles here are read from CCache instead.
		Caching.CleanCache();

		this.abBaseURL = abBaseURL;
		this.abInfoName = abInfoName;
		
		this.cbAssetBundleManager = cbAssetBundleManager;
		this.cbAssetBundleDownload = cbAssetBundleDownload;
		
		if( (string.IsNullOrEmpty( this.abBaseURL ) == true) || (string.IsNullOrEmpty( this.abInfoName ) == true) )
		{
			if( cbAssetBundleManager != null )
			{
				cbAssetBundleManager( AssetBundleManager.STATE.NULL_OR_EMPTY_VERSION_INFO_URL );
			}
			
			CSolteZo.DebugLog("Asset Bundle version info url is null or empty");
			return;
		}
		
		LoadAssetBundleVersionInfo();
	}
	
	private void LoadAssetBundleVersionInfo()
	{
		CSolteZo.DebugLog( abBaseURL + abInfoName );
		// The URL is a plain concatenation, so abBaseURL needs its own trailing separator;
		// download URLs are built the same way.
		WWW req = new WWW( abBaseURL + abInfoName );	
		retry = 3;
		
		CSolteZo.Instance.StartCoroutine( WaitForRequest( req, new onResult(onLoadAssetBundleVersionInfo) ) );
	}
	
	private void onLoadAssetBundleVersionInfo( bool success, string text )
	{
		if( success == true )
		{
			JSONNode node;
			try
			{
				// Text that fails to parse reports the parsing-fail state and ends the chain here.
				node = JSON.Parse( text );
				abVersionInfoArr = node.AsArray;
			}
			catch( System.Exception e )
			{
				CSolteZo.DebugLog( "Parse Failure : " + text );
				cbAssetBundleManager( AssetBundleManager.STATE.ASSET_BUNDLE_VERSION_INFO_PARSING_FAIL );
				return;
			}
			
			if( abVersionInfoArr == null || abVersionInfoArr.Count <= 0 )
			{
				cbAssetBundleManager( AssetBundleManager.STATE.INVALID_ASSET_BUNDLE_VERSION_INFO );
				return;
			}
			
			// Reported before the list is split, so it arrives even when every bundle is already
			// cached.
			cbAssetBundleManager( STATE.DONE_LOAD_ASSET_BUNDLE_VERSION_INFO );

			downloadFiles = new JSONArray();
			cachedFiles = new JSONArray();

			// Each entry is expected to carry bundleName, version, crc, changeTime and size.
			foreach( JSONNode node1 in abVersionInfoArr )
			{
				if( CCache.isCached( node1["bundleName"], node1["version"].AsInt, node1["crc"], node1["changeTime"] ) == true )
				{
					cachedFiles.Add( node1 );
				}
				else
				{
					downloadFiles.Add( node1 );
					string size = (string)node1["size"];
					// size is a decimal string; Convert.ToUInt64 throws on anything else.
					totaldownloadsize += System.Convert.ToUInt64(size);
				}
			}

			// Cached entries are registered first, and GenerateCached then goes on to the disk
			// check itself; with nothing cached the check starts here.
			if( cachedFiles.Count > 0 )
			{
				CSolteZo.Instance.StartCoroutine( GenerateCached() );
			}
			else
			{
				if( downloadFiles.Count > 0 )
				{
					CSolteZo.Instance.getAvailableDiskSize( CCache.cachedPath(), new CSolteZo.ResponseHandler.onGetAvailableStorageSize( onGetAvailableDiskSize ) );
				}
				else
				{
					cbAssetBundleManager( AssetBundleManager.STATE.DONE_LOAD_ALL_ASSET_BUNDLE );
				}
			}
		}
		else
		{
			CSolteZo.DebugLog("Failure : " + text);
			if( cbAssetBundleManager != null )
			{
				cbAssetBundleManager( AssetBundleManager.STATE.ASSET_BUNDLE_VERSION_INFO_FAIL );
			}
		}
	}
	
	/// <summary>
	/// Needs free space of at least the download size plus 20%. For example, 1000 to fetch requires
	/// 1200 free, so 1100 reports NOT_ENOUGH_DISK_SPACE and nothing is downloaded.
	/// </summary>
	private void onGetAvailableDiskSize( int code, ulong free )
	{
		CSolteZo.DebugLog( "AvailableDiskSize : "+free+" download size : "+totaldownloadsize+" * 1.2 = "+((int)(totaldownloadsize*0.2f)) );
		if( free < (totaldownloadsize+(ulong)(totaldownloadsize*0.2f)) )
		{
			if( cbAssetBundleManager != null )
			{
				cbAssetBundleManager( AssetBundleManager.STATE.NOT_ENOUGH_DISK_SPACE );
			}
			return;
		}

		downloadRoutine = Download();
		CSolteZo.Instance.StartCoroutine( downloadRoutine );
	}
		
	/// <summary>
	/// Registers each cached entry without loading it; exist lets Load open it later through
	/// Reload.
	/// </summary>
	private IEnumerator GenerateCached()
	{
		string key = null;
		AssetBundleRef asset = null;

		foreach( JSONNode node1 in cachedFiles )
		{
			asset = getBundle( node1["bundleName"] );
			// A name already in the table keeps its existing entry.
			if( asset == null )
			{
				asset = new AssetBundleRef( node1["version"].AsInt, node1["crc"], node1["changeTime"], (string)(node1["bundleName"])+".assetBundle", (string)(node1["bundleName"]) );

				asset.exist = true;
				// An empty bundleName gets the key ".assetBundle"; any other name is its own key,
				// matching what getBundle and Load look up.
				if( string.IsNullOrEmpty( node1["bundleName"] ) == true )
				{
					key = (string)(node1["bundleName"])+".assetBundle";
				}
				else
				{
					key = (string)(node1["bundleName"]);
				}

				assetBundles.Add( key, asset );
			}
			// Waits briefly after each entry, so registration is spread over frames.
			yield return new WaitForSeconds( 0.001f );
		}

		cachedFiles = null;

		if( downloadFiles != null && downloadFiles.Count > 0 )
		{
			CSolteZo.Instance.getAvailableDiskSize( CCache.cachedPath(), new CSolteZo.ResponseHandler.onGetAvailableStorageSize( onGetAvailableDiskSize ) );
		}
		else
		{
			cbAssetBundleManager( AssetBundleManager.STATE.DONE_LOAD_ALL_ASSET_BUNDLE );
		}
	}
	
	/// <summary>
	/// Shared record for one bundle, read by Download to compute progress and written by whichever
	/// worker claims it.
	/// </summary>
	public class DOWNLOAD_INFO
	{
		public JSONNode m_assetBundleInfo;
		public bool m_bIsDone;
		public STATE m_downloadState;
		public float m_fDownloadProgress;
		public float m_fAssetBundleSize;
		public int m_nRetryCount;
		/// <summary>
		/// Start of the current stall-check window, reset whenever progress has moved.
		/// </summary>
		public System.DateTime m_lastFive;
		
		public DOWNLOAD_INFO( JSONNode node )
		{
			m_assetBundleInfo = node;
			m_bIsDone = false;
			m_downloadState = STATE.START_DOWNLOAD;
			m_fDownloadProgress = 0.0f;
			m_nRetryCount = 0;
			string size = (string)node["size"];
			m_fAssetBundleSize = (float)System.Convert.ToUInt64( size );
		}
	}
		
	/// <summary>
	/// Several copies run over the same array. Coroutines only switch at yields, so setting
	/// NOW_DOWNLOADING right after the search keeps two workers from claiming one entry.
	/// </summary>
	private IEnumerator DownloadCoroutineQueue( DOWNLOAD_INFO[] downloadList )
	{
		DOWNLOAD_INFO info = null;

		bool bRun = true;
		while( bRun == true )
		{
			info = null;
			
			for( int i=0 ;i<downloadList.Length; i++ )
			{
				if( downloadList[i].m_bIsDone == false && downloadList[i].m_downloadState == STATE.START_DOWNLOAD )
				{
					info = downloadList[i];
					break;
				}
			}
			
			// No entry is left in START_DOWNLOAD, so this worker ends.
			if( info == null )
			{
				bRun = false;
				break;
			}
			
			CSolteZo.DebugLog("start download : "+(string)(info.m_assetBundleInfo["bundleName"]));
			info.m_downloadState = STATE.NOW_DOWNLOADING;
			info.m_lastFive = System.DateTime.Now;
			WWW bundle = new WWW( abBaseURL + (string)(info.m_assetBundleInfo["bundleName"]) + ".assetBundle.zip" );

			bool downloadtimeoutretry = false;
			// Every 180 seconds the progress is compared with the last sample. If it went from 0.4
			// at second 0 to 0.4 at second 181, the download counts as stalled; if it reached 0.5,
			// a new window starts.
			while( bundle.isDone == false )
			{
				System.TimeSpan span = System.DateTime.Now - info.m_lastFive;
				if( span.TotalSeconds > 180 )
				{
					if( ( bundle.progress - info.m_fDownloadProgress ) <= 0.0 )
				    {
				    	//timeout retry ( 3 min )
				        downloadtimeoutretry = true;
				        break;
				    }
				    else
				    {
				        info.m_lastFive = System.DateTime.Now;
				        info.m_fDownloadProgress = bundle.progress;
				    } 
				}
				else
				{
					info.m_fDownloadProgress = bundle.progress;
				}
				
				yield return null;
			}
			
			if( downloadtimeoutretry == true )
			{
				CSolteZo.DebugLog("download time out : "+(string)(info.m_assetBundleInfo["bundleName"])+".assetBundle ver."+(string)(info.m_assetBundleInfo["version"])+" info.m_nRetryCount : "+info.m_nRetryCount+" "+info.m_fDownloadProgress );
			    // Setting START_DOWNLOAD again lets any worker, including this one through
			    // continue, claim the bundle anew. Once downloadRetryCount is reached the bundle
			    // is marked failed and only this worker ends.
			    if( info.m_nRetryCount < downloadRetryCount )
			    {
					bundle.Dispose();
					bundle = null;
			        info.m_bIsDone = false;
			        info.m_nRetryCount += 1;
			        info.m_fDownloadProgress = 0.0f;
			        info.m_downloadState = STATE.START_DOWNLOAD;
			        continue;
			    }
			    else
			    {
					//download fail
					bundle.Dispose();
					bundle = null;
					info.m_bIsDone = true;
					info.m_downloadState = STATE.LOAD_ASSET_BUNDLE_FAIL;
					yield break;
				}
			}
			
			// Check if there is an error
			if (!string.IsNullOrEmpty (bundle.error))
			{
				CSolteZo.DebugLog("info.m_nRetryCount : "+info.m_nRetryCount );
				CSolteZo.DebugLog( (string)(info.m_assetBundleInfo["bundleName"])+".assetBundle ver."+(string)(info.m_assetBundleInfo["version"])+" failed \n"+bundle.error );
				if( info.m_nRetryCount < downloadRetryCount )
				{
					bundle.Dispose();
					bundle = null;
					info.m_bIsDone = false;
					info.m_nRetryCount += 1;
					info.m_fDownloadProgress = 0.0f;
					info.m_downloadState = STATE.START_DOWNLOAD;
					continue;
				}
				else
				{
					//download fail
					bundle.Dispose();
					bundle = null;
					info.m_bIsDone = true;
					info.m_downloadState = STATE.LOAD_ASSET_BUNDLE_FAIL;
					yield break;
				}
			}else{
				CSolteZo.DebugLog("Downloaded Asset : "+(string)(info.m_assetBundleInfo["bundleName"])+".assetBundle ver."+(string)(info.m_assetBundleInfo["version"]));
				// Hands the zipped bytes and version data to CCache; a false result is retried
				// like a failed download.
				if( CCache.write( (string)(info.m_assetBundleInfo["bundleName"]), info.m_assetBundleInfo["version"].AsInt, (string)(info.m_assetBundleInfo["crc"]), (string)(info.m_assetBundleInfo["changeTime"]), bundle.bytes ) == false )
				{
					CSolteZo.DebugLog("unzip fail - info.m_nRetryCount : "+info.m_nRetryCount );
					if( info.m_nRetryCount < downloadRetryCount )
					{
						bundle.Dispose();
						bundle = null;
						info.m_bIsDone = false;
						info.m_nRetryCount += 1;
						info.m_fDownloadProgress = 0.0f;
						info.m_downloadState = STATE.START_DOWNLOAD;
						continue;
					}
					else
					{
						//download fail
						bundle.Dispose();
						bundle = null;
						info.m_bIsDone = true;
						info.m_downloadState = STATE.LOAD_ASSET_BUNDLE_FAIL;
						yield break;
					}
				}
				else
				{
					//download success
					bundle.Dispose();
					bundle = null;
					info.m_bIsDone = true;
					info.m_downloadState = STATE.LOAD_ASSET_BUNDLE_SUCCESS;
					yield return null;
				}
			}
		}
	}

	/// <summary>
	/// Runs as downloadRoutine after the disk check. It reads the thread and retry counts only
	/// after a short wait, so they can still be set before then.
	/// </summary>
	private IEnumerator Download()
	{
		cbAssetBundleManager( STATE.START_DOWNLOAD );

		yield return new WaitForSeconds( 0.01f );
		// -1 means unset: the defaults are 10 retries and 8 workers.
		if( downloadRetryCount == -1 )
		{
			downloadRetryCount = defaultDownloadRetryCount;
		}

		if( downloadThreadCount == -1 )
		{
			downloadThreadCount = defaultDownloadThreadCount;
		}
		
		CSolteZo.DebugLog( "Download config : retry = "+downloadRetryCount+" "+downloadThreadCount);
		// Tells CCache how many archives to expect and where to report each unzip.
		CCache.startUnzip( downloadFiles.Count, new CCache.unzipresult( onUnzipResult ) );
		
		DOWNLOAD_INFO[] downloadList = new DOWNLOAD_INFO[downloadFiles.Count];
		float totalDownloadSize = 0.0f;
		for( int i=0;i<downloadFiles.Count; ++i )
		{
			downloadList[i] = new DOWNLOAD_INFO( downloadFiles[i] );
			totalDownloadSize += downloadList[i].m_fAssetBundleSize;
		}
		
		// When there are more workers than bundles, the surplus workers find nothing to claim and
		// end at once.
		for( int i=0; i<downloadThreadCount; ++i )
		{
			CSolteZo.Instance.StartCoroutine( DownloadCoroutineQueue( downloadList ) );
		}

		bool bDone = false;
		float currentDownloadSize = 0.0f;
		int completeCount = 0;
		float downloadProgress = 0.0f;
		while( bDone == false )
		{
			bool bAllDone = true;
			for( int i=0;i<downloadList.Length; ++i )
			{
				// All done means every bundle is finished with success; a single failed bundle
				// ends the whole download below.
				if( downloadList[i].m_bIsDone == false || downloadList[i].m_downloadState != STATE.LOAD_ASSET_BUNDLE_SUCCESS )
				{
					bAllDone = false;
				}

				if( downloadList[i].m_bIsDone == true )
				{
					if( downloadList[i].m_downloadState == STATE.LOAD_ASSET_BUNDLE_SUCCESS )
					{
						completeCount++;
					}
					else
					{
						cbAssetBundleManager( STATE.LOAD_ASSET_BUNDLE_FAIL );
						yield break;
					}
				}
				
				// Sums size times progress. Sizes 100 and 300 at progress 1.0 and 0.5 give 250 of
				// 400, or 0.625.
				currentDownloadSize += downloadList[i].m_fAssetBundleSize * downloadList[i].m_fDownloadProgress;
			}

			// A retry resets a bundle's progress to 0, so the sum can drop. Reporting only
			// increases keeps the bar from going backwards.
			if( downloadProgress < (currentDownloadSize/totalDownloadSize) )
			{
				downloadProgress = currentDownloadSize/totalDownloadSize;
			}

			cbAssetBundleDownload( completeCount, downloadList.Length, (float)(downloadProgress) );

			currentDownloadSize = 0.0f;
			completeCount = 0;
			
			if( bAllDone == true )
			{
				bDone = true;
			}
			
			yield return null;
		}
		
		// Every download has been handed to CCache; only the unzips remain.
		CCache.enqFinish();
		
		downloadFiles = null;
		//	UNZIP_NOW
		while( downloadProgress < 1.0f )
		{
			downloadProgress += 0.05f;
			if( downloadProgress > 1.0f ) downloadProgress = 1.0f;
			cbAssetBundleDownload( downloadList.Length, downloadList.Length, (float)(downloadProgress) );
			yield return new WaitForSeconds( 0.01f );
		}
		cbAssetBundleManager( STATE.UNZIP_NOW );
		// Waits until CCache reports every unzip finished before announcing completion.
		yield return CSolteZo.Instance.StartCoroutine( CCache.isUnzipDone() );
		
		cbAssetBundleManager( STATE.DONE_LOAD_ALL_ASSET_BUNDLE );
		System.GC.Collect();
	}
	
	/// <summary>
	/// Called by CCache for each unzipped archive. Success adds the bundle to the table or
	/// refreshes an existing entry; failure reports it and stops Download, but the workers keep
	/// running.
	/// </summary>
	private void onUnzipResult( bool success, CCache.UnzipElement element )
	{
		if( success == true )
		{
			if( assetBundles.ContainsKey( element.filename ) == false )
			{
				AssetBundleRef abRef = new AssetBundleRef( element.version, element.crc, element.changeTime, element.filename+".assetBundle", element.filename );

				abRef.exist = true;
				assetBundles.Add( element.filename, abRef );
			}
			else
			{
				assetBundles[element.filename].version = element.version;
				assetBundles[element.filename].crc = element.crc;
				assetBundles[element.filename].changeTime = element.changeTime;
				assetBundles[element.filename].path = element.filename+".assetBundle";
				assetBundles[element.filename].bundlename = element.filename;

				assetBundles[element.filename].exist = true;
			}

			CSolteZo.DebugLog( "onUnzipResult : "+element.filename+".assetBundle ver."+element.version+" success" );
			Caching.CleanCache();
		}
		else
		{
			CSolteZo.DebugLog( "onUnzipResult : "+element.filename+".assetBundle ver."+element.version+" failed" );
			cbAssetBundleManager( STATE.LOAD_ASSET_BUNDLE_FAIL );
			CSolteZo.Instance.StopCoroutine( downloadRoutine );
		}
		element.Clear();
		element = null;
		System.GC.Collect();
	}
	
	private delegate void onResult( bool success, string text );
	
	/// <summary>
	/// A failed request starts a fresh coroutine for the same URL and decrements the shared retry.
	/// With retry at 3 that makes up to four attempts, and only the last error reaches onresult.
	/// </summary>
	private IEnumerator WaitForRequest( WWW www, onResult onresult )
	{
		yield return www;

		if (string.IsNullOrEmpty (www.error))
		{
			onresult( true, www.text );
			www.Dispose();
			www = null;
		}
		else
		{
			if( retry > 0 )
			{
				retry -= 1;
				string url = www.url;
				www.Dispose();
				CSolteZo.Instance.StartCoroutine( WaitForRequest( new WWW( url ), onresult ) );
			}
			else
			{
				onresult( false, www.error );
				www.Dispose();
				www = null;
			}
		}
	}
	
	/// <summary>
	/// Names take the form "bundle:asset"; Load and the one-argument LoadObject split on this.
	/// </summary>
	char[] pathSeparator = new char[] {':'};
	
	/// <summary>
	/// Returns a new instance of the asset, or null when nothing is found. The name must contain a
	/// ':', because info[1] is read.
	/// </summary>
	public GameObject Load( string package_name )
	{
		// str domain
		// obj object_name
		UnityEngine.Object asset = null;
		string[] info = package_name.Split( pathSeparator );
		AssetBundleRef abRef = getBundle( info[0] );

		if( abRef != null )
		{
			if( abRef.assetBundle != null )
			{
				// Slashes in the asset path become '#' before lookup, so "UI:Menu/Button" looks up
				// "Menu#Button".
				info[1] = info[1].Replace( '/', '#' );
				asset = abRef.assetBundle.LoadAsset( info[1] );
			}
			else if( abRef.assetBundle == null && abRef.exist == true )
			{
				// A bundle that exists but isn't loaded is opened through CCache first.
				abRef.Reload();
				asset = abRef.assetBundle.LoadAsset( info[1] );
			}
		}
		else
		{
			// Names that aren't in the table fall back to Resources. "BP2UI", "UI" and any name
			// containing "Font" load from the root; the rest load under "AssetBundle/", so
			// "Shop:Icons/Coin" becomes "AssetBundle/Shop/Icons/Coin".
			if( info[0].CompareTo("BP2UI") == 0 || info[0].IndexOf("Font") != -1 || info[0].CompareTo("UI") == 0 )
			{
				package_name = package_name.Replace( ':', '/' );
				asset = Resources.Load( package_name );
			}
			else
			{
				package_name = package_name.Replace( ':', '/' );
				asset = Resources.Load( "AssetBundle/"+package_name );
			}
		}

		if( asset == null )
		{
			return null;
		}

		return (GameObject)(GameObject.Instantiate( asset ));
	}
	
	/// <summary>
	/// Same lookup as Load but typed and not instantiated; returns the asset itself or null.
	/// </summary>
	public T LoadObject<T>( string package_name ) where T : UnityEngine.Object
	{
		// str domain
		// obj object_name
		T object_asset = null;
		string[] info = package_name.Split( pathSeparator );
		AssetBundleRef abRef = getBundle( info[0] );
		if( abRef != null )
		{
			if( abRef.assetBundle != null )
			{
				info[1] = info[1].Replace( '/', '#' );
				object_asset = (T)(abRef.assetBundle.LoadAsset( info[1], typeof(T) ));
			}
			else if( abRef.assetBundle == null && abRef.exist == true )
			{
				abRef.Reload();
				object_asset = (T)(abRef.assetBundle.LoadAsset( info[1], typeof(T) ));
			}
		}
		else
		{
			if( info[0].CompareTo("BP2UI") == 0 || info[0].IndexOf("Font") != -1 || info[0].CompareTo("UI") == 0 )
			{
				package_name = package_name.Replace( ':', '/' );
				object_asset = Resources.Load<T>( package_name );
			}
			else
			{
				package_name = package_name.Replace( ':', '/' );
				object_asset = Resources.Load<T>( "AssetBundle/"+package_name );
			}
		}
		
		return object_asset;
	}
	
	/// <summary>
	/// The bundle key and asset name come separately, so no splitting or '#' rewriting takes place.
	/// </summary>
	public T LoadObject<T>( string package_name, string object_name ) where T : UnityEngine.Object
	{
		// str domain
		// obj object_name
		T object_asset = null;
		AssetBundleRef abRef = getBundle( package_name );
		if( abRef != null )
		{
			if( abRef.assetBundle != null )
			{
				object_asset = (T)(abRef.assetBundle.LoadAsset( object_name, typeof(T) ));
			}
			else if( abRef.assetBundle == null && abRef.exist == true )
			{
				abRef.Reload();
				object_asset = (T)(abRef.assetBundle.LoadAsset( object_name, typeof(T) ));
			}
		}
		else
		{
			if( package_name.CompareTo("BP2UI") == 0 || package_name.IndexOf("Font") != -1 || package_name.CompareTo("UI") == 0 )
			{
				object_asset = Resources.Load<T>( package_name+"/"+object_name );
			}
			else
			{
				object_asset = Resources.Load<T>( "AssetBundle/"+package_name+"/"+object_name );
			}
		}
		
		return object_asset;
	}
	
	/// <summary>
	/// Opens a known bundle only when it isn't already loaded.
	/// </summary>
	public void Reload( string package_name )
	{
		AssetBundleRef abRef = getBundle( package_name );
		
		if( abRef != null && abRef.assetBundle == null && abRef.exist == true )
		{
			abRef.Reload();
		}
	}
	
	public void LoadAll( string package_name )
	{
		AssetBundleRef abRef = getBundle( package_name );
		
		if( abRef != null )
		{
			if( abRef.assetBundle != null )
			{
				abRef.assetBundle.LoadAllAssets();
			}
			else if( abRef.assetBundle == null && abRef.exist == true )
			{
				abRef.Reload();
				abRef.assetBundle.LoadAllAssets();
			}
		}
	}
	
	/// <summary>
	/// Does nothing for unknown or unloaded bundles; the entry stays in the table.
	/// </summary>
	public void Unload( string package_name, bool unloadAllLoadedObjects )
	{
		AssetBundleRef abRef = getBundle( package_name );
		
		if( abRef != null && abRef.assetBundle != null )
		{
			abRef.assetBundle.Unload( unloadAllLoadedObjects );
		}
	}
	/// <summary>
	/// Number of worker coroutines; -1 means use defaultDownloadThreadCount.
	/// </summary>
	public int downloadThreadCount = -1;
	/// <summary>
	/// Retries per bundle; -1 means use defaultDownloadRetryCount.
	/// </summary>
	public int downloadRetryCount = -1;
	private int defaultDownloadThreadCount = 8;
	private int defaultDownloadRetryCount = 10;
	}
}
