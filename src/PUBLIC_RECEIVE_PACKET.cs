/*
 * Defines request and reply messages as subclasses of JPPacket, each with a g_Type constant and
 * four members that must agree on one byte layout: Write serializes fields into a caller-supplied
 * buffer after the base header, Read parses them back in the same order, Size reports the total
 * length, and Set copies another instance field by field. Write, Read, Size and Set each begin
 * with the matching base call, and Write and Read add the value it returns to the offset before
 * handling their own fields. Each field then advances the offset by a fixed width. Array fields
 * are always sent at their full declared length; where a count field exists, it is written and
 * read but never limits the loops. Each Req class here has an Ack class whose g_Type is one
 * higher.
 */
using System;


/// <summary>
/// Body after the header is a 2-byte count followed by all 20 summary slots, even when the count is
/// lower.
/// </summary>
public class JPPacketFriendRecommendListAck : JPPacket
{
	public const short g_Type = 18371;
	public short m_DataCount;//추천 갯수

	/// <summary>
	/// The length 20 is repeated as a literal in this initializer, in every null fallback and in
	/// every loop bound, so resizing means changing all of them together.
	/// </summary>
	public USER_DATA_LEADER_SUMMARY[] m_Data = new USER_DATA_LEADER_SUMMARY[20];//추천 유저 리스트, 최대 20

	
	public JPPacketFriendRecommendListAck()
	{
	}
	
	/// <summary>
	/// Writes the header, then the count, then the 20 slots in index order, and returns the offset
	/// just past the last slot rather than a byte count.
	/// </summary>
	public override int Write(byte[] Write, int iOffset)
	{
		int i=0;
		// The fields below start at the offset base.Write reports, so the header's length comes
		// from the base class, not from this class.
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write,m_DataCount,iOffset);
		iOffset += 2;
		// A null array is replaced with a fresh 20-slot array so the fixed loop has slots to walk;
		// this reassigns the field on the packet being written.
		if(m_Data==null){
			m_Data = new USER_DATA_LEADER_SUMMARY[20];
		}
		// Bounded by the constant 20 rather than m_DataCount, so unused slots are serialized too
		// and the message length never depends on the count.
		for(i=0; i<20;++i){
			m_Data[i].Write(Write,iOffset);
			iOffset += m_Data[i].Size();
		}
		
		return iOffset;
	}
	
	/// <summary>
	/// The header, the count and each element are copied through their own Set calls; this packet
	/// keeps its own array object rather than taking pIn's.
	/// </summary>
	public void Set(JPPacketFriendRecommendListAck pIn)
	{
		int i=0;
		base.Set(pIn);
		this.m_DataCount=pIn.m_DataCount;
		
		
		if(m_Data==null){
			m_Data = new USER_DATA_LEADER_SUMMARY[20];
		}
		for(i=0;i<20;++i){
			// Indexes pIn.m_Data up to 19, so pIn's array must hold at least 20 entries.
			m_Data[i].Set(pIn.m_Data[i]);
		}

	}
	
	/// <summary>
	/// Mirrors Write step for step: header, 2-byte count, then 20 slots, each advancing the offset
	/// by the size that slot reports.
	/// </summary>
	public override int Read(byte[] Read, int iOffset)
	{
		int i=0;
		iOffset += base.Read(Read, iOffset);
		// BitConverter uses the running machine's byte order, so the bytes MUtil.Write produced
		// for the count must be in that same order to round-trip.
		m_DataCount=BitConverter.ToInt16(Read,iOffset);
		iOffset += 2;
		
		if(m_Data==null){
			m_Data = new USER_DATA_LEADER_SUMMARY[20];
		}
		for(i=0;i<20;++i){
			m_Data[i].Read(Read,iOffset);
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
	/// <summary>
	/// Header plus 2 for the count plus 20 times slot 0's size, which assumes every slot reports
	/// the same size; for example, 30-byte summaries give 2 + 600 = 602 bytes after the header. It
	/// also allocates the array if it is null.
	/// </summary>
	public override int Size(){
		int size = base.Size() ;
		size += 2;
		if(m_Data==null){
			m_Data = new USER_DATA_LEADER_SUMMARY[20];
		}
		size += m_Data[0].Size()*20;
		return size ;
		
	}
}
/// <summary>
/// Carries one nickname in a fixed 64-byte field; the reply type is JPPacketUserVisiteAck.
/// </summary>
public class JPPacketUserVisiteReq : JPPacket
{
	public const short g_Type = 18380;
	public string m_NickName;//상대별명

	
	public JPPacketUserVisiteReq()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		// The field takes exactly 64 bytes whatever the nickname's length, because the offset
		// always moves by 64; Read and Size use the same width.
		MUtil.WriteString(Write, m_NickName, iOffset, 64);
		iOffset += 64;
		return iOffset;
	}
	
	public void Set(JPPacketUserVisiteReq pIn)
	{
		base.Set(pIn);
		m_NickName = pIn.m_NickName;

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_NickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		
		size += 64;
		
		return size ;
		
	}
}

