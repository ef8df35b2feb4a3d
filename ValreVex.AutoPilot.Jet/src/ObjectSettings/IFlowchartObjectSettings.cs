/*
 * The settings of a flowchart object: a description, the settings kind, the owning flowchart,
 * validation, and binary reading and writing.
 */
using System.IO;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
	public interface IFlowchartObjectSettings
	{
		string GetDescription();
		FlowchartSettingsObjectType SettingsType { get; }
        Jet.ActiveFlowchart MyFlowchart { get; }
		bool Validate(out string message);
		void ReadSettings(System.IO.BinaryReader br);
		void WriteSettings(System.IO.BinaryWriter bw);
	}
}
