/// <summary>
/// Edits six spacing options: the constructor copies each StyleOptions value into its check box,
/// every check box change redraws a read-only sample through StyleOptions.ShowSpacingSample, and
/// Save writes all six boxes back. Nothing is stored until Save is called, so the sample previews
/// choices without changing the options.
/// </summary>
internal class ctlSpacingOptions : System.Windows.Forms.UserControl
{
	bool _loading;

	public ctlSpacingOptions()
	{
		InitializeComponent();
		// Set before the Checked assignments because each one can raise CheckedChanged; otherwise
		// the sample would redraw from a half-loaded set of boxes.
		_loading = true;
		chkPadParentheses.Checked = StyleOptions.PadParentheses;
		chkPadBraceInitializers.Checked = StyleOptions.PadBraceInitializers;
		chkPadBrackets.Checked = StyleOptions.PadBrackets;
		chkSpacesAroundUnaryOperators.Checked = StyleOptions.SpacesAroundUnaryOperators;
		chkSpacesAroundBinaryOperators.Checked = StyleOptions.SpacesAroundBinaryOperators;
		chkSpacesAfterControlFlowKeywords.Checked = StyleOptions.SpacesAfterControlFlowKeywords;
		_loading = false;
		// Needed because every redraw during loading was skipped, so the sample is first drawn
		// here.
		UpdateSpacingSample();
	}

	//ctlSpacingOptions overrides dispose to clean up the component list.
	protected override void Dispose(bool disposing)
	{
		// components is never assigned in InitializeComponent, so it stays null and only the base
		// class disposes the child controls.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
			this.grpTitle = new System.Windows.Forms.GroupBox();
			this.chkPadParentheses = new System.Windows.Forms.CheckBox();
			this.chkPadBraceInitializers = new System.Windows.Forms.CheckBox();
			this.chkPadBrackets = new System.Windows.Forms.CheckBox();
			this.chkSpacesAroundUnaryOperators = new System.Windows.Forms.CheckBox();
			this.chkSpacesAroundBinaryOperators = new System.Windows.Forms.CheckBox();
			this.chkSpacesAfterControlFlowKeywords = new System.Windows.Forms.CheckBox();
			this.txtSpacingSample = new System.Windows.Forms.TextBox();
			this.grpTitle.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpTitle
			// 
			this.grpTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpTitle.Controls.Add(this.chkPadParentheses);
			this.grpTitle.Controls.Add(this.chkPadBraceInitializers);
			this.grpTitle.Controls.Add(this.chkPadBrackets);
			this.grpTitle.Controls.Add(this.chkSpacesAroundUnaryOperators);
			this.grpTitle.Controls.Add(this.chkSpacesAroundBinaryOperators);
			this.grpTitle.Controls.Add(this.chkSpacesAfterControlFlowKeywords);
			this.grpTitle.Controls.Add(this.txtSpacingSample);
			this.grpTitle.Location = new System.Drawing.Point(3, 3);
			this.grpTitle.Name = "grpTitle";
			this.grpTitle.Size = new System.Drawing.Size(270, 262);
			this.grpTitle.TabIndex = 0;
			this.grpTitle.TabStop = false;
			this.grpTitle.Text = "Spacing";
			// 
			// chkPadParentheses
			// 
			this.chkPadParentheses.Location = new System.Drawing.Point(12, 20);
			this.chkPadParentheses.Name = "chkPadParentheses";
			this.chkPadParentheses.Size = new System.Drawing.Size(250, 20);
			this.chkPadParentheses.TabIndex = 0;
			this.chkPadParentheses.Text = "Pad parentheses";
			this.chkPadParentheses.CheckedChanged += new System.EventHandler(this.chkSpacing_CheckedChanged);
			// 
			// chkPadBraceInitializers
			// 
			this.chkPadBraceInitializers.Location = new System.Drawing.Point(12, 40);
			this.chkPadBraceInitializers.Name = "chkPadBraceInitializers";
			this.chkPadBraceInitializers.Size = new System.Drawing.Size(250, 20);
			this.chkPadBraceInitializers.TabIndex = 1;
			this.chkPadBraceInitializers.Text = "Pad brace initializers";
			this.chkPadBraceInitializers.CheckedChanged += new System.EventHandler(this.chkSpacing_CheckedChanged);
			// 
			// chkPadBrackets
			// 
			this.chkPadBrackets.Location = new System.Drawing.Point(12, 60);
			this.chkPadBrackets.Name = "chkPadBrackets";
			this.chkPadBrackets.Size = new System.Drawing.Size(250, 20);
			this.chkPadBrackets.TabIndex = 2;
			this.chkPadBrackets.Text = "Pad square brackets";
			this.chkPadBrackets.CheckedChanged += new System.EventHandler(this.chkSpacing_CheckedChanged);
			// 
			// chkSpacesAroundUnaryOperators
			// 
			this.chkSpacesAroundUnaryOperators.Location = new System.Drawing.Point(12, 80);
			this.chkSpacesAroundUnaryOperators.Name = "chkSpacesAroundUnaryOperators";
			this.chkSpacesAroundUnaryOperators.Size = new System.Drawing.Size(250, 20);
			this.chkSpacesAroundUnaryOperators.TabIndex = 3;
			this.chkSpacesAroundUnaryOperators.Text = "Spaces around unary operators";
			this.chkSpacesAroundUnaryOperators.CheckedChanged += new System.EventHandler(this.chkSpacing_CheckedChanged);
			// 
			// chkSpacesAroundBinaryOperators
			// 
			this.chkSpacesAroundBinaryOperators.Location = new System.Drawing.Point(12, 100);
			this.chkSpacesAroundBinaryOperators.Name = "chkSpacesAroundBinaryOperators";
			this.chkSpacesAroundBinaryOperators.Size = new System.Drawing.Size(250, 20);
			this.chkSpacesAroundBinaryOperators.TabIndex = 4;
			this.chkSpacesAroundBinaryOperators.Text = "Spaces around binary operators";
			this.chkSpacesAroundBinaryOperators.CheckedChanged += new System.EventHandler(this.chkSpacing_CheckedChanged);
			// 
			// chkSpacesAfterControlFlowKeywords
			// 
			this.chkSpacesAfterControlFlowKeywords.Location = new System.Drawing.Point(12, 120);
			this.chkSpacesAfterControlFlowKeywords.Name = "chkSpacesAfterControlFlowKeywords";
			this.chkSpacesAfterControlFlowKeywords.Size = new System.Drawing.Size(250, 20);
			this.chkSpacesAfterControlFlowKeywords.TabIndex = 5;
			this.chkSpacesAfterControlFlowKeywords.Text = "Space after control flow keywords";
			this.chkSpacesAfterControlFlowKeywords.CheckedChanged += new System.EventHandler(this.chkSpacing_CheckedChanged);
			// 
			// txtSpacingSample
			// 
			this.txtSpacingSample.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtSpacingSample.BackColor = System.Drawing.SystemColors.Window;
			this.txtSpacingSample.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtSpacingSample.Location = new System.Drawing.Point(12, 146);
			this.txtSpacingSample.Multiline = true;
			this.txtSpacingSample.Name = "txtSpacingSample";
			this.txtSpacingSample.ReadOnly = true;
			this.txtSpacingSample.Size = new System.Drawing.Size(246, 104);
			this.txtSpacingSample.TabIndex = 6;
			this.txtSpacingSample.WordWrap = false;
			// 
			// ctlSpacingOptions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grpTitle);
			this.Name = "ctlSpacingOptions";
			this.Size = new System.Drawing.Size(276, 268);
			this.grpTitle.ResumeLayout(false);
			this.grpTitle.PerformLayout();
			this.ResumeLayout(false);

	}

