// Stand-in for the Infragistics core (Infragistics.Win.EditorWithMask and its mask types): a plain masked
// text editor written from the callers in Infragistics.Win.UltraWinMaskedEdit, not the maker's code. The mask
// is a string of placeholders ('#', '9', 'n' and the date/time letters take a digit; 'a', 'A' a letter or
// digit; '&', 'C' any character; '?', 'L' a letter) and literals ('\' makes the next character a literal).
// The editor keeps one character per placeholder, takes typed characters at the caret and shows the text with
// prompt characters in the empty places.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>Which characters a text of the mask includes besides the entered ones.</summary>
	public enum MaskMode { Raw = 0, IncludeLiterals, IncludePromptChars, IncludeBoth }

	[Flags]
	public enum MaskedEditState { None = 0, InEditMode = 1, InsertMode = 2, HasSelection = 4 }

	public enum MaskedEditAction
	{
		Copy = 0, Cut, Paste, Delete, Backspace, PrevCharacter, NextCharacter, FirstCharacter, LastCharacter,
		PrevSection, NextSection, SelectAll, ToggleInsertMode, Undo,
	}

	public enum MaskedEditTabNavigation { NextControl = 0, NextSection }

	public enum MaskSelectAllBehavior { SelectAllCharacters = 0, SelectEnteredCharacters }

	/// <summary>One position of the mask: a literal or a place for one character.</summary>
	public class DisplayChar
	{
		private readonly char maskChar;
		private readonly bool isEditable;
		internal char? value;

		internal DisplayChar(char maskChar, bool isEditable)
		{
			this.maskChar = maskChar;
			this.isEditable = isEditable;
		}

		public char MaskChar { get { return this.maskChar; } }
		public bool IsEditable { get { return this.isEditable; } }
		public bool HasValue { get { return this.value.HasValue; } }
		public char Char { get { return this.value ?? this.maskChar; } }

		/// <summary>Whether the character may stand in this place.</summary>
		public bool Accepts(char c)
		{
			switch (this.maskChar)
			{
				case '#': return char.IsDigit(c) || c == ' ' || c == '+' || c == '-';
				case '9': case 'n': case 'm': case 'd': case 'y': case 'h': case 's': return char.IsDigit(c);
				case 'a': case 'A': return char.IsLetterOrDigit(c);
				case '?': case 'L': return char.IsLetter(c);
				default: return !char.IsControl(c);
			}
		}
	}

	/// <summary>The positions of a mask.</summary>
	public class DisplayCharsCollection : ReadOnlyCollectionBase
	{
		internal DisplayCharsCollection(IList chars) { this.InnerList.AddRange(chars); }

		public DisplayChar this[int index] { get { return (DisplayChar)this.InnerList[index]; } }
	}

	/// <summary>A run of editable positions between literals.</summary>
	public class Section
	{
		private readonly int start;
		private readonly int length;

		internal Section(int start, int length)
		{
			this.start = start;
			this.length = length;
		}

		public int Start { get { return this.start; } }
		public int Length { get { return this.length; } }
	}

	/// <summary>The sections of a mask.</summary>
	public class SectionsCollection : ReadOnlyCollectionBase
	{
		internal SectionsCollection(IList sections) { this.InnerList.AddRange(sections); }

		public Section this[int index] { get { return (Section)this.InnerList[index]; } }
	}

	/// <summary>The keys that perform the editor's actions.</summary>
	public class KeyActionMappings
	{
		private readonly Hashtable map = new Hashtable();

		public KeyActionMappings()
		{
			this.map[Keys.Left] = MaskedEditAction.PrevCharacter;
			this.map[Keys.Right] = MaskedEditAction.NextCharacter;
			this.map[Keys.Home] = MaskedEditAction.FirstCharacter;
			this.map[Keys.End] = MaskedEditAction.LastCharacter;
			this.map[Keys.Delete] = MaskedEditAction.Delete;
			this.map[Keys.Back] = MaskedEditAction.Backspace;
			this.map[Keys.Insert] = MaskedEditAction.ToggleInsertMode;
			this.map[Keys.Control | Keys.C] = MaskedEditAction.Copy;
			this.map[Keys.Control | Keys.X] = MaskedEditAction.Cut;
			this.map[Keys.Control | Keys.V] = MaskedEditAction.Paste;
			this.map[Keys.Control | Keys.A] = MaskedEditAction.SelectAll;
		}

		public bool TryGetAction(Keys keyData, out MaskedEditAction action)
		{
			object a = this.map[keyData];
			action = a == null ? MaskedEditAction.Copy : (MaskedEditAction)a;
			return a != null;
		}

		public int Count { get { return this.map.Count; } }
	}

	/// <summary>How far the spin buttons change a value (kept for the editor; no spin buttons are drawn).</summary>
	[Serializable]
	public class SpinButtonIntervalSettings : Infragistics.Shared.SubObjectBase
	{
		public int InitialDelay { get; set; }
		public int Interval { get; set; }

		public void InitializeFrom(SpinButtonIntervalSettings source)
		{
			if (source == null)
				return;
			this.InitialDelay = source.InitialDelay;
			this.Interval = source.Interval;
		}

		public bool ShouldSerialize() { return this.InitialDelay != 0 || this.Interval != 0; }

		public void Reset()
		{
			this.InitialDelay = 0;
			this.Interval = 0;
		}
	}

	public class InvalidCharEventArgs : EventArgs
	{
		private readonly char c;
		private readonly DisplayChar displayChar;

		public InvalidCharEventArgs(char c, DisplayChar displayChar)
		{
			this.c = c;
			this.displayChar = displayChar;
			this.Beep = true;
		}

		public char Char { get { return this.c; } }
		public DisplayChar DisplayChar { get { return this.displayChar; } }
		public bool Beep { get; set; }
	}

	public class InvalidOperationEventArgs : EventArgs
	{
		private readonly string message;

		public InvalidOperationEventArgs(string message)
		{
			this.message = message;
			this.Beep = true;
		}

		public string Message { get { return this.message; } }
		public bool Beep { get; set; }
	}

	/// <summary>Converts a character property from and to its text.</summary>
	public class CharTypeConverter : System.ComponentModel.CharConverter
	{
	}

	/// <summary>Editor of the spin increment property (the property grid's text box).</summary>
	public class SpinIncrementUITypeEditor : System.Drawing.Design.UITypeEditor
	{
	}
}