/// <summary>
/// Field offsets after the header: level at 0, nickname at 4 to 67, arena score at 68, arena grade
/// at 72, guild level at 76, guild mark at 78, and guild name at 80 to 179, for 180 bytes in total.
/// </summary>
public class JPPacketUserVisiteAck : JPPacket
{
	public const short g_Type = 18381;
	public int m_UserLevel;//유저 레벨
	public string m_UserNickName;//유저 닉네임
	public int m_ArenaScore;
	public int m_ArenaGrade;
	public short m_GuildLevel;
	public short m_GuildMark;
	public string m_GuildName;

	
	public JPPacketUserVisiteAck()
	{
	}
	
	/// <summary>
	/// The order of these calls defines the layout; Read and Size list the same fields with the
	/// same widths: 4, 64, 4, 4, 2, 2 and 100.
	/// </summary>
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write,m_UserLevel,iOffset);
		iOffset += 4;
		MUtil.WriteString(Write, m_UserNickName, iOffset, 64);
		iOffset += 64;
		MUtil.Write(Write,m_ArenaScore,iOffset);
		iOffset += 4;
		MUtil.Write(Write,m_ArenaGrade,iOffset);
		iOffset += 4;
		MUtil.Write(Write,m_GuildLevel,iOffset);
		iOffset += 2;
		MUtil.Write(Write,m_GuildMark,iOffset);
		iOffset += 2;
		// The guild name gets a 100-byte slot, wider than the 64 bytes used for the nickname.
		MUtil.WriteString(Write, m_GuildName, iOffset, 100);
		iOffset += 100;
		return iOffset;
	}
	
	/// <summary>
	/// All seven fields are plain assignments; the string fields share references with pIn, and
	/// because strings are immutable the two packets still cannot change each other's text.
	/// </summary>
	public void Set(JPPacketUserVisiteAck pIn)
	{
		base.Set(pIn);
		m_UserLevel = pIn.m_UserLevel;
		m_UserNickName = pIn.m_UserNickName;
		m_ArenaScore = pIn.m_ArenaScore;
		m_ArenaGrade = pIn.m_ArenaGrade;
		m_GuildLevel = pIn.m_GuildLevel;
		m_GuildMark = pIn.m_GuildMark;
		m_GuildName = pIn.m_GuildName;

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_UserLevel=BitConverter.ToInt32(Read,iOffset);
		iOffset += 4;
		m_UserNickName = MUtil.ReadString(Read, iOffset, 64);
		iOffset += 64;
		m_ArenaScore=BitConverter.ToInt32(Read,iOffset);
		iOffset += 4;
		m_ArenaGrade=BitConverter.ToInt32(Read,iOffset);
		iOffset += 4;
		m_GuildLevel=BitConverter.ToInt16(Read,iOffset);
		iOffset += 2;
		m_GuildMark=BitConverter.ToInt16(Read,iOffset);
		iOffset += 2;
		m_GuildName = MUtil.ReadString(Read, iOffset, 100);
		iOffset += 100;
		return iOffset;
	}
	
	/// <summary>
	/// Adds up to base.Size() + 180, matching the offsets Write advances through.
	/// </summary>
	public override int Size(){
		int size = base.Size() ;
		
		size += 4;
		size += 64;
		size += 4;
		size += 4;
		size += 2;
		size += 2;
		size += 100;
		
		return size ;
		
	}
}
/// <summary>
/// Body after the header is a 2-byte count followed by all 40 character slots, always written and
/// read in full.
/// </summary>
public class JPPacketUserCharacterAck : JPPacket
{
	public const short g_Type = 18382;
	public short m_DataCount;//침공팀 캐릭터 개수

