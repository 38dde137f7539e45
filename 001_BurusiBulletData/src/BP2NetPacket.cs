/*
 * Builds and reads the binary messages that a game client exchanges with its servers. Each nested
 * packet class derives from PacketBase and does all its work in its constructor. The constructor
 * sets Type_ID from a Protocol enum, scrambles it with ReversePacketID, writes the 8-byte header
 * through EncodeTPacket, and appends its fields with the EncodeT helpers. It then calls
 * InsertPacketLen, which stamps the complemented length into the first two bytes and can pass a
 * copy to the replay recorder. That recording is opened by CPlayStart, fed by every packet
 * finished with InsertPacketLen(true), and closed by CPlayEnd after its own packet is stored.
 * BitStreamWriter and BitStreamReader are separate cursor helpers over a caller-owned array, and
 * getErrorString turns server error codes into display text.
 */
using UnityEngine;
using System;

public class BP2NetPacket
{
    /// <summary>
    /// Scratch array of 1024 bytes created in the constructor; bs reads from this same array, so
    /// whatever is copied into tempbuff is what bs returns.
    /// </summary>
    byte[] tempbuff;
    /// <summary>
    /// Reader whose cursor starts at 0 over tempbuff; its position persists between reads until
    /// reset() is called.
    /// </summary>
    BitStreamReader bs;

    #region DELEGATE
    /// <summary>
    /// Each delegate type fixes the argument list that a handler receives for one kind of server
    /// notification; several notifications share delegateComplete or delegateCompleteWithUserKey
    /// because they carry no data or only a user key.
    /// </summary>
    public delegate void delegateAllBossHPDecrease(uint bossDecreaseHP);
    public delegate void delegateChangeWeapon(ulong userKey, byte weapon);
    public delegate void delegateComplete();
    public delegate void delegateCompleteWithUserKey(ulong userKey);
    public delegate void delegateDecHP(ulong userKey, ushort decreased);
    public delegate void delegateDropItem(byte shotLv, byte laserLv);
    public delegate void delegateError(uint errorno);
    public delegate void delegateLoadingData(byte bombCnt, ushort hpgauge, ushort mapIdx, byte playerPos, byte mapDifficulty, byte mapFlip, uint mbossHP, byte[] itemInfo);
    public delegate void delegateMapLoading(ushort mapIdx, byte mapDifficulty, byte mapFlip, int mbossHP, int lbossHP1, int lbossHP2, int lbossHP3);
    public delegate void delegateMapSync(ulong currentPos, ulong currentFrame);
    public delegate void delegateNTBattle(ulong friendIdx, string sno, string serverIp, ushort port);
    public delegate void delegateNTBattleOK(ulong friendIdx, string sno, byte answer);
    public delegate void delegateNTContinue(byte petIdx, byte petLev, ushort hpgauge, byte bombCnt, byte petShotLev, byte petLaserLev);
    public delegate void delegateNTMoveServerQuickMatching(ulong otherkey, string serverIp, ushort port);
    /// <summary>
    /// Hands over the reader itself plus a length rather than decoded values, so the handler does
    /// its own reading from the reader's current position.
    /// </summary>
    public delegate void delegateNTPlayData(ushort len, BitStreamReader bs);
    /// <summary>
    /// Same as delegateNTPlayData with the sending user's key added in front.
    /// </summary>
    public delegate void delegateNTPlayDataTCP(ulong userKey, ushort len, BitStreamReader bs);
    public delegate void delegateNTPlayEnd(byte result, uint exp, uint bestscore, byte level, byte reward);
    public delegate void delegateObtainAmber(ulong userKey, uint score, ulong obtainScore, ushort ku_l, ushort ku_s, ushort ti_l, ushort ti_s, ushort killCount);
    public delegate void delegateObtainBomb(ulong userKey, byte bombCount);
    public delegate void delegateObtainScore(ulong userKey, uint score);
    public delegate void delegateParsed(uint mpid);
    public delegate void delegatePlayEnd(byte result, uint amber, uint score, byte level, byte reward);
    public delegate void delegateRSContinue(byte characterIdx, byte retCode, ushort hpgauge, byte bombCnt);
    public delegate void delegateRSPlayEnd(byte result, uint score, uint highscore, byte levelup, ushort levelupReward, uint obtainGold, uint levelBonusScore, uint otherObtainGold);
    public delegate void delegateRSStageEnd(ushort myHP, ushort otherHP);
    public delegate void delegateStartSkill(ulong userKey, byte isPet);
    public delegate void delegateUseBob(ulong userKey, uint errCode);
    public delegate void delegateUseItem(ulong userKey, byte itemIdx, ushort hp, byte bomb);
    #endregion

    #region EVENT_HANDLER
    // 파싱이 완료되면 호출
    public delegateParsed onParsed = null;

    // 오류가 발생하면 호출
    public delegateError onError = null;

    // 로그인 실패
    public delegateError onLogin = null;

    /// <summary>
    /// Delegate fields start out null, whether or not they have an explicit initializer, so any
    /// code that invokes one must check for null first.
    /// </summary>
    public delegatePlayEnd onPlayEnd = null;

    public delegateNTPlayEnd onNTPlayEnd = null;
    public delegateRSPlayEnd onRSPlayEnd = null;
    public delegateLoadingData onLoadingData = null;
    public delegateMapLoading onMapLoading = null;
    public delegateComplete onAllLoadingComplete = null;


    /// <summary>
    /// From here on the fields have no initializer, but as reference-type fields they still default
    /// to null like the ones above.
    /// </summary>
    public delegateMapSync onMapSync;

    public delegateComplete onAniOpening;

    public delegateComplete onAniDeath;

    public delegateComplete onAniContinue;

    public delegateDecHP onDecHP;

    public delegateUseBob onUseBomb;
    public delegateObtainBomb onObtainBomb;


    public delegateObtainAmber onObtainAmber;

    public delegateObtainScore onObtainScore;

    public delegateUseItem onUseItem;

    public delegateChangeWeapon onChangeWeapon;

    public delegateStartSkill onStartSkill;
    public delegateCompleteWithUserKey onEndSkill;
    public delegateComplete onSuspend;
    public delegateComplete onResume;

    public delegateComplete onDie;

    public delegateRSContinue onRSContinue;
    public delegateNTContinue onNTContinue;

    public delegateComplete onStartFever;
    public delegateComplete onEndFever;

    public delegateNTPlayData onPlayData;

    public delegateNTPlayDataTCP onPlayDataTCP;

    public delegateComplete onQuickMatched;

    /// <summary>
    /// Surrender start and end share one signature that carries only the user key.
    /// </summary>
    public delegateCompleteWithUserKey onStartSurrender;
    public delegateCompleteWithUserKey onEndSurrender;

    public delegateComplete onNTPlayLeave;

    public delegateRSStageEnd onStageEnd;

    public delegateAllBossHPDecrease onAllBossHPDecrease;

    public delegateDropItem onDropItem;

    public delegateComplete onRSBattle;
    public delegateNTBattle onNTBattle;
    public delegateComplete onRSBattleOK;
    public delegateNTBattleOK onNTBattleOK;
    public delegateComplete onRSBattleCancel;
    public delegateComplete onNTBattleCancel;
    public delegateComplete onNTBattleMoveGameServer;
    public delegateComplete onReconnectedBattleReady;
    public delegateNTMoveServerQuickMatching onNTMoveServerQuickMatching;

    public delegateComplete onNTFriendInviteCancel;

    #endregion

    /// <summary>
    /// Allocates the scratch array before the reader, because BitStreamReader throws
    /// ArgumentNullException when handed a null array.
    /// </summary>
    public BP2NetPacket()
    {
        tempbuff = new byte[1024];
        bs = new BitStreamReader(tempbuff);
        onParsed = null;
    }