namespace Infragistics.Win
{
	/// <summary>Editor of the input mask property (the property grid's text box).</summary>
	public class MaskUITypeEditor : System.Drawing.Design.UITypeEditor
	{
	}

	/// <summary>Converts the input mask property from and to its text.</summary>
	public class MaskTypeConverter : System.ComponentModel.StringConverter
	{
	}

	/// <summary>An editor that edits a value through an input mask.</summary>
	public class EditorWithMask : EmbeddableEditorButtonBase
	{
		public delegate void InvalidCharEventHandler(object sender, InvalidCharEventArgs e);
		public delegate void InvalidOperationEventHandler(object sender, InvalidOperationEventArgs e);

		public event InvalidCharEventHandler InvalidChar;
		public event InvalidOperationEventHandler InvalidOperation;

		private string mask;
		private ArrayList chars = new ArrayList();
		private int selectionStart;
		private int selectionLength;
		private bool insertMode = true;
		private KeyActionMappings keyActionMappings;
		private SpinButtonIntervalSettings spinButtonIntervalSettings;

		public EditorWithMask() { }

		public EditorWithMask(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner) { }

		#region Settings

		public bool DisplayNullTextWhenNotFocused { get; set; }
		public bool DisplayFormattedTextWhenNotFocused { get; set; }
		public MaskedEditTabNavigation TabNavigation { get; set; }
		public MaskSelectAllBehavior SelectAllBehavior { get; set; }
		public AutoFillDate AutoFillDate { get; set; }
		public bool AllowShiftingAcrossSections { get; set; }
		public SpinButtonDisplayStyle SpinButtonDisplayStyle { get; set; }
		public bool SpinWrap { get; set; }
		public object SpinIncrement { get; set; }
		public Color SelectedTextBackColor { get; set; }
		public Color SelectedTextForeColor { get; set; }

