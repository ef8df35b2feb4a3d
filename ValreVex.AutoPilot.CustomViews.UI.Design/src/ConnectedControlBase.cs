using System.ComponentModel;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews.UI.Design
{
	/// <summary>
	/// A pane of the view editor that works on one <see cref="CustomViewEditor" />: setting Editor
	/// detaches the pane from the previous editor (OnBeforeDetach) and attaches it to the new one
	/// (OnAfterAttach).
	/// </summary>
	public class ConnectedControlBase : UserControl
	{
		private CustomViewEditor m_editor;

		[Browsable(false)]
		[DefaultValue(null)]
		public CustomViewEditor Editor
		{
			get { return m_editor; }
			set
			{
				if (m_editor == value)
				{
					return;
				}
				if (m_editor != null)
				{
					OnBeforeDetach();
				}
				m_editor = value;
				if (m_editor != null)
				{
					OnAfterAttach();
				}
			}
		}

		/// <summary>Called after Editor is set to an editor.</summary>
		protected virtual void OnAfterAttach()
		{
		}

		/// <summary>Called before Editor leaves its current editor.</summary>
		protected virtual void OnBeforeDetach()
		{
		}
	}
}
