using System;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Drawing.Design;

using System.Windows.Forms;

using ValreVex.Core;

using ValreVex.RemoteControls.ObjectModel;

using ValreVex.AutoPilot.CustomViews;
using System.Security.Permissions;

using Infragistics.Win.UltraWinTree;

namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Editor for the Flex Node Adaptor
    /// </summary>
    public class FlexNodeAdaptorEditor : UITypeEditor
    {
        /// <summary>
        /// Static, so the last choice made in any editor instance seeds the next new adaptor when
        /// the property has no value yet.
        /// </summary>
        static string previousNetwork;
        static int previousUnit;
        static int previousChannel;
        static bool previousAuto;

        private UltraTree m_Tree;

        /// <summary>
        /// Initializes a new instance of the <see cref="FlexNodeAdaptorEditor"/> class.
        /// </summary>
        public FlexNodeAdaptorEditor()
        {
        }

        /// <summary>
        /// Edits the value of the specified object using the editor style indicated by the <see cref="M:System.Drawing.Design.UITypeEditor.GetEditStyle"/> method.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
        /// <param name="provider">An <see cref="T:System.IServiceProvider"/> that this editor can use to obtain services.</param>
        /// <param name="value">The object to edit.</param>
        /// <returns>
        /// If the value of the object has changed, this method returns the new value; otherwise, it returns the original unchanged value.
        /// </returns>
        [PermissionSetAttribute(SecurityAction.LinkDemand, Name = "FullTrust")]
        public override object EditValue(
            ITypeDescriptorContext context,
            IServiceProvider provider,
            object value)
        {
            FlexNodeAdaptor result = null;
            if (value != null)
                result = (FlexNodeAdaptor)value;
            else
                result = new FlexNodeAdaptor(previousNetwork, previousUnit, previousChannel, previousAuto);

            // Disposed on leaving the block, so nothing from the dialog may be read after it.
            using (NavigatorNodeSelectorDialog Dialog = new NavigatorNodeSelectorDialog(context))
            {
                if (Dialog.Editor != null)
                    Dialog.Editor.SetSource(result);

                if (Dialog.ShowDialog() == DialogResult.OK && Dialog.Editor != null)
                {
                    // A fresh adaptor is returned on OK rather than the edited one, so the
                    // designer sees a changed value and the old one is left untouched.
                    result = new FlexNodeAdaptor();
                    result.NetworkName = Dialog.Editor.Network;
                    result.UnitNumber = Dialog.Editor.Unit;
                    result.ChannelNumber = Dialog.Editor.Channel;
                    result.AutoSetProperties = Dialog.Editor.AutoSetProperties;
                    previousNetwork = Dialog.Editor.Network;
                    previousUnit = Dialog.Editor.Unit;
                    previousChannel = Dialog.Editor.Channel;
                    previousAuto = Dialog.Editor.AutoSetProperties;
                    // Raised only after every binding field is set, so listeners see a complete
                    // binding.
                    result.OnBindingChanged();
                }
                else
                    result = (FlexNodeAdaptor)value;
            }

            // On Cancel this is the passed value, null included.
            return result;
        }

        /// <summary>
        /// Gets the editor style used by the <see cref="M:System.Drawing.Design.UITypeEditor.EditValue"/> method.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
        /// <returns>
        /// The <see cref="T:System.Drawing.Design.UITypeEditorEditStyle"/> enumeration value that indicates the style of editor used by the <see cref="M:System.Drawing.Design.UITypeEditor.EditValue"/> method. If the <see cref="T:System.Drawing.Design.UITypeEditor"/> does not support this method, then <see cref="M:System.Drawing.Design.UITypeEditor.GetEditStyle"/> returns <see cref="F:System.Drawing.Design.UITypeEditorEditStyle.None"/>.
        /// </returns>
        [PermissionSetAttribute(SecurityAction.LinkDemand, Name = "FullTrust")]
        public override UITypeEditorEditStyle GetEditStyle(
            System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
