using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock.Design
{
	#region ControlPanePropertyTab class
	/// <summary>
	/// A custom PropertyTab for displaying IDockableControlPane properties.
	/// </summary>
	public class ControlPanePropertyTab : PropertyTab
	{
		#region SurrogatePropertyDescriptor class

		private class SurrogatePropertyDescriptor : PropertyDescriptor
		{
			/// <summary>
			/// This wraps a pane property so the Properties window shows it on the docked control,
			/// while every read and write goes to the pane (propComponent).
			/// </summary>
			PropertyDescriptor baseDescriptor;
			object component;
			object propComponent;
			public SurrogatePropertyDescriptor( object propComponent, object component, 
				PropertyDescriptor baseDescriptor, Attribute[] attributes )
				: base( baseDescriptor.Name, attributes )
			{
				this.propComponent = propComponent;
				this.component = component;
				this.baseDescriptor = baseDescriptor;
			}

			public override bool CanResetValue( object component )
			{
				return baseDescriptor.CanResetValue( propComponent );
			}

			public override Type ComponentType
			{
				get
				{
					// The component type is reported as the docked control's type, which is what
					// the property grid is showing.
					return component.GetType();
				}
			}

			public override object GetValue( object component )
			{
				return baseDescriptor.GetValue( propComponent );
			}

			public override bool IsReadOnly
			{
				get
				{
					return baseDescriptor.IsReadOnly;
				}
			}

			public override Type PropertyType
			{
				get
				{
					return baseDescriptor.PropertyType;
				}
			}

			public override void ResetValue( object component )
			{
				baseDescriptor.ResetValue( propComponent );
			}

			public override void SetValue( object component, object value )
			{
				baseDescriptor.SetValue( propComponent, value );
			}

			public override bool ShouldSerializeValue( object component )
			{
				return baseDescriptor.ShouldSerializeValue( propComponent );
			}
		}
		#endregion //SurrogatePropertyDescriptor class

		#region Private Data Members
		
		private Bitmap bitmap;
		private IServiceProvider provider;

		#endregion //Private Data Members		

		#region Constructors

		/// <summary>
		/// Initializes a <see cref="ControlPanePropertyTab"/> object.
		/// </summary>
		/// <param name="provider">Service provider used to find an <see cref="IDesignerHost"/>.</param>
		public ControlPanePropertyTab( IServiceProvider provider ) : this()
		{
			this.provider = provider;
		}

		/// <summary>
		/// Initializes a <see cref="ControlPanePropertyTab"/> object.
		/// </summary>
		public ControlPanePropertyTab( )
		{
			// Load the bitmap that is used as our tab for the property page.
			this.bitmap = GetPropertyPageImage();
		}

		#endregion Constructors		
		
		#region Private Methods

		#region GetPropertyPageImage
		/// <summary>
		/// The tab icon reuses the dock manager's toolbox bitmap, so the tab has no image of its
		/// own.
		/// </summary>
		private Bitmap GetPropertyPageImage()
		{
			// Load the toolbox bitmap of the dock manager from the assembly's resources.
			System.IO.Stream bitmapStream = typeof( UltraDockManager ).Module.Assembly.GetManifestResourceStream( typeof( UltraDockManager ), "ToolboxBitmaps.CLR2.UltraDockManager.bmp" );
			return System.Drawing.Image.FromStream( bitmapStream ) as Bitmap;
		}
		#endregion GetPropertyPageImage		
		#endregion Private Methods	
	
		#region Overridden Methods

		private IDesignerHost DesignerHost
		{
			get
			{
				if ( this.provider == null )
					return null;

				return this.provider.GetService( typeof( IDesignerHost ) ) as IDesignerHost;
			}
		}

		private UltraDockManager DockManager
		{
			get
			{
				IDesignerHost host = this.DesignerHost;

				if ( host == null )
					return null;

				if ( host.Container == null )
					return null;

				// The first dock manager found in the designer container is used; any others are
				// ignored.
				foreach ( object obj in host.Container.Components )
				{
					if ( obj is UltraDockManager )
						return obj as UltraDockManager;
				}

				return null;
			}
		}

		#region CanExtend
		/// <summary>
		/// Returns whether this <see cref="PropertyTab"/> can display properties for the specified object.
		/// </summary>
		public override bool CanExtend(object extendee) 
		{
			// The tab appears only for controls that one dock manager in the design container
			// hosts in a pane.
			Control control = extendee as Control;

			if ( control == null )
				return false;

			UltraDockManager manager = this.DockManager;

			if ( manager == null )
				return false;

			return ( manager.PaneFromControl( control ) != null );
		}
		
		#endregion //CanExtend		

		#region Dispose
		/// <summary>
		/// Releases any system resources.
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			// The tab owns its bitmap, so it is disposed here and cleared so the Bitmap property
			// cannot hand out a disposed image.
			if ( disposing && this.bitmap != null )
			{
				this.bitmap.Dispose();
				this.bitmap = null;
			}
			base.Dispose( disposing );
		}
		#endregion //Dispose		

		#region GetProperties(component)
		/// <summary>
		/// Gets the properties for the specified component.
		/// </summary>
		/// <param name="component">The object for which to retrieve the properties.</param>
		/// <param name="attributes">An array of <see cref="Attribute"/> objects to use as a filter on the object's
		/// properties. Only properties that have a set of attributes that match the supplied filter will be included in the 
		/// resulting <see cref="PropertyDescriptorCollection"/></param>
		/// <returns>
		/// A <see cref="PropertyDescriptorCollection"/> that represents the properties of the specified object. If the
		/// component doesn't have any properties, then null gets returned.
		/// </returns>
		public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes) 
		{
			return GetProperties(null, component, attributes);
		}
		#endregion //GetProperties(component)		

		#region GetProperties(context)
		/// <summary>
		/// Gets the properties for the specified component.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context
		/// information.</param>
		/// <param name="component">The object for which to retrieve the properties.</param>
		/// <param name="attributes">An array of <see cref="Attribute"/> objects to use as a filter on the object's
		/// properties. Only properties that have a set of attributes that match the supplied filter will be included in the 
		/// resulting <see cref="PropertyDescriptorCollection"/></param>
		/// <returns>
		/// A <see cref="PropertyDescriptorCollection"/> that represents the properties of the specified object. If the
		/// component doesn't have any properties, then null gets returned.
		/// </returns>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object component, Attribute[] attributes) 
		{
			UltraDockManager manager = this.DockManager;

			DockableControlPane pane = manager == null ? null : manager.PaneFromControl( component as Control );

			if ( manager == null || pane == null )
			{
				// A control without a pane shows no properties on this tab; other objects, such as
				// nested property values, fall back to their converter or the standard
				// descriptors.
				if ( component is Control )
					return null;

				TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter( component );

				if ( converter != null )
					return converter.GetProperties( context, component, attributes );
				return System.ComponentModel.TypeDescriptor.GetProperties( component, attributes );
			}

			// Panes inherited from a base form are not editable here.
			if ( manager.IsInheritedPane( pane ) )
				return null;

			TypeConverter convert = System.ComponentModel.TypeDescriptor.GetConverter( pane );
			// The context is passed as null because these are the pane's own properties, not the
			// control's.
			PropertyDescriptorCollection fullProps = convert.GetProperties( null, pane, attributes );

			ArrayList list = new ArrayList();

			foreach ( PropertyDescriptor descriptor in fullProps )
			{
				// Control is hidden because on this tab it would point back at the control being
				// shown.
				if ( descriptor.Name == "Control" )
					continue;

				AttributeCollection ac = descriptor.Attributes;
				Attribute[] a = new Attribute[ac.Count];

				ac.CopyTo( a, 0 );

				// Each descriptor keeps its original attributes but is exposed as a property of
				// the control, so the grid accepts it for the selected control.
				SurrogatePropertyDescriptor surrogateProp = new SurrogatePropertyDescriptor(
										pane, component, descriptor, a );
				list.Add( surrogateProp );
			}


			return new PropertyDescriptorCollection( (PropertyDescriptor[])list.ToArray( typeof( PropertyDescriptor ) ) );
		}
		#endregion //GetProperties(context)		
		#region Bitmap
		/// <summary>
		/// Gets the <see cref="Bitmap"/> to be used as this <see cref="PropertyTab"/>'s icon in the host's Properties browser tabs.
		/// </summary>
		public override Bitmap Bitmap
		{
			get
			{
				return this.bitmap;
			}
		}
		#endregion //Bitmap

		#region TabName
		/// <summary>
		/// Returns the name of this <see cref="PropertyTab"/>.
		/// </summary>
		public override string TabName
		{
			get
			{
				return SR.GetString( "ControlPanePropertyTabName" );
			}
		}
		#endregion //TabName												
		#endregion //Overridden Methods			

	}
	#endregion //ControlPanePropertyTab class
}
