/*
 * Writes a value into a Text as a grouped whole number, like 1,234,567.
 */
using UnityEngine;
using UnityEngine.UI;

public static class NumText
{
	public static void setNumber(this Text obj, object value)
	{
		obj.text = string.Format("{0:N0}", value).ToString();
	}
}
