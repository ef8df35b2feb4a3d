namespace Infragistics.Win.UltraWinMaskedEdit
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Reflection;
	using System.Security;
	using System.Security.Permissions;

	using Infragistics.Shared;
	using Infragistics.Win.UltraWinEditors;

	using Infragistics.Win;
	using System.Runtime.InteropServices;
	using System.Globalization;
	using System.ComponentModel.Design;
	
	/// <summary>
	/// <b>Class Overview:</b> The UltraMaskedEdit Class is a powerful Windows Forms control that formats data to a specified mask or built-in data type while displaying and accepting input. This class provides editor, display, clipboard, and validation capabilities.
	/// </summary>
	///
	/// <remarks>
	/// <para class="body">The control provides advanced masking and formatting features that makes building robust data entry forms that perform validation easier.</para>
	/// <para class="body">This class has the following major features:
	/// <list type="number">
	///     <item>Editor - This includes setting up masks, sections, constraints that makes sure that data entered through the control is properly formatted.</item>
	///     <item>Display - Sets the Appearance of the control as well as the format within the Display.</item>
	///     <item>Clipboard - This feature lets users implement access to cut, copy, paste as well as undo using the standard Windows shortcuts.</item>
	///     <item>Data - Provides powerful built-in data type validation based on the type of mask that is used.</item>
	/// </list>
	/// </para>
	/// 
	/// <para class="body">
	/// <b>UltraMaskedEdit Masking Overview</b>
	/// </para>
	/// <para class="body">
	/// Masking consists of a set of special characters that correlate to features and behavior (valid input, DBCS, etc.). For a detailed description, see Custom Data Masks.
	/// </para>
	///
	/// </remarks>
	///
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[DesignerAttribute("Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEditDesigner, Infragistics.Win.v16.2.Design, Version=16.2.20162.2111, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	[DefaultProperty("EditAs")]
	[DefaultEvent("MaskChanged")]
	[DefaultBindingProperty("Value")]
	[LocalizedDescription("LD_UltraMaskedEdit")]
	[UltraLicense("UltraMaskedEdit")]
	[ToolboxBitmapAttribute(typeof(UltraMaskedEdit), "ToolboxBitmaps.CLR2.UltraMaskedEdit.png")]
    public class UltraMaskedEdit : EditorButtonControlBase, IUltraLicensedComponent, IProvidesEmbeddableEditor, IEditType
    {
		internal const int DEFAULT_PADDING = 1;
		internal const char DEFAULT_PROMPT_CHAR = '_';
		internal const char DEFAULT_PAD_CHAR = ' ';
		internal const MaskMode DEFAULT_DISPLAY_MODE = MaskMode.IncludeBoth;
		internal const MaskMode DEFAULT_DATA_MODE = MaskMode.IncludeLiterals;
		internal const MaskMode DEFAULT_CLIP_MODE = MaskMode.IncludeLiterals;
		private const Infragistics.Win.AutoFillDate DEFAULT_AUTOFILL_DATE = Infragistics.Win.AutoFillDate.None;
		internal const int defaultTextPadding = 4;

		private static readonly object EVENT_DATATYPECHANGED = new object();
		private static readonly object EVENT_MASKCHANGED = new object();
		private static readonly object EVENT_INVALIDOPERATION = new object();
		private static readonly object EVENT_INVALIDCHAR = new object();
		private static readonly object EVENT_MASKVALIDATIONERROR = new object();
		private static readonly object EVENT_VALUECHANGED = new object();

		/// <summary>
		/// Represents the method that handles the DataTypeChanged event.
		/// </summary>
		public delegate void DataTypeChangedEventHandler( object sender, DataTypeChangedEventArgs e );

		/// <summary>
		/// Represents the method that handles the InvalidChar event.
		/// </summary>
		public delegate void InvalidCharEventHandler( object sender, InvalidCharEventArgs e );

		/// <summary>
		/// Represents the method that handles the InvalidOperation event.
		/// </summary>
		public delegate void InvalidOperationEventHandler( object sender, InvalidOperationEventArgs e );

		/// <summary>
		/// Represents the method that handles the MaskChanged event.
		/// </summary>
		public delegate void MaskChangedEventHandler( object sender, MaskChangedEventArgs e );

		/// <summary>
		/// Represents the method that handles the MaskValidationError event.
		/// </summary>
		public delegate void MaskValidationErrorEventHandler( object sender, MaskValidationErrorEventArgs e );

		/// <summary>
		/// Represents the event handler for the DataTypeChanged event
		/// </summary>
		[LocalizedDescription("LD_UltraMaskedEdit_E_DataTypeChanged")]
		public event DataTypeChangedEventHandler DataTypeChanged 
		{
			add	{ this.Events.AddHandler(UltraMaskedEdit.EVENT_DATATYPECHANGED, value); }
			remove	{ this.Events.RemoveHandler(UltraMaskedEdit.EVENT_DATATYPECHANGED, value); }
		}

		/// <summary>
		/// Represents the event handler for the MaskChanged event
		/// </summary>
		[LocalizedDescription("LD_UltraMaskedEdit_E_MaskChanged")]
		public event MaskChangedEventHandler MaskChanged 
		{
			add	{ this.Events.AddHandler(UltraMaskedEdit.EVENT_MASKCHANGED, value); }
			remove	{ this.Events.RemoveHandler(UltraMaskedEdit.EVENT_MASKCHANGED, value); }
		}

		/// <summary>
		/// Represents the event handler for the InvalidOperation event
		/// </summary>
		[LocalizedDescription("LD_UltraMaskedEdit_E_InvalidOperation")]
		public event InvalidOperationEventHandler InvalidOperation 
		{
			add	{ this.Events.AddHandler(UltraMaskedEdit.EVENT_INVALIDOPERATION, value); }
			remove	{ this.Events.RemoveHandler(UltraMaskedEdit.EVENT_INVALIDOPERATION, value); }
		}

		/// <summary>
		/// Represents the event handler for the InvalidChar event
		/// </summary>
		[LocalizedDescription("LD_UltraMaskedEdit_E_InvalidChar")]
		public event InvalidCharEventHandler InvalidChar 
		{
			add	{ this.Events.AddHandler(UltraMaskedEdit.EVENT_INVALIDCHAR, value); }
			remove	{ this.Events.RemoveHandler(UltraMaskedEdit.EVENT_INVALIDCHAR, value); }
		}

		/// <summary>
		/// Represents the event handler for the MaskValidationError event
		/// </summary>
		[LocalizedDescription("LD_UltraMaskedEdit_E_MaskValidationError")]
		public event MaskValidationErrorEventHandler MaskValidationError 
		{
			add	{ this.Events.AddHandler(UltraMaskedEdit.EVENT_MASKVALIDATIONERROR, value); }
			remove	{ this.Events.RemoveHandler(UltraMaskedEdit.EVENT_MASKVALIDATIONERROR, value); }
		}

		/// <summary>
		/// Occurs when the Value property of the control changes.		
		/// </summary>
		[LocalizedDescription("LDR_UltraMaskedEdit_E_ValueChanged")]
		public event System.EventHandler ValueChanged 
		{
			add	{ this.Events.AddHandler(UltraMaskedEdit.EVENT_VALUECHANGED, value); }
			remove	{ this.Events.RemoveHandler(UltraMaskedEdit.EVENT_VALUECHANGED, value); }
		}
        

		// subclasser helper
        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode)]
        [SecurityPermission(SecurityAction.InheritanceDemand, Flags=SecurityPermissionFlag.UnmanagedCode)]
        private class UltraMaskedEditNativeWindow : NativeWindow
        {
            UltraMaskedEdit control;

            internal UltraMaskedEditNativeWindow(UltraMaskedEdit control)
            {
                this.control = control;

                if (control.IsHandleCreated)
                    this.AssignHandle(control.Handle);
                else
                    control.HandleCreated += new EventHandler(control_HandleCreated);
            }

            /// <summary>
            /// Answers the standard edit-control messages itself, so code that talks to the window
            /// through these messages sees the masked editor's selection and text rather than the
            /// native window's. Unknown message ids fall through to the default handling.
            /// </summary>
            protected override void WndProc(ref Message msg)
            {
                // Enum.IsDefined screens out every message the enum does not name, so the casts
                // and the switch below only ever see known ids.
                if (Enum.IsDefined(typeof(NativeWindowMethods.WindowMessages), msg.Msg))
                {
                    NativeWindowMethods.WindowMessages messageId = (NativeWindowMethods.WindowMessages)msg.Msg;

					switch ( messageId )
					{
						case NativeWindowMethods.WindowMessages.EM_GETSEL:
						{
							int start;
							int end;

							// When the editor cannot select text, both positions are reported as
							// zero instead of reading selection values that have no meaning.
							if ( control.InternalEditor.SupportsSelectableText == true )
							{
								start = control.SelectionStart;
								end = start + control.SelectionLength;
							}
							else
							{
								start = 0;
								end = 0;
							}

							// The caller may pass a null pointer for either output slot, and each
							// one is written only when it is present.
							if ( msg.WParam != IntPtr.Zero )
								Marshal.WriteInt32(msg.WParam, start);

							if ( msg.LParam != IntPtr.Zero )
								Marshal.WriteInt32(msg.LParam, end);

							// The return value packs start into the low 16 bits and end into the
							// high 16 bits; start 3 with end 7 gives 3 + (7 << 16) = 458755.
							// Positions above 65535 do not fit in this packed result.
							msg.Result = new IntPtr(start + (end << 16));

							return;
						}

						case NativeWindowMethods.WindowMessages.EM_SETSEL:
						{
							int start = 0;
							int end = 0;

							// A zero wParam or lParam leaves that position at 0, so a message with
							// both parameters zero collapses the selection at the start of the
							// text.
							if ( msg.WParam != IntPtr.Zero )
								start = (int)msg.WParam.ToInt64();

							if ( msg.LParam != IntPtr.Zero )
								end = (int)msg.LParam.ToInt64();

							
							// Start 0 with end -1 is the edit-control convention for selecting
							// everything, so it goes through SelectAll and whatever
							// SelectAllBehavior is set is applied.
							if ( start == 0 && end == -1 )
							{
								control.SelectAll();
								return;
							}
							else if ( start == -1 )
							{
								control.SelectionLength = 0;
								return;
							}
							else
							{
								// Reversed ranges are accepted by swapping the ends; for example
								// start 7 with end 3 becomes start 3 with length 4, since
								// SelectionLength is never set to a negative value here.
								if ( start > end )
								{
									int temp = start;
									start = end;
									end = temp;
								}

								control.SelectionStart = start;
								control.SelectionLength = end - start;
							}

							return;
						}

						case NativeWindowMethods.WindowMessages.EM_REPLACESEL:
						{
							IntPtr textPtr = msg.LParam;
							// PtrToStringAuto reads the text using the platform's default
							// character width.
							string text = Marshal.PtrToStringAuto(textPtr);
							control.SelectedText = text;

							return;
						}

						case NativeWindowMethods.WindowMessages.WM_CLEAR:
							
							// Null is assigned as the replacement text, so the selected characters
							// are cleared through the masked editor's own rules.
							control.SelectedText = null;
							return;

						case NativeWindowMethods.WindowMessages.EM_GETLINECOUNT:
							
							// The control always holds a single line, so the line count is always
							// 1 and the character index of line 0 is 0.
							msg.Result = new IntPtr(1);
							return;

						case NativeWindowMethods.WindowMessages.EM_LINEINDEX:
						{
						
							IntPtr lineParam = msg.WParam;
							int lineIndex = (int) lineParam.ToInt64();
							// Any line number other than 0 gets -1, which is the edit-control
							// result for a line that does not exist.
							if (lineIndex != 0)
							{
								msg.Result = new IntPtr(-1);
							}
							else
							{
								msg.Result = IntPtr.Zero;
							}

							// Unlike the cases above, this uses break, so base.WndProc still runs
							// afterwards and can overwrite the Result set here.
							break;
						}

						case NativeWindowMethods.WindowMessages.EM_LINELENGTH:
						{
						
							int pos = (int) msg.WParam.ToInt64();
							int len = control.Text.Length;

							// A position past the end of the text reports length 0; -1 reports the
							// number of characters that are not selected, and any other position
							// reports the full text length.
							if (pos > len)
							{
								msg.Result = IntPtr.Zero;
							}
							else if (pos == -1)
							{
								msg.Result = new IntPtr(len - control.SelectionLength);
							}
							else
							{
								msg.Result = new IntPtr(len);
							}

							break;
						}

						case NativeWindowMethods.WindowMessages.EM_LINEFROMCHAR:

							// Every character is on line 0.
							msg.Result = new IntPtr(0);
							return;
					}
                }

                base.WndProc(ref msg);
            }

            /// <summary>
            /// Runs only when the handle did not exist yet at construction. The handler unhooks
            /// itself first so that it attaches the handle a single time.
            /// </summary>
            private void control_HandleCreated(object sender, EventArgs e)
            {
                this.control.HandleCreated -= new EventHandler(this.control_HandleCreated);
                this.AssignHandle(this.control.Handle);
            }
        }

        private UltraLicense license = null;
        private static UltraMaskedEdit maskedEditCurrentlyBeingValidated = null;

        private bool autoSize = true;
		private char promptChar = UltraMaskedEdit.DEFAULT_PROMPT_CHAR;
		private char padChar = UltraMaskedEdit.DEFAULT_PAD_CHAR;
		private MaskMode displayMode = UltraMaskedEdit.DEFAULT_DISPLAY_MODE;
		private MaskMode dataMode = UltraMaskedEdit.DEFAULT_DATA_MODE;
		private MaskMode clipMode = UltraMaskedEdit.DEFAULT_CLIP_MODE;
        private Infragistics.Win.EditorWithMask externalEditor = null;
		private Infragistics.Win.EditorWithMask internalEditor = null;
        EmbeddableEditorOwnerBase editorOwnerInfo = null;
        private bool nullable = true;
        private bool selectAllInGotFocus = true;
		private int padding = UltraMaskedEdit.DEFAULT_PADDING;
		private MaskedEditControlUIElement element = null;
		private UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;
		private AppearanceHolder appearanceHolder = null;
		private AppearanceHolder maskLiteralsAppearanceHolder = null;
		private AppearanceHolder promptCharacterAppearanceHolder = null;
		private EventManager eventManager = null;
		private MaskedEditTabNavigation tabNavigation = MaskedEditTabNavigation.NextSection;
		private System.Globalization.CultureInfo cultureInfo = null;
		private string formatString = null;
		private string inputMask = null;
		private EditAsType editAs = EditAsType.AutoSense;
		private EditAsType cachedAutoSensedType = EditAsType.AutoSense;
		private string cachedInputMask = null;
		private object origData = null;
		private string origText = null;
		private bool textModifiedFlag = false;
		private Timer lostFocusTimer = null;
        private bool readOnly = false;
		private bool isInitializing = false;
		private bool ignoreOnLeave = false;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;
		private EmbeddableElementDisplayStyle displayStyle = EmbeddableElementDisplayStyle.Default;
		private UIElementButtonStyle spinButtonStyle = UIElementButtonStyle.Default;

		private object minValue = null;
		private object maxValue = null;
		private Type currentDataType = null;
		private string nullText = null;

		private bool inMouseDown = false;

		#region NativeWindow for Subclassing

		private object nativeWindow;

		#endregion NativeWindow for Subclassing

		private int nonAutoSizeHeight = 0;
		private SpinButtonIntervalSettings spinButtonIntervalSettings;

		internal static readonly System.Drawing.Color SELECTED_TEXT_BACKCOLOR = System.Drawing.Color.Empty;
		internal static readonly System.Drawing.Color SELECTED_TEXT_FORECOLOR = System.Drawing.Color.Empty;
		
		/// <summary>
		/// Creates a new instance of the UltraMaskedEdit class
		/// </summary>
        public UltraMaskedEdit()
        {
			// If the license file is missing, the FileNotFoundException is swallowed and
			// construction carries on with a null license.
			try
			{
				this.license = LicenseManager.Validate(typeof(UltraMaskedEdit), this) as UltraLicense;
			}
			catch ( System.IO.FileNotFoundException )
			{
			}
            this.Initialize();
        }

		/// <summary>
		/// Creates a new instance of the UltraMaskedEdit class
		/// </summary>
        public UltraMaskedEdit( object owner )
        {
            // The owner must not be null, and its type chain must reach a type whose public key
            // matches this assembly's. The chain may only pass through Control subclasses on the
            // way there, otherwise an ArgumentException is thrown.
            if (owner == null)
            {
                throw new ArgumentException( SR.GetString("LE_ArgumentException_5"), SR.GetString("LE_V2_Exception_37"));
            }
            Type type = owner.GetType();
            while (!DisposableObject.HasSamePublicKey(type))
            {
                if (!((type != typeof(Control)) && type.IsSubclassOf(typeof(Control))))
                {
                    throw new ArgumentException(SR.GetString("LE_ArgumentException_5"), SR.GetString("LE_V2_Exception_37"));
                }
                type = type.BaseType;
            }
            this.Initialize();
        }

        #region private void Initialize()
        private void Initialize()
        {
			try
			{
				// isInitializing stops the BackColor setter below from copying the value into
				// Appearance, so the default window color does not turn into an explicit
				// appearance setting that gets serialized.
				this.isInitializing = true;

				// OptimizedDoubleBuffer is turned off and Selectable is turned on, so the control
				// can take focus like a text box.
				this.SetStyle( ControlStyles.OptimizedDoubleBuffer, false ); 
				
				this.SetStyle( ControlStyles.Selectable, true );

				// Reset has to run before inputMask is cleared, because it is Reset that writes
				// the field.
				this.Reset(); 

				// Reset() will set InputMask to empty string - set it to null
				//
				this.inputMask = null;

				SetStyle(ControlStyles.SupportsTransparentBackColor, true);
				// sets backcolor for first time to be the same as internal editor.
				//
				this.BackColor = System.Drawing.SystemColors.Window;
			}
			finally
			{
				// The finally block clears the flag even when a reset step throws, so later
				// BackColor assignments are passed on to Appearance again.
				this.isInitializing = false;
			}
		}
		#endregion private void Initialize()

		#region Block Inherited Properties

		/// <summary>
		/// Returns or sets the background color of the control.
		/// </summary>
		/// <remarks>
		/// <p><B>Note: </B>Setting the BackColor property will change the Appearance.BackColor property.</p>
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override System.Drawing.Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;

				// While initializing, only the base color is set, so that Appearance is left
				// without an explicit BackColor.
				if (!isInitializing)
					this.Appearance.BackColor = value;
			}
		}

		/// <summary>
		/// Returns or sets the foreground color of the control.
		/// </summary>
		/// <remarks>
		/// <p><B>Note: </B>Setting the ForeColor property will change the Appearance.ForeColor property.</p>
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override System.Drawing.Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{	
				base.ForeColor = value;
				this.Appearance.ForeColor = value;
			}
		}

		/// <summary>
		/// Returns or sets the background image of the control.
		/// </summary>
		/// <remarks>
		/// <p><B>Note: </B>Setting the BackgroundImage property will change the Appearance.BackgroundImage property.</p>
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
				this.Appearance.ImageBackground = value;
			}
		}

		/// <summary>
		/// Returns or sets the cursor that is displayed when the mouse pointer is over the control.
		/// </summary>
		/// <remarks>
		/// <p><B>Note: </B>Setting the Cursor property will change the Appearance.Cursor property. </p>
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Cursor Cursor
		{
			get
			{
				return base.Cursor;
			}
			set
			{
				base.Cursor = value;
				this.Appearance.Cursor = value;
			}
		}

		/// <summary>
		/// Determines the font of the text displayed by the control.<br />
		/// </summary>
		/// <remarks>
		/// <p><b>Note:</b> This property is not available at design-time. To set this property, use the Appearance.FontData.Name property.</p>
		/// </remarks>
		[Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override System.Drawing.Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
			}
		}

		#endregion Block Inherited Properties


		/// <summary>
		/// Returns the internal editor for the control.
		/// </summary> 
		/// <remarks>
		/// <para class="body">The editor is always an EditorWithMask.
		/// A clone of the control's internal editor is always accessible through this property.  
		/// When performing property changes on the cloned editor, the control will be refreshed if 
		/// necessary to show the modified display.</para>
		/// </remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Infragistics.Win.EmbeddableEditorBase Editor
		{
			// The external editor is a lazily made clone of the internal editor. Setters in this
			// class copy each change to both editors, but only when the clone already exists.
			get
			{
                if (this.externalEditor == null)
				{
                    this.externalEditor = this.MaskEditor.Clone(this.EditorOwnerInfo) as Infragistics.Win.EditorWithMask;
					this.OnEditorCreated(this.externalEditor, false);
				}

				return this.externalEditor;
			}
		}

		
		internal Infragistics.Win.EmbeddableEditorOwnerBase EditorOwnerInfo
		{
			get
			{
				if ( this.editorOwnerInfo == null ) 
				{ 
					this.editorOwnerInfo = new MaskedEditEmbeddableEditorOwner( this );
				} 
                
				return this.editorOwnerInfo;
			}
		}

		/// <summary>
		/// Returns the internal editor for the control.  Not for use by end-user.  (Must be 'internal' as opposed to 'protected' b/c it needs to be accessed by the MaskedEditHandler class.)
		/// Note that all settings on this object need to be mirrored to the external editor (if it exists).
		/// </summary>
		internal Infragistics.Win.EditorWithMask MaskEditor
		{
			get
			{
				// The internal editor is created on first access and hooked to the control's
				// events. Its InvalidChar and InvalidOperation events are forwarded to the
				// control, and its ValueChanged marks the text as modified.
				if ( this.internalEditor == null )
				{
					this.internalEditor = new Infragistics.Win.EditorWithMask();
					
					this.internalEditor.InvalidChar += new Infragistics.Win.EditorWithMask.InvalidCharEventHandler(this.MaskEditor_OnInvalidChar);
					this.internalEditor.InvalidOperation += new Infragistics.Win.EditorWithMask.InvalidOperationEventHandler(this.MaskEditor_OnInvalidOperation);
					this.internalEditor.ValueChanged += new EventHandler(this.MaskEditor_OnTextChanged);

                    // When it does not have focus, the editor shows the null text or the formatted
                    // text instead of the raw mask.
                    this.internalEditor.DisplayNullTextWhenNotFocused = true;
                    this.internalEditor.DisplayFormattedTextWhenNotFocused = true;

					// Accessing the ControlUIElement makes sure the control element exists.
					this.ControlUIElement.GetDescendant(typeof(Infragistics.Win.EditorWithMaskEmbeddableUIElement));

					// TabNavigation is copied at creation time because the TabNavigation setter
					// only passes values on to an editor that already exists.
					this.internalEditor.TabNavigation = this.TabNavigation;
					this.OnEditorCreated(this.internalEditor, true);
				}
			
				return this.internalEditor;
			}
		}

		private void MaskEditor_OnTextChanged( object sender, EventArgs e )
		{
			// Once this flag is set, Text and Value read live from the editor instead of returning
			// the cached origText or origData.
			this.textModifiedFlag = true;

            // IsShowingNullText returns true whenever no embeddable element exists, so the child
            // elements are rebuilt to swap the null text for the edit element.
            if (this.IsShowingNullText && this.UIElement != null)
                this.UIElement.DirtyChildElements();

			this.OnTextChanged( e );

			this.OnValueChanged(e);
		}

		private void MaskEditor_OnInvalidChar( object sender, InvalidCharEventArgs e )
		{
			this.OnInvalidChar( e );
		}

		private void MaskEditor_OnInvalidOperation( object sender, InvalidOperationEventArgs e )
		{
			this.OnInvalidOperation( e );
		}

        /// <summary>
        /// Event handlers are unhooked before each sub-object is disposed, so no callback reaches a
        /// disposed control. The static validation slot is also cleared if it still points at this
        /// instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
				if ( this.spinButtonIntervalSettings != null )
				{
					this.spinButtonIntervalSettings.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
					this.spinButtonIntervalSettings = null;
				}

                // Use an if check in case the editor hasn't been created yet
                //
                if( null != this.internalEditor )
                {
                    // Edit mode is ended first, with the arguments true and false, before the
                    // editor is disposed.
                    if( this.internalEditor.IsInEditMode )
                        this.internalEditor.ExitEditMode( true, false );

					this.internalEditor.InvalidChar -= new Infragistics.Win.EditorWithMask.InvalidCharEventHandler(this.MaskEditor_OnInvalidChar);
					this.internalEditor.InvalidOperation -= new Infragistics.Win.EditorWithMask.InvalidOperationEventHandler(this.MaskEditor_OnInvalidOperation);
					this.internalEditor.ValueChanged -= new EventHandler(this.MaskEditor_OnTextChanged);
                    
					this.internalEditor.Dispose();
                }

				this.internalEditor = null;

                if ( this.element != null ) 
				{
					this.element.Dispose();
				}

				this.element = null;

                if ( this.externalEditor != null )
				{
					this.externalEditor.Dispose();
				}

				this.externalEditor = null;

				// The static field is shared by all instances, so a control that is disposed while
				// it holds the slot would otherwise keep blocking OnLeave on every other masked
				// edit.
				if ( maskedEditCurrentlyBeingValidated == this )
					maskedEditCurrentlyBeingValidated = null;

                if ( this.lostFocusTimer != null )
                {
                    this.lostFocusTimer.Tick -= new EventHandler( this.LostFocusTimerTick );
                    this.lostFocusTimer.Dispose();
                    this.lostFocusTimer = null;
                }

                if ( this.appearanceHolder != null )
                {
					this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.appearanceHolder.Reset();
                    this.appearanceHolder = null;
				}

                if ( this.maskLiteralsAppearanceHolder != null )
				{
					this.maskLiteralsAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.maskLiteralsAppearanceHolder.Reset();
					this.maskLiteralsAppearanceHolder = null;
				}

                if ( this.promptCharacterAppearanceHolder != null )
				{
					this.promptCharacterAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.promptCharacterAppearanceHolder.Reset();
					this.promptCharacterAppearanceHolder = null;
				}

                if (this.license != null)
                {
                    this.license.Dispose();
                    this.license = null;
                }
            }

            base.Dispose( disposing );
        }

		#region protected virtual void OnMaskValidationError(MaskValidationErrorEventArgs e)
		/// <summary>
		/// Raises the MaskValidationError event.
		/// </summary>
		/// 
		/// <param name="e">MaskValidationErrorEventArgs object that provides information about the event</param>
		/// 
		/// <remarks>
		/// <p class="body">
		/// This method is called when the control is left or validated while its text is not valid for the mask.
		/// </p>
		/// </remarks>
		/// 
		/// <seealso cref="UltraMaskedEdit.MaskValidationError"/>
		/// <seealso cref="MaskValidationErrorEventArgs"/>
		protected virtual void OnMaskValidationError( MaskValidationErrorEventArgs e )
		{
			// All On* raisers follow the same pattern: return if no handler is attached, return if
			// EventManager has the event disabled, and keep the in-progress count balanced in a
			// finally block.
			MaskValidationErrorEventHandler eventDelegate = (MaskValidationErrorEventHandler)this.Events[ UltraMaskedEdit.EVENT_MASKVALIDATIONERROR ];

			if ( eventDelegate == null )
				return;

            if ( false == this.EventManager.CanFireEvent( EventIds.MaskValidationError ) )
                return;

            this.EventManager.IncrementInProgress( EventIds.MaskValidationError );

			// ignoreOnLeave is raised while handlers run, so a handler that moves focus, for
			// example by showing a message box, does not re-enter OnLeave and validate again. The
			// previous value is restored afterwards, which keeps nested calls correct.
			bool from = this.ignoreOnLeave;
			this.ignoreOnLeave = true;

			try
			{
				eventDelegate( this, e );
			}

			finally
			{
				this.EventManager.DecrementInProgress( EventIds.MaskValidationError );
				this.ignoreOnLeave = from;
			}
		}
		#endregion protected virtual void OnMaskValidationError(MaskValidationErrorEventArgs e)

		#region protected virtual void OnValueChanged(System.EventArgs e)
		/// <summary>
		/// Raises the ValueChanged event.
		/// </summary>
		/// 
		/// <param name="e">Event arguments.</param>
		protected virtual void OnValueChanged( System.EventArgs e )
		{
			EventHandler eventDelegate = (EventHandler)this.Events[ UltraMaskedEdit.EVENT_VALUECHANGED ];

			if ( eventDelegate == null )
				return;

            if ( false == this.EventManager.CanFireEvent( EventIds.ValueChanged ) )
                return;

            this.EventManager.IncrementInProgress( EventIds.ValueChanged );

			try
			{
				eventDelegate( this, e );
			}

			finally
			{
				this.EventManager.DecrementInProgress( EventIds.ValueChanged );
			}
		}
		#endregion protected virtual void OnValueChanged(System.EventArgs e)

		#region protected virtual void OnInvalidOperation(InvalidOperationEventArgs e)
		/// <summary>
		/// Raises the InvalidOperation event.
		/// </summary>
		/// 
		/// <remarks>
		/// <p class="body">This event occurs when the editor reports an editing operation that could not be performed.</p>
		/// </remarks>
		///
		/// <param name="e">InvalidOperationEventArgs object that provides information about the event.</param>
		protected virtual void OnInvalidOperation( InvalidOperationEventArgs e )
		{
			InvalidOperationEventHandler eventDelegate = (InvalidOperationEventHandler)this.Events[ UltraMaskedEdit.EVENT_INVALIDOPERATION ];

			if ( eventDelegate == null )
				return;

            if ( false == this.EventManager.CanFireEvent( EventIds.InvalidOperation ) )
                return;

            this.EventManager.IncrementInProgress( EventIds.InvalidOperation );

			try
			{
				eventDelegate( this, e );
			}

			finally
			{
				this.EventManager.DecrementInProgress( EventIds.InvalidOperation );
			}
		}
		#endregion protected virtual void OnInvalidOperation(InvalidOperationEventArgs e)

		#region protected virtual void OnInvalidChar(InvalidCharEventArgs e)
		/// <summary>
		/// Raises the InvalidChar event.
		/// </summary>
		/// 
		/// <param name="e">InvalidCharEventArgs object that provides information about the event.</param>
		/// 
		/// <remarks>
		/// <p class="body">This event occurs when an attempt is made to enter a character in a field that isn't valid according to the constraints set by the mask.</p>
		/// <p class="body">Invalid operations are reported by the InvalidOperation event.</p>
		/// </remarks>
		protected virtual void OnInvalidChar( InvalidCharEventArgs e )
		{
			InvalidCharEventHandler eventDelegate = (InvalidCharEventHandler)this.Events[ UltraMaskedEdit.EVENT_INVALIDCHAR ];

			if ( eventDelegate == null )
				return;

            if ( false == this.EventManager.CanFireEvent( EventIds.InvalidChar ) )
                return;

            this.EventManager.IncrementInProgress( EventIds.InvalidChar );

			try
			{
				eventDelegate( this, e );
			}

			finally
			{
				this.EventManager.DecrementInProgress( EventIds.InvalidChar );
			}
		}
		#endregion protected virtual void OnInvalidChar(InvalidCharEventArgs e)

		#region protected virtual void OnMaskChanged(MaskChangedEventArgs e)
		/// <summary>
		/// Raises the MaskChanged event.
		/// </summary>
		/// 
		/// <param name="e">MaskChangedEventArgs object that provides information about the event.</param>
		protected virtual void OnMaskChanged( MaskChangedEventArgs e )
		{
			MaskChangedEventHandler eventDelegate = (MaskChangedEventHandler)this.Events[ UltraMaskedEdit.EVENT_MASKCHANGED ];

			if ( eventDelegate == null )
				return;

            if ( false == this.EventManager.CanFireEvent( EventIds.MaskChanged ) )
                return;

            this.EventManager.IncrementInProgress( EventIds.MaskChanged );

			try
			{
				eventDelegate( this, e );
			}

			finally
			{
				this.EventManager.DecrementInProgress( EventIds.MaskChanged );
			}
		}
		#endregion protected virtual void OnMaskChanged(MaskChangedEventArgs e)

		#region protected virtual void OnDataTypeChanged(DataTypeChangedEventArgs e)
		/// <summary>
		/// Raises the DataTypeChanged event.
		/// </summary>
		/// 
		/// <param name="e">DataTypeChangedEventArgs object that provides information about the event.</param>
		/// 
		/// <remarks>
		/// <p class="body">When the type of data that the control contains is auto-sensed (either by an explicit setting to <b>AutoSense</b> or an attempt to set the <b>Value</b> property), this event will occur because the auto-sensing feature of the control determines the data type based on what is set in the <b>Value</b> property.</p>
		/// </remarks>
		protected virtual void OnDataTypeChanged( DataTypeChangedEventArgs e )
		{
			DataTypeChangedEventHandler eventDelegate = (DataTypeChangedEventHandler)this.Events[ UltraMaskedEdit.EVENT_DATATYPECHANGED ];

			if ( eventDelegate == null )
				return;

            if ( false == this.EventManager.CanFireEvent( EventIds.DataTypeChanged ) )
                return;

            this.EventManager.IncrementInProgress( EventIds.DataTypeChanged );

			try
			{
				eventDelegate( this, e );
			}

			finally
			{
				this.EventManager.DecrementInProgress( EventIds.DataTypeChanged );
			}
		}
		#endregion protected virtual void OnDataTypeChanged(DataTypeChangedEventArgs e)

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_UltraMaskedEdit_P_Appearance")]
        [LocalizedCategory("LC_Appearance")]
		public Infragistics.Win.AppearanceBase Appearance
		{
			get
			{
				if ( this.appearanceHolder == null )
				{
					this.appearanceHolder = new Infragistics.Win.AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Collection is assigned again on every get, so the holder resolves against the
				// control's current Appearances collection even if that collection was replaced.
				this.appearanceHolder.Collection = this.Appearances;
				return this.appearanceHolder.Appearance;
			}

			set
			{
				// The setter only does work when the holder is missing, has no appearance yet, or
				// is being given a different one. Assigning the same appearance again raises no
				// notification.
				if ( this.appearanceHolder == null || !this.appearanceHolder.HasAppearance || value != this.appearanceHolder.Appearance )
				{
					if ( this.appearanceHolder == null )
					{
						this.appearanceHolder = new Infragistics.Win.AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.appearanceHolder.Collection = this.Appearances;
					this.appearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_UltraMaskedEdit_P_MaskLiteralsAppearance")]
		public AppearanceBase MaskLiteralsAppearance
		{
			get
			{
				if ( this.maskLiteralsAppearanceHolder == null )
				{
					this.maskLiteralsAppearanceHolder = new Infragistics.Win.AppearanceHolder();
					this.maskLiteralsAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.maskLiteralsAppearanceHolder.Collection = this.Appearances;
				return this.maskLiteralsAppearanceHolder.Appearance;
			}
			set
			{
				if ( this.maskLiteralsAppearanceHolder == null || !this.maskLiteralsAppearanceHolder.HasAppearance || value != this.maskLiteralsAppearanceHolder.Appearance )
				{
					if ( this.maskLiteralsAppearanceHolder == null )
					{
						this.maskLiteralsAppearanceHolder = new Infragistics.Win.AppearanceHolder();
						this.maskLiteralsAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.maskLiteralsAppearanceHolder.Collection = this.Appearances;
					this.maskLiteralsAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.MaskLiteralsAppearance );
				}
			}
		}

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasMaskLiteralsAppearance
		{
			get
			{
				return this.maskLiteralsAppearanceHolder != null && this.maskLiteralsAppearanceHolder.HasAppearance;
			}
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeMaskLiteralsAppearance()
		{
			return this.HasMaskLiteralsAppearance && this.maskLiteralsAppearanceHolder.ShouldSerialize();
		}
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMaskLiteralsAppearance()
		{
			// Reset only does anything when an appearance exists, which also avoids creating the
			// holder just to clear it.
			if ( this.HasMaskLiteralsAppearance )
			{
				this.maskLiteralsAppearanceHolder.Reset();
                this.ControlUIElement.Invalidate();
				this.NotifyPropChange( PropertyIds.MaskLiteralsAppearance );
				// After the appearance is cleared, the height is recalculated because font and
				// padding may have changed with it.
				this.SetIdealHeight();
			}
		}

        [LocalizedDescription("LD_UltraMaskedEdit_P_PromptCharacterAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase PromptCharacterAppearance
		{
			get
			{
				if ( this.promptCharacterAppearanceHolder == null )
				{
					this.promptCharacterAppearanceHolder = new Infragistics.Win.AppearanceHolder();
					this.promptCharacterAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.promptCharacterAppearanceHolder.Collection = this.Appearances;
				return this.promptCharacterAppearanceHolder.Appearance;
			}
			set
			{
				if ( this.promptCharacterAppearanceHolder == null || !this.promptCharacterAppearanceHolder.HasAppearance || value != this.promptCharacterAppearanceHolder.Appearance )
				{
					if ( this.promptCharacterAppearanceHolder == null )
					{
						this.promptCharacterAppearanceHolder = new Infragistics.Win.AppearanceHolder();
						this.promptCharacterAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.promptCharacterAppearanceHolder.Collection = this.Appearances;
					this.promptCharacterAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.PromptCharacterAppearance );
				}
			}
		}

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasPromptCharacterAppearance
		{
			get
			{
				return this.promptCharacterAppearanceHolder != null && this.promptCharacterAppearanceHolder.HasAppearance;
			}
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializePromptCharacterAppearance()
		{
			return this.HasPromptCharacterAppearance && this.promptCharacterAppearanceHolder.ShouldSerialize();
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetPromptCharacterAppearance()
		{
			if ( this.HasPromptCharacterAppearance )
			{
				this.promptCharacterAppearanceHolder.Reset();
                this.ControlUIElement.Invalidate();
				this.NotifyPropChange( PropertyIds.PromptCharacterAppearance );
				this.SetIdealHeight();
			}
		}

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearance
		{
			get
			{
				return this.appearanceHolder != null && this.appearanceHolder.HasAppearance;
			}
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeAppearance()
		{
			return this.HasAppearance
				&& this.appearanceHolder.ShouldSerialize();
		}

        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
                this.ControlUIElement.Invalidate();
				this.NotifyPropChange( PropertyIds.Appearance );
				this.SetIdealHeight();
			}
		}

		public bool ShouldSerialize()
		{
			return this.ShouldSerializeAppearance() || 
				this.ShouldSerializeMaskLiteralsAppearance() || 
				this.ShouldSerializePromptCharacterAppearance() || 
				this.ShouldSerializeBorderStyle() || 
				this.ShouldSerializeClipMode() || 
				this.ShouldSerializeDataMode() || 
				this.ShouldSerializeDisplayMode() || 
				this.ShouldSerializeEditAs() || 
				this.ShouldSerializePadChar() || 
				this.ShouldSerializePromptChar() || 
				this.ShouldSerializePromptChar() || 
				this.ShouldSerializeSelectedTextBackColor() || 
				this.ShouldSerializeSelectedTextForeColor();
		}

        /// <summary>
        /// Resets the appearances and the masking properties of the control to their default values.
        /// </summary>
		public void Reset()
		{
			this.ResetAppearance();
			this.ResetMaskLiteralsAppearance();
			this.ResetPromptCharacterAppearance();
			this.ResetBorderStyle();
			this.ResetClipMode();
			this.ResetDataMode();
			this.ResetDisplayMode();
			this.ResetEditAs();
			this.ResetInputMask();
			this.ResetPadChar();
			this.ResetPromptChar();
			this.ResetSelectedTextBackColor();
			this.ResetSelectedTextForeColor();
		}

		/// <summary>
		/// Merges the appearance settings of this control with an existing AppearanceData structure taking
		/// into account the parent/child relationship of the appearances.
		/// </summary>
		/// <param name="appData">AppearanceData structure that will look for unresolved appearance properties in the context of this control</param>
		/// <param name="requestedProps">AppearancePropFlags structure that contains the nonresolved properties to look for</param>
		public void ResolveAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// Resolution order: role states first (hot-tracked, read-only, in edit mode) when
			// styles are used before or after; then the Normal style when it comes first; then the
			// control's own Appearance; then the Normal style when it comes last; and finally the
			// hard-coded defaults below, for properties that are still unresolved.
			AppStyling.ResolutionOrderInfo orderInfo;

			AppStyling.UIRole uiRole = StyleUtils.GetRole( this, "UltraMaskedEdit", out orderInfo );
			
			if (orderInfo.UseStyleBefore || orderInfo.UseStyleAfter)
			{
				if ( StyleUtils.IsHottracking(this) )
					uiRole.ResolveAppearance( ref appData, ref requestedProps, AppStyling.RoleState.HotTracked);

				if ( this.ReadOnly )
					uiRole.ResolveAppearance( ref appData, ref requestedProps, AppStyling.RoleState.ReadOnly);

                if (this.ContainsFocus)
                    uiRole.ResolveAppearance(ref appData, ref requestedProps, AppStyling.RoleState.EditorInEditMode);
			}

			if ( orderInfo.UseStyleBefore )
				uiRole.ResolveAppearance( ref appData, ref requestedProps, AppStyling.RoleState.Normal );

			
			if (orderInfo.UseControlInfo && this.HasAppearance)
			{
				this.Appearance.MergeData( ref appData, ref requestedProps );
					
				// Stops early once every requested property has been resolved.
				if ( AppearancePropFlags.Empty == requestedProps )
					return;
			}

			if ( orderInfo.UseStyleAfter )
				uiRole.ResolveAppearance( ref appData, ref requestedProps, AppStyling.RoleState.Normal );


			if ( AppearancePropFlags.Empty == requestedProps )
				return;

			// Each default below fills a property only when it was requested and nothing earlier
			// set it. It then clears that bit so later resolvers skip it.
			if ( ( AppearancePropFlags.BorderColor3DBase & requestedProps ) != 0 && 
				!appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) )
			{

				appData.BorderColor3DBase = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
			}

            // An alpha that was never set and is still 0 is turned into fully opaque (255), so an
            // unset value does not draw the control transparent.
            if ((AppearancePropFlags.AlphaLevel & requestedProps) != 0 &&
                !appData.HasPropertyBeenSet(AppearancePropFlags.AlphaLevel) &&
                appData.AlphaLevel == 0)
            {
                appData.AlphaLevel = 255;

                // The flag is cleared with XOR, which is equivalent to a mask here because the
                // guard above already proved the bit is set.
                requestedProps ^= AppearancePropFlags.AlphaLevel;
            }

			if ( ( AppearancePropFlags.ImageHAlign & requestedProps ) != 0 &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{

				appData.ImageHAlign = HAlign.Left;
				requestedProps ^= AppearancePropFlags.ImageHAlign;
			}

			if ( ( AppearancePropFlags.ImageVAlign & requestedProps ) != 0 &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{

                appData.ImageVAlign = VAlign.Middle;

				requestedProps ^= AppearancePropFlags.ImageVAlign;
			}

			if ( ( AppearancePropFlags.TextHAlign & requestedProps ) != 0 &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{

				appData.TextHAlign = HAlign.Left;
				requestedProps ^= AppearancePropFlags.TextHAlign;
			}

			if ( ( AppearancePropFlags.TextVAlign & requestedProps ) != 0 &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{

                appData.TextVAlign = VAlign.Middle;
				requestedProps ^= AppearancePropFlags.TextVAlign;
			}

			if ( ( AppearancePropFlags.ImageBackgroundStyle & requestedProps ) != 0 &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.ImageBackgroundStyle ) )
			{

				appData.ImageBackgroundStyle = ImageBackgroundStyle.Centered;
				requestedProps ^= AppearancePropFlags.ImageBackgroundStyle;
			}
        }

        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraMaskedEdit_P_SpinButtonDisplayStyle")]
		public SpinButtonDisplayStyle SpinButtonDisplayStyle
		{
			get
			{
				return this.MaskEditor.SpinButtonDisplayStyle;
			}
			set
			{
				this.MaskEditor.SpinButtonDisplayStyle = value;

				// The clone is only updated when it exists. Going through Editor at this point
				// does not create it.
				if ( null != this.externalEditor )
					((EditorWithMask)this.Editor).SpinButtonDisplayStyle = value;

				if ( this.UIElement != null )
					this.UIElement.DirtyChildElements();

				this.NotifyPropChange( PropertyIds.SpinButtonDisplayStyle );
			}
		}

        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraMaskedEdit_P_SpinButtonStyle")]
		public UIElementButtonStyle SpinButtonStyle
		{
			get
			{
				return this.spinButtonStyle;
			}
			set
			{
				if ( this.spinButtonStyle != value ) 
				{
					this.spinButtonStyle = value;

					if ( this.UIElement != null )
						this.UIElement.DirtyChildElements();

					StyleUtils.DirtyCachedPropertyVals( this );
					this.NotifyPropChange( PropertyIds.SpinButtonStyle );
				}
			}
		}

		internal UIElementButtonStyle SpinButtonStyleResolved
		{
			get
			{
				object resVal;

				// The resolved value is cached per control. Setters that affect it call
				// DirtyCachedPropertyVals, so the next read resolves it again.
				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.SpinButtonStyle, out resVal ) )
				{
					UIElementButtonStyle resolvedVal = StyleUtils.GetComponentRoleButtonStyle( this );

					// If the role does not give a button style, the role's view style is used.
					// CachePropertyValue then combines this with the control's own setting,
					// falling back to Button.
					if (resolvedVal == UIElementButtonStyle.Default)
						resolvedVal = StyleUtils.ViewStyleToButtonStyle(this.ComponentRole.ViewStyle);

					resVal = StyleUtils.CachePropertyValue( this, StyleUtils.CachedProperty.SpinButtonStyle, resolvedVal, this.SpinButtonStyle, UIElementButtonStyle.Default, UIElementButtonStyle.Button );
				}

				return (UIElementButtonStyle)resVal;
			}
		}

        public bool ShouldSerializeSpinButtonStyle()
		{
			return (UIElementButtonStyle.Default != this.SpinButtonStyle);
		}

        public void ResetSpinButtonStyle()
        {
            this.SpinButtonStyle = UIElementButtonStyle.Default;
        }

        public bool ShouldSerializeSpinButtonDisplayStyle()
		{
			return (SpinButtonDisplayStyle.None != this.SpinButtonDisplayStyle);
		}

        public void ResetSpinButtonDisplayStyle()
        {
            this.SpinButtonDisplayStyle = SpinButtonDisplayStyle.None;
        }

        /// <summary>
		/// Determines whether the control causes the spin button to wrap.
		/// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraMaskedEdit_P_SpinWrap")]
        [DefaultValue(false)]
        public bool SpinWrap
        {
            get
            {
                return this.MaskEditor.SpinWrap;       
            }
            set
            {
				if ( value != this.MaskEditor.SpinWrap )
				{
					this.MaskEditor.SpinWrap = value;

					if ( null != this.externalEditor )
						((EditorWithMask)this.Editor).SpinWrap = value;

					this.NotifyPropChange( PropertyIds.SpinWrap );
				}
            }
        }

        [LocalizedDescription("LD_UltraMaskedEdit_P_DisplayStyle")]
        [LocalizedCategory("LC_Appearance")]
		public EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				return this.displayStyle;
			}
			set
			{
				if ( value != this.displayStyle )
				{
					this.displayStyle = value;

					// The height and the child elements are only refreshed once the UI element
					// exists. Before that the new value is simply stored.
					if ( this.UIElement != null )
					{
						this.SetIdealHeight();

						if ( this.UIElement != null )
							this.UIElement.DirtyChildElements();
					}

					StyleUtils.DirtyCachedPropertyVals( this );
					this.NotifyPropChange( PropertyIds.DisplayStyle );
				}
			}
		}

		internal EmbeddableElementDisplayStyle DisplayStyleResolved
		{
			get
			{
				object resVal;

				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.DisplayStyle, out resVal ) )
				{
					EmbeddableElementDisplayStyle style = Infragistics.Win.AppStyling.StyleUtilities.ViewStyleToEditorDisplayStyle( this.ComponentRole );
					resVal = StyleUtils.CachePropertyValue( this, StyleUtils.CachedProperty.DisplayStyle, style, this.DisplayStyle, EmbeddableElementDisplayStyle.Default, EmbeddableElementDisplayStyle.VisualStudio2005);
				}

				return (EmbeddableElementDisplayStyle)resVal;
			}
		}


        public bool ShouldSerializeDisplayStyle()
		{
			return (EmbeddableElementDisplayStyle.Default != this.displayStyle);
		}

        public void ResetDisplayStyle()
        {
            this.DisplayStyle = EmbeddableElementDisplayStyle.Default;
        }

        [LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraMaskedEdit_P_BorderStyle")]
		public UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				// An undefined enum value throws before any state is changed.
				if ( !Enum.IsDefined( typeof(UIElementBorderStyle), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( SR.GetString("LER_Exception_28"), (int)value, typeof( UIElementBorderStyle ) );

				if ( value != this.borderStyle )
				{
					this.borderStyle = value;
					
					this.SetIdealHeight();
					
					if ( this.UIElement != null )
						this.UIElement.DirtyChildElements();

					StyleUtils.DirtyCachedPropertyVals( this );
					this.NotifyPropChange( PropertyIds.BorderStyle );
				}
			}
		}

		internal UIElementBorderStyle BorderStyleResolved
		{
			get
			{
				// Since themes draw a border and don't support borderstyle
				// themes setting takes precedence.
				//
				if  ( this.ThemesBeingUsed == true )
				{
					AppearancePropFlags propsTested = AppearancePropFlags.ThemedElementAlpha;
					AppearanceData resolvedAppearanceData = new AppearanceData();

                    StyleUtils.ResolveAppearance(this, this.HasAppearance ? this.Appearance : null, "UltraMaskedEdit", AppStyling.RoleState.Normal,
					 ref resolvedAppearanceData, ref propsTested );			
					
					// If the themed element is drawn, report a solid border.
					//
					if ( resolvedAppearanceData.ThemedElementAlpha != Alpha.Transparent )
						return UIElementBorderStyle.Solid;
				}


				object resVal;

				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.BorderStyle, out resVal ) )
				{
					UIElementBorderStyle resolvedVal = StyleUtils.GetRoleBorderStyle( this , "UltraMaskedEdit" );
					// The control's BorderStyle, when it is not Default, is combined with the
					// role's value, with Inset as the final fallback.
					resVal = StyleUtils.CachePropertyValue( this, StyleUtils.CachedProperty.BorderStyle, resolvedVal, this.BorderStyle, UIElementBorderStyle.Default, UIElementBorderStyle.Inset );
				}

				return (UIElementBorderStyle)resVal;
			}
		}

        public bool ShouldSerializeBorderStyle()
		{
			return ( UIElementBorderStyle.Default != this.borderStyle );
		}

        public void ResetBorderStyle()
        {
            this.borderStyle = UIElementBorderStyle.Default;
        }

        /// <summary>
		/// Determines how the mask will be applied.
		/// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraMaskedEdit_P_EditAs")]
        public EditAsType EditAs
        {
            get
            {
                return this.editAs;
            }
            set
            {
				if ( !Enum.IsDefined( typeof( EditAsType ), value ) )
                    throw new System.ComponentModel.InvalidEnumArgumentException( SR.GetString("LER_Exception_27"), (int)value, typeof( EditAsType ) );

				// A mask that was set earlier has to suit the new data type. An incompatible pair
				// throws, and editAs stays as it was.
				if ( value != this.editAs )
				{
                    //
                    // If we set it to anything but UseSpecifiedMask, confim that our mask is valid for the edit type we're setting
                    //
                    if ( EditAsType.UseSpecifiedMask != value &&
						 (int)EditAsType.AutoSense != (int)value && 
                         this.InputMask != null && !string.Empty.Equals( this.InputMask ) &&
                         !this.IsMaskValidForEditAsType( value, this.InputMask ) )
                    {
						throw new ArgumentException( SR.GetString("LER_ArgumentException1", value, this.InputMask ) );
                    }

					this.editAs = value;
					// UIElement is used here without a null check, so this setter relies on the
					// control element already existing.
					this.UIElement.DirtyChildElements();

					// MaskChanged is raised on any EditAs change because ResolvedInputMask can
					// depend on EditAs even when InputMask stays the same.
					MaskChangedEventArgs args = new Infragistics.Win.UltraWinMaskedEdit.MaskChangedEventArgs( this.ResolvedInputMask );
					this.OnMaskChanged( args );

					this.NotifyPropChange( PropertyIds.EditAs );
				}
            }
        }

        /// <summary>
		/// Returns the associated EventManager for the control.
		/// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public EventManager EventManager
		{
			get
			{
				if ( this.eventManager == null )
					this.eventManager = new EventManager( this );

				return this.eventManager;
			}
		}

        public bool ShouldSerializeEditAs()
		{
			return ( EditAsType.AutoSense != this.editAs );
		}

        public void ResetEditAs()
        {
            this.editAs = EditAsType.AutoSense;
        }

		/// <summary>
		/// Determines the format of the data based on the properties / characters specified in the field.
		/// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraMaskedEdit_P_InputMask")]
		[RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(Infragistics.Win.MaskUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(Infragistics.Win.MaskTypeConverter))]		        
		public string InputMask
		{
			get 
			{
                return this.inputMask;
			}
			set 
			{
				// String.Equals treats null and empty as different values, so switching between
				// them still counts as a change.
				if (!System.String.Equals(value, this.inputMask)) 
				{
                    //
                    // If we set it to a string with length...confim that our edit type is valid
                    //
                    if ( value != null && !string.Empty.Equals( value ) &&
                         EditAsType.UseSpecifiedMask !=  this.EditAs && 
                         (int)EditAsType.AutoSense != (int)this.EditAs &&
                         !this.IsMaskValidForEditAsType( this.EditAs, value ) )
                    {
                        throw new ArgumentException( SR.GetString("LER_ArgumentException2", value, this.EditAs ) );
                    }

					this.inputMask = value;

                    // A non-empty mask switches AutoSense to UseSpecifiedMask. The field is
                    // written directly, so EditAs validation and its MaskChanged event are
                    // skipped, and only the property-change notification goes out.
                    if ( this.inputMask != null && !string.Empty.Equals( this.inputMask ) && (int)this.editAs == (int)EditAsType.AutoSense )
					{
                        this.editAs = EditAsType.UseSpecifiedMask;
						this.NotifyPropChange( PropertyIds.EditAs );
					}

					if ( this.UIElement != null )
					{
						this.UIElement.DirtyChildElements();
						// The elements are verified straight away so the sections for the new mask
						// exist before MaskChanged handlers read them.
						this.UIElement.VerifyChildElements( true );
					}

					MaskChangedEventArgs args = new Infragistics.Win.UltraWinMaskedEdit.MaskChangedEventArgs( this.ResolvedInputMask );
					this.OnMaskChanged( args );
					this.NotifyPropChange( PropertyIds.InputMask );
				}
			}
		}

        public bool ShouldSerializeInputMask()
		{
			return ( null != this.InputMask && !string.Empty.Equals( this.inputMask ) );
		}

        public void ResetInputMask()
        {
            this.inputMask = null;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Globalization.CultureInfo CultureInfo
		{
            get
            {
                // Falls back to the current thread culture. The field stays null, so the fallback
                // follows any later change of thread culture.
                if ( this.cultureInfo == null )
                    return CultureInfo.CurrentCulture;

                return this.cultureInfo;
            }
			set
			{
				if ( value != this.cultureInfo )
				{
					this.cultureInfo = value;
					this.UIElement.DirtyChildElements();
				}
			}
		}

		/// <summary>
		/// Specifies a string that gives the control instructions on how to format the entire text within the display area. Used with or without an InputMask.
		/// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraMaskedEdit_P_FormatString")]
		public string FormatString
		{
			get
			{
				return this.formatString;
			}
			set
			{
				if ( this.formatString != value )
				{
					this.formatString = value;

					if ( null != this.UIElement )
						this.UIElement.DirtyChildElements();

					this.NotifyPropChange( PropertyIds.FormatString );
				}
			}
		}

        public bool ShouldSerializeFormatString()
		{
			return ( null != this.formatString && this.formatString.Length > 0 );
		}

        public void ResetFormatString()
        {
            this.FormatString = null;
        }

		/// <summary>
		/// Returns the text of the control using the specified mask mode.
		/// </summary>
		public string GetText( MaskMode maskMode )
		{
			return this.MaskEditor.GetText( maskMode );
		}

		internal bool IsTextModified
		{
			get { return this.textModifiedFlag; }
		}

        /// <summary>
        /// Returns or sets the text associated with this control.
        /// </summary>
		public override string Text
		{
			get
			{
                // Until the editor reports an edit, the text that was last assigned is returned as
                // it is, not the text the editor re-formats from it.
                if ( !IsTextModified && origText != null )
					return origText;

				// Only attempt to get the text if the editor is valid
				// Otherwise pass on the original Text value
				try
				{
					// GetText can throw when the editor's content is not valid. The cached text
					// then serves as the fallback, and an empty string is returned when none is
					// cached.
					return this.GetText( DataMode );
				}
				catch ( Exception )
				{
					if ( origText != null )
						return origText;
				}

				return "";
			}
			set
			{
				try
				{
                    string prevText = origText;

                    this.origText = value;

                    // Setting Text drops any cached Value, so ResolvedInputMask and
                    // GetOriginalValue no longer refer to the old data.
                    this.origData = null;

                    // Compare the prev text with the passed 
                    // in text and reset the value of textModified flag
                    // accordingly
                    //
                    this.textModifiedFlag = System.String.Equals(value, prevText, System.StringComparison.CurrentCulture);

                    // Reset the flag so that if the control gets activated later
                    // then it will select all the text
                    this.selectAllInGotFocus = true;

					// Exceptions from the editor are swallowed, so an invalid string leaves
					// origText holding the new value while the editor keeps its previous content.
					this.MaskEditor.SetText( value );
				}
				catch ( Exception )
				{}
			}
		}

        #region AddSlashes

        // this internal method returns a string with all characters escaped
        internal static string AddSlashes( string str )
        {
            // Each character is preceded by a backslash so that every character becomes a literal;
            // "12" becomes "\1\2". The output is always twice the input length.
            System.Text.StringBuilder sb = new System.Text.StringBuilder( 1 + str.Length );

            int n = str.Length;
            for ( int i = 0; i < n; i++ )
            {
                sb.Append( '\\' );
                sb.Append( str[i] );
            }

            return sb.ToString();
        }
        #endregion

        internal string ResolvedInputMask
        {
            get
            {
                string s = this.InputMask;

                // return auto-sensed mask
                if ( s == null || s.Length == 0 )
                {
                    // If the Value prop is a non-null value then convert it
                    // to a literal string mask.
                    if ( EditAsType.UseSpecifiedMask == this.EditAs && this.origData != null )
                        s = UltraMaskedEdit.AddSlashes( this.origData.ToString() );

                    EditAsType editAsType = this.EditAs;
                    
                    // If we are in autosense mode then try to determine 
                    // the mask based on the type of data being played with
					if ( EditAsType.AutoSense == editAsType && EditAsType.AutoSense != this.cachedAutoSensedType )
						editAsType = this.cachedAutoSensedType;

					if ( EditAsType.Date == editAsType )
						s = this.MaskEditor.CalcDefaultDateMask( CultureInfo );
					else if ( EditAsType.Time == editAsType )
						s = this.MaskEditor.CalcDefaultTimeMask( CultureInfo );
					else if ( EditAsType.DateTime == editAsType )
						s = this.MaskEditor.CalcDefaultDateMask( CultureInfo ) + " " + this.MaskEditor.CalcDefaultTimeMask( CultureInfo );
                }

                return s;
            }
        }

        internal bool IsMaskValidForEditAsType( EditAsType editAs, string mask )
        {
			// Returns false for the two modes that have no fixed type, so the callers must exclude
			// those modes before calling this.
			if ( EditAsType.AutoSense == editAs || EditAsType.UseSpecifiedMask == editAs )
                return false;
            
            System.Type type = this.GetDataTypeFor( editAs );

            return Infragistics.Win.EditorWithMask.IsMaskValidForDataType( type, mask, this.CultureInfo );
        }

		#region ResolveDataTypeFromValue
        internal bool AutoSense( object data, out EditAsType editAs )
        {
            // editAs is always assigned, even when the method returns false, as the out rule
            // requires. On failure it is UseSpecifiedMask.
            editAs = EditAsType.UseSpecifiedMask;

            if ( data == null )
                return false;

            if ( data is System.DateTime )
            {
                editAs = EditAsType.Date;

                // If the date has time then set the edit type to EditAsType.DateTime
                // instead of just Date.
                // 
                System.DateTime dtStruct = (System.DateTime)data;
                // A DateTime with a non-zero time part is treated as DateTime; midnight values
                // stay as Date.
                if ( dtStruct.Date != dtStruct )
                    editAs = EditAsType.DateTime;
            }
            else if ( data is System.Int16 || data is System.UInt16 )
            {
                editAs = EditAsType.Integer;
            }
            else if ( data is System.Int32 || data is System.UInt32 )
            {
                editAs = EditAsType.Integer;
            }
            else if ( data is System.Int64 || data is System.UInt64 )
            {
                editAs = EditAsType.Long;
            }
            else if ( data is System.Byte || data is System.SByte )
            {
                editAs = EditAsType.Integer;
            }
            else if ( data is System.Decimal )
            {
                editAs = EditAsType.Currency;
            }
            else if ( data is System.String )
            {
                editAs = EditAsType.String;
            }
            else if ( data is System.Double )
            {
                editAs = EditAsType.Double;
            }
            else
            {
                return false;
            }

            return true;
        }
		#endregion ResolveDataTypeFromValue

		#region Value
		internal object GetValue()
		{
			return this.origData;
		}

		internal object GetOriginalValue()
		{
			if ( null != this.origData )
			{
				System.Type type = this.GetDataType();

				// Converts the cached value to the current edit type with Convert.ChangeType. If
				// conversion fails, the value is returned in its own type rather than throwing.
				if ( this.origData.GetType() != type )
				{
					try
					{
						object objData = System.Convert.ChangeType( this.origData, type );

						if ( null != objData )
							return objData;
					}
					catch (Exception )
					{
					}
				}
			}

			return this.origData;
		}


		internal string GetMaskForEditAsType( EditAsType editAs )
		{
			string mask = null;

			// Date-based types use the culture's default masks, and other types ask the editor for
			// a type mask. Types with no mapping pass a null type to the editor.
			if ( EditAsType.Date == editAs )
				mask = this.MaskEditor.CalcDefaultDateMask( this.CultureInfo );
			else if ( EditAsType.Time == editAs )
				mask = this.MaskEditor.CalcDefaultTimeMask( this.CultureInfo );
			else if ( EditAsType.DateTime == editAs )
				mask = this.MaskEditor.CalcDefaultDateMask( this.CultureInfo ) + " " + this.MaskEditor.CalcDefaultTimeMask( this.CultureInfo );
			else
			{
				System.Type type = this.GetDataTypeFor( editAs );
				mask = this.MaskEditor.GetMaskForType( type, this.CultureInfo );
			}

			return mask;
		}

        /// <summary>
        /// Returns null for AutoSense and UseSpecifiedMask, because neither has a fixed type.
        /// </summary>
        private System.Type GetDataTypeFor( EditAsType editAs )
        {
			switch ( editAs )
            {
				case EditAsType.Currency:
					return typeof( decimal );
					
				case EditAsType.Date:
				case EditAsType.DateTime:
				case EditAsType.Time:
					return typeof( System.DateTime );
					
				case EditAsType.Double:
					return typeof( Double );
					
				case EditAsType.Integer:
					return typeof( Int32 );
					
				case EditAsType.String:
					return typeof( System.String );
					
				case EditAsType.Long:
					return typeof( Int64 );
            }
			
			return null;
        }

		// Used to determine the current data type used by the Editor
		internal System.Type GetDataType()
		{
			// If the editAs property is set to UseSpecifiedMask then it has to be string
			if ( EditAsType.UseSpecifiedMask == this.EditAs )
				return typeof( string );
			
			// The type cached by the last Value assignment wins. Without one, the current value is
			// sensed again, so data assigned from elsewhere is still recognized.
			if ( EditAsType.AutoSense == this.EditAs )
			{
                // If we are autosensing the data then return current value
                if ( null != this.currentDataType )
                    return this.currentDataType;

                // Call AutoSense again to make sure that we react to changes in the data done
                // outside of the masked control
				EditAsType autoSensedType;

                if ( this.AutoSense( this.origData, out autoSensedType ) )
					return this.GetDataTypeFor( autoSensedType );

				return typeof(string);
			}

			return this.GetDataTypeFor( this.EditAs );
		}

        /// <summary>
        ///   <para>Determines the object corresponding to the masked data. </para>
        /// </summary>
        [Browsable(false)]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Value
		{
			get
			{
                // Same caching rule as Text: until the editor reports an edit, the object that was
                // assigned is returned exactly as it was given.
                if ( !this.IsTextModified && this.origData != null )
					return this.origData;

                try
                {
                    return this.MaskEditor.Value;
                }
                catch (Exception )
                {
                    // If the editor cannot produce a value, the cached original is returned,
                    // converted when possible, and DBNull is returned when there is nothing
                    // cached.
                    object retValue = this.GetOriginalValue();

                    if ( null == retValue )
                        retValue = System.DBNull.Value;

                    return retValue;
                }
			}
			set
			{
                // Reset the member variables
                this.origData    = value;
                this.origText    = null;
                this.textModifiedFlag = false;

                // Reset the flag so that if the control gets activated later
                // then it will select all the text
                this.selectAllInGotFocus = true;

				this.MaskEditor.Value = value;


				EditAsType autoSensedType = default( EditAsType );
				// Short-circuit evaluation means sensing only runs under AutoSense. When newType
				// is true, origData is known to be non-null.
				bool newType = (EditAsType.AutoSense == this.EditAs) && this.AutoSense( origData, out autoSensedType );

				if ( newType )
				{
					this.currentDataType = origData.GetType();
					this.cachedAutoSensedType = autoSensedType;

					string mask = null;

					// Edit type of DateTime is special in that we expect the
					// default date and time masks to be used to create the mask
					if ( EditAsType.DateTime != autoSensedType )
						this.MaskEditor.GetMaskForType( this.currentDataType, this.CultureInfo );

					// An empty mask falls back to the EditAs-based mask, which gives DateTime its
					// joined date and time mask.
					if ( null == mask || mask.Length <= 0 )
						mask = this.GetMaskForEditAsType( autoSensedType );
						
					// fire the data type changed event
						
					DataTypeChangedEventArgs args = new Infragistics.Win.UltraWinMaskedEdit.DataTypeChangedEventArgs(
						this.currentDataType, autoSensedType, mask );
					this.OnDataTypeChanged( args );
				}

			}
		}
		#endregion Value

		#region Nullable
		/// <summary>
		/// Returns / Sets the nullable status of the control.
		/// </summary>
        [LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LDR_Nullable")]
        public bool Nullable
        {
            get
            {
                return this.nullable;
            }
            set
            {
                if ( value != this.nullable )
				{
                    this.nullable = value;
					this.NotifyPropChange( PropertyIds.Nullable );					
				}
            }
        }

        protected bool ShouldSerializeNullable()
		{
			return false == this.nullable;
		}

        public void ResetNullable()
        {
            this.nullable = true;
        }
		#endregion Nullable

		#region NullText
		/// <summary>
		/// Returns / Sets the text to be shown in the control when there is no text in the control.
		/// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LDR_NullText")]
        public string NullText
        {
            get
            {
                return this.nullText;
            }
            set
            {
                if ( this.nullText != value )
				{
					this.nullText = value;
					
					if ( null != this.UIElement )
						this.UIElement.DirtyChildElements();
					
					this.NotifyPropChange( PropertyIds.NullText );
				}
            }
        }

		#endregion NullText

		#region PromptChar
        /// <summary>
		/// Determines the placeholder character for masked input portions of the control.
		/// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraMaskedEdit_P_PromptChar")]
		public char PromptChar
		{
			get
			{
				return this.promptChar;
			}
			set
			{
				if ( value != this.promptChar )
				{
					// A NUL character is replaced by the default pad character, a space, before it
					// is validated.
					if ( value == '\0' )
						value = UltraMaskedEdit.DEFAULT_PAD_CHAR;

					// The validity check happens before the field is written, so a rejected
					// character leaves the current prompt character in place.
					if ( !Infragistics.Win.EditorWithMask.IsValidPromptChar( value ) )
						throw new Exception( SR.GetString("LE_V2_Exception_39") );

					this.promptChar = value;
					// UIElement is used without a null check here, so this setter relies on the
					// control element already existing.
					this.UIElement.DirtyChildElements();

					this.NotifyPropChange( PropertyIds.PromptChar );
				}

			}
        }

        public bool ShouldSerializeNullText()
		{
			return ( null != this.nullText );
		}

        public void ResetNullText()
        {
            this.NullText = null;
        }

        public bool ShouldSerializePromptChar()
		{
			return ( UltraMaskedEdit.DEFAULT_PROMPT_CHAR != this.promptChar );
		}

        public void ResetPromptChar()
        {
            this.promptChar = UltraMaskedEdit.DEFAULT_PROMPT_CHAR;
        }

		#endregion PromptChar

        [LocalizedDescription("LD_UltraMaskedEdit_P_SelectedTextBackColor")]
        [LocalizedCategory("LC_Appearance")]
        public System.Drawing.Color SelectedTextBackColor
        {
            get
            {
                return this.MaskEditor.SelectedTextBackColor;
            }
            set
            {
                this.MaskEditor.SelectedTextBackColor = value;

                if ( null != this.externalEditor )
					((EditorWithMask)this.Editor).SelectedTextBackColor = value;
            }
        }

        public bool ShouldSerializeSelectedTextBackColor()
		{
			// The reset value is Color.Empty, while this test compares against Highlight, so a
			// reset color still counts as something to serialize.
			return SystemColors.Highlight != this.SelectedTextBackColor;
		}

        public void ResetSelectedTextBackColor()
        {
            this.SelectedTextBackColor = UltraMaskedEdit.SELECTED_TEXT_BACKCOLOR;
        }

		[LocalizedDescription("LD_UltraMaskedEdit_P_SelectedTextForeColor")]
        [LocalizedCategory("LC_Appearance")]
        public System.Drawing.Color SelectedTextForeColor
        {
            get
            {
                return this.MaskEditor.SelectedTextForeColor;
            }
            set
            {
                this.MaskEditor.SelectedTextForeColor = value;

                if ( null != this.externalEditor )
					((EditorWithMask)this.Editor).SelectedTextForeColor = value;
            }
        }

        public bool ShouldSerializeSelectedTextForeColor()
		{
			return SystemColors.HighlightText != this.SelectedTextForeColor;
		}

        public void ResetSelectedTextForeColor()
        {
            this.SelectedTextForeColor = UltraMaskedEdit.SELECTED_TEXT_FORECOLOR;
        }

        /// <summary>
		/// Determines the character used for padding (i.e., filling in) leading literals in a sub-element of the mask; for example, for leading zeros in some numeric fields.
		/// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraMaskedEdit_P_PadChar")]
        [TypeConverter(typeof(CharTypeConverter))]
		public char PadChar
		{
			get
			{
				return this.padChar;
			}
			set
			{
				if ( value != this.padChar )
				{
					// NUL is rejected, and so are the control characters in the string below.
					if ( value == '\0' )
						throw new Exception( SR.GetString("LE_Exception_5") );

					if ( "\b\t\x0013".IndexOf(value) >= 0 )
						throw new Exception( SR.GetString("LE_Exception_6") );

					this.padChar = value;

					this.UIElement.DirtyChildElements();

					this.NotifyPropChange( PropertyIds.PadChar );
				}
			}
		}

        /// <summary>
		/// Determines the space between the text within the field and the field's edges in UltraMaskedEdit.
		/// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraMaskedEdit_P_Padding")]
		public int Padding
		{
			get
			{
				return this.padding;
			}
			set
			{
				if ( value != this.padding )
				{
                    // Zero is allowed; only negative padding throws.
                    if ( value < 0 )
                        throw new ArgumentOutOfRangeException(SR.GetString("LER_Exception_29"), value, SR.GetString("LER_Exception_30"));

					this.padding = value;

					this.SetIdealHeight();

					if ( this.UIElement != null )
						this.UIElement.DirtyChildElements();

					this.NotifyPropChange( PropertyIds.Padding );
				}
			}
		}

        public bool ShouldSerializePadding()
		{
			return UltraMaskedEdit.DEFAULT_PADDING != this.padding;
		}

        public void ResetPadding()
        {
            this.padding = UltraMaskedEdit.DEFAULT_PADDING;
        }

        public bool ShouldSerializePadChar()
		{
			return UltraMaskedEdit.DEFAULT_PAD_CHAR != this.padChar;
		}

        public void ResetPadChar()
        {
            this.padChar = UltraMaskedEdit.DEFAULT_PAD_CHAR;
        }

		#region Sections

		/// <summary>
		/// Returns a collection of sections which correspond to the set input mask.
		/// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SectionsCollection Sections
		{
			get
			{
				return this.MaskEditor.Sections;
			}
		}
		#endregion  //Sections

		#region DisplayChars

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Infragistics.Win.UltraWinMaskedEdit.DisplayCharsCollection DisplayChars
		{
			get
			{
				// Returns null at design time, so the property grid does not create the editor.
				if ( this.DesignMode )
					return null;
				
				return this.MaskEditor.DisplayChars;
			}
		}

        internal new bool DesignMode
        {
            get
            {
                return base.DesignMode;
            }
        }
		#endregion DisplayChars

        [DefaultValue( false )]
        [LocalizedDescription("LD_UltraMaskedEdit_P_ReadOnly")]
        public bool ReadOnly
        {
            get
            {
                return this.readOnly;
            }
            set
            {
				if ( this.readOnly != value )
				{
					this.readOnly = value;
					this.UIElement.DirtyChildElements();

					this.NotifyPropChange( PropertyIds.ReadOnly );
				}
			}
        }

        /// <summary>
		/// Determines how characters entered in the control are represented in the display of the control.
		/// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraMaskedEdit_P_DisplayMode")]
        public MaskMode DisplayMode
        {
            get
            {
                return this.displayMode;
            }
            set
            {
				if ( !Enum.IsDefined( typeof(MaskMode), value ) )
                    throw new System.ComponentModel.InvalidEnumArgumentException( SR.GetString("LER_Exception_31"), (int)value, typeof( MaskMode ) );

				if ( value != this.displayMode )
				{
					// While focused, the display is refreshed when focus is lost, so typing in
					// progress is not reformatted.
					this.displayMode = value;

					// Update the display now unless we are currently focused. If 
					// we are focused then the display will be updated when the 
					// control loses focus.
					if ( !this.Focused )
                        this.UIElement.DirtyChildElements();

					this.NotifyPropChange( PropertyIds.DisplayMode );
				}
			}
        }

        public bool ShouldSerializeDisplayMode()
		{
			return ( UltraMaskedEdit.DEFAULT_DISPLAY_MODE != this.displayMode );
		}

        public void ResetDisplayMode()
        {
            this.displayMode = UltraMaskedEdit.DEFAULT_DISPLAY_MODE;
        }

        /// <summary>
		/// Determines how the formatted input will be returned from the control. 
		/// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraMaskedEdit_P_DataMode")]
        public MaskMode DataMode
        {
            get
            {
                return this.dataMode;
            }
            set
            {
				if ( !Enum.IsDefined( typeof(MaskMode), value ) )
                    throw new System.ComponentModel.InvalidEnumArgumentException( SR.GetString("LER_Exception_32"), (int)value, typeof( MaskMode ) );

				if ( value != this.dataMode )
				{
					this.dataMode = value;
					this.NotifyPropChange( PropertyIds.DataMode );
				}
			}
        }

		/// <summary>
		/// Determines how the text is formatted when it is copied to the clipboard.
		/// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraMaskedEdit_P_ClipMode")]
        public MaskMode ClipMode
        {
            get
            {
                return this.clipMode;
            }
            set
            {
				if ( !Enum.IsDefined( typeof(MaskMode), value ) )
                    throw new System.ComponentModel.InvalidEnumArgumentException( SR.GetString("LER_Exception_33"), (int)value, typeof( MaskMode ) );

				if ( value != this.clipMode )
				{
					this.clipMode = value;
					this.NotifyPropChange( PropertyIds.ClipMode );
				}
			}
        }

        public bool ShouldSerializeDataMode()
		{
			return ( UltraMaskedEdit.DEFAULT_DATA_MODE != this.dataMode );
		}

        public void ResetDataMode()
        {
            this.dataMode = UltraMaskedEdit.DEFAULT_DATA_MODE;
        }

        public bool ShouldSerializeClipMode()
		{
			return ( UltraMaskedEdit.DEFAULT_CLIP_MODE != this.clipMode );
		}

        public void ResetClipMode()
        {
            this.clipMode = UltraMaskedEdit.DEFAULT_CLIP_MODE;
        }

        /// <summary>
		/// Returns the current state of the masked editor.
		/// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MaskedEditState CurrentState
		{
			get
			{
				return this.MaskEditor.CurrentState;
			}
		}

		#region KeyActionMappings

		/// <summary>
		/// Returns the collction of KeyActionMapping objects which map combinations of key + modifier keys to specified operation.
		/// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public KeyActionMappings KeyActionMappings
		{
			get
			{
				return this.MaskEditor.KeyActionMappings;
			}
		}
        #endregion //KeyActionMappings

		public virtual bool PerformAction( MaskedEditAction actionCode, bool shift, bool control )
		{
			return this.MaskEditor.PerformAction( actionCode, shift, control );
		}

		#region OnVisibleChanged

		protected override void OnVisibleChanged( System.EventArgs e )
		{
			base.OnVisibleChanged( e );
			
			// The base is called before this check, so handlers still run when disposal hides the
			// control, but the internal editor is left untouched.
			if ( this.IsDisposed || this.Disposing )
				return;

			// Reset the flag so that if the control gets activated later
			// then it will select all the text
			this.selectAllInGotFocus = true;

			// If our visibility changes and the InternalEditor is being edited, 
			// reset the caret, so the editor appears normal when it becomes visible again
			if ( InternalEditor.IsInEditMode )
			{
				// Position the caret at the start of the editor
				InternalEditor.SelectionStart = 0;
				InternalEditor.SelectionLength = 0;

				// Position the caret in a numeric section instead of within the prompt
				this.MaskEditor.EnsureCaretPositionForNumericSections();

				// Scroll the caret into view, if necessary
				this.MaskEditor.ScrollFirstFilledCharacterIntoView();
			}
		}

        internal void Beep()
        {
            this.MaskEditor.Beep();
        }
		#endregion OnVisibleChanged

		#region AllowShiftingAcrossSections
		/// <summary>
		/// Gets or sets whether characters may shift across sections of the mask.
		/// </summary>
		/// <value>Default value is <b>true</b></value>
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue( true )]
        [LocalizedDescription("LDR_UltraMaskedEdit_P_AllowShiftingAcrossSections")]
		public bool AllowShiftingAcrossSections
		{
			get { return this.MaskEditor.AllowShiftingAcrossSections; }
			set 
			{ 
				// The clone is updated outside the change check, so it picks up the value even
				// when the internal editor already had it.
				if ( null != this.externalEditor )
					this.externalEditor.AllowShiftingAcrossSections = value;

				if ( this.MaskEditor.AllowShiftingAcrossSections != value )
				{
					this.MaskEditor.AllowShiftingAcrossSections = value; 
					this.NotifyPropChange( PropertyIds.AllowShiftingAcrossSections );
				}

			}
		}
		#endregion AllowShiftingAcrossSections

        #region IsFullyInput

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFullyInput
        {
            get
            {
                return this.MaskEditor.IsValid;
            }
        }
        #endregion IsFullyInput

        private void LostFocusTimerTick(object sender, System.EventArgs e)
        {
            // The timer is a one-shot. It stops itself before it moves focus.
            if (lostFocusTimer != null)
            {
                lostFocusTimer.Stop();
            }

            try
            {
                System.Security.Permissions.UIPermission uiPermission = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);

                // Where permitted, the UI permission is asserted so that setting ActiveControl
                // works in partial trust. Any failure is swallowed.
                if ( Infragistics.Win.Utilities.CanAssert )
                    uiPermission.Assert();
                
				// Always bring back focus to our container so that it can properly manage its state.
                IContainerControl parent = this.GetContainerControl();

                if (parent != null)
                    parent.ActiveControl = this;

                System.Security.CodeAccessPermission.RevertAssert();
            }
            catch {}

            // The static slot is always released, even if refocusing failed, so other controls can
            // validate again.
            maskedEditCurrentlyBeingValidated = null;
        }

		/// <summary>
		/// One 5 ms timer is created lazily and reused. This instance claims the static slot until
		/// the timer fires and focus is brought back.
		/// </summary>
		internal void StartLostFocusTimer( )
		{
			if ( lostFocusTimer == null )
			{
                lostFocusTimer = Win.Utilities.CreateTimer();
				lostFocusTimer.Interval = 5;
                lostFocusTimer.Tick += new EventHandler(this.LostFocusTimerTick);	
			}

			maskedEditCurrentlyBeingValidated = this;
			lostFocusTimer.Start( );
		}

		protected override void OnEnter(System.EventArgs e)
		{
			// A click that gives focus keeps the caret where the click placed it. Only keyboard or
			// programmatic entry selects all.
			if ( this.selectAllInGotFocus && ! this.inMouseDown )
				this.SelectAll();

			// Reset the flag so that if the control gets focus again it won't
			// perform a selectall action in OnEnter
			this.selectAllInGotFocus = false;
			
			base.OnEnter (e);
		}

		protected override void OnLeave(System.EventArgs e)
		{
			// Validation is skipped while an error handler runs, at design time, and while a
			// different masked edit holds the validation slot, so two invalid controls cannot pass
			// focus back and forth.
			if ( this.ignoreOnLeave
                || this.DesignMode
				|| ( null != maskedEditCurrentlyBeingValidated && this != maskedEditCurrentlyBeingValidated ) )
			{
				base.OnLeave( e );
				return;
			}

			// If the control isn't initialized then skip input validation
			// otherwise LostFocus events on other controls will get mucked up.
			if ( this.IsInitialized &&
				!this.IsFullyInput )
			{
				string failureMessage = this.GetValidationFailureMessage( );
				MaskValidationErrorEventArgs args = this.ValidationFailedHelper( failureMessage );

				// If the handler asks to keep focus, base.OnLeave is skipped and the timer brings
				// focus back after the leave has finished.
				if ( args.RetainFocus )
				{
					this.StartLostFocusTimer( );

					this.UIElement.DirtyChildElements( );

					return;
				}
			}
			
			base.OnLeave (e);
		}
		
		#region ToggleInsertMode

		public void ToggleInsertMode()
		{
			this.MaskEditor.ToggleInsertMode();
		}

		#endregion ToggleInsertMode

		#region OnCreateControl

		protected override void OnCreateControl()
		{
			// The height the user designed is kept as NonAutoSizeHeight before the ideal height
			// replaces it. It is only captured the first time, while it is still 0.
			if ( this.AutoSize )
			{
				if ( this.NonAutoSizeHeight == 0 )
					this.NonAutoSizeHeight = this.Height;

				this.Height = this.IdealHeight;
			}

			base.OnCreateControl();


			// Fire the DataTypeChanged event if we auto-sensed the datatype
			if ( EditAsType.AutoSense != this.cachedAutoSensedType )
			{
				DataTypeChangedEventArgs args = new Infragistics.Win.UltraWinMaskedEdit.DataTypeChangedEventArgs(
					this.origData != null ? this.origData.GetType() : null, 
					this.cachedAutoSensedType, 
					this.cachedInputMask );
 				
                this.OnDataTypeChanged( args );
			}

			// Fire the Mask changed event if a mask was cached
			if ( this.cachedInputMask != null && ! string.Empty.Equals( this.cachedInputMask ) )
			{
				MaskChangedEventArgs args = new Infragistics.Win.UltraWinMaskedEdit.MaskChangedEventArgs( this.cachedInputMask);
				this.OnMaskChanged( args );
			}

            // The back color is synced last, once the role and appearance can be resolved.
            this.SyncBackColor();

            if ( null != this.UIElement )
            {
                this.UIElement.DirtyChildElements( false );
                this.UIElement.VerifyChildElements( true );
            }
		}

		#endregion OnCreateControl

		#region OnKeyDown

		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyDown(e);
			
			// When a handler has already handled the key, it is not forwarded. Only keys the
			// editor treats as input reach the embedded editor owner.
			if ( e.Handled )
				return;

			if ( this.MaskEditor.IsInputKey( e.KeyData ) )
				this.EditorOwnerInfo.RaiseKeyDown( e );
		}

		#endregion OnKeyDown

		#region OnKeyUp

		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyUp(e);
			
			if ( e.Handled )
				return;
			
			if ( this.MaskEditor.IsInputKey( e.KeyData ) )
				this.EditorOwnerInfo.RaiseKeyUp( e );
		}

		#endregion OnKeyUp

		#region OnKeyPress
		protected override void OnKeyPress( KeyPressEventArgs e )
		{
			base.OnKeyPress( e );
        
			if ( e.Handled )
				return;

			this.EditorOwnerInfo.RaiseKeyPress( e );
		}
		#endregion OnKeyPress
		
		#region IsInputChar

		/// <summary>
		/// Determines whether the character is an input character that your control recognizes.
		/// </summary>
        protected override bool IsInputChar(char charCode)
        {
			// Characters typed with the Alt key are not treated as input characters.
			if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
				return false;

			return true;
		}
		#endregion IsInputChar

		#region IsInputKey
		/// <summary>
		/// Returns a value indicating whether the specified key is a regular input key.
		/// </summary>
		/// <param name="keyData">One of the Keys values.</param>
		/// <returns>true if the specified key is a regular input key; otherwise, false.</returns>
        protected override bool IsInputKey(Keys keyData)
        {
			return this.MaskEditor.IsInputKey( keyData );
		}
		#endregion IsInputKey

		#region InsertMode

        /// <summary>
        /// Determines whether the control is in Insert or Overtype mode.
        /// </summary>      
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool InsertMode
        {
            get
            {
                return this.MaskEditor.InsertMode;
            }
			set
			{
				this.MaskEditor.InsertMode = value;

				this.NotifyPropChange( PropertyIds.InsertMode );
			}
        }
		#endregion InsertMode

		#region UI Element for Embedding

		/// <summary>
		/// For internal use only. This is so subclasses can update this property to return their own specific UIElement.
		/// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override Infragistics.Win.ControlUIElementBase ControlUIElement
		{
            get
			{
				// The control element is created on first access, with the control's bounds.
				// UIElement returns the field without creating it, so it can be null.
				if ( this.element == null )
				{
					this.element = new MaskedEditControlUIElement( this );
                    this.element.Rect = this.Bounds;
				}

				return element;
			}
		}

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Infragistics.Win.ControlUIElementBase UIElement
		{
			get 
			{
				return this.element;
			}
		}
		#endregion //UI Element for Embedding

		#region IsInitialized
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsInitialized
		{
			// If the ControlElement and Sections are not null then the control has been
			// initialized
			get{ return null != this.UIElement &&
						null != this.Sections &&
						this.Sections.Count > 0; }
		}
		#endregion IsInitialized

		#region SelectedText / Delete / Cut / Paste / SelectAll

		#region SelectionStart

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectionStart
		{
			get
			{
				return this.MaskEditor.SelectionStart;
			}
			set
			{
				// Any real change of selection made through code cancels the pending select-all on
				// the next focus.
				if ( this.MaskEditor.SelectionStart != value )
					this.selectAllInGotFocus = false;

				this.MaskEditor.SelectionStart = value;
			}
		}

		#endregion SelectionStart

		#region SelectionLength

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectionLength
		{
			get
			{
				return this.MaskEditor.SelectionLength;
			}
			set
			{
				if ( this.MaskEditor.SelectionLength != value )
					this.selectAllInGotFocus = false;

				this.MaskEditor.SelectionLength = value;
			}
		}

		#endregion SelectionLength
        
		#region Delete

		public virtual bool Delete()
		{
			return this.MaskEditor.Delete();
		}

		#endregion Delete

		#region Cut

		public void Cut()
		{
			this.PerformAction( MaskedEditAction.Cut, false, false );
		}

		#endregion Cut

		#region Paste

		public void Paste()
		{
			this.PerformAction( MaskedEditAction.Paste, false, false );
		}

		#endregion Paste

		#region SelectAll

		public void SelectAll()
		{
			this.MaskEditor.SelectAll( );
		}

		#endregion SelectAll

		#region Select

		public void Select( int start, int length )
		{
			this.SelectionStart	= start;
			this.SelectionLength = length;
		}

		#endregion Select

		#region Copy

		public void Copy()
		{
			this.PerformAction( MaskedEditAction.Copy, false, false );
		}

		#endregion Copy

		#region SelectedText

		/// <summary>
		/// Returns or sets a string that represents the currently selected text in the control. 
		/// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SelectedText
		{
			get
			{
				return this.MaskEditor.SelectedText;
			}
			set
			{
				this.MaskEditor.SelectedText = value;
				this.NotifyPropChange( PropertyIds.SelectedText );
			}
		}

		#endregion SelectedText
		#endregion //SelectedText / Delete / Cut / Paste / SelectAll

		protected override System.Drawing.Size DefaultSize
		{
			get
			{ 
				// The default width is 100 pixels, and the default height is the editor's ideal
				// height.
				return new Size( 100, this.IdealHeight );
			}
		}

		#region SetIdealHeight

		private void SetIdealHeight()
		{
			if ( this.AutoSize )
				this.Height	= this.IdealHeight;
        }

		#endregion SetIdealHeight

		#region AutoSize

        [LocalizedCategory("LC_Behavior")]
        [Browsable(true)]
        [DefaultValue(true)]
		[LocalizedDescription("LD_UltraMaskedEdit_P_AutoSize")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override bool AutoSize
        {
            get
            {
				return this.autoSize;
            }
            set
            {
                if ( value != this.autoSize )
                {
					this.autoSize = value;

                    if ( value )
                    {
						// FixedHeight stops layout from stretching the control vertically while
						// auto-sizing. The current height is kept so it can be restored when
						// auto-size is turned off.
						this.SetStyle( ControlStyles.FixedHeight, true );
						this.NonAutoSizeHeight = this.Height;
						this.Height = this.IdealHeight;
                    }
                    else
					{
						this.SetStyle( ControlStyles.FixedHeight, false );
						this.Height = this.NonAutoSizeHeight;
					}


					this.NotifyPropChange( PropertyIds.AutoSize );
					this.OnAutoSizeChanged( EventArgs.Empty );
                }
            }
        }

        public bool ShouldSerializeAutoSize()
        {
			return !this.autoSize;
        }

        public bool ResetAutoSize()
        {
			// Assigns the field directly, so FixedHeight, the height and the notifications are
			// left unchanged.
			return this.autoSize = true;
        }

		#endregion AutoSize

		#region IdealHeight

		private int IdealHeight
		{
			get
			{
				// Measures the editor through the owner. With zooming, the height is scaled and
				// rounded; height 20 at zoom 1.25 gives 25.
				Size newSize = this.MaskEditor.GetSize( this.EditorOwnerInfo, null, true, false, true );

				if ( this.SupportsZooming )
				{
					newSize.Height = (int)System.Math.Round( newSize.Height * this.ZoomFactor );
				}
				return newSize.Height;
			}
		}
		#endregion IdealHeight

		#region SectionPropChanged

		internal void SectionPropChanged( PropChangeInfo info  )
		{
			this.SetIdealHeight();

            if ( this.UIElement != null )
				this.UIElement.DirtyChildElements();
		}

		#region OnSubObjectPropChanged

		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{ 
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged);			
			
				return this.subObjectPropChangeHandler;
			}
		}


		internal void OnSubObjectPropChanged(PropChangeInfo info)
		{
        	this.SetIdealHeight();

            if ( this.UIElement != null )
                this.UIElement.DirtyChildElements();

			PropertyIds prop;
        
			// Change notifications are routed by source. Only the main appearance re-syncs
			// BackColor, and sources that are not recognized are ignored after the refresh above.
			if ( this.HasAppearance && info.Source == this.appearanceHolder.RootAppearance )
			{
				prop = PropertyIds.Appearance;
                this.SyncBackColor();
			}
			else if ( this.HasMaskLiteralsAppearance && info.Source == this.maskLiteralsAppearanceHolder.RootAppearance )
			{
				prop = PropertyIds.MaskLiteralsAppearance;
			}
			else if ( this.HasPromptCharacterAppearance && info.Source == this.promptCharacterAppearanceHolder.RootAppearance )
			{
				prop = PropertyIds.PromptCharacterAppearance;
			}
			else if (info.Source == this.Sections)
				prop = PropertyIds.Sections;
			// Handle settings changed to spin button interval settings
			else if ( this.spinButtonIntervalSettings != null && info.Source == this.spinButtonIntervalSettings )
			{
                // Use the InitializeFrom method instead of directly setting the SpinButtonIntervalSettings instance.
                //
				this.MaskEditor.SpinButtonIntervalSettings.InitializeFrom( this.spinButtonIntervalSettings );


				if ( this.HasExternalEditor ) 
				{
                    ((EditorWithMask)this.ExternalEditor).SpinButtonIntervalSettings.InitializeFrom(this.spinButtonIntervalSettings); 
				}


				prop = PropertyIds.SpinButtonIntervalSettings;
			}
			else
				return;
        
			this.NotifyPropChange( prop, info );
		}
		#endregion OnSubObjectPropChanged

		#endregion SectionPropChanged

		#region OnFontChanged

		protected override void OnFontChanged( EventArgs e )
		{
			base.OnFontChanged( e );
			
			this.SetIdealHeight();
		}

		#endregion OnFontChanged

		#region Modifying IDE Display

		#region AboutBox

		[ EditorBrowsable(EditorBrowsableState.Never)
        , LocalizedDescription("LD_UltraMaskedEdit_P_About")
        , LocalizedCategory("LC_Design")
        , ParenthesizePropertyName(true)
        , DesignOnly(true)
        , DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) 
        , Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]

        public object About{ get{ return null; } }

		#endregion AboutBox

		#endregion Modifying IDE Display

        UltraLicense IUltraLicensedComponent.License
		{
			get{ return this.license; }
		}

		#region OnResize

		protected override void OnResize(EventArgs e)
		{
			// The height is pinned before the base resize runs. The element is then sized to the
			// client area, not to the bounds.
			this.SetIdealHeight();
			base.OnResize (e);

            if ( this.element != null )
                this.element.Rect = this.ClientRectangle;
		}

		#endregion OnResize

		#region OnValidating

		protected override void OnValidating(CancelEventArgs e)
		{
			// A pending refocus means the user is still being sent back to this control, so
			// validation is cancelled and the timer is stopped so it does not fire afterwards.
			if ( this.lostFocusTimer != null && this.lostFocusTimer.Enabled )
			{
				if ( this.lostFocusTimer != null )
				{
					if ( this == maskedEditCurrentlyBeingValidated )
						maskedEditCurrentlyBeingValidated = null;

					this.lostFocusTimer.Stop();
				}

				e.Cancel = true;
				return;
			}

			// If the control isn't initialized then skip input validation
			if ( this.IsInitialized &&
				!this.IsFullyInput )
			{
				string failureMessage = this.GetValidationFailureMessage( );
				MaskValidationErrorEventArgs args = this.ValidationFailedHelper( failureMessage );

				// RetainFocus cancels validation, so focus stays on the control.
				if ( args.RetainFocus )
				{
					e.Cancel = true;
					return;
				}
			}			
            
			base.OnValidating(e);
		}

		#endregion OnValidating

		#region MinValue

        /// <summary>
        /// <p class="body">Returns or sets the minimum value that can be assigned when <b>EditAs</b> is set to Integer, Currency, Float or Double.</p>
        /// </summary>
		[Editor(typeof(Infragistics.Shared.PrimitiveTypeUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LDR_MinValue")]
		[TypeConverter(typeof(Infragistics.Shared.PrimitiveTypeConverter))]
		public object MinValue
		{
			get
			{
				return this.minValue;
			}
			set
			{
				if ( this.minValue != value )
				{
					// Reference comparison on boxed objects, so assigning an equal but separately
					// boxed number still counts as a change and raises the property notification.
					this.minValue = value;
					this.NotifyPropChange( PropertyIds.MinValue );
				}
			}
		}
		#endregion MinValue
		
		#region MaxValue
        /// <summary>
        /// <p class="body">Returns or sets the maximum value that can be assigned when <b>EditAs</b> is set to Integer, Currency, Float or Double.</p>
        /// </summary>
		[Editor(typeof(Infragistics.Shared.PrimitiveTypeUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LDR_MaxValue")]
		[TypeConverter(typeof(Infragistics.Shared.PrimitiveTypeConverter))]
		public object MaxValue
		{
			get
			{
				return this.maxValue;
			}
			set
			{
				if ( this.maxValue != value )
				{
					this.maxValue = value;
					this.NotifyPropChange( PropertyIds.MaxValue );
				}
			}
		}
		#endregion MaxValue

		#region ShouldSerialize and Reset for Min/MaxValue
		
        public bool ShouldSerializeMinValue()
		{
			return (null != this.minValue );
		}

        public bool ShouldSerializeMaxValue()
		{
			return ( null != this.maxValue );
		}
        public void ResetMinValue()
        {
            this.MinValue = null;
        }

        public void ResetMaxValue()
        {
            this.MaxValue = null;
        }

		#endregion //ShouldSerialize and Reset for Min/MaxValue

        internal bool IsShowingNullText
        {
            get
            {
                if( this.UIElement != null )
                {
                    // Returns true whenever no edit element is present, and that includes the case
                    // where the control element does not exist yet.
                    EmbeddableUIElementBase uiElement = (EmbeddableUIElementBase)this.UIElement.GetDescendant( typeof( Infragistics.Win.EditorWithMaskEmbeddableUIElement ) );
                    
                    if ( uiElement != null )
                        return false;
                }

                return true;
            }
        }

		#region OnMouseDown
        // Focus the control when the null text is showing so that it enters edit mode.
        // 
		protected override void OnMouseDown( MouseEventArgs e )
		{
			try
			{
				// Set a flag to indicate that we are inside OnMouseDown.
				// 
				this.inMouseDown = true;

				if ( this.IsShowingNullText )
				{
					base.OnMouseDown( e );

					// Focus the control which will cause the control to get into edit mode. This is
					// necessary so we can get new caret positions.
					//
					this.Focus( );

					if ( null != this.UIElement )
						this.UIElement.DirtyChildElements( );

					return;
				}

				base.OnMouseDown (e);
			}
			finally
			{
				// Reset the flag now that we are leaving OnMouseDown.
				// 
				this.inMouseDown = false;
			}
		}
		#endregion OnMouseDown

        /// <summary>
        /// Called when control loses focus.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            // When control looses focus, redirty the element so text is redrawn.
            //
            if ( null != this.UIElement )
                this.UIElement.DirtyChildElements( );
        }

        /// <summary>
        /// Called when control gets focus.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
		{
			// Leaving the null text for the edit element also puts the caret at the start.
			if ( this.IsShowingNullText )
			{
				if ( null != this.UIElement )
					this.UIElement.DirtyChildElements( true );

				this.SelectionStart = 0;
			}
			
			base.OnGotFocus( e );
		}

		internal bool ThemesBeingUsed
		{
			get
			{
                return this.UseOsThemesResolved && XPThemes.ThemesSupported && XPThemes.IsThemeActive && XPThemes.AppControlsThemeThemed;			
			}
		}

        #region IEditorWithText Members
        
        protected override EmbeddableEditorButtonBase InternalEditor
        {
            get
            {
                return this.MaskEditor;
            }
        }

        protected override bool HasInternalEditor
        {
            get
            {
                return null != this.internalEditor;
            }
        }

        protected override EmbeddableEditorButtonBase ExternalEditor
        {
            get
            {
                return this.Editor as EmbeddableEditorButtonBase;
            }
        }

        protected override bool HasExternalEditor
        {
            get
            {
                return null != this.externalEditor;
            }
        }

        protected override Infragistics.Win.EmbeddableEditorOwnerBase EditorOwner
        {
            get
            {
                return this.EditorOwnerInfo;
            }
        }

        #endregion

        #region IEditType Members

		System.Type IEditType.EditType
		{
			get
			{
				return this.GetDataType();
			}
		}

        #endregion

		#region TabNavigation Property

		/// <summary>
		/// Determines whether <see cref="UltraMaskedEdit"/> should be included in tab navigation (i.e. act as a tabstop).
		/// </summary>
		[LocalizedDescription("LD_UltraMaskedEdit_P_TabNavigation")]
        [LocalizedCategory("LC_Behavior")]
		public MaskedEditTabNavigation TabNavigation
		{
			get
			{
				return this.tabNavigation;
			}
			set
			{
				if ( this.tabNavigation != value )
				{
					this.tabNavigation = value;

					if ( this.HasInternalEditor )
						this.internalEditor.TabNavigation = value;

					this.NotifyPropChange( PropertyIds.TabNavigation );
				}
			}
		}

        /// <summary>
        /// Resets the tab navigation to default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetTabNavigation( )
		{
			this.TabNavigation = this.DefaultTabNavigation;
		}

		/// <summary>
		/// Indicates if the TabNavigation property should be persisted.
		/// </summary>
        /// <returns>True if the TabNavigation property should be persisted.</returns>
        protected bool ShouldSerializeTabNavigation()
		{
			return this.TabNavigation != this.DefaultTabNavigation;
		}

		#endregion // TabNavigation Property
		
		#region DefaultTabNavigation

		/// <summary>
		/// Gets the Default tab navigation for the control.
		/// </summary>
		virtual protected MaskedEditTabNavigation DefaultTabNavigation
		{
			get
			{
				// The plain masked edit tabs through its sections by default.
				return MaskedEditTabNavigation.NextSection;
			}
		}

		#endregion // DefaultTabNavigation
		#region SupportsEditorWithMask

		/// <summary>
		/// Gets a value indicating whether this control instance supports a new EditorWithMask
		/// internal editor.
		/// </summary>
        /// <remarks>
        /// Always returns true.
        /// </remarks>
        protected override bool SupportsEditorWithMask
		{
			get
			{
				return true;
			}
		}

		#endregion // SupportsEditorWithMask

		#region SelectAllBehavior

		/// <summary>
		/// Returns / Sets a value determining what happens when the SelectAll method is called
		/// - either all characters are selected or just the characters the user has entered.
		/// </summary>
        [LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraMaskedEdit_P_SelectAllBehavior")]
		public MaskSelectAllBehavior SelectAllBehavior
		{
			get
			{
				return this.MaskEditor.SelectAllBehavior;
			}
			set
			{
				if ( null != this.externalEditor )
					this.externalEditor.SelectAllBehavior = value;

				if ( value != this.MaskEditor.SelectAllBehavior)
				{
					this.MaskEditor.SelectAllBehavior = value;
					this.NotifyPropChange( PropertyIds.SelectAllBehavior );
				}
			}
		}

		/// <summary>
		/// Indicates if the SelectAllBehavior property should be persisted.
		/// </summary>
        /// <returns>True if the SelectAllBehavior property should be persisted.</returns>
        public bool ShouldSerializeSelectAllBehavior()
        {
			// Reports false until the internal editor exists, so that serialization does not
			// create the editor.
			return (null != this.internalEditor) && (MaskSelectAllBehavior.SelectAllCharacters != this.SelectAllBehavior);
        }

		/// <summary>
		/// Resets the SelectAllBehavior property to default.
		/// </summary>
        public void ResetSelectAllBehavior()
        {
			this.SelectAllBehavior = MaskSelectAllBehavior.SelectAllCharacters;
        }

		#endregion // SelectAllBehavior

		#region CreateComponentRole

		/// <summary>
        /// Creates the <see cref="ComponentRole"/> object neeed by the control.
		/// </summary>
		/// <returns></returns>
		protected override AppStyling.ComponentRole CreateComponentRole()
		{
            // Invoke the UltraControlRole ctor which also takes the name of the control.
			AppStyling.UltraControlRole role = new AppStyling.UltraControlRole( this, "UltraMaskedEdit" );
			// The property cache keeps three entries, one each for spin button style, display
			// style and border style.
			role.PropertiesCacheCount = 3;

			return role;
		}

        #endregion // CreateComponentRole

		#region AutoFillDate Property

		/// <summary>
		/// Gets or sets a flag controlling whether missing portions of a DateTime value will be
		/// 'auto filled' based on the current date.
		/// </summary>
		[LocalizedDescription("LD_UltraMaskedEdit_P_AutoFillDate"), LocalizedCategory("LC_Behavior")]
		public AutoFillDate AutoFillDate
		{
			get
			{
				return this.MaskEditor.AutoFillDate;
			}
			set
			{
				if (this.MaskEditor.AutoFillDate != value)
				{
					// Validation only runs when the value differs, so assigning the current value
					// again never throws.
					if (!Enum.IsDefined(typeof(AutoFillDate), value))
						throw new InvalidEnumArgumentException("AutoFillDate", (int)value, typeof(AutoFillDate));

					this.MaskEditor.AutoFillDate = value;

					if (null != this.externalEditor)
						this.externalEditor.AutoFillDate = value;
				}
			}
		}

		/// <summary>
		/// Indicates if the AutoFillDate property should be persisted.
		/// </summary>
        /// <returns>True if the AutoFillDate property should be persisted.</returns>
        protected bool ShouldSerializeAutoFillDate()
		{
			return this.AutoFillDate != DEFAULT_AUTOFILL_DATE;
		}

		/// <summary>
		/// Resets the AutoFillDate property to default.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAutoFillDate()
		{
			this.AutoFillDate = DEFAULT_AUTOFILL_DATE;
		}

		#endregion // AutoFillDate Property

		#region BackColor


        // adjust to sync with the appearance backcolor
        //
		private void SyncBackColor()
		{
			base.BackColor = Infragistics.Win.Utilities.ResolveControlBackColor( 
				StyleUtils.GetRole( this, "UltraMaskedEdit" ),
				StyleUtils.GetResolutionOrder( this ),
                this.HasAppearance ? this.Appearance : null,
                this.backColorInternal);
		}
		#endregion BackColor
        
        #region BackColorInternal Property

        /// <summary>
        /// Gets or sets the internal back color value for the object
        /// </summary>
        /// <remarks>
        /// <p class="body">This property is intended for use by the Infragistics development teams and should generally not be used by applications.</p>
        /// </remarks>
        [ EditorBrowsable(EditorBrowsableState.Never)
        , Browsable(false)
        , DefaultValue(typeof(System.Drawing.Color), "")
        , DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        ]
		public Color BackColorInternal
		{
			get
			{
				return this.backColorInternal;
			}
			set
			{
				if ( value != this.backColorInternal )
				{
					this.backColorInternal = value;
					this.SyncBackColor();
				}
			}
		}
        #endregion //BackColorInternal Property			

		private Color backColorInternal = Color.Empty;

        #region SpinIncrement

        /// <summary>
        /// Indicates or sets the amount that the value is incremented or decremented 
        /// when user invokes the built-in edit field spin buttons.
        /// </summary>
        [LocalizedDescription("LD_UltraMaskedEdit_P_SpinWrap")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(null)]
        [TypeConverter(typeof(Infragistics.Shared.PrimitiveTypeConverter))]
        [Editor(typeof(Infragistics.Win.UltraWinMaskedEdit.SpinIncrementUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public object SpinIncrement
        {
            get
            {
                return this.MaskEditor.SpinIncrement;
            }
            set
            {
                EditorWithMask editor = this.MaskEditor;

                if ( value != editor.SpinIncrement )
                {
                    editor.SpinIncrement = value;

					if ( this.HasExternalEditor )
						((EditorWithMask)this.Editor).SpinIncrement = value;

					this.NotifyPropChange( PropertyIds.SpinIncrement );
                }
            }
        }

        #endregion // SpinIncrement

        #region GetValidationFailureMessage

        /// <summary>
        /// A value that fails to parse gives the exception text after a newline. An incomplete mask
        /// gives only the base message. Valid, complete input gives null.
        /// </summary>
        private string GetValidationFailureMessage( ) 
		{
			string failureMessage = null;
			bool validValue = true;

			try
			{
				object val = this.MaskEditor.Value;
			}
			catch ( Exception exception )
			{
				validValue = false;
				failureMessage = SR.GetString( "LDR_InvalidTextForMask" ) + "\n" + exception.Message;
			}

			if ( validValue && !this.IsFullyInput )
			{
				validValue = false;
				failureMessage = SR.GetString( "LDR_InvalidTextForMask" ) ;
			}

			return failureMessage;
		}
	
		#endregion GetValidationFailureMessage

        #region ValidationFailedHelper

        private MaskValidationErrorEventArgs ValidationFailedHelper( string failureMessage )
		{ 
			MaskValidationErrorEventArgs args = new MaskValidationErrorEventArgs( failureMessage );

			this.OnMaskValidationError( args );

			if ( args.Beep )
				this.Beep();
            
			// Revert restores the cached Value when there is one, and otherwise the cached Text.
			// When neither is cached, the current content stays.
			if ( args.Revert ) 
			{
				if ( null != this.origData ) 
				{
					this.Value = this.origData;
				}
				else if ( null != this.origText ) 
				{
					this.Text = this.origText;
				}
			}

			return args;
		}
		#endregion ValidationFailedHelper

        #region OnHandleCreated

        /// <summary>
        /// Creates the subclasser when the handle is created afresh (not recreated).
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            // The subclasser is attached once, when the handle is first created. During handle
            // recreation it is not attached again.
            if ( !this.RecreatingHandle )
                this.CreateSubclasser();

            base.OnHandleCreated (e);
        }

        #endregion // OnHandleCreated
        
        #region CreateSubclasser

        private void CreateSubclasser()
        {
            try
            {
                // Subclassing needs the unmanaged-code permission. When that permission is
                // missing, the control works without the edit-message support.
                SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);

                if (Infragistics.Win.Utilities.CanAssert) 
                    sp.Assert();

                this.CreateSubclasserUnsafe();
            }
            catch (SecurityException)
            {
            }
        }
        #endregion //CreateSubclasser

        #region CreateSubclasserUnsafe

        private void CreateSubclasserUnsafe()
        {
            this.nativeWindow = new UltraMaskedEditNativeWindow( this );
        }
        #endregion //CreateSubclasserUnsafe

        #region GetPreferredSize

		/// <summary>
		/// Retrieves the size of a rectangular area into which a control can be fitted.
		/// </summary>
		/// <param name="proposedSize">The custom-sized area for a control.</param>
		/// <returns>An ordered pair of type Size representing the width and height of a rectangle.</returns>
		public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize)
		{
			// set defaults for the size constriants
			bool constrainWidth = true;
			bool constrainHeight = true;

			// A size of 0 or 1 means the dimension is unconstrained.
			//
			if ( proposedSize.Width == 0 || proposedSize.Width == 1 )
			{
				// use the maximum size
				proposedSize.Width = 2000000000;  
				constrainWidth = false;
			}

			if ( proposedSize.Height == 0 || proposedSize.Height == 1 )
			{
				// use the maximum size
				proposedSize.Height = 2000000000;  
				constrainHeight = false;
			}

            this.ApplyBoundsConstraints( ref proposedSize );

			Size result = proposedSize;

			Control parentControl = Utilities.GetParent( this );

			// if we need to constrain the width or we're being displayed on a toolstrip,
			// use the existing width
            //
			if ( !constrainWidth || parentControl is System.Windows.Forms.ToolStrip || parentControl is System.Windows.Forms.ToolStripOverflow )
				result.Width = this.Width;

			// Under auto-size, the measured height caps the result. Without auto-size, an
			// unconstrained height keeps the current height.
			if ( this.ShouldAutoSizeHeight( out int nHeight ) )
				result.Height = Math.Min( result.Height, nHeight );
			else if ( !constrainHeight )
				result.Height = this.Height;

			// Constraints are applied again because the width and height may have been replaced
			// after the first pass.
			this.ApplyBoundsConstraints( ref result );
			return result;
        }

        internal virtual bool ShouldAutoSizeHeight( out int height )
        {
            height = 0;
            if (!this.AutoSize)
            {
                return false;
            }
            Font font = this.Font;
            Font fontToDispose = null;
            if (this.HasAppearance && this.Appearance.HasFontData)
            {
                fontToDispose = this.Appearance.CreateFont(font);
                if (fontToDispose != null)
                {
                    font = fontToDispose;
                }
            }
            int imageHeight = 0;
            Image image = this.HasAppearance ? this.Appearance.GetImage(this.ImageList) : null;
            if (image != null)
            {
                imageHeight = image.Height + 2;
            }
            Graphics graphics = this.EditorOwner.GetCachedGraphics(this);
            try
            {
                // "Wj" measures the full ascender and descender height. Four pixels are added, the
                // result is raised to at least the image height plus 2, and the border widths are
                // added. For example, text height 15 gives 19, and with 2 + 2 pixel borders it
                // gives 23.
                height = Infragistics.Win.DrawUtility.MeasureString(graphics, "Wj", font).ToSize().Height; // measure ascenders and descenders
                height = height + 4;
                height = Math.Max(height, imageHeight);
                UIElementBorderWidths borderWidths = Infragistics.Win.DrawUtility.CalculateBorderWidths(this.BorderStyleResolved, Border3DSide.All, this.element);
                height = height + (borderWidths.Bottom + borderWidths.Top);
                // check for minimum touch height
                bool touchMetrics = Infragistics.Win.Touch.TouchProviderManager.AreTouchMetricsEnabled(this);
                if (touchMetrics)
                {
                    // With touch metrics enabled, the height is raised to the editor's
                    // touch-friendly minimum.
                    int touchHeight = this.InternalEditor.GetMinimumTouchFriendlyHeight(this.EditorOwner, (object)null);
                    height = Math.Max(height, touchHeight);
                }
            }
            finally
            {
                // Only a font created from the appearance is disposed here; the control's own Font
                // is left alone.
                if (fontToDispose != null)
                {
                    fontToDispose.Dispose();
                }
                this.EditorOwner.ReleaseCachedGraphics(graphics);
            }
            return true;
        }

		private void ApplyBoundsConstraints( ref Size proposedSize )
		{
			Size minSize = this.MinimumSize;
			Size maxSize = this.MaximumSize;

			// A maximum of 0 means no limit. The minimum is applied last, so it wins when the two
			// conflict.
			if ( maxSize.Width == 0)
				maxSize.Width = int.MaxValue;

			if (maxSize.Height == 0)
				maxSize.Height = int.MaxValue;

			proposedSize.Width = Math.Max(minSize.Width, Math.Min(proposedSize.Width, maxSize.Width));
			proposedSize.Height = Math.Max(minSize.Height, Math.Min(proposedSize.Height, maxSize.Height));
		}

		#endregion // GetPreferredSize

        #region AutoSizeControl
        // Sets the height of the control according to the AutoSize setting.
        //
        internal void AutoSizeControl()
        {
            if ( this.autoSize )
                this.SetIdealHeight();
            else
                this.Height = this.NonAutoSizeHeight;
        }
        #endregion AutoSizeControl

        #region NonAutoSizeHeight

        /// <summary>
        /// Specifies the height of the control when AutoSize is set to false.
        /// </summary>
		[LocalizedDescription("LD_UltraCalendarCombo_P_NonAutoSizeHeight")]
        [Browsable( false )]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public int NonAutoSizeHeight
		{
			get
			{
				return this.nonAutoSizeHeight;
			}
			set
			{
				if ( value < 0 )
					throw new System.ArgumentOutOfRangeException( );
			
				this.nonAutoSizeHeight = value;

                this.NotifyPropChange( PropertyIds.NonAutoSizeHeight );
			}
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeNonAutoSizeHeight()
		{
			// Always serialized, so the height the user designed survives while AutoSize is on.
			return true;
		}

		#endregion NonAutoSizeHeight

        #region OnTouchProviderRegistrationChanged

        protected override void OnTouchProviderRegistrationChanged(Win.Touch.ITouchProvider touchProvider, int touchProviderListVersion)
		{
            // The touch metrics are passed on to both editors. Reading Editor creates the clone if
            // it does not exist yet.
            this.AutoSizeControl();

			bool areTouchMetricsEnabled = Win.Touch.TouchProviderManager.AreTouchMetricsEnabled( this );
			this.InternalEditor.OnTouchMetricsChanged( areTouchMetricsEnabled );
			this.Editor.OnTouchMetricsChanged( areTouchMetricsEnabled );

            base.OnTouchProviderRegistrationChanged(touchProvider, touchProviderListVersion);
		}

        protected override void OnTouchProviderStateChange(bool invalidate)
		{			
			bool areTouchMetricsEnabled = Win.Touch.TouchProviderManager.AreTouchMetricsEnabled( this );
            this.InternalEditor.OnTouchMetricsChanged( areTouchMetricsEnabled );
            this.Editor.OnTouchMetricsChanged( areTouchMetricsEnabled );

            // Invoke the base call to allow the touch provider to dirty metrics for its regions.
            base.OnTouchProviderStateChange(invalidate);

			// reset the height of the control to account for the resize of this
			// control relative to the TouchMetrics mode
            this.AutoSizeControl();
		}
        #endregion OnTouchProviderRegistrationChanged

        #region SSCL

        /// <summary>
        /// SpinButton height and width settings for incremental changes when using SpinButtons incrementing controls.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_UltraNumericEditorBase_P_SpinButtonIntervalSettings")]
        [LocalizedCategory("LC_Behavior")]
        public SpinButtonIntervalSettings SpinButtonIntervalSettings
        {
            get
            {
                if ( null == this.spinButtonIntervalSettings )
                {
                    this.spinButtonIntervalSettings = new SpinButtonIntervalSettings( );
                    // The settings object is created lazily and is owned by the control. Its
                    // changes are pushed into the editors through OnSubObjectPropChanged.
                    this.spinButtonIntervalSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
                }

                return this.spinButtonIntervalSettings;
            }
        }

        /// <summary>
        /// Indicates if the SpinButtonIntervalSettings property should be persisted.
        /// </summary>
        protected bool ShouldSerializeSpinButtonIntervalSettings( )
        {
            return null != this.spinButtonIntervalSettings && this.spinButtonIntervalSettings.ShouldSerialize( );
        }

        
		/// <summary>
		/// Resets SpinButtonIntervalSettings to default.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSpinButtonIntervalSettings()
        {
            if ( null != this.spinButtonIntervalSettings )
                this.spinButtonIntervalSettings.Reset( );
        }
        #endregion
	}

}
