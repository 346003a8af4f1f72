/*
 * Holds the chat packets: requests to enter a channel and to send a line, and replies carrying a
 * channel, pages of 80 chat, item or rank records, or an 8-byte end value. Every class works the
 * same way. Write puts the base packet's fields and then its own fields into a byte array at a
 * running offset. Read takes them back in the same order, Size adds the same fixed widths, and Set
 * copies another instance's fields into this one. No field has a length prefix, so changing a
 * width or the order in one of the four methods without the others shifts every later field.
 */
using System;

public class JPPacketEnterChatChannelReq : JPPacket
{
	/// <summary>
	/// Type constant for this request; the matching reply below uses the next number, 19801.
	/// </summary>
	public const Int16 g_Type = 19800;
	public Int16 m_Language;
	public Int16 m_Channel;

	public JPPacketEnterChatChannelReq() {

	}




	override public int Write( byte[] Write, int iOffset ) { 

		iOffset += base.Write( Write, iOffset );
		// Language and channel go out as two 2-byte values, language first; Read takes them back
		// in that order, so swapping them here would swap them on the receiving side.
		MUtil.Write( Write, m_Language, iOffset ); iOffset += 2 ;
		MUtil.Write( Write, m_Channel, iOffset ); iOffset += 2 ;
		return iOffset;			
	}
	
	public void Set( JPPacketEnterChatChannelReq pIn ) {
		base.Set ( pIn );
		this.m_Language = pIn.m_Language;
		this.m_Channel = pIn.m_Channel;
	}

	override public int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
		// BitConverter reads in the host's byte order, so the values only come back right if the
		// writer used the same order.
		this.m_Language = BitConverter.ToInt16( Read, iOffset ); iOffset += 2;
		this.m_Channel  = BitConverter.ToInt16( Read, iOffset ); iOffset += 2;
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  2;
		iSize +=  2;
		return iSize;			
	}
}

/// <summary>
/// Same layout as the enter request: base fields, then language and channel as 2-byte values, 4
/// bytes added in all.
/// </summary>
public class JPPacketEnterChatChannelAck : JPPacket
{
	public const Int16 g_Type = 19801;
	public Int16 m_Language;
	public Int16 m_Channel;

	public JPPacketEnterChatChannelAck() {

	}

	override public int Write( byte[] Write, int iOffset ) { 

		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_Language, iOffset ); iOffset += 2 ;
		MUtil.Write( Write, m_Channel, iOffset ); iOffset += 2 ;
		return iOffset;			
	}
	
	public void Set( JPPacketEnterChatChannelAck pIn ) {
		base.Set ( pIn );
		this.m_Language = pIn.m_Language;
		this.m_Channel = pIn.m_Channel;
	}

	override public int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
		this.m_Language = BitConverter.ToInt16( Read, iOffset ); iOffset += 2;
		this.m_Channel  = BitConverter.ToInt16( Read, iOffset ); iOffset += 2;
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  2;
		iSize +=  2;
		return iSize;			
	}
}

public class JPPacketChatReq : JPPacket
{
	public const Int16 g_Type = 19810;
	/// <summary>
	/// Written as one raw byte with no conversion, so its range is 0 to 255.
	/// </summary>
	public byte m_ChatType;
	public string m_Chat;

	public JPPacketChatReq() {

	}




	override public int Write( byte[] Write, int iOffset ) { 

		iOffset += base.Write( Write, iOffset );
		Write[iOffset] = m_ChatType; iOffset += 1;
		// The text goes into a fixed 256-byte field, and the offset moves by 256 whatever the
		// string's length, so the position of anything after it never depends on the message.
		MUtil.WriteString( Write, this.m_Chat,iOffset,256 );
		iOffset += 256;
		return iOffset;			
	}
	
	public void Set( JPPacketChatReq pIn ) {
		base.Set ( pIn );
		this.m_ChatType = pIn.m_ChatType;
		this.m_Chat = pIn.m_Chat;
	}

	override public int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
		this.m_ChatType = Read[iOffset]; iOffset += 1;
		// Reads back the same 256-byte window; how padding or an over-long message is handled is
		// left to MUtil.ReadString.
		this.m_Chat = MUtil.ReadString( Read, iOffset, 256 );
		iOffset += 256;
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  1;
		iSize +=  256;
		return iSize;			
	}
}