		public bool InsertMode
		{
			get { return this.insertMode; }
			set { this.insertMode = value; }
		}

		public void ToggleInsertMode() { this.insertMode = !this.insertMode; }

		public KeyActionMappings KeyActionMappings
		{
			get
			{
				if (this.keyActionMappings == null)
					this.keyActionMappings = new KeyActionMappings();
				return this.keyActionMappings;
			}
		}

		public SpinButtonIntervalSettings SpinButtonIntervalSettings
		{
			get
			{
				if (this.spinButtonIntervalSettings == null)
					this.spinButtonIntervalSettings = new SpinButtonIntervalSettings();
				return this.spinButtonIntervalSettings;
			}
		}

		public override bool SupportsSelectableText { get { return true; } }

		public MaskedEditState CurrentState
		{
			get
			{
				MaskedEditState s = MaskedEditState.None;
				if (this.IsInEditMode) s |= MaskedEditState.InEditMode;
				if (this.insertMode) s |= MaskedEditState.InsertMode;
				if (this.selectionLength > 0) s |= MaskedEditState.HasSelection;
				return s;
			}
		}

		#endregion

		#region Owner values

		private EmbeddableEditorOwnerBase Owner { get { return this.ElementBeingEditedOwner; } }

		private char PromptChar
		{
			get
			{
				char c;
				return this.Owner != null && this.Owner.GetPromptChar(this.OwnerContext, out c) ? c : '_';
			}
		}

		private char PadChar
		{
			get
			{
				char c;
				return this.Owner != null && this.Owner.GetPadChar(this.OwnerContext, out c) ? c : ' ';
			}
		}

		private void GetModes(out MaskMode dataMode, out MaskMode displayMode, out MaskMode clipMode)
		{
			string m;
			if (this.Owner == null || !this.Owner.GetMaskInfo(this.OwnerContext, out m, out dataMode, out displayMode, out clipMode))
			{
				dataMode = MaskMode.Raw;
				displayMode = MaskMode.IncludeLiterals;
				clipMode = MaskMode.Raw;
			}
		}

		/// <summary>Takes the owner's mask when it changed, keeping the entered characters.</summary>
		private void VerifyMask()
		{
			string m = null;
			MaskMode d, s, c;
			if (this.Owner != null)
				this.Owner.GetMaskInfo(this.OwnerContext, out m, out d, out s, out c);
			if (m == this.mask && this.chars.Count > 0)
				return;
			string raw = this.mask == null ? null : this.GetText(MaskMode.Raw);
			this.mask = m;
			this.chars = Parse(m);
			if (raw != null)
				this.Fill(raw, 0);
		}

		private static ArrayList Parse(string mask)
		{
			ArrayList list = new ArrayList();
			if (string.IsNullOrEmpty(mask))
			{
				for (int i = 0; i < 64; i++)
					list.Add(new DisplayChar('C', true));
				return list;
			}
			for (int i = 0; i < mask.Length; i++)
			{
				char c = mask[i];
				if (c == '\\' && i + 1 < mask.Length)
				{
					list.Add(new DisplayChar(mask[++i], false));
					continue;
				}
				if (c == '>' || c == '<')
					continue;
				list.Add(new DisplayChar(c, IsPlaceholder(c)));
			}
			return list;
		}

		private static bool IsPlaceholder(char c)
		{
			return "#9nmdyhsaA&C?L".IndexOf(c) >= 0;
		}

		#endregion

		#region Text and value

		public DisplayCharsCollection DisplayChars
		{
			get
			{
				this.VerifyMask();
				return new DisplayCharsCollection(this.chars);
			}
		}

		public SectionsCollection Sections
		{
			get
			{
				this.VerifyMask();
				ArrayList sections = new ArrayList();
				int start = -1;
				for (int i = 0; i <= this.chars.Count; i++)
				{
					bool editable = i < this.chars.Count && ((DisplayChar)this.chars[i]).IsEditable;
					if (editable && start < 0)
						start = i;
					else if (!editable && start >= 0)
					{
						sections.Add(new Section(start, i - start));
						start = -1;
					}
				}
				return new SectionsCollection(sections);
			}
		}