	/// <summary>
	/// The 40 in this initializer matches the null fallbacks and loop bounds in all four methods.
	/// </summary>
	public DB_CHARACTER_DATA[] m_Data = new DB_CHARACTER_DATA[40];//유저 보유 캐릭터 정보들, 대표팀5명+침공팀35명 합쳐서 40명

	
	public JPPacketUserCharacterAck()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		int i=0;
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write,m_DataCount,iOffset);
		iOffset += 2;
		if(m_Data==null){
			m_Data = new DB_CHARACTER_DATA[40];
		}
		// The count is not consulted here, so all 40 slots are serialized.
		for(i=0; i<40;++i){
			m_Data[i].Write(Write,iOffset);
			iOffset += m_Data[i].Size();
		}
		
		return iOffset;
	}
	
	public void Set(JPPacketUserCharacterAck pIn)
	{
		int i=0;
		base.Set(pIn);
		this.m_DataCount=pIn.m_DataCount;
		
		
		if(m_Data==null){
			m_Data = new DB_CHARACTER_DATA[40];
		}
		for(i=0;i<40;++i){
			m_Data[i].Set(pIn.m_Data[i]);
		}

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		int i=0;
		iOffset += base.Read(Read, iOffset);
		// The count is stored as received and is not compared with the 40-slot capacity.
		m_DataCount=BitConverter.ToInt16(Read,iOffset);
		iOffset += 2;
		
		if(m_Data==null){
			m_Data = new DB_CHARACTER_DATA[40];
		}
		for(i=0;i<40;++i){
			m_Data[i].Read(Read,iOffset);
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		size += 2;
		if(m_Data==null){
			m_Data = new DB_CHARACTER_DATA[40];
		}
		// Slot 0's size times 40; for example, 100-byte slots add 4000 bytes after the 2-byte
		// count.
		size += m_Data[0].Size()*40;
		return size ;
		
	}
}

/// <summary>
/// Has no count field, so the body after the header is just five shop-list entries placed back to
/// back.
/// </summary>
public class JPPacketShopDataAck : JPPacket
{
	public const short g_Type = 18401;

	public DB_SHOP_LIST_DATA[] m_Data = new DB_SHOP_LIST_DATA[5];

	
	public JPPacketShopDataAck()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		int i=0;
		iOffset += base.Write(Write, iOffset);
		if(m_Data==null){
			m_Data = new DB_SHOP_LIST_DATA[5];
		}
		for(i=0; i<5;++i){
			m_Data[i].Write(Write,iOffset);
			iOffset += m_Data[i].Size();
		}
		
		return iOffset;
	}
	
	public void Set(JPPacketShopDataAck pIn)
	{
		int i=0;
		base.Set(pIn);
		
		
		if(m_Data==null){
			m_Data = new DB_SHOP_LIST_DATA[5];
		}
		for(i=0;i<5;++i){
			m_Data[i].Set(pIn.m_Data[i]);
		}

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		int i=0;
		iOffset += base.Read(Read, iOffset);

		
		if(m_Data==null){
			m_Data = new DB_SHOP_LIST_DATA[5];
		}
		for(i=0;i<5;++i){
			m_Data[i].Read(Read,iOffset);
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;

		if(m_Data==null){
			m_Data = new DB_SHOP_LIST_DATA[5];
		}
		// With no count, the body is exactly five times the first entry's size.
		size += m_Data[0].Size()*5;
		return size ;
		
	}
}
/// <summary>
/// One 4-byte shop type after the header, 4 bytes in total.
/// </summary>
public class JPPacketShopEnterReq : JPPacket
{
	public const short g_Type = 18410;
	public int m_ShopType;//상인 종류

	
	public JPPacketShopEnterReq()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write,m_ShopType,iOffset);
		iOffset += 4;
		return iOffset;
	}
	
	public void Set(JPPacketShopEnterReq pIn)
	{
		base.Set(pIn);
		m_ShopType = pIn.m_ShopType;

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_ShopType=BitConverter.ToInt32(Read,iOffset);
		iOffset += 4;
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		
		size += 4;
		
		return size ;
		
	}
}
/// <summary>
/// Header-only reply: each method only delegates to the base, so Size equals base.Size().
/// </summary>
public class JPPacketShopEnterAck : JPPacket
{
	public const short g_Type = 18411;
	
