/*
 * Provides a source path box, a target folder box, a browse button for each, a Convert/Cancel
 * button and a progress area for a conversion run. A host calls InitializeControl to set the
 * source kind and labels and to hide the progress area. It then reads SourceFolderPath and
 * TargetFolderPath and drives the bar through ShowProgress, ResetProgress and the exposed
 * ProgressMeter and labels. The Convert button does no work itself: it raises ConvertClick with
 * the current ConvertAction, which the host sets to change the caption. The source kind decides
 * whether source browsing picks a folder or a project file.
 */
using System;
using System.IO;
using System.Windows.Forms;

internal class ctlBrowseConvertProgress : System.Windows.Forms.UserControl
{
	bool _initialized;
	/// <summary>
	/// Passed to ConvertClick on every click; it is changed only through the ConvertAction setter,
	/// which also updates the button caption.
	/// </summary>
	ConvertButtonState _convertAction;
	/// <summary>
	/// Stays a folder source until InitializeControl or SourceKind changes it, and is read by both
	/// browse handlers.
	/// </summary>
	SourceType _sourceType = SourceType.FolderSource;

	public ctlBrowseConvertProgress()
	{

		//This call is required by the Windows Form Designer.
		InitializeComponent();

	}

	//ctlBrowseConvertProgress overrides dispose to clean up the component list.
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
			this.components = new System.ComponentModel.Container();
			this.cmdConvert = new System.Windows.Forms.Button();
			this.txtSource = new System.Windows.Forms.TextBox();
			this.txtTarget = new System.Windows.Forms.TextBox();
			this.lblStatus = new System.Windows.Forms.Label();
			this.lblProgress = new System.Windows.Forms.Label();
			this.cmdTargetBrowse = new System.Windows.Forms.Button();
			this.cmdSourceBrowse = new System.Windows.Forms.Button();
			this.prgProgress = new System.Windows.Forms.ProgressBar();
			this.lblTarget = new System.Windows.Forms.Label();
			this.lblSource = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// cmdConvert
			// 
			this.cmdConvert.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdConvert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdConvert.Location = new System.Drawing.Point(658, 59);
			this.cmdConvert.Name = "cmdConvert";
			this.cmdConvert.Size = new System.Drawing.Size(64, 22);
			this.cmdConvert.TabIndex = 8;
			this.cmdConvert.Text = "Con&vert";
			this.cmdConvert.Click += new System.EventHandler(this.cmdConvert_Click);
			// 
			// txtSource
			// 
			this.txtSource.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtSource.Location = new System.Drawing.Point(121, 3);
			this.txtSource.Name = "txtSource";
			this.txtSource.Size = new System.Drawing.Size(530, 20);
			this.txtSource.TabIndex = 1;
			this.txtSource.Enter += new System.EventHandler(this.txtSource_Enter);
			// 
			// txtTarget
			// 
			this.txtTarget.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtTarget.Location = new System.Drawing.Point(121, 31);
			this.txtTarget.Name = "txtTarget";
			this.txtTarget.Size = new System.Drawing.Size(530, 20);
			this.txtTarget.TabIndex = 4;
			this.txtTarget.DoubleClick += new System.EventHandler(this.txtTarget_DoubleClick);
			this.txtTarget.Enter += new System.EventHandler(this.txtTarget_Enter);
			// 
			// lblStatus
			// 
			this.lblStatus.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblStatus.Location = new System.Drawing.Point(3, 87);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(720, 16);
			this.lblStatus.TabIndex = 11;
			// 
			// lblProgress
			// 
			this.lblProgress.Location = new System.Drawing.Point(3, 63);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(108, 20);
			this.lblProgress.TabIndex = 6;
			this.lblProgress.Text = "Progress:";
			// 
			// cmdTargetBrowse
			// 
			this.cmdTargetBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdTargetBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdTargetBrowse.Location = new System.Drawing.Point(658, 31);
			this.cmdTargetBrowse.Name = "cmdTargetBrowse";
			this.cmdTargetBrowse.Size = new System.Drawing.Size(64, 22);
			this.cmdTargetBrowse.TabIndex = 5;
			this.cmdTargetBrowse.Text = "B&rowse...";
			this.cmdTargetBrowse.Click += new System.EventHandler(this.cmdTargetBrowse_Click);
			// 
			// cmdSourceBrowse
			// 
			this.cmdSourceBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdSourceBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdSourceBrowse.Location = new System.Drawing.Point(658, 3);
			this.cmdSourceBrowse.Name = "cmdSourceBrowse";
			this.cmdSourceBrowse.Size = new System.Drawing.Size(64, 22);
			this.cmdSourceBrowse.TabIndex = 2;
			this.cmdSourceBrowse.Text = "&Browse...";
			this.cmdSourceBrowse.UseVisualStyleBackColor = false;
			this.cmdSourceBrowse.Click += new System.EventHandler(this.cmdSourceBrowse_Click);
			// 
			// prgProgress
			// 
			this.prgProgress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.prgProgress.Location = new System.Drawing.Point(121, 59);
			this.prgProgress.Name = "prgProgress";
			this.prgProgress.Size = new System.Drawing.Size(530, 22);
			this.prgProgress.TabIndex = 7;
			// 
			// lblTarget
			// 
			this.lblTarget.Location = new System.Drawing.Point(3, 35);
			this.lblTarget.Name = "lblTarget";
			this.lblTarget.Size = new System.Drawing.Size(112, 20);
			this.lblTarget.TabIndex = 3;
			this.lblTarget.Text = "<target>";
			// 
			// lblSource
			// 
			this.lblSource.Location = new System.Drawing.Point(3, 7);
			this.lblSource.Name = "lblSource";
			this.lblSource.Size = new System.Drawing.Size(120, 20);
			this.lblSource.TabIndex = 0;
			this.lblSource.Text = "<source>";
			// 
			// ctlBrowseConvertProgress
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cmdConvert);
			this.Controls.Add(this.txtSource);
			this.Controls.Add(this.txtTarget);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.lblProgress);
			this.Controls.Add(this.cmdTargetBrowse);
			this.Controls.Add(this.cmdSourceBrowse);
			this.Controls.Add(this.prgProgress);
			this.Controls.Add(this.lblTarget);
			this.Controls.Add(this.lblSource);
			this.Name = "ctlBrowseConvertProgress";
			this.Size = new System.Drawing.Size(725, 107);
			this.ResumeLayout(false);
			this.PerformLayout();

	}

	//Sets values for the source type, source label, and target label.
	public void InitializeControl(SourceType _p2, string _p3, string _p4)
	{
		_initialized = true;
		lblSource.Text = _p3;
		lblTarget.Text = _p4;
		SourceKind = _p2;
		// The progress widgets stay hidden until the host calls ShowProgress.
		HideProgress();
	}

	public SourceType SourceKind
	{
		set
		{
			_sourceType = value;
		}
	}

	public string SourceLabelText
	{
		set
		{
			lblSource.Text = value;
		}
	}

	private void cmdSourceBrowse_Click(object sender, System.EventArgs e)
	{
		string tryDir;
		// Trimmed so that a box holding only spaces counts as empty.
		string s = txtSource.Text.Trim();
		if (_sourceType == SourceType.FolderSource)
		{
			FolderBrowserDialog dlgOpen = new FolderBrowserDialog();
			// Start folder order: the typed path if it exists, then the remembered last convert
			// folder if it exists, otherwise an empty path.
			if (s.Length > 0 && System.IO.Directory.Exists(s))
			{
				tryDir = s;
			}
			else if (FormSettings.LastConvertFolder.Length > 0 && System.IO.Directory.Exists(FormSettings.LastConvertFolder))
			{
				tryDir = FormSettings.LastConvertFolder;
			}
			else
			{
				tryDir = "";
			}
			dlgOpen.ShowNewFolderButton = false;
			dlgOpen.SelectedPath = tryDir;
			dlgOpen.Description = "Select the " + SettingsLanguagesAndKeywords.TargetLanguageName + " source folder";
			if (dlgOpen.ShowDialog(this) == DialogResult.OK)
			{
				txtSource.Text = dlgOpen.SelectedPath;
			}


		}
		else
		{
			OpenFileDialog dlgOpen = new OpenFileDialog();
			// An existing typed file preselects that file, and an existing typed directory only
			// sets the start folder; otherwise the last import folder is tried.
			if (s.Length > 0 && System.IO.File.Exists(s))
			{
				dlgOpen.FileName = s;
			}
			else if (s.Length > 0 && System.IO.Directory.Exists(s))
			{
				dlgOpen.InitialDirectory = s;
			}
			else if (FormSettings.LastImportCPPFileFolder.Length > 0 && System.IO.Directory.Exists(FormSettings.LastImportCPPFileFolder))
			{
				dlgOpen.InitialDirectory = FormSettings.LastImportCPPFileFolder;
			}
			else
			{
				dlgOpen.InitialDirectory = "";
			}
			// The patterns *.vb*proj and *.cs*proj also match other extensions that start with vb
			// or cs and end in proj. For any other target language, no filter, extension or title
			// is set.
			if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode)
			{
				dlgOpen.DefaultExt = ".vbproj";
				dlgOpen.Filter = "VB Project Files (*.vbproj)|*.vb*proj";
				dlgOpen.Title = "Select the VB Project File";

			}
			else if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode)
			{
				dlgOpen.DefaultExt = ".csproj";
				dlgOpen.Filter = "C# Project Files (*.csproj)|*.cs*proj";
				dlgOpen.Title = "Select the C# Project File";
			}
			dlgOpen.RestoreDirectory = true;
			// CheckFileExists makes the dialog reject a typed name that does not exist, so OK
			// always returns an existing file.
			dlgOpen.CheckFileExists = true;
			dlgOpen.CheckPathExists = true;
			dlgOpen.AddExtension = true;
			if (dlgOpen.ShowDialog(this) == DialogResult.OK)
			{
				txtSource.Text = dlgOpen.FileName;
			}
		}

	}

	private void cmdTargetBrowse_Click(object sender, System.EventArgs e)
	{
		FolderBrowserDialog dlgFolder = new FolderBrowserDialog();
		var storedPath = txtTarget.Text.Trim();
		// Both branches choose the start folder the same way, from the typed target or
		// FolderHistory.LastTargetFolder; they differ only in whether the description says project
		// or files.
		if (_sourceType != SourceType.FolderSource)
		{
			string tryDir;
			if (storedPath.Length > 0 && System.IO.Directory.Exists(storedPath))
			{
				tryDir = storedPath;
			}
			else if (FolderHistory.LastTargetFolder.Length > 0 && System.IO.Directory.Exists(FolderHistory.LastTargetFolder))
			{
				tryDir = FolderHistory.LastTargetFolder;
			}
			else
			{
				tryDir = "";
			}
			// Unlike the source folder dialog, this one allows a new folder to be created for the
			// output.
			dlgFolder.ShowNewFolderButton = true;
			dlgFolder.SelectedPath = tryDir;
			dlgFolder.Description = "Select the location for the converted " + SettingsLanguagesAndKeywords.LanguageName + " project";
			if (dlgFolder.ShowDialog(this) == DialogResult.OK)
			{
				txtTarget.Text = dlgFolder.SelectedPath;
			}

		}
		else
		{
			string tryDir;
			if (storedPath.Length > 0 && System.IO.Directory.Exists(storedPath))
			{
				tryDir = storedPath;
			}
			else if (FolderHistory.LastTargetFolder.Length > 0 && System.IO.Directory.Exists(FolderHistory.LastTargetFolder))
			{
				tryDir = FolderHistory.LastTargetFolder;
			}
			else
			{
				tryDir = "";
			}

			dlgFolder.ShowNewFolderButton = true;
			dlgFolder.SelectedPath = tryDir;
			dlgFolder.Description = "Select the location for the converted " + SettingsLanguagesAndKeywords.LanguageName + " files";
			if (dlgFolder.ShowDialog(this) == DialogResult.OK)
			{
				txtTarget.Text = dlgFolder.SelectedPath;
			}

		}
	}

	public event ConvertClickDelegate ConvertClick;
	private void cmdConvert_Click(object sender, System.EventArgs e)
	{
		// Reports the current action without changing it, so what a click means and any caption
		// change are left to the host through ConvertAction.
		ConvertClick(_convertAction);
	}

	public void HideProgress()
	{
		prgProgress.Visible = false;
		lblProgress.Visible = false;
		lblStatus.Visible = false;
		lblStatus.Text = "";
	}

	public void ShowProgress()
	{
		prgProgress.Visible = true;
		lblProgress.Visible = true;
		// Repaints the label at once, so it appears even if the UI thread stays busy before the
		// message loop runs again.
		lblProgress.Refresh();
		lblStatus.Visible = true;
	}

	public void ResetProgress(int _p6)
	{
		// _p6 is the number of steps; 0 gives an empty bar, and a negative value makes ProgressBar
		// throw.
		prgProgress.Maximum = _p6;
		prgProgress.Minimum = 0;
		prgProgress.Value = 0;
		prgProgress.Refresh();
		// Lets pending paint messages run, so the reset bar is drawn before the caller continues a
		// long loop on the UI thread.
		System.Windows.Forms.Application.DoEvents();
	}

	public ConvertButtonState ConvertAction
	{
		get
		{
			return _convertAction;
		}
		set
		{
			_convertAction = value;
			// Any state other than DisplayConvert shows Cancel.
			if (_convertAction == ConvertButtonState.DisplayConvert)
			{
				cmdConvert.Text = "Con&vert";
			}
			else
			{
				cmdConvert.Text = "Cancel";
			}
		}
	}

	public bool ConvertButtonEnabled
	{
		set
		{
			cmdConvert.Enabled = value;
		}
	}

	public void FocusSourceBox()
	{
		txtSource.Focus();
	}

	public void FocusTargetBox()
	{
		txtTarget.Focus();
	}

	public void ClearAll()
	{
		txtSource.Text = "";
		txtTarget.Text = "";
	}

	public string SourceFolderPath
	{
		get
		{
			// The getters return trimmed text, while the setters store the value unchanged.
			return txtSource.Text.Trim();
		}
		set
		{
			txtSource.Text = value;
		}
	}

	public string TargetFolderPath
	{
		get
		{
			return txtTarget.Text.Trim();
		}
		set
		{
			txtTarget.Text = value;
		}
	}

	public ProgressBar ProgressMeter
	{
		get
		{
			return prgProgress;
		}
	}

	public System.Windows.Forms.Label ProgressLabel
	{
		get
		{
			return lblProgress;
		}
	}

	public System.Windows.Forms.Label StatusLabel
	{
		get
		{
			return lblStatus;
		}
	}

	private void txtSource_Enter(object sender, System.EventArgs e)
	{
		txtSource.SelectAll();
	}

	private void txtTarget_Enter(object sender, System.EventArgs e)
	{

		txtTarget.SelectAll();
	}

	/// <summary>
	/// Acts only when the target is empty and a source is given; a source that is neither an
	/// existing project or solution file nor an existing folder leaves the target empty.
	/// </summary>
	private void txtTarget_DoubleClick(object sender, System.EventArgs e)
	{
		//Defaults the target path based on the source path if not already set
		if (txtTarget.Text.Trim().Length == 0 && txtSource.Text.Trim().Length > 0)
		{
			string path = txtSource.Text.Trim();
			// Only .sln is matched ignoring case; the project extensions must be lower case.
			// Example: C:\src\App\App.csproj with LanguageName L gives "C:\src\App - L".
			if (path.EndsWith(".vbproj") || path.EndsWith(".csproj") || Constants.StringEndsWithIgnoringCase(path, ".sln"))
			{
				var file = path;
				// A project path that names a missing file leaves the target empty.
				if (System.IO.File.Exists(file))
				{
					txtTarget.Text = Path.GetDirectoryName(file) + " - " + SettingsLanguagesAndKeywords.LanguageName;
				}
			}
			else if (System.IO.Directory.Exists(path))
			{
				// A folder source takes the suffix directly, so C:\src becomes "C:\src - "
				// followed by LanguageName.
				txtTarget.Text = path + " - " + SettingsLanguagesAndKeywords.LanguageName;
			}
		}
	}

	//Required by the Windows Form Designer
	private System.ComponentModel.IContainer components;
	internal System.Windows.Forms.Button cmdSourceBrowse;
	internal System.Windows.Forms.Button cmdConvert;
	internal System.Windows.Forms.TextBox txtSource;
	internal System.Windows.Forms.TextBox txtTarget;
	internal System.Windows.Forms.Label lblTarget;
	internal System.Windows.Forms.Label lblSource;
	internal System.Windows.Forms.Label lblStatus;
	internal System.Windows.Forms.Label lblProgress;
	internal System.Windows.Forms.Button cmdTargetBrowse;
	internal System.Windows.Forms.ProgressBar prgProgress;
	internal System.Windows.Forms.ToolTip toolTip;
}
