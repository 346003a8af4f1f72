/*
 * Holds the forge packets. An upgrade request carries three 4-byte integers, a one-byte
 * m_FixedOption and 50 item records, and its reply carries a 4-byte m_ItemUID, one item record and
 * one equipment record. A compose request sends an index and gets back three item records, and an
 * equipment option change pair sends two integers and gets back one equipment record. Each class
 * writes the base packet's fields first and then its own at a running offset; Read must take them
 * in that order and Size must add the same widths.
 */
using System;

public class JPPacketForgeUpgradeReq : JPPacket
{
	/// <summary>
	/// Requests and replies here come in pairs whose type constants differ by one, from 19672/19673
	/// to 19680/19681.
	/// </summary>
	public const Int16 g_Type = 19672;
	public Int32 m_CharacterTID;
	public Int32 m_Target;
	public Int32 m_ReqIndex;
	public byte m_FixedOption;
	public ITEM_BASE_DATA[] m_Data = new ITEM_BASE_DATA[50];

	public JPPacketForgeUpgradeReq() {

	}




	override public int Write( byte[] Write, int iOffset ) { 

		var i = 0;
		iOffset += base.Write( Write, iOffset );
		// Three 4-byte integers and then one byte, so the record block starts 13 bytes after the
		// base fields, with no padding.
		MUtil.Write( Write, m_CharacterTID  , iOffset ); iOffset += 4 ;
		MUtil.Write( Write, m_Target        , iOffset ); iOffset += 4 ;
		MUtil.Write( Write, m_ReqIndex      , iOffset ); iOffset += 4 ;
		Write[iOffset] = m_FixedOption; iOffset += 1;
		
		if (this.m_Data == null) { this.m_Data = new ITEM_BASE_DATA[50]; }
		// All 50 slots are sent whether they are filled or not, so the request length is fixed at
		// base + 13 + 50 record sizes.
		for ( i = 0; i < 50; ++i){
			this.m_Data[i].Write( Write, iOffset );
			iOffset += this.m_Data[i].Size ();
		}
		
		return iOffset;			
	}
	
	public void Set( JPPacketForgeUpgradeReq pIn ) {
		var i = 0;
		base.Set ( pIn );
		this.m_CharacterTID = pIn.m_CharacterTID;
		this.m_Target = pIn.m_Target;
		this.m_ReqIndex = pIn.m_ReqIndex;
		this.m_FixedOption = pIn.m_FixedOption;
		
		if (this.m_Data == null) { this.m_Data = new ITEM_BASE_DATA[50]; }
		for ( i = 0; i < 50; ++i){
			// pIn.m_Data is indexed without a null check and must hold at least 50 entries.
			this.m_Data[i].Set( pIn.m_Data[i] );
		}
	}

	override public int Read( byte[] Read, int iOffset ) {
		var i = 0;
		iOffset += base.Read( Read, iOffset );
		this.m_CharacterTID = BitConverter.ToInt32( Read, iOffset ); iOffset += 4;
		this.m_Target       = BitConverter.ToInt32( Read, iOffset ); iOffset += 4;
		this.m_ReqIndex     = BitConverter.ToInt32( Read, iOffset ); iOffset += 4;
		this.m_FixedOption = Read[iOffset]; iOffset += 1;
		
		if (this.m_Data == null) { this.m_Data = new ITEM_BASE_DATA[50]; }
		for ( i = 0; i < 50; ++i){
			this.m_Data[i].Read( Read, iOffset );
			iOffset += this.m_Data[i].Size ();
		}
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  4;
		iSize +=  4;
		iSize +=  4;
		iSize +=  1;
		
		if (this.m_Data == null) { this.m_Data = new ITEM_BASE_DATA[50]; }
		// Example: with 30-byte records this is base + 13 + 1500. It agrees with the Write loop
		// only while each record reports the size of slot 0.
		iSize +=  this.m_Data[0].Size () * 50;
		return iSize;			
	}
}

public class JPPacketForgeUpgradeAck : JPPacket
{
	public const Int16 g_Type = 19673;
	public Int32 m_ItemUID;
	public ITEM_BASE_DATA m_Data;
	public DB_EQUIPMENT_DATA m_Equipment;

	public JPPacketForgeUpgradeAck() {

	}




	override public int Write( byte[] Write, int iOffset ) { 

		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_ItemUID, iOffset ); iOffset += 4 ;
		// Each nested record writes itself at the current offset, and the offset then moves by its
		// Size. The record's Write and Size must agree, or the equipment record that follows lands
		// in the wrong place.
		this.m_Data.Write( Write, iOffset );
		iOffset += this.m_Data.Size ();
		this.m_Equipment.Write( Write, iOffset );
		iOffset += this.m_Equipment.Size ();
		return iOffset;			
	}
	
	public void Set( JPPacketForgeUpgradeAck pIn ) {
		base.Set ( pIn );
		this.m_ItemUID = pIn.m_ItemUID;
		this.m_Data.Set( pIn.m_Data );

		// Nested records are copied through their own Set, so how deep the copy goes depends on
		// ITEM_BASE_DATA and DB_EQUIPMENT_DATA.
		this.m_Equipment.Set( pIn.m_Equipment );
	}

	override public int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
		this.m_ItemUID = BitConverter.ToInt32( Read, iOffset ); iOffset += 4;
		this.m_Data.Read( Read, iOffset );
		iOffset += this.m_Data.Size ();
		this.m_Equipment.Read( Read, iOffset );
		iOffset += this.m_Equipment.Size ();
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  4;
		iSize +=  this.m_Data.Size();
		iSize +=  this.m_Equipment.Size();
		return iSize;			
	}
}

