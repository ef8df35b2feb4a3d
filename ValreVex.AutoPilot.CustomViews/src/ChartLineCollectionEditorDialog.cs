using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.AutoPilot.Charts;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Edits the lines of a chart: lstLines holds the lines; Add binds a new line to the meter
	/// channel chosen in the selector, Remove drops the selected line, and the selected line's
	/// colour, style and axis are set with the colour list and the property grid.
	/// </summary>
	public class ChartLineCollectionEditorDialog : AdaptorEditorDialog
	{
		internal ListBox lstLines;
		private ChannelSelector ctrlEditor;
		private Button btnAdd;
		private Button btnRemove;
		private ComboBox cboColor;
		private PropertyGrid grdLine;

		public ChartLineCollectionEditorDialog()
		{
			InitializeComponent();
		}

		public ChartLineCollectionEditorDialog(ITypeDescriptorContext context) : base(context)
		{
			InitializeComponent();
		}

		public override AdaptorEditor Editor
		{
			get { return ctrlEditor; }
		}

		/// <summary>
		/// Fills the colour list with the named colours and shows the selected line's colour.
		/// </summary>
		internal void InitializeColorDropdown()
		{
			cboColor.Items.Clear();
			foreach (KnownColor known in Enum.GetValues(typeof(KnownColor)))
			{
				Color color = Color.FromKnownColor(known);
				if (!color.IsSystemColor)
				{
					cboColor.Items.Add(color.Name);
				}
			}
			ShowSelectedLine();
		}

		private ChartLine SelectedLine
		{
			get { return lstLines.SelectedItem as ChartLine; }
		}

		private void ShowSelectedLine()
		{
			ChartLine line = SelectedLine;
			grdLine.SelectedObject = line;
			btnRemove.Enabled = cboColor.Enabled = line != null;
			if (line != null)
			{
				cboColor.SelectedItem = line.Color.IsNamedColor ? line.Color.Name : null;
			}
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			ChartLine line = new ChartLine();
			line.SourceType = ChartSourceType.Meter;
			line.NetworkName = ctrlEditor.Network;
			line.UnitID = ctrlEditor.Unit;
			line.ChannelNumber = ctrlEditor.Channel;
			line.Color = Color.Blue;
			line.SetChannelName();
			lstLines.SelectedIndex = lstLines.Items.Add(line);
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			if (SelectedLine != null)
			{
				lstLines.Items.Remove(SelectedLine);
				ShowSelectedLine();
			}
		}

		private void cboColor_SelectedIndexChanged(object sender, EventArgs e)
		{
			ChartLine line = SelectedLine;
			if (line != null && cboColor.SelectedItem != null)
			{
				line.Color = Color.FromName((string)cboColor.SelectedItem);
				grdLine.Refresh();
			}
		}

		private void InitializeComponent()
		{
			this.lstLines = new ListBox();
			this.ctrlEditor = new ChannelSelector(ChannelAdaptorType.Meter);
			this.btnAdd = new Button();
			this.btnRemove = new Button();
			this.cboColor = new ComboBox();
			this.grdLine = new PropertyGrid();
			this.grpTarget.SuspendLayout();
			this.SuspendLayout();
			this.grpTarget.Location = new Point(16, 16);
			this.grpTarget.Size = new Size(320, 160);
			this.grpTarget.Text = "New line";
			this.grpTarget.Controls.Add(this.ctrlEditor);
			this.ctrlEditor.Location = new Point(16, 24);
			this.ctrlEditor.Size = new Size(288, 120);
			this.btnAdd.Location = new Point(16, 184);
			this.btnAdd.Size = new Size(75, 23);
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
			this.btnRemove.Location = new Point(96, 184);
			this.btnRemove.Size = new Size(75, 23);
			this.btnRemove.Text = "Remove";
			this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
			this.lstLines.Location = new Point(16, 216);
			this.lstLines.Size = new Size(320, 95);
			this.lstLines.SelectedIndexChanged += (s, e) => ShowSelectedLine();
			this.cboColor.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboColor.Location = new Point(352, 16);
			this.cboColor.Size = new Size(240, 21);
			this.cboColor.SelectedIndexChanged += new EventHandler(this.cboColor_SelectedIndexChanged);
			this.grdLine.Location = new Point(352, 48);
			this.grdLine.Size = new Size(240, 263);
			this.grdLine.ToolbarVisible = false;
			this.btnOK.Location = new Point(432, 320);
			this.btnCancel.Location = new Point(517, 320);
			this.ClientSize = new Size(608, 355);
			this.Controls.Add(this.grdLine);
			this.Controls.Add(this.cboColor);
			this.Controls.Add(this.lstLines);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnAdd);
			this.Name = "ChartLineCollectionEditorDialog";
			this.Text = "Chart Lines";
			this.grpTarget.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
