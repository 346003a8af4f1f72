
/// <summary>
/// Defines request and reply messages that are each flattened into a byte array at fixed widths,
/// after a shared base header. Every class follows one contract. Write lays out the base part and
/// then its own fields from a starting offset, and returns the offset just past them. Read walks
/// the same layout in the same order to fill the fields. Size adds the same widths to the base size
/// so a buffer can be sized first. Set copies another instance of the same class, base part
/// included. Strings take fixed-width slots and arrays a fixed number of slots, so changing a width
/// or the order in one of Write, Read or Size without the other two misaligns every later field.
/// </summary>
public class JPPacketPlayerLoginReq : JPPacket
{
	/// <summary>
	/// Message identifier; the matching login reply below uses 19031, one higher, and the same
	/// pairing holds for the other request and reply classes here.
	/// </summary>
	public const short g_Type = 19030;

	public string m_AccountID;            
	public string m_AuthCode;            
	public byte m_ServiceType;     
	public byte m_DeviceType;     
	public string m_DeviceID;            
	public string m_Country;            

	public JPPacketPlayerLoginReq() { }

	/// <summary>
	/// The base Write's return value is added to iOffset as a byte count, then the six fields
	/// follow at widths 64, 40, 1, 1, 257 and 3. The method returns the offset just past the last
	/// field: starting at 0 with a base part of B bytes, it returns B + 366.
	/// </summary>
	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		// Each string advances iOffset by its full slot width, not by the text length, so the next
		// field always starts at the same position.
		MUtil.WriteString(Write, m_AccountID, iOffset, 64); iOffset += 64;
		MUtil.WriteString(Write, m_AuthCode, iOffset, 40); iOffset += 40;
		// Single bytes are stored straight into the buffer, one byte each, with no helper call.
		Write[iOffset] = m_ServiceType; iOffset += sizeof(byte);
		Write[iOffset] = m_DeviceType; iOffset += sizeof(byte);
		MUtil.WriteString(Write, m_DeviceID, iOffset, 257); iOffset += 257;
		MUtil.WriteString(Write, m_Country, iOffset, 3); iOffset += 3;

		return iOffset;
	}
	
	/// <summary>
	/// Copies every field from pIn, including the base part through base.Set. Strings are assigned
	/// by reference, which shares nothing mutable because .NET strings are immutable.
	/// </summary>
	public void Set(JPPacketPlayerLoginReq pIn)
	{
		base.Set(pIn);
		m_AccountID = pIn.m_AccountID;
		m_AuthCode = pIn.m_AuthCode;
		m_ServiceType = pIn.m_ServiceType;
		m_DeviceType = pIn.m_DeviceType;
		m_DeviceID = pIn.m_DeviceID;
		m_Country = pIn.m_Country;
	}

	/// <summary>
	/// Mirrors Write field for field, in the same order and at the same widths. A reordering in
	/// only one of the two methods would shift every later field and give it the wrong bytes.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_AccountID = MUtil.ReadString(Read, iOffset, 64); 				iOffset += 64;
		m_AuthCode = MUtil.ReadString(Read, iOffset, 40); 							iOffset += 40;
		m_ServiceType = Read[iOffset]; 																iOffset += sizeof(byte);
		m_DeviceType = Read[iOffset]; 																iOffset += sizeof(byte);
		m_DeviceID = MUtil.ReadString(Read, iOffset, 257); 				iOffset += 257;
		m_Country = MUtil.ReadString(Read, iOffset, 3); 				iOffset += 3;
		
		return iOffset;
	}
	
	/// <summary>
	/// Must equal what Write advances past the base: 64 + 40 + 1 + 1 + 257 + 3 = 366 bytes. A
	/// buffer sized from this holds exactly one Write of this packet.
	/// </summary>
	public override int Size()
	{
		int iSize = base.Size();
		iSize += 64;		
		iSize += 40;		
		iSize += sizeof(byte);		
		iSize += sizeof(byte);		
		iSize += 257;		
		iSize += 3;		
		return iSize;
	}
}
/// <summary>
/// Reply to the login request: two 64-byte string slots, one byte and one 64-bit value, 137 bytes
/// after the base part.
/// </summary>
public class JPPacketPlayerLoginAck : JPPacket 
{
	public const short g_Type = 19031;

	public string m_AccountID;            
	public string m_NickName;            
	public byte m_Newbie;     
	public long m_ChatBlockEndTime;

