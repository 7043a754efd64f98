/*
 * HTTP callback delegate that receives the response text and a UnityEngine.Object named crossData.
 */
namespace TypeSDKTool
{
	public delegate void TypeHttpCBKDelegate(string cbkText, UnityEngine.Object crossData);
}
