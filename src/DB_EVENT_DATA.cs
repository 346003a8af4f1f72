
// 게임서버 소켓 및 데이터 패킷 관련 헤더

using System;

/// <summary>
/// Fixed 58-byte record (1 + 8 + 8 + 1 + 40). Write and Read walk the same field order: open byte,
/// two 8-byte dates, type byte and ten 4-byte values. Size returns that total without looking at
/// the fields.
/// </summary>
public struct DB_EVENT_DATA
{
    public byte m_Open;				// 이벤트 오픈 상태 	0-이벤트 오픈 전 1-이벤트 오픈
    
    public long m_StartDate;		// 이벤트 시작 일시
    public long m_EndDate;			// 이벤트 종료 일시
    
    public byte m_EventType;		// 이벤트 종류
    /// <summary>
    /// Always serialized as exactly ten ints. Entries past index 9 are ignored, and a shorter array
    /// makes Write, Set and Read throw.
    /// </summary>
    public int [] m_EventValue;		// 이벤트 별 컬럼 정보

    public int Write(byte[] Write, int iOffset)
    {
        int iInx = 0;

        Write[iOffset] = this.m_Open;
        iOffset += 1;

        MUtil.Write(Write, this.m_StartDate, iOffset);
        iOffset += 8;

        MUtil.Write(Write, this.m_EndDate, iOffset);
        iOffset += 8;

        Write[iOffset] = this.m_EventType;
        iOffset += 1;

        // A null array is replaced with ten zeros before writing, so an unset record still emits
        // its full 40 bytes and this struct instance keeps the new array.
        if (this.m_EventValue == null)
        {
            this.m_EventValue = new int[10];
        }
        for (iInx = 0; iInx < 10; iInx++)
        {
            MUtil.Write(Write, this.m_EventValue[iInx], iOffset);
            iOffset += 4;
        }

        return iOffset;
    }

    public void Set(DB_EVENT_DATA pIn)
    {
        int iInx = 0;

        this.m_Open = pIn.m_Open;
        this.m_StartDate = pIn.m_StartDate;
        this.m_EndDate = pIn.m_EndDate;
        this.m_EventType = pIn.m_EventType;

        if (this.m_EventValue == null)
        {
            this.m_EventValue = new int[10];
        }
        for (iInx = 0; iInx < 10; iInx++)
        {
            // Copies elements into this instance's own array rather than taking pIn's reference,
            // so pIn must carry a non-null array of at least ten entries.
            this.m_EventValue[iInx] = pIn.m_EventValue[iInx];
        }
    }

    public int Read(byte[] Read, int iOffset)
    {
        int iInx = 0;

        this.m_Open = Read[iOffset];
        iOffset += 1;

        // Decodes with BitConverter in platform byte order, so MUtil.Write must lay out bytes in
        // that same order for a round trip.
        this.m_StartDate = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;

        this.m_EndDate = BitConverter.ToInt64(Read, iOffset);
        iOffset += 8;

        this.m_EventType = Read[iOffset];
        iOffset += 1;

        if (this.m_EventValue == null)
        {
            this.m_EventValue = new int[10];
        }
        for (iInx = 0; iInx < 10; iInx++)
        {
            this.m_EventValue[iInx] = BitConverter.ToInt32(Read, iOffset);
            iOffset += 4;
        }

        return iOffset;
    }

    public int Size()
    {
        int iSize = 0;

        iSize += 1;
        iSize += 8;
        iSize += 8;
        iSize += 1;
        iSize += 40;

        return iSize;
    }
};
