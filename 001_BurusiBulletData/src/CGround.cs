using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The stage being played: its layers scroll by their event tables, the enemies of its attach
/// table appear as the main layer's scroll reaches them, the end of the scroll (event 30) starts
/// the boss's table, and the boss's death shows the stage clear and moves to the next round (the
/// last stage's boss opens the next difficulty).
/// Events read: 16 sets layer p0's scroll speed to p2 (half a scroll position a second a step),
/// 24 brings in enemy p0 as the boss, 30 ends the scroll; the others draw the map and are skipped.
/// The main layer is the one whose table ends the scroll. Scroll positions are 8 pixels, pixels
/// 1/50 unit; layer 0 rows are sky enemies, which do not scroll.
/// </summary>
public class CGround : MonoBehaviour
{
	const int LAYER_COUNT = 5;
	const float POS_SIZE = 0.16f;
	const float PIXEL_SIZE = 0.02f;
	const float SCREEN_LEFT = -2.8f;
	const float SCREEN_TOP = 6f;
	const string g_strStageFile = "Stage/Stage{0}Attach";

	/// <summary>The boss comes down from above the screen and stops there.</summary>
	static uint[] g_BossMove = { 0x00000000, 0x08000010, 0x07000060, 0x08000000, 0xFFFFFFFF };

	public int m_nRound;
	public GameObject m_StageClear;
	public float m_fStageClearTime = 3f;
	/// <summary>How many of each enemy ID have appeared this play; objects also keep counters here.</summary>
	public int[] m_AppearCheckEnemyList = new int[300];

	[System.NonSerialized] public CGroundData[] m_GroundData;
	[System.NonSerialized] public int m_nMainLayer;
	[System.NonSerialized] public CEnemyBase m_Boss;

	int m_nFirstStage;
	int m_nAttachIndex;
	int[] m_nEventIndex = new int[LAYER_COUNT];
	CGroundData m_BossData;
	int m_nBossEventIndex;
	bool m_bBossAppeared;
	float m_fClearTime;

	void Start()
	{
		// The menus' game system shows the fighter only.
		if (CGameSystem.Instance.IsUI)
		{
			return;
		}
		m_nFirstStage = Singleton<CGameData>.Instance.m_nStage;
		StartStage(m_nFirstStage);
	}

	/// <summary>The next round: the next stage in order, from the first again after the fifth.</summary>
	public void Next(bool bDirect)
	{
		m_nRound++;
		CGameSystem.Instance.m_AmberManager.Reset();
		Singleton<CGameData>.Instance.m_nStage = (m_nFirstStage - 1 + m_nRound) % CGameData.STAGE_COUNT + 1;
		StartStage(Singleton<CGameData>.Instance.m_nStage);
	}

	void StartStage(int nStage)
	{
		foreach (CEnemyBase enemy in CEnemyBase.enemyList.ToArray())
		{
			enemy.DestroyEnemy();
		}
		CGameSystem.Instance.DestroyAllBullet(false);
		CGameSystem.Instance.IsBoss = false;
		m_StageClear.SetActive(false);
		m_Boss = null;
		m_bBossAppeared = false;
		m_BossData = null;
		m_nAttachIndex = 0;
		CAttachEnemyList.SetEnemyPrefabInfo("Stage0" + nStage);

		ATTACH_DATA[] attach;
		uint[][] moveTable;
		LoadAttach(nStage, out attach, out moveTable);
		GROEVENTDATA[][] events = EventTables(nStage);
		m_nMainLayer = 0;
		for (int i = 0; i < events.Length; i++)
		{
			foreach (GROEVENTDATA ev in events[i])
			{
				if (ev.m_nType == 30 || ev.m_nType == 24)
				{
					m_nMainLayer = i;
				}
			}
		}

		if (m_GroundData == null)
		{
			m_GroundData = new CGroundData[LAYER_COUNT];
		}
		for (int i = 0; i < LAYER_COUNT; i++)
		{
			CGroundLayer layer = m_GroundData[i] != null ? m_GroundData[i].m_Layer : null;
			if (layer == null)
			{
				layer = new GameObject("Layer" + i).AddComponent<CGroundLayer>();
				layer.transform.parent = transform;
			}
			bool bMain = i == m_nMainLayer;
			m_GroundData[i] = new CGroundData(this, "Layer" + i, i, null, 0, bMain ? attach : null, bMain ? moveTable : null,
				i < events.Length ? events[i] : null, 0, 0, 0);
			m_GroundData[i].m_Layer = layer;
			layer.m_Data = m_GroundData[i];
			m_nEventIndex[i] = 0;
		}
	}

