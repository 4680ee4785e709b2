#region Header
/**
 * WrapperFactory.cs
 *   Delegate definition for wrapper factories
 **/
#endregion


namespace LitJson
{
	/// <summary>
	/// Parameterless delegate; callers get an IJsonWrapper without passing any input.
	/// </summary>
	public delegate IJsonWrapper WrapperFactory ();
}
