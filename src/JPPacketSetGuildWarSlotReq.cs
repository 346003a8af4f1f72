/*
 * Serializes a slot setup request: a 4-byte slot type and then five 4-byte slot values, after the
 * base packet fields. Write and Read loop over the five ints in order, and Size reports the same
 * 24 bytes beyond the base.
 */
using System;


/// <summary>
/// 길드 진형전 슬롯 설정 요청
/// </summary>
public class JPPacketSetGuildWarSlotReq : JPPacket
{
	public const short g_Type	= 16204;


    /// <summary>
    /// 슬롯 유닛 타입  
    /// </summary>

    public int m_SlotType;


    const int MAX_ARRAY0 = 5;
    public int[] m_Slot = new int[MAX_ARRAY0];

	public JPPacketSetGuildWarSlotReq()
	{
	}

    /// <param name="Write">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Write(byte[] Write, int iOffset)
	{
		int i;

		iOffset += base.Write(Write, iOffset);

		MUtil.Write(Write, m_SlotType, iOffset);
		iOffset += 4;
		if(m_Slot == null)
		{
			m_Slot = new int[MAX_ARRAY0];
		}
		for(i = 0 ; i < MAX_ARRAY0 ; ++i)
		{
			MUtil.Write(Write, m_Slot[i], iOffset);
			iOffset += 4;
		}
        return iOffset;
    }

    /// <param name="pIn">P in.</param>
    public void Set(JPPacketSetGuildWarSlotReq pIn)
	{
		int i;

		base.Set(pIn);

		m_SlotType = pIn.m_SlotType;
		if(m_Slot == null)
		{
			m_Slot = new int[MAX_ARRAY0];
		}
		for(i = 0 ; i < MAX_ARRAY0 ; ++i)
		{
			// Copies the values one at a time into this packet's array; pIn.m_Slot must have at
			// least five entries.
			m_Slot[i] = pIn.m_Slot[i];
		}
    }

    /// <param name="Read">.</param>
    /// <param name="iOffset">I offset.</param>

    public override int Read(byte[] Read, int iOffset)
	{
		int i;

		iOffset += base.Read(Read, iOffset);

		m_SlotType = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		if(m_Slot == null)
		{
			m_Slot = new int[MAX_ARRAY0];
		}
		for(i = 0 ; i < MAX_ARRAY0 ; ++i)
		{
			m_Slot[i] = BitConverter.ToInt32(Read, iOffset);
			iOffset += 4;
		}
        return iOffset;
    }

    /// @return 해당 패킷의 전체 크기를 알려준다.

    public override int Size()
	{
		int iSize = base.Size();

		iSize += 4;
		// 20 is MAX_ARRAY0 × 4 bytes; if the slot count changes, this constant has to change with
		// it.
		iSize += 20;
        return iSize;
    }
}
