/*
 * Runs find-next searches in a rich text box for the find dialog. ShowFindDialog records the box,
 * refuses whitespace-only text with a message, and opens FindForm preloaded with the last term and
 * flags, passing Search as its callback. Search stores the term and flags in static fields and
 * then searches. FindNext repeats the last search without opening the dialog, so the box must
 * already be set by an earlier dialog or by the SearchBox setter.
 */
using System;
using System.Windows.Forms;

internal static class CodeSearch
{
    private static bool matchCase;

    private static bool matchWholeWord;

    private static RichTextBox searchBox;

    internal static string SearchTerm
    {
        get
        {
            return searchTerm;
        }
    }

    internal static RichTextBox SearchBox
    {
        set
        {
            searchBox = value;
        }
    }

    internal static void ShowFindDialog(RichTextBox box, LineToRestore codeKind)
    {
        searchBox = box;
        // Whitespace-only text counts as empty: the user gets a message, the box gets focus back
        // and no dialog opens.
        if (searchBox.Text.Trim().Length == 0)
        {
            if (codeKind == LineToRestore.OriginalCode)
            {
                MessageBox.Show(_g19._g37, "There is no original code to search.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show(_g19._g37, "There is no converted code to search.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            searchBox.Focus();
            return;
        }

        string title;
        if (codeKind == LineToRestore.OriginalCode)
        {
            title = "Find in Original Code";
        }
        else
        {
            title = "Find in Converted Code";
        }

        var frmFind = new FindForm(title, searchTerm, matchCase, matchWholeWord, new SearchMethodDelegate(Search));
        frmFind.ShowDialog(_g19._g37);
    }

    internal static void FindNext()
    {
        FindNextOccurrence();
    }

    internal static void Search(string term, bool caseSensitive, bool wholeWord)
    {
        searchTerm = term;
        matchCase = caseSensitive;
        matchWholeWord = wholeWord;
        FindNextOccurrence();
    }

    private static void FindNextOccurrence()
    {
        RichTextBoxFinds richTextBoxFinds;
        if (matchCase && matchWholeWord)
        {
            richTextBoxFinds = (RichTextBoxFinds.WholeWord | RichTextBoxFinds.MatchCase);
        }
        else if (matchCase)
        {
            richTextBoxFinds = RichTextBoxFinds.MatchCase;
        }
        else if (matchWholeWord)
        {
            richTextBoxFinds = RichTextBoxFinds.WholeWord;
        }
        else
        {
            richTextBoxFinds = RichTextBoxFinds.None;
        }

        // The search starts one character past the selection start, so a repeated find moves
        // beyond the current match. With the caret on the last character, for example start 9 in
        // 10 characters, the test 10 < 10 fails and only the wrap from 0 runs.
        var position = -1;
        if (searchBox.SelectionStart + 1 < searchBox.Text.Length)
        {
            position = searchBox.Find(searchTerm, searchBox.SelectionStart + 1, richTextBoxFinds);
        }

        // If nothing is found after the caret, the search wraps to the top; the message appears
        // only when the whole text lacks the term.
        if (position == -1)
        {
            position = searchBox.Find(searchTerm, 0, richTextBoxFinds);
            if (position == -1)
            {
                MessageBox.Show(_g19._g37, "The term \"" + searchTerm + "\" was not found.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }

    private static string searchTerm = "";
}
