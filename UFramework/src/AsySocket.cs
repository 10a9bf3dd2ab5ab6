/*
 * Keeps one TCP connection to a game server and turns its byte stream into messages tagged with an
 * id. ApplyConnect blocks the caller for up to eight seconds while connecting, and OnConnectFinish
 * then starts the first read. Each completed read is wrapped in a pooled receive handler for the
 * network manager's thread. OnReceiveFinish, given that read's result, copies the bytes out,
 * starts the next read and parses. Complete frames go to the receive action with pooled payload
 * arrays, which come back through RecycleBuffer. The state only becomes CONNECTED when the
 * server's first empty frame arrives, and Send writes nothing before that.
 */
using System;
using System.Net.Sockets;
using UnityEngine;
using System.Runtime.InteropServices;
using Assets.Scripts.Net;

public class AsySocket
{
	/// <summary>
	/// UNCONNECT until a connect starts, CONNECTING from BeginConnect until the first empty frame
	/// is parsed, then CONNECTED; CloseSocket returns it to UNCONNECT.
	/// </summary>
	private enum SocketStatus
	{
		UNCONNECT,
		CONNECTING,
		CONNECTED
	}

	private string m_address;
	private int m_port;
	private TcpClient m_connector = null;
	/// <summary>
	/// Target of every BeginRead, 8 KB. It is reused for each read, so its bytes must be copied out
	/// before the next read is started.
	/// </summary>
	private byte[] m_readBuffer;
	private byte[] m_copyBuffer;
	/// <summary>
	/// Holds partial frames between reads; ResetByteBuffer replaces it with a larger buffer when a
	/// read does not fit.
	/// </summary>
	private ByteBuffer m_receiveBuffer;
	private Action<string,int> m_connectAction;
	private Action<string,int> m_disconnectAction;
	private Action<short,byte[],int> m_receiveAction;
	private SocketStatus m_socketStatus;
	/// <summary>
	/// Pool for the per-read copies; they are taken in OnReceiveFinish and freed by the parser once
	/// their bytes are in m_receiveBuffer.
	/// </summary>
	private NetCacheAlloctor m_allocatorForNetThread;
	/// <summary>
	/// Pool for payload arrays handed to the receive action; they return through RecycleBuffer, and
	/// CloseSocket frees both pools.
	/// </summary>
	private NetCacheAlloctor m_allocatorForNetAndMain;
	IAsyncResult m_connectAsyncResult       = null;
	IAsyncResult m_readerAsyncResult        = null;
	
	public AsySocket()
	{
		m_readBuffer = new byte[1024 * 8];
		m_receiveBuffer = new ByteBuffer(1024 * 30, true);
		m_socketStatus = SocketStatus.UNCONNECT;
		m_allocatorForNetThread = new NetCacheAlloctor ();
		m_allocatorForNetThread.Init(512,32,32,10);
		
		m_allocatorForNetAndMain = new NetCacheAlloctor();
		m_allocatorForNetAndMain.Init(512,32,32,10);
	}
	
	internal void ApplyConnect(string address, int port, 
	                                              Action<string,int> connectAction,
	                                              Action<string,int> disconnectAction,
	                                              Action<short,byte[],int> receiveAction)
	{
		// A second call while a connect is pending or done is reported through the already stored
		// connect action (type 1 pending, 0 connected) and leaves the existing connection
		// untouched.
		if (m_socketStatus == SocketStatus.CONNECTING)
		{
			ConnectFinishCallback("重复连接",1);
			return;
		}
		else if (m_socketStatus == SocketStatus.CONNECTED)
		{
			ConnectFinishCallback("已经连接成功",0);
			return;
		}
		
		m_address = address;
		m_port = port;
		m_connectAction = connectAction;
		m_disconnectAction = disconnectAction;
		
		// GetConnector reuses a surviving TcpClient; CloseSocket and the exception path below set
		// it to null, so the next attempt builds a fresh one.
		m_connector = GetConnector(); 
		m_receiveAction = receiveAction;
		
		try
		{
			m_connectAsyncResult = m_connector.BeginConnect(m_address, m_port, null, null); 
			m_socketStatus = SocketStatus.CONNECTING;
			
			// Blocks the calling thread up to 8000 ms. On completion EndConnect runs synchronously
			// in OnConnectFinish; otherwise the timeout path closes the socket and reports type 1.
			if (m_connectAsyncResult.AsyncWaitHandle.WaitOne(8000, true)) 
			{ 
				OnConnectFinish(m_connectAsyncResult);
			}
			else 
			{
				AsyncConnectTimeout(m_connectAsyncResult, true);
				
			}
		}
		catch (Exception ex)
		{
			// An exception here, for example from BeginConnect, resets the state and reports type
			// 2, using the socket error code as the message when it is a SocketException.
			m_socketStatus = SocketStatus.UNCONNECT;
			if (m_connector != null)
				m_connector.Close();
			m_connector = null;
			
			SocketException socketEx = ex as SocketException;
			if (socketEx != null)
			{
				ConnectFinishCallback(socketEx.ErrorCode.ToString(),2);
			}
			else
			{
				ConnectFinishCallback("In Socket: connect to ! + SocketException is null",2);
			}
		}
	}
	
