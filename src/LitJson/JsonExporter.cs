#region Header
/**
 * JsonExporter.cs
 *   Delegate that handles converting instances of a custom type to JSON representation..
 **/
#endregion


namespace LitJson {
	/// <summary>
	/// Untyped form that takes object. The generic ExporterFunc&lt;T&gt; below is the public, typed
	/// form of the same job.
	/// </summary>
	internal delegate void ExporterFunc (object obj, JsonWriter writer);
	
	/// <summary>
	/// A delegate that converts an object of type T to JSON representation.
	/// </summary>
	/// <typeparam name="T">The type that is being handled by the ExporterFunc delegate</typeparam>
	/// <param name="obj">An instance of type T that is to be converted.</param>
	/// <param name="writer">A JsonWriter used to write the objects JSON representation to the output.</param>
	public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
}
