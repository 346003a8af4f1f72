/*
 * Holds the making and synthesis packets. A requirement request sends a 4-byte m_MaterialTID and
 * gets an empty reply. A scroll-making request sends an m_MaterialTID and 3 item records and gets
 * one item back. A synthesis request sends a 2-byte index, a target item and 4 material items and
 * gets two items back. Every Write puts the base packet's fields first and returns the offset past
 * its last byte; Read mirrors it field for field and Size adds the same widths, so the three must
 * change together.
 */
using System;

public class JPPacketMakingRequirementReq : JPPacket
{
	public const Int16 g_Type = 19720;
	public Int32 m_MaterialTID;

	public JPPacketMakingRequirementReq() {

	}




	override public int Write( byte[] Write, int iOffset ) { 

		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_MaterialTID, iOffset ); iOffset += 4 ;
		return iOffset;			
	}
	
	public void Set( JPPacketMakingRequirementReq pIn ) {
		base.Set ( pIn );
		this.m_MaterialTID = pIn.m_MaterialTID;
	}

	override public int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
		this.m_MaterialTID = BitConverter.ToInt32( Read, iOffset ); iOffset += 4;
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  4;
		return iSize;			
	}
}

/// <summary>
/// Has no fields of its own; its Write, Read and Size pass through only the base packet's values.
/// </summary>
public class JPPacketMakingRequirementAck : JPPacket
{
	public const Int16 g_Type = 19721;

	public JPPacketMakingRequirementAck() {

	}

	override public int Write( byte[] Write, int iOffset ) { 

		iOffset += base.Write( Write, iOffset );
		return iOffset;			
	}
	
	public void Set( JPPacketMakingRequirementAck pIn ) {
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

public class JPPacketMakingHeroesScrollReq : JPPacket
{
	public const Int16 g_Type = 19730;
	public Int32 m_MaterialTID;
	/// <summary>
	/// Fixed at 3 slots. Write, Set, Read, Size and each null guard all use 3, so changing the
	/// length means changing each of them.
	/// </summary>
	public ITEM_BASE_DATA[] m_Data = new ITEM_BASE_DATA[3];

	public JPPacketMakingHeroesScrollReq() {

	}




	override public int Write( byte[] Write, int iOffset ) { 

		var i = 0;
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_MaterialTID, iOffset ); iOffset += 4 ;
		
		if (this.m_Data == null) { this.m_Data = new ITEM_BASE_DATA[3]; }
		for ( i = 0; i < 3; ++i){
			// The offset moves by each record's own Size right after it is written, so Read must
			// advance the same way to stay in step.
			this.m_Data[i].Write( Write, iOffset );
			iOffset += this.m_Data[i].Size ();
		}
		
		return iOffset;			
	}
	
	public void Set( JPPacketMakingHeroesScrollReq pIn ) {
		var i = 0;
		base.Set ( pIn );
		this.m_MaterialTID = pIn.m_MaterialTID;
		
		if (this.m_Data == null) { this.m_Data = new ITEM_BASE_DATA[3]; }
		for ( i = 0; i < 3; ++i){
			this.m_Data[i].Set( pIn.m_Data[i] );
		}
	}

	override public int Read( byte[] Read, int iOffset ) {
		var i = 0;
		iOffset += base.Read( Read, iOffset );
		this.m_MaterialTID = BitConverter.ToInt32( Read, iOffset ); iOffset += 4;
		
		if (this.m_Data == null) { this.m_Data = new ITEM_BASE_DATA[3]; }
		for ( i = 0; i < 3; ++i){
			this.m_Data[i].Read( Read, iOffset );
			iOffset += this.m_Data[i].Size ();
		}
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  4;
		
		if (this.m_Data == null) { this.m_Data = new ITEM_BASE_DATA[3]; }
		// Uses slot 0's size for all 3 records, which matches the loop only while every record
		// reports the same size. Example: 50-byte records give base + 4 + 150.
		iSize +=  this.m_Data[0].Size () * 3;
		return iSize;			
	}
}

public class JPPacketMakingHeroesScrollAck : JPPacket
{
	public const Int16 g_Type = 19731;
	public ITEM_BASE_DATA m_Data;

	public JPPacketMakingHeroesScrollAck() {

	}

	override public int Write( byte[] Write, int iOffset ) { 

		iOffset += base.Write( Write, iOffset );
		this.m_Data.Write( Write, iOffset );
		iOffset += this.m_Data.Size ();
		return iOffset;			
	}
	
