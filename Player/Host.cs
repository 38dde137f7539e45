using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>The Unity player's part: starts a scene, runs frames, and carries out the commands
/// (wait, tap, call, type, key, show, quit) for the command line and for the tests.</summary>
public static class Host
{
	public static void Start(string scene)
	{
		// Each area's part of the tables is a Register<Area> method of the partial class Tables.
		foreach (MethodInfo m in typeof(Tables).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			if (m.Name.StartsWith("Register") && m.GetParameters().Length == 0) m.Invoke(null, null);
		Engine.LoadScene(scene);
		Engine.Step();
	}

	public static void Frames(int n) { for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Step(); }
	public static void Wait(float seconds) { Frames((int)Math.Round(seconds / Engine.FrameTime)); }

	/// <summary>Finds an object by its path from a root ("UI Root/Panel/Button"), inactive ones too.</summary>
	public static GameObject Find(string path)
	{
		string[] parts = path.Trim('/').Split(new[] { '/' }, 2);
		foreach (GameObject root in Engine.Roots())
		{
			if (root.name != parts[0]) continue;
			if (parts.Length == 1) return root;
			Transform t = Descend(root.transform, parts[1].Split('/'), 0);
			if (t != null) return t.gameObject;
		}
		return null;
	}
	static Transform Descend(Transform t, string[] parts, int i)
	{
		if (i == parts.Length) return t;
		for (int c = 0; c < t.childCount; c++)
			if (t.GetChild(c).name == parts[i]) { Transform r = Descend(t.GetChild(c), parts, i + 1); if (r != null) return r; }
		return null;
	}

	/// <summary>What a touch on the object does (NGUI and 2D Toolkit send it OnClick); a label that
	/// names no object presses the IMGUI button of that label.</summary>
	public static void Tap(string path)
	{
		GameObject go = Find(path);
		if (go != null && go.activeInHierarchy) go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		else if (go != null) Console.WriteLine("[host] " + path + " is not active");
		else Engine.TapGUI(path);
		Engine.Step();
	}

	/// <summary>Calls a handler of the first active component of that type, as a prefab's button would.</summary>
	public static object Call(string target, params string[] args)
	{
		int dot = target.LastIndexOf('.');
		string type = target.Substring(0, dot), method = target.Substring(dot + 1);
		Component c = Engine.AllObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>())
			.FirstOrDefault(x => x.GetType().Name == type);
		if (c == null) throw new ArgumentException("no active " + type);
		MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.First(x => x.Name == method && x.GetParameters().Length == args.Length);
		object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
		object r;
		try { r = m.Invoke(c, values); }
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException); r = null; }
		if (r is System.Collections.IEnumerator) ((MonoBehaviour)c).StartCoroutine((System.Collections.IEnumerator)r);
		Engine.Step();
		return r;
	}
	static object Convert(string s, Type t)
	{
		if (t.IsEnum) return Enum.Parse(t, s, true);
		if (t == typeof(GameObject)) return Find(s);
		return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	/// <summary>Sets the text of the input field on the object.</summary>
	public static void Type(string path, string text)
	{
		Find(path).GetComponents<UIInput>().First().value = text;
		Engine.Step();
	}

	public static void Key(KeyCode key) { Engine.PressKey(key); Engine.Step(); }

	/// <summary>A finger put down mid-screen, moved by (dx, dy) pixels over ten frames, then lifted.</summary>
	public static void Drag(float dx, float dy)
	{
		Vector2 start = new Vector2(Screen.width / 2, Screen.height / 2);
		for (int i = 0; i <= 11; i++)
		{
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == 11 ? TouchPhase.Ended : TouchPhase.Moved;
			Engine.SetTouches(new[] { new Touch { fingerId = 0, position = start + new Vector2(dx, dy) * (Math.Min(i, 10) / 10f), phase = phase } });
			Engine.Step();
		}
		Engine.SetTouches(null);
		Engine.Step();
	}

	/// <summary>Every active component with a text (labels, text meshes): its path and text.</summary>
	public static List<KeyValuePair<string, string>> Labels()
	{
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
		foreach (GameObject go in Engine.AllObjects())
		{
			if (!go.activeInHierarchy) continue;
			foreach (Component c in go.GetComponents<Component>())
			{
				object text = Text(c);
				if (text != null) list.Add(new KeyValuePair<string, string>(PathOf(go), text.ToString()));
			}
		}
		return list;
	}
	static object Text(Component c)
	{
		if (c is Behaviour && !((Behaviour)c).enabled) return null;
		PropertyInfo p = c.GetType().GetProperty("text", typeof(string));
		if (p != null) return p.GetValue(c);
		FieldInfo f = c.GetType().GetField("text");
		return f != null && f.FieldType == typeof(string) ? f.GetValue(c) : null;
	}
	public static string Label(string path) { return Labels().Where(l => l.Key == path).Select(l => l.Value).FirstOrDefault(); }
	public static string PathOf(GameObject go)
	{
		string p = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
		return p;
	}

	/// <summary>Carries out one command line; false once the game should end.</summary>
	public static bool Command(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return !Engine.QuitRequested;
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		try
		{
			switch (cmd)
			{
				case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
				case "tap": Tap(rest); break;
				case "call":
					string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					Call(words[0], words.Skip(1).ToArray());
					break;
				case "type":
					int cut = Enumerable.Range(1, rest.Length).Reverse().Where(i => i == rest.Length || rest[i] == ' ')
						.First(i => Find(rest.Substring(0, i)) != null);
					Type(rest.Substring(0, cut), cut < rest.Length ? rest.Substring(cut + 1) : "");
					break;
				case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
				case "drag":
					string[] d = rest.Split(' ');
					Drag(float.Parse(d[0], CultureInfo.InvariantCulture), float.Parse(d[1], CultureInfo.InvariantCulture));
					break;
				case "show": foreach (var l in Labels()) Console.WriteLine(l.Key + ": " + l.Value); break;
				case "quit": return false;
				default: Console.WriteLine("[host] unknown command: " + cmd); break;
			}
		}
		catch (Exception e) { Console.WriteLine("[host] " + cmd + " failed: " + e.Message); }
		return !Engine.QuitRequested;
	}
}
