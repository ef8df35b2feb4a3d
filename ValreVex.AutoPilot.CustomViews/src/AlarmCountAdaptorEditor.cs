/*
 * Edits an AlarmCountAdaptor property in a property grid through a modal UnitSelectorDialog.
 * EditValue seeds the dialog from the current adaptor, or from a new adaptor built from the last
 * confirmed values when the property is null. On OK it builds a fresh adaptor from the dialog,
 * stores its values in static fields and raises the binding change. On cancel it returns the value
 * it was given.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using System.Drawing.Design;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews
{
	public class  AlarmCountAdaptorEditor : UITypeEditor
	{
		#region overrides

		/// <summary>
		/// These fields are shared by every editor in the process, so a null property starts from
		/// the last confirmed choice. They start as null, 0, 0 and false.
		/// </summary>
		static string previousNetwork;
		static int previousUnit;
		static int previousChannel;
		static bool previousAuto;

		[PermissionSet(SecurityAction.LinkDemand, Name="FullTrust")]
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			AlarmCountAdaptor adaptor = null;
			if (value != null)
			{
				adaptor = (AlarmCountAdaptor) value ;
			}
			else
			{
				adaptor = new AlarmCountAdaptor(previousNetwork, previousUnit, previousChannel, previousAuto);
			}

			using (UnitSelectorDialog editor = new UnitSelectorDialog(context))
			{
				if (editor.Editor != null)
				{
					editor.Editor.SetSource(adaptor);
				}

				if (editor.ShowDialog() == DialogResult.OK)
				{
					// On OK a new adaptor replaces the old one rather than changing it, so the
					// grid sees a new value; on cancel the original value is returned.
					adaptor = new AlarmCountAdaptor();
					adaptor.NetworkName = editor.Editor.Network;
					adaptor.UnitNumber = editor.Editor.Unit;
					adaptor.ChannelNumber = editor.Editor.Channel;
					adaptor.AutoSetProperties = editor.Editor.AutoSetProperties;
					previousNetwork = editor.Editor.Network;
					previousUnit = editor.Editor.Unit;
					previousChannel = editor.Editor.Channel;
					previousAuto = editor.Editor.AutoSetProperties;

					adaptor.OnBindingChanged();
				}
				else
				{
					// On cancel the caller's value comes back unchanged, even when it is null, and
					// the seeded adaptor is dropped.
					adaptor = (AlarmCountAdaptor)value;
				}
			}

			return adaptor;
		}

		[PermissionSet(SecurityAction.LinkDemand, Name="FullTrust")]
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal makes the grid show an ellipsis button that opens EditValue.
			return UITypeEditorEditStyle.Modal;
		}

		#endregion
	}
}
