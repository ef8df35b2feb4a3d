// Stand-in for the Infragistics core (Infragistics.Win embeddable editors): the editor and owner bases that
// Infragistics.Win.UltraWinMaskedEdit builds on, written from its callers, not the maker's code. An editor
// shows and edits one value for an owner; the owner answers the editor's questions (data type, mask, colours,
// read-only).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win
{
	public enum EmbeddableEditorArea { Any = 0, EditingArea, Literal, PromptChar, Custom }

	public enum AutoFillDate { None = 0, Month, MonthAndYear }

	public enum SpinButtonDisplayStyle { None = 0, OnLeft, OnRight }

	/// <summary>A control that hands out the editor it edits with.</summary>
	public interface IProvidesEmbeddableEditor
	{
		EmbeddableEditorBase Editor { get; }
	}

	/// <summary>An object that edits values of a type.</summary>
	public interface IEditType
	{
		Type EditType { get; }
	}

	/// <summary>What an editor asks of the object whose value it edits.</summary>
	public abstract class EmbeddableEditorOwnerBase
	{
		public virtual Type GetDataType(object ownerContext) { return typeof(string); }
		public virtual object GetValue(object ownerContext) { return null; }
		public virtual bool IsNullable(object ownerContext) { return true; }
		public virtual bool IsReadOnly(object ownerContext) { return false; }
		public virtual bool IsEnabled(object ownerContext) { return true; }

		public virtual void GetFormatInfo(object ownerContext, out string format, out IFormatProvider provider)
		{
			format = null;
			provider = null;
		}

		public virtual bool GetPadding(object ownerContext, out Size padding)
		{
			padding = Size.Empty;
			return false;
		}

		public virtual bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			EmbeddableEditorArea area, bool hotTracking, string customArea)
		{
			return false;
		}

		public virtual bool ShouldDrawFocus(object ownerContext) { return false; }
		public virtual bool IsKeyMapped(Keys keyData, EmbeddableUIElementBase element) { return false; }
		public virtual void OnEnterEditor(EmbeddableEditorBase editor) { }
		public virtual void OnLeaveEditor(EmbeddableEditorBase editor) { }
		public virtual Color GetImageTransparentColor(object ownerContext) { return Color.Empty; }
		public virtual ImageList GetImageList(object ownerContext) { return null; }

		public virtual bool GetMaskInfo(object ownerContext, out string mask, out MaskMode dataMode, out MaskMode displayMode, out MaskMode clipMode)
		{
			mask = null;
			dataMode = MaskMode.Raw;
			displayMode = MaskMode.IncludeLiterals;
			clipMode = MaskMode.Raw;
			return false;
		}

		public virtual bool GetNullText(object ownerContext, out string nullText)
		{
			nullText = null;
			return false;
		}

		public virtual bool GetPadChar(object ownerContext, out char padChar)
		{
			padChar = ' ';
			return false;
		}

		public virtual bool GetPromptChar(object ownerContext, out char promptChar)
		{
			promptChar = '_';
			return false;
		}

		public virtual EmbeddableElementDisplayStyle GetDisplayStyle(object ownerContext) { return EmbeddableElementDisplayStyle.Default; }

		public virtual bool GetBorderStyle(object ownerContext, out UIElementBorderStyle borderStyle)
		{
			borderStyle = UIElementBorderStyle.Default;
			return false;
		}

		public virtual bool IsHotTrackingEnabled(object ownerContext) { return false; }
		public virtual DefaultableBoolean DrawAsActive(object ownerContext) { return DefaultableBoolean.Default; }

		public virtual bool GetButtonStyle(object ownerContext, out UIElementButtonStyle buttonStyle)
		{
			buttonStyle = UIElementButtonStyle.Default;
			return false;
		}

		public virtual object GetMinValue(object ownerContext) { return null; }
		public virtual object GetMaxValue(object ownerContext) { return null; }

		/// <summary>A graphics to measure with; give it back with ReleaseCachedGraphics.</summary>
		public virtual Graphics GetCachedGraphics(object ownerContext)
		{
			Control c = this.GetControl(ownerContext);
			if (c != null && c.IsHandleCreated)
				return c.CreateGraphics();
			return Graphics.FromImage(new Bitmap(1, 1));
		}

		public virtual void ReleaseCachedGraphics(Graphics graphics)
		{
			if (graphics != null)
				graphics.Dispose();
		}

		/// <summary>The control the editor is shown in.</summary>
		public virtual Control GetControl(object ownerContext) { return null; }

		public virtual bool DesignMode { get { return false; } }

		/// <summary>The editor that is editing this owner's value, if any.</summary>
		internal EmbeddableEditorBase EditorInEditMode { get; set; }

		/// <summary>Passes a key to the editor that is editing this owner's value.</summary>
		public virtual void RaiseKeyDown(KeyEventArgs e)
		{
			EditorWithMask editor = this.EditorInEditMode as EditorWithMask;
			if (editor != null)
			{
				editor.OnKeyDown(e);
				this.InvalidateControl(editor);
			}
		}

		public virtual void RaiseKeyUp(KeyEventArgs e) { }

		public virtual void RaiseKeyPress(KeyPressEventArgs e)
		{
			EditorWithMask editor = this.EditorInEditMode as EditorWithMask;
			if (editor != null)
			{
				editor.OnKeyPress(e);
				this.InvalidateControl(editor);
			}
		}

		private void InvalidateControl(EmbeddableEditorBase editor)
		{
			Control c = this.GetControl(editor.OwnerContext);
			if (c != null)
				c.Invalidate();
		}
	}

	/// <summary>An editor that shows and edits one value of an owner.</summary>
	public abstract class EmbeddableEditorBase : IDisposable
	{
		private EmbeddableEditorOwnerBase owner;
		private object ownerContext;
		private bool isInEditMode;
		private bool disposed;

		public event EventHandler ValueChanged;

		protected EmbeddableEditorBase() { }

		protected EmbeddableEditorBase(EmbeddableEditorOwnerBase defaultOwner)
		{
			this.owner = defaultOwner;
		}

		public EmbeddableEditorOwnerBase DefaultOwner
		{
			get { return this.owner; }
			set { this.owner = value; }
		}

		public EmbeddableEditorOwnerBase ElementBeingEditedOwner { get { return this.owner; } }

		public object OwnerContext { get { return this.ownerContext; } }

		public bool IsInEditMode { get { return this.isInEditMode; } }

		public virtual bool SupportsSelectableText { get { return false; } }

		public virtual int SelectionStart { get { return 0; } set { } }

		public virtual int SelectionLength { get { return 0; } set { } }

		public abstract object Value { get; set; }

		/// <summary>Starts editing for the owner.</summary>
		public bool EnterEditMode(EmbeddableUIElementBase element)
		{
			if (this.isInEditMode)
				return true;
			if (element != null)
			{
				this.owner = element.Owner ?? this.owner;
				this.ownerContext = element.OwnerContext;
			}
			this.isInEditMode = true;
			this.OnEnterEditMode();
			if (this.owner != null)
				this.owner.OnEnterEditor(this);
			return true;
		}

		public bool ExitEditMode(bool forceExit, bool applyChanges)
		{
			if (!this.isInEditMode)
				return true;
			this.isInEditMode = false;
			this.OnExitEditMode(applyChanges);
			if (this.owner != null)
				this.owner.OnLeaveEditor(this);
			return true;
		}

		protected virtual void OnEnterEditMode() { }
		protected virtual void OnExitEditMode(bool applyChanges) { }

		protected void RaiseValueChanged()
		{
			EventHandler h = this.ValueChanged;
			if (h != null)
				h(this, EventArgs.Empty);
		}

		/// <summary>A new editor with the same settings, for another owner.</summary>
		public abstract EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner);

		/// <summary>The element that shows the editor in an owner's element.</summary>
		public abstract EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, EmbeddableUIElementBase previousElement);

		/// <summary>The size the editor needs to show the owner's value.</summary>
		public virtual Size GetSize(EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool fullValue, bool includeBorders)
		{
			Control c = owner == null ? null : owner.GetControl(ownerContext);
			Font font = c != null ? c.Font : Control.DefaultFont;
			string text = Convert.ToString(owner == null ? this.Value : owner.GetValue(ownerContext), CultureInfo.CurrentCulture) ?? string.Empty;
			Size s = TextRenderer.MeasureText(text.Length == 0 ? "W" : text, font);
			return includeBorders ? new Size(s.Width + 4, s.Height + 4) : s;
		}

		/// <summary>The least height in which touch users can use the editor.</summary>
		public int GetMinimumTouchFriendlyHeight(EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return Math.Max(this.GetSize(owner, ownerContext, true, true, true).Height, 24);
		}

		/// <summary>Touch metrics are not used by this stand-in; the editor's sizes stay as they are.</summary>
		public virtual void OnTouchMetricsChanged(bool areTouchMetricsEnabled) { }

		public bool Disposed { get { return this.disposed; } }

		protected virtual void Dispose(bool disposing) { }

		public void Dispose()
		{
			if (this.disposed)
				return;
			this.disposed = true;
			this.Dispose(true);
		}
	}

	/// <summary>An editor that may show buttons beside its value.</summary>
	public abstract class EmbeddableEditorButtonBase : EmbeddableEditorBase
	{
		protected EmbeddableEditorButtonBase() { }
		protected EmbeddableEditorButtonBase(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner) { }
	}

	/// <summary>The element that shows an editor's value for an owner.</summary>
	public abstract class EmbeddableUIElementBase : UIElement
	{
		private EmbeddableEditorOwnerBase owner;
		private EmbeddableEditorBase editor;
		private object ownerContext;

		protected EmbeddableUIElementBase(UIElement parent, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext)
			: base(parent)
		{
			this.Initialize(owner, editor, ownerContext);
		}

		public void Initialize(EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext)
		{
			this.owner = owner;
			this.editor = editor;
			this.ownerContext = ownerContext;
		}

		public EmbeddableEditorOwnerBase Owner { get { return this.owner; } }
		public EmbeddableEditorBase Editor { get { return this.editor; } }
		public object OwnerContext { get { return this.ownerContext; } }
	}
}

namespace Infragistics.Win.Touch
{
	/// <summary>A source of touch settings for controls.</summary>
	public interface ITouchProvider
	{
		bool IsEnabled { get; }
	}

	/// <summary>Finds whether touch metrics apply to a control: they do when a touch provider is registered for it.</summary>
	public static class TouchProviderManager
	{
		private static readonly System.Collections.Hashtable providers = new System.Collections.Hashtable();

		public static void Register(Control control, ITouchProvider provider)
		{
			lock (providers)
			{
				if (provider == null)
					providers.Remove(control);
				else
					providers[control] = provider;
			}
		}

		public static bool AreTouchMetricsEnabled(Control control)
		{
			lock (providers)
			{
				for (Control c = control; c != null; c = c.Parent)
				{
					ITouchProvider p = providers[c] as ITouchProvider;
					if (p != null)
						return p.IsEnabled;
				}
			}
			return false;
		}
	}
}