		/// <summary>The text in the mode: entered characters, with literals and prompts as the mode says.</summary>
		public string GetText(MaskMode mode)
		{
			this.VerifyMask();
			bool literals = mode == MaskMode.IncludeLiterals || mode == MaskMode.IncludeBoth;
			bool prompts = mode == MaskMode.IncludePromptChars || mode == MaskMode.IncludeBoth;
			char prompt = this.PromptChar, pad = this.PadChar;
			StringBuilder sb = new StringBuilder(this.chars.Count);
			foreach (DisplayChar dc in this.chars)
			{
				if (!dc.IsEditable)
				{
					if (literals)
						sb.Append(dc.MaskChar);
				}
				else if (dc.HasValue)
					sb.Append(dc.value.Value);
				else if (prompts)
					sb.Append(prompt);
				else if (literals)
					sb.Append(pad);
			}
			return mode == MaskMode.Raw || string.IsNullOrEmpty(this.mask) ? sb.ToString().TrimEnd() : sb.ToString();
		}

		public string Text { get { return this.GetText(MaskMode.IncludeLiterals); } }

		/// <summary>Puts the text's characters into the editable places, skipping literals the text repeats.</summary>
		public void SetText(string text)
		{
			this.VerifyMask();
			foreach (DisplayChar dc in this.chars)
				dc.value = null;
			this.Fill(text ?? string.Empty, 0);
			this.RaiseValueChanged();
		}

		private void Fill(string text, int position)
		{
			int t = 0;
			for (int i = position; i < this.chars.Count && t < text.Length; i++)
			{
				DisplayChar dc = (DisplayChar)this.chars[i];
				if (!dc.IsEditable)
				{
					if (text[t] == dc.MaskChar)
						t++;
					continue;
				}
				char c = text[t++];
				if (c == this.PromptChar || c == ' ' && dc.MaskChar != '#' && dc.MaskChar != '&' && dc.MaskChar != 'C')
					continue;
				if (dc.Accepts(c))
					dc.value = c;
			}
		}

		/// <summary>The value: the text in the owner's data mode, converted to the owner's data type.</summary>
		public override object Value
		{
			get
			{
				MaskMode dataMode, displayMode, clipMode;
				this.GetModes(out dataMode, out displayMode, out clipMode);
				string text = this.GetText(dataMode);
				Type type = this.Owner == null ? typeof(string) : this.Owner.GetDataType(this.OwnerContext);
				if (type == null || type == typeof(string) || type == typeof(object))
					return text;
				string raw = this.GetText(MaskMode.Raw).Trim();
				if (raw.Length == 0)
					return this.Owner != null && this.Owner.IsNullable(this.OwnerContext) ? (object)DBNull.Value : null;
				try
				{
					return Convert.ChangeType(type == typeof(DateTime) ? this.GetText(MaskMode.IncludeLiterals) : raw, type, CultureInfo.CurrentCulture);
				}
				catch (FormatException)
				{
					return null;
				}
			}
			set
			{
				if (value == null || value is DBNull)
					this.SetText(string.Empty);
				else
					this.SetText(Convert.ToString(value, CultureInfo.CurrentCulture));
			}
		}

		/// <summary>True when every required place is filled.</summary>
		public bool IsValid
		{
			get
			{
				this.VerifyMask();
				foreach (DisplayChar dc in this.chars)
					if (dc.IsEditable && !dc.HasValue && "9nA&L".IndexOf(dc.MaskChar) >= 0)
						return false;
				return true;
			}
		}

		#endregion

		#region Masks for types

