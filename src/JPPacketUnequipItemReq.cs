using System;


/// <summary>
/// 아이템 착용 해제 요청
/// </summary>
public class JPPacketUnequipItemReq : JPPacket
{
	public const short g_Type	= 16100;


    /// <summary>
    /// 착용 해제할 유닛 (캐릭터) UID  
    /// </summary>

    public int m_CharacterTID;


    /// <summary>
    /// 착용 해제 슬롯의 Index [ EquipmentIndex ]  
    /// </summary>

    public int m_Index;

	public JPPacketUnequipItemReq()
	{
	}

    /// <param name="Write">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		// Character id then slot index, each 4 bytes; Read must use the same order.
		MUtil.Write(Write, m_CharacterTID, iOffset);
		iOffset += 4;
		MUtil.Write(Write, m_Index, iOffset);
		iOffset += 4;
        return iOffset;
    }

    /// <param name="pIn">P in.</param>
    public void Set(JPPacketUnequipItemReq pIn)
	{
		base.Set(pIn);

		m_CharacterTID = pIn.m_CharacterTID;
		m_Index = pIn.m_Index;
    }

    /// <param name="Read">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		m_CharacterTID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		m_Index = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
        return iOffset;
    }

    /// @return 해당 패킷의 전체 크기를 알려준다.

    public override int Size()
	{
		int iSize = base.Size();

		// Two 4-byte ints, 8 bytes after the header.
		iSize += 4;
		iSize += 4;
        return iSize;
    }
}
