// Stand-in for Google Analytics for Unity's GoogleAnalyticsV4 (what BP2NetUser.GAv4 is): screens and
// events are printed, as a log of what would be sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogScreen(string title) { Debug.Log("[analytics] screen " + title); }
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Debug.Log("[analytics] event " + eventCategory + "/" + eventAction + "/" + eventLabel + " " + value);
	}
}
