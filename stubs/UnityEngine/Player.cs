// Stand-in for the UnityEngine player services the game reads: Time, Application, SceneManager,
// Resources, AssetBundle, Input, Screen, SystemInfo, Debug, Handheld, yield instructions, WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		static float s_timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float fixedDeltaTime { get { return Engine.FrameTime; } set { } }
		public static float timeSinceLevelLoad { get { return time; } }
		public static int frameCount { get { return Engine.Frame; } }
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = value; } }
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt; unscaledTime += dt;
			deltaTime = dt * s_timeScale; time += deltaTime;
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish,
		Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		/// <summary>PERSISTENT_DATA_PATH, else persistent/files under the working directory.</summary>
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), "persistent", "files");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "..", "cache"); } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		/// <summary>SYSTEM_LANGUAGE (a SystemLanguage name), else English.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage l;
				return Enum.TryParse(Environment.GetEnvironmentVariable("SYSTEM_LANGUAGE") ?? "", true, out l) ? l : SystemLanguage.English;
			}
		}
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return true; } }
		public static string bundleIdentifier { get { return "local.game"; } }
		public static string identifier { get { return bundleIdentifier; } }
		public static string version { get { return "1.0"; } }
		public static int targetFrameRate { get; set; }
		public static bool runInBackground { get; set; }
		public static string loadedLevelName { get { return Engine.SceneName; } }
		public static void LoadLevel(string name) { Engine.LoadScene(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadScene(name); }
		public static void Quit() { Console.WriteLine("[quit]"); Engine.QuitRequested = true; }
		public static void OpenURL(string url) { Console.WriteLine("[open url] " + url); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.LoadResource(path, typeof(Object)); }
		public static Object Load(string path, Type type) { return Engine.LoadResource(path, type); }
		public static T Load<T>(string path) where T : Object { return (T)Engine.LoadResource(path, typeof(T)); }
		public static void UnloadAsset(Object asset) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_done = true }; }
	}

	/// <summary>No bundles are shipped: a bundle answers from the same assets as Resources.</summary>
	public class AssetBundle : Object
	{
		public static AssetBundle LoadFromFile(string path) { return File.Exists(path) ? new AssetBundle { name = path } : null; }
		public Object LoadAsset(string name) { return Resources.Load(name.Replace('#', '/')); }
		public Object LoadAsset(string name, Type type) { return Resources.Load(name.Replace('#', '/'), type); }
		public Object[] LoadAllAssets() { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
	public static class Caching { public static bool CleanCache() { return true; } }

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float m_seconds; public WaitForSeconds(float seconds) { m_seconds = seconds; } }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForFixedUpdate : YieldInstruction { }
	public abstract class CustomYieldInstruction : System.Collections.IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_done;
		public bool isDone { get { return m_done; } }
		public float progress { get { return m_done ? 1f : 0.9f; } }
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}
	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) { return Engine.s_keysUp.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Engine.s_keysDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return Engine.s_keysDown.Contains(key); }
		public static Touch[] touches { get { return Engine.s_touches; } }
		public static int touchCount { get { return Engine.s_touches.Length; } }
		public static Touch GetTouch(int i) { return Engine.s_touches[i]; }
		public static bool GetMouseButton(int b) { return false; }
		public static bool GetMouseButtonDown(int b) { return false; }
		public static bool GetMouseButtonUp(int b) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool multiTouchEnabled { get; set; }
	}

	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; }
		public static float dpi { get { return 320f; } }
	}
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("PLAYER_ID") ?? "local-player"; } }
		public static string deviceModel { get { return "stand-in"; } }
		public static string operatingSystem { get { return "Android OS stand-in"; } }
		public static int systemMemorySize { get { return 4096; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Engine.Report(e); }
		public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static bool isDebugBuild { get { return true; } }
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }
	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large, InversedLarge, Small, InversedSmall }
	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Console.WriteLine("[movie] " + path + " (" + controlMode + ", " + scalingMode + ")");
			return true;
		}
		public static bool PlayFullScreenMovie(string path) { return PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit); }
		public static void Vibrate() { Console.WriteLine("[vibrate]"); }
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { Console.WriteLine("[activity indicator] start"); }
		public static void StopActivityIndicator() { Console.WriteLine("[activity indicator] stop"); }
	}

	/// <summary>Real HTTP through HttpClient: GET, or POST of bytes or a form.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		readonly Task m_task;
		byte[] m_bytes = new byte[0];
		string m_error;
		public string url { get; private set; }
		public WWW(string url) : this(url, (byte[])null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			m_task = Task.Run(async () =>
			{
				try
				{
					HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
					if (postData != null)
					{
						req.Content = new ByteArrayContent(postData);
						req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					}
					if (headers != null) foreach (var h in headers) if (h.Key != "Content-Type") req.Headers.TryAddWithoutValidation(h.Key, h.Value);
					HttpResponseMessage res = await s_http.SendAsync(req);
					m_bytes = await res.Content.ReadAsByteArrayAsync();
					if (!res.IsSuccessStatusCode) m_error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
				catch (Exception e) { m_error = e.InnerException != null ? e.InnerException.Message : e.Message; }
			});
		}
		/// <summary>The frame loop runs at simulated speed, so a finished request is waited for a while.</summary>
		public bool isDone { get { return m_task.IsCompleted || m_task.Wait(50); } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { m_task.Wait(); return m_error; } }
		public byte[] bytes { get { m_task.Wait(); return m_bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public void LoadImageIntoTexture(Texture2D tex) { }
		public void Dispose() { }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}
	public class WWWForm
	{
		readonly List<string> m_fields = new List<string>();
		public Dictionary<string, string> headers { get; } = new Dictionary<string, string>();
		public void AddField(string name, string value) { m_fields.Add(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value)); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
		public byte[] data { get { return System.Text.Encoding.UTF8.GetBytes(string.Join("&", m_fields)); } }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }
	public static class SceneManager
	{
		public static void LoadScene(string name) { Engine.LoadScene(name); }
		public static void LoadScene(string name, LoadSceneMode mode) { Engine.LoadScene(name); }
		public static AsyncOperation LoadSceneAsync(string name) { return Engine.LoadScene(name); }
		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode) { return Engine.LoadScene(name); }
	}
}
