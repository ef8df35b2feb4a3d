/*
 * Design-time modal editor for a CommandChannelAdaptor property. It opens a CommandAdaptorDialog
 * seeded from the current adaptor, or from the last accepted settings when the value is null. On
 * OK it builds a fresh adaptor from the dialog's editor. The accepted network, unit, channel, auto
 * flag and action are kept in static fields shared by all editor instances, so they seed the next
 * null edit in the same process.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Design;
using System.Drawing.Design;
using System.ComponentModel.Design;

#endregion

namespace ValreVex.AutoPilot.CustomViews
{
  public class CommandChannelAdaptorEditor : UITypeEditor
  {
    /// <summary>
    /// These are written only on OK with a non-null dialog editor. Until then they hold type
    /// defaults: a null network, zeros, false and the enum's default action.
    /// </summary>
    private static CommandAction previousAction;
    private static string previousNetwork;
    private static int previousUnit;
    private static int previousChannel;
    private static bool previousAuto;

    public CommandChannelAdaptorEditor()
    {
    }

    [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      CommandChannelAdaptor adaptor = null;
      CommandAction action = CommandAction.None;
      if(value != null)
      {
        adaptor = (CommandChannelAdaptor)value;
        action = adaptor.CommandAction;
      }
      else
      {
        adaptor = new CommandChannelAdaptor(previousNetwork, previousUnit, previousChannel, previousAuto, previousAction);
        action = adaptor.CommandAction;
      }
      using(CommandAdaptorDialog dialog = new CommandAdaptorDialog(context, action))
      {
        if(dialog.Editor != null)
          dialog.Editor.SetSource(adaptor);
        if(dialog.ShowDialog() == DialogResult.OK)
        {
          // A new instance is built instead of changing the original. When the dialog has no
          // editor, only CommandAction is set on it.
          adaptor = new CommandChannelAdaptor();
          if(dialog.Editor != null)
          {
            adaptor.NetworkName = dialog.Editor.Network;
            adaptor.UnitNumber = dialog.Editor.Unit;
            adaptor.ChannelNumber = dialog.Editor.Channel;
            adaptor.AutoSetProperties = dialog.Editor.AutoSetProperties;
            previousAction = dialog.CommandAction;
            previousNetwork = dialog.Editor.Network;
            previousUnit =dialog.Editor.Unit;
            previousChannel = dialog.Editor.Channel;
            previousAuto = dialog.Editor.AutoSetProperties;
          }
          adaptor.CommandAction = dialog.CommandAction;
          // This is raised only after every field is assigned, so handlers see the complete
          // binding.
          adaptor.OnBindingChanged();
        }
        else
          adaptor = (CommandChannelAdaptor)value;
      }
      // On cancel this returns the original value, null included.
      return adaptor;
    }

    [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      // Modal makes the property grid show an ellipsis button that calls EditValue.
      return UITypeEditorEditStyle.Modal;
    }
  }
}
