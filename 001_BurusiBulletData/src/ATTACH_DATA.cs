/// <summary>
/// One row of a stage's attach table (CGroundDataStg*Attach.st_ATD): at scroll position m_nPos of
/// the stage's main layer, the enemy m_nEnemyID of CAttachEnemyList appears on layer m_nLayer
/// (0 is the sky), m_nX pixels from the left edge and m_nY pixels above the top (both signed
/// 16-bit), moving by st_MOD_TBL[m_nMoveID], with m_nPostData handed to the enemy. A row of
/// 65535s ends the table.
/// </summary>
public struct ATTACH_DATA
{
	public ushort m_nPos;
	public ushort m_nEnemyID;
	public ushort m_nMoveID;
	public byte m_nLayer;
	public byte m_nPostData;
	public ushort m_nY;
	public ushort m_nX;

	public ATTACH_DATA(ushort nPos, ushort nEnemyID, ushort nMoveID, byte nLayer, byte nPostData, ushort nY, ushort nX)
	{
		m_nPos = nPos;
		m_nEnemyID = nEnemyID;
		m_nMoveID = nMoveID;
		m_nLayer = nLayer;
		m_nPostData = nPostData;
		m_nY = nY;
		m_nX = nX;
	}
}