	private TcpClient GetConnector()
	{
		if (m_connector == null) {
			m_connector = new TcpClient (AddressFamily.InterNetwork);
		}
		return m_connector;
	}

	/// <summary>
	/// Acts only while the state is still CONNECTING, and closes the socket before reporting the
	/// timeout.
	/// </summary>
	private void AsyncConnectTimeout(object state, bool timedOut)
	{
		if (timedOut && (m_socketStatus == SocketStatus.CONNECTING))
		{
			try
			{
				IAsyncResult ar = state as IAsyncResult;
				if (ar != null)
				{
					CloseSocket();
					ConnectFinishCallback("连接服务器超时", 1);
				}
			}
			catch (Exception e)
			{
				ConnectFinishCallback("" + e, 2);
			}
		}
	}
	
	/// <summary>
	/// Called from the connect, read and close paths, so it can run on the thread that handled a
	/// read as well as on the caller of ApplyConnect or CloseSocket.
	/// </summary>
	internal void DisconnectCallback(string Error,int type)
	{
		if (m_disconnectAction != null)
		{
			m_disconnectAction(Error,type);
		}
	}
	
	/// <summary>
	/// Type 0 means success (a null message once the first empty frame arrives) or already
	/// connected. Type 1 is a refused or failed attempt without an exception, and type 2 is one
	/// that threw.
	/// </summary>
	internal void ConnectFinishCallback(string Error,int type)
	{
		if (m_connectAction != null)
		{
			m_connectAction(Error,type);
		}
	}
	
	/// <summary>
	/// content is null for frames with no payload. len, not the array's length, is the payload size
	/// the parser measured.
	/// </summary>
	internal void ReceiveDataCallback(short msgId, byte[] content,int len)
	{
		if (m_receiveAction != null)
		{
			MyDebug.Log (string.Format("AsySocket:ReceiveDataCallback, {0}, {1}, {2} ", msgId,content == null?0:content.Length, len));
			m_receiveAction(msgId, content,len);
		}
	}
	/// <summary>
	/// A successful EndConnect with Connected set only starts reading; the state stays CONNECTING
	/// until the parser sees the first empty frame.
	/// </summary>
	internal  void OnConnectFinish(IAsyncResult iar)
	{
		if(m_connector == null)
		{
			ConnectFinishCallback("异步连接回调回来时，client是null的",1);
			m_socketStatus = SocketStatus.UNCONNECT;
			return;
		}
		
		try
		{
			m_connector.EndConnect(iar);
		}
		catch (Exception e)
		{	
			SocketException se = e as SocketException;
			if (se != null)
			{
				ConnectFinishCallback(se.ErrorCode.ToString(),2);
			}
			else
			{
				ConnectFinishCallback("连接失败 且SocketException 为null",2);
			}
			
			m_socketStatus = SocketStatus.UNCONNECT;
			return;
		}
		
		if(!m_connector.Connected)
		{
			ConnectFinishCallback("异步连接失败: 未发生异常，但连接失败!",1);
			m_socketStatus = SocketStatus.UNCONNECT;
			return;
		}
		
		BeginReceiveAgain();
	}
	
	  
    /// <summary>
    /// A read of zero or fewer bytes means the peer closed the stream, so it reports and closes.
    /// Otherwise the bytes are copied into a pooled array before BeginReceiveAgain hands
    /// m_readBuffer to the next read, and parsing then overlaps that read.
    /// </summary>
    public void OnReceiveFinish(IAsyncResult ar)  
    {  
        int bytesToRead = 0;
		// A read started on a client that has since been closed or replaced is ignored.
		if (!object.ReferenceEquals(ar.AsyncState, m_connector))
			return;
		try 
		{
			if(m_connector != null && m_connector.Connected)
			{
				bytesToRead = m_connector.GetStream().EndRead(ar);
				if (bytesToRead <= 0)
				{
					DisconnectCallback("连接断开，原因是：m_connector.GetStream().EndRead(ar)返回：" + bytesToRead, 1);
					CloseSocket();
					return ;
				}

				byte[] buf = m_allocatorForNetThread.Alloc(bytesToRead);               
				Array.Copy(m_readBuffer, 0, buf, 0, bytesToRead);   

				BeginReceiveAgain();
				ParseNetPackageAndThrowMessage(buf,bytesToRead);
				
			}
			else 
			{
				DisconnectCallback("连接断开 m_connector != null && m_connector.Connected",1);
			}
		}
		catch (Exception e)
		{
			// EndRead can throw a SocketException directly or wrapped in another exception such as
			// IOException, so both levels are checked before closing.
			SocketException se = e as SocketException;
			if (se != null)
			{
				DisconnectCallback("m_connector.GetStream().EndRead 异常: SocketException-->"+ se.ErrorCode.ToString(),1);
			}
			else
			{
				se = e.InnerException as SocketException;
				if (se != null)
				{
					DisconnectCallback("连接异常断开错误码： "+ se.ErrorCode,2);
				}
				else
					DisconnectCallback("连接异常断开错误码：SocketException 为null ",2);
			}
			CloseSocket();
		}
        
    }
	
	
    /// <summary>
    /// Reports failure through the disconnect action without closing the socket.
    /// </summary>
    private void BeginReceiveAgain()
    {
		if (m_connector == null || !m_connector.Connected) 
		{
			DisconnectCallback("调用BeginReceive时，发现连接不存在！！",1);
			return;
		}
		
		try
		{
			// OnReceive runs when the read completes, normally on a thread-pool thread.
			m_readerAsyncResult = m_connector.GetStream().BeginRead (m_readBuffer, 0, m_readBuffer.Length, new AsyncCallback (OnReceive), m_connector);
		}
		catch(Exception e)
		{
			SocketException se = e as SocketException;
			if (se != null)
			{
				DisconnectCallback(se.ErrorCode.ToString(),2);
			}
			else
			{
				DisconnectCallback("m_connector.GetStream ( ).BeginRead 异常 + 并且SocketException 为null",2);
			}
		}
    }
	

