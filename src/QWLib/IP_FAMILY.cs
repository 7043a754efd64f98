/*
 * Address family tags: IP_V4, IP_V6 and IP_UNKOWN, with values 0, 1 and 2.
 */
namespace QWLib
{
	public enum IP_FAMILY
	{
		IP_V4,
		
		IP_V6,
		
		IP_UNKOWN
	}
}