		public string CalcDefaultDateMask(CultureInfo culture)
		{
			DateTimeFormatInfo f = (culture ?? CultureInfo.CurrentCulture).DateTimeFormat;
			string sep = f.DateSeparator;
			StringBuilder sb = new StringBuilder();
			foreach (string part in f.ShortDatePattern.Split(new string[] { sep, "/", "-", "." }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (sb.Length > 0)
					sb.Append(sep.Length == 1 ? "\\" + sep : sep);
				char k = char.ToLowerInvariant(part.Trim()[0]);
				sb.Append(k == 'y' ? "yyyy" : k == 'm' ? "mm" : "dd");
			}
			return sb.ToString();
		}

		public string CalcDefaultTimeMask(CultureInfo culture)
		{
			string sep = (culture ?? CultureInfo.CurrentCulture).DateTimeFormat.TimeSeparator;
			string s = sep.Length == 1 ? "\\" + sep : sep;
			return "hh" + s + "mm";
		}

		/// <summary>A mask that takes values of the type (null for text).</summary>
		public string GetMaskForType(Type type, CultureInfo culture)
		{
			if (type == typeof(DateTime))
				return this.CalcDefaultDateMask(culture);
			if (type == typeof(int) || type == typeof(long) || type == typeof(short))
				return "-nnnnnnnnn";
			if (type == typeof(uint) || type == typeof(ulong) || type == typeof(ushort) || type == typeof(byte))
				return "nnnnnnnnn";
			if (type == typeof(double) || type == typeof(decimal) || type == typeof(float))
			{
				string dec = (culture ?? CultureInfo.CurrentCulture).NumberFormat.NumberDecimalSeparator;
				return "-nnnnnnnnn" + (dec.Length == 1 ? "\\" + dec : dec) + "nn";
			}
			return null;
		}

		public static bool IsMaskValidForDataType(Type type, string mask, CultureInfo culture)
		{
			if (type == null || type == typeof(string) || type == typeof(object))
				return true;
			if (string.IsNullOrEmpty(mask))
				return false;
			foreach (char c in mask)
				if ("#9nmdyhs".IndexOf(c) >= 0)
					return true;
			return false;
		}

		public static bool IsValidPromptChar(char c)
		{
			return !char.IsControl(c) && !IsPlaceholder(c);
		}

		#endregion

		#region Editing

		public override int SelectionStart
		{
			get { return this.selectionStart; }
			set { this.selectionStart = Math.Max(0, Math.Min(value, this.chars.Count)); }
		}

		public override int SelectionLength
		{
			get { return this.selectionLength; }
			set { this.selectionLength = Math.Max(0, Math.Min(value, this.chars.Count - this.selectionStart)); }
		}

		public string SelectedText
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				for (int i = this.selectionStart; i < this.selectionStart + this.selectionLength && i < this.chars.Count; i++)
				{
					DisplayChar dc = (DisplayChar)this.chars[i];
					if (!dc.IsEditable) sb.Append(dc.MaskChar);
					else if (dc.HasValue) sb.Append(dc.value.Value);
				}
				return sb.ToString();
			}
			set
			{
				this.ClearSelection();
				this.Fill(value ?? string.Empty, this.selectionStart);
				this.RaiseValueChanged();
			}
		}

		public void SelectAll()
		{
			this.VerifyMask();
			this.selectionStart = 0;
			this.selectionLength = this.chars.Count;
		}

		private bool ClearSelection()
		{
			bool changed = false;
			for (int i = this.selectionStart; i < this.selectionStart + this.selectionLength && i < this.chars.Count; i++)
			{
				DisplayChar dc = (DisplayChar)this.chars[i];
				if (dc.IsEditable && dc.HasValue)
				{
					dc.value = null;
					changed = true;
				}
			}
			this.selectionLength = 0;
			return changed;
		}

		/// <summary>Clears the selected characters, or the character at the caret.</summary>
		public bool Delete()
		{
			if (this.Owner != null && this.Owner.IsReadOnly(this.OwnerContext))
				return false;
			if (this.selectionLength == 0)
				this.selectionLength = 1;
			bool changed = this.ClearSelection();
			if (changed)
				this.RaiseValueChanged();
			return changed;
		}

		/// <summary>Puts the caret on the first editable place at or after it.</summary>
		public void EnsureCaretPositionForNumericSections()
		{
			this.VerifyMask();
			while (this.selectionStart < this.chars.Count && !((DisplayChar)this.chars[this.selectionStart]).IsEditable)
				this.selectionStart++;
		}

		/// <summary>The whole text is shown at once, so nothing needs scrolling.</summary>
		public void ScrollFirstFilledCharacterIntoView() { }

