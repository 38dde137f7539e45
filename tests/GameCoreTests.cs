/*
 * Plays single levels chosen through TestMenu.Play by a character-and-level key, then drives them
 * with Host's simulated input and reads the result straight from the game's singletons
 * (CGameSystem, CGameData, CCarrier) and from Time and Application. The checks cover a drag moving
 * the fighter, the shot and laser buttons switching the attack, the timed skill, the bomb, pausing
 * and resuming with Escape, and quitting back to the test menu. Every test first hands itself to
 * Isolated.Run and returns at once when that answers true, so its body runs only when it answers
 * false.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameCoreTests
{
	[Fact]
	public void TestMenuStartsTheGameWithTheCharacterAndTheFighterMoves()
	{
		if (Isolated.Run(this)) return;
		CFighter fighter = TestMenu.Play("miki_1");
		Assert.Equal("game", Application.loadedLevelName);
		Assert.IsType<CMiki>(fighter.m_Character);
		Assert.True(CGameSystem.Instance.m_bIsReady && fighter.m_bAlive);
		Vector3 before = fighter.m_Transform.position;
		Host.Drag(100, 50);
		// A drag of +100 and +50 must raise both the x and the y of the fighter's position.
		Assert.True(fighter.m_Transform.position.x > before.x && fighter.m_Transform.position.y > before.y);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ShotLaserSwitchAndSkillFireByTheLevelData()
	{
		if (Isolated.Run(this)) return;
		CFighter fighter = TestMenu.Play("yuri_1");
		Assert.Equal(CFighter.ST_ATTACK.SHOT, fighter.m_AttackStatus);
		Host.Tap("GameUI/Laser");
		Assert.Equal(CFighter.ST_ATTACK.LASER, fighter.m_AttackStatus);
		// After the switch to laser, the Shot button is the one shown and the Laser button is
		// hidden, so the visible button always offers the other attack.
		Assert.True(Host.Find("GameUI/Shot").activeSelf && !Host.Find("GameUI/Laser").activeSelf);
		Host.Tap("GameUI/Shot");
		Assert.Equal(CFighter.ST_ATTACK.SHOT, fighter.m_AttackStatus);

		// Yuri level 1: skill after its 30 s cool time, rings of 20 bullets with the level's damage.
		Host.Wait(30);
		Assert.True(Host.Find("GameUI/DoubleTab").activeSelf);
		Host.Tap("GameUI/DoubleTab");
		CYuriBulletObject[] ring = Object.FindObjectsOfType<CYuriBulletObject>();
		// The skill spawns its ring at once: exactly 20 CYuriBulletObject instances must exist
		// right after the tap.
		Assert.Equal(20, ring.Length);
		Assert.All(ring, b => Assert.Equal(60, b.m_nDamage));
		Assert.Equal(7, fighter.m_Character.m_nShotCount);
	}

	[Fact]
	public void BombUsesTheBombAndBlastsTheScreen()
	{
		if (Isolated.Run(this)) return;
		CFighter fighter = TestMenu.Play("yuri_1");
		Host.Tap("GameUI/Bomb");
		Assert.True(fighter.m_bFireBombStart);
		Assert.Equal(0, fighter.m_PlayerData.m_nBombCount);
		Assert.Equal("0", Host.Label("GameUI/1P/Bomb"));
		// The bomb object is looked for after 1.5 s, and the fire flag is expected cleared only
		// after 3 s more.
		Host.Wait(1.5f);
		Assert.NotNull(Object.FindObjectOfType<CCharacterBomb>());
		Host.Wait(3);
		Assert.False(fighter.m_bFireBombStart);
	}

	[Fact]
	public void EscapePausesAndResumesAndTheLayoutChanges()
	{
		if (Isolated.Run(this)) return;
		TestMenu.Play("reco_1");
		Host.Key(KeyCode.Escape);
		// A time scale of 0 is how the pause shows up in the stubbed Time.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Host.Find("GameUI/PopupPause").activeSelf);
		Host.Tap("GameUI/PopupPause/ButtonLayout/C");
		Assert.Equal(2, CGameData.Instance.m_nButtonLayoutType);
		Assert.Equal(new Vector3(2.6f, -3.3f, 0f), Host.Find("GameUI/Shot").transform.localPosition);
		Host.Key(KeyCode.Escape);
		Assert.True(Host.Find("GameUI/PopupWaitResume").activeSelf);
		// 3.5 s of simulated time lets the resume wait finish, after which the time scale is back
		// to 1 and the Pause button shows again.
		Host.Wait(3.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Host.Find("GameUI/Pause").activeSelf);
	}

	[Fact]
	public void QuitSetsExitStateAndReturnsToTheTestMenu()
	{
		if (Isolated.Run(this)) return;
		TestMenu.Play("kyou_1");
		Host.Tap("GameUI/Pause");
		Host.Tap("GameUI/PopupPause/Quit");
		Assert.Equal(CCarrier.STATE.UI_EXIT_SINGLE_PLAY, CCarrier.Instance.State());
		Assert.Equal("TestGameMenu", Application.loadedLevelName);
		// Quitting from the pause popup must also put the time scale back to 1.
		Assert.Equal(1f, Time.timeScale);
	}
}
