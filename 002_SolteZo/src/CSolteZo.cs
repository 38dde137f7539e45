/*
 * Provides one persistent Unity component that other code reaches through Instance. Instance finds
 * or creates it, attaches an AssetBundleManager and a CWeb request queue, and starts that queue.
 * Calls to the Android side go out through request as a JSON object with an action name and
 * optional data. Replies come back as JSON to onSolteZoResponse, which routes them by action to a
 * parser; the parser reads code and result and passes them to the handler stored by the matching
 * request method. Pausing and resuming the app suspends and resumes the web queue, and static
 * helpers add caller-tagged logging, an assert that throws, and child lookups under a GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using System;
using SimpleJSON;
using System.Security.Cryptography.X509Certificates;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;

namespace SolteZo
{
	public class CSolteZo : MonoBehaviour 
	{
		private AndroidJavaClass soltezo;
		public AssetBundleManager assetBundleManager;
		public CBaseSceneManager sceneManager;
		public CWeb web;

		// 싱글톤
		private static CSolteZo _instance = null;
		public static CSolteZo Instance
		{
			get
			{
				// Unity's overloaded bool test on the object is used, so a destroyed component
				// also counts as missing and is searched for or rebuilt.
				if (!_instance)
				{
					_instance = FindObjectOfType(typeof(CSolteZo)) as CSolteZo;
					if (!_instance)
					{
						GameObject obj = new GameObject();
						obj.name = "SolteZo";
						_instance = obj.AddComponent(typeof(CSolteZo)) as CSolteZo;

						if (_instance.assetBundleManager == null)
						{
							_instance.assetBundleManager = new AssetBundleManager();
						}

						if (_instance.web == null)
						{
							_instance.web = new CWeb();
						}

						// Starts the web queue coroutine. Resume() reads CSolteZo.Instance, and
						// _instance is already set at this point, so the getter is not entered
						// again.
						_instance.web.Resume();
					} 

					if (_instance.gameObject.GetComponent<CSolteZo>() == null) 
					{
						_instance.gameObject.AddComponent<CSolteZo>();
					}
					// The flag is reset each time the instance is found or built again, so the
					// next Init call runs its setup again; DontDestroyOnLoad keeps the object
					// across scene loads.
					_instance.m_bInitialized = false;

					DontDestroyOnLoad(_instance);
				}
				return _instance;
			}
		}
		private bool m_bInitialized;

		void Init()
		{
			if(m_bInitialized)
				return;

			m_bInitialized = true;
		}

		/// <summary>
		/// Sets up CAES256 with the key and marks the instance initialized; later calls do nothing
		/// until Instance resets the flag.
		/// </summary>
		public void Init(string cryptionKey)
		{
			if(m_bInitialized)
				return;

			SolteZo.CAES256.Init(cryptionKey);

			Init();
		}

		public void Init(string cryptionKey, string adxTrackingClientId, string adxAppleId)
		{
			if(m_bInitialized)
				return;

			m_adxTrackingClientId = adxTrackingClientId;

			SolteZo.CAES256.Init(cryptionKey);

			Init();
		}

		#region AdxtrackingLogEvents
		public string m_adxTrackingClientId;
		public void AdxTrackingEvent(string key, string value = "", string currency = "")
		{
		}
		#endregion

		#region MonoBehaviorEvents
		/// <summary>
		/// Suspends the web queue while the app is paused and resumes it when the app returns.
		/// </summary>
		void OnApplicationPause(bool paused)
		{
			if (paused && web != null)
			{
				web.Suspend();
			}
			else if (!paused && web != null)
			{
				web.Resume();
			}
		}
		#endregion


		public class Action
		{
			public static string action { get { return "action"; } }
			public static string data { get { return "data"; } }
			public static string getMemoryInfo { get { return "getMemoryInfo"; } }
			public static string getLocaleInfo { get { return "getLocaleInfo"; } }
			public static string getAvailableStorageSize { get { return "getAvailableStorageSize"; } }
			public static string cashslideAppFirstLaunched { get { return "cashslideAppFirstLaunched"; } }
			public static string cashslideMissionCompleted { get { return "cashslideMissionCompleted"; } }
			public static string alert { get { return "alert"; } }
		}

		public class ResponseHandler
		{
			public delegate void onAlert();
			public delegate void onGetAvailableStorageSize(int code, ulong free);
			public delegate void onGetLocaleInfo(int code, int country_code_num, string country_code, string country, string language_code, string language);
			public delegate void onGetMemoryInfo(int code, uint total, uint free, uint used);
		}

		/// <summary>
		/// Sends an object holding the action name and, when jsonstringdata is not empty, a data
		/// member parsed from it, so the data is nested as JSON and not sent as a string. The Java
		/// class handle is created on first use and reused.
		/// </summary>
		private void request(string action, string jsonstringdata)
		{
			JSONClass json = new JSONClass();
			json[Action.action] = action;
			if (!string.IsNullOrEmpty(jsonstringdata))
			{
				json[Action.data] = JSON.Parse(jsonstringdata);
			}
			if (soltezo == null)
				soltezo = new AndroidJavaClass("com.soltezo.SolteZo");
			soltezo.CallStatic("request", json.ToString());
		}

		/// <summary>
		/// Replies whose action matches none of the four names are ignored; the cashslide requests
		/// have no reply branch here.
		/// </summary>
		private void onSolteZoResponse(string result)
		{
			JSONNode json = JSON.Parse(result);
			string action = (string)json[Action.action];
			if (action.Equals(Action.getMemoryInfo))
			{
				onGetMemoryInfo(json);
			}
			else if (action.Equals(Action.getLocaleInfo))
			{
				onGetLocaleInfo(json);
			}
			else if (action.Equals(Action.getAvailableStorageSize))
			{
				onGetAvailableStorageSize(json);
			}
			else if (action.Equals(Action.alert)) {
				onAlert();
			}
		}

		/// <summary>
		/// Each request kind keeps a single handler field, so a second call before the reply
		/// replaces the first handler and only the newer one is called.
		/// </summary>
		private ResponseHandler.onGetMemoryInfo getMemoryInfoResponseHandler = null;
		public void getMemoryInfo(ResponseHandler.onGetMemoryInfo handler)
		{
			getMemoryInfoResponseHandler = handler;
			request(Action.getMemoryInfo, null);
		}

		/// <summary>
		/// A nonzero code leaves total, free and used at 0, and the handler still receives the code
		/// so it can tell a failure from real zeros.
		/// </summary>
		public void onGetMemoryInfo(JSONNode json)
		{
			uint total = 0;
			uint free = 0;
			uint used = 0;
			int code = json["code"].AsInt;
			if (code == 0)
			{
				total = json["result"]["total"].AsUInt32;
				free = json["result"]["free"].AsUInt32;
				used = json["result"]["used"].AsUInt32;
			}

			if (getMemoryInfoResponseHandler != null)
			{
				getMemoryInfoResponseHandler(code, total, free, used);
			}
		}

		private ResponseHandler.onGetLocaleInfo getLocaleInfoResponseHandler = null;
		public void getLocaleInfo(ResponseHandler.onGetLocaleInfo handler)
		{
			getLocaleInfoResponseHandler = handler;
			request(Action.getLocaleInfo, null);
		}

		/// <summary>
		/// Reads the result keys as written, spaces included, such as "country code num". On a
		/// nonzero code the strings stay null and the number stays 0.
		/// </summary>
		public void onGetLocaleInfo(JSONNode json)
		{
			int code = json["code"].AsInt;
			int country_code_num = 0;
			string country_code = null;
			string country = null;
			string language_code = null;
			string language = null;
			if (code == 0)
			{
				country_code = json["result"]["country code"];
				country_code_num = json["result"]["country code num"].AsInt;
				country = json["result"]["country"];
				language_code = json["result"]["language code"];
				language = json["result"]["language"];
			}

			if (getLocaleInfoResponseHandler != null)
			{
				getLocaleInfoResponseHandler(code, country_code_num, country_code, country, language_code, language);
			}
		}

		private ResponseHandler.onAlert onAlert;
		public void alert(string title, string message, string ok, ResponseHandler.onAlert handler)
		{
			this.onAlert = handler;
			// Builds the data object with title, message and ok keys; the stored handler runs with
			// no arguments when a reply with action alert arrives.
			request(Action.alert, "{\"title\":\"" + title + "\",\"message\":\"" + message + "\",\"ok\":\"" + ok + "\"}");
		}

		public void cashslideAppFirstLaunched(string APP_ID)
		{
			request(Action.cashslideAppFirstLaunched, "{\"APP_ID\":\"" + APP_ID + "\"}");
		}

		public void cashslideMissionCompleted(string APP_ID)
		{
			request(Action.cashslideMissionCompleted, "{\"APP_ID\":\"" + APP_ID + "\"}");
		}

		private ResponseHandler.onGetAvailableStorageSize getAvailableStorageSizeHandler = null;
		public void getAvailableDiskSize(string absolutpath, ResponseHandler.onGetAvailableStorageSize handler)
		{
			this.getAvailableStorageSizeHandler = handler;
			request(Action.getAvailableStorageSize, "{\"absolutepath\":\"" + absolutpath + "\"}");
		}

		/// <summary>
		/// free is read as a 64-bit value, so sizes above 4 GB fit; on a nonzero code it stays 0.
		/// </summary>
		public void onGetAvailableStorageSize(JSONNode json)
		{
			int code = json["code"].AsInt;
			ulong free = 0;
			if (code == 0)
			{
				free = json["result"]["free"].AsUInt64;
			}

			if (getAvailableStorageSizeHandler != null)
			{
				getAvailableStorageSizeHandler(code, free);
			}
		}

		/// <summary>
		/// Starts the native unzip of zipfilepath into outputdir and then polls the native
		/// isUnzipDone every 0.05 s. The coroutine ends once the plugin reports completion and has
		/// no timeout.
		/// </summary>
		public IEnumerator unzip(string zipfilepath, string outputdir)
		{
			Unzip(zipfilepath, outputdir);
			while (isUnzipDone() == false)
			{
				yield return new WaitForSeconds(0.05f);
			}
		}

		[DllImport("Robin")]
		private static extern void Unzip(string src, string dst);

		[DllImport("Robin")]
		private static extern bool isUnzipDone();

		public enum DEBUGGER
		{
			ON,
			OFF
		}
		public static DEBUGGER debug_level = DEBUGGER.ON;

		/// <summary>
		/// StackFrame(1) is the method that called DebugLog, so the call in CWeb.Resume prints
		/// "CWeb::Resume -&gt; Resumed". Nothing is built when debug_level is OFF.
		/// </summary>
		public static void DebugLog(string strLog)
		{
			if (debug_level == DEBUGGER.ON)
			{
				System.Diagnostics.StackFrame frame = new System.Diagnostics.StackFrame(1, true);
				Debug.Log(string.Format("{0}::{1} -> {2}", frame.GetMethod().ReflectedType.Name, frame.GetMethod().Name, strLog));
			}
		}

		/// <summary>
		/// Works like the string overload, but ToString is called on obj, so obj must not be null
		/// while logging is on.
		/// </summary>
		public static void DebugLog(System.Object obj)
		{
			if (debug_level == DEBUGGER.ON)
			{
				System.Diagnostics.StackFrame frame = new System.Diagnostics.StackFrame(1, true);
				Debug.Log(string.Format("{0}::{1} -> {2}", frame.GetMethod().ReflectedType.Name, frame.GetMethod().Name, obj.ToString()));
			}
		}

		public static void DebugLogWarning(string strLog)
		{
			if (debug_level == DEBUGGER.ON)
			{
				System.Diagnostics.StackFrame frame = new System.Diagnostics.StackFrame(1, true);
				Debug.LogWarning(string.Format("{0}::{1} -> {2}", frame.GetMethod().ReflectedType.Name, frame.GetMethod().Name, strLog));
			}
		}

		public static void DebugLogError(string strLog)
		{
			if (debug_level == DEBUGGER.ON)
			{
				System.Diagnostics.StackFrame frame = new System.Diagnostics.StackFrame(1, true);
				Debug.LogError(string.Format("{0}::{1} -> {2}", frame.GetMethod().ReflectedType.Name, frame.GetMethod().Name, strLog));
			}
		}

		/// <summary>
		/// The exception is thrown whatever debug_level is; only the error log depends on it.
		/// </summary>
		public static void Assert(bool condition, string log)
		{
			if (condition == false)
			{
				if (debug_level == DEBUGGER.ON)
				{
					System.Diagnostics.StackFrame frame = new System.Diagnostics.StackFrame(1, true);
					Debug.LogError(string.Format("{0}::{1} -> {2}", frame.GetMethod().ReflectedType.Name, frame.GetMethod().Name, log));
				}

				throw new Exception();
			}
		}

		/// <summary>
		/// Colons act as path separators, so "Panel:Button" looks up Panel/Button below parent; the
		/// result is null when nothing matches.
		/// </summary>
		public static GameObject FindObject(string path, GameObject parent)
		{
			path = path.Replace(':', '/');
			Transform find = parent.transform.Find(path);
			if (find == null)
			{
				return null;
			}
			else
			{
				return find.gameObject;
			}
		}

		/// <summary>
		/// Searches depth first: each child is compared by name, then its whole subtree is searched
		/// before the next sibling, so the first match in that order wins. parent itself is never
		/// compared, and the result is null when no match exists.
		/// </summary>
		public static GameObject Find(string name, GameObject parent)
		{
			GameObject findObj = null;

			for (int i = 0 ; i < parent.transform.childCount ; i++)
			{
				if (parent.transform.GetChild(i).name == name)
				{
					return parent.transform.GetChild(i).gameObject;
				}
				findObj = Find(name, parent.transform.GetChild(i).gameObject);
				if (findObj != null)
				{
					return findObj;
				}
			}
			return findObj;
		}

		void OnDestroy()
		{
			sceneManager = null;
			assetBundleManager = null;
		}
	}
}
