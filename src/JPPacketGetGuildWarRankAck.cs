/*
 * Encodes and decodes a ranking-page message: a 4-byte page number, a 2-byte count and a fixed
 * table of 50 ranking entries, in one order after the JPPacket header. Set copies all of it from
 * another instance, and every method replaces a null table with a new 50-entry one.
 */
using System;

public class JPPacketGetGuildWarRankAck : JPPacket
{
	public const short g_Type = 16221;
	public int m_Page;
	public short m_DataCount;
	/// <summary>
	/// All 50 entries are written and read whatever m_DataCount holds; the count travels as its own
	/// field and does not limit the loops.
	/// </summary>
	public GUILDWAR_RANKING_DATA[] m_Data = new GUILDWAR_RANKING_DATA[50];

	public JPPacketGetGuildWarRankAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		int num = 0;
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, this.m_Page, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_DataCount, iOffset);
		iOffset += 2;
		if (this.m_Data == null)
		{
			this.m_Data = new GUILDWAR_RANKING_DATA[50];
		}
		for (num = 0; num < 50; num++)
		{
			this.m_Data[num].Write(Write, iOffset);
			iOffset += this.m_Data[num].Size();
		}
		return iOffset;
	}

	public void Set(JPPacketGetGuildWarRankAck pIn)
	{
		int num = 0;
		base.Set(pIn);
		this.m_Page = pIn.m_Page;
		this.m_DataCount = pIn.m_DataCount;
		if (this.m_Data == null)
		{
			this.m_Data = new GUILDWAR_RANKING_DATA[50];
		}
		for (num = 0; num < 50; num++)
		{
			this.m_Data[num].Set(pIn.m_Data[num]);
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		int num = 0;
		iOffset += base.Read(Read, iOffset);
		this.m_Page = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_DataCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		if (this.m_Data == null)
		{
			this.m_Data = new GUILDWAR_RANKING_DATA[50];
		}
		for (num = 0; num < 50; num++)
		{
			this.m_Data[num].Read(Read, iOffset);
			iOffset += this.m_Data[num].Size();
		}
		return iOffset;
	}

	public override int Size()
	{
		int num = base.Size();
		num += 4;
		num += 2;
		if (this.m_Data == null)
		{
			this.m_Data = new GUILDWAR_RANKING_DATA[50];
		}
		// The fixed part is 6 bytes (4 for the page, 2 for the count). The table adds 50 times
		// element 0's size, so every entry must share that size to match how far Write moves.
		return num + this.m_Data[0].Size() * 50;
	}
}
