/*
 * Holds a header text and up to two body texts as mutable values, plus a flag that can only change
 * from false to true.
 */
namespace Infragistics.Win.UltraWinDock
{
	internal class NavigatorItemDescriptionInfo
	{
		string _headerText;
		string _bodyText;
		string _bodyText2;
		bool   hasFinalValues;

		public NavigatorItemDescriptionInfo( string headerText, string bodyText )
		{
			_headerText = headerText;
			_bodyText = bodyText;

		}

		public string BodyText
		{
			get
			{
				return _bodyText;
			}
			set
			{
				_bodyText = value;
			}
		}

		public string BodyText2
		{
			get
			{
				return _bodyText2;
			}
			set
			{
				_bodyText2 = value;
			}
		}

		public string HeaderText
		{
			get
			{
				return _headerText;
			}
			set
			{
				_headerText = value;
			}
		}

		internal bool HasFinalValues
		{
			get
			{
				return hasFinalValues;
			}
			set
			{
				// Once the flag is true, assigning false leaves it true.
				this.hasFinalValues = this.hasFinalValues || value;
			}
		}
	}
}
