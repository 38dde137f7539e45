/*
 * Holds four fixed, publicly shared tables of GROEVENTDATA records, built when the class loads;
 * the class has no methods, so whatever reads the st_GRD fields decides what the two leading
 * integers and the eight-integer payload mean. Every table opens with a code-13 entry, then a
 * code-16 entry whose first payload value equals the table's number, and closes with a second
 * argument of -1; before that closing entry, first arguments never decrease.
 */
using UnityEngine;
using LsdInGame;

/// <summary>
/// ステージ2の動くギミック用のGROEVENTDATA.
/// </summary>
public class CGroundDataStg2Event
{
    // とりあえずここに.
	public static GROEVENTDATA[] st_GRD0 = new GROEVENTDATA[]
	{
		new GROEVENTDATA( 0, 13, new int[8]),
		new GROEVENTDATA( 0, 16, new int[]{   0, 0,   4, 0, 0, 0, 0, 0}),
		new GROEVENTDATA( 0,  2, new int[8]),
		new GROEVENTDATA( 0, -1, new int[8]),
	};

	/// <summary>
	/// Code-16 entries come in groups of three sharing a first argument (326, 330, 334), with
	/// payload first values 1 to 3; the code-30 entry is the only payload holding -1 values.
	/// </summary>
	public static GROEVENTDATA[] st_GRD1 = new GROEVENTDATA[] 
	{
		new GROEVENTDATA(  0, 13, new int[8]),
		new GROEVENTDATA(  0, 16, new int[]{   1, 0,   8, 0, 0, 0, 0, 0}),
		new GROEVENTDATA(326, 16, new int[]{   1, 0,   9, 0, 0, 0, 0, 0}),
		new GROEVENTDATA(326, 16, new int[]{   2, 0,   9, 0, 0, 0, 0, 0}),
		new GROEVENTDATA(326, 16, new int[]{   3, 0,   9, 0, 0, 0, 0, 0}),
		new GROEVENTDATA(330, 16, new int[]{   1, 0,  10, 0, 0, 0, 0, 0}),
		new GROEVENTDATA(330, 16, new int[]{   2, 0,  10, 0, 0, 0, 0, 0}),
		new GROEVENTDATA(330, 16, new int[]{   3, 0,  10, 0, 0, 0, 0, 0}),
		new GROEVENTDATA(334, 16, new int[]{   1, 0,  12, 0, 0, 0, 0, 0}),
		new GROEVENTDATA(334, 16, new int[]{   2, 0,  12, 0, 0, 0, 0, 0}),
		new GROEVENTDATA(334, 16, new int[]{   3, 0,  12, 0, 0, 0, 0, 0}),
		new GROEVENTDATA(594, 30, new int[]{   0, 1,   1, 1, -1, -1, -1, -1}),
		new GROEVENTDATA(  0, -1, new int[8]),
	};

	/// <summary>
	/// Only this table uses codes 19, 21 and 6, and its code-6 payload carries the larger values
	/// 5104 and 640.
	/// </summary>
	public static GROEVENTDATA[] st_GRD2 = new GROEVENTDATA[] 
	{
		new GROEVENTDATA(  0, 13, new int[8]),
		new GROEVENTDATA(  0, 16, new int[]{   2, 0,  8, 0, 0, 0, 0, 0}),
		new GROEVENTDATA( 19, 19, new int[]{   2, 0,  0, 0, 0, 0, 0, 0}),
		new GROEVENTDATA(548, 21, new int[]{   0, 48,  0, 0, 0, 0, 0, 0}),
		new GROEVENTDATA(560, 6, new int[]{   2, 5104, 640, 0, 0, 0, 0, 0}),
		new GROEVENTDATA(  0, -1, new int[8]),
	};

	/// <summary>
	/// new int[8] gives the code-0 entry at 570 an all-zero payload of eight values.
	/// </summary>
	public static GROEVENTDATA[] st_GRD3 = new GROEVENTDATA[] 
	{
		new GROEVENTDATA(  0, 13, new int[8]),
		new GROEVENTDATA(  0, 16, new int[]{   3, 0,  8, 0, 0, 0, 0, 0}),
		new GROEVENTDATA(570, 0, new int[8]),
		new GROEVENTDATA( 0, -1, new int[8]),
	};
}
