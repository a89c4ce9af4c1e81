/*
 * A Windows Forms panel for the Java package and file options. The constructor copies the static
 * JavaOptions values into its checkboxes and text boxes, and ApplyDefaults writes the edited
 * values back. JavaOptions does not change until a caller invokes ApplyDefaults. The
 * folder-structure box is enabled only while file-per-type is checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class ctlJavaTargetPackageAndFileOptions : UserControl
{
    private GroupBox groupBox5;
    private TextBox txtPackagePrefix;
    private Label label1;
    private CheckBox chkPackageLowerCase;
    private CheckBox chkBaseOutputFolderStructureOnPackageStructure;
    private CheckBox chkFilePerType;
    private TextBox txtPackageNameIfNoNamespaces;
    private Label label2;
    private IContainer components;

    public ctlJavaTargetPackageAndFileOptions()
    {
        InitializeComponent();

        chkPackageLowerCase.Checked = JavaOptions.PackagesLowercase;
        txtPackagePrefix.Text = JavaOptions.PackagesPrefix;
        txtPackageNameIfNoNamespaces.Text = JavaOptions.PackageNameIfNoNamespace;
        // The CheckedChanged handler is already attached, so this line can fire it and overwrite
        // the folder box; the next line must come after it to restore the stored value.
        chkFilePerType.Checked = JavaOptions.FilePerType;
        chkBaseOutputFolderStructureOnPackageStructure.Checked = JavaOptions.BaseOutputFolderStructureOnPackageStructure;

        // Needed when FilePerType is false: Checked then stays unchanged, no event fires, and the
        // enabled state would otherwise not be set.
        UpdateUI();
    }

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
        groupBox5 = new GroupBox();
        txtPackageNameIfNoNamespaces = new TextBox();
        label2 = new Label();
        txtPackagePrefix = new TextBox();
        label1 = new Label();
        chkPackageLowerCase = new CheckBox();
        chkBaseOutputFolderStructureOnPackageStructure = new CheckBox();
        chkFilePerType = new CheckBox();
        groupBox5.SuspendLayout();
        SuspendLayout();
        //
        // groupBox5
        //
        groupBox5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        groupBox5.Controls.Add(txtPackageNameIfNoNamespaces);
        groupBox5.Controls.Add(label2);
        groupBox5.Controls.Add(txtPackagePrefix);
        groupBox5.Controls.Add(label1);
        groupBox5.Controls.Add(chkPackageLowerCase);
        groupBox5.Location = new Point(3, 3);
        groupBox5.Name = "groupBox5";
        groupBox5.Size = new Size(408, 102);
        groupBox5.TabIndex = 0;
        groupBox5.TabStop = false;
        groupBox5.Text = "Package Naming";
        //
        // txtPackageNameIfNoNamespaces
        //
        txtPackageNameIfNoNamespaces.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        txtPackageNameIfNoNamespaces.Location = new Point(224, 72);
        txtPackageNameIfNoNamespaces.Name = "txtPackageNameIfNoNamespaces";
        txtPackageNameIfNoNamespaces.Size = new Size(174, 20);
        txtPackageNameIfNoNamespaces.TabIndex = 4;
        //
        // label2
        //
        label2.Location = new Point(12, 75);
        label2.Name = "label2";
        label2.Size = new Size(214, 20);
        label2.TabIndex = 3;
        label2.Text = "Package name if no namespaces found:";
        //
        // txtPackagePrefix
        //
        txtPackagePrefix.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        txtPackagePrefix.Location = new Point(224, 46);
        txtPackagePrefix.Name = "txtPackagePrefix";
        txtPackagePrefix.Size = new Size(174, 20);
        txtPackagePrefix.TabIndex = 2;
        //
        // label1
        //
        label1.Location = new Point(12, 49);
        label1.Name = "label1";
        label1.Size = new Size(149, 20);
        label1.TabIndex = 1;
        label1.Text = "Added prefix qualifier:";
        //
        // chkPackageLowerCase
        //
        chkPackageLowerCase.Location = new Point(15, 22);
        chkPackageLowerCase.Name = "chkPackageLowerCase";
        chkPackageLowerCase.Size = new Size(192, 20);
        chkPackageLowerCase.TabIndex = 0;
        chkPackageLowerCase.Text = "Use lowercase namespace";
        chkPackageLowerCase.UseMnemonic = false;
        //
        // chkBaseOutputFolderStructureOnPackageStructure
        //
        chkBaseOutputFolderStructureOnPackageStructure.Location = new Point(5, 140);
        chkBaseOutputFolderStructureOnPackageStructure.Name = "chkBaseOutputFolderStructureOnPackageStructure";
        chkBaseOutputFolderStructureOnPackageStructure.Size = new Size(407, 20);
        chkBaseOutputFolderStructureOnPackageStructure.TabIndex = 2;
        chkBaseOutputFolderStructureOnPackageStructure.Text = "Base output folder structure on package structure (standard Java practice)";
        //
        // chkFilePerType
        //
        chkFilePerType.Location = new Point(5, 114);
        chkFilePerType.Name = "chkFilePerType";
        chkFilePerType.Size = new Size(407, 20);
        chkFilePerType.TabIndex = 1;
        chkFilePerType.Text = "Place types in separate files named after the type (standard Java practice)";
        chkFilePerType.CheckedChanged += new EventHandler(chkFilePerType_CheckedChanged);
        //
        // ctlJavaTargetPackageAndFileOptions
        //
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(chkBaseOutputFolderStructureOnPackageStructure);
        Controls.Add(chkFilePerType);
        Controls.Add(groupBox5);
        Name = "ctlJavaTargetPackageAndFileOptions";
        Size = new Size(417, 170);
        groupBox5.ResumeLayout(false);
        groupBox5.PerformLayout();
        ResumeLayout(false);
    }

    public void ApplyDefaults()
    {
        JavaOptions.PackagesLowercase = chkPackageLowerCase.Checked;
        // For example, " com.acme. " becomes "com.acme".
        JavaOptions.PackagesPrefix = txtPackagePrefix.Text.Trim().TrimEnd('.');
        JavaOptions.PackageNameIfNoNamespace = txtPackageNameIfNoNamespaces.Text.Trim();
        JavaOptions.FilePerType = chkFilePerType.Checked;
        JavaOptions.BaseOutputFolderStructureOnPackageStructure = chkBaseOutputFolderStructureOnPackageStructure.Checked;
    }

    private void chkFilePerType_CheckedChanged(object sender, EventArgs e)
    {
        UpdateUI();

        // Unchecking file-per-type also unchecks the folder box it has just disabled.
        chkBaseOutputFolderStructureOnPackageStructure.Checked = chkFilePerType.Checked;
    }

    private void UpdateUI()
    {
        chkBaseOutputFolderStructureOnPackageStructure.Enabled = chkFilePerType.Checked;
    }
}
