/*
 * Modal dialog that creates or edits one CFunctionReplacement, a rule that maps a global library
 * function with a given argument count to an instance or static method or property. AddReplacement
 * and EditReplacement fill the controls and run ShowDialog. They read the controls back only if
 * cmdOK_Click passed every check and set accepted. The radio-button handlers switch between the
 * static class box and the instance position spinner, and AdjustForJava hides the property
 * choices.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

internal class FunctionReplacementForm : Form
{
	internal FunctionReplacementForm()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if(disposing && components != null) 
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		numArgBecomingInstance = new NumericUpDown();
		lblPosition = new Label();
		txtStaticMemberClass = new TextBox();
		lblStaticMemberClassName = new Label();
		optStaticProperty = new RadioButton();
		optInstanceProperty = new RadioButton();
		optStaticMethod = new RadioButton();
		optInstanceMethod = new RadioButton();
		label4 = new Label();
		numNumberArgs = new NumericUpDown();
		label3 = new Label();
		txtReplacementMethod = new TextBox();
		txtFunctionToReplace = new TextBox();
		lblReplacementMember = new Label();
		label1 = new Label();
		cmdOK = new Button();
		cmdCancel = new Button();
		((ISupportInitialize)numArgBecomingInstance).BeginInit();
		((ISupportInitialize)numNumberArgs).BeginInit();
		SuspendLayout();
		// 
		// numArgBecomingInstance
		// 
		numArgBecomingInstance.Location = new Point(369, 176);
		numArgBecomingInstance.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
		numArgBecomingInstance.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		numArgBecomingInstance.Name = "numArgBecomingInstance";
		numArgBecomingInstance.Size = new Size(40, 20);
		numArgBecomingInstance.TabIndex = 14;
		numArgBecomingInstance.Value = new decimal(new int[] { 1, 0, 0, 0 });
		// 
		// lblPosition
		// 
		lblPosition.Location = new Point(10, 180);
		lblPosition.Name = "lblPosition";
		lblPosition.Size = new Size(353, 16);
		lblPosition.TabIndex = 13;
		lblPosition.Text = "Position of the argument which will become the instance variable:";
		// 
		// txtStaticMemberClass
		// 
		txtStaticMemberClass.Location = new Point(173, 146);
		txtStaticMemberClass.Name = "txtStaticMemberClass";
		txtStaticMemberClass.Size = new Size(236, 20);
		txtStaticMemberClass.TabIndex = 12;
		// 
		// lblStaticMemberClassName
		// 
		lblStaticMemberClassName.Location = new Point(10, 150);
		lblStaticMemberClassName.Name = "lblStaticMemberClassName";
		lblStaticMemberClassName.Size = new Size(155, 16);
		lblStaticMemberClassName.TabIndex = 11;
		lblStaticMemberClassName.Text = "Static member class name:";
		// 
		// optStaticProperty
		// 
		optStaticProperty.Location = new Point(302, 90);
		optStaticProperty.Name = "optStaticProperty";
		optStaticProperty.Size = new Size(107, 24);
		optStaticProperty.TabIndex = 8;
		optStaticProperty.Text = "Static property";
		optStaticProperty.CheckedChanged += new EventHandler(this.optStaticProperty_CheckedChanged);
		// 
		// optInstanceProperty
		// 
		optInstanceProperty.Location = new Point(173, 90);
		optInstanceProperty.Name = "optInstanceProperty";
		optInstanceProperty.Size = new Size(123, 24);
		optInstanceProperty.TabIndex = 7;
		optInstanceProperty.Text = "Instance property";
		optInstanceProperty.CheckedChanged += new EventHandler(this.optInstanceProperty_CheckedChanged);
		// 
		// optStaticMethod
		// 
		optStaticMethod.Location = new Point(302, 65);
		optStaticMethod.Name = "optStaticMethod";
		optStaticMethod.Size = new Size(107, 24);
		optStaticMethod.TabIndex = 6;
		optStaticMethod.Text = "Static method";
		optStaticMethod.CheckedChanged += new EventHandler(this.optStaticMethod_CheckedChanged);
		// 
		// optInstanceMethod
		// 
		optInstanceMethod.Checked = true;
		optInstanceMethod.Location = new Point(173, 65);
		optInstanceMethod.Name = "optInstanceMethod";
		optInstanceMethod.Size = new Size(123, 24);
		optInstanceMethod.TabIndex = 5;
		optInstanceMethod.TabStop = true;
		optInstanceMethod.Text = "Instance method";
		optInstanceMethod.CheckedChanged += new EventHandler(this.optInstanceMethod_CheckedChanged);
		// 
		// label4
		// 
		label4.Location = new Point(10, 71);
		label4.Name = "label4";
		label4.Size = new Size(136, 16);
		label4.TabIndex = 4;
		label4.Text = "Replace with:";
		// 
		// numNumberArgs
		// 
		numNumberArgs.Location = new Point(173, 38);
		numNumberArgs.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
		numNumberArgs.Name = "numNumberArgs";
		numNumberArgs.Size = new Size(40, 20);
		numNumberArgs.TabIndex = 3;
		// 
		// label3
		// 
		label3.Location = new Point(10, 42);
		label3.Name = "label3";
		label3.Size = new Size(153, 16);
		label3.TabIndex = 2;
		label3.Text = "Expected # of arguments:";
		// 
		// txtReplacementMethod
		// 
		txtReplacementMethod.Location = new Point(173, 120);
		txtReplacementMethod.Name = "txtReplacementMethod";
		txtReplacementMethod.Size = new Size(236, 20);
		txtReplacementMethod.TabIndex = 10;
		// 
		// txtFunctionToReplace
		// 
		txtFunctionToReplace.Location = new Point(173, 12);
		txtFunctionToReplace.Name = "txtFunctionToReplace";
		txtFunctionToReplace.Size = new Size(236, 20);
		txtFunctionToReplace.TabIndex = 1;
		// 
		// lblReplacementMember
		// 
		lblReplacementMember.Location = new Point(10, 124);
		lblReplacementMember.Name = "lblReplacementMember";
		lblReplacementMember.Size = new Size(165, 16);
		lblReplacementMember.TabIndex = 9;
		lblReplacementMember.Text = "Replacement method/property:";
		// 
		// label1
		// 
		label1.Location = new Point(10, 16);
		label1.Name = "label1";
		label1.Size = new Size(136, 16);
		label1.TabIndex = 0;
		label1.Text = "Function to replace:";
		// 
		// cmdOK
		// 
		cmdOK.Location = new Point(253, 211);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new Size(75, 23);
		cmdOK.TabIndex = 15;
		cmdOK.Text = "OK";
		cmdOK.Click += new EventHandler(this.cmdOK_Click);
		// 
		// cmdCancel
		// 
		cmdCancel.DialogResult = DialogResult.Cancel;
		cmdCancel.Location = new Point(334, 211);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new Size(75, 23);
		cmdCancel.TabIndex = 16;
		cmdCancel.Text = "Cancel";
		cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
		// 
		// frmFunctionReplacement
		// 
		AcceptButton = cmdOK;
		AutoScaleDimensions = new SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = cmdCancel;
		ClientSize = new Size(417, 242);
		Controls.Add(cmdOK);
		Controls.Add(cmdCancel);
		Controls.Add(numArgBecomingInstance);
		Controls.Add(lblPosition);
		Controls.Add(txtStaticMemberClass);
		Controls.Add(lblStaticMemberClassName);
		Controls.Add(optStaticProperty);
		Controls.Add(optInstanceProperty);
		Controls.Add(optStaticMethod);
		Controls.Add(optInstanceMethod);
		Controls.Add(label4);
		Controls.Add(numNumberArgs);
		Controls.Add(label3);
		Controls.Add(txtReplacementMethod);
		Controls.Add(txtFunctionToReplace);
		Controls.Add(lblReplacementMember);
		Controls.Add(label1);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "frmFunctionReplacement";
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "Function Replacement Details";
		((ISupportInitialize)numArgBecomingInstance).EndInit();
		((ISupportInitialize)numNumberArgs).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}

	/// <summary>
	/// Checks run in a fixed order and stop at the first failure, which shows a message and focuses
	/// the control at fault. Only when every check passes is accepted set, which tells the caller
	/// to keep the values.
	/// </summary>
	private void cmdOK_Click(object sender, EventArgs e)
	{
		int argumentCount;
		argumentCount = Convert.ToInt32(numNumberArgs.Value);
		CFunctionReplacement replacement;
		if (txtFunctionToReplace.Text.Trim().Length == 0)
		{
			MessageBox.Show(this, "Enter the name of the global " + SettingsLanguagesAndKeywords.TargetLanguageName +
				" library function to replace.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			txtFunctionToReplace.Focus();
			return;
		}
		// The duplicate check runs for a new rule or a renamed one. A clash needs both the trimmed
		// name and the argument count to match, so one function may have separate rules for 1 and
		// for 2 arguments. In edit mode the name box is disabled, so this block is skipped.
		if (isNew || txtFunctionToReplace.Text.Trim() != originalFunctionName)
		{
			foreach(CFunctionReplacement existing in existingReplacements)
			{
				replacement = existing;
				if(replacement.FunctionName == txtFunctionToReplace.Text.Trim() && replacement.ParamCount == argumentCount)
				{
					MessageBox.Show(this, "A replacement for " + txtFunctionToReplace.Text.Trim() + " with " +
					System.Convert.ToString(argumentCount) + " argument" + (argumentCount == 1 ? "" : "s") + " already exists.",
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					txtFunctionToReplace.Focus();
					return;
				}
			}
		}
		if (txtReplacementMethod.Text.Trim().Length == 0)
		{
			MessageBox.Show(this, "Enter the name of the method replacing the " + SettingsLanguagesAndKeywords.TargetLanguageName + " library function.",
				Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			txtReplacementMethod.Focus();
			return;
		}
		// A static property must take zero arguments, and both static choices require the name of
		// the class that owns the member.
		if(optStaticMethod.Checked || optStaticProperty.Checked)
		{
			if(argumentCount > 0 && optStaticProperty.Checked)
			{
				MessageBox.Show(this, "The number of arguments must be zero to convert to a static property.", 
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				numNumberArgs.Focus();
				return;
			}
			if (txtStaticMemberClass.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, "Enter the name of the class containing the static member " + txtReplacementMethod.Text.Trim() + ".",
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtStaticMemberClass.Focus();
				return;
			}
		}
		// An instance method needs at least one argument and an instance property exactly one, and
		// the position of the argument that becomes the instance must not exceed the count. For
		// example, 2 expected arguments with position 3 is rejected, while position 1 or 2 passes.
		// The spinner's own minimum keeps the position at 1 or more.
		if(optInstanceMethod.Checked || optInstanceProperty.Checked)
		{
			if (argumentCount == 0 && optInstanceMethod.Checked)
			{
				MessageBox.Show(this, "The number of arguments must be greater than zero to convert to an instance method.", 
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				numNumberArgs.Focus();
				return;
			}
			if (argumentCount != 1 && optInstanceProperty.Checked)
			{
				MessageBox.Show(this, "There must be exactly one expected argument in order to convert to an instance property.", 
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				numNumberArgs.Focus();
				return;
			}
			int instancePosition;
			instancePosition = Convert.ToInt32(numArgBecomingInstance.Value);
			if(instancePosition > argumentCount)
			{
				MessageBox.Show(this, "The position of the argument becoming the instance variable must be less than or equal to the number of expected arguments.", 
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				numArgBecomingInstance.Focus();
				return;
			}
		}
		// Closing any other way, such as Cancel, Escape or the window's close box, leaves accepted
		// false, so the caller discards the contents.
		accepted = true;
		this.Close();
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		this.Close();
	}

	/// <summary>
	/// Returns a new rule built from the trimmed control values, or null if the dialog was
	/// cancelled. The third constructor argument is true for either instance option, and the fourth
	/// is true for either method option.
	/// </summary>
	internal CFunctionReplacement AddReplacement(Form owner, List<CFunctionReplacement> replacements)
	{
		existingReplacements = replacements;
		isNew = true;
		EnableInstanceOptions();
		if(SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
		{
			AdjustForJava();
		}
		ShowDialog(owner);
		if (accepted)
		{
			return new CFunctionReplacement(txtFunctionToReplace.Text.Trim(), System.Convert.ToInt32(numNumberArgs.Value), optInstanceMethod.Checked || optInstanceProperty.Checked, optInstanceMethod.Checked || optStaticMethod.Checked,
				txtReplacementMethod.Text.Trim(), txtStaticMemberClass.Text.Trim(), System.Convert.ToInt32(numArgBecomingInstance.Value));
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Loads the rule, locks its function name, and on acceptance writes the edited values back
	/// into the same object and returns true. The list is not changed here. Only one of
	/// OldClassParNum or NewClassName is loaded and saved, depending on IsObject.
	/// </summary>
	internal bool EditReplacement(Form owner, CFunctionReplacement replacement, List<CFunctionReplacement> replacements)
	{
		existingReplacements = replacements;
		originalFunctionName = replacement.FunctionName;
		if(replacement.IsObject)
		{
			EnableInstanceOptions();
		}
		else
		{
			EnableStaticOptions();
		}
		txtFunctionToReplace.Enabled = false;
		txtFunctionToReplace.Text = replacement.FunctionName;
		numNumberArgs.Value = replacement.ParamCount;
		// IsObject picks instance versus static. A true IsStatic picks the method option and a
		// false one the property option, which matches how the values are saved below.
		optInstanceMethod.Checked = replacement.IsObject && replacement.IsStatic;
		optInstanceProperty.Checked = replacement.IsObject && !replacement.IsStatic;
		optStaticMethod.Checked = !replacement.IsObject && replacement.IsStatic;
		optStaticProperty.Checked = !replacement.IsObject && !replacement.IsStatic;
		txtReplacementMethod.Text = replacement.Name;
		if(replacement.IsObject)
		{
			numArgBecomingInstance.Value = replacement.OldClassParNum;
		}
		else
		{
			txtStaticMemberClass.Text = replacement.NewClassName;
		}
		if(SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
		{
			AdjustForJava();
		}
		ShowDialog(owner);
		if(accepted)
		{
			replacement.FunctionName = txtFunctionToReplace.Text.Trim();
			replacement.ParamCount = Convert.ToInt32(numNumberArgs.Value);
			replacement.IsObject = optInstanceMethod.Checked || optInstanceProperty.Checked;
			replacement.IsStatic = optInstanceMethod.Checked || optStaticMethod.Checked;
			replacement.Name = txtReplacementMethod.Text.Trim();
			if(replacement.IsObject)
			{
				replacement.OldClassParNum = Convert.ToInt32(numArgBecomingInstance.Value);
			}
			else
			{
				replacement.NewClassName = txtStaticMemberClass.Text.Trim();
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Hides both property options, then moves every control below the radio rows up by one
	/// radio-button height. The form is shortened by the same amount to close the gap.
	/// </summary>
	private void AdjustForJava()
	{
		optInstanceProperty.Visible = false;
		optStaticProperty.Visible = false;
		lblReplacementMember.Text = "Replacement method:";
		int offset;
		offset = optStaticProperty.Height;
		lblReplacementMember.Top = lblReplacementMember.Top - offset;
		txtReplacementMethod.Top = txtReplacementMethod.Top - offset;
		lblStaticMemberClassName.Top = lblStaticMemberClassName.Top - offset;
		txtStaticMemberClass.Top = txtStaticMemberClass.Top - offset;
		lblPosition.Top = lblPosition.Top - offset;
		numArgBecomingInstance.Top = numArgBecomingInstance.Top - offset;
		cmdCancel.Top = cmdCancel.Top - offset;
		cmdOK.Top = cmdOK.Top - offset;
		Height -= offset;
	}

	private void optInstanceMethod_CheckedChanged(object sender, EventArgs e)
	{
		if(optInstanceMethod.Checked)
		{
			EnableInstanceOptions();
		}
	}

	private void optStaticMethod_CheckedChanged(object sender, EventArgs e)
	{
		if(optStaticMethod.Checked)
		{
			EnableStaticOptions();
		}
	}

	private void optInstanceProperty_CheckedChanged(object sender, EventArgs e)
	{
		if(optInstanceProperty.Checked)
		{
			EnableInstanceOptions();
		}
	}

	private void optStaticProperty_CheckedChanged(object sender, EventArgs e)
	{
		if(optStaticProperty.Checked)
		{
			EnableStaticOptions();
		}
	}

	/// <summary>
	/// Instance rules use the argument position and ignore the static class name, so only the
	/// position controls stay enabled. EnableStaticOptions does the reverse.
	/// </summary>
	private void EnableInstanceOptions()
	{
		txtStaticMemberClass.Enabled = false;
		lblStaticMemberClassName.Enabled = false;
		lblPosition.Enabled = true;
		numArgBecomingInstance.Enabled = true;
	}

	private void EnableStaticOptions()
	{
		txtStaticMemberClass.Enabled = true;
		lblStaticMemberClassName.Enabled = true;
		lblPosition.Enabled = false;
		numArgBecomingInstance.Enabled = false;
	}

	private bool isNew;
	private string originalFunctionName = "";
	private bool accepted;
	private List<CFunctionReplacement> existingReplacements = new List<CFunctionReplacement>();
	private NumericUpDown numArgBecomingInstance;
	private Label lblPosition;
	private TextBox txtStaticMemberClass;
	private Label lblStaticMemberClassName;
	private RadioButton optStaticProperty;
	private RadioButton optInstanceProperty;
	private RadioButton optStaticMethod;
	private RadioButton optInstanceMethod;
	private Label label4;
	private NumericUpDown numNumberArgs;
	private Label label3;
	private TextBox txtReplacementMethod;
	private TextBox txtFunctionToReplace;
	private Label lblReplacementMember;
	private Label label1;
	private Button cmdOK;
	private Button cmdCancel;

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private IContainer components = null;
}