	public JPPacketShopEnterAck()
	{	
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		return iOffset;
	}
	
	public void Set(JPPacketShopEnterAck pIn)
	{
		base.Set(pIn);

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		return size ;
		
	}
}
/// <summary>
/// Two 4-byte integers after the header: shop type at offset 0 and item index at offset 4, 8 bytes
/// in total.
/// </summary>
public class JPPacketShopBuyReq : JPPacket
{
	public const short g_Type = 18420;
	public int m_ShopType;//상인 종류
	public int m_ShopIndex;//구매하려는 아이템 인덱스

	
	public JPPacketShopBuyReq()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write,m_ShopType,iOffset);
		iOffset += 4;
		MUtil.Write(Write,m_ShopIndex,iOffset);
		iOffset += 4;
		return iOffset;
	}
	
	public void Set(JPPacketShopBuyReq pIn)
	{
		base.Set(pIn);
		m_ShopType = pIn.m_ShopType;
		m_ShopIndex = pIn.m_ShopIndex;

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_ShopType=BitConverter.ToInt32(Read,iOffset);
		iOffset += 4;
		m_ShopIndex=BitConverter.ToInt32(Read,iOffset);
		iOffset += 4;
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		
		size += 4;
		size += 4;
		
		return size ;
		
	}
}
/// <summary>
/// Body is a 2-byte count and then 50 item slots, the same layout as JPPacketEventItemBuyAck.
/// </summary>
public class JPPacketShopBuyAck : JPPacket
{
	public const short g_Type = 18421;
	public short m_DataCount;//아이템 갯수

	public ITEM_BASE_DATA[] m_Data = new ITEM_BASE_DATA[50];//지급된 아이템 데이터

	
	public JPPacketShopBuyAck()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		int i=0;
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write,m_DataCount,iOffset);
		iOffset += 2;
		if(m_Data==null){
			m_Data = new ITEM_BASE_DATA[50];
		}
		// All 50 slots are written whatever m_DataCount holds.
		for(i=0; i<50;++i){
			m_Data[i].Write(Write,iOffset);
			iOffset += m_Data[i].Size();
		}
		
		return iOffset;
	}
	
	public void Set(JPPacketShopBuyAck pIn)
	{
		int i=0;
		base.Set(pIn);
		this.m_DataCount=pIn.m_DataCount;
		
		
		if(m_Data==null){
			m_Data = new ITEM_BASE_DATA[50];
		}
		for(i=0;i<50;++i){
			m_Data[i].Set(pIn.m_Data[i]);
		}

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		int i=0;
		iOffset += base.Read(Read, iOffset);
		m_DataCount=BitConverter.ToInt16(Read,iOffset);
		iOffset += 2;
		
		if(m_Data==null){
			m_Data = new ITEM_BASE_DATA[50];
		}
		for(i=0;i<50;++i){
			m_Data[i].Read(Read,iOffset);
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		size += 2;
		if(m_Data==null){
			m_Data = new ITEM_BASE_DATA[50];
		}
		// For example, 20-byte items give 2 + 1000 = 1002 bytes after the header.
		size += m_Data[0].Size()*50;
		return size ;
		
	}
}

/// <summary>
/// Same body as JPPacketShopEnterReq, one 4-byte shop type, so only g_Type tells the two messages
/// apart.
/// </summary>
public class JPPacketShopRefreshReq : JPPacket
{
	public const short g_Type = 18430;
	public int m_ShopType;//상인 종류

	
	public JPPacketShopRefreshReq()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write,m_ShopType,iOffset);
		iOffset += 4;
		return iOffset;
	}
	
	public void Set(JPPacketShopRefreshReq pIn)
	{
		base.Set(pIn);
		m_ShopType = pIn.m_ShopType;

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_ShopType=BitConverter.ToInt32(Read,iOffset);
		iOffset += 4;
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		
		size += 4;
		
		return size ;
		
	}
}
/// <summary>
/// Header only; Size equals base.Size().
/// </summary>
public class JPPacketShopRefreshAck : JPPacket
{
	public const short g_Type = 18431;
	
	public JPPacketShopRefreshAck()
	{	
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		return iOffset;
	}
	
	public void Set(JPPacketShopRefreshAck pIn)
	{
		base.Set(pIn);

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		return size ;
		
	}
}

