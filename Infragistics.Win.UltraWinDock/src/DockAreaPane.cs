#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
#endregion // Using directives

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// This class represents an area of the window which can contain other panes
	/// around the WindowDockingArea.
	/// </summary>
    [TypeConverter(typeof(DockAreaPaneConverter))]
	[Serializable()]
	public class DockAreaPane : DockableGroupPane, ISerializable
	{		
		// statics
		internal static readonly Point FloatingLocationDefault = new Point(-1, -1);
		/// <summary>
		/// A size of (-1, -1) means no unfilled size has been recorded. The ShouldSerialize method
		/// and deserialization both compare against it.
		/// </summary>
		private static readonly Size UnfilledSizeDefault = new Size(-1, -1);

		// Defaults
		//
		private const DockedLocation DockedLocationDefault = DockedLocation.DockedTop;

		// properties
		private WindowDockingArea		container;
		/// <summary>
		/// The default of DockedTop is why GetObjectData leaves DockedLocation out when it is
		/// DockedTop; a stream without that entry loads back as DockedTop.
		/// </summary>
		private DockedLocation			dockedLocation		= DockedLocationDefault;
		private Point					floatingLocation	= FloatingLocationDefault;
		private GroupSettingsResolved   parentGroupSettingsResolved;
		private Guid					dockedBefore;
		private Size					unfilledSize		= UnfilledSizeDefault;


		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <b>DockAreaPane</b> class.
		/// </summary>
		/// <param name="location">The docked location of the pane.  The location cannot be Floating.</param>
		/// <param name="internalId">The internal Id of the pane.</param>
		public DockAreaPane( DockedLocation location, Guid internalId )
			: base( internalId, Guid.Empty, -1, Guid.Empty, -1 )
		{
			// Make sure we're getting a valid DockedLocation
			//
			if ( !Enum.IsDefined( typeof( DockedLocation ), location  ) )
				throw new InvalidEnumArgumentException(
					"location", (int)location, typeof( DockedLocation ) );

			// The value is stored after the enum check. Floating still passes that check, because
			// it is a defined value.
			this.dockedLocation = location;
		}

		/// <summary>
		/// Initializes a new instance of the <b>DockAreaPane</b> class.
		/// </summary>
		/// <param name="location">The docked location of the pane.  Cannot be floating.</param>
		/// <param name="key">The Key of the DockAreaPane.</param>
		public DockAreaPane( DockedLocation location, string key ) : base( key )
		{
			// Unlike the Guid constructor, this one does not validate the location.
			this.dockedLocation = location;
		}


		/// <summary>
		/// Initializes a new instance of the <b>DockAreaPane</b> class.
		/// </summary>
		/// <param name="location">The docked location of the pane.  Cannot be floating.</param>
		public DockAreaPane(DockedLocation location)
			: this(location, string.Empty )
		{
		}

		internal DockAreaPane(DockedLocation location, UltraDockManager manager)
			: this(location)
		{
			// A null manager is allowed; the pane is then left without a control.
			if (manager != null)
				this.InitControl(manager);
		}

		#endregion Constructor

		#region Constructor (Serialization)

		/// <summary>
		/// Initializes a new instance of the <see cref="DockAreaPane"/> from serialized data.
		/// </summary>
		/// <param name="info">A <see cref="SerializationInfo"/> instance that contains the serialized object data.</param>
		/// <param name="context">A <see cref="StreamingContext"/> instance that contains the source of the stream being descerialized.</param>
		protected DockAreaPane( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
			// Only the entries named here are read, and any other entry is ignored. A missing
			// entry leaves the field at its default, so the writer only needs to emit non-default
			// values.
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "DockedLocation":
						this.dockedLocation = (DockedLocation)Utils.DeserializeProperty( entry, typeof( DockedLocation ), this.dockedLocation );
						break;

					case "FloatingLocation":
						this.floatingLocation = (Point)Utils.DeserializeProperty( entry, typeof( Point ), this.floatingLocation );
						break;

					case "UnfilledSize":
						this.unfilledSize = (Size)Utils.DeserializeProperty( entry, typeof( Size ), this.unfilledSize );
						break;

					case "DockedBefore":
						this.dockedBefore = (Guid)Utils.DeserializeProperty( entry, typeof( Guid ), this.dockedBefore );
						break;
				}
			}
		}
		#endregion Constructor (Serialization)

		#region Properties


		#region DockedLocation
		/// <summary>
		/// Returns the pane's DockedLocation
		/// </summary>
		/// <seealso cref="DockAreaPane.FloatingLocation"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[LocalizedDescription( "LD_DockAreaPane_P_DockedLocation" )]		
		[LocalizedCategory( "LC_Appearance" )]
		public DockedLocation DockedLocation
		{
			get { return this.dockedLocation; }
		}
		#endregion //DockedLocation

		#region FloatingLocation
		/// <summary>
		/// Gets or sets the <see cref="DockAreaPane"/> location on the manager when it is floating.
		/// </summary>
		/// <seealso cref="DockAreaPane.DockedLocation"/>
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_DockAreaPane_P_FloatingLocation" )]
		
		public Point FloatingLocation
		{
			get { return this.floatingLocation; }
			set
			{
				// Setting the value it already has raises no property change.
				if ( value == this.floatingLocation )
					return;

				this.floatingLocation = value;
				this.PropertyChanged( PropertyIds.FloatingLocation );
			}
		}
		#endregion //FloatingLocation

		#region FloatingLocation Helpers

		/// <summary>
		/// Returns true if the value is other than the default.
		/// </summary>
		protected bool ShouldSerializeFloatingLocation()
		{
			return this.floatingLocation != DockAreaPane.FloatingLocationDefault;
		}

		/// <summary>
		/// Restores the <see cref="DockAreaPane.FloatingLocation"/> to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetFloatingLocation()
		{
			this.FloatingLocation = DockAreaPane.FloatingLocationDefault;
		}

		#endregion // FloatingLocation Helpers

		#region MinimumSizeResolved

		/// <summary>
		/// Returns the MinumumSize resolved against the MinimumSizeDefault.
		/// </summary>
		/// <remarks>
		/// <para class="body">The MinimumSizeDefault is (20,20)</para>
		/// </remarks>
		/// <seealso cref="Infragistics.Win.UltraWinDock.DockablePaneBase.MinimumSize"/>
		public override Size MinimumSizeResolved
		{
			get
			{
				Size minSize = base.ActualMinimumSize;

				if ( minSize.IsEmpty )
					return new Size( 20, 20 );

				return minSize;
			}
		}
		#endregion MinimumSizeResolved
 
		#region DockedBefore

		/// <summary>
		/// Returns/sets the internal id of the docked area before which this area should be placed on the manager.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This property should be set only after the <see cref="DockAreaPanesCollection"/> it is being added to
		/// is at design time or prior to the <b>UltraDockManager</b> control it is a member of having its
		/// <see cref="DockAreaPane"/> collection populated at runtime.</para>
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Guid DockedBefore
		{
			get { return this.dockedBefore; }
			set { this.dockedBefore = value; }
		}

		#region DockedBefore Helpers

		/// <summary>
		/// Returns true if the value is other than the default.
		/// </summary>
		protected bool ShouldSerializeDockedBefore()
		{
			// Both the empty Guid and the collection's end sentinel mean no explicit neighbour, so
			// neither one is serialized.
			return Guid.Empty != this.dockedBefore &&
					DockAreasCollection.SentinalEnd != this.dockedBefore;
		}
			

		#endregion DockedBefore Helpers
		#endregion DockedBefore

		#region ParentGroupSettingsResolved

		/// <summary>
		/// Returns the ResizeFastWhileNested settings resolved against the corresponding <i>parent</i> manager's
		/// <see cref="UltraDockManager.Settings"/>.<see cref="DockManagerSettings.GroupSettings"/>.<see cref="GroupSettings.ResizeFastWhileNested"/>.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected internal override GroupSettingsResolved ParentGroupSettingsResolved
		{
			get
			{
				// One resolver is kept and its Manager is assigned again on every read, so a pane
				// that moves to another manager resolves against the new one.
				if ( null == this.parentGroupSettingsResolved )
				{
					this.parentGroupSettingsResolved = new GroupSettingsResolved( null );
				}

				this.parentGroupSettingsResolved.Manager = this.Manager;

				return this.parentGroupSettingsResolved;
			}
		}
		#endregion ParentGroupSettingsResolved

		#region ContainingControl

		/// <summary>
		/// The control that contains this <see cref="DockablePaneBase"/>. Obtained from the <see cref="Container"/> property.
		/// </summary>
		/// <returns>Container of this pane. If <see cref="Container"/> is null, the method will return null.</returns>
		protected internal override DockControlBase ContainingControl
		{
			get { return this.Container; }
		}
		#endregion ContainingControl

		#region Container

		internal WindowDockingArea Container
		{
			get { return this.container; }
			set { this.container = value; }
		}
		#endregion Container

		#region UnfilledSize

		/// <summary>
		/// Returns the size of this pane as it was before the DockFillState had any impact.
		/// </summary>
		/// <seealso cref="DockableGroupPane.DockFillState"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public Size UnfilledSize
		{
			get { return this.unfilledSize; }
			set { this.unfilledSize = value; }
		}

		#region UnfilledSize Helpers

		/// <summary>
		/// Returns true if the value is other than the default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeUnfilledSize()
		{
			return this.unfilledSize != DockAreaPane.UnfilledSizeDefault;
		}

		internal void ResetUnfilledSize( )
		{
			this.UnfilledSize = DockAreaPane.UnfilledSizeDefault;
		}

		#endregion UnfilledSize Helpers

		#endregion UnfilledSize

		#region UIRole
		protected internal override AppStyling.UIRole UIRole
		{
			get
			{
				return StyleUtils.GetRole(this.Manager, StyleUtils.Role.DockAreaPane);
			}
		}

		#endregion UIRole

		#region UIRoleContentArea
		protected internal override AppStyling.UIRole UIRoleContentArea
		{
			get
			{
				return StyleUtils.GetRole(this.Manager, StyleUtils.Role.DockAreaPaneContent);
			}
		}

		#endregion UIRoleContentArea

		#endregion Properties

		#region Methods

		#region Base Overrides

		#region GetObjectData

		/// <summary>
		/// Populates a <see cref="System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">SerializationInfo to populate with data.</param>
		/// <param name="context">Destination for serialization.</param>
		[SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			// This check against DockedTop has to stay the same as DockedLocationDefault, or
			// deserialization would restore the wrong location.
			if ( this.dockedLocation != DockedLocation.DockedTop )
			{
				Utils.SerializeProperty( info, "DockedLocation", this.dockedLocation );
			}

			if ( this.ShouldSerializeFloatingLocation( ) )
			{
				Utils.SerializeProperty( info, "FloatingLocation", this.floatingLocation );
			}

			if ( this.ShouldSerializeUnfilledSize( ) )
			{
				Utils.SerializeProperty( info, "UnfilledSize", this.unfilledSize );
			}

			if ( this.ShouldSerializeDockedBefore( ) )
			{
				Utils.SerializeProperty( info, "DockedBefore", this.dockedBefore );
			}
		}

		#endregion GetObjectData

		#region Reset

		/// <summary>
		/// Resets all properties on the object to their default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Reset()
		{
			base.Reset();

			this.ResetFloatingLocation();
		}
		#endregion Reset

		#region ToString

		/// <summary>
		/// Returns a string representation of this object.
		/// </summary>
		public override string ToString()
		{
			string returnString = "DockAreaPane";

			// A non-empty key shows the location in parentheses, as in "DockAreaPane (DockedLeft)
			// - Key". Without a key the result is "DockAreaPane - DockedLeft".
			if (this.Key != null && this.Key.Length > 0)
				returnString += " (" + this.DockedLocation.ToString() + ") - " + this.Key;
			else
				returnString += " - " + this.DockedLocation.ToString();

			return returnString;
		}
		#endregion ToString

		#endregion Base Overrides

		#region IsFillPane
		/// <summary>
		/// Get's whether this pane is the current fill area of the DockManager associated with this pane.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool IsFillPane
		{
			get
			{
				if ( this.Manager == null )
					return false;

				return this.Manager.IsFillPane( this );
			}
		}
		#endregion IsFillPane

		#region CanParent
		/// <summary>
		/// Determines whether this pane can parent another pane
		/// </summary>
		/// <param name="pane">The pane to check.</param>
		protected internal override bool CanParent(DockablePaneBase pane)
		{
			// Dock areas cannot be nested, cannot contain themselves and cannot take a null child.
			if (pane == this || pane is DockAreaPane || pane == null)
				return false;

			return true;
		}
		#endregion //CanParent

		#region RequiresSplitterBar
		internal bool RequiresSplitterBar
		{
			get
			{
				return this.DockedState != DockedState.Floating;
			}
		}
		#endregion //RequiresSplitterBar

		#region DockedLocationToDockStyle
		internal static DockStyle DockedLocationToDockStyle( DockedLocation location )
		{
			switch ( location )
			{
				case DockedLocation.DockedBottom: return DockStyle.Bottom;
				case DockedLocation.DockedLeft:   return DockStyle.Left;
				case DockedLocation.DockedRight:  return DockStyle.Right;
				case DockedLocation.DockedTop:    return DockStyle.Top;
			}

			// Any location other than the four edges maps to Fill.
			return DockStyle.Fill;
		}
		#endregion // DockedLocationToDockStyle

		#region DockStyleToDockedLocation
		internal static DockedLocation DockStyleToDockedLocation( DockStyle style )
		{
			switch ( style )
			{
				case DockStyle.Bottom: return DockedLocation.DockedBottom;
				case DockStyle.Left:   return DockedLocation.DockedLeft;
				case DockStyle.Right:  return DockedLocation.DockedRight;
				case DockStyle.Top:    return DockedLocation.DockedTop;
			}

			// Fill and None map to Floating.
			return DockedLocation.Floating;
		}
		#endregion // DockStyleToDockedLocation

		#region DockedSideToDockedLocation
		internal static DockedLocation DockedSideToDockedLocation( DockedSide side )
		{
			switch ( side )
			{
				case DockedSide.Left:	return DockedLocation.DockedLeft;
				case DockedSide.Right:	return DockedLocation.DockedRight;
				case DockedSide.Bottom:	return DockedLocation.DockedBottom;
				case DockedSide.Top:	return DockedLocation.DockedTop;
			}
	
			return DockedLocation.Floating;
		}
		#endregion // DockedSideToDockedLocation

		#region DockedLocationToDockedSide
		internal static DockedSide DockedLocationToDockedSide( DockedLocation location )
		{
			switch( location )
			{
				case DockedLocation.DockedLeft:		return DockedSide.Left;
				case DockedLocation.DockedRight:	return DockedSide.Right;
				case DockedLocation.DockedBottom:	return DockedSide.Bottom;
				case DockedLocation.DockedTop:		return DockedSide.Top;
			}

			// A location that is not an edge falls back to Right, so callers always get a real
			// side.
			return DockedSide.Right;
		}
		#endregion // DockedLocationToDockedSide

		#region CreateNewPane
		protected internal override DockablePaneBase CreateNewPane()
		{
			// Only the docked location carries over; InitializeFrom copies the other settings.
			return new DockAreaPane( this.dockedLocation );
		}
		#endregion // CreateNewPane

		#region InitializeFrom

		protected internal override void InitializeFrom(DockablePaneBase source, PropertyCategories categories)
		{
			// With no categories there is nothing to copy, so even the base is not called.
			if ( PropertyCategories.None == categories )
				return;

			base.InitializeFrom( source, categories );

			DockAreaPane sourcePane = source as DockAreaPane;
			if ( null == sourcePane )
				return;

			if ( 0 != ( PropertyCategories.General & categories ) )
			{
				this.floatingLocation = sourcePane.FloatingLocation;
				// The backing fields are written directly, so copying raises no property change
				// notifications.
				this.unfilledSize     = sourcePane.unfilledSize;
			}
		}

		#endregion //InitializeFrom

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a notification is received from a subobject
		/// </summary>
		/// <param name="propChange">The PropChangeInfo identifying the source of the notification and what triggered it.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			base.OnSubObjectPropChanged( propChange );
	
			// Only changes that come from this pane's own Panes collection update the visibility
			// of the containing control. This keeps that control's visibility in step with whether
			// any child pane is still open.
			if ( this.HasChildPanes( ) )
			{
				object childPanes = this.Panes;

				if ( propChange.Source == childPanes )
				{
					// Catch when any one of our Panes is closed.
					// If all of the panes in the collection are closed, then
					// hide the shared control as it goes away.
					//
					System.Windows.Forms.Control containingControl = this.ContainingControl;

					if ( null != containingControl )
					{
						containingControl.Visible = this.IsVisible;
						this.SyncPaneSize( );
						this.DirtyUIElement( );
					}
				}
			}
		}
		#endregion OnSubObjectPropChanged

		#region PropertyChanged

		/// <summary>
		/// Called when a property has been changed.
		/// </summary>
		/// <param name="propId">The identifier of the property.</param>
		protected override void PropertyChanged(PropertyIds propId)
		{
			// The containing control's visibility is updated before the base raises the change, so
			// listeners see the control already shown or hidden.
			if (PropertyIds.Closed == propId )
			{
				System.Windows.Forms.Control containingControl = this.ContainingControl;

				if ( null != containingControl )
				{
					containingControl.Visible = this.IsVisible;						
				}
			}

			base.PropertyChanged(propId);
		}
		#endregion PropertyChanged

		#region OnDeserializationCallback
		/// <summary>
		/// The implementation of this method should call any <see cref="IDeserializationCallback.OnDeserialization"/> on all the members.
		/// </summary>
		protected override void OnDeserializationCallback()
		{
			// A stored unfilled size is applied before the base callback runs, so the base's
			// deserialization work starts from the pre-fill size.
			if (this.unfilledSize != DockAreaPane.UnfilledSizeDefault)
				this.InitializeSize(this.unfilledSize);

			base.OnDeserializationCallback();
		}
		#endregion OnDeserializationCallback

		#region EnforceMinMax

		/// <summary>
		/// Calls EnforceMinMax with either the width or the height locked down
		/// depending on the location of the splitter.
		/// </summary>
		/// <param name="requestedSize">The requested size.</param>
		protected override Size EnforceMinMax( Size requestedSize )
		{
			// Top and bottom areas only enforce height, and left and right areas only enforce
			// width. For example, a DockedLeft area gives isHorizontal true and isVertical false.
			// Floating enforces both.
			bool isHorizontal = 
				   this.DockedLocation != DockedLocation.DockedBottom
				&& this.DockedLocation != DockedLocation.DockedTop;
			
			bool isVertical = 
				   this.DockedLocation != DockedLocation.DockedLeft
				&& this.DockedLocation != DockedLocation.DockedRight;


			Size size = this.EnforceMinMax( requestedSize, isHorizontal, isVertical );

			return size;

		}
		#endregion EnforceMinMax

		#region InternalProcessPaneSize

		/// <summary>
		/// Processes a new size for the pane.
		/// </summary>
		protected internal override void InternalProcessPaneSize( bool enforceMinMax, 
			Size newSize, Size displaySize )
		{
			// Size changes are dropped while layout is suspended. ResumeLayout reapplies the
			// current size afterwards.
			if ( this.IsLayoutSuspended )
				return;

			base.InternalProcessPaneSize( enforceMinMax, newSize, displaySize );


			// We have to update our window docking area's client rectangle to ensure 
			// the dock areas fit.
			//
			IDockAreaContainer area = this.ContainingControl as IDockAreaContainer;

			if (null != area)
				area.UpdateSize(this.Size);
		}
		#endregion InternalProcessPaneSize

		#region ResumeLayout
		internal void ResumeLayout()
		{
			this.ProcessPaneSize( true, this.Size );
		}
		#endregion //ResumeLayout

		#endregion Methods

		#region ISerializable Members
		/// <summary>
		/// Populates a <see cref="System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">SerializationInfo to populate with data.</param>
		/// <param name="context">Destination for serialization.</param>
		[SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			this.GetObjectData( info, context );
		}
		#endregion ISerializable Members
	}

	#region DockAreaPaneConverter
	
	/// <summary>
	/// PaneConverter.
	/// </summary>
	public sealed class DockAreaPaneConverter : PaneBaseConverter
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DockAreaPaneConverter"/> class.
		/// </summary>
		public DockAreaPaneConverter() : base()
		{
		}

		/// <summary>
		/// Returns whether this converter can convert the object to the specified type using the context.
		/// </summary>
		/// <param name="context">A <see cref="ITypeDescriptorContext"/> instance that provides the formatting context.</param>
		/// <param name="destinationType">The <see cref="Type"/> you want to convert to.</param>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) )
				return true;

			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		/// <param name="destinationType">The <see cref="Type"/> to convert the value parameter to.</param>
		/// <param name="context">A <see cref="ITypeDescriptorContext"/> instance that provides the formatting context.</param>
		/// <param name="culture">A <see cref="CultureInfo"/> instance that is being used. If the culture is null, then <see cref="CultureInfo.CurrentCulture"/> is used.</param>
		/// <param name="value">The <see cref="Object"/> to convert.</param>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if ( destinationType == null )
			{
				throw new ArgumentNullException(SR.GetString("LE_V2_Exception_20"));
			}
			else if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) && value is DockAreaPane )
			{
				DockAreaPane pane = (DockAreaPane)value;				
				// Design-time code generation calls the (DockedLocation, Guid) constructor so the
				// pane keeps the same internal id. If a type has no such constructor, the base
				// converter is used instead.
				System.Reflection.ConstructorInfo constructorInfo = value.GetType().GetConstructor( new Type[] { typeof( DockedLocation ), typeof( Guid ) } );
				
				if ( constructorInfo != null )
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor( constructorInfo, new object [] { pane.DockedLocation, pane.InternalId }, false );
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
	#endregion // DockAreaPaneConverter
}
