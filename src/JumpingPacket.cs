/*
 * Message classes for a request and acknowledgement protocol, each serialized as a fixed 12-byte
 * header followed by a fixed-size body. JPPacket holds the header. Each subclass overrides Write,
 * Read and Size to call the base first and then add its own fields, so the header comes first and
 * Size is 12 plus the body width. Each subclass declares a g_Type constant, with request and
 * acknowledgement types numbered one apart. Nothing here copies that constant into m_Type or
 * Size() into m_Size.
 */
using System;

/// <summary>
/// Header common to every packet: 2 + 2 + 2 + 2 + 4 = 12 bytes, in field order.
/// </summary>
public class JPPacket
{
    public short m_Size;
    public short m_Type;
    public short m_Error;
    public short m_CallbackID;
    public int m_ConnectionID;

    public JPPacket()
    {
    }
    /// <summary>
    /// Writes the header as it stands, including whatever m_Size and m_Type hold, and returns
    /// iOffset + 12 so that subclasses can place their body.
    /// </summary>
    public virtual int Write(byte[] Write, int iOffset)
    {
        MUtil.Write(Write, m_Size, iOffset);
        iOffset += 2;
        MUtil.Write(Write, m_Type, iOffset);
        iOffset += 2;
        MUtil.Write(Write, m_Error, iOffset);
        iOffset += 2;
        MUtil.Write(Write, m_CallbackID, iOffset);
        iOffset += 2;
        MUtil.Write(Write, m_ConnectionID, iOffset);
        iOffset += 4;
        return iOffset;
    }
    /// <summary>
    /// Not virtual. Subclasses add Set overloads for their own type, so a call through a
    /// JPPacket-typed reference binds here and copies only the header.
    /// </summary>
    public void Set(JPPacket pIn)
    {
        m_Size = pIn.m_Size;
        m_Type = pIn.m_Type;
        m_Error = pIn.m_Error;
        m_CallbackID = pIn.m_CallbackID;
        m_ConnectionID = pIn.m_ConnectionID;
    }
    /// <summary>
    /// Reads the header in the same order as Write; BitConverter throws if the buffer ends before
    /// the 12 bytes.
    /// </summary>
    public virtual int Read(byte[] Read, int iOffset)
    {
        m_Size = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;
        m_Type = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;
        m_Error = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;
        m_CallbackID = BitConverter.ToInt16(Read, iOffset);
        iOffset += 2;
        m_ConnectionID = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        return iOffset;
    }
    /// <summary>
    /// Virtual, so a JPPacket reference reports the full size of the actual packet, for example
    /// 8216 for the acknowledgement types with a response buffer.
    /// </summary>
    public virtual int Size()
    {
        int iSize = 0;
        iSize += 2; // m_Size
        iSize += 2; // m_Type
        iSize += 2; // m_Error
        iSize += 2; // m_CallbackID
        iSize += 4; // m_ConnectionID
        return iSize;
    }
}
/// <summary>
/// Header-only packet with an empty body, so Size() is 12.
/// </summary>
public class JPPacketAliveReq : JPPacket
{
    public const short g_Type = 10000;
    public JPPacketAliveReq()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset = base.Write(Write, iOffset);
        return iOffset;
    }
    public void Set(JPPacketAliveReq pIn)
    {
        base.Set(pIn);
    }
    public override int Read(byte[] Read, int iOffset)
    {
        iOffset = base.Read(Read, iOffset);
        return iOffset;
    }
    public override int Size()
    {
        int iSize = base.Size();
        return iSize;
    }
};
/// <summary>
/// Header-only counterpart of type 10001; every override only delegates to the base.
/// </summary>
public class JPPacketAliveAck : JPPacket
{
    public const short g_Type = 10001;
    public JPPacketAliveAck()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset = base.Write(Write, iOffset);
        return iOffset;
    }
    public void Set(JPPacketAliveAck pIn)
    {
        base.Set(pIn);
    }
    public override int Read(byte[] Read, int iOffset)
    {
        iOffset = base.Read(Read, iOffset);
        return iOffset;
    }
    public override int Size()
    {
        int iSize = base.Size();
        return iSize;
    }
};
/// <summary>
/// Request with a single 1024-byte string slot, 12 + 1024 = 1036 bytes in total.
/// </summary>
public class JPPacketJsonReq : JPPacket
{
    public const short g_Type = 10002;
    public string m_Request;
    public JPPacketJsonReq()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset = base.Write(Write, iOffset);
        // The string always takes 1024 bytes, so the packet length does not depend on the request
        // text.
        MUtil.WriteString(Write, m_Request, iOffset, 1024);
        iOffset += 1024;
        return iOffset;
    }
    public void Set(JPPacketJsonReq pIn)
    {
        base.Set(pIn);
        m_Request = pIn.m_Request;
    }
    public override int Read(byte[] Read, int iOffset)
    {
        iOffset = base.Read(Read, iOffset);
        m_Request = MUtil.ReadString(Read, iOffset, 1024);
        iOffset += 1024;
        return iOffset;
    }
    public override int Size()
    {
        int iSize = base.Size();
        iSize += 1024; // m_Request
        return iSize;
    }
};
/// <summary>
/// Acknowledgement with three ints and an 8192-byte response buffer: 12 + 12 + 8192 = 8216 bytes,
/// which still fits in the short m_Size field.
/// </summary>
public class JPPacketJsonAck : JPPacket
{
    public const short g_Type = 10003;
    public int m_TotalSize;
    public int m_ResponseOffset;
    public int m_ResponseSize;
    /// <summary>
    /// Allocated at construction, and allocated again by Write, Set or Read if set to null; a
    /// replacement array needs at least 8192 elements because every loop runs the full length.
    /// </summary>
    public byte[] m_Response = new byte[8192];
    public JPPacketJsonAck()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        int i = 0;
        iOffset = base.Write(Write, iOffset);
        MUtil.Write(Write, m_TotalSize, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_ResponseOffset, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_ResponseSize, iOffset);
        iOffset += 4;
        if (m_Response == null)
        {
            m_Response = new byte[8192];
        }
        // All 8192 bytes are copied whatever m_ResponseSize holds; no code here ties the three
        // ints to the buffer contents.
        for (i = 0; i < 8192; i++)
        {
            Write[iOffset] = m_Response[i];
            iOffset += 1;
        }
        return iOffset;
    }
    public void Set(JPPacketJsonAck pIn)
    {
        int i = 0;
        base.Set(pIn);
        m_TotalSize = pIn.m_TotalSize;
        m_ResponseOffset = pIn.m_ResponseOffset;
        m_ResponseSize = pIn.m_ResponseSize;
        if (m_Response == null)
        {
            m_Response = new byte[8192];
        }
        // Copies byte by byte into this object's existing buffer and does not take pIn's
        // reference; pIn.m_Response must be non-null with at least 8192 elements.
        for (i = 0; i < 8192; i++)
        {
            m_Response[i] = pIn.m_Response[i];
        }
    }
    public override int Read(byte[] Read, int iOffset)
    {
        int i = 0;
        iOffset = base.Read(Read, iOffset);
        m_TotalSize = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_ResponseOffset = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_ResponseSize = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        if (m_Response == null)
        {
            m_Response = new byte[8192];
        }
        // Reads exactly 8192 bytes after the three ints, so Read needs 8216 bytes from iOffset.
        for (i = 0; i < 8192; i++)
        {
            m_Response[i] = Read[iOffset];
            iOffset += 1;
        }
        return iOffset;
    }
    public override int Size()
    {
        int iSize = base.Size();
        iSize += 4; // m_TotalSize
        iSize += 4; // m_ResponseOffset
        iSize += 4; // m_ResponseSize
        iSize += 8192; // m_Response
        return iSize;
    }
};
/// <summary>
/// Same 1036-byte layout as the JSON request; only g_Type 10010 tells them apart.
/// </summary>
public class JPPacketPatchReq : JPPacket
{
    public const short g_Type = 10010;
    public string m_Request;
    public JPPacketPatchReq()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset = base.Write(Write, iOffset);
        MUtil.WriteString(Write, m_Request, iOffset, 1024);
        iOffset += 1024;
        return iOffset;
    }
    public void Set(JPPacketPatchReq pIn)
    {
        base.Set(pIn);
        m_Request = pIn.m_Request;
    }
    public override int Read(byte[] Read, int iOffset)
    {
        iOffset = base.Read(Read, iOffset);
        m_Request = MUtil.ReadString(Read, iOffset, 1024);
        iOffset += 1024;
        return iOffset;
    }
    public override int Size()
    {
        int iSize = base.Size();
        iSize += 1024; // m_Request
        return iSize;
    }
};
/// <summary>
/// Same 8216-byte layout and buffer rules as the JSON acknowledgement, under type 10011.
/// </summary>
public class JPPacketPatchAck : JPPacket
{
    public const short g_Type = 10011;
    public int m_TotalSize;
    public int m_ResponseOffset;
    public int m_ResponseSize;
    public byte[] m_Response = new byte[8192];
    public JPPacketPatchAck()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        int i = 0;
        iOffset = base.Write(Write, iOffset);
        MUtil.Write(Write, m_TotalSize, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_ResponseOffset, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_ResponseSize, iOffset);
        iOffset += 4;
        if (m_Response == null)
        {
            m_Response = new byte[8192];
        }
        for (i = 0; i < 8192; i++)
        {
            Write[iOffset] = m_Response[i];
            iOffset += 1;
        }
        return iOffset;
    }
    public void Set(JPPacketPatchAck pIn)
    {
        int i = 0;
        base.Set(pIn);
        m_TotalSize = pIn.m_TotalSize;
        m_ResponseOffset = pIn.m_ResponseOffset;
        m_ResponseSize = pIn.m_ResponseSize;
        if (m_Response == null)
        {
            m_Response = new byte[8192];
        }
        for (i = 0; i < 8192; i++)
        {
            m_Response[i] = pIn.m_Response[i];
        }
    }
    public override int Read(byte[] Read, int iOffset)
    {
        int i = 0;
        iOffset = base.Read(Read, iOffset);
        m_TotalSize = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_ResponseOffset = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_ResponseSize = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        if (m_Response == null)
        {
            m_Response = new byte[8192];
        }
        for (i = 0; i < 8192; i++)
        {
            m_Response[i] = Read[iOffset];
            iOffset += 1;
        }
        return iOffset;
    }
    public override int Size()
    {
        int iSize = base.Size();
        iSize += 4; // m_TotalSize
        iSize += 4; // m_ResponseOffset
        iSize += 4; // m_ResponseSize
        iSize += 8192; // m_Response
        return iSize;
    }
};
/// <summary>
/// Another 1036-byte request layout, type 10020.
/// </summary>
public class JPPacketCertifyReq : JPPacket
{
    public const short g_Type = 10020;
    public string m_Request;
    public JPPacketCertifyReq()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset = base.Write(Write, iOffset);
        MUtil.WriteString(Write, m_Request, iOffset, 1024);
        iOffset += 1024;
        return iOffset;
    }
    public void Set(JPPacketCertifyReq pIn)
    {
        base.Set(pIn);
        m_Request = pIn.m_Request;
    }
    public override int Read(byte[] Read, int iOffset)
    {
        iOffset = base.Read(Read, iOffset);
        m_Request = MUtil.ReadString(Read, iOffset, 1024);
        iOffset += 1024;
        return iOffset;
    }
    public override int Size()
    {
        int iSize = base.Size();
        iSize += 1024; // m_Request
        return iSize;
    }
};
/// <summary>
/// 8216-byte acknowledgement of type 10021, numbered to pair with the certify request.
/// </summary>
public class JPPacketCertifyAck : JPPacket
{
    public const short g_Type = 10021;
    public int m_TotalSize;
    public int m_ResponseOffset;
    public int m_ResponseSize;
    public byte[] m_Response = new byte[8192];
    public JPPacketCertifyAck()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        int i = 0;
        iOffset = base.Write(Write, iOffset);
        MUtil.Write(Write, m_TotalSize, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_ResponseOffset, iOffset);
        iOffset += 4;
        MUtil.Write(Write, m_ResponseSize, iOffset);
        iOffset += 4;
        if (m_Response == null)
        {
            m_Response = new byte[8192];
        }
        for (i = 0; i < 8192; i++)
        {
            Write[iOffset] = m_Response[i];
            iOffset += 1;
        }
        return iOffset;
    }
    public void Set(JPPacketCertifyAck pIn)
    {
        int i = 0;
        base.Set(pIn);
        m_TotalSize = pIn.m_TotalSize;
        m_ResponseOffset = pIn.m_ResponseOffset;
        m_ResponseSize = pIn.m_ResponseSize;
        if (m_Response == null)
        {
            m_Response = new byte[8192];
        }
        for (i = 0; i < 8192; i++)
        {
            m_Response[i] = pIn.m_Response[i];
        }
    }
    public override int Read(byte[] Read, int iOffset)
    {
        int i = 0;
        iOffset = base.Read(Read, iOffset);
        m_TotalSize = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_ResponseOffset = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        m_ResponseSize = BitConverter.ToInt32(Read, iOffset);
        iOffset += 4;
        if (m_Response == null)
        {
            m_Response = new byte[8192];
        }
        for (i = 0; i < 8192; i++)
        {
            m_Response[i] = Read[iOffset];
            iOffset += 1;
        }
        return iOffset;
    }
    public override int Size()
    {
        int iSize = base.Size();
        iSize += 4; // m_TotalSize
        iSize += 4; // m_ResponseOffset
        iSize += 4; // m_ResponseSize
        iSize += 8192; // m_Response
        return iSize;
    }
};
/// <summary>
/// Carries a LOGIN_INFO record plus service and device bytes; the size is 12 + m_LoginInfo.Size() +
/// 2.
/// </summary>
public class JPPacketPlayerLoginInfoReq : JPPacket
{
    public const short g_Type = 19010;
    public LOGIN_INFO m_LoginInfo;
    public byte m_ServiceType;
    public byte m_DeviceType;
    public JPPacketPlayerLoginInfoReq()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset = base.Write(Write, iOffset);
        // The nested Write's returned offset is ignored and the cursor moves by
        // m_LoginInfo.Size(), so that value must equal the bytes LOGIN_INFO writes.
        m_LoginInfo.Write(Write, iOffset);
        iOffset += m_LoginInfo.Size();
        Write[iOffset] = m_ServiceType;
        iOffset += 1;
        Write[iOffset] = m_DeviceType;
        iOffset += 1;
        return iOffset;
    }
    public void Set(JPPacketPlayerLoginInfoReq pIn)
    {
        base.Set(pIn);
        m_LoginInfo.Set(pIn.m_LoginInfo);
        m_ServiceType = pIn.m_ServiceType;
        m_DeviceType = pIn.m_DeviceType;
    }
    public override int Read(byte[] Read, int iOffset)
    {
        iOffset = base.Read(Read, iOffset);
        // Moves by Size() as Write does; the two single bytes follow right after the login record.
        m_LoginInfo.Read(Read, iOffset);
        iOffset += m_LoginInfo.Size();
        m_ServiceType = Read[iOffset];
        iOffset += 1;
        m_DeviceType = Read[iOffset];
        iOffset += 1;
        return iOffset;
    }
    public override int Size()
    {
        int iSize = base.Size();
        iSize += m_LoginInfo.Size(); // m_LoginInfo
        iSize += 1; // m_ServiceType
        iSize += 1; // m_DeviceType
        return iSize;
    }
};
/// <summary>
/// Reply with a 64-byte account id slot and a 40-byte auth code slot, 12 + 64 + 40 = 116 bytes in
/// total.
/// </summary>
public class JPPacketPlayerLoginInfoAck : JPPacket
{
    public const short g_Type = 19011;
    public string m_AccountID;
    public string m_AuthCode;
    public JPPacketPlayerLoginInfoAck()
    {
    }
    public override int Write(byte[] Write, int iOffset)
    {
        iOffset = base.Write(Write, iOffset);
        MUtil.WriteString(Write, m_AccountID, iOffset, 64);
        iOffset += 64;
        MUtil.WriteString(Write, m_AuthCode, iOffset, 40);
        iOffset += 40;
        return iOffset;
    }
    public void Set(JPPacketPlayerLoginInfoAck pIn)
    {
        base.Set(pIn);
        m_AccountID = pIn.m_AccountID;
        m_AuthCode = pIn.m_AuthCode;
    }
    public override int Read(byte[] Read, int iOffset)
    {
        iOffset = base.Read(Read, iOffset);
        m_AccountID = MUtil.ReadString(Read, iOffset, 64);
        iOffset += 64;
        m_AuthCode = MUtil.ReadString(Read, iOffset, 40);
        iOffset += 40;
        return iOffset;
    }
    public override int Size()
    {
        int iSize = base.Size();
        iSize += 64; // m_AccountID
        iSize += 40; // m_AuthCode
        return iSize;
    }
};