/// <summary>
/// The coupon code occupies a fixed 49-byte field, a width that Write, Read and Size each repeat as
/// a literal.
/// </summary>
public class JPPacketCouponUseReq : JPPacket
{
	public const short g_Type = 18500;
	public string m_CouponCode;

	public JPPacketCouponUseReq()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.WriteString(Write, m_CouponCode, iOffset, 49);
		iOffset += 49;
		return iOffset;
	}
	
	public void Set(JPPacketCouponUseReq pIn)
	{
		base.Set(pIn);
		m_CouponCode = pIn.m_CouponCode;

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_CouponCode = MUtil.ReadString(Read, iOffset, 49);
		iOffset += 49;
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		
		size += 49;
		
		return size ;
		
	}
}
/// <summary>
/// Header only; Size equals base.Size().
/// </summary>
public class JPPacketCouponUseAck : JPPacket
{
	public const short g_Type = 18501;
	
	public JPPacketCouponUseAck()
	{	
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		return iOffset;
	}
	
	public void Set(JPPacketCouponUseAck pIn)
	{
		base.Set(pIn);

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		return size ;
		
	}
}






/// <summary>
/// Unlike the list packets that use a 2-byte count, this count is a 4-byte int, so the five event
/// items start 4 bytes after the header.
/// </summary>
public class JPPacketEventAck : JPPacket
{
	public const short g_Type = 18541;
	public int m_EventCount;//진행중인 이벤트 갯수
	public EVENT_ITEM_DATA[] m_EventItem = new EVENT_ITEM_DATA[5];//진행중인 이벤트 아이템 리스트(최대 5개)

	public JPPacketEventAck()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		int i=0;
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write,m_EventCount,iOffset);
		iOffset += 4;
		if(m_EventItem==null){
			m_EventItem = new EVENT_ITEM_DATA[5];
		}
		for(i=0; i<5;++i){
			m_EventItem[i].Write(Write,iOffset);
			iOffset += m_EventItem[i].Size();
		}
		
		return iOffset;
	}
	
	public void Set(JPPacketEventAck pIn)
	{
		int i=0;
		base.Set(pIn);
		m_EventCount = pIn.m_EventCount;
		
		
		if(m_EventItem==null){
			m_EventItem = new EVENT_ITEM_DATA[5];
		}
		for(i=0;i<5;++i){
			m_EventItem[i].Set(pIn.m_EventItem[i]);
		}

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		int i=0;
		iOffset += base.Read(Read, iOffset);
		// ToInt32 matches the 4-byte advance in Write; reading only two bytes here would shift
		// every event item by two.
		m_EventCount=BitConverter.ToInt32(Read,iOffset);
		iOffset += 4;
		
		if(m_EventItem==null){
			m_EventItem = new EVENT_ITEM_DATA[5];
		}
		for(i=0;i<5;++i){
			m_EventItem[i].Read(Read,iOffset);
			iOffset += m_EventItem[i].Size();
		}
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		size += 4;
		if(m_EventItem==null){
			m_EventItem = new EVENT_ITEM_DATA[5];
		}
		// Computed as 4 + 5 × item size; for example, 60-byte items give 304 bytes after the
		// header.
		size += m_EventItem[0].Size()*5;
		return size ;
		
	}
}

/// <summary>
/// Two 4-byte integers after the header: event ID at offset 0 and item index at offset 4.
/// </summary>
public class JPPacketEventItemBuyReq : JPPacket
{
	public const short g_Type = 18550;
	public int m_EventID;//구매하려는 이벤트 ID
	public int m_ItemIdx;//구매하려는 아이템 인덱스

	public JPPacketEventItemBuyReq()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write,m_EventID,iOffset);
		iOffset += 4;
		MUtil.Write(Write,m_ItemIdx,iOffset);
		iOffset += 4;
		return iOffset;
	}
	
	public void Set(JPPacketEventItemBuyReq pIn)
	{
		base.Set(pIn);
		m_EventID = pIn.m_EventID;
		m_ItemIdx = pIn.m_ItemIdx;

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_EventID=BitConverter.ToInt32(Read,iOffset);
		iOffset += 4;
		m_ItemIdx=BitConverter.ToInt32(Read,iOffset);
		iOffset += 4;
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		
		size += 4;
		size += 4;
		
		return size ;
		
	}
}

