#region Header
/**
 * IOTypes.cs
 *   Enumerations used to distinguish between tokens or states
 **/
#endregion

using System;

namespace LitJson
{
	/// <summary>
	/// None is 0, so a default JsonType means no type is set.
	/// </summary>
	public enum JsonType
	{
		None,
		Object,
		Array,
		String,
		Int,
		Long,
		Single,
		Double,
		Boolean
	}
}
