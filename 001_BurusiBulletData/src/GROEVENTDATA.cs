/// <summary>
/// One event of a layer's event table (CGroundDataStg*Event.st_GRD*): when the layer's scroll
/// position reaches m_nPos, CGround runs event m_nType with its eight parameters. Type -1 ends the
/// table.
/// </summary>
public struct GROEVENTDATA
{
	public uint m_nPos;
	public int m_nType;
	public int[] m_nParam;

	public GROEVENTDATA(uint nPos, int nType, int[] nParam)
	{
		m_nPos = nPos;
		m_nType = nType;
		m_nParam = nParam;
	}
}