	private void OnReceive(IAsyncResult ar)   
	{
		ThreadReceive(ar);
	}
	
	
	/// <summary>
	/// Moves the completion off the I/O callback: a pooled REQ_RECEIVE handler carries the result
	/// to the network manager's thread.
	/// </summary>
	private void ThreadReceive(IAsyncResult ar)
	{
		ReqReceiveDataHandler handler = HandlerCache.GetInstance().GetHandler(HandlerCache.HandlerType.REQ_RECEIVE) as ReqReceiveDataHandler;
		handler.SetParam(ar);
		Kernel<NetworkManager>.Instance().NotifyThread(handler);
	}
	
	/// <summary>
	/// Returns at once when already UNCONNECT, so calls from the read, timeout and caller paths
	/// close and free only once. notify adds a type 0 disconnect report for a close the caller
	/// asked for.
	/// </summary>
	internal void CloseSocket(bool notify = false)
	{
		
		if (m_socketStatus == SocketStatus.UNCONNECT) 
			return;
		
		m_socketStatus = SocketStatus.UNCONNECT;
		if (m_connector != null) 
		{
			if (m_readerAsyncResult != null) 
			{
				m_readerAsyncResult.AsyncWaitHandle.Close ();
				m_readerAsyncResult = null;
			}
			if (m_connector.Connected)
				m_connector.GetStream ().Close ();
			
			m_connector.Close ();
			m_connector = null;
		}
		
		m_allocatorForNetThread.FreeAll();
		m_allocatorForNetAndMain.FreeAll();
		if (notify)
		{
			DisconnectCallback("主动断开连接",0);
		}
	}

