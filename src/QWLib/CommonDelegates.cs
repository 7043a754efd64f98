/*
 * Callback delegate types for a parse result and for incoming COMMON_INFO data.
 */
namespace QWLib
{
	public delegate void OnParseRet(bool ret);

	public delegate void OnRecDictCommenFunc(FishStructs.COMMON_INFO data);
}
