/*
 * Carries a float meter value for a macro command, writing it through the shared TypedValue
 * encoder and reading it back from a fixed three-byte field.
 */
using System.IO;

using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
	internal class MeterValueParameter : MacroParameter<float>
	{
		public MeterValueParameter(IMacroCommand myCommand, ParameterType parameterType)
			: base(myCommand, parameterType)
		{
		}

		public override byte[] GetBytes()
		{
			return RemoteControls.ObjectModel.Macros.TypedValue.ToArray(this.Value);
		}

		public override void Read(BinaryReader br)
		{
			this.Value = RemoteControls.ObjectModel.Macros.TypedValue.ParseSingle(br.ReadBytes(3));
		}
	}
}
