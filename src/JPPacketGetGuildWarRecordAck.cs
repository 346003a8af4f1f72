/*
 * Encodes and decodes a message holding a 2-byte count followed by a fixed table of 7 ranking
 * entries, the same entry type the ranking-page message uses. Write, Read and Size follow one
 * order after the JPPacket header. Each method, Set included, replaces a null table with a new
 * 7-entry one.
 */
using System;

public class JPPacketGetGuildWarRecordAck : JPPacket
{
	public const short g_Type = 16223;
	public short m_DataCount;
	/// <summary>
	/// Exactly 7 entries go on the wire regardless of m_DataCount. A shorter array makes the loops
	/// throw, and Size() assumes every entry matches element 0's size.
	/// </summary>
	public GUILDWAR_RANKING_DATA[] m_Data = new GUILDWAR_RANKING_DATA[7];

	public JPPacketGetGuildWarRecordAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		int num = 0;
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, this.m_DataCount, iOffset);
		iOffset += 2;
		if (this.m_Data == null)
		{
			this.m_Data = new GUILDWAR_RANKING_DATA[7];
		}
		for (num = 0; num < 7; num++)
		{
			this.m_Data[num].Write(Write, iOffset);
			iOffset += this.m_Data[num].Size();
		}
		return iOffset;
	}

	public void Set(JPPacketGetGuildWarRecordAck pIn)
	{
		int num = 0;
		base.Set(pIn);
		this.m_DataCount = pIn.m_DataCount;
		if (this.m_Data == null)
		{
			this.m_Data = new GUILDWAR_RANKING_DATA[7];
		}
		for (num = 0; num < 7; num++)
		{
			this.m_Data[num].Set(pIn.m_Data[num]);
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		int num = 0;
		iOffset += base.Read(Read, iOffset);
		this.m_DataCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		if (this.m_Data == null)
		{
			this.m_Data = new GUILDWAR_RANKING_DATA[7];
		}
		for (num = 0; num < 7; num++)
		{
			this.m_Data[num].Read(Read, iOffset);
			iOffset += this.m_Data[num].Size();
		}
		return iOffset;
	}

	public override int Size()
	{
		int num = base.Size();
		num += 2;
		if (this.m_Data == null)
		{
			this.m_Data = new GUILDWAR_RANKING_DATA[7];
		}
		return num + this.m_Data[0].Size() * 7;
	}
}
