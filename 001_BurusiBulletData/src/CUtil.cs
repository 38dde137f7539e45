using UnityEngine;
using System.Collections;

/// <summary>
/// Shared helpers of the play scene: angle tables (angles in degrees clockwise from up, as the
/// weapons' data and CEnemyBase.m_fEnemyDir give them; sine and cosine scaled by 1000), damage sent
/// to whatever enemy a collider belongs to, homing steps and animation completion callbacks.
/// </summary>
public static class CUtil
{
	public static Quaternion[] m_EulerTable = MakeEulerTable();
	public static float[] m_SinTable = MakeTable(true);
	public static float[] m_CosTable = MakeTable(false);
	public static Quaternion m_EulerY180 = Quaternion.Euler(0f, 180f, 0f);

	static Quaternion[] MakeEulerTable()
	{
		Quaternion[] table = new Quaternion[360];
		for (int i = 0; i < table.Length; i++)
			table[i] = Quaternion.Euler(0f, 0f, -i);
		return table;
	}

	static float[] MakeTable(bool bSin)
	{
		float[] table = new float[360];
		for (int i = 0; i < table.Length; i++)
			table[i] = (bSin ? Mathf.Sin(i * Mathf.Deg2Rad) : Mathf.Cos(i * Mathf.Deg2Rad)) * 1000f;
		return table;
	}

	/// <summary>Clockwise angle from up, in degrees (-180 to 180).</summary>
	public static float Angle(Vector3 dir)
	{
		return Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
	}

	public static float DistanceNoSqrt(float x1, float y1, float x2, float y2)
	{
		return (x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2);
	}

	/// <summary>
	/// Turns dir towards the target by the weight fAngle (or straight at it when bDirect) and moves
	/// pos fSpeed along it.
	/// </summary>
	public static void MoveHoming(ref Vector3 pos, ref Vector2 dir, Vector3 target, float fSpeed, float fAngle, bool bDirect)
	{
		Vector2 toTarget = ((Vector2)(target - pos)).normalized;
		dir = bDirect ? toTarget : (dir + toTarget * fAngle).normalized;
		pos.x += dir.x * fSpeed;
		pos.y += dir.y * fSpeed;
	}

	/// <summary>
	/// The enemy the collider belongs to takes the damage, raised by the percent of the fighter's
	/// pet skill while it runs: a damage relay part passes it on to its body, otherwise the enemy
	/// itself (or the enemy it is part of) takes it.
	/// </summary>
	public static void SendDamage(Collider2D other, int nDamage, CFighter.PLAYER_TYPE playerType)
	{
		CGameUIPlayerData playerUIData = CGameSystem.Instance.m_Fighter1P.m_PlayerUIData;
		if (playerUIData.m_bSkill)
			nDamage += (int)(nDamage * playerUIData.m_nDamagePer * 0.01f);
		enemy_damaged part = other.GetComponentInParent<enemy_damaged>();
		if (part != null)
		{
			part.OnDamaged(nDamage, playerType);
			return;
		}
		CEnemyBase enemy = other.GetComponentInParent<CEnemyBase>();
		if (enemy != null)
			enemy.OnDamaged(nDamage, playerType);
	}

	/// <summary>Plays the clip and calls onComplete once it has finished.</summary>
	public static void PlayAnimationWithCompleteDelegate(MonoBehaviour owner, Animation ani, string strClip, System.Action onComplete)
	{
		ani.Play(strClip);
		owner.StartCoroutine(WaitAnimation(ani, strClip, onComplete));
	}

	static IEnumerator WaitAnimation(Animation ani, string strClip, System.Action onComplete)
	{
		yield return null;
		while (ani != null && ani.IsPlaying(strClip))
			yield return null;
		onComplete();
	}
}
