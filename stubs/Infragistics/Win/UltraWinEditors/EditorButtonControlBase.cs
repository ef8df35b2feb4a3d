// Stand-in for the Infragistics core (Infragistics.Win.UltraWinEditors.EditorButtonControlBase): the base of
// the editor controls that Infragistics.Win.UltraWinMaskedEdit derives from, written from its callers, not
// the maker's code. The control shows its editor through its control element and hands its owner information
// out.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>A control that edits its value with an embeddable editor.</summary>
	public abstract class EditorButtonControlBase : UltraControlBase, AppStyling.ISupportAppStyling
	{
		/// <summary>The owner information the control gives its editor.</summary>
		public class EditorButtonOwnerInfo : EmbeddableEditorOwnerBase
		{
			private readonly EditorButtonControlBase control;

			public EditorButtonOwnerInfo(EditorButtonControlBase control)
			{
				this.control = control;
			}

			public EditorButtonControlBase Control { get { return this.control; } }

			public override Control GetControl(object ownerContext) { return this.control; }

			public override bool DesignMode { get { return this.control != null && this.control.DesignMode; } }

			public override bool IsEnabled(object ownerContext) { return this.control == null || this.control.Enabled; }
		}

		protected EditorButtonControlBase()
		{
			this.SetStyle(ControlStyles.Selectable, true);
		}

		protected abstract EmbeddableEditorButtonBase InternalEditor { get; }
		protected abstract bool HasInternalEditor { get; }
		protected abstract EmbeddableEditorButtonBase ExternalEditor { get; }
		protected abstract bool HasExternalEditor { get; }
		protected abstract EmbeddableEditorOwnerBase EditorOwner { get; }

		protected virtual bool SupportsEditorWithMask { get { return false; } }

		/// <summary>The control element, or null while it has not been made.</summary>
		public ControlUIElementBase UIElement { get { return this.ControlUIElement; } }

		public bool UseOsThemesResolved { get { return false; } }

		/// <summary>No touch provider is registered in this stand-in; the overrides still run when one is.</summary>
		protected virtual void OnTouchProviderRegistrationChanged(Touch.ITouchProvider touchProvider, int touchProviderListVersion) { }

		protected virtual void OnTouchProviderStateChange(bool invalidate) { }

		protected virtual void OnEditorCreated(EmbeddableEditorBase editor, bool isInternalEditor) { }
	}
}
