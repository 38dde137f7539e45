/*
 * Holds the data for one ground layer: its map, attach, move-table and event arrays, its tag, its
 * default layer ID, and its start row, start column and column count. Because the class is marked
 * serializable, Unity can serialize its public fields.
 */
using UnityEngine;
using UNM;

[System.Serializable]
public class CGroundData
{
	public int m_nLayerID;
	public uint[] m_VRamMapData;
	public ATTACH_DATA[] m_AttachData;
	public uint[][] m_MoveTableData;
	public GROEVENTDATA[] m_EventData;

	public float m_fRealPos;
	public float m_fSpeed;

	public CGroundLayer m_Layer;
	public CGround m_Parent;

	public string m_strLayerTag;
	public int m_nStartRowIndex;
	public int m_nStartColumnIndex;
	public int m_nMaxColumn;

	public int m_nDefaultLayerID;
	public tk2dSpriteCollectionData m_SpriteCollectionData;

	public  CGroundData
	(
		CGround parent,
		string layerTag,
		int nLayerID,
		uint[] vRamMapData,

		int nDefaultLayerID,

		ATTACH_DATA[] attachData,
		uint[][] moveTableData,
		GROEVENTDATA[] eventData,
		int nMaxColum,
		int nStartColumnIndex,
		int nStartRowIndex
	)
	{
		// The arrays are stored by reference, not copied. m_fRealPos starts at 0, and m_Layer and
		// m_SpriteCollectionData start at null.
		m_Parent = parent;
		m_nLayerID = nLayerID;
		m_VRamMapData = vRamMapData;
		m_AttachData = attachData;
		m_MoveTableData = moveTableData;
		m_EventData = eventData;
		m_fRealPos = 0f;
		m_Layer = null;
		m_strLayerTag = layerTag;
		m_nMaxColumn = nMaxColum;
		m_SpriteCollectionData = null;
		m_nStartColumnIndex = nStartColumnIndex;
		m_nStartRowIndex = nStartRowIndex;
		m_nDefaultLayerID = nDefaultLayerID;
	}
} // End of class CGroundData.