	//Saves settings to persisted storage
	public void Save()
	{
		StyleOptions.PadParentheses = chkPadParentheses.Checked;
		StyleOptions.PadBraceInitializers = chkPadBraceInitializers.Checked;
		StyleOptions.PadBrackets = chkPadBrackets.Checked;
		StyleOptions.SpacesAroundUnaryOperators = chkSpacesAroundUnaryOperators.Checked;
		StyleOptions.SpacesAroundBinaryOperators = chkSpacesAroundBinaryOperators.Checked;
		StyleOptions.SpacesAfterControlFlowKeywords = chkSpacesAfterControlFlowKeywords.Checked;
	}

	private void chkSpacing_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateSpacingSample();
	}

	private void UpdateSpacingSample()
	{
		if (_loading)
		{
			return;
		}
		StyleOptions.ShowSpacingSample(chkPadParentheses.Checked, chkPadBraceInitializers.Checked, chkPadBrackets.Checked, chkSpacesAroundUnaryOperators.Checked, chkSpacesAroundBinaryOperators.Checked, chkSpacesAfterControlFlowKeywords.Checked, txtSpacingSample);
	}

	internal System.Windows.Forms.GroupBox grpTitle;
	internal System.Windows.Forms.TextBox txtSpacingSample;

	//Required by the Windows Form Designer
	private System.ComponentModel.IContainer components;
	internal System.Windows.Forms.CheckBox chkPadParentheses;
	internal System.Windows.Forms.CheckBox chkPadBraceInitializers;
	internal System.Windows.Forms.CheckBox chkPadBrackets;
	internal System.Windows.Forms.CheckBox chkSpacesAroundUnaryOperators;
	internal System.Windows.Forms.CheckBox chkSpacesAroundBinaryOperators;
	internal System.Windows.Forms.CheckBox chkSpacesAfterControlFlowKeywords;
}