	public JPPacketPlayerLoginAck() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.WriteString(Write, m_AccountID, iOffset, 64); iOffset += 64;
		MUtil.WriteString(Write, m_NickName, iOffset, 64); iOffset += 64;
		Write[iOffset] = m_Newbie; iOffset += sizeof(byte);
		// The 8-byte value is written through MUtil.Write here, and Read decodes it at the same
		// offset with BitConverter.ToInt64.
		MUtil.Write(Write, m_ChatBlockEndTime, iOffset); iOffset += sizeof(long);

		return iOffset;
	}
	
	public void Set(JPPacketPlayerLoginAck pIn)
	{
		base.Set(pIn);
		m_AccountID = pIn.m_AccountID;
		m_NickName = pIn.m_NickName;
		m_Newbie = pIn.m_Newbie;
		m_ChatBlockEndTime = pIn.m_ChatBlockEndTime;
	}

	/// <summary>
	/// Reads in Write's order: two 64-byte slots, then one byte, then eight bytes.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_AccountID = MUtil.ReadString(Read, iOffset, 64); 				iOffset += 64;
		m_NickName = MUtil.ReadString(Read, iOffset, 64); 				iOffset += 64;
		m_Newbie = Read[iOffset]; 																iOffset += sizeof(byte);
		m_ChatBlockEndTime = System.BitConverter.ToInt64(Read, iOffset); 															iOffset += sizeof(long);
		
		return iOffset;
	}
	
	/// <summary>
	/// 64 + 64 + 1 + 8 = 137 bytes past the base size.
	/// </summary>
	public override int Size()
	{
		int iSize = base.Size();
		iSize += 64;		
		iSize += 64;		
		iSize += sizeof(byte);		
		iSize += sizeof(long);		
		return iSize;
	}
}
/// <summary>
/// Carries no body. Every method only delegates to the base, so the encoded size is the base size
/// alone; its reply is 19021.
/// </summary>
public class JPPacketPlayerLogoutReq : JPPacket 
{
	public const short g_Type = 19020;


	public JPPacketPlayerLogoutReq() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		return iOffset;
	}

	public void Set(JPPacketPlayerLogoutReq pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		return iSize;
	}
}
/// <summary>
/// Reply with no body; like the request, it is just the base part.
/// </summary>
public class JPPacketPlayerLogoutAck : JPPacket 
{
	public const short g_Type = 19021;


	public JPPacketPlayerLogoutAck() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		return iOffset;
	}

	public void Set(JPPacketPlayerLogoutAck pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		return iSize;
	}
}


/// <summary>
/// Registration request: a 64-byte string slot followed by one byte, 65 bytes after the base part.
/// </summary>
public class JPPacketPlayerRegisterReq : JPPacket 
{
	public const short g_Type = 19040;

	public string m_NickName;            
	public byte m_TutorialSkip;     

	public JPPacketPlayerRegisterReq() { }

	/// <summary>
	/// The string slot comes first and the byte sits at body offset 64; Read expects exactly that
	/// order.
	/// </summary>
	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.WriteString(Write, m_NickName, iOffset, 64); iOffset += 64;
		Write[iOffset] = m_TutorialSkip; iOffset += sizeof(byte);

		return iOffset;
	}
	
	public void Set(JPPacketPlayerRegisterReq pIn)
	{
		base.Set(pIn);
		m_NickName = pIn.m_NickName;
		m_TutorialSkip = pIn.m_TutorialSkip;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_NickName = MUtil.ReadString(Read, iOffset, 64); 				iOffset += 64;
		m_TutorialSkip = Read[iOffset]; 																iOffset += sizeof(byte);
		
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size();
		iSize += 64;		
		iSize += sizeof(byte);		
		return iSize;
	}
}
/// <summary>
/// Reply to registration with no body of its own; only the base part is written and read.
/// </summary>
public class JPPacketPlayerRegisterAck : JPPacket 
{
	public const short g_Type = 19041;


	public JPPacketPlayerRegisterAck() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);

		return iOffset;
	}
	
	public void Set(JPPacketPlayerRegisterAck pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size();
		return iSize;
	}
}
/// <summary>
/// Request holding a single 64-byte string slot; its reply, 19051, carries two such slots.
/// </summary>
public class JPPacketNickNameChangeReq : JPPacket 
{
	public const short g_Type = 19050;

	public string m_NickName;            

	public JPPacketNickNameChangeReq() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.WriteString(Write, m_NickName, iOffset, 64); iOffset += 64;

		return iOffset;
	}

	public void Set(JPPacketNickNameChangeReq pIn)
	{
		base.Set(pIn);
		m_NickName = pIn.m_NickName;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_NickName = MUtil.ReadString(Read, iOffset, 64); 				iOffset += 64;
		
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		iSize += 64;		
		return iSize;
	}
}
/// <summary>
/// Reply with two consecutive 64-byte slots, old value first and then new. Swapping them in Write
/// or Read alone swaps the values on the other side.
/// </summary>
public class JPPacketNickNameChangeAck : JPPacket 
{
	public const short g_Type = 19051;

