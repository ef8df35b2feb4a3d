/*
 * Property-grid type editor that opens BaseStationAdaptorDialog to edit a
 * BaseStationChannelAdaptor. Static fields hold the last network, unit, channel and auto-set
 * choice confirmed with OK. Every instance shares them, and they seed a new adaptor when the
 * property is null. On OK a fresh adaptor is built from the selector and those fields are updated.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Type editor for base station channel adaptors.
    /// </summary>
    public class BaseStationChannelAdaptorEditor : UITypeEditor
    {
        /// <summary>
        /// Static, so one set serves all instances. Until the first OK they keep their defaults:
        /// null, 0, 0 and false.
        /// </summary>
        private static string previousNetwork;
        private static int previousUnit;
        private static int previousChannel;
        private static bool previousAuto;

        public BaseStationChannelAdaptorEditor()
        {
        }

		[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name="FullTrust")]
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			BaseStationChannelAdaptor actualValue;
			if(value != null)
			{
				actualValue = (BaseStationChannelAdaptor)value;
			}
			else
			{
				// A null property starts from the last confirmed choice, so a new property
				// prefills the previous selection.
				actualValue = new BaseStationChannelAdaptor(previousNetwork, previousUnit, previousChannel, previousAuto);
			}
			using (BaseStationAdaptorDialog dialog = new BaseStationAdaptorDialog(context))
			{
				if (dialog.Editor != null)
				{
					// The selector is loaded before the dialog is shown, so it opens on the
					// current or seeded values.
					dialog.Editor.SetSource(actualValue);
				}

				// On Cancel the original value is returned unchanged, null included.
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					// On OK a new object replaces the incoming one rather than changing it in
					// place, and any seeded adaptor is dropped.
					actualValue = new BaseStationChannelAdaptor();
					actualValue.NetworkName = dialog.Editor.Network;
					actualValue.UnitNumber = dialog.Editor.Unit;
					actualValue.ChannelNumber = dialog.Editor.Channel;
					actualValue.AutoSetProperties = dialog.Editor.AutoSetProperties;

					previousNetwork = dialog.Editor.Network;
					previousUnit = dialog.Editor.Unit;
					previousChannel = dialog.Editor.Channel;
					previousAuto = dialog.Editor.AutoSetProperties;
                    
                    // Called only after all four properties are set, so it runs on the complete
                    // network, unit, channel and flag.
                    actualValue.OnBindingChanged();
				}
				else
				{
					actualValue = (BaseStationChannelAdaptor)value;
				}
			}
			return actualValue;
		}

		// Indicates whether the UITypeEditor provides a modal, drop-down, or no UI editor when EditValue is called:
		[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name="FullTrust")]
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal makes the property grid show an ellipsis button whose click calls EditValue.
			return UITypeEditorEditStyle.Modal;
		}
    }

}
