// Stand-in for SimpleJSON (the old JSONClass flavour, with the AsUInt32/AsUInt64 additions the game uses):
// a small JSON reader/writer. Every value is kept as its text, as SimpleJSON keeps it; reading a missing key or
// index gives a node that compares == null and that, when assigned into, adds itself to its parent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}

	public class JSONNode
	{
		public virtual JSONNode this[int aIndex] { get { return new JSONLazyCreator(this, null); } set { } }
		public virtual JSONNode this[string aKey] { get { return new JSONLazyCreator(this, aKey); } set { } }
		public virtual string Value { get { return ""; } set { } }
		public virtual int Count { get { return 0; } }

		public virtual void Add(string aKey, JSONNode aItem) { }
		public void Add(JSONNode aItem) { Add(null, aItem); }
		public virtual IEnumerable<JSONNode> Childs { get { yield break; } }

		public virtual int AsInt { get { int v; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; } set { Value = value.ToString(CultureInfo.InvariantCulture); } }
		public virtual float AsFloat { get { float v; return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f; } set { Value = value.ToString(CultureInfo.InvariantCulture); } }
		public virtual uint AsUInt32 { get { uint v; return uint.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0u; } set { Value = value.ToString(CultureInfo.InvariantCulture); } }
		public virtual ulong AsUInt64 { get { ulong v; return ulong.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0ul; } set { Value = value.ToString(CultureInfo.InvariantCulture); } }
		public virtual bool AsBool
		{
			get { bool v; return bool.TryParse(Value, out v) ? v : !string.IsNullOrEmpty(Value); }
			set { Value = value ? "true" : "false"; }
		}
		public virtual JSONArray AsArray { get { return this as JSONArray; } }

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			Write(sb);
			return sb.ToString();
		}

		internal virtual void Write(StringBuilder sb) { WriteString(sb, Value); }

		internal static void WriteString(StringBuilder sb, string s)
		{
			if (s == null) { sb.Append("null"); return; }
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				default:
					if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c);
					break;
				}
			}
			sb.Append('"');
		}

		public static implicit operator JSONNode(string s) { return new JSONData(s); }
		public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }

		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null && a is JSONLazyCreator) return true;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(JSONNode a, object b) { return !(a == b); }
		public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Reads an object or an array; anything else at the top (or empty text) gives null.
		public static JSONNode Parse(string aJSON)
		{
			if (aJSON == null) return null;
			int pos = 0;
			SkipSpace(aJSON, ref pos);
			if (pos >= aJSON.Length || (aJSON[pos] != '{' && aJSON[pos] != '[')) return null;
			JSONNode node = ParseValue(aJSON, ref pos);
			SkipSpace(aJSON, ref pos);
			if (pos < aJSON.Length) throw new Exception("JSON Parse: unexpected text at " + pos);
			return node;
		}

		static void SkipSpace(string s, ref int pos)
		{
			while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
		}

		static void Expect(string s, ref int pos, char c)
		{
			SkipSpace(s, ref pos);
			if (pos >= s.Length || s[pos] != c) throw new Exception("JSON Parse: '" + c + "' expected at " + pos);
			pos++;
		}

		static JSONNode ParseValue(string s, ref int pos)
		{
			SkipSpace(s, ref pos);
			if (pos >= s.Length) throw new Exception("JSON Parse: unexpected end");
			char c = s[pos];
			if (c == '{')
			{
				JSONClass obj = new JSONClass();
				pos++;
				SkipSpace(s, ref pos);
				if (pos < s.Length && s[pos] == '}') { pos++; return obj; }
				while (true)
				{
					SkipSpace(s, ref pos);
					string key = ParseString(s, ref pos);
					Expect(s, ref pos, ':');
					obj.Add(key, ParseValue(s, ref pos));
					SkipSpace(s, ref pos);
					if (pos < s.Length && s[pos] == ',') { pos++; continue; }
					Expect(s, ref pos, '}');
					return obj;
				}
			}
			if (c == '[')
			{
				JSONArray arr = new JSONArray();
				pos++;
				SkipSpace(s, ref pos);
				if (pos < s.Length && s[pos] == ']') { pos++; return arr; }
				while (true)
				{
					arr.Add(ParseValue(s, ref pos));
					SkipSpace(s, ref pos);
					if (pos < s.Length && s[pos] == ',') { pos++; continue; }
					Expect(s, ref pos, ']');
					return arr;
				}
			}
			if (c == '"') return new JSONData(ParseString(s, ref pos));
			// numbers, true, false, null: kept as their text
			int start = pos;
			while (pos < s.Length && s[pos] != ',' && s[pos] != '}' && s[pos] != ']' && !char.IsWhiteSpace(s[pos])) pos++;
			if (pos == start) throw new Exception("JSON Parse: value expected at " + pos);
			return new JSONData(s.Substring(start, pos - start));
		}

		static string ParseString(string s, ref int pos)
		{
			if (pos >= s.Length || s[pos] != '"') throw new Exception("JSON Parse: string expected at " + pos);
			pos++;
			StringBuilder sb = new StringBuilder();
			while (true)
			{
				if (pos >= s.Length) throw new Exception("JSON Parse: unterminated string");
				char c = s[pos++];
				if (c == '"') return sb.ToString();
				if (c != '\\') { sb.Append(c); continue; }
				if (pos >= s.Length) throw new Exception("JSON Parse: unterminated string");
				char e = s[pos++];
				switch (e)
				{
				case 'n': sb.Append('\n'); break;
				case 'r': sb.Append('\r'); break;
				case 't': sb.Append('\t'); break;
				case 'b': sb.Append('\b'); break;
				case 'f': sb.Append('\f'); break;
				case 'u':
					sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
					pos += 4;
					break;
				default: sb.Append(e); break;
				}
			}
		}
	}

	public class JSONData : JSONNode
	{
		private string m_Data;

		public JSONData(string aData) { m_Data = aData; }

		public override string Value { get { return m_Data; } set { m_Data = value; } }
	}

	public class JSONArray : JSONNode, IEnumerable
	{
		private List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get { return (aIndex < 0 || aIndex >= m_List.Count) ? new JSONLazyCreator(this, null) : m_List[aIndex]; }
			set
			{
				if (aIndex < 0 || aIndex >= m_List.Count) m_List.Add(value);
				else m_List[aIndex] = value;
			}
		}
		public override JSONNode this[string aKey] { get { return new JSONLazyCreator(this, null); } set { m_List.Add(value); } }
		public override int Count { get { return m_List.Count; } }

		public override void Add(string aKey, JSONNode aItem) { m_List.Add(aItem); }
		public JSONNode Remove(JSONNode aNode) { m_List.Remove(aNode); return aNode; }
		public override IEnumerable<JSONNode> Childs { get { return m_List; } }
		public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }

		internal override void Write(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < m_List.Count; i++)
			{
				if (i > 0) sb.Append(',');
				m_List[i].Write(sb);
			}
			sb.Append(']');
		}
	}

	public class JSONClass : JSONNode, IEnumerable
	{
		private List<KeyValuePair<string, JSONNode>> m_Items = new List<KeyValuePair<string, JSONNode>>();

		int IndexOf(string aKey)
		{
			for (int i = 0; i < m_Items.Count; i++)
				if (m_Items[i].Key == aKey) return i;
			return -1;
		}

		public override JSONNode this[string aKey]
		{
			get { int i = IndexOf(aKey); return i < 0 ? new JSONLazyCreator(this, aKey) : m_Items[i].Value; }
			set { Add(aKey, value); }
		}
		public override JSONNode this[int aIndex]
		{
			get { return (aIndex < 0 || aIndex >= m_Items.Count) ? null : m_Items[aIndex].Value; }
			set { if (aIndex >= 0 && aIndex < m_Items.Count) m_Items[aIndex] = new KeyValuePair<string, JSONNode>(m_Items[aIndex].Key, value); }
		}
		public override int Count { get { return m_Items.Count; } }

		// A null key gets a fresh unique one, as for an item added without a name.
		public override void Add(string aKey, JSONNode aItem)
		{
			// Only a null key gets a fresh one here, and an empty key is stored as given;
			// SimpleJSON gives an empty key a fresh one as well.
			if (aKey == null) aKey = Guid.NewGuid().ToString();
			int i = IndexOf(aKey);
			if (i < 0) m_Items.Add(new KeyValuePair<string, JSONNode>(aKey, aItem));
			else m_Items[i] = new KeyValuePair<string, JSONNode>(aKey, aItem);
		}
		public override IEnumerable<JSONNode> Childs { get { foreach (KeyValuePair<string, JSONNode> kv in m_Items) yield return kv.Value; } }
		public IEnumerator GetEnumerator() { return m_Items.GetEnumerator(); }

		internal override void Write(StringBuilder sb)
		{
			sb.Append('{');
			for (int i = 0; i < m_Items.Count; i++)
			{
				if (i > 0) sb.Append(',');
				WriteString(sb, m_Items[i].Key);
				sb.Append(':');
				if (m_Items[i].Value == null) sb.Append("null"); else m_Items[i].Value.Write(sb);
			}
			sb.Append('}');
		}
	}

	// What a missing key or index reads as: == null, empty value, and becomes real when something is assigned into it.
	internal class JSONLazyCreator : JSONNode
	{
		private JSONNode m_Node;
		private string m_Key;

		public JSONLazyCreator(JSONNode aNode, string aKey) { m_Node = aNode; m_Key = aKey; }

		private T Set<T>(T aVal) where T : JSONNode
		{
			if (!(m_Node is null)) m_Node.Add(m_Key, aVal);
			m_Node = null;
			return aVal;
		}

		public override JSONNode this[int aIndex]
		{
			get { return new JSONLazyCreator(this, null); }
			set { Set(new JSONArray()).Add(value); }
		}
		public override JSONNode this[string aKey]
		{
			get { return new JSONLazyCreator(this, aKey); }
			set { Set(new JSONClass()).Add(aKey, value); }
		}
		public override void Add(string aKey, JSONNode aItem)
		{
			if (aKey == null) Set(new JSONArray()).Add(aItem);
			else Set(new JSONClass()).Add(aKey, aItem);
		}
		public override string Value { get { return ""; } set { Set(new JSONData(value)); } }
		public override JSONArray AsArray { get { return Set(new JSONArray()); } }

		public override bool Equals(object obj) { return obj == null || ReferenceEquals(this, obj); }
		public override int GetHashCode() { return 0; }
		public override string ToString() { return ""; }
	}
}
