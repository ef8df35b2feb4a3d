/*
 * Builds a modal dialog that turns a set of selected controls into the panes of one new dock area.
 * The constructor fills the list with every passed Control except DockControlBase instances. It
 * also enables OK only when the list is non-empty and a manager was given. On Load, both combos
 * are filled from their enum types, a default is selected, and the combos are sorted. The user can
 * reorder and rename the list entries, and ProcessDockRequest reads the list order, text, location
 * and pane style back into a DockAreaPane added to the manager's DockAreas.
 */
#region Using directives

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms; 
using Infragistics.Shared;

#endregion Using directives

namespace Infragistics.Win.UltraWinDock.Design
{
	/// <summary>
	/// Summary description for DockControlsForm.
	/// </summary>
	public class DockControlsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox comboDockedLocation;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelDockedLocation;
		private System.Windows.Forms.Label labelSelectedControls;
		private System.Windows.Forms.ListView listViewControls;
		/// <summary>
		/// Up and down buttons use ButtonWithoutFocus, so clicking them leaves keyboard focus on
		/// the list view.
		/// </summary>
		private DockControlsForm.ButtonWithoutFocus buttonUp;
		private DockControlsForm.ButtonWithoutFocus buttonDown;
		private System.Windows.Forms.Label labelGroupType;
		private System.Windows.Forms.ComboBox comboChildPaneStyle;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Private Member Variables
		/// <summary>
		/// May be null; in that case OK stays disabled, and ProcessDockRequest would have no
		/// DockAreas to add to.
		/// </summary>
		private UltraDockManager manager;
		#endregion // Private Member Variables

		#region Constructor
		public DockControlsForm( UltraDockManager manager, ICollection controls )
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.manager = manager;

			// Runs after InitializeComponent because it fills listViewControls and sets
			// buttonOk.Enabled, and both are created there.
			this.InitializeListView( controls );
			this.InitializeLocalizedCaptions( );
			