    /// <summary>
    /// Maps a server error code to display text by casting it to ERRORCODE; some entries are fixed
    /// strings, some are looked up through Localization.Get, and anything unmatched keeps the
    /// default text.
    /// </summary>
    public static string getErrorString(uint errorno)
    {
        // Default text with the code in hexadecimal at a minimum of four digits: 0x12 gives
        // "Unknown Error :  0012", while 0x40001 gives "40001", since X4 pads but never truncates.
        string reason = "Unknown Error :  " + errorno.ToString("X4");
        // Any uint can be cast to the enum; values with no matching case fall through and keep the
        // default string.
        switch ((Protocol.ERRORCODE)errorno)
        {
            case Protocol.ERRORCODE.VERSION_MISMATCHED: reason = "버전이 일치하지 않습니다."; break;

            case Protocol.ERRORCODE.LOGIN_ALREADY_SINGUP_USER: reason = "이미 가입된 유저입니다."; break;
            case Protocol.ERRORCODE.LOGIN_NOT_SINGUP_USER: reason = "가입이 안된 유저입니다."; break;
            case Protocol.ERRORCODE.LOGIN_ALREADY_LOGIN_USER: reason = "이미 로그인 된 유저입니다."; break;
            case Protocol.ERRORCODE.LOGIN_SERVER_CHECK: reason = "서버 점검중입니다."; break;
            // These cases go through Localization.Get with a key, so their text depends on the
            // active language table rather than on a literal here.
            case Protocol.ERRORCODE.LOGIN_BLOCK_USER: reason = Localization.Get("PM_LBL_BLOCK_ACCOUNT"); break;
            case Protocol.ERRORCODE.LOGIN_FAIL_UDID: reason = Localization.Get("PLAY_KEY_DOESNOT_MATCH"); break;
            case Protocol.ERRORCODE.LOGIN_GAMESERVER_BUSY_ALL: reason = Localization.Get("STR_GAMESERVER_BUSY_ALL"); break;

            case Protocol.ERRORCODE.GAME_SERVER_BUSY_ALL: reason = Localization.Get("STR_GAMESERVER_BUSY_ALL"); break;
            case Protocol.ERRORCODE.GAME_ALREADY_GAME: reason = "이미 게임중입니다."; break;
            case Protocol.ERRORCODE.GAME_NOT_ALREADY: reason = "준비상태가 아닙니다."; break;
            case Protocol.ERRORCODE.GAME_NOT_OTHER_USER: reason = "상대방 키가 아닌 자신의 키를 전송했다."; break;
            case Protocol.ERRORCODE.GAME_NOT_FIND_USER: reason = "상대방을 찾을 수 없습니다."; break;
            case Protocol.ERRORCODE.GAME_ALREADY_QUICK_MATCHING: reason = "이미 빠른 매칭 신청중입니다."; break;
            case Protocol.ERRORCODE.GAME_FAIL_CANCEL_QUICK_MATCHING: reason = "빠른 매칭 신청 취소 실패"; break;
            case Protocol.ERRORCODE.GAME_FAIL_GAMESTART: reason = "게임 시작 실패"; break;
            case Protocol.ERRORCODE.GAME_FAIL_GAMEEND: reason = "게임 종료 실패"; break;
            case Protocol.ERRORCODE.GAME_FAIL_NOT_LARVA_COUNT: reason = "라바 카운트 실패"; break;
            case Protocol.ERRORCODE.GAME_FAIL_ITEMSLOT: reason = "없는 아이템이다."; break;
            case Protocol.ERRORCODE.GAME_FAIL_EQUIPITEM: reason = "장착할 수 없는 아이템이다."; break;
            case Protocol.ERRORCODE.GAME_FAIL_INVITE_PLAY_MAXCOUNT: reason = "같이 플레이 할 수 있는 횟수를 초과했습니다."; break;
            case Protocol.ERRORCODE.GAME_FAIL_NOT_ENOUGH_HP: reason = "현재 HP 보다 더 많은 HP 소모 요청이 왔다."; break;
            case Protocol.ERRORCODE.GAME_FAIL_NOT_ENOUGH_BOMB: reason = "폭탄 갯수가 부족하다."; break;
            case Protocol.ERRORCODE.GAME_FAIL_NOT_ENOUGH_ITEM: reason = "아이템 수 부족"; break;
            case Protocol.ERRORCODE.GAME_FAIL_NOT_ENOUGH_JEWEL: reason = "보석 부족"; break;
            case Protocol.ERRORCODE.GAME_FAIL_NOT_ENOUGH_LARVA: reason = "라바 부족"; break;
            case Protocol.ERRORCODE.GAME_MAX_CONTINUE_COUNT: reason = "컨티뉴 횟수 제한"; break;
            case Protocol.ERRORCODE.GAME_NOT_CONTINUE_CHARACTER: reason = "이미 이어한 캐릭터 입니다."; break;
            case Protocol.ERRORCODE.GAME_FAIL_QUERY: reason = "디비 처리 실패"; break;

            case Protocol.ERRORCODE.GAME_ALREADY_PLAY: reason = Localization.Get("STR_CANNOT_INVITE_PLAYING_FRIEND"); break;
            case Protocol.ERRORCODE.GAME_FAIL_FRIEND_INVITE_MATCHING: reason = "친구 초대 매칭 실패"; break;
            // These four codes only break, so they return the same "Unknown Error" text as an
            // unlisted code.
            case Protocol.ERRORCODE.GAME_FAIL_CONNECT_MANAGERSERVER: break;
            case Protocol.ERRORCODE.GAME_FAIL_PET: break;
            case Protocol.ERRORCODE.GAME_NOT_INVITE_PLAY: break;
            case Protocol.ERRORCODE.GAME_DUMMY_MATCHING_FAIL: break;
        }
        return reason;
    }

    ~BP2NetPacket()
    {
        bs = null;
        tempbuff = null;
        onParsed = null;
    }

    public bool Parsing(BP2NetAsyncSocket.CPacketBuffer pktBuffer)
    {
        return true;
    }


    /// <summary>
    /// Base for every outgoing packet: one write cursor over a private buffer, a header writer,
    /// typed encode and decode helpers that all move the same cursor, and the final length stamp.
    /// </summary>
    public class PacketBase
    {
        /// <summary>
        /// EncodeTPacket writes this into header bytes 0–1, but InsertPacketLen later overwrites
        /// those two bytes with the complemented cursor value, so the finished packet carries the
        /// computed length, not this field.
        /// </summary>
        public ushort Len;
        public byte Crypt;
        public byte Seq;                    // 추후는 Seq 번호
        /// <summary>
        /// Holds the scrambled ID by the time EncodeTPacket runs; each packet constructor assigns
        /// the Protocol value and then replaces it with ReversePacketID's result.
        /// </summary>
        public uint Type_ID;                 //ushort스트링값이 나와야 한다. 통신맞춤을 위해서~

        /// <summary>
        /// Shared cursor for every Encode and Decode method; after a constructor finishes it equals
        /// the packet's total byte count, which GetPacketLen, GetPacket and InsertPacketLen all
        /// rely on.
        /// </summary>
        public int m_uiOffset;                //계산을 위해서 바이트배열에 들어간 byte수를 계산하기 위한 용도
        /// <summary>
        /// 81920 bytes per instance; none of the encoders check bounds, so writing past the end
        /// throws from BlockCopy or the indexer.
        /// </summary>
        byte[] m_byBuffer;

        public PacketBase()
        {
            Len = 0;
            Crypt = 0x37;
            Seq = 0x42;
            // Both header bytes are stored as bitwise complements of their constants: ~0x37 is
            // 0xC8 and ~0x42 is 0xBD.
            Crypt = (byte)~(Crypt & 0xff);
            Seq = (byte)~(Seq & 0xff);
            Type_ID = 0;
            m_uiOffset = 0;
            m_byBuffer = new byte[81920]; //40 * 2048;
        }