		public void Beep() { System.Media.SystemSounds.Beep.Play(); }

		public bool IsInputKey(Keys keyData)
		{
			MaskedEditAction action;
			return this.KeyActionMappings.TryGetAction(keyData, out action);
		}

		internal void OnKeyDown(KeyEventArgs e)
		{
			MaskedEditAction action;
			if (this.KeyActionMappings.TryGetAction(e.KeyData, out action))
				e.Handled = this.PerformAction(action, e.Shift, e.Control);
		}

		internal void OnKeyPress(KeyPressEventArgs e)
		{
			if (char.IsControl(e.KeyChar))
				return;
			e.Handled = true;
			if (this.Owner != null && this.Owner.IsReadOnly(this.OwnerContext))
				return;
			this.VerifyMask();
			if (this.selectionLength > 0)
				this.ClearSelection();
			this.EnsureCaretPositionForNumericSections();
			if (this.selectionStart >= this.chars.Count)
			{
				this.OnInvalidOperation(new InvalidOperationEventArgs("No room for the character."));
				return;
			}
			DisplayChar dc = (DisplayChar)this.chars[this.selectionStart];
			if (!dc.Accepts(e.KeyChar))
			{
				InvalidCharEventArgs args = new InvalidCharEventArgs(e.KeyChar, dc);
				InvalidCharEventHandler h = this.InvalidChar;
				if (h != null)
					h(this, args);
				if (args.Beep)
					this.Beep();
				return;
			}
			if (this.insertMode)
				this.ShiftRight(this.selectionStart);
			dc.value = e.KeyChar;
			this.selectionStart++;
			this.EnsureCaretPositionForNumericSections();
			this.RaiseValueChanged();
		}

		/// <summary>Moves the entered characters of the caret's section one place right.</summary>
		private void ShiftRight(int position)
		{
			int end = position;
			while (end + 1 < this.chars.Count && ((DisplayChar)this.chars[end + 1]).IsEditable)
				end++;
			for (int i = end; i > position; i--)
			{
				DisplayChar to = (DisplayChar)this.chars[i];
				DisplayChar from = (DisplayChar)this.chars[i - 1];
				if (from.HasValue && !to.Accepts(from.value.Value))
					return;
				to.value = from.value;
			}
		}

		private void OnInvalidOperation(InvalidOperationEventArgs args)
		{
			InvalidOperationEventHandler h = this.InvalidOperation;
			if (h != null)
				h(this, args);
			if (args.Beep)
				this.Beep();
		}

		/// <summary>Carries out the action; true when it was done.</summary>
		public bool PerformAction(MaskedEditAction action, bool shift, bool control)
		{
			this.VerifyMask();
			switch (action)
			{
				case MaskedEditAction.Copy:
					if (this.selectionLength == 0)
						return false;
					Clipboard.SetText(this.SelectedText);
					return true;
				case MaskedEditAction.Cut:
					if (this.selectionLength == 0)
						return false;
					Clipboard.SetText(this.SelectedText);
					return this.Delete();
				case MaskedEditAction.Paste:
					if (!Clipboard.ContainsText())
						return false;
					this.SelectedText = Clipboard.GetText();
					return true;
				case MaskedEditAction.Delete:
					return this.Delete();
				case MaskedEditAction.Backspace:
					if (this.selectionLength == 0)
					{
						int p = this.selectionStart - 1;
						while (p >= 0 && !((DisplayChar)this.chars[p]).IsEditable)
							p--;
						if (p < 0)
							return false;
						this.selectionStart = p;
					}
					return this.Delete();
				case MaskedEditAction.PrevCharacter:
					this.Move(this.selectionStart - 1, shift);
					return true;
				case MaskedEditAction.NextCharacter:
					this.Move(this.selectionStart + 1, shift);
					return true;
				case MaskedEditAction.FirstCharacter:
					this.Move(0, shift);
					return true;
				case MaskedEditAction.LastCharacter:
					this.Move(this.chars.Count, shift);
					return true;
				case MaskedEditAction.SelectAll:
					this.SelectAll();
					return true;
				case MaskedEditAction.ToggleInsertMode:
					this.ToggleInsertMode();
					return true;
			}
			return false;
		}

