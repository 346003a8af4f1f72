// Stand-in for the servers' socket side: a TCP listener on 127.0.0.1 speaking the client's frame and Crypt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Server
{
	/// <summary>
	/// One thread per connection. Each frame (12-byte header, size first) is decrypted with the
	/// client's own JCNetworkSocket.Crypt, read into the packet class of its type and handed to
	/// OnPacket, which answers through Send.
	/// </summary>
	public abstract class PacketServer
	{
		protected string m_strName;
		TcpListener m_pListener;
		Thread m_pThread;
		List<TcpClient> m_lstClient = new List<TcpClient>();
		JCNetworkSocket m_pCrypt = new JCNetworkSocket();

		protected PacketServer(string strName, int iPort)
		{
			m_strName = strName;
			m_pListener = new TcpListener(IPAddress.Loopback, iPort);
			m_pListener.Start();
		}

		/// <summary>Starts taking connections; the derived class calls it once it is set up.</summary>
		protected void Listen()
		{
			m_pThread = new Thread(AcceptLoop);
			m_pThread.IsBackground = true;
			m_pThread.Start();
		}

		public void Stop()
		{
			try { m_pListener.Stop(); } catch { }
			lock (m_lstClient)
			{
				foreach (TcpClient pClient in m_lstClient)
					pClient.Close();
				m_lstClient.Clear();
			}
		}

		protected abstract void OnPacket(NetworkStream pStream, JPPacket pReq);

		void AcceptLoop()
		{
			while (true)
			{
				TcpClient pClient;
				try { pClient = m_pListener.AcceptTcpClient(); }
				catch { return; }
				pClient.NoDelay = true;
				lock (m_lstClient)
					m_lstClient.Add(pClient);
				Thread pThread = new Thread(() => ReadLoop(pClient));
				pThread.IsBackground = true;
				pThread.Start();
			}
		}

		void ReadLoop(TcpClient pClient)
		{
			StandIn.Log(m_strName + " connected");
			NetworkStream pStream = pClient.GetStream();
			byte[] pHeader = new byte[12];
			try
			{
				while (ReadFull(pStream, pHeader, 0, 2))
				{
					int iSize = BitConverter.ToInt16(pHeader, 0);
					if (iSize < 12)
						break;
					byte[] pFrame = new byte[iSize];
					pFrame[0] = pHeader[0];
					pFrame[1] = pHeader[1];
					if (!ReadFull(pStream, pFrame, 2, iSize - 2))
						break;
					m_pCrypt.Crypt(pFrame, 0, pFrame, 0, iSize);

					short sType = BitConverter.ToInt16(pFrame, 2);
					JPPacket pReq = PacketTypes.Create(sType);
					if (pReq == null)
					{
						pReq = new JPPacket();
						pReq.Read(pFrame, 0);
					}
					else
					{
						byte[] pData = new byte[Math.Max(iSize, pReq.Size())];
						Buffer.BlockCopy(pFrame, 0, pData, 0, iSize);
						pReq.Read(pData, 0);
					}
					OnPacket(pStream, pReq);
				}
			}
			catch (Exception e)
			{
				if (!(e is IOException || e is ObjectDisposedException))
					StandIn.Log(m_strName + ": " + e);
			}
			StandIn.Log(m_strName + " closed");
			lock (m_lstClient)
				m_lstClient.Remove(pClient);
			pClient.Close();
		}

		static bool ReadFull(NetworkStream pStream, byte[] pBuf, int iOffset, int iCount)
		{
			while (iCount > 0)
			{
				int iRead = pStream.Read(pBuf, iOffset, iCount);
				if (iRead <= 0)
					return false;
				iOffset += iRead;
				iCount -= iRead;
			}
			return true;
		}

		/// <summary>
		/// Fills the header (size, type from g_Type, callback ID), writes and encrypts the packet.
		/// The client's receive buffer holds 16384 bytes and it zero-fills what a shorter frame
		/// leaves out (JCNetworkSocket.RecvComplete), so a larger answer goes out without its
		/// trailing zeros; if it still does not fit, as its header alone.
		/// </summary>
		protected void Send(NetworkStream pStream, JPPacket pAck, short sType, short sCallbackID, short sError)
		{
			pAck.m_Type = sType;
			pAck.m_Error = sError;
			pAck.m_CallbackID = sCallbackID;
			int iSize = pAck.Size();
			pAck.m_Size = (short)iSize;
			byte[] pData = new byte[iSize];
			pAck.Write(pData, 0);
			if (iSize > JCNetworkSocket.BUFFER_SIZE_MAX)
			{
				while (iSize > 12 && pData[iSize - 1] == 0)
					--iSize;
				if (iSize > JCNetworkSocket.BUFFER_SIZE_MAX)
				{
					StandIn.Log(m_strName + " " + pAck.GetType().Name + " holds " + iSize + " bytes, sent as header only");
					iSize = 12;
				}
				BitConverter.GetBytes((short)iSize).CopyTo(pData, 0);
			}
			m_pCrypt.Crypt(pData, 0, pData, 0, iSize);
			pStream.Write(pData, 0, iSize);
		}
	}
}
