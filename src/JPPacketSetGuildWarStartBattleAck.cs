/*
 * Encodes and decodes a message of three 2-byte values followed by five HP bytes and five SP
 * bytes, in the same order for Write and Read after the JPPacket header. Set copies the shorts and
 * copies the byte values into this packet's own arrays. Write, Read and Set all replace a null
 * array with a new 5-byte one first.
 */
using System;

public class JPPacketSetGuildWarStartBattleAck : JPPacket
{
	public const short g_Type = 16213;
	public short m_AttackSlot;
	public short m_BattleFieldIndex;
	public short m_DefenseSlot;
	/// <summary>
	/// Both arrays are serialized as exactly 5 bytes. A shorter array makes the loops throw, and
	/// bytes past index 4 are ignored.
	/// </summary>
	public byte[] m_EnermyHP = new byte[5];
	public byte[] m_EnermySP = new byte[5];

	public JPPacketSetGuildWarStartBattleAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		int num = 0;
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, this.m_AttackSlot, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_BattleFieldIndex, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_DefenseSlot, iOffset);
		iOffset += 2;
		if (this.m_EnermyHP == null)
		{
			this.m_EnermyHP = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			Write[iOffset] = this.m_EnermyHP[num];
			iOffset++;
		}
		if (this.m_EnermySP == null)
		{
			this.m_EnermySP = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			Write[iOffset] = this.m_EnermySP[num];
			iOffset++;
		}
		return iOffset;
	}

	public void Set(JPPacketSetGuildWarStartBattleAck pIn)
	{
		int num = 0;
		base.Set(pIn);
		this.m_AttackSlot = pIn.m_AttackSlot;
		this.m_BattleFieldIndex = pIn.m_BattleFieldIndex;
		this.m_DefenseSlot = pIn.m_DefenseSlot;
		if (this.m_EnermyHP == null)
		{
			this.m_EnermyHP = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermyHP[num] = pIn.m_EnermyHP[num];
		}
		if (this.m_EnermySP == null)
		{
			this.m_EnermySP = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermySP[num] = pIn.m_EnermySP[num];
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		int num = 0;
		iOffset += base.Read(Read, iOffset);
		this.m_AttackSlot = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_BattleFieldIndex = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_DefenseSlot = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		if (this.m_EnermyHP == null)
		{
			this.m_EnermyHP = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermyHP[num] = Read[iOffset];
			iOffset++;
		}
		if (this.m_EnermySP == null)
		{
			this.m_EnermySP = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermySP[num] = Read[iOffset];
			iOffset++;
		}
		return iOffset;
	}

	/// <summary>
	/// Size is fixed at 16 bytes beyond base.Size() (2+2+2+5+5). Unlike Write it never looks at the
	/// arrays, so its result does not depend on their state.
	/// </summary>
	public override int Size()
	{
		int num = base.Size();
		num += 2;
		num += 2;
		num += 2;
		num += 5;
		return num + 5;
	}
}