	/// <summary>
	/// Appends one read to m_receiveBuffer and extracts every complete frame. The 8-byte header
	/// holds the length byte hlen, one unused byte, a 16-bit total length tlen and a 32-bit seq.
	/// The tlen - hlen body is a 16-bit message id followed by the payload. For tlen 20 and hlen 8
	/// the body is 12 bytes: the id plus a 10-byte payload.
	/// </summary>
	private void ParseNetPackageAndThrowMessage(byte[] bytes, int bytesToRead)  
	{ 
		
		if (bytesToRead <= 0 || bytes == null)
		{
			Debug.LogError ("接受数据异常: bytesToRead <= 0 || bytes == null");
			return;
		}
		
		
		ByteBuffer buffer = m_receiveBuffer;
		if (bytesToRead > buffer.canUse())
		{
			buffer = ResetByteBuffer(bytesToRead);
		}
		
		buffer.put(bytes, 0, bytesToRead);
		
		// The read copy goes back to its pool as soon as its bytes are in the stream buffer.
		m_allocatorForNetThread.Free(bytes);
		while (true)
		{
			
			// Fewer than 8 bytes cannot hold a header, so they stay buffered for the next read.
			if(buffer.remaining() < 8)
			{
				//收到的内容小于8个时，无法知道头数据的情况，因而缓存buffer以待后续数据收齐判断,  正常情况无需扩容
				break;
			}
			
			
			byte hlen = buffer.readByte();
			buffer.readByte(); // toc 
			short tlen = buffer.readInt16();	
			buffer.readInt32(); // uint32_t seq
			
			// Rejects a frame whose total length cannot fit the buffer or whose header is under 8
			// bytes, then stops parsing this read.
			if(tlen > (buffer.maxSize() - hlen) || hlen <8)
			{
				
				Debug.LogError("接受数据异常, 数据长度超出限制:  tlen > buffer.maxSize ( ) - hlen + hlen < 8；");
				buffer.resetHead(8);
				break;
			}
			
			//心跳包，不处理
			if(tlen - hlen == 0)
			{
				
				// An empty body (tlen equal to hlen) completes the connection: it sets CONNECTED
				// and reports success with a null message. Once connected, empty frames are only
				// logged.
				if(m_socketStatus == SocketStatus.UNCONNECT || m_socketStatus == SocketStatus.CONNECTING)
				{
					byte[] tmp = null;
					buffer.readBytes(tmp,0,0);
					m_socketStatus = SocketStatus.CONNECTED;
					ConnectFinishCallback(null,0);
				}
				else
				{
					MyDebug.LogError("收到了异常的空包");
				}
				continue;
			}
			
			// When the body has not fully arrived, resetHead receives the 8 header bytes already
			// read and parsing waits for more data.
			if(buffer.remaining() < tlen - hlen)
			{
				buffer.resetHead(8);
				break;
			}
			
			short msgId = buffer.readInt16();

			// Subtracts the 2-byte id: tlen 10 with hlen 8 gives 0, a message with an id and no
			// payload.
			int len = tlen - hlen - 2 ;//id2 bytes

			// Reached when the body is shorter than the 2-byte id.
			if(len < 0)
			{
				Debug.LogError("消息长度不对，已经小于0了!!");
				break;
			}
			
			if (len == 0)
			{
				ReceiveDataCallback(msgId, null, len);
				
			}	
			else 
			{
				byte[] temp = null;
				temp = m_allocatorForNetAndMain.Alloc(len);//此内存移交主线程处理,待反序列化后回收
				
				buffer.readBytes (temp, 0, len);
				
				ReceiveDataCallback(msgId, temp,len);
			}
		
		}
	}

	/// <summary>
	/// The new capacity is twice the old maximum plus the read size, and buffered bytes are copied
	/// over. If maxSize reports 30720, an 8192-byte read grows it to 69632.
	/// </summary>
	internal ByteBuffer ResetByteBuffer(int len)
	{
		ByteBuffer buffer = new ByteBuffer(m_receiveBuffer.maxSize() * 2 + len, true);
		
		buffer.copyFrom(m_receiveBuffer);
		m_receiveBuffer = buffer;
		
		return m_receiveBuffer;
	}
	
	/// <summary>
	/// Reads the field once into a local, so a concurrent CloseSocket setting it to null cannot
	/// land between the two checks.
	/// </summary>
	public bool IsConnect()
	{
		TcpClient c = m_connector;
		return c != null && c.Connected;
	}
	
	internal void RecycleBuffer(byte[] buf)
	{
		m_allocatorForNetAndMain.Free(buf);
	}
	
	/// <summary>
	/// Writes synchronously on the caller's thread. Failures are only logged, with no disconnect
	/// report.
	/// </summary>
	internal void Send(byte[] buffer, int size)
	{
		if (m_socketStatus != SocketStatus.CONNECTED)
		{
			Debug.LogError("网络未连接:" + m_socketStatus);
			return;
		}
		
		if (m_connector == null || !m_connector.Connected)
		{
			Debug.LogError("m_connector == null || !m_connector.Connected: " + m_socketStatus);
			return;
		}
		
		try
		{
			m_connector.GetStream().Write(buffer, 0, size);
		}
		catch (Exception ex)
		{
			Debug.LogError("发送失败:  \n" + ex);
		}
	}

}