		private void Move(int position, bool extend)
		{
			int anchor = this.selectionStart;
			position = Math.Max(0, Math.Min(position, this.chars.Count));
			if (extend)
			{
				this.selectionStart = Math.Min(anchor, position);
				this.selectionLength = Math.Abs(position - anchor);
			}
			else
			{
				this.selectionStart = position;
				this.selectionLength = 0;
			}
		}

		#endregion

		#region Editor

		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			EditorWithMask copy = new EditorWithMask(defaultOwner);
			copy.DisplayNullTextWhenNotFocused = this.DisplayNullTextWhenNotFocused;
			copy.DisplayFormattedTextWhenNotFocused = this.DisplayFormattedTextWhenNotFocused;
			copy.TabNavigation = this.TabNavigation;
			copy.SelectAllBehavior = this.SelectAllBehavior;
			copy.AutoFillDate = this.AutoFillDate;
			copy.AllowShiftingAcrossSections = this.AllowShiftingAcrossSections;
			copy.insertMode = this.insertMode;
			return copy;
		}

		public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, EmbeddableUIElementBase previousElement)
		{
			EditorWithMaskEmbeddableUIElement element = previousElement as EditorWithMaskEmbeddableUIElement;
			if (element == null)
				element = new EditorWithMaskEmbeddableUIElement(parentElement, owner, this, ownerContext);
			else
				element.Initialize(owner, this, ownerContext);
			return element;
		}

		public EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext,
			bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, EmbeddableUIElementBase previousElement)
		{
			return this.GetEmbeddableElement(parentElement, owner, ownerContext, previousElement);
		}

		protected override void OnEnterEditMode()
		{
			this.VerifyMask();
			EmbeddableEditorOwnerBase owner = this.Owner;
			if (owner != null)
				owner.EditorInEditMode = this;
		}

		protected override void OnExitEditMode(bool applyChanges)
		{
			EmbeddableEditorOwnerBase owner = this.Owner;
			if (owner != null && owner.EditorInEditMode == this)
				owner.EditorInEditMode = null;
		}

		#endregion
	}

	/// <summary>The element that shows a masked editor's text.</summary>
	public class EditorWithMaskEmbeddableUIElement : EmbeddableUIElementBase
	{
		public EditorWithMaskEmbeddableUIElement(UIElement parent, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext)
			: base(parent, owner, editor, ownerContext)
		{
		}

		private EditorWithMask MaskEditor { get { return this.Editor as EditorWithMask; } }

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.Owner != null)
				this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.EditingArea, false, null);
			base.InitAppearance(ref appearance, ref requestedProps);
		}

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UIElementBorderStyle style;
				return this.Owner != null && this.Owner.GetBorderStyle(this.OwnerContext, out style) ? style : UIElementBorderStyle.Solid;
			}
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			EditorWithMask editor = this.MaskEditor;
			if (editor == null)
				return;
			Control control = this.Control;
			bool focused = control != null && control.ContainsFocus;
			string text;
			string nullText;
			if (!focused && editor.DisplayNullTextWhenNotFocused && editor.GetText(MaskMode.Raw).Length == 0
				&& this.Owner != null && this.Owner.GetNullText(this.OwnerContext, out nullText))
				text = nullText ?? string.Empty;
			else
				text = editor.GetText(focused ? MaskMode.IncludeBoth : MaskMode.IncludeLiterals);
			Font font = control != null ? control.Font : Control.DefaultFont;
			Rectangle r = this.RectInsideBorders;
			Color fore = drawParams.AppearanceData.GetForeColor(this.Enabled);
			TextRenderer.DrawText(drawParams.Graphics, text, font, r, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
			if (focused && editor.IsInEditMode)
			{
				string before = text.Substring(0, Math.Min(editor.SelectionStart, text.Length));
				int x = r.Left + TextRenderer.MeasureText(drawParams.Graphics, before, font, r.Size, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Width;
				using (Pen pen = new Pen(fore))
					drawParams.Graphics.DrawLine(pen, x, r.Top + 2, x, r.Bottom - 3);
			}
		}
	}
}