        /// <summary>
        /// Writes the 8-byte header (2 length, 1 Crypt, 1 Seq, 4 Type_ID) at the cursor. It must
        /// run first while m_uiOffset is 0, because InsertPacketLen writes the length at absolute
        /// positions 0 and 1.
        /// </summary>
        public void EncodeTPacket()
        {
            byte[] byLen = new byte[2];
            byLen = System.BitConverter.GetBytes(Len);
            System.Buffer.BlockCopy(byLen, 0, m_byBuffer, m_uiOffset, 2);
            m_uiOffset += 2;

            byte[] byCrypt = new byte[1];
            // GetBytes on a short returns two bytes and only the first is copied; on a
            // little-endian host that is the low byte, which equals Crypt.
            byCrypt = System.BitConverter.GetBytes((short)Crypt);
            System.Buffer.BlockCopy(byCrypt, 0, m_byBuffer, m_uiOffset, 1);
            m_uiOffset += 1;

            byte[] bySeq = new byte[1];
            bySeq = System.BitConverter.GetBytes((short)Seq);
            System.Buffer.BlockCopy(bySeq, 0, m_byBuffer, m_uiOffset, 1);
            m_uiOffset += 1;

            byte[] byPacketID = new byte[4];

            // Uses the host byte order through BitConverter, unlike Encode2, which always writes
            // the low byte first.
            byPacketID = System.BitConverter.GetBytes(Type_ID);
            System.Buffer.BlockCopy(byPacketID, 0, m_byBuffer, m_uiOffset, 4);
            m_uiOffset += 4;
        }

        /// <summary>
        /// Writes the char as its two-byte UTF-16 code unit in host byte order.
        /// </summary>
        public void EncodeTchar(char n)
        {
            byte[] byChar = new byte[2];

            byChar = System.BitConverter.GetBytes(n);
            System.Buffer.BlockCopy(byChar, 0, m_byBuffer, m_uiOffset, 2);
            m_uiOffset += 2;
        }
        /// <summary>
        /// Decoders read from a caller-supplied array at this instance's cursor, the same one the
        /// encoders advance. Decoding on an instance that has already encoded starts after its
        /// written bytes unless m_uiOffset is set first.
        /// </summary>
        public char DecodeTchar(byte[] data)
        {
            int nVal;
            nVal = (int)System.BitConverter.ToChar(data, m_uiOffset);
            m_uiOffset += 2;

            return (char)nVal;
        }

        public void EncodeTbyte(byte n)
        {
            byte[] byTyte = new byte[1];

            // Same one-byte copy as the Crypt header byte: widen to short, then keep only the
            // first byte of the result.
            byTyte = System.BitConverter.GetBytes((short)n);
            System.Buffer.BlockCopy(byTyte, 0, m_byBuffer, m_uiOffset, 1);
            m_uiOffset += 1;
        }
        public byte DecodeTbyte(byte[] data)
        {
            byte nVal;
            nVal = data[m_uiOffset];
            m_uiOffset += 1;
            return nVal;
        }

        public void EncodeTushort(ushort n)
        {
            byte[] byNumber = new byte[2];

            byNumber = System.BitConverter.GetBytes(n);
            System.Buffer.BlockCopy(byNumber, 0, m_byBuffer, m_uiOffset, 2);
            m_uiOffset += 2;
        }

        public ushort DecodeTushort(byte[] data)
        {
            // Reads into a 32-bit local and narrows back; the 16-bit value comes through
            // unchanged.
            UInt32 nVal;
            nVal = System.BitConverter.ToUInt16(data, m_uiOffset);
            m_uiOffset += 2;
            return (ushort)nVal;
        }

        public void EncodeTshort(short n)
        {
            byte[] byNumber = new byte[2];

            byNumber = System.BitConverter.GetBytes(n);
            System.Buffer.BlockCopy(byNumber, 0, m_byBuffer, m_uiOffset, 2);
            m_uiOffset += 2;
        }

        public short DecodeTshort(byte[] data)
        {
            Int16 nVal;
            nVal = System.BitConverter.ToInt16(data, m_uiOffset);
            m_uiOffset += 2;
            return (short)nVal;
        }


        public void EncodeTuint(uint n)
        {
            byte[] byNumber = new byte[4];

            byNumber = System.BitConverter.GetBytes(n);
            System.Buffer.BlockCopy(byNumber, 0, m_byBuffer, m_uiOffset, 4);
            m_uiOffset += 4;
        }

        public void EncodeTint(int n)
        {
            byte[] byNumber = new byte[4];

            byNumber = System.BitConverter.GetBytes(n);
            System.Buffer.BlockCopy(byNumber, 0, m_byBuffer, m_uiOffset, 4);
            m_uiOffset += 4;
        }

        public uint DecodeTuint(byte[] data)
        {
            UInt32 nVal;
            nVal = System.BitConverter.ToUInt32(data, m_uiOffset);
            m_uiOffset += 4;
            return nVal;
        }

        public void EncodeTulong(ulong n)
        {
            byte[] byNumber = new byte[8];
            byNumber = System.BitConverter.GetBytes(n);
            System.Buffer.BlockCopy(byNumber, 0, m_byBuffer, m_uiOffset, 8);
            m_uiOffset += 8;
        }

        /// <summary>
        /// Signed counterpart of DecodeTulong; both consume 8 bytes.
        /// </summary>
        public long DecodeTlong(byte[] data)
        {
            long nVal;
            nVal = System.BitConverter.ToInt64(data, m_uiOffset);
            m_uiOffset += 8;
            return nVal;
        }

        public ulong DecodeTulong(byte[] data)
        {
            ulong nVal;
            nVal = System.BitConverter.ToUInt64(data, m_uiOffset);
            m_uiOffset += 8;
            return nVal;
        }

        /// <summary>
        /// Copies typeSize bytes starting at the cursor but leaves m_uiOffset where it was, so a
        /// caller must IncOffSet(typeSize) to move past them. If fewer than typeSize bytes remain,
        /// BlockCopy throws ArgumentException.
        /// </summary>
        public byte[] DecodeTArray(byte[] data, ushort typeSize)
        {
            byte[] byCopyData = new byte[(ushort)typeSize];

            System.Buffer.BlockCopy(data, m_uiOffset, byCopyData, 0, byCopyData.Length);
            return byCopyData;
        }

        /// <summary>
        /// One-byte element count, so a value read here is at most 255.
        /// </summary>
        public byte DecodeArrayCount(byte[] data)
        {
            byte n = data[m_uiOffset];
            IncOffSet(1);
            return n;
        }

        /// <summary>
        /// Two-byte element count in host byte order, advancing the cursor by 2.
        /// </summary>
        public ushort DecodeVectorCount(byte[] data)
        {
            ushort n = System.BitConverter.ToUInt16(data, m_uiOffset);
            IncOffSet(2);
            return n;
        }

        /// <summary>
        /// Writes a UTF-16 string as a two-byte byte count followed by the bytes. The prefix is a
        /// byte count, not a character count: "ab" is written as 04 00 61 00 62 00, so the cursor
        /// moves by 6.
        /// </summary>
        public void EncodeTstring(string n)
        {
            //string -> byte[]
            byte[] bytes = System.Text.Encoding.Unicode.GetBytes(n);

            //Vector Count
            Encode2(m_byBuffer, (ushort)bytes.Length);
            // Encode2 does not move the cursor, so the two prefix bytes are skipped here before
            // the body is copied.
            IncOffSet(2);

            //내용
            System.Buffer.BlockCopy(bytes, 0, m_byBuffer, m_uiOffset, bytes.Length);
            m_uiOffset += bytes.Length;
        }

        /// <summary>
        /// Reads a two-byte byte count from the cursor, then that many bytes decoded as UTF-8.
        /// </summary>
        public string DecodeTstring(byte[] data)
        {
            ushort count = System.BitConverter.ToUInt16(data, m_uiOffset);
            IncOffSet(2);

            if (count == 0)
            {
                // A zero count returns the literal text "empty" rather than an empty string or
                // null; the cursor has already moved past the two count bytes.
                return "empty";
            }

            byte[] piStringData = new byte[(ushort)count];
            System.Buffer.BlockCopy(data, m_uiOffset, piStringData, 0, (ushort)count);
            m_uiOffset += count;
            string data1 = System.Text.Encoding.UTF8.GetString(piStringData);
            return data1;
        }