/// <summary>
/// Same body as JPPacketShopBuyAck: a 2-byte count and then 50 item slots, all of them always
/// serialized.
/// </summary>
public class JPPacketEventItemBuyAck : JPPacket
{
	public const short g_Type = 18551;
	public short m_DataCount;//아이템 갯수

	public ITEM_BASE_DATA[] m_Data = new ITEM_BASE_DATA[50];//지급된 아이템 데이터

	
	public JPPacketEventItemBuyAck()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		int i=0;
		iOffset += base.Write(Write, iOffset);
		MUtil.Write(Write,m_DataCount,iOffset);
		iOffset += 2;
		if(m_Data==null){
			m_Data = new ITEM_BASE_DATA[50];
		}
		for(i=0; i<50;++i){
			m_Data[i].Write(Write,iOffset);
			iOffset += m_Data[i].Size();
		}
		
		return iOffset;
	}
	
	public void Set(JPPacketEventItemBuyAck pIn)
	{
		int i=0;
		base.Set(pIn);
		this.m_DataCount=pIn.m_DataCount;
		
		
		if(m_Data==null){
			m_Data = new ITEM_BASE_DATA[50];
		}
		for(i=0;i<50;++i){
			m_Data[i].Set(pIn.m_Data[i]);
		}

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		int i=0;
		iOffset += base.Read(Read, iOffset);
		m_DataCount=BitConverter.ToInt16(Read,iOffset);
		iOffset += 2;
		
		if(m_Data==null){
			m_Data = new ITEM_BASE_DATA[50];
		}
		for(i=0;i<50;++i){
			m_Data[i].Read(Read,iOffset);
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		size += 2;
		if(m_Data==null){
			m_Data = new ITEM_BASE_DATA[50];
		}
		// Computed as 2 + 50 × item size, using slot 0's size for every slot.
		size += m_Data[0].Size()*50;
		return size ;
		
	}
}
/// <summary>
/// Body layout: normal time (8 bytes) at offset 0, normal count (4 bytes) at 8, premium time (8
/// bytes) at 12, 20 bytes in total with no padding.
/// </summary>
public class JPPacketRandomBoxDataAck : JPPacket
{
	public const short g_Type = 18601;
	public long m_RandomBoxNormalTime;
	public int m_RandomBoxNormalCount;
	public long m_RandomBoxPremiumTime;
	
	public JPPacketRandomBoxDataAck()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		// The 8-byte advance requires the long overload of MUtil.Write to emit 8 bytes, and
		// ToInt64 in Read to consume them.
		MUtil.Write(Write,m_RandomBoxNormalTime,iOffset);
		iOffset += 8;
		MUtil.Write(Write,m_RandomBoxNormalCount,iOffset);
		iOffset += 4;
		MUtil.Write(Write,m_RandomBoxPremiumTime,iOffset);
		iOffset += 8;
		return iOffset;
	}
	
	public void Set(JPPacketRandomBoxDataAck pIn)
	{
		base.Set(pIn);
		m_RandomBoxNormalTime = pIn.m_RandomBoxNormalTime;
		m_RandomBoxNormalCount = pIn.m_RandomBoxNormalCount;
		m_RandomBoxPremiumTime = pIn.m_RandomBoxPremiumTime;

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_RandomBoxNormalTime=BitConverter.ToInt64(Read,iOffset);
		iOffset += 8;
		m_RandomBoxNormalCount=BitConverter.ToInt32(Read,iOffset);
		iOffset += 4;
		m_RandomBoxPremiumTime=BitConverter.ToInt64(Read,iOffset);
		iOffset += 8;
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		
		size += 8;
		size += 4;
		size += 8;
		
		return size ;
		
	}
}
/// <summary>
/// Two single bytes after the header, 2 bytes in total; they go straight into the array without
/// MUtil.
/// </summary>
public class JPPacketRandomBoxBuyReq : JPPacket
{
	public const short g_Type = 18610;
	public byte m_RandomBoxType;//구매할 박스 종류(일반박스 or 와인잔 포함된 프리미엄박스))
	public byte m_OpenType;//알 오픈타입(1 : 빠르게, 2 : 느리게, 3 : 자동)

	
	public JPPacketRandomBoxBuyReq()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		// Direct indexing stores the byte as is and needs iOffset to lie inside the buffer.
		Write[iOffset]=m_RandomBoxType;
		iOffset++;
		Write[iOffset]=m_OpenType;
		iOffset++;
		return iOffset;
	}
	
	public void Set(JPPacketRandomBoxBuyReq pIn)
	{
		base.Set(pIn);
		m_RandomBoxType = pIn.m_RandomBoxType;
		m_OpenType = pIn.m_OpenType;

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_RandomBoxType=Read[iOffset];
		iOffset++;
		m_OpenType=Read[iOffset];
		iOffset++;
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		
		size++;
		size++;
		
		return size ;
		
	}
}

