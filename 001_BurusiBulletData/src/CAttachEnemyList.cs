/*
 * Maps each enemy ID from 0 to 299 to an optional asset path, and caches the GameObject prefab
 * loaded from that path through the asset bundle manager of CSolteZo.Instance. The static table is
 * shared state: both public methods read it and write loaded prefabs back into it, so a prefab
 * stays cached until its slot is cleared or its Unity object is destroyed. SetEnemyPrefabInfo
 * loads a whole group at once by matching a substring of the path. GetEnemyPrefab loads a single
 * entry on first request, so calling SetEnemyPrefabInfo first only moves the loading earlier and
 * is not required for GetEnemyPrefab to work.
 */
using SolteZo;
using UnityEngine;

public class CAttachEnemyList
{
	/// <summary>
	/// One table slot: a fixed ID and path, paired with a prefab reference that starts empty and is
	/// filled by the first load that returns an object.
	/// </summary>
	public class CAttachEnemy
	{
		/// <summary>
		/// Equals the slot's position in m_AttachEnemyList for each entry below; the lookup methods
		/// index the array directly rather than searching on this value.
		/// </summary>
		public ushort m_nID;

		/// <summary>
		/// Asset path made of a prefix such as EnemyStage02 or BossStage01, a colon and an asset
		/// name, for example EnemyStage05:object_st5_nagaya; null marks an ID with no prefab, which
		/// both methods skip without loading.
		/// </summary>
		public string m_strPath;

		/// <summary>
		/// Cached prefab, null until loaded; it stays null if the load returned null, so a later
		/// call tries the load again.
		/// </summary>
		public GameObject m_Prefab;

		/// <summary>
		/// Leaves m_Prefab empty so that loading waits until SetEnemyPrefabInfo or GetEnemyPrefab
		/// reaches this slot.
		/// </summary>
		public CAttachEnemy(ushort nID, string strPath)
		{
			m_nID = nID;
			m_strPath = strPath;
			m_Prefab = null;
		}
	}

