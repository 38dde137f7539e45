// Stand-in for the Android runtime-permission plug-in that csSplash calls. The device is this machine:
// the permissions named in the setting DENIED_PERMISSIONS (comma list) are denied, and asking for them
// again is denied again; all others are granted.
using System;
using System.Collections.Generic;
using System.Linq;

public class CheckEventArgs : EventArgs
{
	public string permission;
	public CheckEventArgs(string permission) { this.permission = permission; }
}

public class ResultEventArgs : EventArgs
{
	public int requestCode;
	public string[] granted;
	public string[] denined;
	public ResultEventArgs(int requestCode, string[] granted, string[] denined) { this.requestCode = requestCode; this.granted = granted; this.denined = denined; }
}

public class AndroidPermission
{
	public Action<CheckEventArgs> OnCheckNonExplainAction;
	public Action<CheckEventArgs> OnCheckExplainAction;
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

	/// <summary>A denied permission is asked for; one already granted is reported as such.</summary>
	public void CheckPermission(string permission)
	{
		if (!Denied().Contains(permission)) { if (OnCheckAlreadyAction != null) OnCheckAlreadyAction(new CheckEventArgs(permission)); }
		else if (OnCheckNonExplainAction != null) OnCheckNonExplainAction(new CheckEventArgs(permission));
	}

	public void RequestPermission(string permission, int requestCode) { RequestPermissions(new[] { permission }, requestCode); }

	public void RequestPermissions(string[] permissions, int requestCode)
	{
		HashSet<string> denied = Denied();
		Console.WriteLine("[permission request] " + string.Join(", ", permissions));
		if (OnResultAction != null)
			OnResultAction(new ResultEventArgs(requestCode, permissions.Where(p => !denied.Contains(p)).ToArray(), permissions.Where(denied.Contains).ToArray()));
	}
}
