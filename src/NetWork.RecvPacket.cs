/*
 * Serializes a set of message classes to and from flat byte arrays with fixed layouts. Each class
 * extends JPPacket and calls the base first, so the base bytes come before the class's own fields.
 * In every class, Write and Read walk the same fields in the same order and move an offset by a
 * fixed width per field. Size adds those same widths to base.Size(), and Set copies another
 * instance's fields into this one. Strings take fixed-width slots and arrays are always sent at
 * full capacity, so a packet's length never depends on its content. Field order and widths must
 * stay identical across Write, Read and Size, or reading starts at the wrong bytes.
 */
using System;
using System.Net.Sockets;
using Debug = UnityEngine.Debug;

/// <summary>
/// Carries guild numbers, a name, seven skill bytes, an attendance byte and notice text. After the
/// base part the payload is 252 bytes: 4+2+4+2+2 for the integers, 100 for the name, 7 for the
/// skills, 1 for attendance and 130 for the notice.
/// </summary>
public class JPPacketGuildLoadAck : JPPacket
{
    /// <summary>
    /// Type code constant for this class. Every class in this file declares a different value, and
    /// none of the methods shown here read it.
    /// </summary>
    public const short g_Type = 17511;
	public Int32 m_GuildUID;
	public Int16 m_GuildLevel;
	public Int32 m_GuildExp;
	public Int16 m_GuildSP;
	public Int16 m_GuildMark;
	public string m_GuildName;
	/// <summary>
	/// Exactly seven bytes go on the wire. Write, Read and Set index positions 0 to 6, so an
	/// assigned array shorter than seven throws and any extra entries are ignored.
	/// </summary>
	public Byte[] m_GuildSkill=new Byte[7];
	public Byte m_Attendance;
	public string m_Notice;

	public JPPacketGuildLoadAck() {}

	/// <summary>
	/// Writes the base part, then each field at the running offset, and returns the offset just
	/// past the last byte written. The buffer needs room for Size() bytes from the start offset.
	/// The direct byte stores throw IndexOutOfRangeException if it runs out, and by then the
	/// earlier fields are already written.
	/// </summary>
	public override int Write( byte[] Write , int iOffset )
	{
		// Adds whatever base.Write returns to iOffset, so this class's fields start right after
		// the bytes the base wrote.
		iOffset += base.Write( Write , iOffset );
		// MUtil.Write stores the value, and the code then moves the offset itself. The step must
		// match the field type: 4 for Int32, 2 for Int16.
		MUtil.Write( Write , m_GuildUID , iOffset );
		iOffset += 4;
		MUtil.Write( Write , m_GuildLevel , iOffset );
		iOffset += 2;
		MUtil.Write( Write , m_GuildExp , iOffset );
		iOffset += 4;
		MUtil.Write( Write , m_GuildSP , iOffset );
		iOffset += 2;
		MUtil.Write( Write , m_GuildMark , iOffset );
		iOffset += 2;
		// The name always takes a 100-byte slot. The offset moves by 100 whatever the string's
		// length, which keeps every later field at a fixed position.
		MUtil.WriteString( Write , m_GuildName , iOffset , 100 );
		iOffset += 100;
		// A null skill array is replaced with seven zero bytes, so Write still sends the full
		// seven-byte block. This changes the field as a side effect.
		if( m_GuildSkill == null ) m_GuildSkill = new Byte[ 7 ];
		for( int i = 0 ; i < 7 ; i++ )
		{
			Write[ iOffset ] = m_GuildSkill[ i ];
			iOffset++;
		}
		// Attendance is copied as one raw byte with no conversion.
		Write[ iOffset ] = m_Attendance;
		iOffset++;
		// Notice takes a fixed 130-byte slot, the last and widest field.
		MUtil.WriteString( Write , m_Notice , iOffset , 130 );
		iOffset += 130;
		// The result is an absolute offset, not a length. With iOffset 0 and base.Write returning
		// h, it is h + 252.
		return iOffset;
	}

