using System.IO;
using UnityEngine;

/// <summary>
/// Records the packets of one network play as a replay file: New starts it (at play start), Write adds
/// each packet as sent, Close ends it (at play end).
/// </summary>
public class CSaveReplayData
{
	static CSaveReplayData _instance;
	FileStream m_file;

	public static CSaveReplayData instance()
	{
		if (_instance == null) _instance = new CSaveReplayData();
		return _instance;
	}

	public void New()
	{
		Close();
		m_file = new FileStream(Path.Combine(Application.persistentDataPath, "replay.dat"), FileMode.Create);
	}

	public void Write(byte[] packet)
	{
		if (m_file != null) m_file.Write(packet, 0, packet.Length);
	}

	public void Close()
	{
		if (m_file != null) m_file.Close();
		m_file = null;
	}
}
