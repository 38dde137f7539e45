// Stand-in for SolteZo's Android plug-in (the device's side of CSolteZo.request), reached through Unity's
// AndroidJavaClass. The device is this machine. As the plug-in does, it answers each request with Unity's message
// onSolteZoResponse to the object "SolteZo", which arrives in the next frame:
//   getLocaleInfo: the language code of SYSTEM_LANGUAGE (Application.systemLanguage): ko, ja, zh_CN and zh_TW for
//     the two Chinese, the others' two-letter code; the country is the machine's region, US where it has none (as
//     BP2NetUser.loadCountry takes it), and "country code num" that region's GeoId.
//   getMemoryInfo: the machine's total, free (available) and used memory in bytes, at most a uint, as it is read.
//   getAvailableStorageSize: the free bytes of the drive of data.absolutepath.
//   alert: prints the title and message; its OK is the answer.
// Other actions (the cashslide reports) have no answer.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using SimpleJSON;

namespace UnityEngine
{
	public class AndroidJavaClass
	{
		// By SystemLanguage order; Unknown has none.
		static readonly string[] Codes = "af ar eu be bg ca zh cs da nl en et fo fi fr de el he hu is id it ja ko lv lt no pl pt ro ru sh sk sl es sv th tr uk vi zh_CN zh_TW ".Split(' ');

		public AndroidJavaClass(string className) { }

		/// <summary>The plug-in's request(json): the only call CSolteZo makes.</summary>
		public void CallStatic(string method, params object[] args)
		{
			JSONNode request = JSON.Parse((string)args[0]);
			string action = request["action"];
			JSONClass answer = new JSONClass();
			answer["action"] = action;
			answer["code"] = "0";
			JSONClass result = new JSONClass();
			answer["result"] = result;
			if (action == "getLocaleInfo")
			{
				string code = RegionInfo.CurrentRegion.TwoLetterISORegionName;
				RegionInfo region = new RegionInfo(code.Length == 2 && code != "IV" ? code : "US");
				result["country code"] = region.TwoLetterISORegionName;
				result["country code num"] = region.GeoId.ToString();
				result["country"] = region.EnglishName;
				result["language code"] = Codes[(int)Application.systemLanguage];
				result["language"] = Application.systemLanguage.ToString();
			}
			else if (action == "getMemoryInfo")
			{
				ulong total = Memory("MemTotal"), free = Memory("MemAvailable");
				result["total"] = Math.Min(total, uint.MaxValue).ToString();
				result["free"] = Math.Min(free, uint.MaxValue).ToString();
				result["used"] = Math.Min(total - free, uint.MaxValue).ToString();
			}
			else if (action == "getAvailableStorageSize")
				result["free"] = new DriveInfo(request["data"]["absolutepath"]).AvailableFreeSpace.ToString();
			else if (action == "alert")
				Console.WriteLine("[alert] " + request["data"]["title"] + ": " + request["data"]["message"]);
			else
				return;
			GameObject solteZo = GameObject.Find("SolteZo");
			solteZo.GetComponent<MonoBehaviour>().StartCoroutine(Answer(solteZo, answer.ToString()));
		}

		static IEnumerator Answer(GameObject to, string message)
		{
			yield return null;
			to.SendMessage("onSolteZoResponse", message);
		}

		/// <summary>A line of /proc/meminfo, in bytes.</summary>
		static ulong Memory(string key)
		{
			string line = File.ReadLines("/proc/meminfo").First(l => l.StartsWith(key + ":"));
			return ulong.Parse(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)[1]) * 1024;
		}
	}
}