	/// <summary>
	/// Copies pIn after the base copy. The string fields take pIn's references, while the skill
	/// bytes go into this instance's own array, so later changes to pIn's array are not seen here.
	/// </summary>
	public void Set( JPPacketGuildLoadAck pIn )
	{
		base.Set( pIn );
		m_GuildUID = pIn.m_GuildUID;
		m_GuildLevel = pIn.m_GuildLevel;
		m_GuildExp = pIn.m_GuildExp;
		m_GuildSP = pIn.m_GuildSP;
		m_GuildMark = pIn.m_GuildMark;
		m_GuildName = pIn.m_GuildName;
		if( m_GuildSkill == null ) m_GuildSkill = new Byte[ 7 ];
		// pIn.m_GuildSkill must hold at least seven bytes, or this loop throws.
		for( int i = 0 ; i < 7 ; i++ ) m_GuildSkill[ i ] = pIn.m_GuildSkill[ i ];
		m_Attendance = pIn.m_Attendance;
		m_Notice = pIn.m_Notice;
	}

	/// <summary>
	/// Mirrors Write field for field, with the same widths and order, and returns the offset after
	/// the last field. BitConverter uses the machine's byte order and throws if fewer bytes remain
	/// than the value needs.
	/// </summary>
	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_GuildUID = BitConverter.ToInt32( Read , iOffset );
		iOffset += 4;
		m_GuildLevel = BitConverter.ToInt16( Read , iOffset );
		iOffset += 2;
		m_GuildExp = BitConverter.ToInt32( Read , iOffset );
		iOffset += 4;
		m_GuildSP = BitConverter.ToInt16( Read , iOffset );
		iOffset += 2;
		m_GuildMark = BitConverter.ToInt16( Read , iOffset );
		iOffset += 2;
		// Reads a fixed 100-byte slot. The offset moves by 100 whatever the decoded string's
		// length.
		m_GuildName = MUtil.ReadString( Read , iOffset , 100 );
		iOffset += 100;
		// Skill bytes are stored into the existing array in place, so any other reference to that
		// array sees the new values.
		if( m_GuildSkill == null ) m_GuildSkill = new Byte[ 7 ];
		for( int i = 0 ; i < 7 ; i++ )
		{
			m_GuildSkill[ i ] = Read[ iOffset ];
			iOffset++;
		}
		m_Attendance = Read[ iOffset ];
		iOffset++;
		m_Notice = MUtil.ReadString( Read , iOffset , 130 );
		iOffset += 130;
		return iOffset;
	}
	
	/// <summary>
	/// Must list the same widths as Write and Read. Adding or moving a field means changing all
	/// three methods.
	/// </summary>
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 4; 
			iSize += 2; 
			iSize += 4; 
			iSize += 2; 
			iSize += 2; 
			iSize += 100; 
			iSize += 7; 
			iSize += 1; 
			iSize += 130; 
		return iSize;
	}
}
/// <summary>
/// Has no fields of its own, so Write, Read, Size and Set only pass through to JPPacket. Its
/// serialized form is just the base part.
/// </summary>
public class JPPacketGuildLevelUpReq : JPPacket
{
    public const short g_Type = 17520;

	public JPPacketGuildLevelUpReq() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		return iOffset;
	}
	
	public void Set( JPPacketGuildLevelUpReq pIn )
	{
		base.Set( pIn );
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
		return iSize;
	}
}
/// <summary>
/// Two 4-byte integers follow the base part, eight payload bytes in all, in the same order in
/// Write, Read and Size.
/// </summary>
public class JPPacketSetGuildSkillReq : JPPacket
{
    public const short g_Type = 17521;
	public Int32 m_CommandType;
	public Int32 m_SkillID;

	public JPPacketSetGuildSkillReq() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		MUtil.Write( Write , m_CommandType , iOffset );
		iOffset += 4;
		MUtil.Write( Write , m_SkillID , iOffset );
		iOffset += 4;
		return iOffset;
	}

	public void Set( JPPacketSetGuildSkillReq pIn )
	{
		base.Set( pIn );
		m_CommandType = pIn.m_CommandType;
		m_SkillID = pIn.m_SkillID;
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_CommandType = BitConverter.ToInt32( Read , iOffset );
		iOffset += 4;
		m_SkillID = BitConverter.ToInt32( Read , iOffset );
		iOffset += 4;
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 4; 
			iSize += 4; 
		return iSize;
	}
}
/// <summary>
/// Payload is 29 bytes (4+2+2+4+2+7+4+4). Here the mark comes before the level, the reverse of
/// JPPacketGuildLoadAck, so neither class can read the other's bytes.
/// </summary>
public class JPPacketGuildInfoUpdateAck : JPPacket
{
    public const short g_Type = 17522;
	public Int32 m_GuildUID;
	public Int16 m_GuildMark;
	public Int16 m_GuildLevel;
	public Int32 m_GuildExp;
	public Int16 m_GuildSP;
	/// <summary>
	/// Same seven-byte rule as the other skill arrays: a fixed count on the wire, and a null array
	/// is replaced with zeros before use.
	/// </summary>
	public Byte[] m_GuildSkill=new Byte[7];
	public Int32 m_AttendanceCount;
	public Int32 m_MemberCount;

