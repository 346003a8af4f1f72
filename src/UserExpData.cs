/*
 * Plain record of an id, two experience values and a 30-slot Benefit array.
 */
using System.Xml.Serialization ;

public class UserExpData
{
	public int 	iID	;	
	public int	iNextExp	;
	public int	iBeginExp ;
	public int[] Benefit	= new int[30] ;
};
