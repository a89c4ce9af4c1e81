/*
 * Edits a list of function replacements shown in a list view. The constructor restores saved
 * column widths, takes the list from Function_Replacements.GetList into _functionReplacements, and
 * adds one row per entry. Add, edit and delete then change the list and the rows together,
 * matching a row back to its entry by function name and argument count. Changes reach storage only
 * through SaveFunctionReplacements, and column widths only through StoreColumnWidths. The add and
 * edit dialogs receive whatever SetOwnerForm stored, which is null if it was never called.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JavaConverter;

internal class ctlCPlusFunctionReplacements : System.Windows.Forms.UserControl
{
	/// <summary>
	/// Prefixed to each column's header text to form the settings key for its width, e.g. "Function
	/// ReplacementsExpected Arguments".
	/// </summary>
	const string SettingsKeyPrefix = "Function Replacements";
	Form _ownerForm;
	List<CFunctionReplacement> _functionReplacements = new List<CFunctionReplacement>();

	public ctlCPlusFunctionReplacements()
	{

		//This call is required by the Windows Form Designer.
		InitializeComponent();

		//Load column widths
		foreach (System.Windows.Forms.ColumnHeader col in lsvFunctionReplacements.Columns)
		{
			// A missing setting defaults to "0", and any width of 0 or less keeps the designer
			// width.
			var width = ConvertLiteral.ParseInt(TorbeLio.GetUserValue(SettingsKeyPrefix + col.Text, "0"));
			if (width > 0)
			{
				col.Width = width;
			}
		}


		//Load function replacements without informing of changes
		_functionReplacements = Function_Replacements.GetList;
		// Rows are added directly rather than through AddReplacement, because these entries are
		// already in the list.
		foreach (CFunctionReplacement funcReplacement in _functionReplacements)
		{
			AddListItem(funcReplacement);
		}

		//Update buttons
		UpdateButtons();

	}

	//ctlCPlusFunctionReplacements overrides dispose to clean up the component list.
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
			this.lsvFunctionReplacements = new System.Windows.Forms.ListView();
			this.FunctionToReplaceColHeader = new System.Windows.Forms.ColumnHeader();
			this.ArgsExpectedColHeader = new System.Windows.Forms.ColumnHeader();
			this.ReplacementTypeColHeader = new System.Windows.Forms.ColumnHeader();
			this.ReplacementMemberColHeader = new System.Windows.Forms.ColumnHeader();
			this.StaticMemberClassColHeader = new System.Windows.Forms.ColumnHeader();
			this.VarBecomingInstanceReferenceColHeader = new System.Windows.Forms.ColumnHeader();
			this.cmdDeleteFunctionReplacement = new System.Windows.Forms.Button();
			this.cmdEditFunctionReplacement = new System.Windows.Forms.Button();
			this.cmdAddFunctionReplacement = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lsvFunctionReplacements
			// 
			this.lsvFunctionReplacements.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lsvFunctionReplacements.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.FunctionToReplaceColHeader,
			this.ArgsExpectedColHeader,
			this.ReplacementTypeColHeader,
			this.ReplacementMemberColHeader,
			this.StaticMemberClassColHeader,
			this.VarBecomingInstanceReferenceColHeader});
			this.lsvFunctionReplacements.FullRowSelect = true;
			this.lsvFunctionReplacements.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lsvFunctionReplacements.Location = new System.Drawing.Point(3, 3);
			this.lsvFunctionReplacements.MultiSelect = false;
			this.lsvFunctionReplacements.Name = "lsvFunctionReplacements";
			this.lsvFunctionReplacements.Size = new System.Drawing.Size(516, 234);
			this.lsvFunctionReplacements.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lsvFunctionReplacements.TabIndex = 0;
			this.lsvFunctionReplacements.UseCompatibleStateImageBehavior = false;
			this.lsvFunctionReplacements.View = System.Windows.Forms.View.Details;
			this.lsvFunctionReplacements.DoubleClick += new System.EventHandler(this.lsvFunctionReplacements_DoubleClick);
			// 
			// FunctionToReplaceColHeader
			// 
			this.FunctionToReplaceColHeader.Text = "Function to Replace";
			this.FunctionToReplaceColHeader.Width = 130;
			// 
			// ArgsExpectedColHeader
			// 
			this.ArgsExpectedColHeader.Text = "Expected Arguments";
			this.ArgsExpectedColHeader.Width = 120;
			// 
			// ReplacementTypeColHeader
			// 
			this.ReplacementTypeColHeader.Text = "Replacement Type";
			this.ReplacementTypeColHeader.Width = 110;
			// 
			// ReplacementMemberColHeader
			// 
			this.ReplacementMemberColHeader.Text = "Replacement Member";
			this.ReplacementMemberColHeader.Width = 130;
			// 
			// StaticMemberClassColHeader
			// 
			this.StaticMemberClassColHeader.Text = "Static Member Class";
			this.StaticMemberClassColHeader.Width = 130;
			// 
			// VarBecomingInstanceReferenceColHeader
			// 
			this.VarBecomingInstanceReferenceColHeader.Text = "Argument Becoming Instance Variable";
			this.VarBecomingInstanceReferenceColHeader.Width = 210;
			// 
			// cmdDeleteFunctionReplacement
			// 
			this.cmdDeleteFunctionReplacement.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdDeleteFunctionReplacement.Location = new System.Drawing.Point(525, 62);
			this.cmdDeleteFunctionReplacement.Name = "cmdDeleteFunctionReplacement";
			this.cmdDeleteFunctionReplacement.Size = new System.Drawing.Size(75, 23);
			this.cmdDeleteFunctionReplacement.TabIndex = 3;
			this.cmdDeleteFunctionReplacement.Tag = "3";
			this.cmdDeleteFunctionReplacement.Text = "&Delete";
			this.cmdDeleteFunctionReplacement.Click += new System.EventHandler(this.cmdDeleteFunctionReplacement_Click);
			// 
			// cmdEditFunctionReplacement
			// 
			this.cmdEditFunctionReplacement.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdEditFunctionReplacement.Location = new System.Drawing.Point(525, 33);
			this.cmdEditFunctionReplacement.Name = "cmdEditFunctionReplacement";
			this.cmdEditFunctionReplacement.Size = new System.Drawing.Size(75, 23);
			this.cmdEditFunctionReplacement.TabIndex = 2;
			this.cmdEditFunctionReplacement.Tag = "2";
			this.cmdEditFunctionReplacement.Text = "&Edit...";
			this.cmdEditFunctionReplacement.Click += new System.EventHandler(this.cmdEditFunctionReplacement_Click);
			// 
			// cmdAddFunctionReplacement
			// 
			this.cmdAddFunctionReplacement.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdAddFunctionReplacement.Location = new System.Drawing.Point(525, 4);
			this.cmdAddFunctionReplacement.Name = "cmdAddFunctionReplacement";
			this.cmdAddFunctionReplacement.Size = new System.Drawing.Size(75, 23);
			this.cmdAddFunctionReplacement.TabIndex = 1;
			this.cmdAddFunctionReplacement.Tag = "";
			this.cmdAddFunctionReplacement.Text = "&Add...";
			this.cmdAddFunctionReplacement.Click += new System.EventHandler(this.cmdAddFunctionReplacement_Click);
			// 
			// ctlCPlusFunctionReplacements
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lsvFunctionReplacements);
			this.Controls.Add(this.cmdDeleteFunctionReplacement);
			this.Controls.Add(this.cmdEditFunctionReplacement);
			this.Controls.Add(this.cmdAddFunctionReplacement);
			this.Name = "ctlCPlusFunctionReplacements";
			this.Size = new System.Drawing.Size(603, 243);
			this.ResumeLayout(false);

	}
	//Sets the form, so that when the windows are shown, they're dialogs
	public void SetOwnerForm(Form _p1)
	{
		_ownerForm = _p1;
	}

	//Saves column width to user settings
	public void StoreColumnWidths()
	{
		foreach (System.Windows.Forms.ColumnHeader col in lsvFunctionReplacements.Columns)
		{
			var width = col.Width;
			// Widths of 20 or less are not saved, so a column dragged nearly shut keeps its
			// previously saved width.
			if (width > 20)
			{
				TorbeLio.SetUserValue(SettingsKeyPrefix + col.Text, width.ToString());
			}
		}
	}

	//Saves settings to persisted storage
	public void SaveFunctionReplacements()
	{
		Function_Replacements.Replace(_functionReplacements);
	}

	private void cmdAddFunctionReplacement_Click(object sender, System.EventArgs e)
	{
		//Add
		FunctionReplacementForm EditReplacementForm = new FunctionReplacementForm();
		// Receives the current list, and a null result means the dialog produced no new entry.
		var newRep = EditReplacementForm.AddReplacement(_ownerForm, _functionReplacements);
		if (newRep != null)
		{
			// The row and the list entry are added together so that they stay in step.
			AddListItem(newRep);
			AddReplacement(newRep);
			UpdateButtons();
		}
	}

	private void AddReplacement(CFunctionReplacement replacement)
	{
		_functionReplacements.Add(replacement);
	}

	private void RemoveReplacement(string functionName, int argumentCount)
	{
		// Removes only the first entry that matches both name and argument count, so an entry with
		// the same name and another count is kept.
		for (int i = 0; i <= _functionReplacements.Count - 1; i++)
		{
			if (_functionReplacements[i].FunctionName == functionName && _functionReplacements[i].ParamCount ==  argumentCount)
			{
				_functionReplacements.RemoveAt(i);
				break;
			}
		}
	}

	private CFunctionReplacement FindReplacement(string functionName, int argumentCount)
	{
		for (int i = 0; i <= _functionReplacements.Count - 1; i++)
		{
			if (_functionReplacements[i].FunctionName == functionName && _functionReplacements[i].ParamCount == argumentCount)
			{
				 return _functionReplacements[i];
			}
		}
		// Returns null when nothing matches; EditSelectedReplacement passes the result straight to
		// the edit form.
		return null;
	}

	private void AddListItem(CFunctionReplacement replacement)
	{
		var item = new ListViewItem(replacement.FunctionName);
		item.SubItems.Add(replacement.ParamCount.ToString());
		string repType;
		if (replacement.IsObject)
		{
			if (replacement.IsStatic)
			{
				repType = "Instance method";
			}
			else
			{
				repType = "Instance property";
			}
		}
		else if (replacement.IsStatic)
		{
			repType = "Static method";
		}
		else
		{
			repType = "Static property";
		}
		item.SubItems.Add(repType);
		item.SubItems.Add(replacement.Name);
		// Object replacements show the argument number that becomes the instance, and others show
		// the class that holds the static member; the column that does not apply reads "Not
		// applicable".
		if (replacement.IsObject)
		{
			item.SubItems.Add("Not applicable");
			item.SubItems.Add(replacement.OldClassParNum.ToString());
		}
		else
		{
			item.SubItems.Add(replacement.NewClassName);
			item.SubItems.Add("Not applicable");
		}
		// The list view sorts ascending, so the new row is placed by function name rather than at
		// the end.
		lsvFunctionReplacements.Items.Add(item);
	}

	private void cmdEditFunctionReplacement_Click(object sender, System.EventArgs e)
	{
		//Edit selected in list view
		EditSelectedReplacement();
	}

	private void cmdDeleteFunctionReplacement_Click(object sender, System.EventArgs e)
	{
		//Delete selected in list view
		if (lsvFunctionReplacements.SelectedItems.Count > 0)
		{
			// The count comes from the second column's text as written by AddListItem;
			// Convert.ToInt32 throws if that text is not a number.
			RemoveReplacement(lsvFunctionReplacements.SelectedItems[0].Text, Convert.ToInt32(lsvFunctionReplacements.SelectedItems[0].SubItems[1].Text));
			lsvFunctionReplacements.SelectedItems[0].Remove();
			UpdateButtons();
		}
	}

	private void UpdateButtons()
	{
		// Edit and Delete follow the row count rather than the selection, so with nothing selected
		// they stay enabled, and their handlers then do nothing.
		var count = lsvFunctionReplacements.Items.Count;
		cmdEditFunctionReplacement.Enabled = count > 0;
		cmdDeleteFunctionReplacement.Enabled = count > 0;
	}

	private void EditSelectedReplacement()
	{
		//Edit
		if (lsvFunctionReplacements.SelectedItems.Count > 0)
		{
			FunctionReplacementForm EditReplacementForm = new FunctionReplacementForm();
			CFunctionReplacement selectedReplacement = FindReplacement(lsvFunctionReplacements.SelectedItems[0].Text, Convert.ToInt32(lsvFunctionReplacements.SelectedItems[0].SubItems[1].Text));
			// On true, the row is rebuilt from the same object. The list entry itself is not
			// replaced, so edits reach the list only through that object.
			if (EditReplacementForm.EditReplacement(_ownerForm, selectedReplacement, _functionReplacements))
			{
				lsvFunctionReplacements.SelectedItems[0].Remove();
				AddListItem(selectedReplacement);
			}
		}
	}

	private void lsvFunctionReplacements_DoubleClick(object sender, System.EventArgs e)
	{
		// A double-click edits only while the list has rows, which is when the Edit button is
		// enabled.
		if (cmdEditFunctionReplacement.Enabled)
		{
			EditSelectedReplacement();
		}
	}
	internal System.Windows.Forms.ListView lsvFunctionReplacements;
	internal System.Windows.Forms.ColumnHeader FunctionToReplaceColHeader;
	internal System.Windows.Forms.ColumnHeader ArgsExpectedColHeader;
	internal System.Windows.Forms.ColumnHeader ReplacementTypeColHeader;
	internal System.Windows.Forms.ColumnHeader ReplacementMemberColHeader;
	internal System.Windows.Forms.ColumnHeader StaticMemberClassColHeader;
	internal System.Windows.Forms.ColumnHeader VarBecomingInstanceReferenceColHeader;
	internal System.Windows.Forms.Button cmdDeleteFunctionReplacement;
	internal System.Windows.Forms.Button cmdEditFunctionReplacement;
	internal System.Windows.Forms.Button cmdAddFunctionReplacement;
	//Required by the Windows Form Designer
	private System.ComponentModel.IContainer components;
}
