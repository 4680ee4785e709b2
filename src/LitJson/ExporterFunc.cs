#region Header
/**
 * ExporterFunc.cs
 *   Delegate definition for custom exporter functions
 **/
#endregion


using System;


namespace LitJson
{
	/// <summary>
	/// Writes obj to the given writer without knowing its static type.
	/// </summary>
	internal delegate void ExporterFunc (object obj, JsonWriter writer);
	public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
	/// <summary>
	/// Converts an input object into another value; the generic form below fixes both types.
	/// </summary>
	internal delegate object ImporterFunc (object input);
	public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}
