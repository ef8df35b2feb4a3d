namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents an ArcPlusSettings object that supports SNMP Control.
	/// </summary>
	public interface ISupportsSnmpChannel : ISupportsPlusX
	{
		/// <summary>
		/// Gets a value indicating whether [SNMP in use].
		/// </summary>
		/// <value>
		///   <c>true</c> if [SNMP in use]; otherwise, <c>false</c>.
		/// </value>
		bool SnmpInUse { get; }
	}
}
