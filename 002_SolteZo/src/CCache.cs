/*
 * Keeps a cache folder beside the app's persistent data folder and a static list of entries to
 * unzip. write stores downloaded bytes there as a .assetBundle.zip file and adds an entry to
 * unzipList, worte adds an entry without writing, and enqFinish appends a marker entry. The
 * isUnzipDone coroutine polls that list and, once it is done, clears and drops it. read and bundle
 * then load unpacked .assetBundle files from the same folder. All state is static, so every caller
 * shares one list and one path.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using SolteZo;

namespace SolteZo
{
	public class CCache
	{
		/// <summary>
		/// One queued file, with the version, crc and change time it was written with, plus a
		/// numeric state that isUnzipDone reads.
		/// </summary>
		public class UnzipElement
		{
			public string filename;
			public int version;
			public string crc;
			public string changeTime;
			public int unzipState;

			public UnzipElement(string filename, int version, string crc, string changeTime)
			{
				this.filename = filename;
				this.version = version;
				this.crc = crc;
				this.changeTime = changeTime;
				this.unzipState = 0;
			}

			public void Clear()
			{
				this.filename = null;
				this.version = 0;
				this.crc = null;
				this.changeTime = null;
				this.unzipState = 0;
			}
		}

		public delegate void unzipresult(bool result, UnzipElement element);
		static unzipresult onUnzipResult = null;

		static string m_cachedPath;
		static List<UnzipElement> unzipList;
		static int total = 0;
		static bool runUnzipThread = false;
		static Coroutine[] coroutines = new Coroutine[1];

		/// <summary>
		/// Builds the path once and caches it. The last segment of persistentDataPath is cut off
		/// and /cached is appended, so a data path ending in /app/files gives /app/cached.
		/// CreateDirectory does nothing if the folder already exists.
		/// </summary>
		public static string cachedPath()
		{
			if (m_cachedPath == null)
			{
				m_cachedPath = Application.persistentDataPath;
				m_cachedPath = m_cachedPath.Substring(0, m_cachedPath.LastIndexOf('/'));
				m_cachedPath += "/cached";
				Directory.CreateDirectory(m_cachedPath);
			}
			return m_cachedPath;
		}

		public static bool isCached(string filename, int version, string crc, string changeTime)
		{
			return false;
		}

		public static void clear()
		{
		}

		public static void remove(string filename)
		{
		}

		public static bool write(string filename, int version, string crc, string changeTime, byte[] data)
		{
			try
			{
				// On an IOException the entry is not queued, runUnzipThread is cleared and false
				// is returned.
				File.WriteAllBytes(cachedPath() + "/" + filename + ".assetBundle.zip", data);
			}
			catch (IOException e)
			{
				CSolteZo.DebugLog("(" + filename + "," + version + "," + crc + "," + changeTime + ") : write exception : " + e.Message);
				runUnzipThread = false;
				return false;
			}

			unzipList.Add(new UnzipElement(filename, version, crc, changeTime));
			return true;
		}

		public static void worte(string filename, int version, string crc, string changeTime)
		{
			unzipList.Add(new UnzipElement(filename, version, crc, changeTime));
		}

		/// <summary>
		/// Wakes every 0.01 s and checks the states only when the list holds exactly total + 1
		/// entries. An entry in state 3 ends the coroutine at once and skips the cleanup below.
		/// When total + 1 entries are in state 2, the loop stops.
		/// </summary>
		public static IEnumerator isUnzipDone()
		{
			bool unzipping = true;
			while (unzipping)
			{
				yield return new WaitForSeconds(0.01f);

				if (total + 1 == unzipList.Count)
				{
					int cnt = 0;
					foreach (UnzipElement element in unzipList)
					{
						if (element.unzipState == 3)
						{
							yield break;
						}
						else if (element.unzipState == 2)
						{
							cnt++;
						}
					}

					if (cnt == total + 1)
					{
						CSolteZo.DebugLog("all done ...");
						unzipping = false;
					}
				}
			}

			// Cleanup runs only while runUnzipThread is set; each entry is cleared first, and
			// unzipList is null afterwards.
			if (runUnzipThread)
			{
				runUnzipThread = false;
				if (unzipList != null)
				{
					if (unzipList.Count > 0)
					{
						for (int i = 0; i < unzipList.Count; ++i)
						{
							unzipList[i].Clear();
							unzipList[i] = null;
						}
					}
					unzipList.Clear();
					unzipList = null;
				}
			}

			yield break;
		}

		public static void startUnzip(int filecount, unzipresult onUnzipResult)
		{
		}

		public static void enqFinish()
		{
			if (unzipList != null && runUnzipThread == true)
			{
				unzipList.Add(new UnzipElement("unzipFinish", 0, null, null));
			}
		}


		/// <summary>
		/// Logs the reason and returns null instead of throwing when the file cannot be read.
		/// </summary>
		static byte[] read(string filename)
		{
			byte[] data = null;
			try 
            {
				data = File.ReadAllBytes(cachedPath() + "/" + filename + ".assetBundle");
            }
            catch (System.Exception ex)
            {
				CSolteZo.DebugLog(filename + " read exception : " + ex.Message);
            }
			return data;
		}

		public static AssetBundle bundle(string filename)
		{
			return AssetBundle.LoadFromFile(cachedPath() + "/" + filename + ".assetBundle");
		}
	}
}