	void Update()
	{
		if (m_GroundData == null)
		{
			return;
		}
		if (m_StageClear.activeSelf)
		{
			m_fClearTime -= Time.deltaTime;
			if (m_fClearTime <= 0f)
			{
				Next(false);
			}
			return;
		}

		CGroundData main = m_GroundData[m_nMainLayer];
		for (int i = 0; i < m_GroundData.Length; i++)
		{
			CGroundData data = m_GroundData[i];
			if (data.m_EventData == null)
			{
				data.m_fSpeed = main.m_fSpeed;
			}
			data.m_fRealPos += data.m_fSpeed * 0.5f * Time.deltaTime;
			RunEvents(data, ref m_nEventIndex[i]);
		}
		if (m_BossData != null)
		{
			m_BossData.m_fRealPos += main.m_fSpeed * 0.5f * Time.deltaTime;
			RunEvents(m_BossData, ref m_nBossEventIndex);
		}

		ATTACH_DATA[] rows = main.m_AttachData;
		while (m_nAttachIndex < rows.Length && rows[m_nAttachIndex].m_nEnemyID != ushort.MaxValue && rows[m_nAttachIndex].m_nPos <= main.m_fRealPos)
		{
			Attach(rows[m_nAttachIndex++], main.m_MoveTableData);
		}

		if (m_bBossAppeared && (m_Boss == null || m_Boss.m_bDie))
		{
			m_bBossAppeared = false;
			CGameUI.Instance.m_BossHP.gameObject.SetActive(false);
			m_StageClear.SetActive(true);
			m_fClearTime = m_fStageClearTime;
			// The last stage cleared in Original opens Maniac, in Maniac God; a test menu's play has no player.
			if (Singleton<CGameData>.Instance.m_nStage == CGameData.STAGE_COUNT && !Singleton<CGameData>.Instance.m_bDevelopmentMode)
			{
				BP2NetUser.Instance.bFlagOpenManiac |= CGameSystem.Instance.m_nStageLevel == 0;
				BP2NetUser.Instance.bFlagOpenGod |= CGameSystem.Instance.m_nStageLevel == 1;
				BP2NetUser.Instance.SaveGameData();
			}
		}
	}

	void RunEvents(CGroundData data, ref int nIndex)
	{
		GROEVENTDATA[] events = data.m_EventData;
		while (events != null && nIndex < events.Length && events[nIndex].m_nType != -1 && events[nIndex].m_nPos <= data.m_fRealPos)
		{
			GROEVENTDATA ev = events[nIndex++];
			switch (ev.m_nType)
			{
				case 16:
					m_GroundData[ev.m_nParam[0]].m_fSpeed = ev.m_nParam[2];
					break;
				case 24:
					m_Boss = Appear(ev.m_nParam[0], transform, new Vector3(0f, SCREEN_TOP + 1f, 0f), g_BossMove, 0);
					m_Boss.IsBoss = true;
					m_bBossAppeared = true;
					break;
				case 30:
					m_BossData = new CGroundData(this, "Boss", LAYER_COUNT, null, 0, null, null, BossEvents(Singleton<CGameData>.Instance.m_nStage), 0, 0, 0);
					m_nBossEventIndex = 0;
					break;
			}
		}
	}

	void Attach(ATTACH_DATA row, uint[][] moveTable)
	{
		Transform parent = row.m_nLayer == 0 || row.m_nLayer >= LAYER_COUNT ? transform : m_GroundData[row.m_nLayer].m_Layer.transform;
		Vector3 pos = new Vector3(SCREEN_LEFT + (short)row.m_nX * PIXEL_SIZE, SCREEN_TOP + (short)row.m_nY * PIXEL_SIZE, 0f);
		Appear(row.m_nEnemyID, parent, pos, row.m_nMoveID < moveTable.Length ? moveTable[row.m_nMoveID] : null, row.m_nPostData);
	}