	public void Set( JPPacketMakingHeroesScrollAck pIn ) {
		base.Set ( pIn );
		this.m_Data.Set( pIn.m_Data );
	}

	override public int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
		this.m_Data.Read( Read, iOffset );
		iOffset += this.m_Data.Size ();
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  this.m_Data.Size();
		return iSize;			
	}
}

public class JPPacketSynthesisReq : JPPacket
{
	public const Int16 g_Type = 19740;
	/// <summary>
	/// The 2-byte index goes first, then the target record, then the 4 materials; Read follows the
	/// same order.
	/// </summary>
	public Int16 m_DsIndex;
	public ITEM_BASE_DATA m_Target;
	public ITEM_BASE_DATA[] m_Material = new ITEM_BASE_DATA[4];

	public JPPacketSynthesisReq() {

	}




	override public int Write( byte[] Write, int iOffset ) { 

		var i = 0;
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_DsIndex, iOffset ); iOffset += 2 ;
		this.m_Target.Write( Write, iOffset );
		iOffset += this.m_Target.Size ();
		
		// A null material array is replaced with 4 fresh slots before the loop.
		if (this.m_Material == null) { this.m_Material = new ITEM_BASE_DATA[4]; }
		for ( i = 0; i < 4; ++i){
			this.m_Material[i].Write( Write, iOffset );
			iOffset += this.m_Material[i].Size ();
		}
		
		return iOffset;			
	}
	
	public void Set( JPPacketSynthesisReq pIn ) {
		var i = 0;
		base.Set ( pIn );
		this.m_DsIndex = pIn.m_DsIndex;
		// pIn.m_Material is indexed without a null check and must hold at least 4 entries.
		this.m_Target.Set( pIn.m_Target );
		
		if (this.m_Material == null) { this.m_Material = new ITEM_BASE_DATA[4]; }
		for ( i = 0; i < 4; ++i){
			this.m_Material[i].Set( pIn.m_Material[i] );
		}
	}

	override public int Read( byte[] Read, int iOffset ) {
		var i = 0;
		iOffset += base.Read( Read, iOffset );
		this.m_DsIndex = BitConverter.ToInt16( Read, iOffset ); iOffset += 2;
		this.m_Target.Read( Read, iOffset );
		iOffset += this.m_Target.Size ();
		
		if (this.m_Material == null) { this.m_Material = new ITEM_BASE_DATA[4]; }
		for ( i = 0; i < 4; ++i){
			this.m_Material[i].Read( Read, iOffset );
			iOffset += this.m_Material[i].Size ();
		}
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  2;
		iSize +=  this.m_Target.Size();
		
		if (this.m_Material == null) { this.m_Material = new ITEM_BASE_DATA[4]; }
		// The target and the materials are counted separately: the target by its own Size, the
		// materials as slot 0's size times 4. Example: 60-byte records give base + 2 + 60 + 240.
		iSize +=  this.m_Material[0].Size () * 4;
		return iSize;			
	}
}

public class JPPacketSynthesisAck : JPPacket
{
	public const Int16 g_Type = 19741;
	/// <summary>
	/// Two item records, result and then bonus, each placed right after the other at offsets taken
	/// from their own Size.
	/// </summary>
	public ITEM_BASE_DATA m_Result;
	public ITEM_BASE_DATA m_Bonus;

	public JPPacketSynthesisAck() {

	}

	override public int Write( byte[] Write, int iOffset ) { 

		iOffset += base.Write( Write, iOffset );
		this.m_Result.Write( Write, iOffset );
		iOffset += this.m_Result.Size ();
		this.m_Bonus.Write( Write, iOffset );
		iOffset += this.m_Bonus.Size ();
		return iOffset;			
	}
	
	public void Set( JPPacketSynthesisAck pIn ) {
		base.Set ( pIn );
		this.m_Result.Set( pIn.m_Result );
		this.m_Bonus.Set( pIn.m_Bonus );
	}

	override public int Read( byte[] Read, int iOffset ) {
		iOffset += base.Read( Read, iOffset );
		this.m_Result.Read( Read, iOffset );
		iOffset += this.m_Result.Size ();
		this.m_Bonus.Read( Read, iOffset );
		iOffset += this.m_Bonus.Size ();
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  this.m_Result.Size();
		iSize +=  this.m_Bonus.Size();
		return iSize;			
	}
}
