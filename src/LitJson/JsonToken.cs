#region Header
/**
 * JsonToken.cs
 *   Token and Parser State definitions.
 **/
#endregion


namespace LitJson
{
	/// <summary>
	/// Token kinds a JSON reader reports; numbers are split into Int, Long and Double, and property
	/// names have their own token.
	/// </summary>
	public enum JsonToken {
		None,
		
		ObjectStart,
		PropertyName,
		ObjectEnd,
		
		ArrayStart,
		ArrayEnd,
		
		Int,
		Long,
		Double,
		
		String,
		
		Boolean,
		Null
	}

	/// <summary>
	/// Internal conditions that tell array context from object context, and property position from
	/// value position.
	/// </summary>
	internal enum Condition {
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}

	/// <summary>
	/// The kind of value an IJsonWrapper holds, as used by its GetJsonType and SetJsonType.
	/// </summary>
	public enum JsonType {
		None,
		
		Object,
		Array,
		String,
		Int,
		Long,
		Double,
		Boolean
	}
}
