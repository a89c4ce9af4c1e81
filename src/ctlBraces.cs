/// <summary>
/// Lets the user choose how braces are placed and shows a sample of the chosen style. The
/// constructor copies the current StyleOptions values into the controls while _loading is set, then
/// draws the sample once. After that, every control change redraws the sample through
/// UpdateBracesScheme. Nothing is written back to StyleOptions until a caller invokes
/// SaveBraceOptions. Because the constructor sets _showSingleStatementOption to false, the
/// single-statement checkbox is hidden and its setting is neither loaded nor saved.
/// </summary>
internal class ctlBraces : System.Windows.Forms.UserControl
{
	bool _showSingleStatementOption;
	bool _loading;

	public ctlBraces()
	{
		InitializeComponent();
		// Set before the controls are assigned because each assignment can raise CheckedChanged,
		// and UpdateBracesScheme returns early while this is true.
		_loading = true;
		optOpeningBracesOnSameLine.Checked = StyleOptions.OpeningBraceOnStatementLine;
		optOpeningBracesOnSeparateLine.Checked = ! StyleOptions.OpeningBraceOnStatementLine;
		chkIndentBraces.Checked = StyleOptions.IndentBraces;
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked = StyleOptions.ElseCatchOnClosingBraceLine;
		_showSingleStatementOption = false;
		if (_showSingleStatementOption)
		{
			chkIncludeBracesForSingleStatementBlocks.Checked = StyleOptions.BracesOnSingleStatementBlocks;
		}
		else
		{
			chkIncludeBracesForSingleStatementBlocks.Visible = false;
			// The hidden checkbox's row is reclaimed: the else/catch box moves up from 110 to 90,
			// and the group box and control each shrink by 20 pixels (142 to 122 and 148 to 128).
			chkPlaceElseAndCatchOnSameLineAsClosingBrace.Top = chkIncludeBracesForSingleStatementBlocks.Top;
			int diff = chkIncludeBracesForSingleStatementBlocks.Height;
			grpTitle.Height = grpTitle.Height - diff;
			this.Height = this.Height - diff;
		}
		_loading = false;
		// Draws the sample once for the loaded state, because the handler calls made during
		// loading were suppressed.
		UpdateBracesScheme();
	}

	//ctlBraces overrides dispose to clean up the component list.
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
			this.grpTitle = new System.Windows.Forms.GroupBox();
			this.chkPlaceElseAndCatchOnSameLineAsClosingBrace = new System.Windows.Forms.CheckBox();
			this.chkIncludeBracesForSingleStatementBlocks = new System.Windows.Forms.CheckBox();
			this.txtBracesScheme = new System.Windows.Forms.TextBox();
			this.chkIndentBraces = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.optOpeningBracesOnSeparateLine = new System.Windows.Forms.RadioButton();
			this.optOpeningBracesOnSameLine = new System.Windows.Forms.RadioButton();
			this.grpTitle.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpTitle
			// 
			this.grpTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpTitle.Controls.Add(this.chkPlaceElseAndCatchOnSameLineAsClosingBrace);
			this.grpTitle.Controls.Add(this.chkIncludeBracesForSingleStatementBlocks);
			this.grpTitle.Controls.Add(this.txtBracesScheme);
			this.grpTitle.Controls.Add(this.chkIndentBraces);
			this.grpTitle.Controls.Add(this.label7);
			this.grpTitle.Controls.Add(this.optOpeningBracesOnSeparateLine);
			this.grpTitle.Controls.Add(this.optOpeningBracesOnSameLine);
			this.grpTitle.Location = new System.Drawing.Point(3, 3);
			this.grpTitle.Name = "grpTitle";
			this.grpTitle.Size = new System.Drawing.Size(300, 142);
			this.grpTitle.TabIndex = 2;
			this.grpTitle.TabStop = false;
			this.grpTitle.Text = "Placement of Braces";
			// 
			// chkPlaceElseAndCatchOnSameLineAsClosingBrace
			// 
			this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Location = new System.Drawing.Point(12, 110);
			this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Name = "chkPlaceElseAndCatchOnSameLineAsClosingBrace";
			this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Size = new System.Drawing.Size(282, 20);
			this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.TabIndex = 5;
			this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.Text = "Place \'else\', \'catch\', && \'finally\' on closing brace line";
			this.chkPlaceElseAndCatchOnSameLineAsClosingBrace.CheckedChanged += new System.EventHandler(this.chkPlaceElseAndCatchOnSameLineAsClosingBrace_CheckedChanged);
			// 
			// chkIncludeBracesForSingleStatementBlocks
			// 
			this.chkIncludeBracesForSingleStatementBlocks.Location = new System.Drawing.Point(12, 90);
			this.chkIncludeBracesForSingleStatementBlocks.Name = "chkIncludeBracesForSingleStatementBlocks";
			this.chkIncludeBracesForSingleStatementBlocks.Size = new System.Drawing.Size(278, 20);
			this.chkIncludeBracesForSingleStatementBlocks.TabIndex = 4;
			this.chkIncludeBracesForSingleStatementBlocks.Text = "Use for single statement loops and if/else blocks";
			this.chkIncludeBracesForSingleStatementBlocks.CheckedChanged += new System.EventHandler(this.chkIncludeBracesForSingleStatementBlocks_CheckedChanged);
			// 
			// txtBracesScheme
			// 
			this.txtBracesScheme.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtBracesScheme.BackColor = System.Drawing.SystemColors.Window;
			this.txtBracesScheme.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtBracesScheme.Location = new System.Drawing.Point(192, 20);
			this.txtBracesScheme.Multiline = true;
			this.txtBracesScheme.Name = "txtBracesScheme";
			this.txtBracesScheme.ReadOnly = true;
			this.txtBracesScheme.Size = new System.Drawing.Size(100, 64);
			this.txtBracesScheme.TabIndex = 6;

