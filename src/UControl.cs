/*
 * Loads, edits and saves the list of additional include folders in a DataGridView, where column 1
 * of each row holds one folder path. ShowMultilineTextBoxMemberList sets up the grid and adds one
 * row per entry of Settings.AdditionalIncludeFolders. The insert and folder-browse helpers then
 * change rows in place. Nothing is stored until SaveMultilineTextBoxMemberList writes the
 * non-empty column-1 values back to that same setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

static class UControl
{
    internal static void ShowMultilineTextBoxMemberList(DataGridView panelDataGridView)
    {
        string[] aMemberList = Settings.AdditionalIncludeFolders;
        InitializeMultilineDataGridView(panelDataGridView);
        
        // Rows are appended in order, so row i carries entry i of the setting.
        for (int i = 0; i < aMemberList.Length; i++)
        {
            panelDataGridView.Rows.Add(1);
            panelDataGridView[1, i].Value = aMemberList[i];
        }
        // With an empty setting one blank row is still added, so there is a cell to type or browse
        // into; the grid's own new-row line is turned off below.
        if (panelDataGridView.Rows.Count == 0)
        {
            panelDataGridView.Rows.Add(1);
        }
    }
    private static void InitializeMultilineDataGridView(DataGridView panelDataGridView)
    {
        panelDataGridView.ScrollBars = ScrollBars.Both;
        // Rows come only from the code in this class, never from the grid's blank new-row line.
        panelDataGridView.AllowUserToAddRows = false;
        panelDataGridView.AllowUserToDeleteRows = false;
        panelDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        panelDataGridView.MultiSelect = true;
        panelDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
        panelDataGridView.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        panelDataGridView.RowHeadersVisible = false;
        panelDataGridView.EditMode = DataGridViewEditMode.EditOnKeystroke;
        panelDataGridView.ColumnHeadersVisible = false;

        DorbevoCommonForConvertCPlusToJava.FixUpDataGridViewButtonCell(panelDataGridView, "", "...", 24);
        DorbevoCommonForConvertCPlusToJava.FixUpDataGridViewTextCell(panelDataGridView, "", 600, 200, false);
    }

    internal static void SaveMultilineTextBoxMemberList(DataGridView panelDataGridView)
    {
        List<string> panelMemberList = new List<string>();
        for (int i = 0; i < panelDataGridView.Rows.Count; i++)
        {
            // Null and zero-length cells are dropped, so blank rows left by insert disappear on
            // save. Whitespace-only text and duplicates are kept as entered.
            if (panelDataGridView[1, i].Value != null &&
                panelDataGridView[1, i].Value.ToString().Length > 0)
            {
                panelMemberList.Add(panelDataGridView[1, i].Value.ToString());
            }
        }
        Settings.AdditionalIncludeFolders = panelMemberList.ToArray();
    }

    internal static void InsertUserMultilineTextBoxMemberRow(DataGridView panelDataGridView)
    {
        // With one row selected, the blank row goes above it: a selection at index 2 puts the new
        // row at 2 and moves the old one to 3. No selection appends at the end, and several
        // selected rows are refused with a message.
        if (panelDataGridView.SelectedRows.Count == 1)
        {
            int iRow = panelDataGridView.SelectedRows[0].Index;
            panelDataGridView.Rows.Insert(iRow, 1);
        }
        else if (panelDataGridView.SelectedRows.Count == 0)
        {
            panelDataGridView.Rows.Add(1);
        }
        else
        {
            MessageBox.Show(_g19._g37, "Select just one row to add the new row before.",
                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
    internal static void SelectFolder(DataGridView panelDataGridView, int iRow, Form parentForm)
    {
        FolderBrowserDialog selectFolder = new FolderBrowserDialog();
        selectFolder.ShowNewFolderButton = false;
        selectFolder.Description = "Select the include folder";
        // The last chosen folder seeds the dialog only if it still exists on disk.
        if (Directory.Exists(FormSettings.LastAddIncludeFolder))
        {
            selectFolder.SelectedPath = FormSettings.LastAddIncludeFolder;
        }
        // Cancel leaves both the cell and the remembered folder unchanged. OK writes the path into
        // column 1 of iRow and keeps it for the next browse.
        if (selectFolder.ShowDialog(parentForm) == DialogResult.OK)
        {
            panelDataGridView[1, iRow].Value = selectFolder.SelectedPath;
            FormSettings.LastAddIncludeFolder = selectFolder.SelectedPath;
        }
    }
}