	/// <summary>
	/// Indexed by enemy ID: the 300 entries appear in ID order, so m_AttachEnemyList[n].m_nID
	/// equals n. Several IDs share one path (18 and 22, 82 and 87, 83 and 89, 85 and 90), and each
	/// of those slots loads and caches its own reference. As a public static field, the array and
	/// its cached prefabs persist for the whole run and can be replaced or edited from outside.
	/// </summary>
	public static CAttachEnemy[] m_AttachEnemyList = new CAttachEnemy[300]
	{
		new CAttachEnemy(0, null),
		new CAttachEnemy(1, null),
		new CAttachEnemy(2, null),
		new CAttachEnemy(3, null),
		new CAttachEnemy(4, null),
		new CAttachEnemy(5, null),
		new CAttachEnemy(6, null),
		new CAttachEnemy(7, null),
		new CAttachEnemy(8, null),
		new CAttachEnemy(9, null),
		new CAttachEnemy(10, null),
		new CAttachEnemy(11, null),
		new CAttachEnemy(12, null),
		new CAttachEnemy(13, null),
		new CAttachEnemy(14, "EnemyStage05:object_st5_nagaya"),
		new CAttachEnemy(15, "EnemyStage05:object_st5_souko"),
		new CAttachEnemy(16, "EnemyStage02:st02_c_zako_S_2"),
		new CAttachEnemy(17, "EnemyStage01:st01_zakoAS_N"),
		new CAttachEnemy(18, "EnemyStage03:st03_tentou_a_N"),
		new CAttachEnemy(19, "EnemyStage01:st01_zakoAS_R"),
		new CAttachEnemy(20, "EnemyStage03:st03_tentou_a_R"),
		new CAttachEnemy(21, "EnemyStage05:st05_zakoBS_type3"),
		new CAttachEnemy(22, "EnemyStage03:st03_tentou_a_N"),
		new CAttachEnemy(23, null),
		new CAttachEnemy(24, null),
		new CAttachEnemy(25, "EnemyStage02:st02_st2_ebit"),
		new CAttachEnemy(26, "EnemyStage02:st02_c_zako_S_1"),
		new CAttachEnemy(27, "EnemyStage04:st04_zako_ga"),
		new CAttachEnemy(28, "EnemyStage04:object_st4_bututou"),
		new CAttachEnemy(29, null),
		new CAttachEnemy(30, "EnemyStage04:st04_semi_youchu01"),
		new CAttachEnemy(31, "EnemyStage04:st04_kamikirimusi"),
		new CAttachEnemy(32, "EnemyStage04:st04_batta"),
		new CAttachEnemy(33, null),
		new CAttachEnemy(34, null),
		new CAttachEnemy(35, null),
		new CAttachEnemy(36, null),
		new CAttachEnemy(37, null),
		new CAttachEnemy(38, null),
		new CAttachEnemy(39, null),
		new CAttachEnemy(40, null),
		new CAttachEnemy(41, null),
		new CAttachEnemy(42, "EnemyStage05:object_st5_water_1"),
		new CAttachEnemy(43, "EnemyStage05:object_st5_mbossori"),
		new CAttachEnemy(44, "EnemyStage05:object_st5_maniguruma"),
		new CAttachEnemy(45, "EnemyStage05:object_st5_tateana"),
		new CAttachEnemy(46, null),
		new CAttachEnemy(47, null),
		new CAttachEnemy(48, "EnemyCommon:item_carrier"),
		new CAttachEnemy(49, "EnemyStage01:st01_zakoBS"),
		new CAttachEnemy(50, "EnemyStage01:st01_zakoCS"),
		new CAttachEnemy(51, null),
		new CAttachEnemy(52, null),
		new CAttachEnemy(53, null),
		new CAttachEnemy(54, "EnemyStage03:st03_zoumusi"),
		new CAttachEnemy(55, "EnemyStage03:object_st3_musiyoke"),
		new CAttachEnemy(56, null),
		new CAttachEnemy(57, null),
		new CAttachEnemy(58, null),
		new CAttachEnemy(59, "EnemyStage03:object_st3_dansou_1"),
		new CAttachEnemy(60, "EnemyStage03:object_st3_dansou_2"),
		new CAttachEnemy(61, "EnemyStage03:object_st3_dansou_3"),
		new CAttachEnemy(62, "EnemyStage04:st04_nanafusi_00"),
		new CAttachEnemy(63, null),
		new CAttachEnemy(64, "EnemyStage01:st01_zakoDG_R"),
		new CAttachEnemy(65, "EnemyStage01:st01_zakoDG_L"),
		new CAttachEnemy(66, "EnemyStage01:st01_zakoCG_A_L"),
		new CAttachEnemy(67, "EnemyStage01:st01_zakoCG_B"),
		new CAttachEnemy(68, "EnemyStage01:st01_zakoCG_A_R"),
		new CAttachEnemy(69, null),
		new CAttachEnemy(70, "EnemyStage03:object_st3_jigumosu"),
		new CAttachEnemy(71, null),
		new CAttachEnemy(72, null),
		new CAttachEnemy(73, "EnemyStage03:object_st3_tree"),
		new CAttachEnemy(74, "EnemyStage03:object_st3_ground_1"),
		new CAttachEnemy(75, "EnemyStage03:object_st3_ground_3"),
		new CAttachEnemy(76, "EnemyStage03:st03_kamemusi"),
		new CAttachEnemy(77, "EnemyStage03:st03_kanabun"),
		new CAttachEnemy(78, "EnemyStage03:st03_jigumo"),
		new CAttachEnemy(79, null),
		new CAttachEnemy(80, "EnemyStage01:st01_zakoAG"),
		new CAttachEnemy(81, "EnemyStage01:st01_zakoBG"),
		new CAttachEnemy(82, "EnemyStage02:st02_f_zako_S"),
		new CAttachEnemy(83, "EnemyStage02:st02_d_zako_L"),
		new CAttachEnemy(84, "EnemyStage02:st02_g_zako_diagonal_R"),
		new CAttachEnemy(85, "EnemyStage02:st02_e_zako_L02_foward"),
		new CAttachEnemy(86, "EnemyStage02:st02_w_zako_S"),
		new CAttachEnemy(87, "EnemyStage02:st02_f_zako_S"),
		new CAttachEnemy(88, "EnemyStage02:st02_b_zako"),
		new CAttachEnemy(89, "EnemyStage02:st02_d_zako_L"),
		new CAttachEnemy(90, "EnemyStage02:st02_e_zako_L02_foward"),
		new CAttachEnemy(91, "EnemyStage02:st02_e_zako_L02_diagonal"),
		new CAttachEnemy(92, "EnemyStage02:st02_h_zako_S02"),
		new CAttachEnemy(93, "EnemyStage03:st03_tentou_g"),
		new CAttachEnemy(94, null),
		new CAttachEnemy(95, "EnemyStage02:st02_g_zako_horizon_R"),
		new CAttachEnemy(96, "EnemyStage02:st02_a_zako"),
		new CAttachEnemy(97, "EnemyStage03:st03_dangomusi"),
		new CAttachEnemy(98, null),
		new CAttachEnemy(99, null),
		new CAttachEnemy(100, "EnemyStage03:st03_kamakiri"),
		new CAttachEnemy(101, "EnemyStage03:object_st3_ground_5"),
		new CAttachEnemy(102, "EnemyStage03:object_st3_ground_6"),
		new CAttachEnemy(103, null),
		new CAttachEnemy(104, "EnemyStage03:st03_hanmyou02"),
		new CAttachEnemy(105, "EnemyStage03:st03_dangomusi03"),
		new CAttachEnemy(106, null),
		new CAttachEnemy(107, "EnemyStage04:st04_okera"),
		new CAttachEnemy(108, null),
		new CAttachEnemy(109, null),
		new CAttachEnemy(110, "EnemyStage04:st04_ga"),
		new CAttachEnemy(111, null),
		new CAttachEnemy(112, "EnemyStage05:st05_zakoAG"),
		new CAttachEnemy(113, "EnemyStage05:st05_zakoBG"),
		new CAttachEnemy(114, null),
		new CAttachEnemy(115, "EnemyStage05:st05_wyvern"),
		new CAttachEnemy(116, "EnemyStage05:st05_EnPalm"),
		new CAttachEnemy(117, "EnemyStage05:st05_Sdragon"),
		new CAttachEnemy(118, "EnemyStage05:st05_zakoCG"),
		new CAttachEnemy(119, null),
		new CAttachEnemy(120, "EnemyStage05:object_st5_flag_1"),
		new CAttachEnemy(121, "EnemyStage05:st05_zakoDG"),
		new CAttachEnemy(122, "EnemyStage05:st05_Cdragon"),
		new CAttachEnemy(123, null),
		new CAttachEnemy(124, "EnemyStage05:object_st5_shoutou"),
		new CAttachEnemy(125, "EnemyStage05:object_st5_monyane"),
		new CAttachEnemy(126, "EnemyStage05:object_st5_tourou"),
		new CAttachEnemy(127, "EnemyStage05:object_st5_higashi"),
		new CAttachEnemy(128, "EnemyStage01:st01_boss_m"),
		new CAttachEnemy(129, null),
		new CAttachEnemy(130, null),
		new CAttachEnemy(131, null),
		new CAttachEnemy(132, null),
		new CAttachEnemy(133, null),
		new CAttachEnemy(134, null),
		new CAttachEnemy(135, null),
		new CAttachEnemy(136, "EnemyStage02:st02_boss_m"),
		new CAttachEnemy(137, null),
		new CAttachEnemy(138, null),
		new CAttachEnemy(139, null),
		new CAttachEnemy(140, "EnemyStage03:st03_boss_m"),
		new CAttachEnemy(141, null),
		new CAttachEnemy(142, null),
		new CAttachEnemy(143, null),
		new CAttachEnemy(144, "EnemyStage04:st04_boss_m"),
		new CAttachEnemy(145, null),
		new CAttachEnemy(146, null),
		new CAttachEnemy(147, null),
		new CAttachEnemy(148, null),
		new CAttachEnemy(149, null),
		new CAttachEnemy(150, null),
		new CAttachEnemy(151, null),
		new CAttachEnemy(152, "EnemyStage05:st05_boss_m"),
		new CAttachEnemy(153, null),
		new CAttachEnemy(154, null),
		new CAttachEnemy(155, null),
		new CAttachEnemy(156, null),
		new CAttachEnemy(157, null),
		new CAttachEnemy(158, null),
		new CAttachEnemy(159, null),
		new CAttachEnemy(160, null),
		new CAttachEnemy(161, null),
		new CAttachEnemy(162, null),
		new CAttachEnemy(163, null),
		new CAttachEnemy(164, null),
		new CAttachEnemy(165, null),
		new CAttachEnemy(166, null),
		new CAttachEnemy(167, null),
		new CAttachEnemy(168, null),
		new CAttachEnemy(169, null),
		new CAttachEnemy(170, null),
		new CAttachEnemy(171, null),
		new CAttachEnemy(172, null),
		new CAttachEnemy(173, null),
		new CAttachEnemy(174, null),
		new CAttachEnemy(175, null),
		new CAttachEnemy(176, null),
		new CAttachEnemy(177, null),
		new CAttachEnemy(178, null),
		new CAttachEnemy(179, null),
		new CAttachEnemy(180, null),
		new CAttachEnemy(181, null),
		new CAttachEnemy(182, null),
		new CAttachEnemy(183, null),
		new CAttachEnemy(184, null),
		new CAttachEnemy(185, null),
		new CAttachEnemy(186, null),
		new CAttachEnemy(187, null),
		new CAttachEnemy(188, null),
		new CAttachEnemy(189, null),
		new CAttachEnemy(190, null),
		new CAttachEnemy(191, null),
		new CAttachEnemy(192, null),
		new CAttachEnemy(193, null),
		new CAttachEnemy(194, null),
		new CAttachEnemy(195, null),
		new CAttachEnemy(196, null),
		new CAttachEnemy(197, null),
		new CAttachEnemy(198, null),
		new CAttachEnemy(199, null),
		new CAttachEnemy(200, null),
		new CAttachEnemy(201, null),
		new CAttachEnemy(202, null),
		new CAttachEnemy(203, null),
		new CAttachEnemy(204, null),
		new CAttachEnemy(205, null),
		new CAttachEnemy(206, null),
		new CAttachEnemy(207, null),
		new CAttachEnemy(208, null),
		new CAttachEnemy(209, "EnemyStage04:st04_boss_f_tajyo"),
		new CAttachEnemy(210, null),
		new CAttachEnemy(211, null),
		new CAttachEnemy(212, null),
		new CAttachEnemy(213, null),
		new CAttachEnemy(214, null),
		new CAttachEnemy(215, null),
		new CAttachEnemy(216, null),
		new CAttachEnemy(217, null),
		new CAttachEnemy(218, null),
		new CAttachEnemy(219, null),
		new CAttachEnemy(220, null),
		new CAttachEnemy(221, null),
		new CAttachEnemy(222, null),
		new CAttachEnemy(223, null),
		new CAttachEnemy(224, "EnemyStage01:object_st1_sekihi"),
		new CAttachEnemy(225, null),
		new CAttachEnemy(226, null),
		new CAttachEnemy(227, "EnemyStage01:object_st1_brakio_kakushi_1"),
		new CAttachEnemy(228, "EnemyStage01:object_st1_brakio_kakushi_2"),
		new CAttachEnemy(229, "EnemyStage01:object_st1_ukishima_2"),
		new CAttachEnemy(230, "EnemyStage01:object_st1_ukishima_1"),
		new CAttachEnemy(231, "EnemyStage01:object_st1_takadai_1"),
		new CAttachEnemy(232, "EnemyStage01:object_st1_takadai_2"),
		new CAttachEnemy(233, null),
		new CAttachEnemy(234, "EnemyStage02:object_st2_hyouzan_1"),
		new CAttachEnemy(235, "EnemyStage02:object_st2_hyouzan_2"),
		new CAttachEnemy(236, null),
		new CAttachEnemy(237, null),
		new CAttachEnemy(238, null),
		new CAttachEnemy(239, "EnemyStage02:object_st2_turara"),
		new CAttachEnemy(240, null),
		new CAttachEnemy(241, null),
		new CAttachEnemy(242, null),
		new CAttachEnemy(243, null),
		new CAttachEnemy(244, null),
		new CAttachEnemy(245, null),
		new CAttachEnemy(246, null),
		new CAttachEnemy(247, null),
		new CAttachEnemy(248, null),
		new CAttachEnemy(249, null),
		new CAttachEnemy(250, null),
		new CAttachEnemy(251, null),
		new CAttachEnemy(252, null),
		new CAttachEnemy(253, null),
		new CAttachEnemy(254, null),
		new CAttachEnemy(255, null),
		new CAttachEnemy(256, "EnemyStage03:object_st3_ground_2"),
		new CAttachEnemy(257, "EnemyStage03:object_st3_ground_4"),
		new CAttachEnemy(258, null),
		new CAttachEnemy(259, null),
		new CAttachEnemy(260, null),
		new CAttachEnemy(261, null),
		new CAttachEnemy(262, null),
		new CAttachEnemy(263, null),
		new CAttachEnemy(264, "EnemyStage04:st04_nanafusi_01"),
		new CAttachEnemy(265, "EnemyStage04:st04_nanafusi_02"),
		new CAttachEnemy(266, "EnemyStage04:st04_semi_youchu02"),
		new CAttachEnemy(267, "EnemyStage04:st04_semi_youchu03"),
		new CAttachEnemy(268, null),
		new CAttachEnemy(269, null),
		new CAttachEnemy(270, null),
		new CAttachEnemy(271, null),
		new CAttachEnemy(272, null),
		new CAttachEnemy(273, null),
		new CAttachEnemy(274, null),
		new CAttachEnemy(275, null),
		new CAttachEnemy(276, null),
		new CAttachEnemy(277, "EnemyStage05:st05_zakoBS_type1"),
		new CAttachEnemy(278, "EnemyStage05:st05_zakoBS_type2"),
		new CAttachEnemy(279, "EnemyStage05:object_st5_water_2"),
		new CAttachEnemy(280, "EnemyStage05:object_st5_flag_2"),
		new CAttachEnemy(281, null),
		new CAttachEnemy(282, null),
		new CAttachEnemy(283, null),
		new CAttachEnemy(284, null),
		new CAttachEnemy(285, null),
		new CAttachEnemy(286, null),
		new CAttachEnemy(287, null),
		new CAttachEnemy(288, "BossStage01:st01_boss_f"),
		new CAttachEnemy(289, "BossStage02:st02_boss_f"),
		new CAttachEnemy(290, "BossStage03:st03_boss_f"),
		new CAttachEnemy(291, "BossStage04:st04_boss_f"),
		new CAttachEnemy(292, "BossStage05:st05_boss_f"),
		new CAttachEnemy(293, null),
		new CAttachEnemy(294, null),
		new CAttachEnemy(295, null),
		new CAttachEnemy(296, null),
		new CAttachEnemy(297, null),
		new CAttachEnemy(298, null),
		new CAttachEnemy(299, null)
	};

