/*
 * A user control for editing string replacements in a grid with Add and Delete buttons, where
 * StringReplacements does the grid setup, filling, row defaults and saving. The owner calls
 * InitializeControl after construction, and later calls SaveStringReplacements and
 * StoreColumnWidths to persist the edits. Delete is enabled only while the grid has rows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class ctlCustomStringReplacements : UserControl
{

	private Button cmdDeleteCustomReplacement;
	private Button cmdAddCustomReplacment;
	private DataGridView grdReplacements;
	private IContainer components;
	public ctlCustomStringReplacements()
	{
		InitializeComponent();
	}

	/// <summary>
	/// The columns are set up before filling because FillGrid writes into them; the buttons are
	/// updated last so they match the loaded row count.
	/// </summary>
	internal void InitializeControl()
	{
		StringReplacements.SetupGrid(grdReplacements);
		StringReplacements.FillGrid(grdReplacements);
		UpdateButtons();
	}


	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.cmdDeleteCustomReplacement = new Button();
		this.cmdAddCustomReplacment = new Button();
		this.grdReplacements = new DataGridView();
		((ISupportInitialize)this.grdReplacements).BeginInit();
		this.SuspendLayout();

		this.cmdDeleteCustomReplacement.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.cmdDeleteCustomReplacement.Location = new Point(85, 240);
		this.cmdDeleteCustomReplacement.Name = "cmdDeleteCustomReplacement";

		this.cmdDeleteCustomReplacement.Size = new Size(75, 23);
		this.cmdDeleteCustomReplacement.TabIndex = 2;
		this.cmdDeleteCustomReplacement.Tag = (object)"3";
		this.cmdDeleteCustomReplacement.Text = "&Delete";
		this.cmdDeleteCustomReplacement.Click += new EventHandler(cmdDeleteCustomReplacement_Click);

		this.cmdAddCustomReplacment.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.cmdAddCustomReplacment.Location = new Point(4, 240);
		this.cmdAddCustomReplacment.Name = "cmdAddCustomReplacment";

		this.cmdAddCustomReplacment.Size = new Size(75, 23);
		this.cmdAddCustomReplacment.TabIndex = 1;
		this.cmdAddCustomReplacment.Tag = (object)"";
		this.cmdAddCustomReplacment.Text = "&Add";
		this.cmdAddCustomReplacment.Click += new EventHandler(cmdAddCustomReplacment_Click);

		this.grdReplacements.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.grdReplacements.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.grdReplacements.Location = new Point(3, 3);
		this.grdReplacements.MultiSelect = false;
		this.grdReplacements.Name = "grdReplacements";
		this.grdReplacements.RowHeadersVisible = false;
		this.grdReplacements.SelectionMode = DataGridViewSelectionMode.CellSelect;
		this.grdReplacements.Size = new Size(597, 231);
		this.grdReplacements.TabIndex = 0;

		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.cmdDeleteCustomReplacement);
		this.Controls.Add(this.cmdAddCustomReplacment);
		this.Controls.Add(this.grdReplacements);
		this.Name = "ctlCustomStringReplacements";
		this.Size = new Size(605, 267);
		((ISupportInitialize)this.grdReplacements).EndInit();
		this.ResumeLayout(false);

	}

	public bool SaveStringReplacements()
	{
		return StringReplacements.SaveFromGrid(grdReplacements);
	}

	public void StoreColumnWidths()
	{
		StringReplacements.SaveColumnWidths(grdReplacements);
	}

	private void UpdateButtons()
	{
		if (grdReplacements.Rows.Count > 0) {
			cmdDeleteCustomReplacement.Enabled = true;
		} else {
			cmdDeleteCustomReplacement.Enabled = false;
		}
	}

	/// <summary>
	/// With a current row at index 2, the new row is inserted at index 2 and given defaults, and
	/// the old row moves to index 3.
	/// </summary>
	private void cmdAddCustomReplacment_Click(object sender, EventArgs e)
	{
		if (grdReplacements.CurrentRow == null) {
			grdReplacements.Rows.Add(1);
			StringReplacements.SetRowDefaults(grdReplacements, 0);
		} else {
			int index = grdReplacements.CurrentRow.Index;
			grdReplacements.Rows.Insert(index, 1);
			StringReplacements.SetRowDefaults(grdReplacements, index);
		}
		UpdateButtons();
	}

	/// <summary>
	/// Removes only the current row; UpdateButtons then disables Delete once the grid is empty.
	/// </summary>
	private void cmdDeleteCustomReplacement_Click(object sender, EventArgs e)
	{
		if (grdReplacements.CurrentRow != null) {
			grdReplacements.Rows.RemoveAt(grdReplacements.CurrentRow.Index);
			UpdateButtons();
		}
	}
}