        /// <summary>
        /// Writes n low byte first at the cursor regardless of host byte order, and leaves the
        /// cursor in place: 0x1234 becomes 34 12.
        /// </summary>
        public void Encode2(byte[] pDes, ushort n)
        {
            //Small Endian 방식으로 저장
            pDes[m_uiOffset] = (byte)(n & 0xff);
            pDes[m_uiOffset + 1] = (byte)((n >> 8) & 0xff);
        }

        /// <summary>
        /// Length-prefixed copy of the first len bytes of data. If data is shorter than len,
        /// BlockCopy throws ArgumentException; if it is longer, the extra bytes are ignored.
        /// </summary>
        public void EncodeTbytes(ushort len, byte[] data)
        {
            Encode2(m_byBuffer, len);
            IncOffSet(2);

            System.Buffer.BlockCopy(data, 0, m_byBuffer, m_uiOffset, (ushort)len);
            m_uiOffset += len;
        }

        /// <summary>
        /// Raw copy of the whole array with no length prefix, so the receiver must know the size
        /// from elsewhere.
        /// </summary>
        public void EncodeTbytes(byte[] data)
        {
            System.Buffer.BlockCopy(data, 0, m_byBuffer, m_uiOffset, data.Length);
            m_uiOffset += data.Length;
        }

        public void IncOffSet(int offset)
        {
            m_uiOffset += offset;
        }

        //! 패킷의 길이를 계산
        public void InsertPacketLen(bool bSave = false)
        {
            // Stamps the complement of the cursor's low 16 bits into bytes 0–1. For an 8-byte
            // header-only packet, byte 0 is ~0x08 = 0xF7 and byte 1 is ~0x00 = 0xFF. Offsets above
            // 65535 keep only their low 16 bits here.
            m_byBuffer[0] = (byte)~(m_uiOffset & 0xff);
            m_byBuffer[1] = (byte)~(m_uiOffset >> 8 & 0xff);

            // When true, a trimmed copy from GetPacket goes to the replay recorder. This must come
            // after the length stamp so the stored copy matches what gets sent.
            if (bSave)
            {
                CSaveReplayData.instance().Write(GetPacket());
            }

        }

        /// <summary>
        /// Returns the live 81920-byte array, including the unused tail; callers that need only the
        /// packet bytes should use GetPacket or pair this with GetPacketLen.
        /// </summary>
        public byte[] GetBuffer()
        {
            return m_byBuffer;
        }

        //! 패킷의 총 길이 리턴
        public int GetPacketLen()
        {
            // Equals the number of bytes written so far; after a constructor finishes, this is the
            // full packet size.
            return m_uiOffset;
        }

        public byte[] GetPacket()
        {
            // Builds a fresh array of exactly m_uiOffset bytes on each call, so later writes to
            // the internal buffer do not change copies already handed out.
            byte[] bys = new byte[m_uiOffset];
            System.Buffer.BlockCopy(m_byBuffer, 0, bys, 0, m_uiOffset);

            return bys;
        }

        //서버와 패킷 바이트배열 들어오고 나가는게 반대라서 리스트 패킷을 뒤집을때 필요하다.
        public uint ReversePacketID(uint PacketID)
        {
            // Complements each of the four bytes and reassembles them in host order, which on a
            // little-endian host equals ~PacketID. For example, RQ_HEARTBEAT 0x00000101 becomes
            // 0xFFFFFEFE.
            byte[] bys = new byte[4];

            bys[0] = (byte)~(PacketID & 0xff);
            bys[1] = (byte)~(PacketID >> 8 & 0xff);
            bys[2] = (byte)~(PacketID >> 16 & 0xff);
            bys[3] = (byte)~(PacketID >> 24 & 0xff);

            return System.BitConverter.ToUInt32(bys, 0);
        }
    };

    /// <summary>
    /// Message IDs grouped by category, plus server error codes; each category's START places the
    /// category number in the second byte.
    /// </summary>
    public class Protocol
    {
        /// <summary>
        /// Category numbers that the enums below shift left by 8 to form their START values.
        /// </summary>
        public enum PACKET_TYPE
        {
            INVALID = 0,
            HEARTBEAT_COMM = 1,
            HELLO_COMM = 2,
            LOGIN = 4,
            GAME = 6,
        };

        public enum HEARTBEAT
        {
            /// <summary>
            /// (1 &lt;&lt; 8) + 0 = 0x100, so RQ_HEARTBEAT is 0x101 and RS_HEARTBEAT is 0x102.
            /// </summary>
            START = ((int)PACKET_TYPE.HEARTBEAT_COMM << 8) + 0x00,
            RQ_HEARTBEAT = START + 1,
            RS_HEARTBEAT = START + 2,
            END = START + 3
        };

        public enum HELLO
        {
            /// <summary>
            /// HELLO START is 0x200, making RQ_BYE 0x205.
            /// </summary>
            START = ((int)PACKET_TYPE.HELLO_COMM << 8) + 0x00,
            RQ_BYE = START + 5,
            RS_BYE = START + 6,
            RS_ERROR = START + 7,
            END = START + 8
        };

        public enum LOGIN
        {
            /// <summary>
            /// LOGIN START is 0x400, so RQ_LOGIN here is 0x402, a different value from
            /// GAME.RQ_LOGIN.
            /// </summary>
            START = ((int)PACKET_TYPE.LOGIN << 8) + 0x00,
            RELAY_TEST = START + 1,
            RQ_LOGIN = START + 2,
            RS_LOGIN = START + 3,
            RS_ERROR = START + 5,
            END = START + 6
        };

        public enum GAME
        {
            /// <summary>
            /// GAME START is 0x600, so RQ_PLAY_START is 0x611 and NT_PLAY_END is 0x616.
            /// </summary>
            START = ((int)PACKET_TYPE.GAME << 8) + 0x00,
            RQ_PLAY_START = START + 17,
            RS_PLAY_START = START + 18,
            NT_PLAY_START = START + 19,

            RQ_PLAY_END = START + 20,
            RS_PLAY_END = START + 21,
            NT_PLAY_END = START + 22,

            RQ_PLAY_LEAVE = START + 24,
            RS_PLAY_LEAVE = START + 25,
            NT_PLAY_LEAVE = START + 26,

            RQ_PLAY_DATA_TCP = START + 27,
            RS_PLAY_DATA_TCP = START + 28,
            NT_PLAY_DATA_TCP = START + 29,

            RQ_QUICK_MATCHING = START + 30,
            RS_QUICK_MATCHING = START + 31,

            RQ_CANCEL_QUICK_MATCHING = START + 32,
            RS_CANCEL_QUICK_MATCHING = START + 33,

            /// <summary>
            /// Offsets are not declared in numeric order, and members from +69 to +86 sit above END
            /// at +68, so END cannot serve as an upper bound for this enum.
            /// </summary>
            NT_CANCEL_QUICK_MATCHING = START + 80,
            NT_MOVESERVER_QUICK_MATCHING = START + 81,

            NT_DROP_ITEM = START + 82,

            RQ_FRIEND_INVITE_CANCEL = START + 83,
            RS_FRIEND_INVITE_CANCEL = START + 84,
            NT_FRIEND_INVITE_CANCEL = START + 85,

            NT_OBTAIN_BOMB = START + 86,

            NT_FRIEND_INVITE = START + 34,
            NT_CANCEL_GAMESTART = START + 35,
            OTHER_USER_DATA = START + 36,
            LOADING_DATA = START + 37,
            NT_LOADING_MAP_INFO = START + 38,
            NT_LOADING_COMPLETE = START + 39,
            ALL_LOADING_COMPLETE = START + 40,

            NT_MAP_SYNC = START + 41,

            NT_DEC_HP = START + 42,
            NT_USE_BOMB = START + 43,

            NT_OBTAIN_AMBER = START + 44,
            NT_OBTAIN_SCORE = START + 45,

            NT_START_FEVER = START + 46,
            NT_END_FEVER = START + 47,

            NT_USE_ITEM = START + 48,

