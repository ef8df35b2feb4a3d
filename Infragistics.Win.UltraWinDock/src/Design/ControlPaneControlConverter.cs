using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock.Design
{
	#region ControlPaneControlConverter class

	/// <summary>
	/// Provides a custom type converter.
	/// </summary>
	public class ControlPaneControlConverter : ReferenceConverter
	{
		#region Constructor

		/// <summary>
		/// Intializes an instance of <b>ControlPaneControlConverter</b>.
		/// </summary>
		/// <param name="type">The <see cref="Type"/> of the reference object
		/// that this converter will convert</param>
		public ControlPaneControlConverter( Type type )
			: base( type )
		{
		}

		#endregion //Constructor
			
		#region Overridden Methods

		#region IsValueAllowed

		/// <summary>
		/// Returns a value indicating whether the specified value is allowed as the control of the pane
		/// being edited in the given context.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="value">The value to test for validity.</param>
		/// <returns>True if the value is allowed; otherwise false.</returns>
		protected override bool IsValueAllowed( ITypeDescriptorContext context, object value )
		{
			// A pane's control must be a plain Control that is not itself docking infrastructure
			// or a top-level Form.
			if ( value == null )
				return false;

			Control control = value as Control;

			if ( control == null )
				return false;

			if ( value is Infragistics.Win.IDockingArea
				|| value is DockControlBase
				|| value is Form )
				return false;

			if ( context == null )
				return false;

			// The context instance is used as a DockableControlPane from here on.
			DockableControlPane pane = context.Instance as DockableControlPane;

			// The control the pane already holds always stays selectable, even though it appears
			// in ControlPanes.
			if ( pane.Control == value )
				return true;

			if (pane.Manager == null)
				return false;

			// A control that already belongs to another pane cannot be assigned a second time.
			if ( pane.Manager.ControlPanes.Contains( control ) )
				return false;

			// Don't allow docking of incompatible controls
			//
			if ( control.Dock == DockStyle.Fill )
				return false;

			return true;
		}

		#endregion //IsValueAllowed

		#region GetStandardValues
		/// <summary>
		/// Returns the collection of standard values, excluding null.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <returns>A collection of standard values without the null entry. 
		/// This method never returns null.</returns>
		public override TypeConverter.StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
		{
			// The base list holds at most one null entry, which is why the array is one shorter;
			// the null is dropped so the pane control cannot be set to none.
			TypeConverter.StandardValuesCollection values = base.GetStandardValues( context );

			object[] result = new object[ values.Count - 1 ];

			int count = 0;
			foreach ( object o in values )
			{
				if ( o != null )
				{
					result[ count ] = o;
					count ++;
				}

			}

			return new TypeConverter.StandardValuesCollection( result );
		}
		#endregion GetStandardValues
		#endregion //Overridden Methods			
	}
	#endregion //ControlPaneControlConverter	
}
