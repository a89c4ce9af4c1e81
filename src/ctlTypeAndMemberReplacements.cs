/*
 * Edits type replacements and per-type member replacements in two linked lists, working on copies
 * taken at construction, so nothing reaches the settings until Save writes both copies back.
 * Selecting a type rebuilds the member list from the member copy, and each button passes the lists
 * and copies to DorbevoReplacementManagerControl, which does the adding, editing and deleting.
 * Initialize must supply the owner form before any button is used, since the helpers receive it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal class ctlTypeAndMemberReplacements : System.Windows.Forms.UserControl
{
	Form _ownerForm;
	//Copies of the type and member replacements: they reach the settings only on Save
	Dictionary<string, List<DorbevoMemberReplacement>> _memberReplacements;
	Dictionary<string, string> _typeReplacements;

	public ctlTypeAndMemberReplacements()
	{

		//This call is required by the Windows Form Designer.
		InitializeComponent();

		// Edits made through the buttons change only these copies; dropping the control without
		// calling Save leaves the settings as they were.
		_memberReplacements = DorbevoMemberReplacementManager.DictionaryCopy;
		_typeReplacements = TypeReplacementTable.ReplacementsCopy;
		DorbevoReplacementManagerControl.PopulateClassList(lsvTypes);

		//Update buttons
		UpdateButtons();

	}

	//ctlTypeAndMemberReplacements overrides dispose to clean up the component list.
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
			this.lblTypes = new System.Windows.Forms.Label();
			this.lsvTypes = new System.Windows.Forms.ListView();
			this.OriginalTypeColHeader = new System.Windows.Forms.ColumnHeader();
			this.ReplacementTypeColHeader = new System.Windows.Forms.ColumnHeader();
			this.cmdAddType = new System.Windows.Forms.Button();
			this.cmdEditType = new System.Windows.Forms.Button();
			this.cmdDeleteType = new System.Windows.Forms.Button();
			this.lblMembers = new System.Windows.Forms.Label();
			this.lsvMembers = new System.Windows.Forms.ListView();
			this.MemberColHeader = new System.Windows.Forms.ColumnHeader();
			this.MemberKindColHeader = new System.Windows.Forms.ColumnHeader();
			this.ArgumentsColHeader = new System.Windows.Forms.ColumnHeader();
			this.cmdAddMember = new System.Windows.Forms.Button();
			this.cmdEditMember = new System.Windows.Forms.Button();
			this.cmdDeleteMember = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblTypes
			// 
			this.lblTypes.Location = new System.Drawing.Point(3, 3);
			this.lblTypes.Name = "lblTypes";
			this.lblTypes.Size = new System.Drawing.Size(290, 16);
			this.lblTypes.TabIndex = 0;
			this.lblTypes.Text = "Types:";
			// 
			// lsvTypes
			// 
			this.lsvTypes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.lsvTypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.OriginalTypeColHeader,
			this.ReplacementTypeColHeader});
			this.lsvTypes.FullRowSelect = true;
			this.lsvTypes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lsvTypes.HideSelection = false;
			this.lsvTypes.Location = new System.Drawing.Point(3, 19);
			this.lsvTypes.MultiSelect = false;
			this.lsvTypes.Name = "lsvTypes";
			this.lsvTypes.Size = new System.Drawing.Size(290, 279);
			this.lsvTypes.TabIndex = 1;
			this.lsvTypes.UseCompatibleStateImageBehavior = false;
			this.lsvTypes.View = System.Windows.Forms.View.Details;
			this.lsvTypes.SelectedIndexChanged += new System.EventHandler(this.lsvTypes_SelectedIndexChanged);
			this.lsvTypes.DoubleClick += new System.EventHandler(this.lsvTypes_DoubleClick);
			// 
			// OriginalTypeColHeader
			// 
			this.OriginalTypeColHeader.Text = "Original Type";
			this.OriginalTypeColHeader.Width = 140;
			// 
			// ReplacementTypeColHeader
			// 
			this.ReplacementTypeColHeader.Text = "Replacement Type";
			this.ReplacementTypeColHeader.Width = 140;
			// 
			// cmdAddType
			// 
			this.cmdAddType.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.cmdAddType.Location = new System.Drawing.Point(3, 304);
			this.cmdAddType.Name = "cmdAddType";
			this.cmdAddType.Size = new System.Drawing.Size(75, 23);
			this.cmdAddType.TabIndex = 2;
			this.cmdAddType.Text = "&Add...";
			this.cmdAddType.Click += new System.EventHandler(this.cmdAddType_Click);
			// 
			// cmdEditType
			// 
			this.cmdEditType.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.cmdEditType.Location = new System.Drawing.Point(84, 304);
			this.cmdEditType.Name = "cmdEditType";
			this.cmdEditType.Size = new System.Drawing.Size(75, 23);
			this.cmdEditType.TabIndex = 3;
			this.cmdEditType.Text = "&Edit...";
			this.cmdEditType.Click += new System.EventHandler(this.cmdEditType_Click);
			// 
			// cmdDeleteType
			// 
			this.cmdDeleteType.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.cmdDeleteType.Location = new System.Drawing.Point(165, 304);
			this.cmdDeleteType.Name = "cmdDeleteType";
			this.cmdDeleteType.Size = new System.Drawing.Size(75, 23);
			this.cmdDeleteType.TabIndex = 4;
			this.cmdDeleteType.Text = "&Delete";
			this.cmdDeleteType.Click += new System.EventHandler(this.cmdDeleteType_Click);
			// 
			// lblMembers
			// 
			this.lblMembers.Location = new System.Drawing.Point(303, 3);
			this.lblMembers.Name = "lblMembers";
			this.lblMembers.Size = new System.Drawing.Size(396, 16);
			this.lblMembers.TabIndex = 5;
			this.lblMembers.Text = "Member replacements of the selected type:";
			// 
			// lsvMembers
			// 
			this.lsvMembers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lsvMembers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.MemberColHeader,
			this.MemberKindColHeader,
			this.ArgumentsColHeader});
			this.lsvMembers.FullRowSelect = true;
			this.lsvMembers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lsvMembers.HideSelection = false;
			this.lsvMembers.Location = new System.Drawing.Point(303, 19);
			this.lsvMembers.MultiSelect = false;
			this.lsvMembers.Name = "lsvMembers";
			this.lsvMembers.Size = new System.Drawing.Size(396, 279);
			this.lsvMembers.TabIndex = 6;
			this.lsvMembers.UseCompatibleStateImageBehavior = false;
			this.lsvMembers.View = System.Windows.Forms.View.Details;
			this.lsvMembers.SelectedIndexChanged += new System.EventHandler(this.lsvMembers_SelectedIndexChanged);
			this.lsvMembers.DoubleClick += new System.EventHandler(this.lsvMembers_DoubleClick);
			// 
			// MemberColHeader
			// 
			this.MemberColHeader.Text = "Member";
			this.MemberColHeader.Width = 200;
			// 
			// MemberKindColHeader
			// 
			this.MemberKindColHeader.Text = "Kind";
			this.MemberKindColHeader.Width = 110;
			// 
			// ArgumentsColHeader
			// 
			this.ArgumentsColHeader.Text = "Arguments";
			this.ArgumentsColHeader.Width = 70;
			// 
			// cmdAddMember
			// 
			this.cmdAddMember.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.cmdAddMember.Location = new System.Drawing.Point(303, 304);
			this.cmdAddMember.Name = "cmdAddMember";
			this.cmdAddMember.Size = new System.Drawing.Size(75, 23);
			this.cmdAddMember.TabIndex = 7;
			this.cmdAddMember.Text = "A&dd...";
			this.cmdAddMember.Click += new System.EventHandler(this.cmdAddMember_Click);
			// 
			// cmdEditMember
			// 
			this.cmdEditMember.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.cmdEditMember.Location = new System.Drawing.Point(384, 304);
			this.cmdEditMember.Name = "cmdEditMember";
			this.cmdEditMember.Size = new System.Drawing.Size(75, 23);
			this.cmdEditMember.TabIndex = 8;
			this.cmdEditMember.Text = "Ed&it...";
			this.cmdEditMember.Click += new System.EventHandler(this.cmdEditMember_Click);
			// 
			// cmdDeleteMember
			// 
			this.cmdDeleteMember.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.cmdDeleteMember.Location = new System.Drawing.Point(465, 304);
			this.cmdDeleteMember.Name = "cmdDeleteMember";
			this.cmdDeleteMember.Size = new System.Drawing.Size(75, 23);
			this.cmdDeleteMember.TabIndex = 9;
			this.cmdDeleteMember.Text = "De&lete";
			this.cmdDeleteMember.Click += new System.EventHandler(this.cmdDeleteMember_Click);
			// 
			// ctlTypeAndMemberReplacements
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblTypes);
			this.Controls.Add(this.lsvTypes);
			this.Controls.Add(this.cmdAddType);
			this.Controls.Add(this.cmdEditType);
			this.Controls.Add(this.cmdDeleteType);
			this.Controls.Add(this.lblMembers);
			this.Controls.Add(this.lsvMembers);
			this.Controls.Add(this.cmdAddMember);
			this.Controls.Add(this.cmdEditMember);
			this.Controls.Add(this.cmdDeleteMember);
			this.Name = "ctlTypeAndMemberReplacements";
			this.Size = new System.Drawing.Size(702, 334);
			this.ResumeLayout(false);

	}
	//Sets the form, so that when the windows are shown, they're dialogs
	public void Initialize(Form ownerForm)
	{
		_ownerForm = ownerForm;
	}

	//Saves settings to persisted storage
	public void Save()
	{
		// This is the only place the control's edits leave it.
		DorbevoMemberReplacementManager.SaveToSettings(_memberReplacements);
		TypeReplacementTable.SaveReplacements(_typeReplacements);
	}

	private void RefreshMembers()
	{
		// Cleared first so rows from the previously selected type never linger before the helper
		// fills the list for the current selection.
		lsvMembers.Items.Clear();
		DorbevoReplacementManagerControl.RefreshClassMembers(lsvTypes, lsvMembers, _memberReplacements);
		UpdateButtons();
	}

	private void UpdateButtons()
	{
		// Add member needs only a selected type, while Edit and Delete member also need a selected
		// member. Example: a type selected and no member selected enables Edit type, Delete type
		// and Add member only.
		bool typeSelected = lsvTypes.SelectedItems.Count > 0;
		cmdEditType.Enabled = typeSelected;
		cmdDeleteType.Enabled = typeSelected;
		cmdAddMember.Enabled = typeSelected;
		cmdEditMember.Enabled = typeSelected && lsvMembers.SelectedItems.Count > 0;
		cmdDeleteMember.Enabled = typeSelected && lsvMembers.SelectedItems.Count > 0;
	}

	private void lsvTypes_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		RefreshMembers();
	}

	private void lsvMembers_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		UpdateButtons();
	}

	private void cmdAddType_Click(object sender, System.EventArgs e)
	{
		DorbevoReplacementManagerControl.ButtonClassNewClicked(_ownerForm, lsvTypes, _memberReplacements, _typeReplacements);
		// Only the buttons are recomputed here; the member list is rebuilt on the next selection
		// change.
		UpdateButtons();
	}

	private void cmdEditType_Click(object sender, System.EventArgs e)
	{
		DorbevoReplacementManagerControl.ButtonClassEditClicked(_ownerForm, lsvTypes, _memberReplacements, _typeReplacements);
		RefreshMembers();
	}

	private void cmdDeleteType_Click(object sender, System.EventArgs e)
	{
		DorbevoReplacementManagerControl.ButtonClassDeleteClicked(_ownerForm, lsvTypes, _memberReplacements, _typeReplacements);
		// Deleting can remove the selected row, so the member list is rebuilt and the buttons
		// recomputed afterwards.
		RefreshMembers();
	}

	private void cmdAddMember_Click(object sender, System.EventArgs e)
	{
		DorbevoReplacementManagerControl.ButtonClassAddMemberClicked(_ownerForm, lsvTypes, lsvMembers, _memberReplacements);
		UpdateButtons();
	}

	private void cmdEditMember_Click(object sender, System.EventArgs e)
	{
		// The member list is rebuilt only when the helper returns true; otherwise it stays as it
		// is.
		if (DorbevoReplacementManagerControl.ButtonClassEditMemberClicked(_ownerForm, lsvTypes, lsvMembers, _memberReplacements))
		{
			RefreshMembers();
		}
	}

	private void cmdDeleteMember_Click(object sender, System.EventArgs e)
	{
		if (DorbevoReplacementManagerControl.ButtonClassDeleteMemberClicked(lsvTypes, lsvMembers, _memberReplacements))
		{
			RefreshMembers();
		}
	}

	private void lsvTypes_DoubleClick(object sender, System.EventArgs e)
	{
		// The Enabled check makes a double-click do nothing when Edit would be disabled, such as
		// with no type selected.
		if (cmdEditType.Enabled)
		{
			cmdEditType_Click(sender, e);
		}
	}

	private void lsvMembers_DoubleClick(object sender, System.EventArgs e)
	{
		// A double-click edits only when both a type and a member are selected.
		if (cmdEditMember.Enabled)
		{
			cmdEditMember_Click(sender, e);
		}
	}
	internal System.Windows.Forms.Label lblTypes;
	internal System.Windows.Forms.ListView lsvTypes;
	internal System.Windows.Forms.ColumnHeader OriginalTypeColHeader;
	internal System.Windows.Forms.ColumnHeader ReplacementTypeColHeader;
	internal System.Windows.Forms.Button cmdAddType;
	internal System.Windows.Forms.Button cmdEditType;
	internal System.Windows.Forms.Button cmdDeleteType;
	internal System.Windows.Forms.Label lblMembers;
	internal System.Windows.Forms.ListView lsvMembers;
	internal System.Windows.Forms.ColumnHeader MemberColHeader;
	internal System.Windows.Forms.ColumnHeader MemberKindColHeader;
	internal System.Windows.Forms.ColumnHeader ArgumentsColHeader;
	internal System.Windows.Forms.Button cmdAddMember;
	internal System.Windows.Forms.Button cmdEditMember;
	internal System.Windows.Forms.Button cmdDeleteMember;
	//Required by the Windows Form Designer
	private System.ComponentModel.IContainer components;
}