            NT_CHANGE_WEAPON = START + 49,

            NT_SUSPEND = START + 50,
            NT_RESUME = START + 51,

            NT_DIE = START + 52,

            NT_ANI_OPENING = START + 53,
            NT_ANI_DEATH = START + 54,
            NT_ANI_CONTINUE = START + 55,

            NT_SKILL_START = START + 56,
            NT_SKILL_END = START + 57,

            RQ_WAIT_LOBBY = START + 58,
            RS_WAIT_LOBBY = START + 59,

            RQ_CONTINUE = START + 60,
            RS_CONTINUE = START + 61,
            NT_CONTINUE = START + 62,

            NT_START_SURRENDER = START + 63,
            NT_END_SURRENDER = START + 64,

            NT_OBSERVE = START + 65,
            NT_END_OBSERVE = START + 66,

            RS_ERROR = START + 67,
            END = START + 68,

            RQ_MAP_LOADING = START + 69,
            RS_MAP_LOADING = START + 70,

            RQ_STAGE_END = START + 71,
            RS_STAGE_END = START + 72,

            NT_BOSS_HP_DECREASE = START + 73,
            ALL_BOSS_HP_DECREASE = START + 74,

            NT_STATE = START + 75,

            RQ_FRIEND_STATE = START + 76,
            RS_FRIEND_STATE = START + 77,

            /// <summary>
            /// These five are absolute values (2000 to 2004), not offsets from START.
            /// </summary>
            RQ_LOGIN = 2000,
            RS_LOGIN = 2001,

            RQ_PLAY_DATA = 2002,
            RS_PLAY_DATA = 2003,
            NT_PLAY_DATA = 2004,
        }

        public enum FRIEND_BATTLE
        {
            /// <summary>
            /// Category 8 written inline, giving START 0x800 and RQ_BATTLE 0x801.
            /// </summary>
            START = (8 << 8) + 0x00,

            RQ_BATTLE = START + 1,          // 대결 신청
            RS_BATTLE = START + 2,          // 대결 신청 (응답)
            NT_BATTLE = START + 3,          // ** 대결 신청 (통보)
            RQ_BATTLE_OK = START + 4,          // 대결 신청 응답
            RS_BATTLE_OK = START + 5,          // 대결 신청 응답 (응답)
            NT_BATTLE_OK = START + 6,          // ** 대결 신청 응답 (통보)
            NT_MOVE_FRIEND_GAME_SERVER = START + 7,          // ** 대결용 게임서버로 이동하라
            RQ_BATTLE_CANCEL = START + 8,          // 대결 취소
            RS_BATTLE_CANCEL = START + 9,          // 대결 취소 (응답)
            NT_BATTLE_CANCEL = START + 10,         // ** 대결 취소 (통보)

            RS_ERROR = START + 11,
            END = START + 12,
        }

        public enum AUTH
        {
            /// <summary>
            /// Category 5 written inline, giving START 0x500 and NT_FRIEND_BATTLE_READY 0x506.
            /// </summary>
            START = (5 << 8) + 0x00,
            NT_FRIEND_BATTLE_READY = START + 6,

            RS_ERROR = START + 7,
            END = START + 8,
        }

        /// <summary>
        /// Each BEGIN member sets a range base in the upper 16 bits, and the members that follow
        /// count up by one from it: VERSION_MISMATCHED is 0x10001 and GAME_SERVER_BUSY_ALL is
        /// 0x40001.
        /// </summary>
        public enum ERRORCODE
        {
            SUCCESS = 0,

            COMMON_SERVER_BEGIN = 0x00010000,
            VERSION_MISMATCHED,

            LOGIN_SERVER_BEGIN = 0x00020000,
            LOGIN_ALREADY_SINGUP_USER,
            LOGIN_NOT_SINGUP_USER,
            LOGIN_ALREADY_LOGIN_USER,
            LOGIN_SERVER_CHECK,
            LOGIN_BLOCK_USER,
            LOGIN_FAIL_UDID,
            LOGIN_GAMESERVER_BUSY_ALL,

            /// <summary>
            /// No members follow this base, so nothing in the 0x30000 range has a code of its own.
            /// </summary>
            GAMEMANAGER_SERVER_BEGIN = 0x00030000,

            GAME_SERVER_BEGIN = 0x00040000,
            GAME_SERVER_BUSY_ALL,
            GAME_ALREADY_GAME,
            GAME_NOT_ALREADY,
            GAME_NOT_OTHER_USER,
            GAME_NOT_FIND_USER,
            GAME_ALREADY_QUICK_MATCHING,
            GAME_FAIL_CANCEL_QUICK_MATCHING,
            GAME_FAIL_GAMESTART,
            GAME_FAIL_GAMEEND,
            GAME_FAIL_NOT_LARVA_COUNT,
            GAME_FAIL_ITEMSLOT,
            GAME_FAIL_EQUIPITEM,
            GAME_FAIL_INVITE_PLAY_MAXCOUNT,
            GAME_FAIL_NOT_ENOUGH_HP,
            GAME_FAIL_NOT_ENOUGH_BOMB,
            GAME_FAIL_NOT_ENOUGH_ITEM,
            GAME_FAIL_NOT_ENOUGH_JEWEL,
            GAME_FAIL_NOT_ENOUGH_LARVA,
            GAME_MAX_CONTINUE_COUNT,
            GAME_NOT_CONTINUE_CHARACTER,
            GAME_FAIL_QUERY,

            GAME_ALREADY_PLAY,
            GAME_FAIL_FRIEND_INVITE_MATCHING,
            GAME_FAIL_CONNECT_MANAGERSERVER,
            GAME_FAIL_PET,
            GAME_NOT_INVITE_PLAY,
            GAME_DUMMY_MATCHING_FAIL,
        };
    };

    /// <summary>
    /// Header-only heartbeat request. On a little-endian host its 8 bytes come out as F7 FF C8 BD
    /// FE FE FF FF: the length 8 complemented, then Crypt, Seq and the reversed ID.
    /// </summary>
    public class CHeartBeat : PacketBase
    {
        public CHeartBeat()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.HEARTBEAT.RQ_HEARTBEAT;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();

