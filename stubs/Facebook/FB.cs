// Stand-in for the Facebook SDK (Facebook.Unity): FB, IResult, ILoginResult, IShareResult. A sign-in
// stand-in: Init succeeds, a log-in signs in the local player (the setting PLAYER_ID, default local-player),
// a share succeeds; callbacks are called at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult { }
	public interface ILoginResult : IResult { }
	public interface IShareResult : IResult { }

	class Result : ILoginResult, IShareResult { }

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void ActivateApp() { Debug.Log("[facebook] app activated"); }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			string id = Environment.GetEnvironmentVariable("PLAYER_ID") ?? "local-player";
			IsLoggedIn = true;
			Debug.Log("[facebook] logged in as " + id);
			if (callback != null) callback(new Result());
		}

		public static void LogOut() { IsLoggedIn = false; }

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			Debug.Log("[facebook] share " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\"");
			if (callback != null) callback(new Result());
		}
	}
}