	public JPPacketGuildInfoUpdateAck() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		MUtil.Write( Write , m_GuildUID , iOffset );
		iOffset += 4;
		MUtil.Write( Write , m_GuildMark , iOffset );
		iOffset += 2;
		MUtil.Write( Write , m_GuildLevel , iOffset );
		iOffset += 2;
		MUtil.Write( Write , m_GuildExp , iOffset );
		iOffset += 4;
		MUtil.Write( Write , m_GuildSP , iOffset );
		iOffset += 2;
		if( m_GuildSkill == null ) m_GuildSkill = new Byte[ 7 ];
		for( int i = 0 ; i < 7 ; i++ )
		{
			Write[ iOffset ] = m_GuildSkill[ i ];
			iOffset++;
		}
		// Both counts are full 4-byte integers here, unlike the single attendance byte in
		// JPPacketGuildLoadAck.
		MUtil.Write( Write , m_AttendanceCount , iOffset );
		iOffset += 4;
		MUtil.Write( Write , m_MemberCount , iOffset );
		iOffset += 4;
		return iOffset;
	}

	public void Set( JPPacketGuildInfoUpdateAck pIn )
	{
		base.Set( pIn );
		m_GuildUID = pIn.m_GuildUID;
		m_GuildMark = pIn.m_GuildMark;
		m_GuildLevel = pIn.m_GuildLevel;
		m_GuildExp = pIn.m_GuildExp;
		m_GuildSP = pIn.m_GuildSP;
		if( m_GuildSkill == null ) m_GuildSkill = new Byte[ 7 ];
		// Copies the seven bytes by value, so pIn.m_GuildSkill must hold at least seven entries.
		for( int i = 0 ; i < 7 ; i++ ) m_GuildSkill[ i ] = pIn.m_GuildSkill[ i ];
		m_AttendanceCount = pIn.m_AttendanceCount;
		m_MemberCount = pIn.m_MemberCount;
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_GuildUID = BitConverter.ToInt32( Read , iOffset );
		iOffset += 4;
		m_GuildMark = BitConverter.ToInt16( Read , iOffset );
		iOffset += 2;
		m_GuildLevel = BitConverter.ToInt16( Read , iOffset );
		iOffset += 2;
		m_GuildExp = BitConverter.ToInt32( Read , iOffset );
		iOffset += 4;
		m_GuildSP = BitConverter.ToInt16( Read , iOffset );
		iOffset += 2;
		if( m_GuildSkill == null ) m_GuildSkill = new Byte[ 7 ];
		for( int i = 0 ; i < 7 ; i++ )
		{
			m_GuildSkill[ i ] = Read[ iOffset ];
			iOffset++;
		}
		m_AttendanceCount = BitConverter.ToInt32( Read , iOffset );
		iOffset += 4;
		m_MemberCount = BitConverter.ToInt32( Read , iOffset );
		iOffset += 4;
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 4; 
			iSize += 2; 
			iSize += 2; 
			iSize += 4; 
			iSize += 2; 
			iSize += 7; 
			iSize += 4; 
			iSize += 4; 
		return iSize;
	}
}
/// <summary>
/// Guild id plus the seven skill bytes: 11 payload bytes.
/// </summary>
public class JPPacketGetTargetGuildSkillAck : JPPacket
{
    public const short g_Type = 17523;
	public Int32 m_GuildUID;
	public Byte[] m_GuildSkill=new Byte[7];

