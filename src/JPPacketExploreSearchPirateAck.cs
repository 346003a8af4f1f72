/*
 * Describes a pirate encounter: a 4-byte pirate index followed by two 5-byte arrays, m_PirateHP
 * and m_PirateSP, after the JPPacket header. Write and Read copy the array bytes one at a time, HP
 * first, then SP, and Size adds 4 + 5 + 5 = 14 bytes. Set copies the index and both arrays element
 * by element.
 */
using System;

public class JPPacketExploreSearchPirateAck : JPPacket
{
	
	public const short g_Type = 17751;

	public Int32 m_PirateIndex;
	/// <summary>
	/// Five single bytes per array on the wire; every loop here hard-codes 5.
	/// </summary>
	public byte[] m_PirateHP = new byte[5];
	public byte[] m_PirateSP = new byte[5];
	
	public JPPacketExploreSearchPirateAck()
	{
		
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		int i = 0;
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_PirateIndex, iOffset); iOffset += 4;
		if (null == m_PirateHP)	m_PirateHP = new byte[5];
		for (i = 0; i < 5; ++i)
		{
			// Each value is copied as a raw byte, so values are limited to 0 to 255.
			Write[iOffset] = m_PirateHP[i]; iOffset++;
		}
		if (null == m_PirateSP)	m_PirateSP = new byte[5];
		for (i = 0; i < 5; ++i)
		{
			Write[iOffset] = m_PirateSP[i]; iOffset++;
		}
		
		return iOffset;
	}
	
	public void Set(JPPacketExploreSearchPirateAck pIn)
	{
		int i = 0;
		base.Set(pIn);
		m_PirateIndex = pIn.m_PirateIndex;
		if (null == m_PirateHP)	m_PirateHP = new byte[5];
		for (i = 0; i < 5; ++i)
		{
			// Copies into this packet's own array rather than taking pIn's array reference.
			m_PirateHP[i] = pIn.m_PirateHP[i];
		}
		if (null == m_PirateSP)	m_PirateSP = new byte[5];
		for (i = 0; i < 5; ++i)
		{
			m_PirateSP[i] = pIn.m_PirateSP[i];
		}
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		int i = 0;
		iOffset += base.Read(Read, iOffset);
		m_PirateIndex = BitConverter.ToInt32(Read, iOffset); iOffset += 4;
		if (null == m_PirateHP)	m_PirateHP = new byte[5];
		for (i = 0; i < 5; ++i)
		{
			m_PirateHP[i] = Read[iOffset]; iOffset++;
		}
		if (null == m_PirateSP)	m_PirateSP = new byte[5];
		for (i = 0; i < 5; ++i)
		{
			// SP bytes follow the five HP bytes, the same order Write uses.
			m_PirateSP[i] = Read[iOffset]; iOffset++;
		}
		
		return iOffset;	
	}
	
	public override int Size()
	{
		int temp = base.Size();
		temp += 4;
		temp += 5;
		temp += 5;
		
		return temp;
	}
}
