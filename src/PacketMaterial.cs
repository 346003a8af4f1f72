/*
 * Holds the material packets: a bulk reply of a 2-byte count and 1800 DB_MATERIAL_DATA records, a
 * sell request of 50 item records, and a sell reply with no fields of its own. As in the other
 * packets, Write and Read walk the base fields and then their own fields at a running offset, and
 * Size must add the same widths.
 */
using System;

public class JPPacketMaterialDataAck : JPPacket
{
	public const Int16 g_Type = 19700;
	public Int16 m_DataCount;
	public DB_MATERIAL_DATA[] m_Data = new DB_MATERIAL_DATA[1800];

	public JPPacketMaterialDataAck() {

	}




	override public int Write( byte[] Write, int iOffset ) { 

		var i = 0;
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_DataCount, iOffset ); iOffset += 2 ;
		
		if (this.m_Data == null) { this.m_Data = new DB_MATERIAL_DATA[1800]; }
		// All 1800 slots are written whatever m_DataCount holds, so this packet's length is the
		// record size times 1800, not the count in use.
		for ( i = 0; i < 1800; ++i){
			this.m_Data[i].Write( Write, iOffset );
			iOffset += this.m_Data[i].Size ();
		}
		
		return iOffset;			
	}
	
	public void Set( JPPacketMaterialDataAck pIn ) {
		var i = 0;
		base.Set ( pIn );
		this.m_DataCount = pIn.m_DataCount;
		
		if (this.m_Data == null) { this.m_Data = new DB_MATERIAL_DATA[1800]; }
		for ( i = 0; i < 1800; ++i){
			this.m_Data[i].Set( pIn.m_Data[i] );
		}
	}

	override public int Read( byte[] Read, int iOffset ) {
		var i = 0;
		iOffset += base.Read( Read, iOffset );
		this.m_DataCount = BitConverter.ToInt16( Read, iOffset ); iOffset += 2;
		
		if (this.m_Data == null) { this.m_Data = new DB_MATERIAL_DATA[1800]; }
		for ( i = 0; i < 1800; ++i){
			this.m_Data[i].Read( Read, iOffset );
			iOffset += this.m_Data[i].Size ();
		}
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  2;
		
		if (this.m_Data == null) { this.m_Data = new DB_MATERIAL_DATA[1800]; }
		// Example: with 24-byte records this is base + 2 + 43200. It matches the loop only while
		// each record has slot 0's size.
		iSize +=  this.m_Data[0].Size () * 1800;
		return iSize;			
	}
}

public class JPPacketMaterialSellReq : JPPacket
{
	public const Int16 g_Type = 19710;
	/// <summary>
	/// No count is sent with the 50 item slots, so nothing in the packet marks which slots are in
	/// use.
	/// </summary>
	public ITEM_BASE_DATA[] m_Data = new ITEM_BASE_DATA[50];

	public JPPacketMaterialSellReq() {

	}




	override public int Write( byte[] Write, int iOffset ) { 

		var i = 0;
		iOffset += base.Write( Write, iOffset );
		
		if (this.m_Data == null) { this.m_Data = new ITEM_BASE_DATA[50]; }
		for ( i = 0; i < 50; ++i){
			this.m_Data[i].Write( Write, iOffset );
			iOffset += this.m_Data[i].Size ();
		}
		
		return iOffset;			
	}
	
	public void Set( JPPacketMaterialSellReq pIn ) {
		var i = 0;
		base.Set ( pIn );
		
		if (this.m_Data == null) { this.m_Data = new ITEM_BASE_DATA[50]; }
		for ( i = 0; i < 50; ++i){
			// pIn.m_Data must hold at least 50 entries.
			this.m_Data[i].Set( pIn.m_Data[i] );
		}
	}

	override public int Read( byte[] Read, int iOffset ) {
		var i = 0;
		iOffset += base.Read( Read, iOffset );
		
		if (this.m_Data == null) { this.m_Data = new ITEM_BASE_DATA[50]; }
		for ( i = 0; i < 50; ++i){
			this.m_Data[i].Read( Read, iOffset );
			iOffset += this.m_Data[i].Size ();
		}
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		
		if (this.m_Data == null) { this.m_Data = new ITEM_BASE_DATA[50]; }
		iSize +=  this.m_Data[0].Size () * 50;
		return iSize;			
	}
}

/// <summary>
/// Has no fields of its own; only the base packet's fields are written and read.
/// </summary>
public class JPPacketMaterialSellAck : JPPacket
{
	public const Int16 g_Type = 19711;

	public JPPacketMaterialSellAck() {

	}

	override public int Write( byte[] Write, int iOffset ) { 

		iOffset += base.Write( Write, iOffset );
		return iOffset;			
	}
	
	public void Set( JPPacketMaterialSellAck pIn ) {
		base.Set ( pIn );
	}

	override public int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		return iSize;			
	}
}
