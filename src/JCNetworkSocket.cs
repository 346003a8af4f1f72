/*
 * Runs a TCP client that queues outgoing packets and sends and receives one operation at a time
 * with SocketAsyncEventArgs. Each received packet goes to a registered parser and to the callback
 * waiting on its callback ID. Completion handling in Process only sets a state token on the event
 * args. Tick, on the main thread, drives the connect, update and close states and does all parsing
 * and callback work. Every payload after the header is XOR-scrambled with a keystream seeded from
 * the header. Timeouts close the socket, and a close finishes only after both pending operations
 * report back.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Registration record for one packet type: the packet instance that every received packet of that
/// type is read into, its serialized size, and the handler to call.
/// </summary>
public class JCParserInfo
{
	public JPPacket				m_Packet;
	public Int16				m_Size;
	public JCParserFunc			m_Func;
}

/// <summary>
/// A queued or pending request: the callback ID it was sent with, the packet, and the function to
/// call with the reply's error code.
/// </summary>
public class JCCallbackInfo
{
	public Int16				m_ID;
	public JPPacket				m_Packet;
	public JCCallbackFunc		m_Func;
}

public class JCNetworkSocket
{
	/// <summary>
	/// Value that Tick writes into m_iTryingConnectCount when a connect attempt times out.
	/// </summary>
	public static int			m_iAutoTryingCount = 3;
	/// <summary>
	/// Seconds a connect attempt may run before Tick closes it.
	/// </summary>
	public static float			m_fWaitConnectTime = 20.0f;

	/// <summary>
	/// Size of the receive buffer, and the largest packet size RecvComplete accepts.
	/// </summary>
	public const Int32			BUFFER_SIZE_MAX = 16384;

	private Socket				m_Socket;
	private ESocketState		m_SocketState;
	private SocketAsyncEventArgs m_RecvEventArgs;
	private float				m_RecvTime;
	private SocketAsyncEventArgs m_SendEventArgs;
	private float				m_SendTime;
	/// <summary>
	/// Last callback ID handed out; Send keeps it within 1 to 32767.
	/// </summary>
	private Int16				m_CallbackID;
	private float				m_UpdateTime;
	
	protected bool				m_bTryingConnect;
	protected int				m_iTryingConnectCount;
	protected float				m_fTryingConnectTime;

	protected bool				m_bTerminate;
	protected bool				m_bIsLoginSuccess;
	
	/// <summary>
	/// Parsers keyed by packet type.
	/// </summary>
	private Dictionary<Int16, JCParserInfo>		m_ParserDic = new Dictionary<Int16, JCParserInfo>();
	/// <summary>
	/// m_RecvList holds sent requests whose callbacks still wait for a reply; m_SendList holds
	/// packets not yet sent.
	/// </summary>
	private List<JCCallbackInfo> m_RecvList = new List<JCCallbackInfo>();
	private List<JCCallbackInfo> m_SendList = new List<JCCallbackInfo>();	
	/// <summary>
	/// Header length, taken from an empty base packet. The header is sent unscrambled, and the
	/// receive loop needs this many bytes before it can read a size.
	/// </summary>
	private int m_PacketHeaderSize = new JPPacket().Size();
	
	public JCNetworkSocket() 
	{
	}
	
	#region Parser
	/// <summary>
	/// The packet type is the value of the first public static field that GetFields returns for the
	/// packet class. Null arguments, types of 0 or less, and types already registered are refused
	/// with a warning, so the first registration of a type wins.
	/// </summary>
	public void Register(JPPacket packet, JCParserFunc func)
	{
		if(packet == null || func == null)
		{
            Debug.LogWarning(Time.realtimeSinceStartup + "]failed register - null");
			return;
		}
		
		Int16 Type = 0;
		FieldInfo[] Infos = packet.GetType().GetFields(BindingFlags.Public | BindingFlags.Static);
		if(Infos.Length > 0)
		{
			Type = (Int16)Infos[0].GetValue(packet);
		}
		
		if(Type <= 0)
		{
            Debug.LogWarning(Time.realtimeSinceStartup + "]failed register - packettype");
			return;			
		}
		
		JCParserInfo info = null;

		if(m_ParserDic.TryGetValue(Type, out info) == true)
		{
            Debug.LogWarning(Time.realtimeSinceStartup + "]already Register - " + Type);

			return;
		}
		
		info = new JCParserInfo();
		info.m_Packet = packet;
		info.m_Size = (Int16)packet.Size();
		info.m_Func = func;
		
		m_ParserDic.Add(Type, info);		
	}
	#endregion

	#region Crypt
	/// <summary>
	/// Header bytes are copied unchanged and summed into a one-byte seed. Each later byte is XORed
	/// with the next keystream byte, computed as seed*253+195 mod 256. Example: a header summing to
	/// 0 gives keystream bytes 195, then 122. Since the seed depends only on the unchanged header,
	/// running this twice restores the input, so send and receive share it. In-place calls work
	/// because each byte is read before it is written.
	/// </summary>
	public void Crypt(byte[] Dst, int DstOffset, byte[] Src, int SrcOffset, int Size)
	{
		byte Cipher = 0;
		int DstIdx = DstOffset;
		int SrcIdx = SrcOffset;
		
		for(int i = 0 ; i < m_PacketHeaderSize ; ++i)
		{
			Cipher += Src[SrcIdx];
			Dst[DstIdx] = Src[SrcIdx];
			DstIdx++;
			SrcIdx++;
		}
		
		for(int i = m_PacketHeaderSize ; i < Size ; ++i)
		{
			Cipher = (byte)((Cipher*253) + 195);
			Dst[DstIdx] = (byte)(Src[SrcIdx] ^ Cipher);
			DstIdx++;
			SrcIdx++;
		}
	}
	#endregion

	#region Event
	
	//메인쓰레드에서만 실행된다
	public void Tick()
	{
		// Runs at most once every 0.05 s of real time.
		if(m_UpdateTime > Time.realtimeSinceStartup)
		{
			return;
		}
		m_UpdateTime = Time.realtimeSinceStartup + 0.05f;
		
		if(m_Socket != null)
		{
			// A disconnected socket is released only once both operations are idle, that is, after
			// any operation aborted by Close has come back through Process. During a connect the
			// send args stay in Work, so the not-yet-connected socket is not released.
			if(m_Socket.Connected == false && (EIOState)m_RecvEventArgs.UserToken == EIOState.None && (EIOState)m_SendEventArgs.UserToken == EIOState.None)
			{
				CloseComplete();
				return;			
			}
		}
		
		switch(m_SocketState)
		{
			case ESocketState.Connect:
				OnConnect();
				break;
			case ESocketState.Update:
				OnUpdate();
				break;
			case ESocketState.Close:
				OnClose();
				break;
		}

		// A connect still pending m_fWaitConnectTime seconds after it started is abandoned. The
		// attempt count is set to the retry limit before closing.
		if(m_bTryingConnect && m_fWaitConnectTime + m_fTryingConnectTime < Time.realtimeSinceStartup)
		{
			m_iTryingConnectCount = m_iAutoTryingCount;
			Close();
		}
		
	}
	
	/// <summary>
	/// Completion handler for both event args. It is also called directly when an async call
	/// finishes synchronously. A failed operation closes the socket and marks its args idle, so
	/// Tick can finish the close. A completed connect switches the state to Connect.
	/// </summary>
	public void Process(object sender, SocketAsyncEventArgs EventArgs)
	{
		if(EventArgs.SocketError != SocketError.Success)
		{
			Close();
			EventArgs.UserToken = EIOState.None;
			return;
		}
		
		if(EventArgs.LastOperation == SocketAsyncOperation.Connect)
		{
			m_SocketState = ESocketState.Connect;
		}
		
		//메인쓰레드에서 이벤트처리를 진행시키기 위해서
		//상태값만 갱신하고 끝낸다.
		EventArgs.UserToken = EIOState.Complete;
	}
	#endregion

	#region Core
	/// <summary>
	/// Starts one connect attempt. If a socket still exists, it is closed instead and nothing
	/// connects, so the caller must try again after the close has finished. Each attempt counts
	/// toward m_iTryingConnectCount, which ConnectComplete resets.
	/// </summary>
	public void Connect(string ServerIP, int ServerPort)
	{
		try
		{
	        if(m_Socket != null)
	        {
				Close();
	  			return;
			}

			m_bTryingConnect =  true;
			m_fTryingConnectTime = Time.realtimeSinceStartup;
			m_iTryingConnectCount++;

			// A failed HTTP reachability check ends the attempt before any socket is created.
			if(CheckForInternetConnection() == false)
			{
				Debug.LogWarning(Time.realtimeSinceStartup + "] Internet link fail");
				if(m_SendEventArgs != null)
				{
					m_SendEventArgs.UserToken = EIOState.None;
				}
				Close();
				return;
			}
		
			IPAddress addr = null;
			// Host names are resolved by DNS. The IPv6 loop runs second, so an IPv6 address
			// replaces the IPv4 one whenever the host has both.
			if(IPAddress.TryParse(ServerIP, out addr) == false)
			{
				IPHostEntry ipHostInfo = System.Net.Dns.GetHostEntry(ServerIP);
				for(int i = 0 ; i < ipHostInfo.AddressList.Length; ++i)
				{
					if (ipHostInfo.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
					{ 
						addr = ipHostInfo.AddressList[i];
						break;
					}
				}
				
				for(int i = 0 ; i < ipHostInfo.AddressList.Length; ++i)
				{
					if (ipHostInfo.AddressList[i].AddressFamily == AddressFamily.InterNetworkV6)
					{ 
						addr = ipHostInfo.AddressList[i];
						break;
					}
				}
			}
			Debug.Log("Connect() - " + addr.ToString() + ", " + ServerIP + ", " + ServerPort);
			
			m_Socket = new Socket(addr.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			// A linger timeout of zero makes Close drop unsent data at once instead of lingering.
			// NoDelay turns off Nagle batching, so small packets leave immediately.
			m_Socket.LingerState = new LingerOption(true, 0);
			m_Socket.NoDelay = true;
			m_RecvEventArgs = new SocketAsyncEventArgs();
			m_RecvEventArgs.Completed += new System.EventHandler<SocketAsyncEventArgs>(Process);
			m_RecvEventArgs.UserToken = EIOState.None;
			m_RecvEventArgs.SetBuffer(new byte[BUFFER_SIZE_MAX], 0, BUFFER_SIZE_MAX);
			
			m_SendEventArgs = new SocketAsyncEventArgs();
			m_SendEventArgs.Completed += new System.EventHandler<SocketAsyncEventArgs>(Process);
			// The send args start in Work. This keeps Send() from starting a send, and keeps Tick
			// from releasing the socket, while the connect is pending.
			m_SendEventArgs.UserToken = EIOState.Work;
			m_SendEventArgs.RemoteEndPoint = new IPEndPoint(addr, ServerPort);
			if(!m_Socket.ConnectAsync(m_SendEventArgs)) Process(m_Socket, m_SendEventArgs);	// done at once: no Completed event
			
			// Deadlines start here. The link closes 45 s after the last receive was posted, and a
			// keep-alive is queued once 20 s pass without a send.
			m_RecvTime = Time.realtimeSinceStartup + 45.0f;
			m_SendTime = Time.realtimeSinceStartup + 20.0f;
		}
		catch (System.Exception e)
		{	
            Debug.LogWarning(Time.realtimeSinceStartup + "]" + e.Message);
			if(m_SendEventArgs != null)
			{
				m_SendEventArgs.UserToken = EIOState.None;
			}
			Close();
		}
	}
	
	public void ConnectComplete()
	{
		m_SocketState = ESocketState.Update;
		m_bTryingConnect = false;
		m_fTryingConnectTime = 0.0f;
		m_iTryingConnectCount = 0;
	}
	
	/// <summary>
	/// With a socket, this aborts pending operations; their failures reach Process and let Tick
	/// call CloseComplete. Without a socket, CloseComplete runs at once. Login success is reset, so
	/// the queue falls back to sending only type 19030 packets.
	/// </summary>
	public void Close()
	{
		m_bIsLoginSuccess = false;
		
		if(m_Socket == null)
		{
			CloseComplete();
		}
		else
		{
			try
			{
				m_Socket.Close();
			}
			catch(Exception e)
			{
				MonoBehaviour.print("Err : Close() - m_Socket.Close() (" + e.Message + ")");
			}
		}
		
		m_fTryingConnectTime = 0.0f;
		m_bTryingConnect = false;
	}
	
	/// <summary>
	/// Drops the socket and both event args and enters the Close state, which the next Tick hands
	/// to OnClose.
	/// </summary>
	public void CloseComplete()
	{
		m_Socket = null;
		m_RecvEventArgs = null;
		m_SendEventArgs = null;
		m_SocketState = ESocketState.Close;
	}

	public static string m_strCheckInternetURL = "http://clients3.google.com/generate_204";

	/// <summary>
	/// Returns true when the check URL can be opened. Any exception, including an HTTP error,
	/// counts as no connection. The request blocks the calling thread.
	/// </summary>
	public static bool CheckForInternetConnection()
	{
	    try
	    {
	        using (var client = new WebClient())
	        using (var stream = client.OpenRead(m_strCheckInternetURL))
	        {
                DataManager.Log(Time.realtimeSinceStartup + "] Internet linking");
	            return true;
	        }
	    }
	    catch
	    {
	        return false;
	    }
	}
	
	#endregion
	#region Send
	/// <summary>
	/// Only queues the packet; Send() in the update loop transmits it later. Size and type are
	/// filled in here, with the type taken from the first public static field as in Register.
	/// </summary>
	public void Send(JCCallbackFunc func, JPPacket Packet, bool Direct = false)
	{
		Packet.m_Size = (short)Packet.Size();
		
		FieldInfo[] Infos = Packet.GetType().GetFields(BindingFlags.Public | BindingFlags.Static);
		if(Infos.Length > 0)
		{
			Packet.m_Type = (short)Infos[0].GetValue(Packet);
		}
		
		// Int16 arithmetic wraps from 32767 to a negative value, which is reset to 1, so IDs cycle
		// through 1 to 32767.
		m_CallbackID ++;
		if(m_CallbackID <= 0)
		{
			m_CallbackID = 1;
		}
		
		// Drops any queued entry that reuses the new ID. At most one type 19030 packet and one
		// type 10000 packet stay queued, because a new one replaces the older.
		for(int i = 0 ; i < m_SendList.Count;)
		{
			if (m_SendList[i].m_ID == m_CallbackID ||
					(Packet.m_Type == 19030 && m_SendList[i].m_Packet.m_Type == 19030) ||
					(Packet.m_Type == 10000 && m_SendList[i].m_Packet.m_Type == 10000)
			    )
			{
				m_SendList.RemoveAt(i);
			}
			else
			{
				i ++;
			}
		}

		// A pending callback with the reused ID is dropped, so a late reply cannot be matched to
		// the new request.
		for(int i = 0 ; i < m_RecvList.Count;)
		{
			if (m_RecvList[i].m_ID == m_CallbackID
				)
			{
				m_RecvList.RemoveAt(i);
			}
			else
			{
				i ++;
			}
		}

		
		Packet.m_CallbackID = m_CallbackID;

		JCCallbackInfo Info = new JCCallbackInfo();
		Info.m_ID = m_CallbackID;
		Info.m_Packet = Packet;
		Info.m_Func = func;
		
		// Direct packets jump to the front of the queue; OnUpdate uses this for keep-alives.
		if(Direct == true)
		{
			m_SendList.Insert(0, Info);
		}
		else
		{
			m_SendList.Add(Info);
		}
		
		// Only requests with a callback call OnWait(true); the matching OnWait(false) comes when
		// RecvComplete finds the reply.
		if(func != null)
		{
			OnWait(true);
		}
	}

	
	/// <summary>
	/// Sends at most one queued packet per call, and only while the send args are idle, so one send
	/// is in flight at a time. Before login, only the first queued type 19030 packet is taken;
	/// after login the queue is first in, first out.
	/// </summary>
	public void Send()
	{
		if(m_Socket == null || m_SendEventArgs == null) return;
		if((EIOState)m_SendEventArgs.UserToken != EIOState.None) return;
		if(m_SendList.Count <= 0) return;

		JCCallbackInfo Info = null;

		if(m_bIsLoginSuccess)
		{
			Info = m_SendList[0];
			m_SendList.RemoveAt(0);
		}
		else
		{
			int i=0;
			for(i=0; i < m_SendList.Count; i ++)
			{	//로그인 패킷으로 넣지 못하도록 한다.
				if (m_SendList[i].m_Packet.m_Type == 19030)
				{
					Info = m_SendList[i];
					m_SendList.RemoveAt(i);
					break;
				}
			}
		}

		if(Info == null) return;
		if(Info.m_Func != null)
		{
			// Only entries with a callback wait in m_RecvList for a reply.
			m_RecvList.Add(Info);
		}

		byte[] Data = new byte[Info.m_Packet.m_Size];
		Info.m_Packet.Write(Data, 0);
		// Scrambled in place; the header stays plain.
		Crypt(Data, 0, Data, 0, Info.m_Packet.m_Size);
		
		m_SendEventArgs.SetBuffer(Data, 0, Data.Length);
		m_SendEventArgs.UserToken = EIOState.Work;

		// Sends are logged except for type 10000 and except on Android and iOS players.
		if(Info.m_Packet.m_Type != 10000 && Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer )
		{
            Debug.LogWarning(Time.realtimeSinceStartup + "]send - (" + Info.m_Packet.m_CallbackID.ToString() + ")" + Info.m_Packet.ToString());
		}
		
		try
		{			
			if(!m_Socket.SendAsync(m_SendEventArgs)) Process(m_Socket, m_SendEventArgs);	// done at once: no Completed event
			m_SendTime = Time.realtimeSinceStartup + 20.0f;
		}
		catch (System.Exception e)
		{
            Debug.LogWarning(Time.realtimeSinceStartup + "]" + e.Message);
			if(m_SendEventArgs != null)
			{
				m_SendEventArgs.UserToken = EIOState.None;
			}
			Close();
		}
	}
	
	/// <summary>
	/// Returns the send args to idle after a completed send and drops the sent buffer, which lets
	/// the next Send() go out.
	/// </summary>
	public void SendComplete()
	{
		if(m_Socket == null || m_SendEventArgs == null) return;
		if((EIOState)m_SendEventArgs.UserToken != EIOState.Complete) return;
		
		m_SendEventArgs.UserToken = EIOState.None;
		m_SendEventArgs.SetBuffer(null, 0, 0);
	}
	#endregion

	#region Recv

	/// <summary>
	/// Posts one receive into the free part of the buffer when none is pending, and moves the
	/// receive deadline 45 s forward.
	/// </summary>
	public void Recv()
	{
		if(m_Socket == null || m_RecvEventArgs == null) return;
		if((EIOState)m_RecvEventArgs.UserToken != EIOState.None) return;
		
		m_RecvEventArgs.UserToken = EIOState.Work;
		
		try
		{
			if(!m_Socket.ReceiveAsync(m_RecvEventArgs)) Process(m_Socket, m_RecvEventArgs);	// done at once: no Completed event
			m_RecvTime = Time.realtimeSinceStartup + 45.0f;
		}
		catch (System.Exception e)
		{
            Debug.LogWarning(Time.realtimeSinceStartup + "]" + e.Message);
			if(m_RecvEventArgs != null)
			{
				m_RecvEventArgs.UserToken = EIOState.None;
			}
			Close();
		}
	}

	/// <summary>
	/// Parses every complete packet in the buffer. RemainSize starts at Offset + BytesTransferred
	/// because earlier leftovers sit at the front; for example, 10 leftover bytes plus 100 new ones
	/// give 110 bytes to walk. Size, type, error and callback ID are read at byte offsets 0, 2, 4
	/// and 6 of each packet.
	/// </summary>
	public void RecvComplete()
	{
		if(m_Socket == null || m_RecvEventArgs == null) return;
		if((EIOState)m_RecvEventArgs.UserToken != EIOState.Complete) return;
		
		int Idx = 0;
		byte[] Recv = m_RecvEventArgs.Buffer;
		int RemainSize = 0;
		JCParserInfo info = null;
		RemainSize = m_RecvEventArgs.Offset + m_RecvEventArgs.BytesTransferred;
		while(true)
		{
			if(RemainSize < m_PacketHeaderSize)
			{
				break;
			}
			
			Int16 Size = BitConverter.ToInt16(Recv, Idx);
			Int16 PType = BitConverter.ToInt16(Recv, Idx + 2);
			Int16 Error = BitConverter.ToInt16(Recv, Idx + 4);
			Int16 CallbackID = BitConverter.ToInt16(Recv, Idx + 6);
			String PName = String.Empty;
			String AckString = String.Empty;
			String CbString = String.Empty;

			// A size below the header length or above the buffer size cannot be framed, so the
			// connection is closed rather than resynced.
			if(Size < m_PacketHeaderSize || Size > BUFFER_SIZE_MAX)
			{
                Debug.LogWarning(Time.realtimeSinceStartup + "]wrong packet size");
				m_RecvEventArgs.UserToken = EIOState.None;
				Close();
				return;
			}
			
			// A partial packet stays in the buffer until the next receive.
			if(RemainSize < Size)
			{
				break;
			}
			
			if(m_ParserDic.TryGetValue(PType, out info) == true)
			{
				PName = info.m_Packet.ToString();
				
				byte[] Data = new byte[info.m_Size];
				// Only min(registered size, wire size) bytes are unscrambled into a buffer of the
				// registered size. A shorter packet therefore leaves trailing zero bytes, and a
				// longer one is cut. The shared registered instance is overwritten and then passed
				// to the parser.
				Crypt(Data, 0, Recv, Idx, Math.Min(info.m_Size, Size));
				info.m_Packet.Read(Data, 0);				
				info.m_Func(info.m_Packet);
			}
			else
			{
				PName = PType.ToString();
			}

			// The first pending request with this callback ID is completed, and its callback gets
			// the packet's error code after the parser has run. A packet with no pending match
			// skips this step.
			for (int i = 0; i < m_RecvList.Count; i++) 
			{
				if(m_RecvList[i].m_ID == CallbackID)
				{
					JCCallbackInfo Cb = m_RecvList[i];
					m_RecvList.RemoveAt(i);
					OnWait(false);
					CbString = ((MemberInfo)Cb.m_Func.Method).ReflectedType.ToString() + "." + ((MemberInfo)Cb.m_Func.Method).Name;
					Cb.m_Func(Error);
					break;
				}
			}
			
			
			if (Error == 0)
			{
				AckString = String.Empty;
			}
			else
			{
				AckString = ((EErrorType)Error).ToString();			
			}
			
			// OnResult sees the error code of every complete packet, whether it was matched or
			// not.
			OnResult(Error);
			
			if(PType != 10001 && Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
			{	//keep alive는 출력하지 않도록 한다.
                Debug.LogWarning(Time.realtimeSinceStartup + "]recv - (" + CallbackID.ToString() + ")" + PName + " " + CbString + " " + AckString);
			}
			
			RemainSize -= Size;
			Idx += Size;
		}
		
		// Moves the unparsed tail to the front, and the next receive starts right after it. For
		// example, with 30 leftover bytes, the next receive may fill offsets 30 to 16383.
		Buffer.BlockCopy(Recv, Idx, Recv, 0, BUFFER_SIZE_MAX - Idx);
		
		m_RecvEventArgs.UserToken = EIOState.None;
		m_RecvEventArgs.SetBuffer(RemainSize, BUFFER_SIZE_MAX - RemainSize);
	}
	#endregion



	#region CallbackFunc_Send_And_NoneAck

	/// <summary>
	/// Fails every pending request: each one is removed, and its callback is called with error code
	/// 11. An exception from one callback does not stop the rest.
	/// </summary>
	public void ReconnectFuncCall()
	{
		if(m_RecvList == null || m_RecvList.Count <= 0) return;

		int iCount = m_RecvList.Count;
		for(int i =0 ; i < iCount; ++i)
		{
			JCCallbackInfo Cb = m_RecvList[0];
			m_RecvList.RemoveAt(0);

			if(Cb == null || Cb.m_Func==null) continue;
			try
			{
				Cb.m_Func(11);	//ETryErrorCode.ETRYERROR_NETWORKLOSS 네트워크 유실
			}
			catch
			{
				//여기는 뭘 할수가 없다
			}
		}
		m_RecvList.Clear();
	}
	#endregion
	#region Socket Loop
	public virtual void OnConnect()
	{
		ConnectComplete();
	}
	
	/// <summary>
	/// Final step of a close. Pending callbacks are dropped without being called, and the state
	/// returns to None, which CheckTryConnect requires.
	/// </summary>
	public virtual void OnClose()
	{
		m_RecvList.Clear();
		m_SocketState = ESocketState.None;
	}
	
	/// <summary>
	/// First finishes any completed receive and send. Then it either closes on a receive timeout,
	/// or posts the next receive and send. After 20 s without a send it queues a keep-alive at the
	/// front; repeats replace the queued one in Send.
	/// </summary>
	public virtual void OnUpdate()
	{
		RecvComplete();
		SendComplete();
		if(m_RecvTime < Time.realtimeSinceStartup)
		{
			Close();
		}
		else
		{
			Recv();
			Send();
			
			if(m_SendTime < Time.realtimeSinceStartup)
			{
				JPPacketAliveReq Packet = new JPPacketAliveReq();
				Packet.m_Size = (short)Packet.Size();
				Packet.m_Type = 10000;
				Packet.m_CallbackID = 0;
				Send(null, Packet, true);					
			}
		}
	}

	/// <summary>
	/// Hooks for subclasses that do nothing here. OnWait gets true when a request with a callback
	/// is queued and false when its reply arrives; OnResult gets each received packet's error code.
	/// </summary>
	public virtual void OnWait(bool Flag)
	{
	}

	public virtual void OnResult(Int16 Error)
	{
	}		
	#endregion
	/// <summary>
	/// True only when the old socket is fully released, the close cycle has returned to None, and
	/// something is queued to send.
	/// </summary>
	public bool CheckTryConnect()
	{
		if(m_Socket != null){	return false;	}
		if(m_SendList.Count <= 0){	return false;	}
		if(m_SocketState != ESocketState.None){	return false;	}

		return	true;
	}

	public ESocketState GetSocketState()
	{
		return	m_SocketState;
	}

	/// <summary>
	/// Marks a PopupUI as not closable; any other UI type is ignored.
	/// </summary>
	public static void AppUpdatePopupUISetting(UIBase pUi, int iSel)
	{
		PopupUI pPopUi = pUi as PopupUI;
		if(pPopUi == null)
		{
			return;
		}
		
		pPopUi.m_bNotClose = true;
	}
	
	/// <summary>
	/// OK opens the server-provided store path, or the fixed store URL when none is set; cancel
	/// quits the application.
	/// </summary>
	public static void AppUpdateFunc(bool bOK)
	{
		if(bOK)
		{
			if(!string.IsNullOrEmpty(DataManager.Instance().m_ServerMarketPath))
			{
				Application.OpenURL(DataManager.Instance().m_ServerMarketPath);
			}
			else
			{
				Application.OpenURL("market://details?id=com.example.game");
			}
		}
		else
		{
			Application.Quit();
		}
	}
	
	/// <summary>
	/// Ignores bOK: it always sets LoginScene.m_bChangeServer and then calls ChangeCIScene.
	/// </summary>
	public static void ReLogin(bool bOK)
	{
		LoginScene.m_bChangeServer = true;
		
		UIManager.Instance().ChangeCIScene();
	}


}
