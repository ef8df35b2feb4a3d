using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using System.Globalization;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Class used to share information with an EmbeddableEditor
	/// </summary>
	/// <seealso cref="EmbeddableEditorBase"/>
	/// <seealso cref="EditorWithTextEmbeddableUIElement"/>
	/// <seealso cref="EditorUIElement"/>
	/// <seealso cref="EmbeddableEditorOwnerBase"/>
	/// <seealso cref="EmbeddableEditorOwnerBase"/>
    internal class MaskedEditEmbeddableEditorOwner : EditorButtonControlBase.EditorButtonOwnerInfo
    {
        private UltraMaskedEdit maskedEditControl;



        internal MaskedEditEmbeddableEditorOwner(UltraMaskedEdit maskedEditControl)
            : base(maskedEditControl)
        {
            // A null control is rejected with a NullReferenceException and a localized message.
            // The base constructor has already received the argument before this check runs.
            if (maskedEditControl == null)
                throw new NullReferenceException(SR.GetString("LE_V2_Exception_40"));

            this.maskedEditControl = maskedEditControl;
        }

        internal UltraMaskedEdit MaskedEdit { get { return this.maskedEditControl; } }

        #region Base class overrides

		#region GetDataType
		/// <summary>
		/// Called when the object is first initialized to obtain the data type of the
		/// value being edited.
		/// </summary>
		/// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
		/// <returns></returns>
		/// <seealso cref="EmbeddableEditorOwnerBase.GetDataType"/>
		public override Type GetDataType( object ownerContext )
		{
			return this.MaskedEdit.GetDataType( );
		}
		#endregion //GetDataType	

		#region GetFormatInfo
		/// <summary>
		/// Gets the format information (including the format string and the context) to apply when converting 
		/// the data from the value to text for display purposes.
		/// </summary>
		/// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
		/// <param name="format">The format string to apply to the value (e.g. "#0.00")</param>
		/// <param name="provider">The format provider that provides the appropriate context.</param>
		/// <seealso cref="EmbeddableEditorOwnerBase.GetFormatInfo"/>
		public override void GetFormatInfo(
			object ownerContext,
			out string format,
			out IFormatProvider provider )
		{
			format = this.MaskedEdit.FormatString;
			// The control's CultureInfo is used as the provider, so the same value can display
			// differently under a different culture.
			provider = this.MaskedEdit.CultureInfo;
		}
		#endregion //GetFormatInfo
		
		#region GetPadding
		/// <summary>
		/// Obtains the padding that should be used between the edit area and the border of the editor
		/// </summary>
		/// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
		/// <param name="padding">Size where x specifices the left and right padding and the y specifies the top or bottom padding</param>
		/// <returns>True if the owner want to explicitly spcecify the padding.</returns>
		/// <returns>False if the default padding should be used.</returns>
		/// <seealso cref="EmbeddableEditorOwnerBase.GetPadding"/>
		public override bool GetPadding( object ownerContext, out Size padding )
		{
            // The single Padding value is used for both the horizontal and the vertical padding;
            // for example, 2 gives a 2-by-2 padding.
            padding = new Size( this.MaskedEdit.Padding, this.MaskedEdit.Padding );

			// Always true, so the editor never falls back to its default padding.
			return true;
		}
        #endregion //GetPadding		
     
		#region GetValue
        /// <summary>
        /// Returns the non-text based value
        /// </summary>
        /// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
        /// <returns></returns>
        /// <seealso cref="EmbeddableEditorOwnerBase.GetValue"/>
        public override object GetValue(object ownerContext)
        {
            // Hands the editor the control's original value rather than its text.
            return this.MaskedEdit.GetOriginalValue();
        }
        #endregion GetValue

		#region IsNullable
		/// <summary>
		/// Indicates whether a NULL value is allowed.
		/// </summary>
		/// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
		/// <seealso cref="EmbeddableEditorOwnerBase.IsNullable"/>
		public override bool IsNullable( object ownerContext )
		{
			return this.MaskedEdit.Nullable;
		}
		#endregion IsNullable	

        #region ResolveAppearance
        /// <summary>
        /// Allows the owner to supply appearance information (if available) that should be applied to a particular area.
        /// </summary>
        /// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
        /// <param name="appearance">The appearance object to merge with - this is an output parameter - you must modify the instance that is passed in.</param>
        /// <param name="requestedProps">Bitmask of all of the appearance settings that are being requested. This value is updated to remove the flags for the properties that have been resolved.</param>
        /// <param name="area">The <see cref="EmbeddableEditorArea"/> for which the appearance is being requested.</param>
        /// <param name="hotTracking">True if the item is in a hot tracking state.</param>
        /// <param name="customArea">The custom area for which the appearance is needed. This value will only be non-zero length when <see cref="EmbeddableEditorArea.Custom"/> is requested.</param>
        /// <returns>True if any appearance values were resolved.</returns>
        /// <seealso cref="EmbeddableEditorOwnerBase.ResolveAppearance"/>
        /// <remarks>
        /// <para class="body">The MergeWithAppearance should only set properties that are missing from the appearance.</para>
        /// </remarks>
        public override bool ResolveAppearance(object ownerContext,
                                                ref AppearanceData appearance,
                                                ref AppearancePropFlags requestedProps,
                                                EmbeddableEditorArea area,
                                                bool hotTracking,
                                                string customArea)
        {
            switch (area)
            {
                // Any has no statements of its own, so it falls through and shares the EditingArea
                // handling.
                case (EmbeddableEditorArea.Any):

                case (EmbeddableEditorArea.EditingArea):                    
                        this.MaskedEdit.ResolveAppearance(ref appearance, ref requestedProps);
                        // Reports success whether or not any property was actually resolved.
                        return true;

                case (EmbeddableEditorArea.Literal):

                    // Checking the Has flag first means the literals appearance is only read when
                    // it already exists, so it is not created just by being read.
                    if (this.MaskedEdit.HasMaskLiteralsAppearance)
                    {
                        this.MaskedEdit.MaskLiteralsAppearance.MergeData(ref appearance, ref requestedProps);
                    }

                    // Returns true even when no literals appearance exists, so the editor treats
                    // this area as handled.
                    return true;

                case (EmbeddableEditorArea.PromptChar):
                    if (this.MaskedEdit.HasPromptCharacterAppearance)
                    {
                        this.MaskedEdit.PromptCharacterAppearance.MergeData(ref appearance, ref requestedProps);
                    }

                    return true;
            }

            // Only the areas listed above are handled; for every other area, including Custom,
            // false tells the editor nothing was resolved.
            return false;
        }
        #endregion //ResolveAppearance

        #region ShouldDrawFocus
        /// <summary>
        /// Indicates whether the ui should draw the focus indicator treatment.
        /// </summary>
        /// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
        /// <seealso cref="EmbeddableEditorOwnerBase.ShouldDrawFocus"/>
        public override bool ShouldDrawFocus(object ownerContext)
        {
            //For masked edit the focus will be drawn on other element so we should
            //not draw it here.
            return false;
        }
        #endregion // ShouldDrawFocus

		#region IsKeyMapped
		/// <summary>
		/// Indicates whether the specified keystroke is mapped to a specific action.
		/// </summary>
		/// <param name="keyData">Specifies the keydown action.</param>
		/// <param name="element">The embeddable element that is about to process the specific key.</param>
		/// <returns>True if the specified keystroke is mapped to an action and is not to be processed by the element.</returns>
		/// <seealso cref="EmbeddableEditorOwnerBase.IsKeyMapped"/>
		public override bool IsKeyMapped(
			Keys keyData,
			EmbeddableUIElementBase element )
		{
			// No keystroke is claimed by the owner, so the embedded element processes every key
			// itself.
			return false;
		}		
		#endregion //IsKeyMapped

		#region OnEnterEditor
        /// <summary>
		/// Called when an editor along with it's element are first initialized.
		/// </summary>
		/// <param name="editor">The editor that is initializing.</param>
		/// <seealso cref="EmbeddableEditorOwnerBase.OnEnterEditor"/>
		public override void OnEnterEditor( EmbeddableEditorBase editor )
		{
		}
		#endregion //OnEnterEditor

		#region OnLeaveEditor
        /// <summary>
		/// Called when an editor along with it's element are being recycled.
		/// </summary>
		/// <param name="editor">The editor that is being recycled.</param>
		/// <seealso cref="EmbeddableEditorOwnerBase.OnLeaveEditor"/>
		public override void OnLeaveEditor( EmbeddableEditorBase editor )
		{
		}



		#endregion//OnLeaveEditor	

		#endregion Base class overrides

        #region EditorWithMaskOwnerInfoBase overrides

        #region GetImageTransparentColor
        /// <summary>
        /// Method used to determine what color in the image 
        /// is considered to be transparent. This
        /// method is used when editors draw their appearance an and image
        /// is being displayed.
        /// </summary>
        /// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
        /// <returns></returns>
        /// <seealso cref="EmbeddableEditorOwnerBase.GetImageTransparentColor"/>
        public override Color GetImageTransparentColor(object ownerContext)
        {
            return this.MaskedEdit.ImageTransparentColor;
        }
        #endregion  GetImageTransparentColor

        #region GetImageList
        /// <summary>
        /// Indicates if the any ImageList should be used to display image.
        /// </summary>
        /// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
        /// <returns></returns>
        /// <seealso cref="EmbeddableEditorOwnerBase.GetImageList"/>
        public override ImageList GetImageList(object ownerContext)
        {            
            // The image list comes from the control's field; the other members go through
            // MaskedEdit, which returns the same object.
            return this.maskedEditControl.ImageList;
        }		
        #endregion  GetImageList

        #region GetMaskInfo
        /// <summary>
        /// Obtains information about mask mode and mask data.
        /// </summary>
        /// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
        /// <param name="mask">The effective mask.</param>
        /// <param name="dataMode">The mask mode to use when converting from text to data.</param>
        /// <param name="displayMode">The mask mode to use when converting from data to text.</param>
        /// <param name="clipMode">The clip mode to use when converting from text to data.</param>
        /// <returns>True if the owner wants to explicitly specify the mask information.</returns>
        /// <seealso cref="EditorWithMaskOwnerInfoBase.GetMaskInfo"/>
        public override bool GetMaskInfo(
            object ownerContext, 
            out string mask, 
            out MaskMode dataMode, 
            out MaskMode displayMode, 
            out MaskMode clipMode)
        {
            // The resolved mask is used, not the raw InputMask setting.
            mask = this.MaskedEdit.ResolvedInputMask;
            dataMode = this.MaskedEdit.DataMode;
            displayMode = this.MaskedEdit.DisplayMode;
                       
            // Force it to include both literals and prompt characters while in design mode.
            // 
            if ( MaskMode.IncludeBoth != displayMode && this.DesignMode )
                displayMode = MaskMode.IncludeBoth;

            // The clip mode is read after the design-time override and is unaffected by it.
            clipMode = this.MaskedEdit.ClipMode;

            return true; 
        }
        #endregion //GetMaskInfo

		#region GetNullText
		/// <summary>
		/// Obtains the text to display when value is null
		/// </summary>
		/// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
		/// <param name="nullText">The string to display when the value is null.</param>
		/// <returns>False if a NullText is not supported and the nulltext out param value should be ignored.</returns>
		/// <seealso cref="EditorWithMaskOwnerInfoBase.GetNullText"/>
		public override bool GetNullText( object ownerContext, out string nullText )
		{
			// Null text is passed on only when it has been set to a non-default value. Otherwise
			// the editor receives an empty string and false, and uses its own behavior.
			if ( this.MaskedEdit.ShouldSerializeNullText( ) )
			{
				nullText = this.MaskedEdit.NullText;
				return true;
			}

			nullText = string.Empty;
			return false;
		}
		#endregion //GetNullText

		#region GetPadChar
		/// <summary>
		/// Returns the value that is displayed if no data entry has occurred.
		/// </summary>
		/// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
		/// <param name="padChar">The character to use to fill unused positions in the constructed text</param>
		/// <returns>True if the owner want to explicitly spcecify a padchar.</returns>
		/// <seealso cref="EditorWithMaskOwnerInfoBase.GetPadChar"/>
		public override bool GetPadChar( object ownerContext, out char padChar )
		{
			// Always true, so the control's pad char overrides the editor's default, even when it
			// is left at its default value.
			padChar = this.MaskedEdit.PadChar;
			return true;
		}
		#endregion //GetPadChar

		#region GetPromptChar
		/// <summary>
		/// Returns the value that is displayed if no data entry has occurred.
		/// </summary>
		/// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
		/// <param name="promptChar">The character to display in untyped character positions in the edit mask.</param>
		/// <returns>True if the owner want to explicitly spcecify a prompt char.</returns>
		/// <seealso cref="EditorWithMaskOwnerInfoBase.GetPromptChar"/>
		public override bool GetPromptChar( object ownerContext, out char promptChar )
		{
			// Always true, so the control's prompt char is always the one used.
			promptChar = this.MaskedEdit.PromptChar;
			return true;
		}
		#endregion //GetPromptChar

		#region IsReadOnly
        /// <summary>
        /// Gets whether the underlying control is ReadOnly
        /// </summary>
        /// <param name="ownerContext">The contextual state for which this method is being called. For example, when working with UltraGrid cells this context will identify the corresponding UltraGridCell.</param>
        /// <returns>True if the underlying control is ReadOnly</returns>
        public override bool IsReadOnly( object ownerContext )
        {
            return this.MaskedEdit.ReadOnly;
        }
        #endregion //IsReadOnly

        #region GetDisplayStyle
        /// <summary>
        /// Retrieves the user preference for how to display the element
        /// </summary>
        /// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
        /// <returns>The user preference for how to display the element</returns>
        public override EmbeddableElementDisplayStyle GetDisplayStyle(object ownerContext)
        {
            // Passes the resolved display style rather than the raw property value.
            return this.MaskedEdit.DisplayStyleResolved;
        }
        #endregion	// GetDisplayStyle

		#region GetBorderStyle
		/// <summary>
		/// Returns the border style to be used for drawing the element. Class implementing the
		/// EmbeddableEditorOwnerBase can overrride this method so as to return the border style. 
		/// The return value specifies whether or not the border style property was explictly set by the owner.
		/// </summary>
		/// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
		/// <param name="borderStyle">The border style to be used for drawing the elements.</param>
		/// <returns></returns>
		/// <seealso cref="EmbeddableEditorOwnerBase.GetBorderStyle"/>
		public override bool GetBorderStyle( object ownerContext, out UIElementBorderStyle borderStyle )
		{
			// The border is supplied here because the host element's BorderStyle is None.
			borderStyle = this.MaskedEdit.BorderStyleResolved;
			return true;
		}
        #endregion GetBorderStyle

		#region IsHotTrackingEnabled
		/// <summary>
		/// Indicates whether a client element should participate in hot tracking.
		/// </summary>
		/// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
		/// <seealso cref="EditorWithMaskOwnerInfoBase.IsHotTrackingEnabled"/>
		public override bool IsHotTrackingEnabled(object ownerContext)
		{
            // Hot tracking is always on for this control; it is not tied to any setting.
            return true;
		}
		#endregion //IsHotTrackingEnabled

		#region DrawAsActive
		/// <summary>
		/// Determines if an object should be drawn in the active state.
		/// </summary>
		/// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
		/// <seealso cref="EditorWithMaskOwnerInfoBase.DrawAsActive"/>
		public override DefaultableBoolean DrawAsActive(object ownerContext)
		{
            // Only active if ownerContext is the masked edit because the focus
			// is drawn by the "focus" elements for masked editor and not by the
			// regular text editing element.
			if (ownerContext != this.MaskedEdit )
				return DefaultableBoolean.False;

	        // Drawn as active at design time even without focus.
	        if ( this.DesignMode )
		        return DefaultableBoolean.True;

	        // Default, not False, when unfocused, so the editor decides how an inactive control is
	        // drawn.
	        if ( !this.MaskedEdit.Focused )				
				return DefaultableBoolean.Default;

			return DefaultableBoolean.True;
		}
		#endregion //DrawAsActive

		#region GetButtonStyle
		/// <summary>
		/// Returns the user preference for displaying spin buttons
		/// </summary>
		/// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
		/// <param name="buttonStyle">The style of the spin buttons displayed.</param>
		/// <returns>True the method is successful in obtaining the button style, otherwise false.</returns>
		/// <seealso cref="EmbeddableEditorOwnerBase.GetButtonStyle"/>
		public override bool GetButtonStyle(object ownerContext,
			out  UIElementButtonStyle buttonStyle)
		{
			// Always true, so the resolved spin-button style is always used.
			buttonStyle = this.MaskedEdit.SpinButtonStyleResolved;
			return true;
		}
		#endregion GetButtonStyle

		#region GetMinValue

		/// <summary>
		/// Returns the value that can be spun.
		/// </summary>
		/// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
		/// <returns>The minimum value of the spin range.</returns>
		/// <seealso cref="EditorWithMaskOwnerInfoBase.GetMinValue"/>
        public override object GetMinValue(object ownerContext)
        {
            // Min and max are passed through unchecked; the editor applies any ordering or type
            // rules between them.
            return this.MaskedEdit.MinValue;
        }
		#endregion GetMinValue	
		
		#region GetMaxValue

		/// <summary>
		/// Returns the max value of the spin range.
		/// </summary>
		/// <param name="ownerContext">The owner context for the object being edited (e.g. the UltraCalcManager)</param>
		/// <returns>The maximum value of the spin range.</returns>
		/// <seealso cref="EditorWithMaskOwnerInfoBase.GetMaxValue"/>
		public override object GetMaxValue(object ownerContext)
		{
			return this.MaskedEdit.MaxValue;
		}
		#endregion GetMaxValue		

		#endregion EditorWithMaskOwnerInfoBase overrides
    }
}