	public string m_OldNickName;            
	public string m_NewNickName;            

	public JPPacketNickNameChangeAck() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.WriteString(Write, m_OldNickName, iOffset, 64); iOffset += 64;
		MUtil.WriteString(Write, m_NewNickName, iOffset, 64); iOffset += 64;

		return iOffset;
	}

	public void Set(JPPacketNickNameChangeAck pIn)
	{
		base.Set(pIn);
		m_OldNickName = pIn.m_OldNickName;
		m_NewNickName = pIn.m_NewNickName;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_OldNickName = MUtil.ReadString(Read, iOffset, 64); 				iOffset += 64;
		m_NewNickName = MUtil.ReadString(Read, iOffset, 64); 				iOffset += 64;
		
		return iOffset;
	}

	/// <summary>
	/// 64 + 64 = 128 bytes after the base part.
	/// </summary>
	public override int Size()
	{
		int iSize = base.Size();
		iSize += 64;		
		iSize += 64;		
		return iSize;
	}
}
/// <summary>
/// Carries a fixed block of 20 raw bytes, copied one at a time with no length prefix.
/// </summary>
public class JPPacketContentsDataAck : JPPacket 
{
	public const short g_Type = 19060;

	/// <summary>
	/// Always serialized as exactly 20 bytes. Any array assigned here must hold at least 20
	/// elements, and only the first 20 are written, read or copied.
	/// </summary>
	public byte[] m_Data = new byte[20];     

	public JPPacketContentsDataAck() { }
	
	public override int Write(byte[] Write, int iOffset) 
	{
		int s32_I = 0;
		iOffset += base.Write(Write, iOffset);

		// A null array is replaced by a zeroed 20-byte one, so an unset packet still writes 20
		// zero bytes and keeps its length.
		if(m_Data == null)
		{
			m_Data = new byte[20];
		}
		
		for( s32_I = 0; s32_I < 20; s32_I++ )
		{	
			Write[iOffset] = m_Data[s32_I]; iOffset += sizeof(byte);
		}
		
		
		return iOffset;
	}
	
	/// <summary>
	/// Copies the 20 bytes into this instance's own array instead of taking pIn's reference, so
	/// later changes to pIn do not show here. pIn.m_Data needs at least 20 elements.
	/// </summary>
	public void Set(JPPacketContentsDataAck pIn)
	{
		int s32_I = 0;
		base.Set(pIn);
		
		if(m_Data == null)
		{
			m_Data = new byte[20];
		}
		
		for( s32_I = 0; s32_I < 20; s32_I++ )
		{	
			m_Data[s32_I] = pIn.m_Data[s32_I];
		}
		
	}
	
	/// <summary>
	/// Fills the existing array in place, allocating only when it is null, and consumes exactly 20
	/// bytes after the base part.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		int s32_I = 0;
		iOffset += base.Read(Read, iOffset);
		
		if(m_Data == null)
		{
			m_Data = new byte[20];
		}
		
		for( s32_I = 0; s32_I < 20; s32_I++ )
		{	
			m_Data[s32_I] = Read[iOffset]; 																		iOffset += sizeof(byte);
		}

		return iOffset;
	}
	
	/// <summary>
	/// The 20 matches the loop count in Write and Read; all three must change together.
	/// </summary>
	public override int Size()
	{
		int iSize = base.Size();
		iSize += 20;		

		return iSize;
	}
}
/// <summary>
/// Carries 28 fixed slots of BANNER_CLIENT_DATA, each encoded by its own Write, Read and Size.
/// </summary>
public class JPPacketBannerDataAck : JPPacket 
{
	public const short g_Type = 19071;

	public BANNER_CLIENT_DATA[] m_Data = new BANNER_CLIENT_DATA[28];     

	public JPPacketBannerDataAck() { }
	
	public override int Write(byte[] Write, int iOffset) 
	{
		int s32_I = 0;
		iOffset += base.Write(Write, iOffset);

		if(m_Data == null)
		{
			m_Data = new BANNER_CLIENT_DATA[28];
		}
		
		for( s32_I = 0; s32_I < 28; s32_I++ )
		{	
			// The element's Write return value is ignored; the cursor advances by that element's
			// Size instead.
			m_Data[s32_I].Write(Write, iOffset); iOffset += m_Data[s32_I].Size();
		}
		
		
		return iOffset;
	}
	