	public JPPacketGetTargetGuildSkillAck() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		MUtil.Write( Write , m_GuildUID , iOffset );
		iOffset += 4;
		if( m_GuildSkill == null ) m_GuildSkill = new Byte[ 7 ];
		for( int i = 0 ; i < 7 ; i++ )
		{
			Write[ iOffset ] = m_GuildSkill[ i ];
			iOffset++;
		}
		return iOffset;
	}

	public void Set( JPPacketGetTargetGuildSkillAck pIn )
	{
		base.Set( pIn );
		m_GuildUID = pIn.m_GuildUID;
		if( m_GuildSkill == null ) m_GuildSkill = new Byte[ 7 ];
		// The skill bytes are copied element by element into this instance's array rather than
		// sharing pIn's array.
		for( int i = 0 ; i < 7 ; i++ ) m_GuildSkill[ i ] = pIn.m_GuildSkill[ i ];
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_GuildUID = BitConverter.ToInt32( Read , iOffset );
		iOffset += 4;
		if( m_GuildSkill == null ) m_GuildSkill = new Byte[ 7 ];
		for( int i = 0 ; i < 7 ; i++ )
		{
			m_GuildSkill[ i ] = Read[ iOffset ];
			iOffset++;
		}
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 4; 
			iSize += 7; 
		return iSize;
	}
}
/// <summary>
/// A request with no fields of its own; its serialized form is whatever JPPacket writes.
/// </summary>
public class JPPacketGetMyGuildRecordReq : JPPacket
{
    public const short g_Type = 17530;

	public JPPacketGetMyGuildRecordReq() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		return iOffset;
	}
	
	public void Set( JPPacketGetMyGuildRecordReq pIn )
	{
		base.Set( pIn );
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
		return iSize;
	}
}
/// <summary>
/// An 8-byte total, a 2-byte count, then thirty GUILD_RECORD entries. The loops always cover all
/// thirty slots, whatever m_DataCount holds.
/// </summary>
public class JPPacketGetMyGuildRecordAck : JPPacket
{
    public const short g_Type = 17531;
	public Int64 m_MazeBossTotalHP;
	public Int16 m_DataCount;
	public GUILD_RECORD[] m_Data=new GUILD_RECORD[30];

	public JPPacketGetMyGuildRecordAck() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		MUtil.Write( Write , m_MazeBossTotalHP , iOffset );
		iOffset += 8;
		MUtil.Write( Write , m_DataCount , iOffset );
		iOffset += 2;
		if( m_Data == null ) m_Data = new GUILD_RECORD[ 30 ];
		// Each record writes itself at the current offset. The return value of its Write is
		// ignored, and the offset moves by the record's Size() instead, so that Size must equal
		// the bytes its Write produces.
		for( int i = 0 ; i < 30 ; i++ )
		{
			m_Data[ i ].Write( Write , iOffset );
			iOffset += m_Data[ i ].Size();
		}
		return iOffset;
	}

	public void Set( JPPacketGetMyGuildRecordAck pIn )
	{
		base.Set( pIn );
		m_MazeBossTotalHP = pIn.m_MazeBossTotalHP;
		m_DataCount = pIn.m_DataCount;
		if( m_Data == null ) m_Data = new GUILD_RECORD[ 30 ];
		// Delegates each element copy to GUILD_RECORD.Set. pIn.m_Data needs at least thirty
		// entries.
		for( int i = 0 ; i < 30 ; i++ ) m_Data[ i ].Set( pIn.m_Data[ i ] );
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_MazeBossTotalHP = BitConverter.ToInt64( Read , iOffset );
		iOffset += 8;
		m_DataCount = BitConverter.ToInt16( Read , iOffset );
		iOffset += 2;
		if( m_Data == null ) m_Data = new GUILD_RECORD[ 30 ];
		for( int i = 0 ; i < 30 ; i++ )
		{
			// The return value of each record's Read is ignored; the offset moves by its Size(),
			// so Size must equal the bytes Read consumes.
			m_Data[ i ].Read( Read , iOffset );
			iOffset += m_Data[ i ].Size();
		}
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 8; 
			iSize += 2; 
			// Size() allocates m_Data if it is null, so even this query can change the object.
			if( m_Data == null ) m_Data = new GUILD_RECORD[ 30 ];
			// Multiplies element 0's size by thirty. This matches Write and Read only while every
			// record reports the same Size(). With records of size r the payload is 10 + 30r.
			iSize += m_Data[0].Size() * 30; 
		return iSize;
	}
}
/// <summary>
/// A single 100-byte name slot after the base part, the same width as the name field in
/// JPPacketGuildLoadAck.
/// </summary>
public class JPPacketGuildNameChangeReq : JPPacket
{
    public const short g_Type = 17540;
	public string m_GuildName;

