using System;

namespace ValreVex.RemoteControls.ArcPlus.Macros
{
	/// <summary>
	/// This parameter has a value on which you can set
	/// </summary>
	/// <typeparam name="T">Type of value</typeparam>
	public interface IMacroParameterValue<T> : IMacroParameter
	{
		/// <summary>
		/// Value of this parameter
		/// </summary>
		T Value { get; set; }
	}

}
