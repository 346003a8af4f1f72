/*
 * Encodes and decodes a fixed-layout message: a battle-field index, team, level, a 64-byte
 * nickname and a leader id, then four five-entry character arrays and four five-byte arrays. Write
 * and Read share one field order that differs from the declaration order, because the second slot
 * count comes after the four byte arrays. Set copies another instance field by field. Write, Read
 * and Set replace any null array with a new one of length 5, and Size does the same for the
 * character arrays it measures.
 */
using System;

public class JPPacketGetGuildWarBattleProfileAck : JPPacket
{
	public const short g_Type = 16211;
	public short m_BattleFieldIndex;
	public short m_MyTeam;
	public int m_UserLevel;
	/// <summary>
	/// Takes a fixed 64-byte slot on the wire. Write and Read move the offset by 64 whatever the
	/// string's length.
	/// </summary>
	public string m_NickName;
	public int m_LeaderTID;
	public short m_EnermyAttekedSlotCount;
	/// <summary>
	/// Declared next to the enemy count but serialized later, after the four HP/SP byte arrays; the
	/// wire order comes from Write and Read, not from these declarations.
	/// </summary>
	public short m_MyTeamAttekedSlotCount;
	/// <summary>
	/// Each of the four character arrays is serialized as exactly 5 entries. A shorter array makes
	/// the loops throw, and extra entries are ignored.
	/// </summary>
	public DB_CHARACTER_DATA[] m_EnermySlot1 = new DB_CHARACTER_DATA[5];
	public DB_CHARACTER_DATA[] m_EnermySlot2 = new DB_CHARACTER_DATA[5];
	/// <summary>
	/// The four byte arrays each take exactly 5 raw bytes on the wire, one per slot.
	/// </summary>
	public byte[] m_EnermyHP1 = new byte[5];
	public byte[] m_EnermySP1 = new byte[5];
	public byte[] m_EnermyHP2 = new byte[5];
	public byte[] m_EnermySP2 = new byte[5];
	public DB_CHARACTER_DATA[] m_MyTeamSlot1 = new DB_CHARACTER_DATA[5];
	public DB_CHARACTER_DATA[] m_MyTeamSlot2 = new DB_CHARACTER_DATA[5];

	public JPPacketGetGuildWarBattleProfileAck()
	{
	}