	public JPPacketGuildNameChangeReq() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		MUtil.WriteString( Write , m_GuildName , iOffset , 100 );
		iOffset += 100;
		return iOffset;
	}

	public void Set( JPPacketGuildNameChangeReq pIn )
	{
		base.Set( pIn );
		m_GuildName = pIn.m_GuildName;
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_GuildName = MUtil.ReadString( Read , iOffset , 100 );
		iOffset += 100;
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 100; 
		return iSize;
	}
}
/// <summary>
/// Same layout as the request: the base part, then a 100-byte name slot.
/// </summary>
public class JPPacketGuildNameChangeAck : JPPacket
{
    public const short g_Type = 17541;
	public string m_GuildName;

	public JPPacketGuildNameChangeAck() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		MUtil.WriteString( Write , m_GuildName , iOffset , 100 );
		iOffset += 100;
		return iOffset;
	}

	public void Set( JPPacketGuildNameChangeAck pIn )
	{
		base.Set( pIn );
		m_GuildName = pIn.m_GuildName;
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_GuildName = MUtil.ReadString( Read , iOffset , 100 );
		iOffset += 100;
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 100; 
		return iSize;
	}
}
/// <summary>
/// One raw byte after the base part, copied without conversion.
/// </summary>
public class JPPacketGuildDelegationStateReq : JPPacket
{
    public const short g_Type = 17550;
	public byte m_DelegationState;

	public JPPacketGuildDelegationStateReq() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		Write[ iOffset ] = m_DelegationState;
		iOffset++;
		return iOffset;
	}

	public void Set( JPPacketGuildDelegationStateReq pIn )
	{
		base.Set( pIn );
		m_DelegationState = pIn.m_DelegationState;
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_DelegationState = Read[ iOffset ];
		iOffset++;
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 1; 
		return iSize;
	}
}
/// <summary>
/// Same one-byte layout as the request, so its Size is base.Size() plus 1.
/// </summary>
public class JPPacketGuildDelegationStateAck : JPPacket
{
    public const short g_Type = 17551;
	public byte m_DelegationState;

	public JPPacketGuildDelegationStateAck() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		Write[ iOffset ] = m_DelegationState;
		iOffset++;
		return iOffset;
	}

	public void Set( JPPacketGuildDelegationStateAck pIn )
	{
		base.Set( pIn );
		m_DelegationState = pIn.m_DelegationState;
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_DelegationState = Read[ iOffset ];
		iOffset++;
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 1; 
		return iSize;
	}
}
/// <summary>
/// A 2-byte count, then all hundred DB_BILLING_HISTORY_DATA slots regardless of that count. The
/// payload is 2 + 100 times one entry's size.
/// </summary>
public class JPPacketBillingHistoryAck : JPPacket
{
    public const short g_Type = 17601;
	public Int16 m_DataCount;
	public DB_BILLING_HISTORY_DATA[] m_Data=new DB_BILLING_HISTORY_DATA[100];

	public JPPacketBillingHistoryAck() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		MUtil.Write( Write , m_DataCount , iOffset );
		iOffset += 2;
		if( m_Data == null ) m_Data = new DB_BILLING_HISTORY_DATA[ 100 ];
		for( int i = 0 ; i < 100 ; i++ )
		{
			// The offset moves by each entry's own Size(), not by what Write returns.
			m_Data[ i ].Write( Write , iOffset );
			iOffset += m_Data[ i ].Size();
		}
		return iOffset;
	}

	public void Set( JPPacketBillingHistoryAck pIn )
	{
		base.Set( pIn );
		m_DataCount = pIn.m_DataCount;
		if( m_Data == null ) m_Data = new DB_BILLING_HISTORY_DATA[ 100 ];
		for( int i = 0 ; i < 100 ; i++ ) m_Data[ i ].Set( pIn.m_Data[ i ] );
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_DataCount = BitConverter.ToInt16( Read , iOffset );
		iOffset += 2;
		if( m_Data == null ) m_Data = new DB_BILLING_HISTORY_DATA[ 100 ];
		for( int i = 0 ; i < 100 ; i++ )
		{
			m_Data[ i ].Read( Read , iOffset );
			iOffset += m_Data[ i ].Size();
		}
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 2; 
			if( m_Data == null ) m_Data = new DB_BILLING_HISTORY_DATA[ 100 ];
			// Uses element 0's size for all hundred slots, so the entries must have a uniform size
			// for this to agree with Write and Read.
			iSize += m_Data[0].Size() * 100; 
		return iSize;
	}
}
/// <summary>
/// 28 payload bytes: a 4-byte id, a 4-byte currency slot, a 16-byte price slot and a 4-byte device
/// value. The price travels as text in its slot, not as a number.
/// </summary>
public class JPPacketBillingReserveReq : JPPacket
{
    public const short g_Type = 17610;
	public Int32 m_BillingTID;
	public string m_Currency;
	public string m_Price;
	public Int32 m_DeviceType;