			#region Position Buttons
			Utilities.PositionDialogButtons( "DockControlsFormButtonSize", new Button[] { this.buttonCancel, this.buttonOk }  );
			#endregion // Position Buttons
		}

		#endregion Constructor

		#region Disposal

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion // Disposal

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DockControlsForm));
            this.listViewControls = new System.Windows.Forms.ListView();
            this.comboDockedLocation = new System.Windows.Forms.ComboBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelDockedLocation = new System.Windows.Forms.Label();
            this.labelSelectedControls = new System.Windows.Forms.Label();
            this.buttonUp = new Infragistics.Win.UltraWinDock.Design.DockControlsForm.ButtonWithoutFocus();
            this.buttonDown = new Infragistics.Win.UltraWinDock.Design.DockControlsForm.ButtonWithoutFocus();
            this.labelGroupType = new System.Windows.Forms.Label();
            this.comboChildPaneStyle = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // listViewControls
            // 
            this.listViewControls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewControls.LabelEdit = true;
            this.listViewControls.Location = new System.Drawing.Point(8, 24);
            this.listViewControls.MultiSelect = false;
            this.listViewControls.Name = "listViewControls";
            this.listViewControls.Size = new System.Drawing.Size(274, 88);
            this.listViewControls.TabIndex = 1;
            this.listViewControls.View = System.Windows.Forms.View.List;
            this.listViewControls.SelectedIndexChanged += new System.EventHandler(this.listViewControls_SelectedIndexChanged);
            // 
            // comboDockedLocation
            // 
            this.comboDockedLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDockedLocation.Location = new System.Drawing.Point(112, 120);
            this.comboDockedLocation.Name = "comboDockedLocation";
            this.comboDockedLocation.Size = new System.Drawing.Size(200, 21);
            this.comboDockedLocation.TabIndex = 5;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Enabled = false;
            this.buttonOk.Location = new System.Drawing.Point(160, 176);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(72, 24);
            this.buttonOk.TabIndex = 8;
            this.buttonOk.Text = "&OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(240, 176);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(72, 24);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "&Cancel";
            // 
            // labelDockedLocation
            // 
            this.labelDockedLocation.AutoSize = true;
            this.labelDockedLocation.Location = new System.Drawing.Point(8, 122);
            this.labelDockedLocation.Name = "labelDockedLocation";
            this.labelDockedLocation.Size = new System.Drawing.Size(103, 13);
            this.labelDockedLocation.TabIndex = 4;
            this.labelDockedLocation.Text = "DockArea Location:";
            // 
            // labelSelectedControls
            // 
            this.labelSelectedControls.AutoSize = true;
            this.labelSelectedControls.Location = new System.Drawing.Point(8, 8);
            this.labelSelectedControls.Name = "labelSelectedControls";
            this.labelSelectedControls.Size = new System.Drawing.Size(97, 13);
            this.labelSelectedControls.TabIndex = 0;
            this.labelSelectedControls.Text = "Selected Controls:";
            // 
            // buttonUp
            // 
            this.buttonUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonUp.Image")));
            this.buttonUp.Location = new System.Drawing.Point(288, 40);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(24, 24);
            this.buttonUp.TabIndex = 2;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDown.Image = ((System.Drawing.Image)(resources.GetObject("buttonDown.Image")));
            this.buttonDown.Location = new System.Drawing.Point(288, 72);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(24, 24);
            this.buttonDown.TabIndex = 3;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // labelGroupType
            // 
            this.labelGroupType.AutoSize = true;
            this.labelGroupType.Location = new System.Drawing.Point(8, 148);
            this.labelGroupType.Name = "labelGroupType";
            this.labelGroupType.Size = new System.Drawing.Size(91, 13);
            this.labelGroupType.TabIndex = 6;
            this.labelGroupType.Text = "Child Pane Style:";
            // 
            // comboChildPaneStyle
            // 
            this.comboChildPaneStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboChildPaneStyle.Location = new System.Drawing.Point(112, 144);
            this.comboChildPaneStyle.Name = "comboChildPaneStyle";
            this.comboChildPaneStyle.Size = new System.Drawing.Size(200, 21);
            this.comboChildPaneStyle.TabIndex = 7;
            // 
            // DockControlsForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(322, 206);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.comboChildPaneStyle,
                                                                          this.labelGroupType,
                                                                          this.labelSelectedControls,
                                                                          this.labelDockedLocation,
                                                                          this.buttonDown,
                                                                          this.buttonUp,
                                                                          this.buttonCancel,
                                                                          this.buttonOk,
                                                                          this.comboDockedLocation,
                                                                          this.listViewControls});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DockControlsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New DockArea";
            this.Load += new System.EventHandler(this.DockControlsForm_Load);
            this.ResumeLayout(false);

        }
		#endregion

		#region Event handlers

		#region DockControlsForm_Load

		/// <summary>
		/// Starts at DockedLeft for location and VerticalSplit for child pane style; sorting
		/// afterwards orders the entries alphabetically by their displayed names.
		/// </summary>
		private void DockControlsForm_Load(object sender, System.EventArgs e)
		{
			this.InitializeCombo( comboDockedLocation, DockedLocation.DockedLeft );
			this.InitializeCombo( comboChildPaneStyle, ChildPaneStyle.VerticalSplit );

			this.SortCombo( this.comboChildPaneStyle );
			this.SortCombo( this.comboDockedLocation );
		}

		#endregion // DockControlsForm_Load

		#region SortCombo

		// SSP 12/2/03- Doc Fly
		//
		private void SortCombo( ComboBox combo )
		{
			// Turning on Sorted reorders the items, so the chosen default is saved here and
			// reselected afterwards.
			object selectedItem = combo.SelectedItem;
			combo.Sorted = true;
            combo.SelectedItem = selectedItem;
		}

		#endregion // SortCombo

		#endregion // Event handlers

		#region Private Methods

		#region InitializeCombo
		private void InitializeCombo( ComboBox cbo, Enum defaultEnum )
		{
			if ( null == cbo )
				return;

			// Every name of the default's enum type becomes an item, so the list follows the
			// enum's members, not a fixed set.
			Type enumType = defaultEnum.GetType( );
			cbo.Items.Clear( );

			string [] names = Enum.GetNames( enumType );

			// Add each value of the enum's type and select the default one
			foreach( string name in names )
			{
				object value = Enum.Parse(enumType, name);
				int index = cbo.Items.Add( value );
				// If several names share the default's value, each match sets SelectedIndex in
				// turn, and the last one stays selected.
				if ( defaultEnum.Equals(value) )
					cbo.SelectedIndex = index;
			}
		}
		#endregion // InitializeCombo

		#region InitializeListView

		private void InitializeListView( ICollection controls )
		{
			if ( null != controls )
			{
				foreach( object control in controls )
				{
					Control ctl = control as Control;
					if ( null != ctl && !( ctl is DockControlBase ) )
					{
						// A sited control shows its designer component name, and an unsited one
						// shows its Name; Tag keeps the control itself so ProcessDockRequest can
						// wrap it in a pane.
						ListViewItem item = new ListViewItem( ctl.Site != null ? ctl.Site.Name : ctl.Name ); // SSP 9/25/02 UWD92
						item.Tag = ctl;
						listViewControls.Items.Add( item );
					}
				}
			}

			this.UpdateUpDownButtonStates( );

			// OK needs at least one eligible control and a manager; this check is the only guard
			// before ProcessDockRequest runs.
			this.buttonOk.Enabled = 
				(  0 < this.listViewControls.Items.Count ) &&
				( null != this.manager );
		}
		#endregion // InitializeListView
        
        #region ProcessDockRequest

        internal void ProcessDockRequest( )
		{
			// get the dockedlocation selected
			//
			DockedLocation location = (DockedLocation)comboDockedLocation.SelectedItem;

			// create the new area
			//
			DockAreaPane dockArea = new DockAreaPane( location );

			// Both casts rely on Load having selected an item in each combo.
			dockArea.ChildPaneStyle = (ChildPaneStyle)this.comboChildPaneStyle.SelectedItem;

			// go through the controls adding them as panes
			//
			foreach( ListViewItem lvi in this.listViewControls.Items )
			{
				// List order becomes pane order, and lvi.Text may differ from the control's name
				// because LabelEdit lets the user rename items.
				DockableControlPane pane = new DockableControlPane( null, lvi.Text, lvi.Tag as Control );
				dockArea.Panes.Add( pane );
			}

			// if floating, float where user was and dock area
			//
			if ( DockedLocation.Floating == location )
				dockArea.FloatingLocation = Control.MousePosition;

			// Control.MousePosition is in screen coordinates, so a floating area opens near the
			// cursor.
			this.manager.DockAreas.Add( dockArea );
		}

		#endregion ProcessDockRequest

		#region UpdateUpDownButtonStates

		private void UpdateUpDownButtonStates( )
		{
			if ( 0 == this.listViewControls.SelectedIndices.Count )
			{
				this.buttonUp.Enabled = this.buttonDown.Enabled = false;
				return;
			}

			// MultiSelect is off, so the first selected index is the only one; with 3 items, index
			// 0 enables only Down, index 2 enables only Up, and index 1 enables both.
			int index = this.listViewControls.SelectedIndices[0];
			this.buttonUp.Enabled = index > 0;
			this.buttonDown.Enabled = index < this.listViewControls.Items.Count - 1;
		}

		#endregion // UpdateUpDownButtonStates

		#region MoveSelectedItem
		/// <summary>
		/// Moves the selected item in a ListView either up or down
		/// </summary>
		/// <param name="listView">ListView containing the selected item to move</param>
		/// <param name="up">Flag indicating if the item should be moved up or down</param>
		private void MoveSelectedItem( ListView listView, bool up )
		{
			if ( null == listView || 0 == listView.SelectedItems.Count )
				return;

			// Get the selected ListViewItem index and the item itself
			//
			int index = listView.SelectedIndices[0];
			// The item is read before the index is changed so it can be removed and reinserted as
			// the same object.
			ListViewItem item = listView.SelectedItems[0];

			// Calcuate the new index to move the item to
			//
			if ( up )
				index--;
			else
				index++;

			// Make sure the index is in a valid range
			//
			index = Math.Max( 0, Math.Min( index, listView.Items.Count - 1 ) );

			// Swap the items in the ListView by removing the item and inserting it at the new index
			//
			listView.Items.Remove( item );
			// Clamping means moving item 0 up gives −1, which becomes 0, so the item goes back to
			// where it was; with 4 items, moving index 3 down gives 4, which clamps to 3.
			listView.Items.Insert( index, item );
		}
		#endregion // MoveSelectedView

		#region InitializeLocalizedCaptions
		/// <summary>
		/// Initializes the captions to display localized values.
		/// </summary>
		private void InitializeLocalizedCaptions()
		{
			this.buttonCancel.Text	    = SR.GetString("DockControlsDlgCancel");
			this.buttonOk.Text		    = SR.GetString("DockControlsDlgOK");
			this.labelDockedLocation.Text   = SR.GetString("DockControlsDlgDockedLocation");
			this.labelSelectedControls.Text = SR.GetString("DockControlsDlgSelectedControls");
			this.labelGroupType.Text		= SR.GetString("DockControlsDlgGroupType");
			this.Text				        = SR.GetString("DockControlsDlgTitle");
		}
		#endregion // InitializeLocalizedCaptions
        
		#endregion Private Methods

		#region Events
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// all validation is done by ok button being enabled and disabled as appropriate
			//

		}

        #endregion // Events

        #region ButtonWithoutFocus

        [ToolboxItem(false)]
        internal class ButtonWithoutFocus : Button
        {
            public ButtonWithoutFocus()
            {
                // Marking the control as not selectable keeps focus from moving to the button on
                // click.
                this.SetStyle(ControlStyles.Selectable, false);
            }
        }

        #endregion // ButtonWithFocus

        #region listViewControls_SelectedIndexChanged

        private void listViewControls_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the up and down buttons in step with the list selection; the buttons start
            // disabled because nothing is selected yet.
            this.UpdateUpDownButtonStates();
        }
        #endregion // listViewControls_SelectedIndexChanged

        #region buttonUp_Click

        private void buttonUp_Click(object sender, EventArgs e)
        {
            this.MoveSelectedItem(this.listViewControls, true);
        }
        #endregion // buttonUp_Click

        #region buttonDown_Click

        private void buttonDown_Click(object sender, EventArgs e)
        {
            this.MoveSelectedItem(this.listViewControls, false);
        }
        #endregion // buttonDown_Click
	}
}
