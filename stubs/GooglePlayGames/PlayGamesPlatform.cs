// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform, the GooglePlayGames.OurUtils namespace):
// the platform is UnityEngine.Social's local sign-in stand-in, made the active one by Activate.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		static PlayGamesPlatform sInstance;
		public static PlayGamesPlatform Instance { get { return sInstance ?? (sInstance = new PlayGamesPlatform()); } }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void SignOut() { ((LocalUser)localUser).SignOut(); }
	}
}

namespace GooglePlayGames.OurUtils
{
	// The game imports this namespace and uses none of its types; this keeps the namespace in being.
	internal static class Placeholder { }
}
