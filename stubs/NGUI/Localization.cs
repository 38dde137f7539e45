// Stand-in for NGUI's Localization, NGUITools and RealTime. Localization reads the CSV text asset
// "Localization" (first row: KEY, then one column per language) when there is one; a language with no
// column reads the first one, and a key with no text answers the key itself, as NGUI does.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static string[] sLanguages;
	static Dictionary<string, string[]> sTable;
	static string sLanguage;

	static void Load()
	{
		if (sTable != null) return;
		sTable = new Dictionary<string, string[]>();
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		string[] lines = asset == null ? new string[0] : asset.text.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			List<string> row = ParseCsv(lines[i].TrimEnd('\r'));
			if (row.Count < 2) continue;
			if (sLanguages == null) { sLanguages = row.GetRange(1, row.Count - 1).ToArray(); continue; }
			sTable[row[0]] = row.GetRange(1, row.Count - 1).ToArray();
		}
		if (sLanguages == null) sLanguages = new string[0];
	}

	static List<string> ParseCsv(string line)
	{
		List<string> cells = new List<string>();
		StringBuilder sb = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); i++; }
			else if (c == '"') quoted = !quoted;
			else if (c == ',' && !quoted) { cells.Add(sb.ToString()); sb.Length = 0; }
			else sb.Append(c);
		}
		cells.Add(sb.ToString());
		return cells;
	}

	public static string language
	{
		get { Load(); return sLanguage ?? (sLanguages.Length > 0 ? sLanguages[0] : "English"); }
		set { Load(); sLanguage = value; }
	}

	public static string Get(string key)
	{
		Load();
		string[] row;
		int col = System.Array.IndexOf(sLanguages, language);
		if (col < 0) col = 0;
		if (key != null && sTable.TryGetValue(key, out row) && col < row.Length && row[col].Length > 0)
			return row[col].Replace("\\n", "\n");
		return key;
	}
}

public static class NGUITools
{
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go == null ? null : go.GetComponentInParent<T>();
	}
}

/// <summary>NGUI's time that ignores the time scale.</summary>
public static class RealTime
{
	public static float time { get { return Time.unscaledTime; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
