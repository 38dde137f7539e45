/*
 * Drives the Splash scene through a host, using the DENIED_PERMISSIONS environment variable to
 * make chosen Android permissions fail before the scene starts, then advancing time and checking
 * which objects are active and which level has loaded. Each test hands itself to Isolated.Run
 * first and returns when that reports true. The denied-permission tests clear the variable in
 * finally so it cannot carry into later tests.
 */
using System;
using UnityEngine;
using Xunit;

public class SplashTests
{
	[Fact]
	public void GrantedPermissionsShowBothLogosThenLoadIntro()
	{
		if (Isolated.Run(this)) return;
		// Null clears the variable, so no permission is denied even if an earlier run left one
		// set.
		Environment.SetEnvironmentVariable("DENIED_PERMISSIONS", null);
		Host.Start("Splash");
		Host.Wait(1);
		Assert.True(Host.Find("Splash/goVelrovo").activeSelf);
		// Five seconds in, the first logo is hidden and goCave is shown.
		Host.Wait(4);
		Assert.False(Host.Find("Splash/goVelrovo").activeSelf);
		Assert.True(Host.Find("Splash/goCave").activeSelf);
		// Nine seconds in, the scene has moved on to Intro.
		Host.Wait(4);
		Assert.Equal("Intro", Application.loadedLevelName);
	}

	[Fact]
	public void DeniedVibrationAloneStillShowsTheLogosAndLoadsIntro()
	{
		if (Isolated.Run(this)) return;
		Environment.SetEnvironmentVariable("DENIED_PERMISSIONS", "android.permission.VIBRATE");
		try
		{
			Host.Start("Splash");
			Host.Wait(0.5f);
			// A denied vibration permission alone must not lead to the reject popup after the info
			// popup's button.
			Host.Call("csSplash.OnClickBtnInfoPermission");
			Host.Wait(1);
			Assert.False(Host.Find("Splash/goPopRejectPermission").activeSelf);
			Host.Wait(8);
			Assert.Equal("Intro", Application.loadedLevelName);
		}
		finally { Environment.SetEnvironmentVariable("DENIED_PERMISSIONS", null); }
	}

	[Fact]
	public void DeniedStoragePermissionShowsRejectPopupThenQuits()
	{
		if (Isolated.Run(this)) return;
		Environment.SetEnvironmentVariable("DENIED_PERMISSIONS", "android.permission.WRITE_EXTERNAL_STORAGE");
		try
		{
			Host.Start("Splash");
			Host.Wait(0.5f);
			Assert.True(Host.Find("Splash/goPopInfoPermission").activeSelf);
			// With storage denied, the info popup's button hides that popup and leads to the
			// reject popup.
			Host.Call("csSplash.OnClickBtnInfoPermission");
			Host.Wait(0.1f);
			Assert.False(Host.Find("Splash/goPopInfoPermission").activeSelf);
			Assert.Equal("You can reset permission settings at the settings menu of your device.", Host.Label("Splash/goPopRejectPermission/Desc"));
			Host.Call("csSplash.OnClickBtnRejectPermission");
			// The reject popup's button requests quit, and ten seconds later the level is still
			// Splash, so Intro is never loaded.
			Assert.True(Engine.QuitRequested);
			Host.Wait(10);
			Assert.Equal("Splash", Application.loadedLevelName);
		}
		finally { Environment.SetEnvironmentVariable("DENIED_PERMISSIONS", null); }
	}
}
