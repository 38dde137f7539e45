/*
 * Keeps one TCP connection to the real-time server and turns its byte stream into callbacks.
 * Connect builds a fresh TCPManager and BP2NetPacket; the send methods wrap each request in a
 * packet class and pass its bytes on; Update drains the receive buffer each frame into whole
 * packets for Dispatch. m_head and m_len carry a half-received packet from one frame to the next.
 * Connect sets pktManager before tcp exists, and Update reads only while tcp is set.
 */
using System;
using System.Net;
using UnityEngine;

/// <summary>
/// The TCP client of the real-time game server: connects through BP2NetAsyncSocket.TCPManager, sends the
/// BP2NetPacket requests, and each frame reads the whole packets received (8-byte header: length, crypt,
/// seq, packet id, plain from the server) and calls the pktManager callback of each.
/// </summary>
public class BP2NetClient : MonoBehaviour
{
	public delegate void HSPLoginComplete();

	static BP2NetClient _instance;

	public static BP2NetClient Instance
	{
		get {
			if (!_instance)
			{
				GameObject go = new GameObject("BP2NetClient");
				_instance = go.AddComponent<BP2NetClient>();
				DontDestroyOnLoad(go);
			}
			return _instance;
		}
	}

	// Where Connect connects. No code sets them: nothing in the code gives the real-time server's address,
	// and Connect's only caller (CSceneManager.onRefreshServerList) is never called.
	public IPAddress serverIP = IPAddress.Loopback;
	public int serverPort;

	public BP2NetPacket pktManager;
	public event Action OnConnect;
	public bool onFocusReconnect;
	public HSPLoginComplete m_loginCB;
	public int m_bAutoLoginComplete;
	public bool m_autoDeny;

	BP2NetAsyncSocket.TCPManager tcp;
	byte[] m_head = new byte[8];
	/// <summary>
	/// Total length of the packet whose header is in m_head, or 0 while the next header is still to
	/// be read.
	/// </summary>
	int m_len;
	ulong m_friendIdx;

	public void Connect()
	{
		pktManager = new BP2NetPacket();
		// Dropping any length left from an earlier connection keeps an old header from being
		// matched with new bytes.
		m_len = 0;
		tcp = new BP2NetAsyncSocket.TCPManager();
		tcp.OnConnect += (s, e) => { if (OnConnect != null) OnConnect(); };
		tcp.connectEx(serverIP, serverPort);
	}

	public void Disconnect()
	{
		if (tcp == null) return;
		// The logout is sent before tcp goes null, because Send does nothing once tcp is null.
		Send(new BP2NetPacket.CLogout());
		tcp.Close();
		tcp = null;
	}

	public void DisconnectForTerminate()
	{
		if (tcp != null) tcp.CloseForTerminate();
		tcp = null;
	}

	public void Login(byte logintype) { Login(logintype, 0); }

	public void Login(byte logintype, ulong friendIdx)
	{
		// Kept so ReqInviteCancel cancels the invite to the same friend this login named.
		m_friendIdx = friendIdx;
		Send(new BP2NetPacket.CLogin(BP2NetUser.Instance.userIdx, BP2NetUser.Instance.strUID_Client, logintype, friendIdx));
	}

	public void SkillStart(bool isCharacter) { Send(new BP2NetPacket.CSkillStart(isCharacter)); }
	public void SkillEnd(bool isCharacter) { Send(new BP2NetPacket.CSkillEnd(isCharacter)); }
	public void ChangeWeapon(bool shot) { Send(new BP2NetPacket.CChangeWeapon(shot)); }
	public void BossHPDecrease(uint hp, byte isBoss) { Send(new BP2NetPacket.CBossHPDecrease(hp, isBoss)); }
	public void ReqInviteCancel() { Send(new BP2NetPacket.CInviteCancel(m_friendIdx)); }
	public void removeOnNTFriendInviteCancel() { if (pktManager != null) pktManager.onNTFriendInviteCancel = null; }

	void Send(BP2NetPacket.PacketBase packet)
	{
		if (tcp != null) tcp.Send(packet.GetPacket());
	}

	void Update()
	{
		while (tcp != null)
		{
			if (m_len == 0)
			{
				if (!tcp.packetBuffer.GetData(m_head, 8)) return;
				// The first two bytes hold the whole packet's length, header included.
				m_len = BitConverter.ToUInt16(m_head, 0);
			}
			// A length of 20, for example, leaves a 12-byte body; a length of 8 gives an empty
			// body that dispatches with no wait.
			byte[] body = new byte[m_len - 8];
			// If the body is not all there, m_len stays set, so the next frame skips the header
			// and tries the body again.
			if (body.Length > 0 && !tcp.packetBuffer.GetData(body, body.Length)) return;
			m_len = 0;
			Dispatch(BitConverter.ToUInt32(m_head, 4), body);
		}
	}

	void Dispatch(uint id, byte[] body)
	{
		switch (id)
		{
		case (uint)BP2NetPacket.Protocol.LOGIN.RS_LOGIN:
			uint errorno = BitConverter.ToUInt32(body, 0);
			// An error number of 0 means the login worked; m_loginCB runs before onLogin.
			if (errorno == 0)
			{
				m_bAutoLoginComplete = 1;
				if (m_loginCB != null) m_loginCB();
			}
			if (pktManager.onLogin != null) pktManager.onLogin(errorno);
			break;
		case (uint)BP2NetPacket.Protocol.HELLO.RS_ERROR:
		case (uint)BP2NetPacket.Protocol.LOGIN.RS_ERROR:
		case (uint)BP2NetPacket.Protocol.AUTH.RS_ERROR:
		case (uint)BP2NetPacket.Protocol.GAME.RS_ERROR:
		case (uint)BP2NetPacket.Protocol.FRIEND_BATTLE.RS_ERROR:
			if (pktManager.onError != null) pktManager.onError(BitConverter.ToUInt32(body, 0));
			break;
		case (uint)BP2NetPacket.Protocol.GAME.NT_FRIEND_INVITE_CANCEL:
			if (pktManager.onNTFriendInviteCancel != null) pktManager.onNTFriendInviteCancel();
			break;
		}
		// onParsed hears every packet id, including ids the switch does not handle.
		if (pktManager.onParsed != null) pktManager.onParsed(id);
	}
}
