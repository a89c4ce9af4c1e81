/*
 * Edits the indentation options: the constructor loads ConversionOptions into a tabs-or-spaces
 * choice and a spin box limited to 2 through 8, and SaveIndentation writes both back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class ctlIndentation : UserControl
{

	private GroupBox groupBox1;
	private Label lblIndentType;
	private RadioButton optSpaces;
	private RadioButton optTabs;
	private Label lblIndentLength;
	private NumericUpDown numTabSize;
	private IContainer components;
	public ctlIndentation()
	{
		InitializeComponent();
		// NumericUpDown throws ArgumentOutOfRangeException for a value outside 2 to 8, so the
		// stored size must lie in that range.
		numTabSize.Value = ConversionOptions.IndentSize;
		if (ConversionOptions.UseTabs) {
			optTabs.Checked = true;
		} else {
			optSpaces.Checked = true;
		}
	}


	public void SaveIndentation()
	{
		ConversionOptions.IndentSize = (int)numTabSize.Value;
		ConversionOptions.UseTabs = optTabs.Checked;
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
		this.groupBox1 = new GroupBox();
		this.lblIndentType = new Label();
		this.optSpaces = new RadioButton();
		this.optTabs = new RadioButton();
		this.lblIndentLength = new Label();
		this.numTabSize = new NumericUpDown();
		this.groupBox1.SuspendLayout();
		this.numTabSize.BeginInit();
		this.SuspendLayout();

		this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.groupBox1.Controls.Add(this.lblIndentType);
		this.groupBox1.Controls.Add(this.optSpaces);
		this.groupBox1.Controls.Add(this.optTabs);
		this.groupBox1.Controls.Add(this.lblIndentLength);
		this.groupBox1.Controls.Add(this.numTabSize);
		this.groupBox1.Location = new Point(3, 3);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new Size(289, 74);
		this.groupBox1.TabIndex = 1;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Indentation";

		this.lblIndentType.Location = new Point(8, 20);
		this.lblIndentType.Name = "lblIndentType";
		this.lblIndentType.Size = new Size(108, 16);
		this.lblIndentType.TabIndex = 0;
		this.lblIndentType.Text = "Preferred type:";

		this.optSpaces.Location = new Point(213, 10);
		this.optSpaces.Name = "optSpaces";
		this.optSpaces.Size = new Size(67, 24);
		this.optSpaces.TabIndex = 2;
		this.optSpaces.Text = "Spaces";

		this.optTabs.Checked = true;
		this.optTabs.Location = new Point(138, 10);
		this.optTabs.Name = "optTabs";
		this.optTabs.Size = new Size(60, 24);
		this.optTabs.TabIndex = 1;
		this.optTabs.TabStop = true;
		this.optTabs.Text = "Tabs";

		this.lblIndentLength.Location = new Point(8, 42);
		this.lblIndentLength.Name = "lblIndentLength";
		this.lblIndentLength.Size = new Size(220, 16);
		this.lblIndentLength.TabIndex = 3;
		this.lblIndentLength.Text = "Indentation length in spaces:";

		this.numTabSize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.numTabSize.Location = new Point(237, 40);
		this.numTabSize.Maximum = new System.Decimal(new int[] { 8, 0, 0, 0 });
		this.numTabSize.Minimum = new System.Decimal(new int[] { 2, 0, 0, 0 });
		this.numTabSize.Name = "numTabSize";
		this.numTabSize.Size = new Size(40, 20);
		this.numTabSize.TabIndex = 4;
		this.numTabSize.Value = new System.Decimal(new int[] { 4, 0, 0, 0 });

		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.groupBox1);
		this.Name = "ctlIndentation";
		this.Size = new Size(295, 80);
		this.groupBox1.ResumeLayout(false);
		this.numTabSize.EndInit();
		this.ResumeLayout(false);

	}
}
