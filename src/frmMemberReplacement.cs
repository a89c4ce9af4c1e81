/*
 * Provides a modal dialog for defining or editing one member replacement: the original member's
 * kind, name and argument count, and the member that replaces it, with its kind, name, class,
 * instance argument and argument list. AddMemberReplacement or EditMemberReplacement sets the
 * shared key and mode fields, then shows the form. cmdOK_Click validates the inputs and sets
 * m_accepted only when they pass. After the dialog closes, the caller's method builds the result
 * from the controls through CurrentReplacement. The radio-button handlers keep the dependent
 * controls enabled or disabled through three Update methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

class frmMemberReplacement : Form
{
  /// <summary>
  /// m_isNew selects add or edit mode and controls the duplicate check. m_accepted stays false
  /// unless OK passes validation, so closing any other way yields no result.
  /// </summary>
  bool m_isNew, m_accepted;
  Dictionary<string, List<DorbevoMemberReplacement>> m_replacements = new Dictionary<string, List<DorbevoMemberReplacement>>();
  /// <summary>
  /// Name of the entry being edited, compared in cmdOK_Click so that an unchanged name is not
  /// reported as a duplicate of itself.
  /// </summary>
  string m_originalName = "";
  /// <summary>
  /// Key passed to DorbevoMemberReplacementManager.ExistsReplacement for the duplicate lookup.
  /// </summary>
  string m_replacementKey = "";

  internal frmMemberReplacement()
  {
    InitializeComponent();

    // These calls run in this order because UpdateReplacementControls enables the
    // instance-argument controls for any instance replacement. UpdateArgBecomingInstanceControls
    // must then run last to narrow that.
    UpdateOriginalControls();

    UpdateReplacementControls();

    UpdateArgBecomingInstanceControls();

    // Replaces the designer captions "Instance field/property" and "Static field/property" at
    // runtime, so the four field options show the shorter wording.
    optOriginalInstancePropertyOrField.Text = "Instance field";
    optOriginalStaticPropertyOrField.Text = "Static field";
    optReplacementInstancePropertyOrField.Text = "Instance field";
    optReplacementStaticPropertyOrField.Text = "Static field";
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null) {
      components.Dispose();
    }
    base.Dispose(disposing);
  }


  System.Windows.Forms.Button cmdOK;
  System.Windows.Forms.Button cmdCancel;
  System.Windows.Forms.GroupBox groupBox1;
  System.Windows.Forms.NumericUpDown numNumberArgs;
  System.Windows.Forms.RadioButton optOriginalStaticPropertyOrField;
  System.Windows.Forms.RadioButton optOriginalInstancePropertyOrField;
  System.Windows.Forms.RadioButton optOriginalStaticMethod;
  System.Windows.Forms.RadioButton optOriginalInstanceMethod;
  System.Windows.Forms.GroupBox groupBox2;
  System.Windows.Forms.TextBox txtNewStaticMemberClass;
  System.Windows.Forms.Label lblNewStaticMemberClass;
  System.Windows.Forms.TextBox txtReplacementMemberName;
  System.Windows.Forms.Label lblReplacementMember;
  System.Windows.Forms.RadioButton optReplacementStaticPropertyOrField;
  System.Windows.Forms.RadioButton optReplacementInstancePropertyOrField;
  System.Windows.Forms.RadioButton optReplacementStaticMethod;
  System.Windows.Forms.RadioButton optReplacementInstanceMethod;
  System.Windows.Forms.NumericUpDown numArgBecomingInstance;
  System.Windows.Forms.Label lblArgumentBecomingInstanceObject;
  System.Windows.Forms.TextBox txtNewArgumentOrdering;
  System.Windows.Forms.Label lblNewArgumentList;
  System.Windows.Forms.CheckBox chkIncludeCommentedOutMemberCall;
  System.Windows.Forms.Label lblArgOrderingNote1;
  System.Windows.Forms.Label lblArgOrderingNote5;
  System.Windows.Forms.Label lblArgOrderingNote3;
  System.Windows.Forms.Label lblArgOrderingNote2;
  System.Windows.Forms.Label lblArgOrderingNote4;
  System.Windows.Forms.Label lblArgOrderingNote6;
  System.Windows.Forms.TextBox txtOriginalMemberName;
  System.Windows.Forms.Label label1;
  System.Windows.Forms.Label lblNumberArgs;

  System.ComponentModel.IContainer components = null;

  /// <summary>
  /// Designer layout. numNumberArgs allows 0 to 20 and numArgBecomingInstance allows 1 to 20,
  /// starting at 1. Enter triggers OK and Esc triggers Cancel. Each group starts with its
  /// instance-method option checked.
  /// </summary>
  void InitializeComponent()
  {
    
    cmdOK = new System.Windows.Forms.Button();
    cmdCancel = new System.Windows.Forms.Button();
    groupBox1 = new System.Windows.Forms.GroupBox();
    txtOriginalMemberName = new System.Windows.Forms.TextBox();
    label1 = new System.Windows.Forms.Label();
    numNumberArgs = new System.Windows.Forms.NumericUpDown();
    lblNumberArgs = new System.Windows.Forms.Label();
    optOriginalStaticPropertyOrField = new System.Windows.Forms.RadioButton();
    optOriginalInstancePropertyOrField = new System.Windows.Forms.RadioButton();
    optOriginalStaticMethod = new System.Windows.Forms.RadioButton();
    optOriginalInstanceMethod = new System.Windows.Forms.RadioButton();
    groupBox2 = new System.Windows.Forms.GroupBox();
    lblArgOrderingNote6 = new System.Windows.Forms.Label();
    lblArgOrderingNote4 = new System.Windows.Forms.Label();
    lblArgOrderingNote5 = new System.Windows.Forms.Label();
    lblArgOrderingNote3 = new System.Windows.Forms.Label();
    lblArgOrderingNote2 = new System.Windows.Forms.Label();
    lblArgOrderingNote1 = new System.Windows.Forms.Label();
    chkIncludeCommentedOutMemberCall = new System.Windows.Forms.CheckBox();
    txtNewArgumentOrdering = new System.Windows.Forms.TextBox();
    lblNewArgumentList = new System.Windows.Forms.Label();
    numArgBecomingInstance = new System.Windows.Forms.NumericUpDown();
    lblArgumentBecomingInstanceObject = new System.Windows.Forms.Label();
    txtNewStaticMemberClass = new System.Windows.Forms.TextBox();
    lblNewStaticMemberClass = new System.Windows.Forms.Label();
    txtReplacementMemberName = new System.Windows.Forms.TextBox();
    lblReplacementMember = new System.Windows.Forms.Label();
    optReplacementStaticPropertyOrField = new System.Windows.Forms.RadioButton();
    optReplacementInstancePropertyOrField = new System.Windows.Forms.RadioButton();
    optReplacementStaticMethod = new System.Windows.Forms.RadioButton();
    optReplacementInstanceMethod = new System.Windows.Forms.RadioButton();
    ((System.ComponentModel.ISupportInitialize)(numNumberArgs)).BeginInit();
    groupBox1.SuspendLayout();
    ((System.ComponentModel.ISupportInitialize)(numArgBecomingInstance)).BeginInit();
    groupBox2.SuspendLayout();
    SuspendLayout();

    cmdOK.Location = new System.Drawing.Point(194, 549);
    cmdOK.Name = "cmdOK";
    cmdOK.Size = new System.Drawing.Size(75, 23);
    cmdOK.TabIndex = 2;
    cmdOK.Text = "OK";
    cmdOK.Click += cmdOK_Click;

    cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    cmdCancel.Location = new System.Drawing.Point(275, 549);
    cmdCancel.Name = "cmdCancel";
    cmdCancel.Size = new System.Drawing.Size(75, 23);
    cmdCancel.TabIndex = 3;
    cmdCancel.Text = "Cancel";
    cmdCancel.Click += cmdCancel_Click;

    groupBox1.BackColor = System.Drawing.SystemColors.Control;
    groupBox1.Controls.Add(txtOriginalMemberName);
    groupBox1.Controls.Add(label1);
    groupBox1.Controls.Add(numNumberArgs);
    groupBox1.Controls.Add(lblNumberArgs);
    groupBox1.Controls.Add(optOriginalStaticPropertyOrField);
    groupBox1.Controls.Add(optOriginalInstancePropertyOrField);
    groupBox1.Controls.Add(optOriginalStaticMethod);
    groupBox1.Controls.Add(optOriginalInstanceMethod);
    groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
    groupBox1.Location = new System.Drawing.Point(12, 12);
    groupBox1.Name = "groupBox1";
    groupBox1.Size = new System.Drawing.Size(338, 137);
    groupBox1.TabIndex = 0;
    groupBox1.TabStop = false;
    groupBox1.Text = "Original Member";

    txtOriginalMemberName.Location = new System.Drawing.Point(167, 79);
    txtOriginalMemberName.Name = "txtOriginalMemberName";
    txtOriginalMemberName.Size = new System.Drawing.Size(165, 20);
    txtOriginalMemberName.TabIndex = 5;

    label1.Location = new System.Drawing.Point(9, 82);
    label1.Name = "label1";
    label1.Size = new System.Drawing.Size(155, 16);
    label1.TabIndex = 4;
    label1.Text = "Original member name:";

    numNumberArgs.Location = new System.Drawing.Point(167, 105);
    numNumberArgs.Maximum = new decimal(new int[] {20, 0, 0, 0});
    numNumberArgs.Name = "numNumberArgs";
    numNumberArgs.Size = new System.Drawing.Size(40, 20);
    numNumberArgs.TabIndex = 7;

    lblNumberArgs.Location = new System.Drawing.Point(9, 108);
    lblNumberArgs.Name = "lblNumberArgs";
    lblNumberArgs.Size = new System.Drawing.Size(155, 16);
    lblNumberArgs.TabIndex = 6;
    lblNumberArgs.Text = "Expected # of arguments:";

    optOriginalStaticPropertyOrField.Location = new System.Drawing.Point(182, 49);
    optOriginalStaticPropertyOrField.Name = "optOriginalStaticPropertyOrField";
    optOriginalStaticPropertyOrField.Size = new System.Drawing.Size(150, 24);
    optOriginalStaticPropertyOrField.TabIndex = 3;
    optOriginalStaticPropertyOrField.Text = "Static field/property";
    optOriginalStaticPropertyOrField.CheckedChanged += optOriginalStaticPropertyOrField_CheckedChanged;

    optOriginalInstancePropertyOrField.Location = new System.Drawing.Point(22, 49);
    optOriginalInstancePropertyOrField.Name = "optOriginalInstancePropertyOrField";
    optOriginalInstancePropertyOrField.Size = new System.Drawing.Size(154, 24);
    optOriginalInstancePropertyOrField.TabIndex = 2;
    optOriginalInstancePropertyOrField.Text = "Instance field/property";
    optOriginalInstancePropertyOrField.CheckedChanged += optOriginalInstancePropertyOrField_CheckedChanged;

    optOriginalStaticMethod.Location = new System.Drawing.Point(182, 24);
    optOriginalStaticMethod.Name = "optOriginalStaticMethod";
    optOriginalStaticMethod.Size = new System.Drawing.Size(120, 24);
    optOriginalStaticMethod.TabIndex = 1;
    optOriginalStaticMethod.Text = "Static method";
    optOriginalStaticMethod.CheckedChanged += optOriginalStaticMethod_CheckedChanged;

    optOriginalInstanceMethod.Checked = true;
    optOriginalInstanceMethod.Location = new System.Drawing.Point(22, 24);
    optOriginalInstanceMethod.Name = "optOriginalInstanceMethod";
    optOriginalInstanceMethod.Size = new System.Drawing.Size(142, 24);
    optOriginalInstanceMethod.TabIndex = 0;
    optOriginalInstanceMethod.TabStop = true;
    optOriginalInstanceMethod.Text = "Instance method";
    optOriginalInstanceMethod.CheckedChanged += optOriginalInstanceMethod_CheckedChanged;

    groupBox2.BackColor = System.Drawing.Color.Transparent;
    groupBox2.Controls.Add(lblArgOrderingNote6);
    groupBox2.Controls.Add(lblArgOrderingNote4);
    groupBox2.Controls.Add(lblArgOrderingNote5);
    groupBox2.Controls.Add(lblArgOrderingNote3);
    groupBox2.Controls.Add(lblArgOrderingNote2);
    groupBox2.Controls.Add(lblArgOrderingNote1);
    groupBox2.Controls.Add(chkIncludeCommentedOutMemberCall);
    groupBox2.Controls.Add(txtNewArgumentOrdering);
    groupBox2.Controls.Add(lblNewArgumentList);
    groupBox2.Controls.Add(numArgBecomingInstance);
    groupBox2.Controls.Add(lblArgumentBecomingInstanceObject);
    groupBox2.Controls.Add(txtNewStaticMemberClass);
    groupBox2.Controls.Add(lblNewStaticMemberClass);
    groupBox2.Controls.Add(txtReplacementMemberName);
    groupBox2.Controls.Add(lblReplacementMember);
    groupBox2.Controls.Add(optReplacementStaticPropertyOrField);
    groupBox2.Controls.Add(optReplacementInstancePropertyOrField);
    groupBox2.Controls.Add(optReplacementStaticMethod);
    groupBox2.Controls.Add(optReplacementInstanceMethod);
    groupBox2.Location = new System.Drawing.Point(12, 164);
    groupBox2.Name = "groupBox2";
    groupBox2.Size = new System.Drawing.Size(338, 379);
    groupBox2.TabIndex = 1;
    groupBox2.TabStop = false;
    groupBox2.Text = "Replacement Member";

    lblArgOrderingNote6.Location = new System.Drawing.Point(27, 351);
    lblArgOrderingNote6.Name = "lblArgOrderingNote6";
    lblArgOrderingNote6.Size = new System.Drawing.Size(305, 16);
    lblArgOrderingNote6.TabIndex = 18;
    lblArgOrderingNote6.Text = "Example: \"foo\", a2, a1, 4, instance";

    lblArgOrderingNote4.Location = new System.Drawing.Point(27, 312);
    lblArgOrderingNote4.Name = "lblArgOrderingNote4";
    lblArgOrderingNote4.Size = new System.Drawing.Size(305, 16);
    lblArgOrderingNote4.TabIndex = 16;
    lblArgOrderingNote4.Text = "- All other tokens are included as literals.";

    lblArgOrderingNote5.Location = new System.Drawing.Point(27, 333);
    lblArgOrderingNote5.Name = "lblArgOrderingNote5";
    lblArgOrderingNote5.Size = new System.Drawing.Size(305, 16);
    lblArgOrderingNote5.TabIndex = 17;
    lblArgOrderingNote5.Text = "Example: a1, a3, a2";

    lblArgOrderingNote3.Location = new System.Drawing.Point(27, 280);
    lblArgOrderingNote3.Name = "lblArgOrderingNote3";
    lblArgOrderingNote3.Size = new System.Drawing.Size(305, 32);
    lblArgOrderingNote3.TabIndex = 15;
    lblArgOrderingNote3.Text = "- Use \'instance\' for the original instance qualifier (only applies to instance members replaced by static methods).";

    lblArgOrderingNote2.Location = new System.Drawing.Point(27, 248);
    lblArgOrderingNote2.Name = "lblArgOrderingNote2";
    lblArgOrderingNote2.Size = new System.Drawing.Size(305, 32);
    lblArgOrderingNote2.TabIndex = 14;
    lblArgOrderingNote2.Text = "- Use an \'a\' prefix for original arguments, followed by the original position (1-based).";

    lblArgOrderingNote1.Location = new System.Drawing.Point(27, 232);
    lblArgOrderingNote1.Name = "lblArgOrderingNote1";
    lblArgOrderingNote1.Size = new System.Drawing.Size(305, 16);
    lblArgOrderingNote1.TabIndex = 13;
    lblArgOrderingNote1.Text = "- Use a comma-delimited list.";

    chkIncludeCommentedOutMemberCall.AutoSize = true;
    chkIncludeCommentedOutMemberCall.Location = new System.Drawing.Point(12, 117);
    chkIncludeCommentedOutMemberCall.Name = "chkIncludeCommentedOutMemberCall";
    chkIncludeCommentedOutMemberCall.Size = new System.Drawing.Size(250, 17);
    chkIncludeCommentedOutMemberCall.TabIndex = 6;
    chkIncludeCommentedOutMemberCall.Text = "Include the commented out original member call";
    chkIncludeCommentedOutMemberCall.UseVisualStyleBackColor = true;

    txtNewArgumentOrdering.Location = new System.Drawing.Point(167, 202);
    txtNewArgumentOrdering.Name = "txtNewArgumentOrdering";
    txtNewArgumentOrdering.Size = new System.Drawing.Size(165, 20);
    txtNewArgumentOrdering.TabIndex = 12;

    lblNewArgumentList.Location = new System.Drawing.Point(9, 205);
    lblNewArgumentList.Name = "lblNewArgumentList";
    lblNewArgumentList.Size = new System.Drawing.Size(155, 16);
    lblNewArgumentList.TabIndex = 11;
    lblNewArgumentList.Text = "New argument list:";

    numArgBecomingInstance.Location = new System.Drawing.Point(292, 86);
    numArgBecomingInstance.Maximum = new decimal(new int[] {20, 0, 0, 0});
    numArgBecomingInstance.Minimum = new decimal(new int[] {1, 0, 0, 0});
    numArgBecomingInstance.Name = "numArgBecomingInstance";
    numArgBecomingInstance.Size = new System.Drawing.Size(40, 20);
    numArgBecomingInstance.TabIndex = 5;
    numArgBecomingInstance.Value = new decimal(new int[] {1, 0, 0, 0});

    lblArgumentBecomingInstanceObject.Location = new System.Drawing.Point(9, 89);
    lblArgumentBecomingInstanceObject.Name = "lblArgumentBecomingInstanceObject";
    lblArgumentBecomingInstanceObject.Size = new System.Drawing.Size(277, 16);
    lblArgumentBecomingInstanceObject.TabIndex = 4;
    lblArgumentBecomingInstanceObject.Text = "Argument which will become the instance object:";

    txtNewStaticMemberClass.Location = new System.Drawing.Point(167, 176);
    txtNewStaticMemberClass.Name = "txtNewStaticMemberClass";
    txtNewStaticMemberClass.Size = new System.Drawing.Size(165, 20);
    txtNewStaticMemberClass.TabIndex = 10;

    lblNewStaticMemberClass.Location = new System.Drawing.Point(9, 179);
    lblNewStaticMemberClass.Name = "lblNewStaticMemberClass";
    lblNewStaticMemberClass.Size = new System.Drawing.Size(155, 16);
    lblNewStaticMemberClass.TabIndex = 9;
    lblNewStaticMemberClass.Text = "New static member class:";

    txtReplacementMemberName.Location = new System.Drawing.Point(167, 150);
    txtReplacementMemberName.Name = "txtReplacementMemberName";
    txtReplacementMemberName.Size = new System.Drawing.Size(165, 20);
    txtReplacementMemberName.TabIndex = 8;

    lblReplacementMember.Location = new System.Drawing.Point(9, 153);
    lblReplacementMember.Name = "lblReplacementMember";
    lblReplacementMember.Size = new System.Drawing.Size(155, 16);
    lblReplacementMember.TabIndex = 7;
    lblReplacementMember.Text = "Replacement member name:";

    optReplacementStaticPropertyOrField.Location = new System.Drawing.Point(182, 49);
    optReplacementStaticPropertyOrField.Name = "optReplacementStaticPropertyOrField";
    optReplacementStaticPropertyOrField.Size = new System.Drawing.Size(150, 24);
    optReplacementStaticPropertyOrField.TabIndex = 3;
    optReplacementStaticPropertyOrField.Text = "Static field/property";
    optReplacementStaticPropertyOrField.CheckedChanged += optReplacementStaticPropertyOrField_CheckedChanged;

    optReplacementInstancePropertyOrField.Location = new System.Drawing.Point(22, 49);
    optReplacementInstancePropertyOrField.Name = "optReplacementInstancePropertyOrField";
    optReplacementInstancePropertyOrField.Size = new System.Drawing.Size(157, 24);
    optReplacementInstancePropertyOrField.TabIndex = 2;
    optReplacementInstancePropertyOrField.Text = "Instance field/property";
    optReplacementInstancePropertyOrField.CheckedChanged += optReplacementInstancePropertyOrField_CheckedChanged;

    optReplacementStaticMethod.Location = new System.Drawing.Point(182, 24);
    optReplacementStaticMethod.Name = "optReplacementStaticMethod";
    optReplacementStaticMethod.Size = new System.Drawing.Size(150, 24);
    optReplacementStaticMethod.TabIndex = 1;
    optReplacementStaticMethod.Text = "Static method";
    optReplacementStaticMethod.CheckedChanged += optReplacementStaticMethod_CheckedChanged;

    optReplacementInstanceMethod.Checked = true;
    optReplacementInstanceMethod.Location = new System.Drawing.Point(22, 24);
    optReplacementInstanceMethod.Name = "optReplacementInstanceMethod";
    optReplacementInstanceMethod.Size = new System.Drawing.Size(154, 24);
    optReplacementInstanceMethod.TabIndex = 0;
    optReplacementInstanceMethod.TabStop = true;
    optReplacementInstanceMethod.Text = "Instance method";
    optReplacementInstanceMethod.CheckedChanged += optReplacementInstanceMethod_CheckedChanged;

    AcceptButton = cmdOK;
    AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    CancelButton = cmdCancel;
    ClientSize = new System.Drawing.Size(361, 582);
    Controls.Add(groupBox2);
    Controls.Add(groupBox1);
    Controls.Add(cmdOK);
    Controls.Add(cmdCancel);
    FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    MaximizeBox = false;
    MinimizeBox = false;
    Name = "frmMemberReplacement";
    ShowInTaskbar = false;
    StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
    Text = "Member Replacements";
    groupBox1.ResumeLayout(false);
    groupBox1.PerformLayout();
    ((System.ComponentModel.ISupportInitialize)(numNumberArgs)).EndInit();
    groupBox2.ResumeLayout(false);
    groupBox2.PerformLayout();
    ((System.ComponentModel.ISupportInitialize)(numArgBecomingInstance)).EndInit();
    ResumeLayout(false);
  }



  void cmdOK_Click(object sender, EventArgs e)
  {
    // Each flag combines two of the four radio buttons in its group. For example, Instance field
    // gives isInstance true and isMethod false.
    string originalName = txtOriginalMemberName.Text.Trim();
    bool originalIsInstance = optOriginalInstanceMethod.Checked || optOriginalInstancePropertyOrField.Checked;
    bool originalIsMethod = optOriginalInstanceMethod.Checked || optOriginalStaticMethod.Checked;
    int numberArgs = Convert.ToInt32(numNumberArgs.Value);
    string replacementName = txtReplacementMemberName.Text.Trim();
    bool replacementIsInstance = optReplacementInstanceMethod.Checked || optReplacementInstancePropertyOrField.Checked;

    // Each failed check shows a message, focuses the offending control and returns without
    // closing, so the user can correct the input and press OK again.
    if (originalName.Length == 0) {
      MessageBox.Show(this, "Enter the name of the original member to replace.", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
      txtOriginalMemberName.Focus();
      return;
    }

    // An edit that keeps the original name skips the lookup, because the entry being edited would
    // otherwise match itself. The match uses name, instance flag, method flag and argument count
    // together.
    if (m_isNew || originalName != m_originalName) {
      if (DorbevoMemberReplacementManager.ExistsReplacement(m_replacementKey, originalName, originalIsInstance, originalIsMethod, numberArgs)) {
        MessageBox.Show(this, "A replacement for " + originalName + " already exists.", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        txtOriginalMemberName.Focus();
        return;
      }
    }

    if (replacementName.Length == 0) {
      MessageBox.Show(this, "Enter the name of the member replacing the original member.", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
      txtReplacementMemberName.Focus();
      return;
    }

    // Looks for the token 'instance' in the new argument list. It is only meaningful when an
    // instance original becomes a static replacement, so the two checks below reject the other
    // combinations.
    bool usesInstanceQualifier = Constants.IndexOfVariantFromLeftOperand(txtNewArgumentOrdering.Text, "instance", 0, false, true) > -1;

    if (usesInstanceQualifier) {
      if (! originalIsInstance) {
        MessageBox.Show(this, "You\'ve entered \'instance\' in the new argument list, but the original member is static.", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        txtNewArgumentOrdering.Focus();
        return;
      }
      if (replacementIsInstance) {
        MessageBox.Show(this, "You\'ve entered \'instance\' in the new argument list, but the replacement method is an instance method.", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        txtNewArgumentOrdering.Focus();
        return;
      }
    } else {
      // Only a static method replacement triggers this prompt, because only a method has an
      // argument list in which to place the qualifier. A static field or property replacement
      // passes silently. Answering No leaves the dialog open.
      if (originalIsInstance && ! replacementIsInstance && optReplacementStaticMethod.Checked) {
        if (MessageBox.Show(this, "You are converting an instance member to a static method, but not using the instance qualifier - are you sure?", System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
          return;
        }
      }
    }

    // When a static method becomes an instance member, one original argument becomes the object.
    // The count must be at least 1, and the chosen position must lie within the count. For
    // example, 3 arguments with position 4 is rejected, while position 2 is accepted.
    if (replacementIsInstance) {
      if (optOriginalStaticMethod.Checked) {
        if (numberArgs == 0) {
          MessageBox.Show(this, "The number of arguments must be greater than zero to convert from a static method to an instance member (one argument is used to qualify the member).", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
          numNumberArgs.Focus();
          return;
        }
        int argBecomingInstance = Convert.ToInt32(numArgBecomingInstance.Value);
        if (argBecomingInstance > numberArgs) {
          MessageBox.Show(this, "The position of the argument becoming the instance variable must be less than or equal to the number of expected arguments.", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
          numArgBecomingInstance.Focus();
          return;
        }          
      } else if (! originalIsMethod && ! originalIsInstance) {
        if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.JavaCode) {
          MessageBox.Show(this, "A static field cannot be converted to an instance member (there is nothing that can be used as the new instance object).", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        } else {
          MessageBox.Show(this, "A static field or property cannot be converted to an instance member (there is nothing that can be used as the new instance object).", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }
        return;
      }
    } else {
      // A static replacement has no instance to qualify it, so the class name is required.
      if (txtNewStaticMemberClass.Text.Trim().Length == 0) {
        MessageBox.Show(this, "Enter the name of the class containing the static member " + replacementName + ".", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        txtNewStaticMemberClass.Focus();
        return;
      }
    }

    // Operator names, detected by their leading identifier, are allowed only as instance members
    // replaced by instance methods.
    if (originalIsMethod && Constants.GetVariableNameAtStart(originalName) == "operator") {
      if (! originalIsInstance) {
        MessageBox.Show(this, "C++ to Java Converter does not allow replacing static operator invocations.", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        txtOriginalMemberName.Focus();
        return;
      }
      if (! replacementIsInstance) {
        MessageBox.Show(this, "C++ to Java Converter only allows replacing operator invocations with instance methods.", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        txtOriginalMemberName.Focus();
        return;
      }
      // Spaces are removed before comparing, so "operator ( )" matches "operator()" as well.
      string operatorName = originalName.Replace(" ", "");
      if (operatorName == "operator," || operatorName == "operator()") {
        MessageBox.Show(this, "C++ to Java Converter does not allow replacing invocations of this operator.", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        txtOriginalMemberName.Focus();
        return;
      }
    }

    // Set before Close so that the Add or Edit method, which resumes after ShowDialog returns,
    // builds and returns the replacement.
    m_accepted = true;
    Close();
  }

  void cmdCancel_Click(object sender, EventArgs e)
  {
    // Leaves m_accepted false, so the caller receives null or false.
    Close();
  }


  /// <summary>
  /// Resets the form to add mode and blocks until the dialog closes. It returns a new replacement
  /// built from the controls if OK was accepted, otherwise null.
  /// </summary>
  internal DorbevoMemberReplacement AddMemberReplacement(Form owner, Dictionary<string, List<DorbevoMemberReplacement>> replacements, string replacementKey)
  {
    m_replacements = replacements;
    m_replacementKey = replacementKey;
    m_isNew = true;
    m_originalName = "";
    this.ShowDialog(owner);
    if (m_accepted) {
      return this.CurrentReplacement;
    }
    return null;
  }

  /// <summary>
  /// Builds a fresh replacement from the current control values, trimming text and converting the
  /// decimal spinners to int. The class name and instance argument number are always passed,
  /// whichever kind is selected.
  /// </summary>
  DorbevoMemberReplacement CurrentReplacement
  {
    get {
      return new DorbevoMemberReplacement(txtOriginalMemberName.Text.Trim(), optOriginalInstanceMethod.Checked || optOriginalInstancePropertyOrField.Checked, optOriginalInstanceMethod.Checked || optOriginalStaticMethod.Checked, Convert.ToInt32(numNumberArgs.Value), txtReplacementMemberName.Text.Trim(), optReplacementInstanceMethod.Checked || optReplacementInstancePropertyOrField.Checked, optReplacementInstanceMethod.Checked || optReplacementStaticMethod.Checked, txtNewStaticMemberClass.Text.Trim(), Convert.ToInt32(numArgBecomingInstance.Value), chkIncludeCommentedOutMemberCall.Checked, txtNewArgumentOrdering.Text.Trim());
    }
  }


  /// <summary>
  /// Loads an existing replacement into the controls, then shows the dialog. On acceptance it
  /// overwrites the caller's reference with a newly built object and returns true. Otherwise the
  /// reference is untouched and the method returns false. The original name box is disabled, so the
  /// name stays fixed while editing.
  /// </summary>
  internal bool EditMemberReplacement(Form owner, ref DorbevoMemberReplacement replacement, Dictionary<string, List<DorbevoMemberReplacement>> replacements, string replacementKey)
  {
    m_replacements = replacements;
    m_replacementKey = replacementKey;
    m_isNew = false;
    m_originalName = replacement.ClassMemberName;
    txtOriginalMemberName.Enabled = false;
    txtOriginalMemberName.Text = replacement.ClassMemberName;
    // For each group, exactly one of the four boolean pairs is true, so exactly one radio button
    // ends up checked.
    optOriginalInstanceMethod.Checked = replacement.IsInstance && replacement.IsMethod;
    optOriginalInstancePropertyOrField.Checked = replacement.IsInstance && ! replacement.IsMethod;
    optOriginalStaticMethod.Checked = ! replacement.IsInstance && replacement.IsMethod;
    optOriginalStaticPropertyOrField.Checked = ! replacement.IsInstance && ! replacement.IsMethod;
    numNumberArgs.Value = replacement.NumberOfArguments;
    chkIncludeCommentedOutMemberCall.Checked = replacement.NewAddDorbevoMethods;
    txtReplacementMemberName.Text = replacement.NewClassMemberName;
    optReplacementInstanceMethod.Checked = replacement.NewIsInstance && replacement.NewIsMethod;
    optReplacementInstancePropertyOrField.Checked = replacement.NewIsInstance && ! replacement.NewIsMethod;
    optReplacementStaticMethod.Checked = ! replacement.NewIsInstance && replacement.NewIsMethod;
    optReplacementStaticPropertyOrField.Checked = ! replacement.NewIsInstance && ! replacement.NewIsMethod;
    txtNewArgumentOrdering.Text = replacement.NewArguments;
    // Only the field that matches the replacement kind is loaded. The other keeps its designer
    // default, which is 1 or empty.
    if (replacement.NewIsInstance) {
      numArgBecomingInstance.Value = replacement.NewInstanceArgumentNumber;
    } else {
      txtNewStaticMemberClass.Text = replacement.NewClassName;
    }
    // Refreshes all dependent controls explicitly after loading, in the same order as the
    // constructor, so their state matches the loaded kinds.
    UpdateOriginalControls();
    UpdateReplacementControls();
    UpdateArgBecomingInstanceControls();
    this.ShowDialog(owner);
    if (m_accepted) {
      replacement =  this.CurrentReplacement;
      return true;
    }
    return false;
  }


  /// <summary>
  /// The argument count applies only to methods, so it is disabled for fields and properties. Its
  /// value is still kept and saved.
  /// </summary>
  void UpdateOriginalControls()
  {
    bool isMethod = optOriginalStaticMethod.Checked || optOriginalInstanceMethod.Checked;

    lblNumberArgs.Enabled = isMethod;
    numNumberArgs.Enabled = isMethod;
  }

  /// <summary>
  /// CheckedChanged fires on both the button being cleared and the one being set. The Checked guard
  /// makes each switch refresh the controls once, not twice.
  /// </summary>
  void optOriginalInstanceMethod_CheckedChanged(object sender, EventArgs e)
  {
    if (optOriginalInstanceMethod.Checked) {
      UpdateOriginalControls();
      UpdateArgBecomingInstanceControls();
    }
  }

  void optOriginalInstancePropertyOrField_CheckedChanged(object sender, EventArgs e)
  {
    if (optOriginalInstancePropertyOrField.Checked) {
      UpdateOriginalControls();
      UpdateArgBecomingInstanceControls();
    }
  }

  void optOriginalStaticMethod_CheckedChanged(object sender, EventArgs e)
  {
    if (optOriginalStaticMethod.Checked) {
      UpdateOriginalControls();
      UpdateArgBecomingInstanceControls();
    }
  }

  void optOriginalStaticPropertyOrField_CheckedChanged(object sender, EventArgs e)
  {
    if (optOriginalStaticPropertyOrField.Checked) {
      UpdateOriginalControls();
      UpdateArgBecomingInstanceControls();
    }
  }


  /// <summary>
  /// A static replacement needs a class name, and an instance replacement may need an argument for
  /// the object. The argument list and its six note labels apply only to method replacements.
  /// </summary>
  void UpdateReplacementControls()
  {
    bool isInstance = optReplacementInstanceMethod.Checked || optReplacementInstancePropertyOrField.Checked;

    txtNewStaticMemberClass.Enabled = ! isInstance;
    lblNewStaticMemberClass.Enabled = ! isInstance;
    lblArgumentBecomingInstanceObject.Enabled = isInstance;
    numArgBecomingInstance.Enabled = isInstance;
    bool isMethod = optReplacementInstanceMethod.Checked || optReplacementStaticMethod.Checked;
    lblNewArgumentList.Enabled = isMethod;
    txtNewArgumentOrdering.Enabled = isMethod;
    lblArgOrderingNote1.Enabled = isMethod;
    lblArgOrderingNote2.Enabled = isMethod;
    lblArgOrderingNote3.Enabled = isMethod;
    lblArgOrderingNote4.Enabled = isMethod;
    lblArgOrderingNote5.Enabled = isMethod;
    lblArgOrderingNote6.Enabled = isMethod;
  }

  void optReplacementInstanceMethod_CheckedChanged(object sender, EventArgs e)
  {
    if (optReplacementInstanceMethod.Checked) {
      UpdateReplacementControls();
      UpdateArgBecomingInstanceControls();
    }
  }

  void optReplacementInstancePropertyOrField_CheckedChanged(object sender, EventArgs e)
  {
    if (optReplacementInstancePropertyOrField.Checked) {
      UpdateReplacementControls();
      UpdateArgBecomingInstanceControls();
    }
  }

  void optReplacementStaticMethod_CheckedChanged(object sender, EventArgs e)
  {
    if (optReplacementStaticMethod.Checked) {
      UpdateReplacementControls();
      UpdateArgBecomingInstanceControls();
    }
  }

  void optReplacementStaticPropertyOrField_CheckedChanged(object sender, EventArgs e)
  {
    if (optReplacementStaticPropertyOrField.Checked) {
      UpdateReplacementControls();
      UpdateArgBecomingInstanceControls();
    }
  }

  /// <summary>
  /// Enables the instance-argument spinner only for a static method original with an instance
  /// replacement, the case checked in cmdOK_Click. It must run after UpdateReplacementControls,
  /// which sets the same two controls more broadly.
  /// </summary>
  void UpdateArgBecomingInstanceControls()
  {
    bool enabled = false;

    if (optOriginalStaticMethod.Checked) {
      if (optReplacementInstanceMethod.Checked || optReplacementInstancePropertyOrField.Checked) {
        enabled = true;
      }
    }

    lblArgumentBecomingInstanceObject.Enabled = enabled;
    numArgBecomingInstance.Enabled = enabled;
  }
}