            // Called with the default false, so the heartbeat is not recorded for replay; the same
            // holds for the login, lobby, matching, invite and battle packets.
            InsertPacketLen();
        }
    };

    public class CLogin : PacketBase
    {
        /// <summary>
        /// Layout after the header: 8-byte user index, UTF-16 udid with a two-byte byte-count
        /// prefix, and one login-type byte. With udid "abc" and type 1, the total is 8 + 8 + 2 + 6
        /// + 1 = 25 bytes.
        /// </summary>
        public CLogin(ulong userIdx, string udid, byte logintype, ulong friendidx)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.LOGIN.RQ_LOGIN;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(userIdx);
            EncodeTstring(udid);
            EncodeTbyte(logintype);

            // 친구초대받은상태, 친구초대받고있는 친구 로그인
            if (logintype == 2 || logintype == 3)
            {
                // The friend index is appended only for login types 2 and 3, so packets of other
                // types are 8 bytes shorter and the server must branch on the type byte.
                EncodeTulong(friendidx);
            }

            InsertPacketLen();
        }
    };

    public class CLogout : PacketBase
    {
        public CLogout()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.HELLO.RQ_BYE;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            InsertPacketLen();
        }
    };

    public class CQuickMatching : PacketBase
    {
        /// <summary>
        /// One-byte payload passed through as given.
        /// </summary>
        public CQuickMatching(byte useDummyPlayer)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.RQ_QUICK_MATCHING;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTbyte(useDummyPlayer);
            InsertPacketLen();
        }
    };

    public class CCancelQuickMatching : PacketBase
    {
        public CCancelQuickMatching()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.RQ_CANCEL_QUICK_MATCHING;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            InsertPacketLen();
        }
    };

    //친구 초대 신청
    public class CInvited : PacketBase
    {
        /// <summary>
        /// Sends the inviter's 8-byte index under the NT_FRIEND_INVITE ID.
        /// </summary>
        public CInvited(ulong invitorIdx)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_FRIEND_INVITE;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(invitorIdx);

            InsertPacketLen();
        }
    };

    //로비로 이동
    public class CGoToLobby : PacketBase
    {
        public CGoToLobby()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.RQ_WAIT_LOBBY;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            InsertPacketLen();
        }
    };

    //! 게임 시작...모든 클라가 모두 시작될때 까지 기다린다
    public class CPlayStart : PacketBase
    {
        /// <summary>
        /// Opens a new replay recording before encoding, so this start packet, written later by
        /// InsertPacketLen(true), is the first one stored in it.
        /// </summary>
        public CPlayStart(int[] items)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.RQ_PLAY_START;
            CSaveReplayData.instance().New();

            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            // A null or empty array is encoded as a single count byte of 0, with no item bytes
            // after it.
            if ((null == items) || (0 == items.Length))
            {
                EncodeTbyte(0);
                SolteZo.CSolteZo.DebugLog("item count = 0");
            }
            else
            {
                // The count and each item are cast to byte, so a list longer than 255 wraps its
                // count, and item values above 255 keep only their low 8 bits.
                EncodeTbyte((byte)items.Length);
                SolteZo.CSolteZo.DebugLog("item count = " + (ushort)items.Length);
                for (int i = 0; i < items.Length; ++i)
                {
                    EncodeTbyte((byte)items[i]);
                    SolteZo.CSolteZo.DebugLog("item = " + (byte)items[i]);
                }
            }

            InsertPacketLen(true);
        }
    };

    //! 게임 시작을 대기중 취소 요청
    public class CCancelGameStart : PacketBase
    {
        public CCancelGameStart()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_CANCEL_GAMESTART;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();

            InsertPacketLen();
        }
    };

    public class CLoading : PacketBase
    {
        /// <summary>
        /// One flag byte: 1 for complete, 0 otherwise.
        /// </summary>
        public CLoading(bool complete)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_LOADING_COMPLETE;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            if (complete)
            {
                EncodeTbyte(1);
            }
            else
            {
                EncodeTbyte(0);
            }
            InsertPacketLen(true);
        }
    };

    public class CMapSync : PacketBase
    {
        /// <summary>
        /// Two 8-byte values, position then frame, for a 24-byte packet.
        /// </summary>
        public CMapSync(ulong pos, ulong frame)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_MAP_SYNC;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(pos);
            EncodeTulong(frame);
            InsertPacketLen(true);
        }
    };

    //! 플레이 시작에 대한 연출이 끝났다
    public class CAniOpening : PacketBase
    {
        public CAniOpening()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_ANI_OPENING;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();

            InsertPacketLen(true);
        }
    };

    //! 죽는 연출이 끝났다
    public class CAniDeath : PacketBase
    {
        public CAniDeath()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_ANI_DEATH;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();

            InsertPacketLen(true);
        }
    };

    //! 컨티뉴 연출이 끝났다
    public class CAniContinue : PacketBase
    {
        public CAniContinue()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_ANI_CONTINUE;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();

            InsertPacketLen(true);
        }
    };

    //! 항복 시작
    public class CSurrenderStart : PacketBase
    {
        /// <summary>
        /// Uses the NT_OBSERVE ID with the same 8-byte user-index payload as CObserve, so the two
        /// packets come out byte-for-byte identical.
        /// </summary>
        public CSurrenderStart()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_OBSERVE;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();

            // Many of the packets below tag themselves with the local user's index from
            // BP2NetUser.Instance, read at construction time.
            EncodeTulong(BP2NetUser.Instance.userIdx);

            InsertPacketLen(true);
        }
    };

    //! 항복 끝
    public class CSurrenderEnd : PacketBase
    {
        /// <summary>
        /// Uses NT_END_OBSERVE with the user index as its only field.
        /// </summary>
        public CSurrenderEnd()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_END_OBSERVE;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();

            EncodeTulong(BP2NetUser.Instance.userIdx);

            InsertPacketLen(true);
        }
    };

    //! 데미지 표시
    public class CDecreaseHP : PacketBase
    {
        /// <summary>
        /// User index then a two-byte amount, giving 8 + 8 + 2 = 18 bytes.
        /// </summary>
        public CDecreaseHP(ushort decreased)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_DEC_HP;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(BP2NetUser.Instance.userIdx);
            EncodeTushort(decreased);

            InsertPacketLen(true);
        }
    };

    //! 폭탄 획득
    public class CObtainBomb : PacketBase
    {
        /// <summary>
        /// Carries only the user index; no count is sent.
        /// </summary>
        public CObtainBomb()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_OBTAIN_BOMB;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(BP2NetUser.Instance.userIdx);

            InsertPacketLen(true);
        }
    };

    //! 폭탄 사용
    public class CUseBomb : PacketBase
    {
        public CUseBomb()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_USE_BOMB;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(BP2NetUser.Instance.userIdx);

            InsertPacketLen(true);
        }
    };

    //! 아이템 사용
    public class CUseItem : PacketBase
    {
        /// <summary>
        /// User index followed by a one-byte item number.
        /// </summary>
        public CUseItem(byte item)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_USE_ITEM;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(BP2NetUser.Instance.userIdx);
            EncodeTbyte(item);

            InsertPacketLen(true);
        }
    };

    //! 스킬 시작
    public class CSkillStart : PacketBase
    {
        /// <summary>
        /// The flag byte is 0 for the character and 1 otherwise, which matches the isPet byte in
        /// delegateStartSkill.
        /// </summary>
        public CSkillStart(bool isCharacter)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_SKILL_START;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(BP2NetUser.Instance.userIdx);
            if (isCharacter)
            {
                EncodeTbyte(0);
            }
            else
            {
                EncodeTbyte(1);
            }

            InsertPacketLen(true);
        }
    };

    //! 스킬 종료
    public class CSkillEnd : PacketBase
    {
        /// <summary>
        /// Same inverted flag as CSkillStart, under NT_SKILL_END.
        /// </summary>
        public CSkillEnd(bool isCharacter)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_SKILL_END;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(BP2NetUser.Instance.userIdx);
            if (isCharacter)
            {
                EncodeTbyte(0);
            }
            else
            {
                EncodeTbyte(1);
            }

            InsertPacketLen(true);
        }
    };

    public class CChangeWeapon : PacketBase
    {
        /// <summary>
        /// Sends 1 when shot is true and 0 otherwise.
        /// </summary>
        public CChangeWeapon(bool shot)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_CHANGE_WEAPON;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(BP2NetUser.Instance.userIdx);

            if (shot)
                EncodeTbyte(1);
            else
                EncodeTbyte(0);

            InsertPacketLen(true);
        }
    };

    //! 보석 획득
    public class CObtainAmber : PacketBase
    {
        /// <summary>
        /// Fields are written in an order different from the parameters: user index, amber, the
        /// four ku/ti values, killCount, stage, then score. That is 8 + 4 + 10 + 2 + 4 = 28 payload
        /// bytes, or 36 in total.
        /// </summary>
        public CObtainAmber(int nStage, uint score, ulong amberScore, ushort ku_l, ushort ku_s, ushort ti_l, ushort ti_s, ushort killCount)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_OBTAIN_AMBER;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(BP2NetUser.Instance.userIdx);
            // Narrowing the ulong to uint drops the high 32 bits, so only the low 4 bytes of
            // amberScore are sent.
            EncodeTuint((uint)amberScore);
            EncodeTushort(ku_l);
            EncodeTushort(ku_s);
            EncodeTushort(ti_l);
            EncodeTushort(ti_s);
            EncodeTushort(killCount);
            // The stage index is cast to ushort, so negative values or values above 65535 wrap.
            EncodeTushort((ushort)nStage);
            EncodeTuint(score);

            InsertPacketLen(true);
        }
    };

    //! 점수 획득
    public class CObtainScore : PacketBase
    {
        public CObtainScore(uint score)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_OBTAIN_SCORE;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(BP2NetUser.Instance.userIdx);
            EncodeTuint(score);

            InsertPacketLen(true);
        }
    };

    //! 플레이 데이터
    public class CPlayData : PacketBase
    {
        /// <summary>
        /// Same layout as CUDPPlayData (user index, then a length-prefixed blob) but under
        /// RQ_PLAY_DATA_TCP.
        /// </summary>
        public CPlayData(ushort len, byte[] data)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.RQ_PLAY_DATA_TCP;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(BP2NetUser.Instance.userIdx);
            // Only the first len bytes of data are sent, preceded by a two-byte little-endian
            // length.
            EncodeTbytes(len, data);

            InsertPacketLen(true);
        }
    };

    //! 죽음
    public class CDie : PacketBase
    {
        public CDie()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_DIE;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();

            InsertPacketLen(true);
        }
    };

    //! 컨티뉴 해줘
    public class CContinue : PacketBase
    {
        /// <summary>
        /// One byte identifying the character to continue with.
        /// </summary>
        public CContinue(byte character)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.RQ_CONTINUE;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();

            EncodeTbyte(character);

            InsertPacketLen(true);
        }
    };

    //! 플레이 종료 요청
    public class CPlayLeave : PacketBase
    {
        public CPlayLeave()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.RQ_PLAY_LEAVE;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();

            InsertPacketLen(true);
        }
    };

    //! 플레이 결과
    public class CPlayEnd : PacketBase
    {
        /// <summary>
        /// Layout: two-byte stage, the user's multiplay key as a UTF-16 prefixed string, then six
        /// 4-byte values starting with score.
        /// </summary>
        public CPlayEnd(int nStageIndex, uint score, uint ku_l, uint ku_s, uint ti_l, uint ti_s, uint killCount)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.RQ_PLAY_END;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTushort((ushort)nStageIndex);
            // The key is read from BP2NetUser.Instance at construction, so it must already be set;
            // a null string would make Encoding.GetBytes throw.
            EncodeTstring(BP2NetUser.Instance.multiPlayKey);
            EncodeTuint(score);
            EncodeTuint(ku_l);
            EncodeTuint(ku_s);
            EncodeTuint(ti_l);
            EncodeTuint(ti_s);
            EncodeTuint(killCount);

            // The end packet is recorded before the replay recorder is closed on the following
            // line; closing first would leave this packet out of the recording.
            InsertPacketLen(true);

            // 리플레이 데이터 저장 종료
            CSaveReplayData.instance().Close();
        }
    };

    //! 관전시작
    public class CObserve : PacketBase
    {
        /// <summary>
        /// User index under NT_OBSERVE; recorded for replay.
        /// </summary>
        public CObserve()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_OBSERVE;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(BP2NetUser.Instance.userIdx);

            InsertPacketLen(true);
        }
    };

    public class CUDPLogin : PacketBase
    {
        /// <summary>
        /// Uses the absolute GAME.RQ_LOGIN (2000), not LOGIN.RQ_LOGIN, with the user index as the
        /// payload.
        /// </summary>
        public CUDPLogin()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.RQ_LOGIN;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(BP2NetUser.Instance.userIdx);

            InsertPacketLen(true);
        }
    };

    //! 플레이 데이터 UDP
    public class CUDPPlayData : PacketBase
    {
        /// <summary>
        /// Same byte layout as CPlayData under the absolute RQ_PLAY_DATA ID.
        /// </summary>
        public CUDPPlayData(ushort len, byte[] data)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.RQ_PLAY_DATA;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(BP2NetUser.Instance.userIdx);
            EncodeTbytes(len, data);

            InsertPacketLen(true);
        }
    };

    //! 맵 로딩
    public class CMapLoading : PacketBase
    {
        /// <summary>
        /// One byte, clearNo, under RQ_MAP_LOADING.
        /// </summary>
        public CMapLoading(byte clearNo)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.RQ_MAP_LOADING;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTbyte(clearNo);

            InsertPacketLen(true);
        }
    };

    //! 한 스테이지가 종료
    public class CStageEnd : PacketBase
    {
        /// <summary>
        /// Header only, recorded for replay.
        /// </summary>
        public CStageEnd()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.RQ_STAGE_END;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();

            InsertPacketLen(true);
        }
    };

    //! 보스 HP 감소
    public class CBossHPDecrease : PacketBase
    {
        /// <summary>
        /// User index, a 4-byte HP amount, then one byte from bBoss.
        /// </summary>
        public CBossHPDecrease(uint bossDecreaseHP, byte bBoss)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_BOSS_HP_DECREASE;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(BP2NetUser.Instance.userIdx);
            EncodeTuint(bossDecreaseHP);
            EncodeTbyte(bBoss);

            InsertPacketLen(true);
        }
    };

    public class CSinglePlayState : PacketBase
    {
        public CSinglePlayState(byte singlePlayState)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_STATE;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTbyte(singlePlayState);
            // Passes false explicitly, so this state packet is kept out of the replay recording
            // even though it belongs to the GAME category.
            InsertPacketLen(false);
        }
    };

    //! 일시 정지
    public class CSuspend : PacketBase
    {
        /// <summary>
        /// Header only; CResume below has the same shape under NT_RESUME.
        /// </summary>
        public CSuspend()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_SUSPEND;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();

            InsertPacketLen(true);
        }
    };

    //! 재개
    public class CResume : PacketBase
    {
        public CResume()
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_RESUME;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();

            InsertPacketLen(true);
        }
    };

    //! 크리스탈 드랍
    public class CDropItem : PacketBase
    {
        /// <summary>
        /// Two level bytes with no user index, unlike most in-play packets.
        /// </summary>
        public CDropItem(byte shotLv, byte laserLv)
        {
            Type_ID = (uint)BP2NetPacket.Protocol.GAME.NT_DROP_ITEM;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTbyte(shotLv);
            EncodeTbyte(laserLv);

            InsertPacketLen(true);
        }
    };

    // 친구 대결 신청하기
    // 1. 클라이언트 -> 게임서버, 친구에게 나랑 대결하자고 신청해줘
    public class CBattle : PacketBase
    {
        /// <summary>
        /// Uses the FRIEND_BATTLE category (0x801) with the friend's index as the payload.
        /// </summary>
        public CBattle(ulong friendIdx)
        {
            Type_ID = (uint)Protocol.FRIEND_BATTLE.RQ_BATTLE;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(friendIdx);

            InsertPacketLen();
        }
    };

    // 2. 클라이언트 -> 게임서버, 대결하자는 신청에 대한 답변을 합니다.
    public class CBattleOK : PacketBase
    {
        /// <summary>
        /// Friend index followed by a one-byte answer.
        /// </summary>
        public CBattleOK(ulong friendIdx, byte answer)
        {
            Type_ID = (uint)Protocol.FRIEND_BATTLE.RQ_BATTLE_OK;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(friendIdx);
            EncodeTbyte(answer);

            InsertPacketLen();
        }
    };

    // 3. 클라이언트 -> 게임서버, 대결 기다리던거 취소합니다.
    public class CBattleCancel : PacketBase
    {
        /// <summary>
        /// Header only, under RQ_BATTLE_CANCEL.
        /// </summary>
        public CBattleCancel()
        {
            Type_ID = (uint)Protocol.FRIEND_BATTLE.RQ_BATTLE_CANCEL;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();

            InsertPacketLen();
        }
    };

    //! 초대 취소
    public class CInviteCancel : PacketBase
    {
        /// <summary>
        /// Friend index under the GAME category's RQ_FRIEND_INVITE_CANCEL ID.
        /// </summary>
        public CInviteCancel(ulong friendIdx)
        {
            Type_ID = (uint)Protocol.GAME.RQ_FRIEND_INVITE_CANCEL;
            Type_ID = ReversePacketID(Type_ID);

            EncodeTPacket();
            EncodeTulong(friendIdx);

            InsertPacketLen();
        }
    };