	public void Set(JPPacketBannerDataAck pIn)
	{
		int s32_I = 0;
		base.Set(pIn);
		
		if(m_Data == null)
		{
			m_Data = new BANNER_CLIENT_DATA[28];
		}
		
		for( s32_I = 0; s32_I < 28; s32_I++ )
		{	
			// Copies element by element through each slot's own Set, so this instance keeps its
			// own 28 slots.
			m_Data[s32_I].Set(pIn.m_Data[s32_I]);
		}
		
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		int s32_I = 0;
		iOffset += base.Read(Read, iOffset);
		
		if(m_Data == null)
		{
			m_Data = new BANNER_CLIENT_DATA[28];
		}
		
		for( s32_I = 0; s32_I < 28; s32_I++ )
		{	
			// Each slot reads itself from the current offset, and the cursor then moves by that
			// slot's Size.
			m_Data[s32_I].Read(Read, iOffset); iOffset += m_Data[s32_I].Size();
		}

		return iOffset;
	}
	
	/// <summary>
	/// Multiplies element 0's size by 28, which matches Write and Read only while every slot
	/// reports the same Size. A null array is also replaced here, so calling Size can change
	/// m_Data.
	/// </summary>
	public override int Size()
	{
		int iSize = base.Size();
		if(m_Data == null)
		{
			m_Data = new BANNER_CLIENT_DATA[28];
		}
		
		iSize += m_Data[0].Size() * 28;		

		return iSize;
	}
}
/// <summary>
/// Carries twenty 16-bit values, 40 bytes after the base part.
/// </summary>
public class JPPacketRandomBoxOrderDataAck : JPPacket 
{
	public const short g_Type = 19081;

	/// <summary>
	/// Exactly 20 entries are serialized, so an assigned array needs at least 20 elements.
	/// </summary>
	public short[] m_RandomBoxOrder = new short[20];     

	public JPPacketRandomBoxOrderDataAck() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		int s32_I = 0;
		iOffset += base.Write(Write, iOffset);

		if(m_RandomBoxOrder == null)
		{
			m_RandomBoxOrder = new short[20];
		}
		
		for( s32_I = 0; s32_I < 20; s32_I++ )
		{	
			// Each value takes sizeof(short), which is 2 bytes, written in index order from 0 to
			// 19.
			MUtil.Write(Write, m_RandomBoxOrder[s32_I], iOffset); iOffset += sizeof(short);
		}
		

		return iOffset;
	}
	
	public void Set(JPPacketRandomBoxOrderDataAck pIn)
	{
		int s32_I = 0;
		base.Set(pIn);
		
		if(m_RandomBoxOrder == null)
		{
			m_RandomBoxOrder = new short[20];
		}
		
		for( s32_I = 0; s32_I < 20; s32_I++ )
		{	
			m_RandomBoxOrder[s32_I] = pIn.m_RandomBoxOrder[s32_I];
		}
		
	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		int s32_I = 0;
		iOffset += base.Read(Read, iOffset);
		
		if(m_RandomBoxOrder == null)
		{
			m_RandomBoxOrder = new short[20];
		}
		
		for( s32_I = 0; s32_I < 20; s32_I++ )
		{	
			// ToInt16 takes 2 bytes at iOffset, matching the 2-byte step in Write.
			m_RandomBoxOrder[s32_I] = System.BitConverter.ToInt16(Read, iOffset); 																iOffset += sizeof(short);
		}

		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size();
		// 20 entries × 2 bytes = 40, matching the twenty sizeof(short) steps in Write and Read.
		iSize += (20 * 2);

		return iSize;
	}
}
/// <summary>
/// Single 32-bit value, 4 bytes after the base part; request 19110 below has the same single-int
/// body.
/// </summary>
public class JPPacketGameOptionDataAck : JPPacket 
{
	public const short g_Type = 19100;

	public int m_GameOption;            

	public JPPacketGameOptionDataAck() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_GameOption, iOffset); iOffset += sizeof(int);

		return iOffset;
	}
	
	public void Set(JPPacketGameOptionDataAck pIn)
	{
		base.Set(pIn);
		m_GameOption = pIn.m_GameOption;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_GameOption = System.BitConverter.ToInt32(Read, iOffset); 															iOffset += sizeof(int);
		
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		iSize += sizeof(int);		
		return iSize;
	}
}
/// <summary>
/// Request with one 4-byte value; its reply, 19111, has no body.
/// </summary>
public class JPPacketGameOptionReq : JPPacket 
{
	public const short g_Type = 19110;

	public int m_GameOption;            

