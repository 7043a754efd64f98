#region Header
/**
 * JsonImporter.cs
 *   Delegate that handles converting instances of a JSON-defined type to some other type.
 **/
#endregion


namespace LitJson {
	internal delegate object ImporterFunc (object input);
	
	/// <summary>
	/// Typed counterpart of ImporterFunc that maps a TJson input to a TValue.
	/// </summary>
	public delegate TValue ImporterFunc<TJson,TValue> (TJson input);
}
