/*
 * Turns a mail-box list reply into bytes and back: the base packet's fields come first, then a
 * 2-byte count, then 10 MAIL_BOX_DATA records end to end. Write and Read add each field's width to
 * a running offset and return it, so both must take the fields in the same order, and Size must
 * add up the same widths.
 */
using System;

public class JPPacketMailBoxListAck : JPPacket
{
	public const Int16 g_Type = 19901;
	public Int16 m_DataCount;
	public MAIL_BOX_DATA[] m_Data = new MAIL_BOX_DATA[10];

	public JPPacketMailBoxListAck() {

	}




	override public int Write( byte[] Write, int iOffset ) { 

		var i = 0;
		iOffset += base.Write( Write, iOffset );
		MUtil.Write( Write, m_DataCount, iOffset ); iOffset += 2 ;
		
		if (this.m_Data == null) { this.m_Data = new MAIL_BOX_DATA[10]; }
		// All 10 slots are written whatever m_DataCount holds, so this block always has the same
		// length.
		for ( i = 0; i < 10; ++i){
			this.m_Data[i].Write( Write, iOffset );
			iOffset += this.m_Data[i].Size ();
		}
		
		return iOffset;			
	}
	
	public void Set( JPPacketMailBoxListAck pIn ) {
		var i = 0;
		base.Set ( pIn );
		this.m_DataCount = pIn.m_DataCount;
		
		if (this.m_Data == null) { this.m_Data = new MAIL_BOX_DATA[10]; }
		for ( i = 0; i < 10; ++i){
			this.m_Data[i].Set( pIn.m_Data[i] );
		}
	}

	override public int Read( byte[] Read, int iOffset ) {
		var i = 0;
		iOffset += base.Read( Read, iOffset );
		this.m_DataCount = BitConverter.ToInt16( Read, iOffset ); iOffset += 2;
		
		if (this.m_Data == null) { this.m_Data = new MAIL_BOX_DATA[10]; }
		for ( i = 0; i < 10; ++i){
			this.m_Data[i].Read( Read, iOffset );
			iOffset += this.m_Data[i].Size ();
		}
		return iOffset;			
	}

	override public int Size() {
		var iSize = base.Size ();
		iSize +=  2;
		
		if (this.m_Data == null) { this.m_Data = new MAIL_BOX_DATA[10]; }
		// This holds only while every slot reports the same size as slot 0.
		iSize +=  this.m_Data[0].Size () * 10;
		return iSize;			
	}
}
