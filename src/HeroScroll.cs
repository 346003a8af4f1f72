/*
 * Plain public fields for one scroll entry: sort, ids, job type, required count and two
 * descriptions.
 */
using System.Xml.Serialization ;

public class HeroScroll
{
	public E_SYNTHESIS_SORT	eSort;
	public int iID;							
	public int iMakeItem;					
	public int iJobType ;
	public int iReqCount;			
	public string strScrollDesc;
	public string strScrollStoneDesc;
}
