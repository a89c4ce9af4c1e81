/*
 * Lets the user split file paths between an include tree and an omit tree in a modal dialog, and
 * returns the split through the constructor's ref and out parameters. The constructor fills each
 * DorbevoTreeView, blocks in ShowDialog, and afterwards reads the lists that cmdContinue_Click
 * copied from the trees. The arrow buttons move the selected node's paths to the other tree. For a
 * single .cpp or .c file they also move its .h file when FindNode finds it under the old parent.
 */
#region Using Directives

using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

#endregion

partial class frmCPPFileSelection : System.Windows.Forms.Form
{
	/// <summary>
	/// True only after a successful Continue. Closing any other way leaves it false and leaves both
	/// result lists empty, so both ref parameters come back as empty lists.
	/// </summary>
	bool Complete;
	List<string> IncludedFiles = new List<string>();
	List<string> OmittedFiles = new List<string>();
	DorbevoTreeView IncludedList;
	DorbevoTreeView OmittedList;
	internal frmCPPFileSelection(Form Owner, string MainFilePath, ref List<string> UncheckedFiles, ref List<string> UncheckedHeaders, out bool OK)
	{
		//This call is required by the Windows Form Designer.
		InitializeComponent();

		//Add any initialization after the InitializeComponent() call
		cmdInclude.Enabled = false;
		cmdOmit.Enabled = false;
		// The trees hold backslash paths, so "src/main.cpp" is shown as "src\main.cpp".
		// UncheckedFiles seeds the included tree and UncheckedHeaders seeds the omitted one.
		IncludedList = new DorbevoTreeView(trvIncluded, MainFilePath.Replace('/', '\\'), UncheckedFiles.ConvertAll(path => path.Replace('/', '\\')));
		OmittedList = new DorbevoTreeView(trvOmitted, MainFilePath.Replace('/', '\\'), UncheckedHeaders.ConvertAll(path => path.Replace('/', '\\')));

		this.ShowDialog(Owner);

		OK = Complete;
		// Backslashes become the platform separator, so "src\main.cpp" comes back as
		// "src/main.cpp" where that separator is '/'.
		UncheckedFiles = IncludedFiles.ConvertAll(path => path.Replace('\\', System.IO.Path.DirectorySeparatorChar));
		UncheckedHeaders = OmittedFiles.ConvertAll(path => path.Replace('\\', System.IO.Path.DirectorySeparatorChar));
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (!(components == null))
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

#region Windows Form Designer generated code
	private System.Windows.Forms.Label lblFilesIncluded;
	private System.Windows.Forms.Button cmdOmit;
	private System.Windows.Forms.Button cmdInclude;
	private System.Windows.Forms.Label lblFilesOmitted;
	private System.Windows.Forms.Button cmdContinue;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.TreeView trvIncluded;
	private System.Windows.Forms.ImageList imageList1;
	private System.Windows.Forms.TreeView trvOmitted;
	private System.Windows.Forms.ToolTip toolTip;
	private System.ComponentModel.IContainer components;
	private void InitializeComponent()
	{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCPPFileSelection));
			this.lblFilesIncluded = new System.Windows.Forms.Label();
			this.cmdContinue = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.lblFilesOmitted = new System.Windows.Forms.Label();
			this.cmdOmit = new System.Windows.Forms.Button();
			this.cmdInclude = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.trvIncluded = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.trvOmitted = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			//
			//lblFilesIncluded
			//
			this.lblFilesIncluded.Location = new System.Drawing.Point(10, 9);
			this.lblFilesIncluded.Name = "lblFilesIncluded";
			this.lblFilesIncluded.Size = new System.Drawing.Size(277, 16);
			this.lblFilesIncluded.TabIndex = 0;
			this.lblFilesIncluded.Text = "Files to include in conversion output:";
			//
			//cmdContinue
			//
			this.cmdContinue.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cmdContinue.Location = new System.Drawing.Point(501, 280);
			this.cmdContinue.Name = "cmdContinue";
			this.cmdContinue.Size = new System.Drawing.Size(75, 23);
			this.cmdContinue.TabIndex = 6;
			this.cmdContinue.Text = "Continue";
			this.toolTip.SetToolTip(this.cmdContinue, "Continue with conversion");
			this.cmdContinue.Click += new System.EventHandler(this.cmdContinue_Click);
			//
			//cmdCancel
			//
			this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(582, 280);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 7;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			//
			//lblFilesOmitted
			//
			this.lblFilesOmitted.Location = new System.Drawing.Point(352, 9);
			this.lblFilesOmitted.Name = "lblFilesOmitted";
			this.lblFilesOmitted.Size = new System.Drawing.Size(277, 16);
			this.lblFilesOmitted.TabIndex = 4;
			this.lblFilesOmitted.Text = "Files to omit from conversion output:";
			//
			//cmdOmit
			//
			this.cmdOmit.Location = new System.Drawing.Point(319, 121);
			this.cmdOmit.Name = "cmdOmit";
			this.cmdOmit.Size = new System.Drawing.Size(29, 23);
			this.cmdOmit.TabIndex = 2;
			this.cmdOmit.Text = ">";
			this.toolTip.SetToolTip(this.cmdOmit, "Omit from conversion");
			this.cmdOmit.Click += new System.EventHandler(this.cmdOmit_Click);
			//
			//cmdInclude
			//
			this.cmdInclude.Location = new System.Drawing.Point(319, 150);
			this.cmdInclude.Name = "cmdInclude";
			this.cmdInclude.Size = new System.Drawing.Size(29, 23);
			this.cmdInclude.TabIndex = 3;
			this.cmdInclude.Text = "<";
			this.toolTip.SetToolTip(this.cmdInclude, "Include in conversion");
			this.cmdInclude.Click += new System.EventHandler(this.cmdInclude_Click);
			//
			//trvIncluded
			//
			this.trvIncluded.HideSelection = false;
			this.trvIncluded.ImageIndex = 0;
			this.trvIncluded.ImageList = this.imageList1;
			this.trvIncluded.Location = new System.Drawing.Point(10, 28);
			this.trvIncluded.Name = "trvIncluded";
			this.trvIncluded.SelectedImageIndex = 0;
			this.trvIncluded.Size = new System.Drawing.Size(305, 244);
			this.trvIncluded.TabIndex = 1;
			this.trvIncluded.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvIncluded_AfterSelect);
			//
			//imageList1
			//
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "OPENFOLD.ICO");
			this.imageList1.Images.SetKeyName(1, "syntax highlight.ico");
			//
			//trvOmitted
			//
			this.trvOmitted.HideSelection = false;
			this.trvOmitted.ImageIndex = 0;
			this.trvOmitted.ImageList = this.imageList1;
			this.trvOmitted.Location = new System.Drawing.Point(352, 28);
			this.trvOmitted.Name = "trvOmitted";
			this.trvOmitted.SelectedImageIndex = 0;
			this.trvOmitted.Size = new System.Drawing.Size(305, 244);
			this.trvOmitted.TabIndex = 5;
			this.trvOmitted.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvOmitted_AfterSelect);
			//
			//frmCPPFileSelection
			//
			this.AcceptButton = this.cmdContinue;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(666, 312);
			this.Controls.Add(this.trvOmitted);
			this.Controls.Add(this.trvIncluded);
			this.Controls.Add(this.cmdInclude);
			this.Controls.Add(this.cmdOmit);
			this.Controls.Add(this.lblFilesOmitted);
			this.Controls.Add(this.cmdContinue);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.lblFilesIncluded);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(500, 250);
			this.Name = "frmCPPFileSelection";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Conversion File Selection";
			this.Resize += new System.EventHandler(this.frmCPPFileSelection_Resize);
			this.ResumeLayout(false);
	}
