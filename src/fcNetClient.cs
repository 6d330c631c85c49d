/*
 * Maintains one TCP connection to a server. Open resolves the host and starts an asynchronous
 * connect. ConnectCallback sets up the stream and posts the first read, and ReadCallback, on a
 * socket callback thread, splits incoming bytes into framed packets and queues them under
 * _lockResult. Dispatch, called once per frame from the main loop, drains that queue into game
 * messages and runs the load-balancer connect timeout. SendPacket stamps the length and a fresh
 * key into each outgoing header before writing, and every failure goes through NetClose, which
 * tears the socket down and leaves a close reason for the owner to report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

public class fcNetClient
{
		// Received message queue.
	private struct fcNetReceiveResult
	{
		public int m_iType;
		public byte[] m_Data;
		
		public fcNetReceiveResult(int t, byte[] d)
		{
			m_iType = t;
			m_Data	= d;
		}
	}

	
	private fcE_NET_TYPE            _netType;       
	private IPAddress[]				_addresses; 	
	private int						_port;			
	private TcpClient				_clientSocket;	
	private NetworkStream			_networkStream; 
	private byte[]					_readBuffer;
	private fcE_NetCloseReason      _netCloseReason;
	/// <summary>
	/// Size of the read buffer and of the socket receive buffer; the queue of unparsed bytes holds
	/// twice this, 16384 bytes.
	/// </summary>
	private static readonly int		BUFFER_SIZE = 8192;   
	/// <summary>
	/// Every frame starts with five header bytes: SendPacket writes the length into bytes 0 and 1
	/// and the key into byte 4, and the body begins at index 5.
	/// </summary>
	private static readonly int		HEADER_SIZE = 5; 
		
	// Bytes received from the server that are not yet parsed.
	private fcCircularBuffer          _receiveQueue = new fcCircularBuffer(BUFFER_SIZE * 2); 
	
	// Server receive data queue.
	private Queue<fcNetReceiveResult> _resultQueue = new Queue<fcNetReceiveResult>();
	/// <summary>
	/// Guards _resultQueue, which ReadCallback fills from a socket thread while Dispatch empties it
	/// on the main thread.
	/// </summary>
	private object _lockResult = new object();

	// Connection flag.
	private bool _isConnected;
	/// <summary>
	/// Set only for load-balancer connects; while true, Dispatch counts _connectionTime down from
	/// 10 seconds and closes with ConnectionTimeout at zero. ConnectCallback and NetClose clear it.
	/// </summary>
	private bool _isCheckConectionTimeout;
	private float _connectionTime;

	
	/// <summary>
	/// Updated for every packet Dispatch hands on, so it marks when the last server message was
	/// processed rather than when its bytes arrived.
	/// </summary>
	public System.DateTime _receiveTime = DateTime.Now;
	
	public fcNetClient(fcE_NET_TYPE type)
	{
        _netType = type;
	}

    public fcE_NetCloseReason netCloseReason { get { return _netCloseReason; } set { _netCloseReason = value; } }
    public DateTime receiveTime { get { return _receiveTime; } }
	public bool isConnected { get { return _isConnected; } }

	/// <summary>
	/// Collection closes any socket still open through the same NetClose path.
	/// </summary>
	~fcNetClient()
	{
		NetClose();
	}
	
	/// <summary>
	/// Any previous connection is closed first, which also resets the login step and both queues.
	/// Returns false only when DNS resolution throws; true means the connect has started, and
	/// ConnectCallback later reports success through isConnected and the login step.
	/// </summary>
	public bool Open(string hostNameOrAddress, int port, bool isConnectGameServer)
	{
		NetClose();
		
		_port = port;
		
		try
		{
			// DNS IP.
			_addresses = Dns.GetHostAddresses(hostNameOrAddress);
		}
		catch(Exception ex)
		{
			NetClose(fcE_NetCloseReason.OpenException, ex.Message);
			return false;
		}	
		
		// Start async connect.
		return Connect(isConnectGameServer);
	}
	
	/// <summary>
	/// Replaces any existing socket and stream, then starts BeginConnect against every resolved
	/// address; isConnectGameServer travels as the async state so ConnectCallback can choose the
	/// next login step.
	/// </summary>
	private bool Connect(bool isConnectGameServer)
	{
		if (_clientSocket != null)
		{
			_clientSocket.Close();
		}
		if (_networkStream != null)
		{
			_networkStream.Close();
			_networkStream = null;
		}
		
		// The socket is created for IPv6 as soon as any resolved address is IPv6, since a default
		// TcpClient is IPv4 and could not reach those addresses.
		if (isIPv6Network())
		{
			_clientSocket   = new TcpClient(AddressFamily.InterNetworkV6);
		}
		else
		{
			_clientSocket   = new TcpClient();
		}
		// Disables Nagle's algorithm so small packets go out at once.
		_clientSocket.NoDelay = true;

        if (_netType == fcE_NET_TYPE.LoadBalancer)
        {
            _isCheckConectionTimeout = true;
            _connectionTime = 10f;
        }
		_clientSocket.BeginConnect(_addresses, _port, ConnectCallback, isConnectGameServer);
		
		return true;
	}
	
	/// <summary>
	/// Called from socket threads as well as the main thread. A reason other than None is logged to
	/// the net manager's error list under its lock. The reason is stored near the end so the
	/// manager's _CheckNetError sees it on its next Update and shows the disconnect message;
	/// closing with None leaves nothing to report.
	/// </summary>
	public void NetClose(fcE_NetCloseReason reason = fcE_NetCloseReason.None, string strErrorString = "")
	{
		_isCheckConectionTimeout = false;
		_connectionTime = 0f;

        if (reason != fcE_NetCloseReason.None)
        {
            lock (fcNetManager.Instance._error_lock)
            {
                fcNetManager.Instance._error_list.Add("NetClose - disconnect step(" + reason.ToString() + ") error : " + strErrorString);
            }
        }

        fcGameManager.loginStep = fcGameManager.LoginStep.Wait;

		_isConnected = false;
		
		try
		{
			if(_clientSocket != null)
			{
				if(_networkStream != null)
				{
					_networkStream.Close();
					_networkStream = null;
				}
				_clientSocket.Close();
				_clientSocket = null;
			}
		}
		catch(Exception e)
		{
			lock (fcNetManager.Instance._error_lock)
			{
                fcNetManager.Instance._error_list.Add("Net Error2 - Close : " + e.Message);
			}
		}
		
		// Drops packets parsed but not yet dispatched and any partial frame bytes, so nothing from
		// this connection carries into the next.
		_resultQueue.Clear();
		_netCloseReason = reason;
		_receiveQueue.Reset();
	}
	
	
	public void Send(byte[] bytes)
	{
		SendPacket(bytes);
	}
	
	/// <summary>
	/// Changes the caller's array in place and writes it as is, so packet must already reserve the
	/// five header bytes and must not be reused before the asynchronous write completes.
	/// </summary>
	protected void SendPacket(byte[] packet)
	{
		Int32 size = packet.Length;
		// Bytes 0 and 1 get the total length, header included, cast to ushort, so a packet of
		// 65536 bytes or more gets a wrapped size.
		byte[] tmp = BitConverter.GetBytes((ushort)size);
		Array.Copy(tmp, 0, packet, 0, tmp.Length);
		
		System.Random rand = new System.Random();
		// The new key lies between 1 and 254 inclusive, since Next excludes its upper bound.
		byte rand_key = Convert.ToByte(rand.Next(1, 255));
		// The body may already carry the key written by PacketToByte: swap it for the new one.
		byte xor_key = (byte)(rand_key ^ packet[HEADER_SIZE - 1]);
		// Only the first byte of the short is copied into byte 4 of the header.
		byte[] key = BitConverter.GetBytes(Convert.ToInt16(rand_key));
		Array.Copy(key, 0, packet, HEADER_SIZE - 1, 1);

		// If the old key byte was 7 and the new key is 20, xor_key is 19, and a body byte b stored
		// as b^7 becomes b^7^19 = b^20, so the body ends up masked by the key now in byte 4.
		// Header bytes 2 and 3 are left untouched.
		for (int i = HEADER_SIZE; i < size; i++)
		{
			packet[i] ^= xor_key; 
		}
		
		try
		{
            // Any throw here, including a null stream when called before the connect finishes,
            // ends in NetClose.
            _networkStream.BeginWrite(packet, 0, packet.Length, new AsyncCallback(WriteCallback), null);
		}
		catch(ObjectDisposedException e0)
		{
            NetClose(fcE_NetCloseReason.PacketObjectDisposedException, e0.Message);
		}
		catch(Exception e)
		{
            NetClose(fcE_NetCloseReason.PacketWriteException, e.Message);
		}
	}
	
	/// <summary>
	/// Completes a write; a null stream means the connection was closed meanwhile, and the result
	/// is ignored.
	/// </summary>
	private void WriteCallback(IAsyncResult result)
	{
		try
		{
			if(_networkStream == null)
			{
				return;
			}
			
			_networkStream.EndWrite(result);
		}
		catch(ObjectDisposedException e0)
		{
            NetClose(fcE_NetCloseReason.PacketObjectDisposedException, e0.Message);
		}
		catch(Exception e)
		{
            NetClose(fcE_NetCloseReason.PacketEndWriteException, e.Message);
		}
	}
	
	/// <summary>
	/// Runs on a socket thread. A disposed socket means NetClose already ran, so only the login
	/// step is reset; any other connect failure closes with SocketEndConnectException, which the
	/// manager reports as a failure to connect.
	/// </summary>
	private void ConnectCallback(IAsyncResult result)
	{
		_isCheckConectionTimeout = false;

		if(_clientSocket == null)
		{
            NetClose(fcE_NetCloseReason.TcpClientIsNull);
            fcGameManager.loginStep = fcGameManager.LoginStep.Wait;

			return;
		}
		
		try
		{
			_clientSocket.EndConnect(result);
		}
		catch(ObjectDisposedException)
		{
            fcGameManager.loginStep = fcGameManager.LoginStep.Wait;
			return;
		}
		catch(Exception e1)
		{
            NetClose(fcE_NetCloseReason.SocketEndConnectException, e1.Message);
            fcGameManager.loginStep = fcGameManager.LoginStep.Wait;
			return;
		}
		
		_clientSocket.ReceiveBufferSize = BUFFER_SIZE;
		_networkStream = _clientSocket.GetStream();
		
		// The same array is kept in _readBuffer and passed as the async state, letting
		// ReadCallback tell reads of this connection from those of an earlier one.
		byte[] buffer = _readBuffer = new byte[_clientSocket.ReceiveBufferSize];
        _networkStream.BeginRead(buffer, 0, buffer.Length, new AsyncCallback(ReadCallback), buffer);
		// isConnected becomes true only after the first read is posted.
		_isConnected = true;
		
		// A game-server connect moves the login step to CheckLogin; any other connect moves it to
		// Login.
		bool is_connect_game_server = (bool)result.AsyncState;
		if (is_connect_game_server)
		{
			fcGameManager.loginStep = fcGameManager.LoginStep.CheckLogin;
		}
		else
		{
			fcGameManager.loginStep = fcGameManager.LoginStep.Login;
		}
	}
	
	/// <summary>
	/// Runs on a socket thread for each completed read and posts the next read itself, keeping one
	/// read outstanding per connection.
	/// </summary>
	private void ReadCallback(IAsyncResult result)
	{	
		int bytes = 0;
		try
		{
			// A read started on a connection that has since been replaced is not this stream's.
			if(_networkStream == null || result.AsyncState != _readBuffer)
			{
				return;
			}
			
			bytes = _networkStream.EndRead(result);
		}
		catch(ObjectDisposedException)
		{
			return;
		}
		catch(Exception e)
		{
            NetClose(fcE_NetCloseReason.PacketEndReadException, e.Message);
			return;
		}
		
		// Zero bytes means the server closed the connection; it is reported only if the client
		// still considered itself connected.
		if(bytes == 0)
		{
			if(true == isConnected)
            {
                NetClose(fcE_NetCloseReason.PacketReadCountZero);
            }
			return;
		}
		
		byte[] buffer = result.AsyncState as byte[];
		
		try
		{
            // Raw bytes accumulate in _receiveQueue, so a frame split across reads and several
            // frames arriving in one read are handled alike.
            _receiveQueue.Write(buffer, bytes);

            // Each pass takes out one complete frame. The header is taken with ReadOnly, and the
            // body is read only once Size reaches body_size; otherwise the remaining bytes wait
            // for the next read.
            while (true)
            {
                if (_receiveQueue.Size < HEADER_SIZE)
                {
                    break;
                }

                byte[] header_buffer = new byte[HEADER_SIZE];
                _receiveQueue.ReadOnly(header_buffer, HEADER_SIZE);

                fcPacketHeader header = new fcPacketHeader();
                header.Deserialize(header_buffer);

                if (_receiveQueue.Size < header.body_size)
                {
                    break;
                }

                byte[] body_buffer = new byte[header.body_size];
                _receiveQueue.Read(body_buffer, (int)header.body_size);

                fcNetReceiveResult result1 = new fcNetReceiveResult(header.type, body_buffer);

                lock (_lockResult)
                {
                    _resultQueue.Enqueue(result1);
                }
            }
        }
        catch (Exception e)
        {
            // Any failure while buffering or parsing closes the connection with
            // PacketReadException and stops the read loop.
            NetClose(fcE_NetCloseReason.PacketReadException, e.Message);
            return;
		}

        // The stream is copied to a local because NetClose on another thread can null the field at
        // any moment; a closed stream then throws ObjectDisposedException, which just ends the
        // read loop.
        NetworkStream stream = _networkStream;
        if (stream == null)
        {
            return;
        }

        try
        {
            stream.BeginRead(buffer, 0, buffer.Length, new AsyncCallback(ReadCallback), buffer);
        }
        catch (ObjectDisposedException)
        {
            return;
        }
	}
	
	/// <summary>
	/// Called each frame on the main thread. Returns true when the connect timed out, when there is
	/// no socket, or when at least one packet was dispatched, and false when connected with nothing
	/// waiting; the manager takes true as the signal to stop its response timer.
	/// </summary>
	public bool Dispatch()
	{
		if(_isCheckConectionTimeout)
		{
			_connectionTime -= fcGlobalObject.p_GlobalObject.p_delta_time;
			if (_connectionTime <= 0f)
			{
				NetClose(fcE_NetCloseReason.ConnectionTimeout);
				return true;
			}
		}

		if(_clientSocket == null)
		{
			return true;
		}
		
		if (_resultQueue.Count > 0)
		{
			// Packets are moved out under the lock and processed after it, so the read thread is
			// not held up while messages are built.
			List<fcNetReceiveResult> queue = new List<fcNetReceiveResult>();
			lock (_lockResult)
			{
				while (_resultQueue.Count > 0)
				{
					queue.Add(_resultQueue.Dequeue());
				}
			}

			if (queue.Count > 0)
			{
                // Any incoming packet counts as a keep-alive reply for the manager.
                fcNetManager.Instance.ResetReceiveKeepAliveTime();

				foreach (var info in queue)
				{
					this._receiveTime = System.DateTime.Now;
					
                    // Types that no handler recognises come back null and are dropped.
                    fcGameMessage msg = fcNetManager.FindPacketMessage((fcPacketType)info.m_iType);
                    if (msg != null)
                    {
                        msg.netType = _netType;
                        msg.SetData(info.m_Data);
                        
                        fcGameMessageManager.Instance.AddMessage(msg);
                    }
				}
                queue.Clear();
				return true;
			}
		}
		
		return false;
	}


	/// <summary>
	/// True when any resolved address is IPv6; false when none resolved.
	/// </summary>
	private bool isIPv6Network()
	{
		if(_addresses == null || _addresses.Length == 0)
		{
			return false;
		}
		
		foreach(IPAddress addr in _addresses)
		{
			if(addr.AddressFamily == AddressFamily.InterNetworkV6)
			{
				return true;
			}
		}
		
		return false;
	}
}