	public JPPacketGameOptionReq() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_GameOption, iOffset); iOffset += sizeof(int);

		return iOffset;
	}

	public void Set(JPPacketGameOptionReq pIn)
	{
		base.Set(pIn);
		m_GameOption = pIn.m_GameOption;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_GameOption = System.BitConverter.ToInt32(Read, iOffset); 															iOffset += sizeof(int);
		
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		iSize += sizeof(int);		
		return iSize;
	}
}
/// <summary>
/// Reply with no body; all four methods only delegate to the base.
/// </summary>
public class JPPacketGameOptionAck : JPPacket 
{
	public const short g_Type = 19111;


	public JPPacketGameOptionAck() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		return iOffset;
	}

	public void Set(JPPacketGameOptionAck pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		return iSize;
	}
}
/// <summary>
/// Single 32-bit value, 4 bytes after the base part.
/// </summary>
public class JPPacketTutorialDataAck : JPPacket 
{
	public const short g_Type = 19120;

	public int m_Tutorial;            

	public JPPacketTutorialDataAck() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_Tutorial, iOffset); iOffset += sizeof(int);

		return iOffset;
	}

	public void Set(JPPacketTutorialDataAck pIn)
	{
		base.Set(pIn);
		m_Tutorial = pIn.m_Tutorial;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_Tutorial = System.BitConverter.ToInt32(Read, iOffset); 															iOffset += sizeof(int);
		
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		iSize += sizeof(int);		
		return iSize;
	}
}
/// <summary>
/// Request with one 4-byte value; its reply, 19131, has no body.
/// </summary>
public class JPPacketTutorialClearReq : JPPacket 
{
	public const short g_Type = 19130;

	public int m_TutorialType;            

	public JPPacketTutorialClearReq() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_TutorialType, iOffset); iOffset += sizeof(int);

		return iOffset;
	}

	public void Set(JPPacketTutorialClearReq pIn)
	{
		base.Set(pIn);
		m_TutorialType = pIn.m_TutorialType;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_TutorialType = System.BitConverter.ToInt32(Read, iOffset); 															iOffset += sizeof(int);
		
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		iSize += sizeof(int);		
		return iSize;
	}
}
/// <summary>
/// Reply with no body of its own.
/// </summary>
public class JPPacketTutorialClearAck : JPPacket 
{
	public const short g_Type = 19131;


	public JPPacketTutorialClearAck() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		return iOffset;
	}
	
	public void Set(JPPacketTutorialClearAck pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		return iSize;
	}
}
/// <summary>
/// Body in a fixed order: one 64-bit value, then five DB_DAILY_REWARD_DATA records, then five
/// 64-bit values. Write, Read, Set and Size all follow that order.
/// </summary>
public class JPPacketDailyRewardDataAck : JPPacket 
{
	public const short g_Type = 19200;

	public long m_DailyResetTime;            
	/// <summary>
	/// Exactly five records are processed by every method, so any assigned array needs at least
	/// five elements.
	/// </summary>
	public DB_DAILY_REWARD_DATA[] m_DailyReward = new DB_DAILY_REWARD_DATA[5];
	public long[] m_MonthlyCard = new long[5];     

	public JPPacketDailyRewardDataAck() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		int s32_I = 0;
		iOffset += base.Write(Write, iOffset);
		// The 64-bit value sits immediately after the base part, ahead of both arrays.
		MUtil.Write(Write, m_DailyResetTime, iOffset); iOffset += sizeof(long);

		if(m_DailyReward == null)
		{
			m_DailyReward = new DB_DAILY_REWARD_DATA[5];
		}
		
		for( s32_I = 0; s32_I < 5; s32_I++ )
		{	
			// Each record writes itself, and the cursor moves by that record's Size, not by its
			// Write return value.
			m_DailyReward[s32_I].Write(Write, iOffset); iOffset += m_DailyReward[s32_I].Size();
		}
		

		if(m_MonthlyCard == null)
		{
			m_MonthlyCard = new long[5];
		}
		
		for( s32_I = 0; s32_I < 5; s32_I++ )
		{	
			// The five 64-bit values follow the last record, 8 bytes each.
			MUtil.Write(Write, m_MonthlyCard[s32_I], iOffset); iOffset += sizeof(long);
		}
		

