/*
 * Price with a primary and an optional second resource type and amount; the paired getters pick
 * which one applies.
 */
using System.Xml.Serialization ;

public class PriceData
{
	public int m_Type ;
	public int m_Amount ;
	public int m_Type2 ;
	public int m_Amount2 ;

	public int GetType()
	{
		// The primary pair wins when DataManager reports at least m_Amount of m_Type, or when no
		// second type is set; with cost 100, 80 held and a second type set, m_Type2 is returned.
		if( m_Amount <= DataManager.Instance().GetHaveNum(m_Type) )
			return m_Type ;

		if( m_Type2 == ( int )E_RES_TYPE.NONE )
			return m_Type ;

		return m_Type2 ;
	}
	
	public int GetType1()
	{
		return m_Type;
	}
	
	public int GetType2()
	{
		return m_Type2;
	}

	public int GetAmount()
	{
		// Same test as GetType, so the type and amount always come from the same pair.
		if( m_Amount <= DataManager.Instance().GetHaveNum(m_Type) )
			return m_Amount ;
		
		if( m_Type2 == ( int )E_RES_TYPE.NONE )
			return m_Amount ;
		
		return m_Amount2 ;
	}

	public int GetAmount1()
	{
		return m_Amount;
	}
		
	public int GetAmount2()
	{
		return m_Amount2;
	}
}
