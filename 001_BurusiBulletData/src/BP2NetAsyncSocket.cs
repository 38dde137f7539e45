/*
 * Wraps .NET sockets for a client that talks to one server over TCP or UDP with the Begin/End
 * asynchronous pattern. Each non-empty received chunk is gathered into a ring buffer that callers
 * read back with GetData. TCPManager and UDPManager both derive from AsyncSocketEvent, which owns
 * the fixed receive array, the CPacketBuffer and the OnError, OnConnect, OnClose and OnSend
 * events. A completed receive is copied from the receive array into the ring buffer through
 * Received, and only then is the next receive posted, so the array can be reused. Outcomes of
 * connects, sends and closes reach callers mainly through those events, and errors are logged and
 * turned into OnError.
 */
using System;
using System.Net;
using System.Net.Sockets;

public class BP2NetAsyncSocket
{
    /// <summary>
    /// Size of recvbuffer, the array each single receive fills, so one TCP read or one UDP datagram
    /// delivers at most this many bytes.
    /// </summary>
    public const uint _PACKET_MTU               =   81920;
    public const uint _MAX_USER_ID_SIZE         =   64;
    public const uint _MAX_NICK_NAME_SIZE       =   20;
    public const uint MAX_IP_SIZE               =   20;

    public const uint MAX_SEND_DATA = 1024;
    /// <summary>
    /// Capacity of the ring buffer: 1,024,000 bytes, or 12.5 times an 81920-byte receive. Because
    /// PutData needs the total to stay below capacity, twelve full chunks (983,040 bytes) can wait
    /// unread, and a thirteenth is refused.
    /// </summary>
    public const uint MAX_RECV_DATA = 1024 * 1000;

    /// <summary>
    /// Circular byte queue between the receive callbacks, which append with PutData, and the
    /// reader, which removes with GetData. _startIndex is the next byte to read and _endIndex the
    /// next free slot. Equal indices mean empty, so at most Length - 1 bytes are ever held.
    /// </summary>
    public class CPacketBuffer
    {
        private byte[]  _buffer;
        private int     _startIndex;
        private int     _endIndex;

        public CPacketBuffer()
        {
            _buffer = new byte[MAX_RECV_DATA];
        }