	public JPPacketBillingReserveReq() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		MUtil.Write( Write , m_BillingTID , iOffset );
		iOffset += 4;
		// Currency gets a 4-byte slot, and the offset moves by four whatever the string is.
		MUtil.WriteString( Write , m_Currency , iOffset , 4 );
		iOffset += 4;
		MUtil.WriteString( Write , m_Price , iOffset , 16 );
		iOffset += 16;
		MUtil.Write( Write , m_DeviceType , iOffset );
		iOffset += 4;
		return iOffset;
	}

	public void Set( JPPacketBillingReserveReq pIn )
	{
		base.Set( pIn );
		m_BillingTID = pIn.m_BillingTID;
		m_Currency = pIn.m_Currency;
		m_Price = pIn.m_Price;
		m_DeviceType = pIn.m_DeviceType;
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_BillingTID = BitConverter.ToInt32( Read , iOffset );
		iOffset += 4;
		m_Currency = MUtil.ReadString( Read , iOffset , 4 );
		iOffset += 4;
		m_Price = MUtil.ReadString( Read , iOffset , 16 );
		iOffset += 16;
		m_DeviceType = BitConverter.ToInt32( Read , iOffset );
		iOffset += 4;
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 4; 
			iSize += 4; 
			iSize += 16; 
			iSize += 4; 
		return iSize;
	}
}
/// <summary>
/// A single 256-byte text slot after the base part.
/// </summary>
public class JPPacketBillingReserveAck : JPPacket
{
    public const short g_Type = 17611;
	public string m_ReservedOrderID;

	public JPPacketBillingReserveAck() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		MUtil.WriteString( Write , m_ReservedOrderID , iOffset , 256 );
		iOffset += 256;
		return iOffset;
	}

	public void Set( JPPacketBillingReserveAck pIn )
	{
		base.Set( pIn );
		m_ReservedOrderID = pIn.m_ReservedOrderID;
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_ReservedOrderID = MUtil.ReadString( Read , iOffset , 256 );
		iOffset += 256;
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 256; 
		return iSize;
	}
}
/// <summary>
/// Reserves a 30000-byte text slot ahead of a 4-byte device value, so the payload is 30004 bytes.
/// Any buffer given to Write or Read needs that much room past the base part.
/// </summary>
public class JPPacketBillingVerifyReq : JPPacket
{
    public const short g_Type = 17620;
	public string m_PayInfo;
	public Int32 m_DeviceType;

	public JPPacketBillingVerifyReq() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		MUtil.WriteString( Write , m_PayInfo , iOffset , 30000 );
		iOffset += 30000;
		MUtil.Write( Write , m_DeviceType , iOffset );
		iOffset += 4;
		return iOffset;
	}

	public void Set( JPPacketBillingVerifyReq pIn )
	{
		base.Set( pIn );
		m_PayInfo = pIn.m_PayInfo;
		m_DeviceType = pIn.m_DeviceType;
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_PayInfo = MUtil.ReadString( Read , iOffset , 30000 );
		// m_DeviceType always sits 30000 bytes after the slot start, however short m_PayInfo is.
		iOffset += 30000;
		m_DeviceType = BitConverter.ToInt32( Read , iOffset );
		iOffset += 4;
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 30000; 
			iSize += 4; 
		return iSize;
	}
}
/// <summary>
/// A 2-byte count, then fifty ITEM_BASE_DATA slots, always all fifty. The payload is 2 + 50 times
/// one entry's size.
/// </summary>
public class JPPacketBillingVerifyAck : JPPacket
{
    public const short g_Type = 17621;
	public Int16 m_DataCount;
	public ITEM_BASE_DATA[] m_Data=new ITEM_BASE_DATA[50];