/// <summary>
/// A 1-byte flag comes before the 2-byte count, so the 50 item slots start 3 bytes after the
/// header.
/// </summary>
public class JPPacketRandomBoxBuyAck : JPPacket
{
	public const short g_Type = 18611;
	public byte m_Repickable;//리롤 가능여부(0 : 불가능, 1 : 가능)
	public short m_DataCount;//아이템 갯수

	public ITEM_BASE_DATA[] m_Data = new ITEM_BASE_DATA[50];//지급된 아이템 데이터

	
	public JPPacketRandomBoxBuyAck()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		int i=0;
		iOffset += base.Write(Write, iOffset);
		Write[iOffset]=m_Repickable;
		iOffset++;
		MUtil.Write(Write,m_DataCount,iOffset);
		iOffset += 2;
		if(m_Data==null){
			m_Data = new ITEM_BASE_DATA[50];
		}
		for(i=0; i<50;++i){
			m_Data[i].Write(Write,iOffset);
			iOffset += m_Data[i].Size();
		}
		
		return iOffset;
	}
	
	public void Set(JPPacketRandomBoxBuyAck pIn)
	{
		int i=0;
		base.Set(pIn);
		m_Repickable = pIn.m_Repickable;
		this.m_DataCount=pIn.m_DataCount;
		
		
		if(m_Data==null){
			m_Data = new ITEM_BASE_DATA[50];
		}
		for(i=0;i<50;++i){
			m_Data[i].Set(pIn.m_Data[i]);
		}

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		int i=0;
		iOffset += base.Read(Read, iOffset);
		// The flag is read as a raw byte before the count, the same order Write uses.
		m_Repickable=Read[iOffset];
		iOffset++;
		m_DataCount=BitConverter.ToInt16(Read,iOffset);
		iOffset += 2;

		if(m_Data==null){
			m_Data = new ITEM_BASE_DATA[50];
		}
		for(i=0;i<50;++i){
			m_Data[i].Read(Read,iOffset);
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		size++;
		size += 2;
		if(m_Data==null){
			m_Data = new ITEM_BASE_DATA[50];
		}
		// Computed as 1 + 2 + 50 × item size after the header.
		size += m_Data[0].Size()*50;
		return size ;
		
	}
}
/// <summary>
/// A 1-byte box type followed by a 4-byte int at offset 1, 5 bytes in total with no padding between
/// them.
/// </summary>
public class JPPacketRandomBoxPickCharacterReq : JPPacket
{
	public const short g_Type = 18620;
	public byte m_RandomBoxType;//구매했던 박스 종류
	public int m_CharTID;//획득하고 싶은 캐릭터 TID

	
	public JPPacketRandomBoxPickCharacterReq()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);
		Write[iOffset]=m_RandomBoxType;
		iOffset++;
		MUtil.Write(Write,m_CharTID,iOffset);
		iOffset += 4;
		return iOffset;
	}
	
	public void Set(JPPacketRandomBoxPickCharacterReq pIn)
	{
		base.Set(pIn);
		m_RandomBoxType = pIn.m_RandomBoxType;
		m_CharTID = pIn.m_CharTID;

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);
		m_RandomBoxType=Read[iOffset];
		iOffset++;
		m_CharTID=BitConverter.ToInt32(Read,iOffset);
		iOffset += 4;
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		
		size++;
		size += 4;
		
		return size ;
		
	}
}
/// <summary>
/// Holds one item rather than an array, so there is no count and no loop; the body is exactly that
/// item's Size.
/// </summary>
public class JPPacketRandomBoxPickCharacterAck : JPPacket
{
	public const short g_Type = 18621;

	public ITEM_BASE_DATA m_Data = new ITEM_BASE_DATA();//획득한 피부 정보

	
	public JPPacketRandomBoxPickCharacterAck()
	{	
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		iOffset += base.Write(Write, iOffset);

		// The item comes from the field initializer; no method here creates a replacement.
		m_Data.Write(Write, iOffset);
		iOffset += m_Data.Size();
		return iOffset;
	}
	
