#region Header
/**
 * Condition.cs
 *   Simple enumeration for the JsonReader's state machine.
 **/
#endregion


namespace LitJson
{
	/// <summary>
	/// Internal, so only code inside the LitJson assembly can use it.
	/// </summary>
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
}