	public JPPacketBillingVerifyAck() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		MUtil.Write( Write , m_DataCount , iOffset );
		iOffset += 2;
		if( m_Data == null ) m_Data = new ITEM_BASE_DATA[ 50 ];
		for( int i = 0 ; i < 50 ; i++ )
		{
			m_Data[ i ].Write( Write , iOffset );
			iOffset += m_Data[ i ].Size();
		}
		return iOffset;
	}

	public void Set( JPPacketBillingVerifyAck pIn )
	{
		base.Set( pIn );
		m_DataCount = pIn.m_DataCount;
		if( m_Data == null ) m_Data = new ITEM_BASE_DATA[ 50 ];
		// pIn.m_Data needs fifty entries; each copy is left to ITEM_BASE_DATA.Set.
		for( int i = 0 ; i < 50 ; i++ ) m_Data[ i ].Set( pIn.m_Data[ i ] );
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_DataCount = BitConverter.ToInt16( Read , iOffset );
		iOffset += 2;
		if( m_Data == null ) m_Data = new ITEM_BASE_DATA[ 50 ];
		for( int i = 0 ; i < 50 ; i++ )
		{
			m_Data[ i ].Read( Read , iOffset );
			iOffset += m_Data[ i ].Size();
		}
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 2; 
			if( m_Data == null ) m_Data = new ITEM_BASE_DATA[ 50 ];
			// Assumes every ITEM_BASE_DATA reports the same size as element 0, and allocates
			// m_Data first if it is null.
			iSize += m_Data[0].Size() * 50; 
		return iSize;
	}
}
/// <summary>
/// A request with no fields of its own; all four methods only defer to JPPacket.
/// </summary>
public class JPPacketExploreStatusReq : JPPacket
{
    public const short g_Type = 17700;

	public JPPacketExploreStatusReq() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		return iOffset;
	}
	
	public void Set( JPPacketExploreStatusReq pIn )
	{
		base.Set( pIn );
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
		return iSize;
	}
}
/// <summary>
/// A 2-byte count, then five EXPLORE_MYSHIP entries written whatever the count says. The payload is
/// 2 + 5 times one entry's size.
/// </summary>
public class JPPacketExploreStatusAck : JPPacket
{
    public const short g_Type = 17701;
	public Int16 m_DataCount;
	public EXPLORE_MYSHIP[] m_ExploreShipDesc=new EXPLORE_MYSHIP[5];

	public JPPacketExploreStatusAck() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		MUtil.Write( Write , m_DataCount , iOffset );
		iOffset += 2;
		if( m_ExploreShipDesc == null ) m_ExploreShipDesc = new EXPLORE_MYSHIP[ 5 ];
		for( int i = 0 ; i < 5 ; i++ )
		{
			m_ExploreShipDesc[ i ].Write( Write , iOffset );
			iOffset += m_ExploreShipDesc[ i ].Size();
		}
		return iOffset;
	}

	public void Set( JPPacketExploreStatusAck pIn )
	{
		base.Set( pIn );
		m_DataCount = pIn.m_DataCount;
		if( m_ExploreShipDesc == null ) m_ExploreShipDesc = new EXPLORE_MYSHIP[ 5 ];
		for( int i = 0 ; i < 5 ; i++ ) m_ExploreShipDesc[ i ].Set( pIn.m_ExploreShipDesc[ i ] );
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_DataCount = BitConverter.ToInt16( Read , iOffset );
		iOffset += 2;
		if( m_ExploreShipDesc == null ) m_ExploreShipDesc = new EXPLORE_MYSHIP[ 5 ];
		for( int i = 0 ; i < 5 ; i++ )
		{
			m_ExploreShipDesc[ i ].Read( Read , iOffset );
			iOffset += m_ExploreShipDesc[ i ].Size();
		}
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 2; 
			if( m_ExploreShipDesc == null ) m_ExploreShipDesc = new EXPLORE_MYSHIP[ 5 ];
			// Uses element 0's size for all five entries, matching the per-entry sums in Write and
			// Read only if the entries are uniform.
			iSize += m_ExploreShipDesc[0].Size() * 5; 
		return iSize;
	}
}
/// <summary>
/// A single 4-byte page number after the base part.
/// </summary>
public class JPPacketExploreBattleRecordReq : JPPacket
{
    public const short g_Type = 17710;
	public Int32 m_Page;

	public JPPacketExploreBattleRecordReq() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		MUtil.Write( Write , m_Page , iOffset );
		iOffset += 4;
		return iOffset;
	}

	public void Set( JPPacketExploreBattleRecordReq pIn )
	{
		base.Set( pIn );
		m_Page = pIn.m_Page;
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_Page = BitConverter.ToInt32( Read , iOffset );
		iOffset += 4;
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 4; 
		return iSize;
	}
}
/// <summary>
/// A 4-byte page, a 2-byte count, then ten EXPLORE_BATTLERECORD slots: 6 + 10 times a record's
/// size.
/// </summary>
public class JPPacketExploreBattleRecordAck : JPPacket
{
    public const short g_Type = 17711;
	public Int32 m_Page;
	public Int16 m_DataCount;
	public EXPLORE_BATTLERECORD[] m_BattleRecord=new EXPLORE_BATTLERECORD[10];