		return iOffset;
	}
	
	/// <summary>
	/// Copies the scalar, then each record through its own Set, then the five values one by one
	/// into this instance's own array.
	/// </summary>
	public void Set(JPPacketDailyRewardDataAck pIn)
	{
		int s32_I = 0;
		base.Set(pIn);
		m_DailyResetTime = pIn.m_DailyResetTime;
		
		if(m_DailyReward == null)
		{
			m_DailyReward = new DB_DAILY_REWARD_DATA[5];
		}
		
		for( s32_I = 0; s32_I < 5; s32_I++ )
		{	
			m_DailyReward[s32_I].Set(pIn.m_DailyReward[s32_I]);
		}
		
		
		if(m_MonthlyCard == null)
		{
			m_MonthlyCard = new long[5];
		}
		
		for( s32_I = 0; s32_I < 5; s32_I++ )
		{	
			m_MonthlyCard[s32_I] = pIn.m_MonthlyCard[s32_I];
		}
		
	}

	/// <summary>
	/// Decodes in Write's order: 8-byte value, five records, then five 8-byte values.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		int s32_I = 0;
		iOffset += base.Read(Read, iOffset);
		m_DailyResetTime = System.BitConverter.ToInt64(Read, iOffset); 															iOffset += sizeof(long);
		
		if(m_DailyReward == null)
		{
			m_DailyReward = new DB_DAILY_REWARD_DATA[5];
		}
		
		for( s32_I = 0; s32_I < 5; s32_I++ )
		{	
			m_DailyReward[s32_I].Read(Read, iOffset); iOffset += m_DailyReward[s32_I].Size();
		}

		if(m_MonthlyCard == null)
		{
			m_MonthlyCard = new long[5];
		}
		
		for( s32_I = 0; s32_I < 5; s32_I++ )
		{	
			m_MonthlyCard[s32_I] = System.BitConverter.ToInt64(Read, iOffset); 															iOffset += sizeof(long);
		}
		
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		iSize += sizeof(long);		
		if(m_DailyReward == null)
		{
			m_DailyReward = new DB_DAILY_REWARD_DATA[5];
		}
		
		// Element 0's size × 5 matches Write and Read only while all five records report the same
		// Size.
		iSize += m_DailyReward[0].Size() * 5;		
		// Counts the five 8-byte values, 5 × sizeof(long) = 40. It is a literal, so changing the
		// count of 5 means updating it by hand.
		iSize += 40;

		return iSize;
	}
}
/// <summary>
/// Request with a 32-bit value and one byte: 4 + 1 = 5 bytes after the base part.
/// </summary>
public class JPPacketDailyRewardReceiveReq : JPPacket 
{
	public const short g_Type = 19210;

	public int m_DailyRewardType;            
	public byte m_MaxCheck;     

	public JPPacketDailyRewardReceiveReq() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_DailyRewardType, iOffset); iOffset += sizeof(int);
		Write[iOffset] = m_MaxCheck; iOffset += sizeof(byte);

		return iOffset;
	}
	
	public void Set(JPPacketDailyRewardReceiveReq pIn)
	{
		base.Set(pIn);
		m_DailyRewardType = pIn.m_DailyRewardType;
		m_MaxCheck = pIn.m_MaxCheck;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_DailyRewardType = System.BitConverter.ToInt32(Read, iOffset); 															iOffset += sizeof(int);
		m_MaxCheck = Read[iOffset]; 																iOffset += sizeof(byte);
		
		return iOffset;
	}
	
	public override int Size()
	{
		int iSize = base.Size();
		iSize += sizeof(int);		
		iSize += sizeof(byte);		
		return iSize;
	}
}
/// <summary>
/// Reply: a 32-bit value, one byte, a 16-bit count, then always 50 ITEM_BASE_DATA slots.
/// </summary>
public class JPPacketDailyRewardReceiveAck : JPPacket 
{
	public const short g_Type = 19211;

	public int m_DailyRewardType;            
	public byte m_Result;            
	/// <summary>
	/// Written and read as a plain 2-byte value. All 50 slots of m_Data are still processed
	/// whatever it holds, so it does not change the encoded length.
	/// </summary>
	public short m_DataCount;            
	public ITEM_BASE_DATA[] m_Data = new ITEM_BASE_DATA[50];     

	public JPPacketDailyRewardReceiveAck() { }
	
	public override int Write(byte[] Write, int iOffset) 
	{
		int s32_I = 0;
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_DailyRewardType, iOffset); iOffset += sizeof(int);
		Write[iOffset] = m_Result; iOffset += sizeof(byte);
		MUtil.Write(Write, m_DataCount, iOffset); iOffset += sizeof(short);

		if(m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[50];
		}
		
		// All 50 slots are written regardless of m_DataCount, and unused slots still take their
		// full Size.
		for( s32_I = 0; s32_I < 50; s32_I++ )
		{	
			m_Data[s32_I].Write(Write, iOffset); iOffset += m_Data[s32_I].Size();
		}
		