        /// <summary>
        /// Bytes currently queued. When the data wraps past the array end, it counts the tail
        /// segment plus the head segment. For example, with Length 1,024,000, start 1,023,000 and
        /// end 500, this gives 1,000 + 500 = 1,500.
        /// </summary>
        public int Count
        {
            get
            {
                if (_endIndex > _startIndex)
                {
                    return (_endIndex - _startIndex);
                }
                else if (_endIndex < _startIndex)
                {
                    return ((_buffer.Length) - _startIndex) + _endIndex;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Appends size bytes from the front of data, wrapping at the array end when needed. The
        /// caller must ensure data holds at least size bytes.
        /// </summary>
        public void PutData(byte[] data, ulong size)
        {
            int bytesToPut = (Int32)size;

            // When the chunk does not fit, nothing is written and the receive callback reports a
            // SocketException (no buffer space) through OnError, so no bytes are skipped unseen.
            if ((Count + bytesToPut) >= _buffer.Length)
            {
                throw new SocketException((int)SocketError.NoBufferSpaceAvailable);
            }

            // Splits the copy when the write would reach or pass the array end. For example, with
            // end 1,023,500 and size 1,000, 500 bytes go to the tail and 500 to index 0, and
            // _endIndex becomes 500. An exact fit leaves a zero-length second copy and _endIndex
            // 0.
            if ((_endIndex + bytesToPut) >= _buffer.Length)
            {
                int bytersToArrayEnd = _buffer.Length - _endIndex;
                int bytesToArrayStart = bytesToPut - bytersToArrayEnd;

                Array.Copy(data, 0, _buffer, _endIndex, bytersToArrayEnd);
                Array.Copy(data, bytersToArrayEnd, _buffer, 0, bytesToArrayStart);

                _endIndex = bytesToArrayStart;
            }
            else
            {
                Array.Copy(data, 0, _buffer, _endIndex, bytesToPut);
                _endIndex += bytesToPut;
            }
        }

        /// <summary>
        /// Removes exactly size bytes into data starting at data[0], or removes nothing. It returns
        /// false for a non-positive size or when fewer than size bytes are queued, so a reader can
        /// poll until a whole message has arrived. Any copy failure is logged and returns false
        /// with _startIndex left where it was, so the queued bytes stay for the next call.
        /// </summary>
        public bool GetData(byte[] data, int size)
        {
            if (size <= 0 || (size > Count))
            {
                return false;
            }

            // A read that ends strictly before the array end needs one copy. A read that ends
            // exactly at the array end takes the split path below with a zero-length second copy,
            // leaving _startIndex at 0.
            if ((_startIndex + size) < _buffer.Length)
            {
                try
                {
                    Array.Copy(_buffer, _startIndex, data, 0, size);
                }
                catch (ArgumentNullException)
                {
                    SolteZo.CSolteZo.DebugLog("ArgumentNullException");
                    return false;
                }
                catch (RankException)
                {
                    SolteZo.CSolteZo.DebugLog("RankException");
                    return false;
                }
                catch (ArrayTypeMismatchException)
                {
                    SolteZo.CSolteZo.DebugLog("ArrayTypeMismatchException");
                    return false;
                }
                catch (InvalidCastException)
                {
                    SolteZo.CSolteZo.DebugLog("InvalidCastException");
                    return false;
                }
                catch (ArgumentOutOfRangeException)
                {
                    SolteZo.CSolteZo.DebugLog("ArgumentOutOfRangeNullException");
                    return false;
                }
                catch (ArgumentException)
                {
                    SolteZo.CSolteZo.DebugLog("ArgumentException");
                    return false;
                }

                _startIndex += size;
                return true;
            }

            // Wrapped read: for example, with start 1,023,800 and size 500, 200 bytes come from
            // the tail and 300 from index 0, and _startIndex becomes 300.
            int startToArrayEnd = _buffer.Length - _startIndex;
            int startToArrayStart = size - startToArrayEnd;

            try
            {
                Array.Copy(_buffer, _startIndex, data, 0, startToArrayEnd);
                Array.Copy(_buffer, 0, data, startToArrayEnd, startToArrayStart);
            }
            catch (ArgumentNullException)
            {
                SolteZo.CSolteZo.DebugLog("ArgumentNullException");
                return false;
            }
            catch (RankException)
            {
                SolteZo.CSolteZo.DebugLog("RankException");
                return false;
            }
            catch (ArrayTypeMismatchException)
            {
                SolteZo.CSolteZo.DebugLog("ArrayTypeMismatchException");
                return false;
            }
            catch (InvalidCastException)
            {
                SolteZo.CSolteZo.DebugLog("InvalidCastException");
                return false;
            }
            catch (ArgumentOutOfRangeException)
            {
                SolteZo.CSolteZo.DebugLog("ArgumentOutOfRangeNullException");
                return false;
            }
            catch (ArgumentException)
            {
                SolteZo.CSolteZo.DebugLog("ArgumentException");
                return false;
            }

            _startIndex = startToArrayStart;
            return true;
        }
    }

    /// <summary>
    /// Error payload for OnError. Exactly one of the two properties is non-null, chosen by the
    /// constructor overload, and that overload is picked by the static type at the call site. So an
    /// exception caught as Exception or ObjectDisposedException fills AsyncSocketException, while
    /// one caught as SocketException fills SocketException, and handlers must check both.
    /// </summary>
    public class AsyncSocketErrorEventArgs : EventArgs
    {
        private readonly Exception                  exception;
        private readonly SocketException            socketexception;

        public AsyncSocketErrorEventArgs(Exception exception)
        {
            this.exception          = exception;
            this.socketexception    = null;
        }

        public AsyncSocketErrorEventArgs(SocketException exception)
        {
            this.socketexception    = exception;
            this.exception          = null;
        }

        public Exception AsyncSocketException
        {
            get { return this.exception; }
        }

        public SocketException SocketException
        {
            get { return socketexception; }
        }
    }

    public class AsyncSocketConnectionEventArgs : EventArgs
    {
        public AsyncSocketConnectionEventArgs()
        {
        }
    }

	public class AsyncSocketSendEventArgs : EventArgs
	{
        private readonly int                        _sendBytes;

        public AsyncSocketSendEventArgs(int sendBytes)
		{
            this._sendBytes     = sendBytes;
		}

        public int SendBytes
        {
            get { return this._sendBytes; }
        }
	}

    /// <summary>
    /// Receive payload type, not raised by any method in the shown classes, since received bytes go
    /// straight into packetBuffer instead of an event.
    /// </summary>
    public class AsyncSocketReceiveEventArgs : EventArgs
    {
        private readonly ulong                      receiveBytes;
        private readonly byte[]                     receiveData;

        public AsyncSocketReceiveEventArgs(ulong receiveBytes, byte[] receiveData)
        {
            this.receiveBytes   = receiveBytes;
            this.receiveData    = receiveData;
        }

        public ulong ReceiveBytes
        {
            get { return this.receiveBytes; }
        }

        public byte[] ReceiveData
        {
            get { return this.receiveData; }
        }
    }

    public delegate void AsyncSocketErrorEventHandler   (object sender, AsyncSocketErrorEventArgs   e);

    public delegate void AsyncSocketConnectEventHandler (object sender, AsyncSocketConnectionEventArgs e);

    public delegate void AsyncSocketCloseEventHandler   (object sender, AsyncSocketConnectionEventArgs e);

    public delegate void AsyncSocketSendEventHandler    (object sender, AsyncSocketSendEventArgs    e);

    public delegate void AsyncSocketReceiveEventHandler  (object sender, AsyncSocketReceiveEventArgs  e);
    

    /// <summary>
    /// Shared base for both transports: event raising, the receive array, the ring buffer and the
    /// two completion callbacks, which the derived constructors must assign before any Begin call.
    /// The events are raised synchronously, so handlers run on whatever thread calls the raising
    /// method, which for the completion callbacks is the thread that finished the I/O.
    /// </summary>
    public class AsyncSocketEvent
    {
        public event AsyncSocketErrorEventHandler   OnError;
        public event AsyncSocketConnectEventHandler OnConnect;
        public event AsyncSocketCloseEventHandler   OnClose;
        public event AsyncSocketSendEventHandler    OnSend;

        /// <summary>
        /// The flag is set only after an OnError subscriber has been called. With no subscriber the
        /// error is dropped and bNetErrorFlag stays false.
        /// </summary>
        protected virtual void ErrorOccured(AsyncSocketErrorEventArgs e)
        {
            if (this.OnError != null)
            {
                OnError(this, e);

                if (bNetErrorFlag == false)
                {
                    bNetErrorFlag = true;
                }
            }
        }

        protected virtual void Connected(AsyncSocketConnectionEventArgs e)
        {
            if (this.OnConnect != null)
            {
                OnConnect(this, e);
            }
        }
        
        protected virtual void Closed(AsyncSocketConnectionEventArgs e)
        {
            if (this.OnClose != null)
            {
                OnClose(this, e);
            }
        }

        protected virtual void Send(AsyncSocketSendEventArgs e)
        {
            if (this.OnSend != null)
            {
                OnSend(this, e);
            }
        }

        /// <summary>
        /// Copies the first received bytes of recvbuffer into the ring buffer. A full ring buffer
        /// makes PutData throw a SocketException that propagates to the calling receive callback.
        /// </summary>
        protected virtual void Received(ulong received)
        {
            packetBuffer.PutData(recvbuffer, received);
        }

        public AsyncSocketEvent()
        {
            recvbuffer      = new byte[_PACKET_MTU];
            packetBuffer    = new CPacketBuffer();
        }

        /// <summary>
        /// Public and never cleared in the shown code, so once set it stays true for this object.
        /// </summary>
        public bool             bNetErrorFlag       = false;
        protected byte[]        recvbuffer;
        public  CPacketBuffer   packetBuffer;

        protected AsyncCallback receiveHandler      = null;
        protected AsyncCallback sendHandler         = null;
    }

    /// <summary>
    /// TCP client. m_Socket is the socket created by connect or connectEx, and conn is the same
    /// socket stored by ConnectCallBack once the connection completes. Receive, Send and Close act
    /// on conn, so they depend on a connect having finished first.
    /// </summary>
    public class TCPManager : AsyncSocketEvent
    {
        private System.Net.Sockets.Socket m_Socket;
        private System.Net.Sockets.Socket conn;

        /// <summary>
        /// Connect timeout used by connect, in seconds: 20.
        /// </summary>
        private double m_dbtimeoutSecond;

        public TCPManager()
        {
            m_dbtimeoutSecond = 20.0;
            m_Socket = null;
            receiveHandler  = new AsyncCallback(this.OnReceiveCallBack);
            sendHandler     = new AsyncCallback(this.OnSendCallBack);
        }

        /// <summary>
        /// Blocking connect: it starts BeginConnect and waits up to m_dbtimeoutSecond for the
        /// attempt to finish. A true result only means the attempt completed in time. Success or
        /// refusal is decided in ConnectCallBack and reported through OnConnect or OnError, so
        /// callers should rely on those events or on isConnected.
        /// </summary>
        public bool connect(IPAddress ServrIP, Int32 port)
        {
            try
            {
                m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                m_Socket.NoDelay = true;

                for (;;)
                {
                    IAsyncResult asyncConnect = m_Socket.BeginConnect(ServrIP, port, ConnectCallBack, m_Socket);
                    // On timeout the socket is closed and false is returned without raising
                    // OnError.
                    if (!asyncConnect.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(this.m_dbtimeoutSecond)))
                    {
                        SolteZo.CSolteZo.DebugLog("begin connect time out");
                        m_Socket.Close();
                        return false;
                    }

                    if (true == asyncConnect.IsCompleted)
                    {
                        break;
                    }
                }
            }
            catch (System.Net.Sockets.SocketException se)
            {
                SolteZo.CSolteZo.DebugLog(se.ErrorCode + " : " + se.Message);
                return false;
            }
            catch (ObjectDisposedException se)
            {
                SolteZo.CSolteZo.DebugLog("socket closed : " + se.Message);
                return false;
            }
            catch (Exception se)
            {
                SolteZo.CSolteZo.DebugLog("connection fail : " + se.Message);

                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
                return false;
            }

            return true;
        }

        public bool isConnected
        {
            get
            {
                if (null != m_Socket)
                    return m_Socket.Connected;
                return false;
            }
        }

        /// <summary>
        /// Non-blocking connect: it returns true as soon as the attempt has started, and the result
        /// arrives later only through OnConnect or OnError from ConnectCallBack.
        /// </summary>
        public bool connectEx(IPAddress ServrIP, Int32 port)
        {
            try
            {
                m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                m_Socket.NoDelay = true;
                m_Socket.BeginConnect(ServrIP, port, ConnectCallBack, m_Socket);
            }
            catch (System.Net.Sockets.SocketException se)
            {
                SolteZo.CSolteZo.DebugLog(se.ErrorCode + " : " + se.Message);
                return false;
            }
            catch (ObjectDisposedException se)
            {
                SolteZo.CSolteZo.DebugLog("socket closed : " + se.Message);
                return false;
            }
            catch (Exception se)
            {
                SolteZo.CSolteZo.DebugLog("fail : " + se.Message);

                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Completion for both connect paths. It publishes the socket as conn and posts the first
        /// receive before raising OnConnect, so the receive loop is already running when handlers
        /// start sending. An InvalidOperationException is swallowed without any event.
        /// </summary>
        private void ConnectCallBack(IAsyncResult ar)
        {
            try
            {
                Socket socket = (Socket)ar.AsyncState;
                socket.EndConnect(ar);

                conn = socket;
                this.Receive();
                AsyncSocketConnectionEventArgs asyncConnect = new AsyncSocketConnectionEventArgs();
                Connected(asyncConnect);
            }
            catch (ObjectDisposedException se)
            {
                SolteZo.CSolteZo.DebugLog("socket closed : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (System.Net.Sockets.SocketException se)
            {
                SolteZo.CSolteZo.DebugLog("fail (SocketException) : " + se.Message);

                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
            catch (Exception se)
            {
                SolteZo.CSolteZo.DebugLog("fail (Exception) : " + se.Message);

                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
        }

       

        /// <summary>
        /// Graceful close of conn: it shuts down both directions and starts an asynchronous
        /// disconnect whose completion closes the socket and raises OnClose. conn is cleared right
        /// away whether or not these steps threw, so a second call returns early. A non-socket
        /// exception sets bNetErrorFlag directly instead of raising OnError.
        /// </summary>
        public void Close()
        {
            try
            {
                System.Net.Sockets.Socket socket = conn;
                if (null == socket)
                    return;

                socket.Shutdown(SocketShutdown.Both);

                socket.BeginDisconnect(false, OnCloseCallBack, socket);
            }
            catch (System.Net.Sockets.SocketException se)
            {
                SolteZo.CSolteZo.DebugLog("socket exception " + se.ErrorCode + " : " + se.Message);
            }
            catch (ObjectDisposedException se)
            {
                SolteZo.CSolteZo.DebugLog("socket closed : " + se.Message);
            }
            catch (Exception se)
            {
                SolteZo.CSolteZo.DebugLog("exception : " + se.Message);
                bNetErrorFlag = true;
            }
            conn = null;
        }

        /// <summary>
        /// Synchronous shutdown, disconnect and close that raises no events. Socket and general
        /// exceptions are ignored. An InvalidOperationException returns before conn is cleared,
        /// leaving the old reference in place.
        /// </summary>
        public void CloseForTerminate()
        {
            SolteZo.CSolteZo.DebugLog(string.Empty);

            try
            {
                System.Net.Sockets.Socket socket = conn;
                if (null != socket)
                {
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Disconnect(false);
                    socket.Close();
                }
            }
            catch (ObjectDisposedException se)
            {
                SolteZo.CSolteZo.DebugLog("socket closed : " + se.Message);
            }
            catch (System.InvalidOperationException)
            {
                return;
            }
            catch (System.Net.Sockets.SocketException)
            {
            }
            catch (Exception)
            {
            }

            SolteZo.CSolteZo.DebugLog("Done ... ");
            conn = null;
        }

        /// <summary>
        /// Ends the disconnect started by Close and closes the socket. Every outcome except
        /// InvalidOperationException raises OnClose, so subscribers still hear of the close when
        /// the disconnect itself failed.
        /// </summary>
        private void OnCloseCallBack(IAsyncResult ar)
        {
            try
            {
                System.Net.Sockets.Socket socket = (System.Net.Sockets.Socket)ar.AsyncState;
                socket.EndDisconnect(ar);
                socket.Close();

                AsyncSocketConnectionEventArgs asyncConnect = new AsyncSocketConnectionEventArgs();
                Closed(asyncConnect);
            }
            catch (ObjectDisposedException se)
            {
                SolteZo.CSolteZo.DebugLog("socket closed : " + se.Message);

                AsyncSocketConnectionEventArgs asyncConnect = new AsyncSocketConnectionEventArgs();
                Closed(asyncConnect);
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (System.Net.Sockets.SocketException se)
            {
                SolteZo.CSolteZo.DebugLog(se.ErrorCode + " : " + se.Message);

                AsyncSocketConnectionEventArgs asyncConnect = new AsyncSocketConnectionEventArgs();
                Closed(asyncConnect);
            }
            catch (Exception se)
            {
                SolteZo.CSolteZo.DebugLog("exception : " + se.Message);

                AsyncSocketConnectionEventArgs asyncConnect = new AsyncSocketConnectionEventArgs();
                Closed(asyncConnect);
            }
        }

        /// <summary>
        /// Same steps as OnCloseCallBack but raises no OnClose, logging only. An
        /// InvalidOperationException returns before the final log line.
        /// </summary>
        private void OnCloseCallBackForTerminate(IAsyncResult ar)
        {
            SolteZo.CSolteZo.DebugLog(string.Empty);

            try
            {
                System.Net.Sockets.Socket socket = (System.Net.Sockets.Socket)ar.AsyncState;
                socket.EndDisconnect(ar);
                socket.Close();
            }
            catch (ObjectDisposedException se)
            {
                SolteZo.CSolteZo.DebugLog("socket closed : " + se.Message);
            }
            catch (System.InvalidOperationException)
            {
                return;
            }
            catch (System.Net.Sockets.SocketException se)
            {
                SolteZo.CSolteZo.DebugLog(se.ErrorCode + " : " + se.Message);
            }
            catch (Exception)
            {
            }

            SolteZo.CSolteZo.DebugLog("Done ...");
        }

        /// <summary>
        /// Posts one receive into the whole 81920-byte recvbuffer on conn. If conn is null, the
        /// resulting exception falls to the last clause and is reported through OnError.
        /// </summary>
        public void Receive()
        {
            try
            {
                conn.BeginReceive(recvbuffer, 0, recvbuffer.Length, 0, receiveHandler, conn);
            }
            catch (System.Net.Sockets.SocketException se)
            {
                SolteZo.CSolteZo.DebugLog(se.ErrorCode + " : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
            catch (ObjectDisposedException se)
            {
                SolteZo.CSolteZo.DebugLog("socket closed : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
            catch (Exception se)
            {
                SolteZo.CSolteZo.DebugLog("exception : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
             
        }

        /// <summary>
        /// Drives the TCP receive loop: each completed read is copied into packetBuffer and then a
        /// new read is posted. Any exception, including a full ring buffer from Received, ends the
        /// loop because no new receive is posted. Interrupted socket errors and
        /// InvalidOperationException end it silently, without OnError.
        /// </summary>
        private void OnReceiveCallBack(IAsyncResult ar)
        {
            try
            {
                Socket socket = (Socket)ar.AsyncState;
                int bytesRead = socket.EndReceive(ar);

                if (bytesRead > 0)
                {
                    // Logs only, without changing the flow, when bytes 4 and 5 of recvbuffer match
                    // either of two fixed pairs.
                    if ((recvbuffer[4] == 0x16 && recvbuffer[5] == 0x06) == true ||
                              (recvbuffer[4] == 0x1A && recvbuffer[5] == 0x06) == true)
                    {
                        SolteZo.CSolteZo.DebugLog("nt leave or nt playend");
                    }

                    // The copy must come before the next receive is posted, because both use the
                    // same recvbuffer, and a new read could otherwise overwrite bytes not yet
                    // copied.
                    Received((ulong)bytesRead);
                    Receive();
                }
                else
                {
                    SolteZo.CSolteZo.DebugLog("fail bytesRead => " + bytesRead + " will disconnect");

                    System.Net.Sockets.SocketException asyncReceiveerror = new System.Net.Sockets.SocketException(11004);
                    AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(asyncReceiveerror);
                    ErrorOccured(asyncError);

                }
            }
            catch (ObjectDisposedException se)
            {
                SolteZo.CSolteZo.DebugLog("socket closed : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
            catch(System.InvalidOperationException)
            {
            }
            catch (System.Net.Sockets.SocketException se)
            {
                if (se.ErrorCode == (int)System.Net.Sockets.SocketError.Interrupted)
                {
                    return;
                }

                SolteZo.CSolteZo.DebugLog("socket exception " + se.ErrorCode + " " + se.Message);

                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
            catch (Exception se)
            {
                SolteZo.CSolteZo.DebugLog("system exception " + se.GetType() + " " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
        }

        /// <summary>
        /// Queues pData for sending and returns true once BeginSend is accepted. The bytes actually
        /// sent arrive later in OnSend, so true does not mean delivered. The null and Connected
        /// checks use m_Socket while the send itself uses conn.
        /// </summary>
        public bool Send(byte[] pData)
        {
            try
            {
                Socket socket = conn;

                if (null == pData || null == m_Socket)
                    return false;

                if( m_Socket.Connected == false )
                    return false;

                socket.BeginSend(pData, 0, pData.Length, 0, sendHandler, socket);
            }
            catch (SocketException se)
            {
                SolteZo.CSolteZo.DebugLog("socket exception\n" + se.ErrorCode + " : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
                return false;
            }
            catch (ObjectDisposedException se)
            {
                SolteZo.CSolteZo.DebugLog("socket closed : " + se.Message);

                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);

                return false;
            }
            catch (Exception se)
            {
                SolteZo.CSolteZo.DebugLog("exception : " + se.Message);

                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ends the send and reports the byte count. this.Send with event args resolves to the base
        /// class's event raiser, not the byte[] overload above.
        /// </summary>
        private void OnSendCallBack(IAsyncResult ar)
        {
            try
            {
                Socket socket = (Socket)ar.AsyncState;
                int byteSend = socket.EndSend(ar);

                AsyncSocketSendEventArgs asyncSend = new AsyncSocketSendEventArgs(byteSend);
                this.Send(asyncSend);
            }
            catch (System.Net.Sockets.SocketException se)
            {
                SolteZo.CSolteZo.DebugLog("socket exception " + se.ErrorCode + " : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
            catch (ObjectDisposedException se)
            {
                SolteZo.CSolteZo.DebugLog("socket closed : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
            catch (Exception se)
            {
                SolteZo.CSolteZo.DebugLog("exception : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
        }
    }

    /// <summary>
    /// UDP client. connect binds a local socket and remembers the server endpoint, and that
    /// endpoint is rebuilt for every SendTo and receive. Received datagrams are appended to the
    /// same ring buffer as a plain byte stream, so boundaries between datagrams are not kept in
    /// packetBuffer.
    /// </summary>
    public class UDPManager : AsyncSocketEvent
    {
        private System.Net.Sockets.Socket m_Socket;
        IPAddress ServerIP;
        int port;

        public UDPManager()
        {
            m_Socket = null;
            receiveHandler = new AsyncCallback(this.OnReceiveCallBack);
            sendHandler = new AsyncCallback(this.OnSendCallBack);
        }

        /// <summary>
        /// No connection is made. The socket is bound to any local address with port 0 so the
        /// system picks a free port, and the first ReceiveFrom is posted. Interrupted errors return
        /// false silently. Other socket errors raise OnError but still fall through to return true.
        /// </summary>
        public bool connect(IPAddress ServerIP, Int32 port)
        {
            try
            {
                this.ServerIP = ServerIP;
                this.port = port;
                m_Socket = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                m_Socket.Bind(new IPEndPoint(IPAddress.Any, 0));

                this.ReceiveFrom();
            }
            catch (SocketException se)
            {
                SolteZo.CSolteZo.DebugLog("socket exception : " + se.ErrorCode + " " + se.Message);
                if (se.ErrorCode == (int)System.Net.Sockets.SocketError.Interrupted)
                {
                    return false;
                }

                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }

            return true;
        }

        /// <summary>
        /// Closes the socket and raises OnClose at once on the calling thread. m_Socket is not
        /// cleared, so later calls still find it non-null.
        /// </summary>
        public void Close()
        {
            if (null == m_Socket)
            {
                return;
            }

            try
            {
                this.m_Socket.Close();
                AsyncSocketConnectionEventArgs asyncConnect = new AsyncSocketConnectionEventArgs();
                Closed(asyncConnect);
            }
            catch (ObjectDisposedException se)
            {
                SolteZo.CSolteZo.DebugLog("socket closed : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
            catch (SocketException se)
            {
                SolteZo.CSolteZo.DebugLog("socket exception\n" + se.ErrorCode + " : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
        }

        /// <summary>
        /// Closes the socket without raising any events and ignores disposal and socket errors.
        /// </summary>
        public void CloseForTerminate()
        {
            if (null == m_Socket)
            {
                return;
            }

            try
            {
                this.m_Socket.Close();
            }
            catch (ObjectDisposedException)
            {
            }
            catch (SocketException)
            {
            }
        }

        /// <summary>
        /// Posts one receive into recvbuffer. The endpoint is passed by reference as
        /// BeginReceiveFrom requires and is built fresh from ServerIP and port.
        /// </summary>
        public void ReceiveFrom()
        {
            try
            {
                EndPoint tempRemotePoint = new IPEndPoint(ServerIP, port);

                m_Socket.BeginReceiveFrom(recvbuffer, 0, recvbuffer.Length, 0, ref tempRemotePoint, receiveHandler, m_Socket);
            }
            catch (ObjectDisposedException se)
            {
                SolteZo.CSolteZo.DebugLog("socket closed : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
            catch (Exception se)
            {
                SolteZo.CSolteZo.DebugLog("exception ... : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
        }

        /// <summary>
        /// Receive loop for UDP. Unlike TCP, a zero-byte datagram is skipped and the loop
        /// continues, because only exceptions stop it. The copy through Received happens before
        /// ReceiveFrom reposts into the same array.
        /// </summary>
        private void OnReceiveCallBack(IAsyncResult ar)
        {
            try
            {
                Socket socket = (Socket)ar.AsyncState;
                EndPoint tempRemotePoint = new IPEndPoint(ServerIP, port);
                // Ends the receive on m_Socket rather than on the socket passed as state, which is
                // the same object when the receive came from ReceiveFrom.
                int bytesRead = m_Socket.EndReceiveFrom(ar, ref tempRemotePoint);

                if (bytesRead > 0)
                {
                    Received((ulong)bytesRead);
                }

                this.ReceiveFrom();
            }
            catch (ObjectDisposedException se)
            {
                SolteZo.CSolteZo.DebugLog("socket closed : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (SocketException se)
            {
                if (se.ErrorCode == (int)System.Net.Sockets.SocketError.Interrupted)
                {
                    return;
                }

                SolteZo.CSolteZo.DebugLog("socket exception\n " + se.ErrorCode + " " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
        }

        /// <summary>
        /// Queues one datagram of pData to the stored server endpoint and returns true once
        /// BeginSendTo accepts it. If connect was never called, m_Socket is null and the resulting
        /// exception is reported through OnError with a false result, without a log line.
        /// </summary>
        public bool SendTo(byte[] pData)
        {
            try
            {
                if (null == pData)
                    return false;

                IPEndPoint tempRemotePoint = new IPEndPoint(ServerIP, port);

                m_Socket.BeginSendTo(pData, 0, pData.Length, SocketFlags.None, tempRemotePoint, sendHandler, m_Socket);
            }
            catch (ObjectDisposedException se)
            {
                SolteZo.CSolteZo.DebugLog("socket closed : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
                return false;
            }
            catch (Exception se)
            {
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ends the datagram send and raises OnSend with the byte count through the base class's
        /// event raiser.
        /// </summary>
        private void OnSendCallBack(IAsyncResult ar)
        {
            try
            {
                Socket socket = (Socket)ar.AsyncState;
                int byteSend = socket.EndSendTo(ar);
                AsyncSocketSendEventArgs asyncSend = new AsyncSocketSendEventArgs(byteSend);
                this.Send(asyncSend);
            }
            catch (ObjectDisposedException se)
            {
                SolteZo.CSolteZo.DebugLog("socket closed : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (SocketException se)
            {
                SolteZo.CSolteZo.DebugLog("socket exception\n" + se.ErrorCode + " : " + se.Message);
                AsyncSocketErrorEventArgs asyncError = new AsyncSocketErrorEventArgs(se);
                ErrorOccured(asyncError);
            }
        }
    }
}