			// 
			// chkIndentBraces
			// 
			this.chkIndentBraces.Location = new System.Drawing.Point(12, 70);
			this.chkIndentBraces.Name = "chkIndentBraces";
			this.chkIndentBraces.Size = new System.Drawing.Size(119, 20);
			this.chkIndentBraces.TabIndex = 3;
			this.chkIndentBraces.Text = "Indent braces";
			this.chkIndentBraces.CheckedChanged += new System.EventHandler(this.chkIndentBraces_CheckedChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 20);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(184, 16);
			this.label7.TabIndex = 0;
			this.label7.Text = "Opening brace relative to construct:";
			// 
			// optOpeningBracesOnSeparateLine
			// 
			this.optOpeningBracesOnSeparateLine.Location = new System.Drawing.Point(12, 36);
			this.optOpeningBracesOnSeparateLine.Name = "optOpeningBracesOnSeparateLine";
			this.optOpeningBracesOnSeparateLine.Size = new System.Drawing.Size(76, 24);
			this.optOpeningBracesOnSeparateLine.TabIndex = 1;
			this.optOpeningBracesOnSeparateLine.Text = "Next line";
			this.optOpeningBracesOnSeparateLine.CheckedChanged += new System.EventHandler(this.optOpeningBracesOnSeparateLine_CheckedChanged);
			// 
			// optOpeningBracesOnSameLine
			// 
			this.optOpeningBracesOnSameLine.Location = new System.Drawing.Point(92, 36);
			this.optOpeningBracesOnSameLine.Name = "optOpeningBracesOnSameLine";
			this.optOpeningBracesOnSameLine.Size = new System.Drawing.Size(76, 24);
			this.optOpeningBracesOnSameLine.TabIndex = 2;
			this.optOpeningBracesOnSameLine.Text = "Same line";
			this.optOpeningBracesOnSameLine.CheckedChanged += new System.EventHandler(this.optOpeningBracesOnSameLine_CheckedChanged);
			// 
			// ctlBraces
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grpTitle);
			this.Name = "ctlBraces";
			this.Size = new System.Drawing.Size(306, 148);
			this.grpTitle.ResumeLayout(false);
			this.grpTitle.PerformLayout();
			this.ResumeLayout(false);

	}

	public void SetTitle(string _p1)
	{
		grpTitle.Text = _p1;
	}

	public void SaveBraceOptions()
	{
		// Only the same-line button is read, since the separate-line button is always its
		// opposite.
		StyleOptions.OpeningBraceOnStatementLine = optOpeningBracesOnSameLine.Checked;
		StyleOptions.IndentBraces = chkIndentBraces.Checked;
		StyleOptions.ElseCatchOnClosingBraceLine = chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked;
		if (_showSingleStatementOption)
		{
			StyleOptions.BracesOnSingleStatementBlocks = chkIncludeBracesForSingleStatementBlocks.Checked;
		}
	}

	private void optOpeningBracesOnSeparateLine_CheckedChanged(object sender, System.EventArgs e)
	{
		// Switching radio buttons raises CheckedChanged on both, so only the newly checked one
		// redraws, which avoids a second redraw.
		if (optOpeningBracesOnSeparateLine.Checked)
		{
			UpdateBracesScheme();
		}
	}

	private void optOpeningBracesOnSameLine_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optOpeningBracesOnSameLine.Checked)
		{
			UpdateBracesScheme();
		}
	}

	private void chkIndentBraces_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateBracesScheme();
	}

	private void chkIncludeBracesForSingleStatementBlocks_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateBracesScheme();
	}

	private void chkPlaceElseAndCatchOnSameLineAsClosingBrace_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateBracesScheme();
	}

	private void UpdateBracesScheme()
	{
		if (_loading)
		{
			return;
		}
		// With the option hidden this branch is always taken; otherwise an unchecked box shows a
		// sample without braces instead of calling ShowBraceSample.
		if (chkIncludeBracesForSingleStatementBlocks.Checked || ! _showSingleStatementOption)
		{
			StyleOptions.ShowBraceSample(chkIndentBraces.Checked, optOpeningBracesOnSameLine.Checked, chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked, txtBracesScheme);
		}
		else
		{
			txtBracesScheme.Text = "if (Test)" + Constants.NewLineString + "    ...";
		}
	}

	internal System.Windows.Forms.GroupBox grpTitle;
	internal System.Windows.Forms.TextBox txtBracesScheme;
	internal System.Windows.Forms.Label label7;

	//Required by the Windows Form Designer
	private System.ComponentModel.IContainer components;
	internal System.Windows.Forms.CheckBox chkPlaceElseAndCatchOnSameLineAsClosingBrace;
	internal System.Windows.Forms.CheckBox chkIndentBraces;
	internal System.Windows.Forms.CheckBox chkIncludeBracesForSingleStatementBlocks;
	internal System.Windows.Forms.RadioButton optOpeningBracesOnSeparateLine;
	internal System.Windows.Forms.RadioButton optOpeningBracesOnSameLine;
}