	CEnemyBase Appear(int nID, Transform parent, Vector3 pos, uint[] moveTable, uint nPostData)
	{
		m_AppearCheckEnemyList[nID]++;
		GameObject prefab = CAttachEnemyList.GetEnemyPrefab(nID);
		if (prefab == null)
		{
			return null;
		}
		GameObject go = (GameObject)Instantiate(prefab, pos, prefab.transform.rotation);
		go.transform.parent = parent;
		CEnemyBase enemy = go.GetComponent<CEnemyBase>();
		if (enemy != null)
		{
			enemy.SetDefaultData(moveTable, 0, false, nPostData);
		}
		return enemy;
	}

	static GROEVENTDATA[][] EventTables(int nStage)
	{
		switch (nStage)
		{
			case 1: return new GROEVENTDATA[][] { CGroundDataStg1Event.st_GRD0, CGroundDataStg1Event.st_GRD1, CGroundDataStg1Event.st_GRD2, CGroundDataStg1Event.st_GRD3 };
			case 2: return new GROEVENTDATA[][] { CGroundDataStg2Event.st_GRD0, CGroundDataStg2Event.st_GRD1, CGroundDataStg2Event.st_GRD2, CGroundDataStg2Event.st_GRD3 };
			case 3: return new GROEVENTDATA[][] { CGroundDataStg3Event.st_GRD0, CGroundDataStg3Event.st_GRD1, CGroundDataStg3Event.st_GRD2, CGroundDataStg3Event.st_GRD3 };
			case 4: return new GROEVENTDATA[][] { CGroundDataStg4Event.st_GRD0, CGroundDataStg4Event.st_GRD1, CGroundDataStg4Event.st_GRD2, CGroundDataStg4Event.st_GRD3 };
			default: return new GROEVENTDATA[][] { CGroundDataStg5Event.st_GRD0, CGroundDataStg5Event.st_GRD1, CGroundDataStg5Event.st_GRD2, CGroundDataStg5Event.st_GRD3 };
		}
	}

	/// <summary>Stage 1 has its boss table; the other stages' bosses (ID 287 + stage) come at once.</summary>
	static GROEVENTDATA[] BossEvents(int nStage)
	{
		if (nStage == 1)
		{
			return CGroundDataStg1BossEvent.st_GRD1;
		}
		return new GROEVENTDATA[] { new GROEVENTDATA(0u, 24, new int[8] { 287 + nStage, 0, 0, 0, 0, 0, 0, 0 }), new GROEVENTDATA(0u, -1, new int[8]) };
	}

	/// <summary>
	/// Stages 1, 3 and 4 have their attach tables in code; stages 2 and 5 read theirs from a text
	/// file: "mod" lines are motion tables (hex words), the other lines attach rows (seven numbers).
	/// </summary>
	static void LoadAttach(int nStage, out ATTACH_DATA[] attach, out uint[][] moveTable)
	{
		switch (nStage)
		{
			case 1: attach = CGroundDataStg1Attach.st_ATD; moveTable = CGroundDataStg1Attach.st_MOD_TBL; return;
			case 3: attach = CGroundDataStg3Attach.st_ATD; moveTable = CGroundDataStg3Attach.st_MOD_TBL; return;
			case 4: attach = CGroundDataStg4Attach.st_ATD; moveTable = CGroundDataStg4Attach.st_MOD_TBL; return;
		}
		List<ATTACH_DATA> rows = new List<ATTACH_DATA>();
		List<uint[]> moves = new List<uint[]>();
		TextAsset text = Resources.Load<TextAsset>(string.Format(g_strStageFile, nStage));
		foreach (string line in text.text.Split('\n'))
		{
			string[] words = line.Split(new char[] { ' ', '\t', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				continue;
			}
			if (words[0] == "mod")
			{
				uint[] move = new uint[words.Length - 1];
				for (int i = 1; i < words.Length; i++)
				{
					move[i - 1] = System.Convert.ToUInt32(words[i], 16);
				}
				moves.Add(move);
				continue;
			}
			int[] n = System.Array.ConvertAll(words, int.Parse);
			rows.Add(new ATTACH_DATA((ushort)n[0], (ushort)n[1], (ushort)n[2], (byte)n[3], (byte)n[4], (ushort)n[5], (ushort)n[6]));
		}
		rows.Add(new ATTACH_DATA(ushort.MaxValue, ushort.MaxValue, ushort.MaxValue, byte.MaxValue, byte.MaxValue, ushort.MaxValue, ushort.MaxValue));
		attach = rows.ToArray();
		moveTable = moves.ToArray();
	}
}
