using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Property grid editor of a <see cref="StatusChannelAdaptor" />: the condition and its source
	/// are picked in a <see cref="StatusAdaptorDialog" />, and the last choice prefills the next one.
	/// </summary>
	public class StatusChannelAdaptorEditor : UITypeEditor
	{
		private static StatusCondition previousCondition;
		private static string previousNetwork;
		private static int previousUnit;
		private static int previousChannel;
		private static bool previousAuto;

		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			StatusChannelAdaptor adaptor;
			if (value != null)
			{
				adaptor = (StatusChannelAdaptor)value;
			}
			else
			{
				adaptor = new StatusChannelAdaptor(previousNetwork, previousUnit, previousChannel, previousAuto, previousCondition);
			}
			using (StatusAdaptorDialog dialog = new StatusAdaptorDialog(context, adaptor.StatusCondtion))
			{
				if (dialog.Editor != null)
				{
					dialog.Editor.SetSource(adaptor);
				}
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					adaptor = new StatusChannelAdaptor();
					if (dialog.Editor != null)
					{
						adaptor.NetworkName = dialog.Editor.Network;
						adaptor.UnitNumber = dialog.Editor.Unit;
						adaptor.ChannelNumber = dialog.Editor.Channel;
						adaptor.AutoSetProperties = dialog.Editor.AutoSetProperties;
						previousNetwork = dialog.Editor.Network;
						previousUnit = dialog.Editor.Unit;
						previousChannel = dialog.Editor.Channel;
						previousAuto = dialog.Editor.AutoSetProperties;
					}
					adaptor.StatusCondtion = dialog.StatusCondition;
					previousCondition = dialog.StatusCondition;
					adaptor.OnBindingChanged();
				}
				else
				{
					adaptor = (StatusChannelAdaptor)value;
				}
			}
			return adaptor;
		}

		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
	}
}
