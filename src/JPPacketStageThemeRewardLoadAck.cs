/// <summary>
/// Packet 15201 whose body is exactly 6 STAGE_WORLD_REWARD_STATUS_DATA entries laid end to end;
/// each method recreates the array with 6 default entries when it is null.
/// </summary>
public class JPPacketStageThemeRewardLoadAck : JPPacket
{
	public const short	g_Type	= 15201 ;
	public STAGE_WORLD_REWARD_STATUS_DATA[]	m_RwdStat	= new STAGE_WORLD_REWARD_STATUS_DATA[6];
	public JPPacketStageThemeRewardLoadAck()
	{
	}
	public override int Write(byte[] Write, int iOffset) 
	{
		int i = 0;
		iOffset += base.Write(Write, iOffset) ;
		if ( m_RwdStat == null )
		{
			m_RwdStat = new STAGE_WORLD_REWARD_STATUS_DATA[6];
		}
		for ( i = 0; i < 6; i++ )
		{
			m_RwdStat[i].Write(Write, iOffset);
			// Each entry moves the offset by its own Size, so Read stays aligned only if it sees
			// the same per-entry sizes.
			iOffset += m_RwdStat[i].Size();
		}
		return iOffset  ;
	}
	public void Set(JPPacketStageThemeRewardLoadAck pIn)
	{
		int i = 0;
		base.Set(pIn);
		if ( m_RwdStat == null )
		{
			m_RwdStat = new STAGE_WORLD_REWARD_STATUS_DATA[6];
		}
		for ( i = 0; i < 6; i++ )
		{
			m_RwdStat[i].Set(pIn.m_RwdStat[i]);
		}
		return  ;
	}
	public override int Read(byte[] Read, int iOffset) 
	{
		int i = 0;
		iOffset += base.Read(Read, iOffset) ;
		if ( m_RwdStat == null )
		{
			m_RwdStat = new STAGE_WORLD_REWARD_STATUS_DATA[6];
		}
		for ( i = 0; i < 6; i++ )
		{
			m_RwdStat[i].Read(Read, iOffset);
			iOffset += m_RwdStat[i].Size();
		}
		return iOffset  ;
	}
	public override int Size() 
	{
		int iSize = base.Size();
		if ( m_RwdStat == null )
		{
			m_RwdStat = new STAGE_WORLD_REWARD_STATUS_DATA[6];
		}
		// Six times the first entry's size, which agrees with Read and Write only while all
		// entries have equal size.
		iSize += m_RwdStat[0].Size() * 6;
		return iSize    ;
	}
}
