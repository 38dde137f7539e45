using System;

/// <summary>Plays from the test menu: taps its button (a character or a pet), lets the caller set the play
/// data a save would give, taps Start and waits until the fighter has appeared. Cheat mode keeps the
/// fighter out of the stage's enemies' way.</summary>
public static class TestMenu
{
	public static CFighter Play(string button, Action setData = null)
	{
		Host.Start("TestGameMenu");
		if (button != null) Host.Tap(button);
		if (setData != null) setData();
		Host.Tap("Start");
		Host.Frames(1);
		CGameSystem.Instance.m_Fighter1P.m_bCheat = true;
		Host.Wait(3);
		return CGameSystem.Instance.m_Fighter1P;
	}
}