	public void Set(JPPacketRandomBoxPickCharacterAck pIn)
	{
		base.Set(pIn);
		m_Data.Set(pIn.m_Data);

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		iOffset += base.Read(Read, iOffset);

		m_Data.Read(Read,iOffset);
		iOffset += m_Data.Size();
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;

		size += m_Data.Size();
		
		return size ;
		
	}
}


/// <summary>
/// Five raid entries with no count field, laid out back to back after the header.
/// </summary>
public class JPPacketRaidListAck : JPPacket
{
	public const short g_Type = 18701;

	public RAID_DATA[] m_Data = new RAID_DATA[5];

	
	public JPPacketRaidListAck()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		int i=0;
		iOffset += base.Write(Write, iOffset);
		if(m_Data==null){
			m_Data = new RAID_DATA[5];
		}
		for(i=0; i<5;++i){
			m_Data[i].Write(Write,iOffset);
			iOffset += m_Data[i].Size();
		}
		
		return iOffset;
	}
	
	public void Set(JPPacketRaidListAck pIn)
	{
		int i=0;
		base.Set(pIn);
		
		
		if(m_Data==null){
			m_Data = new RAID_DATA[5];
		}
		for(i=0;i<5;++i){
			m_Data[i].Set(pIn.m_Data[i]);
		}

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		int i=0;
		iOffset += base.Read(Read, iOffset);
		
		if(m_Data==null){
			m_Data = new RAID_DATA[5];
		}
		for(i=0;i<5;++i){
			m_Data[i].Read(Read,iOffset);
			iOffset += m_Data[i].Size();
		}
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;
		if(m_Data==null){
			m_Data = new RAID_DATA[5];
		}
		// Computed as five times the first entry's size.
		size += m_Data[0].Size()*5;
		return size ;
		
	}
}



/// <summary>
/// One raid record followed by ten ranking entries; where the first ranking entry starts depends on
/// the size the raid record reports.
/// </summary>
public class JPPacketRaidDetailAck : JPPacket
{
	public const short g_Type = 18711;

	public RAID_DATA m_RaidData = new RAID_DATA();
	public RAID_RANKING_DATA[] m_RankingData = new RAID_RANKING_DATA[10];

	
	public JPPacketRaidDetailAck()
	{
	}
	
	public override int Write(byte[] Write, int iOffset)
	{
		int i=0;
		iOffset += base.Write(Write, iOffset);

		// The raid record is written before the ranking loop, and the offset moves by its own Size
		// so the entries follow it directly.
		m_RaidData.Write(Write, iOffset);
		iOffset += m_RaidData.Size();
		if(m_RankingData==null){
			m_RankingData = new RAID_RANKING_DATA[10];
		}
		for(i=0; i<10;++i){
			m_RankingData[i].Write(Write,iOffset);
			iOffset += m_RankingData[i].Size();
		}
		
		return iOffset;
	}
	
	public void Set(JPPacketRaidDetailAck pIn)
	{
		int i=0;
		base.Set(pIn);
		m_RaidData.Set( pIn.m_RaidData );
		
		
		if(m_RankingData==null){
			m_RankingData = new RAID_RANKING_DATA[10];
		}
		for(i=0;i<10;++i){
			m_RankingData[i].Set(pIn.m_RankingData[i]);
		}

	}
	
	public override int Read(byte[] Read, int iOffset)
	{
		int i=0;
		iOffset += base.Read(Read, iOffset);

		// Reading the record first and advancing by its Size puts the ranking loop at the same
		// offset Write used.
		m_RaidData.Read(Read,iOffset);
		iOffset += m_RaidData.Size();
		if(m_RankingData==null){
			m_RankingData = new RAID_RANKING_DATA[10];
		}
		for(i=0;i<10;++i){
			m_RankingData[i].Read(Read,iOffset);
			iOffset += m_RankingData[i].Size();
		}
		return iOffset;
	}
	
	public override int Size(){
		int size = base.Size() ;

		size += m_RaidData.Size();
		if(m_RankingData==null){
			m_RankingData = new RAID_RANKING_DATA[10];
		}
		// Computed as raid record size + 10 × slot 0's ranking size.
		size += m_RankingData[0].Size()*10;
		return size ;
		
	}
}