public class JPPacketChatAck : JPPacket
{
	public const Int16 g_Type = 19811;
	/// <summary>
	/// m_StartIndex and m_TotalCount are plain 4-byte integers sent ahead of the records; neither
	/// one limits how many records are written or read.
	/// </summary>
	public Int32 m_StartIndex;
	public Int32 m_TotalCount;
	public CHAT_DATA[] m_Data = new CHAT_DATA[80];

	public JPPacketChatAck() {

	}




	override public int Write( byte[] Write, int iOffset ) { 

		var i = 0;
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_StartIndex, iOffset ); iOffset += 4 ;
		MUtil.Write( Write, m_TotalCount, iOffset ); iOffset += 4 ;
		
		// A null array is replaced with a fresh 80-slot array so the loop below can run; Set, Read
		// and Size have the same guard.
		if (this.m_Data == null) { this.m_Data = new CHAT_DATA[80]; }
		// All 80 slots go out every time, so the packet length doesn't change with how many
		// entries are in use.
		for ( i = 0; i < 80; ++i){
			this.m_Data[i].Write( Write, iOffset );
			iOffset += this.m_Data[i].Size ();
		}
		
		return iOffset;			
	}
	
	public void Set( JPPacketChatAck pIn ) {
		var i = 0;
		base.Set ( pIn );
		this.m_StartIndex = pIn.m_StartIndex;
		this.m_TotalCount = pIn.m_TotalCount;
		
		if (this.m_Data == null) { this.m_Data = new CHAT_DATA[80]; }
		for ( i = 0; i < 80; ++i){
			// Copies element by element from pIn; pIn.m_Data is indexed without a null check and
			// must hold at least 80 entries.
			this.m_Data[i].Set( pIn.m_Data[i] );
		}
	}

	override public int Read( byte[] Read, int iOffset ) {
		var i = 0;
		iOffset += base.Read( Read, iOffset );
		this.m_StartIndex = BitConverter.ToInt32( Read, iOffset ); iOffset += 4;
		this.m_TotalCount = BitConverter.ToInt32( Read, iOffset ); iOffset += 4;
		
		if (this.m_Data == null) { this.m_Data = new CHAT_DATA[80]; }
		for ( i = 0; i < 80; ++i){
			this.m_Data[i].Read( Read, iOffset );
			iOffset += this.m_Data[i].Size ();
		}
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  4;
		iSize +=  4;
		
		if (this.m_Data == null) { this.m_Data = new CHAT_DATA[80]; }
		// Example: if each CHAT_DATA reports 40 bytes, this adds 3200, for base + 8 + 3200 in all.
		// The product matches Write only while every slot has the size of slot 0.
		iSize +=  this.m_Data[0].Size () * 80;
		return iSize;			
	}
}

/// <summary>
/// Same layout as JPPacketChatAck, with two 4-byte integers and then 80 records, but here the
/// records are CHAT_ITEM_DATA, so its size follows that type's Size.
/// </summary>
public class JPPacketChatItemAck : JPPacket
{
	public const Int16 g_Type = 19821;
	public Int32 m_StartIndex;
	public Int32 m_TotalCount;
	public CHAT_ITEM_DATA[] m_Data = new CHAT_ITEM_DATA[80];

	public JPPacketChatItemAck() {

	}




	override public int Write( byte[] Write, int iOffset ) { 

		var i = 0;
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_StartIndex, iOffset ); iOffset += 4 ;
		MUtil.Write( Write, m_TotalCount, iOffset ); iOffset += 4 ;
		
		if (this.m_Data == null) { this.m_Data = new CHAT_ITEM_DATA[80]; }
		for ( i = 0; i < 80; ++i){
			this.m_Data[i].Write( Write, iOffset );
			iOffset += this.m_Data[i].Size ();
		}
		
