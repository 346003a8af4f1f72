/*
 * Defines three chat payload records with constant byte layouts. Each string occupies a
 * fixed-length slot (64 bytes for names, 256 for chat text) regardless of its actual length. Write
 * and Read mirror each other field for field and return the offset past the record. Size returns
 * constants of 321, 75 and 133 bytes respectively.
 */
using System;

public struct CHAT_DATA
{
	public byte m_ChatType;

	public string m_NickName;

	public string m_Chat;

	/// <summary>
	/// The type byte is at offset 0, the name slot at 1–64, and the chat text slot at 65–320.
	/// </summary>
	public int Write(byte[] Write, int iOffset)
	{
		Write[iOffset] = this.m_ChatType;
		iOffset++;
		MUtil.WriteString(Write, this.m_NickName, iOffset, 64);
		iOffset += 64;
		MUtil.WriteString(Write, this.m_Chat, iOffset, 256);
		iOffset += 256;
		return iOffset;
	}

	public void Set(CHAT_DATA pIn)
	{
		this.m_ChatType = pIn.m_ChatType;
		this.m_NickName = pIn.m_NickName;
		this.m_Chat = pIn.m_Chat;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_ChatType = Read[iOffset];
		iOffset++;
		this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		this.m_Chat = MUtil.ReadString(Read, iOffset, 256);
		iOffset += 256;
		return iOffset;
	}

	/// <summary>
	/// 1 + 64 + 256 = 321 bytes.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num++;
		num += 64;
		return num + 256;
	}
}

public struct CHAT_ITEM_DATA
{
	public int m_UserActionType;

	public string m_NickName;

	public int m_ItemTID;

	public byte m_ItemLevel;

	public byte m_ItemGrade;

	public byte m_ItemRare;

	/// <summary>
	/// The action type is at offset 0, the name slot at 4–67, and the item TID at 68. Level, grade
	/// and rarity follow as single bytes at 72, 73 and 74.
	/// </summary>
	public int Write(byte[] Write, int iOffset)
	{
		MUtil.Write(Write, this.m_UserActionType, iOffset);
		iOffset += 4;
		MUtil.WriteString(Write, this.m_NickName, iOffset, 64);
		iOffset += 64;
		MUtil.Write(Write, this.m_ItemTID, iOffset);
		iOffset += 4;
		Write[iOffset] = this.m_ItemLevel;
		iOffset++;
		Write[iOffset] = this.m_ItemGrade;
		iOffset++;
		Write[iOffset] = this.m_ItemRare;
		iOffset++;
		return iOffset;
	}

	public void Set(CHAT_ITEM_DATA pIn)
	{
		this.m_UserActionType = pIn.m_UserActionType;
		this.m_NickName = pIn.m_NickName;
		this.m_ItemTID = pIn.m_ItemTID;
		this.m_ItemLevel = pIn.m_ItemLevel;
		this.m_ItemGrade = pIn.m_ItemGrade;
		this.m_ItemRare = pIn.m_ItemRare;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_UserActionType = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		this.m_ItemTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		this.m_ItemLevel = Read[iOffset];
		iOffset++;
		this.m_ItemGrade = Read[iOffset];
		iOffset++;
		this.m_ItemRare = Read[iOffset];
		iOffset++;
		return iOffset;
	}

	/// <summary>
	/// 4 + 64 + 4 + 1 + 1 + 1 = 75 bytes.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num += 4;
		num += 64;
		num += 4;
		num++;
		num++;
		return num + 1;
	}
}

public struct CHAT_RANK_DATA
{
	public byte m_RankType;

	public string m_WinnerNickName;

	public string m_LoserNickName;

	public int m_Rank;

	/// <summary>
	/// The rank type byte is at offset 0, the winner name at 1–64, the loser name at 65–128, and
	/// the 4-byte rank at 129.
	/// </summary>
	public int Write(byte[] Write, int iOffset)
	{
		Write[iOffset] = this.m_RankType;
		iOffset++;
		MUtil.WriteString(Write, this.m_WinnerNickName, iOffset, 64);
		iOffset += 64;
		MUtil.WriteString(Write, this.m_LoserNickName, iOffset, 64);
		iOffset += 64;
		MUtil.Write(Write, this.m_Rank, iOffset);
		iOffset += 4;
		return iOffset;
	}

	public void Set(CHAT_RANK_DATA pIn)
	{
		this.m_RankType = pIn.m_RankType;
		this.m_WinnerNickName = pIn.m_WinnerNickName;
		this.m_LoserNickName = pIn.m_LoserNickName;
		this.m_Rank = pIn.m_Rank;
	}

	/// <summary>
	/// Read must take the two name slots in the same winner-then-loser order that Write used. Both
	/// slots are 64 bytes wide, so a swap would shift no offset and would go unnoticed.
	/// </summary>
	public int Read(byte[] Read, int iOffset)
	{
		this.m_RankType = Read[iOffset];
		iOffset++;
		this.m_WinnerNickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		this.m_LoserNickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		this.m_Rank = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		return iOffset;
	}

	/// <summary>
	/// 1 + 64 + 64 + 4 = 133 bytes.
	/// </summary>
	public int Size()
	{
		int num = 0;
		num++;
		num += 64;
		num += 64;
		return num + 4;
	}
}
