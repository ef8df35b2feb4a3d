using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// TypeConverter for DockablePaneBase and derived classes.
	/// </summary>
    public class PaneBaseConverter : ExpandableObjectConverter
    {
		/// <summary>
		/// Constructor
		/// </summary>
        public PaneBaseConverter() : base()
        {
        }

		/// <summary>
		/// Determines if this type converter can convert an object to the specified type.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
        public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
        {
            // InstanceDescriptor is what the designer code serializer asks for when it writes
            // constructor calls.
            if ( destinationType == typeof( InstanceDescriptor ) )
                return true;

            return base.CanConvertTo(context, destinationType);
        }

		/// <summary>
		/// Converts the supplied value to an instance of the specified type.
		/// </summary>
		/// <param name="context">Type descripter context</param>
		/// <param name="culture">Culture info</param>
		/// <param name="value">Value to convert</param>
		/// <param name="destinationType">Type instance</param>
		/// <returns></returns>
        public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
        {
            if ( destinationType == null )
                throw new ArgumentNullException( Shared.SR.GetString("LE_V2_Exception_20") );

            // Panes are turned into a constructor call only when their type declares the exact
            // five-argument signature.
            if ( destinationType == typeof( InstanceDescriptor ) && value is DockablePaneBase )
            {
                DockablePaneBase pane = (DockablePaneBase)value;

                // The argument order must match the values passed below: id, floating parent id
                // and index, docked parent id and index.
                ConstructorInfo info = value.GetType().GetConstructor( new Type[]
					{ typeof( Guid ), typeof( Guid ), typeof( int ), typeof( Guid ), typeof( int ) } );
                // A pane type lacking that constructor falls through to the base conversion.
                if ( info != null )
                    return new InstanceDescriptor( (MemberInfo)info, new object[]
                        { pane.InternalId, pane.ParentFloatingId, pane.ParentFloatingIndex, pane.ParentDockedId, pane.ParentDockedIndex }, false );
            }

            // This also handles string conversion and any value that is not a pane.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