		return iOffset;			
	}
	
	public void Set( JPPacketChatItemAck pIn ) {
		var i = 0;
		base.Set ( pIn );
		this.m_StartIndex = pIn.m_StartIndex;
		this.m_TotalCount = pIn.m_TotalCount;
		
		if (this.m_Data == null) { this.m_Data = new CHAT_ITEM_DATA[80]; }
		for ( i = 0; i < 80; ++i){
			this.m_Data[i].Set( pIn.m_Data[i] );
		}
	}

	override public int Read( byte[] Read, int iOffset ) {
		var i = 0;
		iOffset += base.Read( Read, iOffset );
		this.m_StartIndex = BitConverter.ToInt32( Read, iOffset ); iOffset += 4;
		this.m_TotalCount = BitConverter.ToInt32( Read, iOffset ); iOffset += 4;
		
		if (this.m_Data == null) { this.m_Data = new CHAT_ITEM_DATA[80]; }
		for ( i = 0; i < 80; ++i){
			this.m_Data[i].Read( Read, iOffset );
			iOffset += this.m_Data[i].Size ();
		}
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  4;
		iSize +=  4;
		
		if (this.m_Data == null) { this.m_Data = new CHAT_ITEM_DATA[80]; }
		iSize +=  this.m_Data[0].Size () * 80;
		return iSize;			
	}
}

/// <summary>
/// The same shape again with CHAT_RANK_DATA records; the three reply types differ only in record
/// type and in their constants 19811, 19821 and 19831.
/// </summary>
public class JPPacketChatRankAck : JPPacket
{
	public const Int16 g_Type = 19831;
	public Int32 m_StartIndex;
	public Int32 m_TotalCount;
	public CHAT_RANK_DATA[] m_Data = new CHAT_RANK_DATA[80];

	public JPPacketChatRankAck() {

	}




	override public int Write( byte[] Write, int iOffset ) { 

		var i = 0;
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_StartIndex, iOffset ); iOffset += 4 ;
		MUtil.Write( Write, m_TotalCount, iOffset ); iOffset += 4 ;
		
		if (this.m_Data == null) { this.m_Data = new CHAT_RANK_DATA[80]; }
		for ( i = 0; i < 80; ++i){
			this.m_Data[i].Write( Write, iOffset );
			iOffset += this.m_Data[i].Size ();
		}
		
		return iOffset;			
	}
	
	public void Set( JPPacketChatRankAck pIn ) {
		var i = 0;
		base.Set ( pIn );
		this.m_StartIndex = pIn.m_StartIndex;
		this.m_TotalCount = pIn.m_TotalCount;
		
		if (this.m_Data == null) { this.m_Data = new CHAT_RANK_DATA[80]; }
		for ( i = 0; i < 80; ++i){
			this.m_Data[i].Set( pIn.m_Data[i] );
		}
	}

	override public int Read( byte[] Read, int iOffset ) {
		var i = 0;
		iOffset += base.Read( Read, iOffset );
		this.m_StartIndex = BitConverter.ToInt32( Read, iOffset ); iOffset += 4;
		this.m_TotalCount = BitConverter.ToInt32( Read, iOffset ); iOffset += 4;
		
		if (this.m_Data == null) { this.m_Data = new CHAT_RANK_DATA[80]; }
		for ( i = 0; i < 80; ++i){
			this.m_Data[i].Read( Read, iOffset );
			iOffset += this.m_Data[i].Size ();
		}
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  4;
		iSize +=  4;
		
		if (this.m_Data == null) { this.m_Data = new CHAT_RANK_DATA[80]; }
		iSize +=  this.m_Data[0].Size () * 80;
		return iSize;			
	}
}

public class JPPacketChatBlockAck : JPPacket
{
	public const Int16 g_Type = 19841;
	/// <summary>
	/// Sent as a raw 8-byte integer; nothing here converts it to or from a date type.
	/// </summary>
	public Int64 m_EndDate;

	public JPPacketChatBlockAck() {

	}

	override public int Write( byte[] Write, int iOffset ) { 

		iOffset += base.Write( Write, iOffset );
		// Only these 8 bytes follow the base fields, matching Size.
		MUtil.Write( Write, m_EndDate, iOffset ); iOffset += 8 ;
		return iOffset;			
	}
	
	public void Set( JPPacketChatBlockAck pIn ) {
		base.Set ( pIn );
		this.m_EndDate = pIn.m_EndDate;
	}

	override public int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
		this.m_EndDate = BitConverter.ToInt64( Read, iOffset ); iOffset += 8;
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  8;
		return iSize;			
	}
}