	/// <summary>
	/// Loads every not-yet-loaded prefab whose path contains strStage as a case-sensitive ordinal
	/// substring. For example, EnemyStage01 loads IDs 17, 19, 49, 50, 64 to 68, 80, 81, 128, 224
	/// and 227 to 232, but not 288, whose path begins with BossStage01; passing Stage01 would match
	/// both groups. A null strStage makes Contains throw ArgumentNullException at the first
	/// non-null path.
	/// </summary>
	public static void SetEnemyPrefabInfo(string strStage)
	{
		// Walks all slots rather than stopping at the first match, because the paths for one
		// prefix are scattered across the ID range, for example EnemyStage05 at 14, 42, 112 and
		// 277.
		for (int i = 0; i < m_AttachEnemyList.Length; i++)
		{
			// The path null check comes before Contains so that null paths are never searched. The
			// prefab null check keeps cached slots from loading twice; under Unity's overloaded
			// equality, a slot whose prefab object was destroyed also reads as null and is loaded
			// again.
			if (m_AttachEnemyList[i] != null && m_AttachEnemyList[i].m_strPath != null && m_AttachEnemyList[i].m_strPath.Contains(strStage) && m_AttachEnemyList[i].m_Prefab == null)
			{
				// Stores whatever LoadObject returns, so a null result leaves the slot empty and
				// eligible for the next call.
				m_AttachEnemyList[i].m_Prefab = CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(m_AttachEnemyList[i].m_strPath);
			}
		}
	}

	/// <summary>
	/// Returns the prefab for ID nIndex, loading and caching it on first use. nIndex is used
	/// directly as an array index, so values outside 0 to 299 throw IndexOutOfRangeException.
	/// </summary>
	public static GameObject GetEnemyPrefab(int nIndex)
	{
		// Checked before the cache, so an ID with no path returns null without ever reaching
		// LoadObject.
		if (m_AttachEnemyList[nIndex].m_strPath == null)
		{
			return null;
		}
		// Loads only when the slot is empty, so an ID that SetEnemyPrefabInfo already covered
		// returns its cached reference with no further load.
		if (m_AttachEnemyList[nIndex].m_Prefab == null)
		{
			m_AttachEnemyList[nIndex].m_Prefab = CSolteZo.Instance.assetBundleManager.LoadObject<GameObject>(m_AttachEnemyList[nIndex].m_strPath);
		}
		// Can still be null when LoadObject returned null; the caller then gets null, and the next
		// call for this ID tries again.
		return m_AttachEnemyList[nIndex].m_Prefab;
	}
}
