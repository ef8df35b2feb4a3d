/*
 * Pairs a vocabulary text with the numeric index that phrase arrays use for it.
 */
using System;

namespace ValreVex.RemoteControls.ArcPlus.Esi
{
	public class EsiWord:IEsiWord
	{
		#region -- Public --
		
		#region Properties

		public string Text
		{
			get;
			set;
		}

		int m_index;
		public int Index
		{
			get
			{
				return m_index;
			}
			set
			{
				m_index = value;
			}
		}

		public bool IsPhrase
		{
			get
			{
				// True only when a space appears after the first character, as in GOOD MORNING;
				// such entries are joined with underscores before parsing.
				return (Text.IndexOf(' ') > 0);
			}
		}
		#endregion Properties
		#region Functions

		#region Constructors

		public EsiWord(String text, int index)
		{
			Text = text;
			Index = index;
		}

		#endregion Constructors
		#endregion Functions

		#endregion Public
	}
}
