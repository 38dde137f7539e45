// Stand-in for the Android runtime-permission plug-in that csSplash calls. The device is this machine:
// the permissions named in the setting DENIED_PERMISSIONS (comma list) are denied, and asking for them
// again is denied again; all others are granted.
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>Taken by csSplash's check handlers; no single-permission check is called, so none is made.</summary>
public class CheckEventArgs : EventArgs
{
	public string permission;
}

public class ResultEventArgs : EventArgs
{
	public string[] denined;
	public ResultEventArgs(string[] denined) { this.denined = denined; }
}

public class AndroidPermission
{
	public Action<CheckEventArgs> OnCheckNonExplainAction;
	public Action<CheckEventArgs> OnCheckAlreadyAction;
	public Action<ResultEventArgs> OnResultAction;

	static HashSet<string> Denied()
	{
		string s = Environment.GetEnvironmentVariable("DENIED_PERMISSIONS") ?? "";
		return new HashSet<string>(s.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()));
	}

	public void Init() { }

	public string[] DeninedPermissions(string[] permissions)
	{
		HashSet<string> denied = Denied();
		return permissions.Where(denied.Contains).ToArray();
	}

	public void RequestPermission(string permission, int requestCode) { RequestPermissions(new[] { permission }, requestCode); }

	public void RequestPermissions(string[] permissions, int requestCode)
	{
		Console.WriteLine("[permission request] " + string.Join(", ", permissions));
		if (OnResultAction != null) OnResultAction(new ResultEventArgs(DeninedPermissions(permissions)));
	}
}
