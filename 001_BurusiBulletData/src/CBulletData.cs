/*
 * Holds a bullet's name, size, clip name and destroy kind. GetDestroyClip uses the DESTROY_TYPE
 * value's integer position to index g_strDestroyClip, so the enum order and the array order must
 * match.
 */
using UnityEngine;

public class CBulletData {
	public enum DESTROY_TYPE
	{
		BUL_EXT_PINK = 0,
		BUL_EXT_RED,
		BUL_EXT_BLUE,
	}

	public string			m_strName;
	public float				m_fWidth;
	public float				m_fHeight;
	public string			m_strClip;
	public DESTROY_TYPE		m_DestroyType;

	public CBulletData( string name, float width, float height, string clipName, DESTROY_TYPE destroyType )
	{
		m_strName = name;
		m_fWidth = width;
		m_fHeight = height;
		m_strClip = clipName;
		m_DestroyType = destroyType;
	}

	private static string[] g_strDestroyClip = {
		"bul_m03", 
		"bul_ext_red", 
		"bul_ext_blue" 
	};
	
	public string GetDestroyClip() {
		return g_strDestroyClip[(int)m_DestroyType];
	}
}
