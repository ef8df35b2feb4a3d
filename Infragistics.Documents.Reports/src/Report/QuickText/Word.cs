#region Using directives

using System;

using Infragistics.Documents.Reports.Utils;

#endregion Using directives


namespace Infragistics.Documents.Reports.Report.QuickText
{
    #region Word

	/// <summary>
	/// Represents a quick text unit with text.
	/// </summary>
    internal class Word : Unit
	{
        #region Fields

        /// <summary>
        /// Stores the text buffer related with the quick text unit.
        /// </summary>
        protected CharBuffer _text;

        #endregion Fields 


        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="Word"/>.
        /// </summary>
        public Word()
		{
			// The buffer is created here so Text is never null and ComposeUnits can append
			// characters straight away.
			_text = new CharBuffer();
		}

		#endregion Constructor 


        #region Public overrides

		/// <summary>
        /// Gets the text buffer related with the quick text unit.
		/// </summary>
        public CharBuffer Text
		{
			get { return _text; }
		}

        /// <summary>
        /// Gets the type of the quick text unit.
        /// </summary>
        public override UnitType Type {
          // Layout treats only Word units as splittable; ComposeBody casts a unit to Word when it
          // has to split it.
          get { return UnitType.Word; }
        }
		#endregion Public overrides 
    }
		
	#endregion Word
}