	public override int Write(byte[] Write, int iOffset)
	{
		int num = 0;
		// The header goes first. The value returned is the offset just past the last byte written,
		// not a length.
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, this.m_BattleFieldIndex, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_MyTeam, iOffset);
		iOffset += 2;
		MUtil.Write(Write, this.m_UserLevel, iOffset);
		iOffset += 4;
		// The string is written into a fixed 64-byte window, and the offset always moves 64
		// regardless of the nickname's length.
		MUtil.WriteString(Write, this.m_NickName, iOffset, 64);
		iOffset += 64;
		MUtil.Write(Write, this.m_LeaderTID, iOffset);
		iOffset += 4;
		MUtil.Write(Write, this.m_EnermyAttekedSlotCount, iOffset);
		iOffset += 2;
		if (this.m_EnermySlot1 == null)
		{
			this.m_EnermySlot1 = new DB_CHARACTER_DATA[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermySlot1[num].Write(Write, iOffset);
			// The cursor moves by each element's own Size, while Size() multiplies element 0's
			// size by 5, so all character entries must share one size for the two to agree.
			iOffset += this.m_EnermySlot1[num].Size();
		}
		if (this.m_EnermySlot2 == null)
		{
			this.m_EnermySlot2 = new DB_CHARACTER_DATA[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermySlot2[num].Write(Write, iOffset);
			iOffset += this.m_EnermySlot2[num].Size();
		}
		if (this.m_EnermyHP1 == null)
		{
			this.m_EnermyHP1 = new byte[5];
		}
		// HP and SP bytes are copied raw, five per array, in the order HP1, SP1, HP2, SP2.
		for (num = 0; num < 5; num++)
		{
			Write[iOffset] = this.m_EnermyHP1[num];
			iOffset++;
		}
		if (this.m_EnermySP1 == null)
		{
			this.m_EnermySP1 = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			Write[iOffset] = this.m_EnermySP1[num];
			iOffset++;
		}
		if (this.m_EnermyHP2 == null)
		{
			this.m_EnermyHP2 = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			Write[iOffset] = this.m_EnermyHP2[num];
			iOffset++;
		}
		if (this.m_EnermySP2 == null)
		{
			this.m_EnermySP2 = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			Write[iOffset] = this.m_EnermySP2[num];
			iOffset++;
		}
		// This count is written only after all enemy data, at the position Read expects it.
		MUtil.Write(Write, this.m_MyTeamAttekedSlotCount, iOffset);
		iOffset += 2;
		if (this.m_MyTeamSlot1 == null)
		{
			this.m_MyTeamSlot1 = new DB_CHARACTER_DATA[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_MyTeamSlot1[num].Write(Write, iOffset);
			iOffset += this.m_MyTeamSlot1[num].Size();
		}
		if (this.m_MyTeamSlot2 == null)
		{
			this.m_MyTeamSlot2 = new DB_CHARACTER_DATA[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_MyTeamSlot2[num].Write(Write, iOffset);
			iOffset += this.m_MyTeamSlot2[num].Size();
		}
		return iOffset;
	}

	/// <summary>
	/// Copies pIn into this packet. The nickname string reference is shared, byte values are copied
	/// into this packet's own arrays, and character entries go through each element's Set. Each of
	/// pIn's arrays must be non-null with at least 5 entries.
	/// </summary>
	public void Set(JPPacketGetGuildWarBattleProfileAck pIn)
	{
		int num = 0;
		base.Set(pIn);
		this.m_BattleFieldIndex = pIn.m_BattleFieldIndex;
		this.m_MyTeam = pIn.m_MyTeam;
		this.m_UserLevel = pIn.m_UserLevel;
		this.m_NickName = pIn.m_NickName;
		this.m_LeaderTID = pIn.m_LeaderTID;
		this.m_EnermyAttekedSlotCount = pIn.m_EnermyAttekedSlotCount;
		if (this.m_EnermySlot1 == null)
		{
			this.m_EnermySlot1 = new DB_CHARACTER_DATA[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermySlot1[num].Set(pIn.m_EnermySlot1[num]);
		}
		if (this.m_EnermySlot2 == null)
		{
			this.m_EnermySlot2 = new DB_CHARACTER_DATA[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermySlot2[num].Set(pIn.m_EnermySlot2[num]);
		}
		if (this.m_EnermyHP1 == null)
		{
			this.m_EnermyHP1 = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermyHP1[num] = pIn.m_EnermyHP1[num];
		}
		if (this.m_EnermySP1 == null)
		{
			this.m_EnermySP1 = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermySP1[num] = pIn.m_EnermySP1[num];
		}
		if (this.m_EnermyHP2 == null)
		{
			this.m_EnermyHP2 = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermyHP2[num] = pIn.m_EnermyHP2[num];
		}
		if (this.m_EnermySP2 == null)
		{
			this.m_EnermySP2 = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermySP2[num] = pIn.m_EnermySP2[num];
		}
		this.m_MyTeamAttekedSlotCount = pIn.m_MyTeamAttekedSlotCount;
		if (this.m_MyTeamSlot1 == null)
		{
			this.m_MyTeamSlot1 = new DB_CHARACTER_DATA[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_MyTeamSlot1[num].Set(pIn.m_MyTeamSlot1[num]);
		}
		if (this.m_MyTeamSlot2 == null)
		{
			this.m_MyTeamSlot2 = new DB_CHARACTER_DATA[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_MyTeamSlot2[num].Set(pIn.m_MyTeamSlot2[num]);
		}
	}

	public override int Read(byte[] Read, int iOffset)
	{
		int num = 0;
		iOffset += base.Read(Read, iOffset);
		// BitConverter reads in the machine's byte order, so this must match how MUtil.Write
		// encoded the values.
		this.m_BattleFieldIndex = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_MyTeam = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		this.m_UserLevel = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		this.m_LeaderTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_EnermyAttekedSlotCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		if (this.m_EnermySlot1 == null)
		{
			this.m_EnermySlot1 = new DB_CHARACTER_DATA[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermySlot1[num].Read(Read, iOffset);
			iOffset += this.m_EnermySlot1[num].Size();
		}
		if (this.m_EnermySlot2 == null)
		{
			this.m_EnermySlot2 = new DB_CHARACTER_DATA[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermySlot2[num].Read(Read, iOffset);
			iOffset += this.m_EnermySlot2[num].Size();
		}
		if (this.m_EnermyHP1 == null)
		{
			this.m_EnermyHP1 = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermyHP1[num] = Read[iOffset];
			iOffset++;
		}
		if (this.m_EnermySP1 == null)
		{
			this.m_EnermySP1 = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermySP1[num] = Read[iOffset];
			iOffset++;
		}
		if (this.m_EnermyHP2 == null)
		{
			this.m_EnermyHP2 = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermyHP2[num] = Read[iOffset];
			iOffset++;
		}
		if (this.m_EnermySP2 == null)
		{
			this.m_EnermySP2 = new byte[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_EnermySP2[num] = Read[iOffset];
			iOffset++;
		}
		// Read at the same position Write used: after the twenty HP/SP bytes, not beside the enemy
		// count.
		this.m_MyTeamAttekedSlotCount = BitConverter.ToInt16(Read, iOffset);
		iOffset += 2;
		if (this.m_MyTeamSlot1 == null)
		{
			this.m_MyTeamSlot1 = new DB_CHARACTER_DATA[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_MyTeamSlot1[num].Read(Read, iOffset);
			iOffset += this.m_MyTeamSlot1[num].Size();
		}
		if (this.m_MyTeamSlot2 == null)
		{
			this.m_MyTeamSlot2 = new DB_CHARACTER_DATA[5];
		}
		for (num = 0; num < 5; num++)
		{
			this.m_MyTeamSlot2[num].Read(Read, iOffset);
			iOffset += this.m_MyTeamSlot2[num].Size();
		}
		return iOffset;
	}

	/// <summary>
	/// The fixed part is 100 bytes beyond base.Size(): 2+2+4+64+4+2 = 78, then 20 for the four
	/// 5-byte arrays and 2 for the trailing count. Twenty character entries are added on top, each
	/// array sized from its element 0.
	/// </summary>
	public override int Size()
	{
		int num = base.Size();
		num += 2;
		num += 2;
		num += 4;
		num += 64;
		num += 4;
		num += 2;
		if (this.m_EnermySlot1 == null)
		{
			this.m_EnermySlot1 = new DB_CHARACTER_DATA[5];
		}
		num += this.m_EnermySlot1[0].Size() * 5;
		if (this.m_EnermySlot2 == null)
		{
			this.m_EnermySlot2 = new DB_CHARACTER_DATA[5];
		}
		num += this.m_EnermySlot2[0].Size() * 5;
		num += 5;
		num += 5;
		num += 5;
		num += 5;
		num += 2;
		if (this.m_MyTeamSlot1 == null)
		{
			this.m_MyTeamSlot1 = new DB_CHARACTER_DATA[5];
		}
		num += this.m_MyTeamSlot1[0].Size() * 5;
		if (this.m_MyTeamSlot2 == null)
		{
			this.m_MyTeamSlot2 = new DB_CHARACTER_DATA[5];
		}
		return num + this.m_MyTeamSlot2[0].Size() * 5;
	}
}