#endregion
	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		Complete = false;
		Close();
	}

	private void cmdContinue_Click(object sender, System.EventArgs e)
	{
		// With nothing left to include, the dialog stays open and focus moves to Cancel.
		if (IncludedList.Paths.Count == 0)
		{
			MessageBox.Show(this, "You have omitted all files from conversion - press 'Cancel' if you would like to cancel the conversion.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			cmdCancel.Focus();
		}
		else
		{
			IncludedFiles = IncludedList.Paths;
			OmittedFiles = OmittedList.Paths;
			Complete = true;
			Close();
		}
	}

	private void cmdOmit_Click(object sender, System.EventArgs e)
	{
		if (!(trvIncluded.SelectedNode == null))
		{
			List<string> AddedFiles = new List<string>();
			IncludedList.GetPathsRecurse(trvIncluded.SelectedNode, AddedFiles);

			// Kept from before the removal so the matching header can still be looked up beside
			// the moved file.
			TreeNode Parent = trvIncluded.SelectedNode.Parent;

			//Move the current node and its children into the omitted list.
			IncludedList.Remove(trvIncluded.SelectedNode);
			OmittedList.Build(AddedFiles);

			//If the file is a .cpp file, move its corresponding .h file as well.
			if (AddedFiles.Count == 1)
			{
				// Reached only when a single path was collected; a folder node yielding several
				// paths moves no header.
				string HeaderFileName = GetHeaderFileName(AddedFiles[0]);
				if (HeaderFileName.Length > 0)
				{
					TreeNode HeaderNode = IncludedList.FindNode(HeaderFileName, Parent);
					if (!(HeaderNode == null))
					{
						IncludedList.Remove(HeaderNode);
						OmittedList.Build(new List<string>() { HeaderFileName });
					}
				}
			}

		}

		// Runs even when nothing was selected; the button is re-enabled only by the next
		// AfterSelect on a non-root node.
		cmdOmit.Enabled = false;
		trvIncluded.SelectedNode = null;
	}

	private void cmdInclude_Click(object sender, System.EventArgs e)
	{
		if (!(trvOmitted.SelectedNode == null))
		{
			List<string> AddedFiles = new List<string>();
			OmittedList.GetPathsRecurse(trvOmitted.SelectedNode, AddedFiles);

			TreeNode Parent = trvOmitted.SelectedNode.Parent;

			//Move the current node and its children into the included list.
			OmittedList.Remove(trvOmitted.SelectedNode);
			IncludedList.Build(AddedFiles);

			//If the file is a .cpp file, then move its corresponding header file into the included list as well.
			if (AddedFiles.Count == 1)
			{
				string HeaderFileName = GetHeaderFileName(AddedFiles[0]);
				if (HeaderFileName.Length > 0)
				{
					TreeNode HeaderNode = OmittedList.FindNode(HeaderFileName, Parent);
					if (!(HeaderNode == null))
					{
						OmittedList.Remove(HeaderNode);
						IncludedList.Build(new List<string>() { HeaderFileName });
					}
				}
			}
		}

		cmdInclude.Enabled = false;
		trvOmitted.SelectedNode = null;
	}

	/// <summary>
	/// The suffix match is case-sensitive: "a.cpp" gives "a.h" and "b.c" gives "b.h". Anything
	/// else, such as "A.CPP", gives an empty string, which callers treat as no header.
	/// </summary>
	private string GetHeaderFileName(string FileName)
	{
		if (FileName.EndsWith(".cpp"))
		{
			return FileName.Substring(0, FileName.Length - ".cpp".Length) + ".h";
		}
		else if (FileName.EndsWith(".c"))
		{
			return FileName.Substring(0, FileName.Length - ".c".Length) + ".h";
		}
		return "";
	}

	private void frmCPPFileSelection_Resize(object sender, System.EventArgs e)
	{
		// Each tree gets half the form width less 38, but at least 100: a width of 682 gives 303.
		// The height is the form height less 106, also at least 100: 350 gives 244.
		int NewWidth = this.Width / 2 - 38;
		if (NewWidth < 100)
		{
			NewWidth = 100;
		}
		int NewHeight = this.Height - 106;
		if (NewHeight < 100)
		{
			NewHeight = 100;
		}
		trvIncluded.Width = NewWidth;
		trvIncluded.Height = NewHeight;

		int NewRight = NewWidth + 50;
		lblFilesOmitted.Left = NewRight;
		trvOmitted.Left = NewRight;
		trvOmitted.Width = NewWidth;
		trvOmitted.Height = NewHeight;

		int ButtonLeft = NewWidth + 15;
		cmdInclude.Left = ButtonLeft;
		// With a tree height of 244, Include sits at 122 and Omit at 122 + 23 + 5 = 150, using
		// Omit's designer height.
		cmdInclude.Top = NewHeight / 2;
		cmdOmit.Left = ButtonLeft;
		cmdOmit.Top = (NewHeight / 2) + cmdOmit.Height + 5;
	}

	private void trvIncluded_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
	{
		// Root nodes have no parent, so they cannot be moved.
		cmdOmit.Enabled = (!(e.Node.Parent == null));
	}

	private void trvOmitted_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
	{
		cmdInclude.Enabled = (!(e.Node.Parent == null));
	}
}
