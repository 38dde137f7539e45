// Stand-in for the UnityEngine player services the game reads: Time, Application, SceneManager,
// Resources, AssetBundle, Input, Screen, SystemInfo, Debug, Handheld, yield instructions, WWW.
using System;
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
		/// <summary>
		/// The setter ignores its value here, and the getter gives Engine.FrameTime; in Unity this
		/// property sets the fixed step.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FrameTime; } set { } }
		public static int frameCount { get { return Engine.Frame; } }
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = value; } }
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt; unscaledTime += dt;
			deltaTime = dt * s_timeScale; time += deltaTime;
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }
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
		/// <summary>SYSTEM_LANGUAGE (a SystemLanguage name), else English.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage l;
				return Enum.TryParse(Environment.GetEnvironmentVariable("SYSTEM_LANGUAGE") ?? "", true, out l) ? l : SystemLanguage.English;
			}
		}
		/// <summary>
		/// Always gives local-network reachability, while Unity reports the device's actual
		/// connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static bool isPlaying { get { return true; } }
		public static string bundleIdentifier { get { return "local.game"; } }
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
		/// <summary>
		/// Empty body: this stub frees nothing, unlike Unity, which unloads the asset.
		/// </summary>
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
	}

	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began, Moved, Ended = 3, Canceled }
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}
	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) { return Engine.s_keysUp.Contains(key); }
		public static Touch[] touches { get { return Engine.s_touches; } }
		public static int touchCount { get { return Engine.s_touches.Length; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 720 by 1280 here; Unity gives the real screen size.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout { get; set; }
	}
	public static class SleepTimeout { public const int NeverSleep = -1; }
	public static class SystemInfo
	{
		/// <summary>DEVICE_ID, else an id made once and kept in the data folder (one data folder is one device).</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = Environment.GetEnvironmentVariable("DEVICE_ID");
				if (!string.IsNullOrEmpty(id)) return id;
				string file = Path.Combine(Application.persistentDataPath, "device-id");
				if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(file);
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Engine.Report(e); }
	}

	public enum FullScreenMovieControlMode { Hidden = 3 }
	public enum FullScreenMovieScalingMode { AspectFill = 2 }
	public enum AndroidActivityIndicatorStyle { Small = 2 }
	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Console.WriteLine("[movie] " + path + " (" + controlMode + ", " + scalingMode + ")");
			return true;
		}
		public static void Vibrate() { Console.WriteLine("[vibrate]"); }
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { Console.WriteLine("[activity indicator] start"); }
	}

	/// <summary>Real HTTP through HttpClient: GET, or POST of bytes or a form.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		readonly Task m_task;
		byte[] m_bytes = new byte[0];
		string m_error;
		public string url { get; private set; }
		public WWW(string url) : this(url, (byte[])null) { }
		public WWW(string url, WWWForm form) : this(url, form.data) { }
		public WWW(string url, byte[] postData)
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
		/// <summary>
		/// Empty body: the texture is left as it was, while Unity loads the downloaded image into
		/// it.
		/// </summary>
		public void LoadImageIntoTexture(Texture2D tex) { }
		public void Dispose() { }
	}
	/// <summary>CWeb names it but nothing adds a field: a form with no fields posts an empty body.</summary>
	public class WWWForm { public byte[] data { get { return new byte[0]; } } }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string name) { Engine.LoadScene(name); }
		public static AsyncOperation LoadSceneAsync(string name) { return Engine.LoadScene(name); }
	}
}