public class JPPacketForgeComposeReq : JPPacket
{
	public const Int16 g_Type = 19674;
	public Int32 m_Index;

	public JPPacketForgeComposeReq() {

	}




	override public int Write( byte[] Write, int iOffset ) { 

		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_Index, iOffset ); iOffset += 4 ;
		return iOffset;			
	}
	
	public void Set( JPPacketForgeComposeReq pIn ) {
		base.Set ( pIn );
		this.m_Index = pIn.m_Index;
	}

	override public int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
		this.m_Index = BitConverter.ToInt32( Read, iOffset ); iOffset += 4;
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  4;
		return iSize;			
	}
}

public class JPPacketForgeComposeAck : JPPacket
{
	public const Int16 g_Type = 19675;
	public ITEM_BASE_DATA m_SuccessData;
	public ITEM_BASE_DATA m_AddData;
	public ITEM_BASE_DATA m_FailData;

	public JPPacketForgeComposeAck() {

	}

	/// <summary>
	/// The three records go out in a fixed order: success, add, fail. Nothing in the bytes marks
	/// which is which, so Read must take them in the same order.
	/// </summary>
	override public int Write( byte[] Write, int iOffset ) { 

		iOffset += base.Write( Write, iOffset );
		this.m_SuccessData.Write( Write, iOffset );
		iOffset += this.m_SuccessData.Size ();
		this.m_AddData.Write( Write, iOffset );
		iOffset += this.m_AddData.Size ();
		this.m_FailData.Write( Write, iOffset );
		iOffset += this.m_FailData.Size ();
		return iOffset;			
	}
	
	public void Set( JPPacketForgeComposeAck pIn ) {
		base.Set ( pIn );
		this.m_SuccessData.Set( pIn.m_SuccessData );
		this.m_AddData.Set( pIn.m_AddData );
		this.m_FailData.Set( pIn.m_FailData );
	}

	override public int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
		this.m_SuccessData.Read( Read, iOffset );
		iOffset += this.m_SuccessData.Size ();
		this.m_AddData.Read( Read, iOffset );
		iOffset += this.m_AddData.Size ();
		this.m_FailData.Read( Read, iOffset );
		iOffset += this.m_FailData.Size ();
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  this.m_SuccessData.Size();
		iSize +=  this.m_AddData.Size();
		iSize +=  this.m_FailData.Size();
		return iSize;			
	}
}

/// <summary>
/// Carries just two 4-byte integers after the base fields, 8 bytes in all.
/// </summary>
public class JPPackeEquipmentOptionChangeReq : JPPacket
{
	public const Int16 g_Type = 19680;
	public Int32 m_CharacterTID;
	public Int32 m_Target;

	public JPPackeEquipmentOptionChangeReq() {

	}




	override public int Write( byte[] Write, int iOffset ) { 

		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_CharacterTID, iOffset ); iOffset += 4 ;
		MUtil.Write( Write, m_Target, iOffset ); iOffset += 4 ;
		return iOffset;			
	}
	
	public void Set( JPPackeEquipmentOptionChangeReq pIn ) {
		base.Set ( pIn );
		this.m_CharacterTID = pIn.m_CharacterTID;
		this.m_Target = pIn.m_Target;
	}

	override public int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
		this.m_CharacterTID = BitConverter.ToInt32( Read, iOffset ); iOffset += 4;
		this.m_Target = BitConverter.ToInt32( Read, iOffset ); iOffset += 4;
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  4;
		iSize +=  4;
		return iSize;			
	}
}

public class JPPackeEquipmentOptionChangeAck : JPPacket
{
	public const Int16 g_Type = 19681;
	public DB_EQUIPMENT_DATA m_Data;

	public JPPackeEquipmentOptionChangeAck() {

	}

	override public int Write( byte[] Write, int iOffset ) { 

		iOffset += base.Write( Write, iOffset );
		this.m_Data.Write( Write, iOffset );
		iOffset += this.m_Data.Size ();
		return iOffset;			
	}
	
	public void Set( JPPackeEquipmentOptionChangeAck pIn ) {
		base.Set ( pIn );
		this.m_Data.Set( pIn.m_Data );
	}

	override public int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
		this.m_Data.Read( Read, iOffset );
		iOffset += this.m_Data.Size ();
		return iOffset;			
	}

	/// <summary>
	/// The size comes from the record itself, not from a constant, so it follows whatever
	/// DB_EQUIPMENT_DATA.Size reports.
	/// </summary>
	override public int Size() {
		var iSize = base.Size ();
		iSize +=  this.m_Data.Size();
		return iSize;			
	}
}