#region BITSTREAM

    /// <summary>
    /// Sequential writer over a caller-supplied array. Each write copies a value's host-order bytes
    /// at bp and advances bp by its size, and no write checks the remaining space.
    /// </summary>
    public class BitStreamWriter
    {
        byte[] buffer;
        /// <summary>
        /// Readable position, which after a sequence of writes is the number of bytes used; reset()
        /// sets it back to 0 without clearing the array.
        /// </summary>
        public int bp { get; private set; }
        byte[] bpString;
        byte[] bp2 = new byte[2];
        byte[] bp4 = new byte[4];
        byte[] bp8 = new byte[8];

        /// <summary>
        /// Rejects a null array with ArgumentNullException; the array is not copied, so the
        /// caller's later changes are seen here.
        /// </summary>
        public BitStreamWriter(byte[] _buffer)
        {
            if (_buffer == null)
            {
                throw new System.ArgumentNullException();
            }

            buffer = _buffer;
            bp = 0;
        }

        ~BitStreamWriter()
        {
            buffer = null;
            bp = 0;
            bp2 = null;
            bp4 = null;
            bp8 = null;
            bpString = null;
        }

        public void reset()
        {
            bp = 0;
        }

        /// <summary>
        /// Writing at bp equal to the array length throws IndexOutOfRangeException.
        /// </summary>
        public void write(byte value)
        {
            buffer[bp] = value;
            bp++;
        }

        /// <summary>
        /// A char is written as its two-byte UTF-16 code unit.
        /// </summary>
        public void write(char value)
        {
            bp2 = System.BitConverter.GetBytes(value);
            System.Buffer.BlockCopy(bp2, 0, buffer, bp, 2);
            bp += 2;
        }

        public void write(ushort value)
        {
            bp2 = System.BitConverter.GetBytes(value);
            System.Buffer.BlockCopy(bp2, 0, buffer, bp, 2);
            bp += 2;
        }

        public void write(short value)
        {
            bp2 = System.BitConverter.GetBytes(value);
            System.Buffer.BlockCopy(bp2, 0, buffer, bp, 2);
            bp += 2;
        }

        public void write(uint value)
        {
            bp4 = System.BitConverter.GetBytes(value);
            System.Buffer.BlockCopy(bp4, 0, buffer, bp, 4);
            bp += 4;
        }

        public void write(int value)
        {
            bp4 = System.BitConverter.GetBytes(value);
            System.Buffer.BlockCopy(bp4, 0, buffer, bp, 4);
            bp += 4;
        }

        /// <summary>
        /// The float is written as its 4-byte IEEE single representation.
        /// </summary>
        public void write(float value)
        {
            bp4 = System.BitConverter.GetBytes(value);
            System.Buffer.BlockCopy(bp4, 0, buffer, bp, 4);
            bp += 4;
        }

        public void write(ulong value)
        {
            bp8 = System.BitConverter.GetBytes(value);
            System.Buffer.BlockCopy(bp8, 0, buffer, bp, 8);
            bp += 8;
        }

        public void write(long value)
        {
            bp8 = System.BitConverter.GetBytes(value);
            System.Buffer.BlockCopy(bp8, 0, buffer, bp, 8);
            bp += 8;
        }

        /// <summary>
        /// The double is written as its 8-byte IEEE representation.
        /// </summary>
        public void write(double value)
        {
            bp8 = System.BitConverter.GetBytes(value);
            System.Buffer.BlockCopy(bp8, 0, buffer, bp, 8);
            bp += 8;
        }

        /// <summary>
        /// UTF-8 string with a two-byte byte-count prefix. For "abc" the output is 03 00 61 62 63,
        /// and bp advances by 5. BitStreamReader.readString() reads this layout back.
        /// </summary>
        public void write(string value)
        {
            //string -> byte[]
            bpString = System.Text.Encoding.UTF8.GetBytes(value);

            //Vector Count
            write((System.UInt16)bpString.Length);

            System.Buffer.BlockCopy(bpString, 0, buffer, bp, bpString.Length);
            bp += bpString.Length;
        }
    }

    /// <summary>
    /// Sequential reader over a caller-supplied array; each read returns the host-order value at bp
    /// and advances bp by its size, and running past the end throws from BitConverter or BlockCopy.
    /// </summary>
    public class BitStreamReader
    {
        byte[] buffer;
        int bp;

        public BitStreamReader(byte[] _buffer)
        {
            if (_buffer == null)
            {
                throw new System.ArgumentNullException();
            }

            buffer = _buffer;
            bp = 0;
        }

        ~BitStreamReader()
        {
            buffer = null;
            bp = 0;
        }

        public void reset()
        {
            bp = 0;
        }

        /// <summary>
        /// Moves the cursor with no bounds check; a negative argument moves it backwards.
        /// </summary>
        public void skip(int _skip)
        {
            bp += _skip;
        }

        public byte readUInt8()
        {
            byte value = buffer[bp];
            bp += 1;		// 1Byte

            return value;
        }

        public System.UInt16 readUInt16()
        {
            // Reads in host byte order, matching BitStreamWriter.write on the same machine.
            System.UInt16 value = System.BitConverter.ToUInt16(buffer, bp);
            bp += 2;		// 2Byte

            return value;
        }
        public System.Int16 readInt16()
        {
            System.Int16 value = System.BitConverter.ToInt16(buffer, bp);
            bp += 2;		// 2Byte

            return value;
        }
        public System.UInt32 readUInt32()
        {
            System.UInt32 value = System.BitConverter.ToUInt32(buffer, bp);
            bp += 4;		// 4Byte

            return value;
        }
        public System.UInt64 readUInt64()
        {
            System.UInt64 value = System.BitConverter.ToUInt64(buffer, bp);
            bp += 8;		// 8Byte

            return value;
        }

        public System.Int32 readInt32()
        {
            System.Int32 value = System.BitConverter.ToInt32(buffer, bp);
            bp += 4;		// 4Byte

            return value;
        }

        public System.Single readFloat()
        {
            System.Single value = System.BitConverter.ToSingle(buffer, bp);
            bp += 4;		// 4Byte

            return value;
        }


        public System.Double readDouble()
        {
            System.Double value = System.BitConverter.ToDouble(buffer, bp);
            bp += 8;		// 8Byte

            return value;
        }


        /// <summary>
        /// A zero length returns null and leaves bp unchanged, unlike PacketBase.DecodeTstring,
        /// which returns "empty".
        /// </summary>
        public System.String readString(int nbytes)
        {
            if (nbytes == 0)
            {
                return null;
            }

            byte[] pTempBuffer = new byte[nbytes];
            System.Array.Clear(pTempBuffer, 0, nbytes);
            System.Buffer.BlockCopy(buffer, bp, pTempBuffer, 0, nbytes);

            bp += nbytes;

            return System.Text.Encoding.UTF8.GetString(pTempBuffer);
        }

        /// <summary>
        /// Reads the two-byte prefix, then that many UTF-8 bytes: 03 00 61 62 63 yields "abc" and
        /// moves bp by 5. A zero prefix yields null after consuming the 2 prefix bytes.
        /// </summary>
        public System.String readString()
        {
            System.UInt16 nbytes = readUInt16();
            return readString((int)nbytes);
        }

        /// <summary>
        /// Same as readString(int) but decodes UTF-16 little-endian, so nbytes should be even for
        /// whole characters.
        /// </summary>
        public System.String readStringUTF16(int nbytes)
        {
            if (nbytes == 0)
            {
                return null;
            }

            byte[] pTempBuffer = new byte[nbytes];
            System.Array.Clear(pTempBuffer, 0, nbytes);
            System.Buffer.BlockCopy(buffer, bp, pTempBuffer, 0, nbytes);

            bp += nbytes;

            return System.Text.Encoding.Unicode.GetString(pTempBuffer);
        }

        /// <summary>
        /// Reads the format that PacketBase.EncodeTstring writes: a two-byte byte count followed by
        /// UTF-16 bytes.
        /// </summary>
        public System.String readStringUTF16()
        {
            System.UInt16 nbytes = readUInt16();
            return readStringUTF16((int)nbytes);
        }
    };
#endregion
}