	public JPPacketExploreBattleRecordAck() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		MUtil.Write( Write , m_Page , iOffset );
		iOffset += 4;
		MUtil.Write( Write , m_DataCount , iOffset );
		iOffset += 2;
		if( m_BattleRecord == null ) m_BattleRecord = new EXPLORE_BATTLERECORD[ 10 ];
		for( int i = 0 ; i < 10 ; i++ )
		{
			m_BattleRecord[ i ].Write( Write , iOffset );
			iOffset += m_BattleRecord[ i ].Size();
		}
		return iOffset;
	}

	public void Set( JPPacketExploreBattleRecordAck pIn )
	{
		base.Set( pIn );
		m_Page = pIn.m_Page;
		m_DataCount = pIn.m_DataCount;
		if( m_BattleRecord == null ) m_BattleRecord = new EXPLORE_BATTLERECORD[ 10 ];
		for( int i = 0 ; i < 10 ; i++ ) m_BattleRecord[ i ].Set( pIn.m_BattleRecord[ i ] );
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_Page = BitConverter.ToInt32( Read , iOffset );
		iOffset += 4;
		m_DataCount = BitConverter.ToInt16( Read , iOffset );
		iOffset += 2;
		if( m_BattleRecord == null ) m_BattleRecord = new EXPLORE_BATTLERECORD[ 10 ];
		for( int i = 0 ; i < 10 ; i++ )
		{
			// Each record's Read return value is ignored, and the offset advances by that record's
			// Size().
			m_BattleRecord[ i ].Read( Read , iOffset );
			iOffset += m_BattleRecord[ i ].Size();
		}
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 4; 
			iSize += 2; 
			if( m_BattleRecord == null ) m_BattleRecord = new EXPLORE_BATTLERECORD[ 10 ];
			iSize += m_BattleRecord[0].Size() * 10; 
		return iSize;
	}
}
/// <summary>
/// A single 4-byte index after the base part.
/// </summary>
public class JPPacketExploreBattleRecordDetailReq : JPPacket
{
    public const short g_Type = 17720;
	public Int32 m_RecordIndex;

	public JPPacketExploreBattleRecordDetailReq() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		MUtil.Write( Write , m_RecordIndex , iOffset );
		iOffset += 4;
		return iOffset;
	}

	public void Set( JPPacketExploreBattleRecordDetailReq pIn )
	{
		base.Set( pIn );
		m_RecordIndex = pIn.m_RecordIndex;
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		m_RecordIndex = BitConverter.ToInt32( Read , iOffset );
		iOffset += 4;
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			iSize += 4; 
		return iSize;
	}
}
/// <summary>
/// Wraps one EXPLORE_BATTLERECORD_DETAIL, whose own Write, Read and Size set the whole payload.
/// Unlike the array fields elsewhere, m_BattleRecord has no initializer or null guard, so these
/// methods act on whatever value it holds.
/// </summary>
public class JPPacketExploreBattleRecordDetailAck : JPPacket
{
    public const short g_Type = 17721;
	public EXPLORE_BATTLERECORD_DETAIL m_BattleRecord;

	public JPPacketExploreBattleRecordDetailAck() {}

	public override int Write( byte[] Write , int iOffset )
	{
		iOffset += base.Write( Write , iOffset );
		m_BattleRecord.Write( Write , iOffset );
		iOffset += m_BattleRecord.Size();
		return iOffset;
	}

	public void Set( JPPacketExploreBattleRecordDetailAck pIn )
	{
		base.Set( pIn );
		m_BattleRecord.Set( pIn.m_BattleRecord );
	}

	public override int Read( byte[] Read , int iOffset )
	{
		iOffset += base.Read( Read , iOffset );
		// The return value of m_BattleRecord.Read is ignored, and the offset moves by
		// m_BattleRecord.Size(), so that Size must equal the bytes its Read consumes.
		m_BattleRecord.Read( Read , iOffset );
		iOffset += m_BattleRecord.Size();
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size(); 
			// The size comes from the current record, so this packet's length is fixed only if
			// EXPLORE_BATTLERECORD_DETAIL.Size() is.
			iSize += m_BattleRecord.Size(); 
		return iSize;
	}
}