		return iOffset;
	}
	
	public void Set(JPPacketDailyRewardReceiveAck pIn)
	{
		int s32_I = 0;
		base.Set(pIn);
		m_DailyRewardType = pIn.m_DailyRewardType;
		m_Result = pIn.m_Result;
		m_DataCount = pIn.m_DataCount;
		
		if(m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[50];
		}
		
		for( s32_I = 0; s32_I < 50; s32_I++ )
		{	
			// Copies each slot through its own Set; pIn.m_Data must hold at least 50 elements.
			m_Data[s32_I].Set(pIn.m_Data[s32_I]);
		}
		
	}

	public override int Read(byte[] Read, int iOffset)
	{
		int s32_I = 0;
		iOffset += base.Read(Read, iOffset);
		m_DailyRewardType = System.BitConverter.ToInt32(Read, iOffset); 															iOffset += sizeof(int);
		m_Result = Read[iOffset]; 																	iOffset += sizeof(byte);
		m_DataCount = System.BitConverter.ToInt16(Read, iOffset); 															iOffset += sizeof(short);
		
		if(m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[50];
		}
		
		for( s32_I = 0; s32_I < 50; s32_I++ )
		{	
			// Reads all 50 slots in place; the cursor advances by each slot's Size after it is
			// read.
			m_Data[s32_I].Read(Read, iOffset); iOffset += m_Data[s32_I].Size();
		}
		
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		iSize += sizeof(int);		
		iSize += sizeof(byte);		
		iSize += sizeof(short);		
		if(m_Data == null)
		{
			m_Data = new ITEM_BASE_DATA[50];
		}
		
		// 4 + 1 + 2 = 7 bytes of fixed fields, plus element 0's size × 50, which assumes every
		// slot has the same Size.
		iSize += m_Data[0].Size() * 50;		

		return iSize;
	}
}
/// <summary>
/// Two 32-bit values, 8 bytes after the base part; the first int is the one named level.
/// </summary>
public class JPPacketUserLevelDataAck : JPPacket 
{
	public const short g_Type = 19300;

	public int m_UserLevel;            
	public int m_UserEXP;            

	public JPPacketUserLevelDataAck() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_UserLevel, iOffset); iOffset += sizeof(int);
		MUtil.Write(Write, m_UserEXP, iOffset); iOffset += sizeof(int);

		return iOffset;
	}

	public void Set(JPPacketUserLevelDataAck pIn)
	{
		base.Set(pIn);
		m_UserLevel = pIn.m_UserLevel;
		m_UserEXP = pIn.m_UserEXP;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_UserLevel = System.BitConverter.ToInt32(Read, iOffset); 															iOffset += sizeof(int);
		m_UserEXP = System.BitConverter.ToInt32(Read, iOffset); 															iOffset += sizeof(int);
		
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		iSize += sizeof(int);		
		iSize += sizeof(int);		
		return iSize;
	}
}
/// <summary>
/// Single 32-bit value, 4 bytes after the base part.
/// </summary>
public class JPPacketGamePointDataAck : JPPacket 
{
	public const short g_Type = 19330;

	public int m_GamePointRechargeCount;            

	public JPPacketGamePointDataAck() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_GamePointRechargeCount, iOffset); iOffset += sizeof(int);

		return iOffset;
	}

	public void Set(JPPacketGamePointDataAck pIn)
	{
		base.Set(pIn);
		m_GamePointRechargeCount = pIn.m_GamePointRechargeCount;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_GamePointRechargeCount = System.BitConverter.ToInt32(Read, iOffset); 															iOffset += sizeof(int);
		
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		iSize += sizeof(int);		
		return iSize;
	}
}
/// <summary>
/// Request with no body; its reply, 19333, carries two ints.
/// </summary>
public class JPPacketGamePointRechargeReq : JPPacket 
{
	public const short g_Type = 19332;


	public JPPacketGamePointRechargeReq() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		return iOffset;
	}

	public void Set(JPPacketGamePointRechargeReq pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		return iSize;
	}
}
/// <summary>
/// Two 32-bit values, 8 bytes after the base part, in field order.
/// </summary>
public class JPPacketGamePointRechargeAck : JPPacket 
{
	public const short g_Type = 19333;

	public int m_AddGamePoint;            
	public int m_Multiple;            

