#region Header
/**
 * IJsonWrapper.cs
 *   Interface that represents a type capable of handling all kinds of JSON
 *   data.
 **/
#endregion


using System.Collections;
using System.Collections.Specialized;


namespace LitJson {
  /// <summary>
  /// Wraps one JSON value of any kind, exposing IList and IOrderedDictionary so the same object can
  /// act as an array or an object, with typed Is/Get/Set members for the scalar kinds.
  /// </summary>
  public interface IJsonWrapper : IList, IOrderedDictionary {
    bool IsArray   { get; }
    bool IsBoolean { get; }
    bool IsDouble  { get; }
    bool IsInt     { get; }
    bool IsLong    { get; }
    bool IsObject  { get; }
    bool IsString  { get; }

    bool   GetBoolean ();
    double GetDouble  ();
    int    GetInt     ();
    /// <summary>
    /// GetJsonType and SetJsonType read and change the value's kind through the JsonType enum,
    /// whose None member means no kind has been set.
    /// </summary>
    JsonType GetJsonType ();
    long   GetLong    ();
    string GetString  ();

    void SetBoolean (bool val);
    void SetDouble  (double val);
    void SetInt     (int val);
    void SetJsonType (JsonType type);
    void SetLong    (long val);
    void SetString  (string val);

    /// <summary>
    /// Two serialization routes: one returns the JSON text, the other writes into a JsonWriter the
    /// caller supplies.
    /// </summary>
    string ToJson ();
    void   ToJson (JsonWriter writer);
  }
}
