using System;
using System.IO;
using UnityEngine;

namespace SolteZo
{
	public class CFileManager
	{
		private static string m_documentPath;

		// 문자열 파일 쓰기
		public static void writeStringToFile(string str, string filename)
		{
			#if !UNITY_WEBPLAYER
			string path = pathForDocumentsFile(filename);
			var fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
			var w = new StreamWriter(fileStream);
			w.WriteLine(str);
			w.Close();
			fileStream.Close();
			#endif
		}

		// 문자열 추가
		public static void writeStringToFileAppend(string str, string filename)
		{
			#if !UNITY_WEBPLAYER
			string path = pathForDocumentsFile(filename);
			var fileStream = new FileStream(path, FileMode.Append, FileAccess.Write);
			var w = new StreamWriter(fileStream);
			w.WriteLine(str);
			w.Close();
			fileStream.Close();
			#endif
		}

		// 문자열 파일 읽기
		public static string readStringFromFile(string filename)
		{
			#if !UNITY_WEBPLAYER
			string path = pathForDocumentsFile(filename);
			
			if (File.Exists(path))
			{
				var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
				var r = new StreamReader(fileStream);
				string info = null;
				info = r.ReadLine();
				r.Close();
				fileStream.Close();
				return info;
			}
			#endif
			return null;
		}

		public static void removeFile(string filename)
		{
			#if !UNITY_WEBPLAYER
			string path = pathForDocumentsFile(filename);
			if (File.Exists (path))
			{
				File.Delete(path);
			}
			#endif
		}
		//파일 유무 확인
		public static bool existFile( string filename )
		{
			#if !UNITY_WEBPLAYER
			string path = pathForDocumentsFile(filename);
			return File.Exists(path);
			#else
			return false;
			#endif
		}
		
		#if !UNITY_WEBPLAYER
		public static string pathForDocumentsFile(string filename)
		{
			if (!string.IsNullOrEmpty(m_documentPath))
			{
				return Path.Combine(m_documentPath, filename);
			}

			m_documentPath = Application.persistentDataPath;
			m_documentPath = m_documentPath.Substring(0, m_documentPath.LastIndexOf('/'));
			return Path.Combine(m_documentPath, filename);
        }
		#endif
	}
}