	public JPPacketGamePointRechargeAck() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_AddGamePoint, iOffset); iOffset += sizeof(int);
		MUtil.Write(Write, m_Multiple, iOffset); iOffset += sizeof(int);
		return iOffset;
	}

	public void Set(JPPacketGamePointRechargeAck pIn)
	{
		base.Set(pIn);
		m_AddGamePoint = pIn.m_AddGamePoint;
		m_Multiple = pIn.m_Multiple;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_AddGamePoint = System.BitConverter.ToInt32(Read, iOffset); 															iOffset += sizeof(int);
		m_Multiple = System.BitConverter.ToInt32(Read, iOffset); 															iOffset += sizeof(int);
		
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		iSize += sizeof(int);		
		iSize += sizeof(int);		
		return iSize;
	}
}
/// <summary>
/// An int, a long and an int: 4 + 8 + 4 = 16 bytes, at body offsets 0, 4 and 12.
/// </summary>
public class JPPacketEnergyDataAck : JPPacket 
{
	public const short g_Type = 19390;

	public int m_Energy;            
	public long m_EnergyRecoveryTime;            
	public int m_EnergyRechargeCount;            

	public JPPacketEnergyDataAck() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_Energy, iOffset); iOffset += sizeof(int);
		// The 8-byte value sits between the two ints, so Read has to take it at body offset 4 in
		// the same order.
		MUtil.Write(Write, m_EnergyRecoveryTime, iOffset); iOffset += sizeof(long);
		MUtil.Write(Write, m_EnergyRechargeCount, iOffset); iOffset += sizeof(int);

		return iOffset;
	}

	public void Set(JPPacketEnergyDataAck pIn)
	{
		base.Set(pIn);
		m_Energy = pIn.m_Energy;
		m_EnergyRecoveryTime = pIn.m_EnergyRecoveryTime;
		m_EnergyRechargeCount = pIn.m_EnergyRechargeCount;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_Energy = System.BitConverter.ToInt32(Read, iOffset); 															iOffset += sizeof(int);
		m_EnergyRecoveryTime = System.BitConverter.ToInt64(Read, iOffset); 															iOffset += sizeof(long);
		m_EnergyRechargeCount = System.BitConverter.ToInt32(Read, iOffset); 															iOffset += sizeof(int);
		
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		iSize += sizeof(int);		
		iSize += sizeof(long);		
		iSize += sizeof(int);		
		return iSize;
	}
}
/// <summary>
/// Request with no body; its reply, 19393, has no body either.
/// </summary>
public class JPPacketEnergyRechargeReq : JPPacket 
{
	public const short g_Type = 19392;


	public JPPacketEnergyRechargeReq() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		return iOffset;
	}

	public void Set(JPPacketEnergyRechargeReq pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		return iSize;
	}
}
/// <summary>
/// Reply with no body; all four methods only delegate to the base.
/// </summary>
public class JPPacketEnergyRechargeAck : JPPacket 
{
	public const short g_Type = 19393;


	public JPPacketEnergyRechargeAck() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		return iOffset;
	}
	public void Set(JPPacketEnergyRechargeAck pIn)
	{
		base.Set(pIn);
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		return iSize;
	}
}
/// <summary>
/// Same layout as the 19390 packet: an int, a long and an int at body offsets 0, 4 and 12, for 16
/// bytes.
/// </summary>
public class JPPacketSkillPointDataAck : JPPacket 
{
	public const short g_Type = 19400;

	public int m_SkillPoint;            
	public long m_SkillPointRecoveryTime;            
	public int m_SkillPointRechargeCount;            

	public JPPacketSkillPointDataAck() { }

	public override int Write(byte[] Write, int iOffset) 
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write, m_SkillPoint, iOffset); iOffset += sizeof(int);
		MUtil.Write(Write, m_SkillPointRecoveryTime, iOffset); iOffset += sizeof(long);
		MUtil.Write(Write, m_SkillPointRechargeCount, iOffset); iOffset += sizeof(int);

		return iOffset;
	}

	public void Set(JPPacketSkillPointDataAck pIn)
	{
		base.Set(pIn);
		m_SkillPoint = pIn.m_SkillPoint;
		m_SkillPointRecoveryTime = pIn.m_SkillPointRecoveryTime;
		m_SkillPointRechargeCount = pIn.m_SkillPointRechargeCount;
	}

	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		// Decodes in Write's order; the 8-byte value in the middle moves the last int to body
		// offset 12.
		m_SkillPoint = System.BitConverter.ToInt32(Read, iOffset); 															iOffset += sizeof(int);
		m_SkillPointRecoveryTime = System.BitConverter.ToInt64(Read, iOffset); 															iOffset += sizeof(long);
		m_SkillPointRechargeCount = System.BitConverter.ToInt32(Read, iOffset); 															iOffset += sizeof(int);
		
		return iOffset;
	}

	public override int Size()
	{
		int iSize = base.Size();
		iSize += sizeof(int);		
		iSize += sizeof(long);		
		iSize += sizeof(int);		
		return iSize;
	}
}
