/*
 * Keeps the user's find-and-replace rules in a static list and applies them to code before or
 * after conversion. The static constructor loads the list from TorbeLio.StringReplacementsList,
 * where each rule is keyed by its find term and its other fields are joined with '@'. SetupGrid
 * builds an editing grid, FillGrid fills it, and SaveFromGrid writes it back: it validates regex
 * rules, rebuilds the list and reserializes the settings in the layout Load reads.
 * ApplyPreConversion and ApplyPostConversion walk the list in order, so each rule works on the
 * text left by the rules before it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JavaConverter;

internal static class StringReplacements
{
    private const string PostConversionText = "Post-conversion";
    private const string PreConversionText = "Pre-conversion";
    private const string SettingsPrefix = "String Replacements";
    /// <summary>
    /// Replaces '@' inside replacement terms when saving, because '@' separates the serialized
    /// fields; Load turns it back into '@'.
    /// </summary>
    private const string AtSignPlaceholder = "DorbevoTempAmpersand";

    /// <summary>
    /// Order matters here: both Apply methods run rules in list order, and SaveFromGrid rebuilds
    /// the list in grid row order.
    /// </summary>
    internal static List<StringReplacement> Replacements = new List<StringReplacement>();

    static StringReplacements()
    {
        Load();
    }

    /// <summary>
    /// Clears the list first, so repeated calls do not duplicate rules.
    /// </summary>
    internal static void Load()
    {
        Replacements.Clear();
        foreach (var keyValuePair in TorbeLio.StringReplacementsList)
        {
            var key = keyValuePair.Key;
            var source = keyValuePair.Value.Split(new char[]
            {
                '@'
            });
            // Field layout after splitting on '@': [0] is the replacement; an eight-field record
            // then carries active, post-conversion, match case, whole word, comments, string
            // literals and regex. A seven-field record lacks the timing flag and loads as
            // post-conversion; any other field count adds no rule. Convert.ToBoolean expects
            // 'true' or 'false' text, which is what SaveFromGrid writes.
            if (source.Length >= 6)
            {
                // Only the replacement term is unescaped; the find term is the key and is never
                // split.
                var replacement = source[0].Replace(AtSignPlaceholder, "@");
                if (source.Length == 8)
                {
                    Add(new StringReplacement(key, replacement, Convert.ToBoolean(source[1]), Convert.ToBoolean(source[2]), Convert.ToBoolean(source[3]), Convert.ToBoolean(source[4]), Convert.ToBoolean(source[5]), Convert.ToBoolean(source[6]), Convert.ToBoolean(source[7])));
                }
                else if (source.Length == 7)
                {
                    Add(new StringReplacement(key, replacement, Convert.ToBoolean(source[1]), true, Convert.ToBoolean(source[2]), Convert.ToBoolean(source[3]), Convert.ToBoolean(source[4]), Convert.ToBoolean(source[5]), Convert.ToBoolean(source[6])));
                }
            }
        }
    }

    internal static void Add(StringReplacement replacement)
    {
        Replacements.Add(replacement);
    }

    /// <summary>
    /// Runs every active pre-conversion rule that has a non-empty find term. Code whose trimmed
    /// start is the language comment prefix is skipped unless the rule includes comments. Returns
    /// true once any rule is applied, whether or not the text changed. A regex that throws shows a
    /// message, leaves code unchanged for that rule and does not set the result.
    /// </summary>
    internal static bool ApplyPreConversion(ref string code)
    {
        var result = false;
        for (var i = 0; i < Replacements.Count; i++)
        {
            if (!Replacements[i].PostConversion)
            {
                var data = Replacements[i];
                if (data.FindTerm.Length > 0 && data.Active && (!code.TrimStart(new char[0]).StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix) || data.IncludeComments))
                {
                    if (data.IsRegex)
                    {
                        try
                        {
                            // When Match Case is off, RegexOptions.IgnoreCase is used. The
                            // replacement term follows Regex.Replace substitution syntax, so '$1'
                            // inserts the first group.
                            code = Regex.Replace(code, data.FindTerm, data.ReplacementTerm, data.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
                            result = true;
                        }
                        catch
                        {
                            MessageBox.Show(_g19._g37, "The regex expression " + data.FindTerm + " caused an exception.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    else
                    {
                        // Plain rules use ReplaceVariantAnywhere when string literals are included
                        // and ReplaceVariant otherwise; both receive the negated whole-word flag
                        // and the match-case flag.
                        if (data.IncludeStringLiterals)
                        {
                            Constants.ReplaceVariantAnywhere(ref code, data.FindTerm, data.ReplacementTerm, true, !data.MatchWholeWord, data.MatchCase);
                            result = true;
                        }
                        else
                        {
                            Constants.ReplaceVariant(ref code, data.FindTerm, data.ReplacementTerm, true, !data.MatchWholeWord, data.MatchCase);
                            result = true;
                        }
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Runs active post-conversion rules on code, using the same filters as ApplyPreConversion but
    /// returning nothing. A rule that includes comments is also applied to a non-empty otherCode,
    /// by regex or by ReplaceVariant whatever the string-literal flag; the comment-prefix check
    /// looks only at code.
    /// </summary>
    internal static void ApplyPostConversion(ref string code, ref string otherCode)
    {
        for (var i = 0; i < Replacements.Count; i++)
        {
            if (Replacements[i].PostConversion)
            {
                var data = Replacements[i];
                if (data.FindTerm.Length > 0 && data.Active && (!code.TrimStart(new char[0]).StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix) || data.IncludeComments))
                {
                    if (data.IsRegex)
                    {
                        try
                        {
                            code = Regex.Replace(code, data.FindTerm, data.ReplacementTerm, data.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
                        }
                        catch
                        {
                            MessageBox.Show(_g19._g37, "The regex expression " + data.FindTerm + " caused an exception.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    else if (data.IncludeStringLiterals)
                    {
                        Constants.ReplaceVariantAnywhere(ref code, data.FindTerm, data.ReplacementTerm, true, !data.MatchWholeWord, data.MatchCase);
                    }
                    else
                    {
                        Constants.ReplaceVariant(ref code, data.FindTerm, data.ReplacementTerm, true, !data.MatchWholeWord, data.MatchCase);
                    }

                    if (data.IncludeComments && otherCode.Length > 0)
                    {
                        if (data.IsRegex)
                        {
                            try
                            {
                                otherCode = Regex.Replace(otherCode, data.FindTerm, data.ReplacementTerm, data.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
                            }
                            catch
                            {
                                MessageBox.Show(_g19._g37, "The regex expression " + data.FindTerm + " caused an exception.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                        else
                        {
                            Constants.ReplaceVariant(ref otherCode, data.FindTerm, data.ReplacementTerm, true, !data.MatchWholeWord, data.MatchCase);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The column indexes used by FillGrid, SetRowDefaults and SaveFromGrid follow the order of the
    /// FixUp calls below: 0 Active, 1 Regex, 2 Find Term, 3 Replacement Term, 4 Timing, 5 Match
    /// Case, 6 Match Whole Word, 7 Include Comments, 8 Include String Literals.
    /// </summary>
    internal static void SetupGrid(DataGridView grid)
    {
        grid.AllowUserToAddRows = false;
        grid.AllowUserToDeleteRows = false;
        grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
        grid.MultiSelect = false;
        grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
        grid.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        grid.RowHeadersVisible = false;
        grid.EditMode = DataGridViewEditMode.EditOnKeystroke;
        DorbevoCommonForConvertCPlusToJava.FixUpDataGridViewCheckboxCell(grid, "Active", 40);
        DorbevoCommonForConvertCPlusToJava.FixUpDataGridViewCheckboxCell(grid, "Regex", 40);
        DorbevoCommonForConvertCPlusToJava.FixUpDataGridViewTextCell(grid, "Find Term", 150, 200, true);
        DorbevoCommonForConvertCPlusToJava.FixUpDataGridViewTextCell(grid, "Replacement Term", 150, 200, true);
        DorbevoCommonForConvertCPlusToJava.FixUpDataGridViewComboboxCell(grid, "Timing", 110, new string[]
        {
            PostConversionText,
            PreConversionText
        });
        DorbevoCommonForConvertCPlusToJava.FixUpDataGridViewCheckboxCell(grid, "Match Case", 70);
        DorbevoCommonForConvertCPlusToJava.FixUpDataGridViewCheckboxCell(grid, "Match Whole Word", 106);
        DorbevoCommonForConvertCPlusToJava.FixUpDataGridViewCheckboxCell(grid, "Include Comments", 105);
        DorbevoCommonForConvertCPlusToJava.FixUpDataGridViewCheckboxCell(grid, "Include String Literals", 115);
        // Restores widths that SaveColumnWidths stored under the prefix plus the header text. A
        // missing setting reads as 0 and leaves the width set by the FixUp call.
        for (var i = 0; i < grid.Columns.Count; i++)
        {
            var width = ConvertLiteral.ParseInt(TorbeLio.GetUserValue("String Replacements" + grid.Columns[i].HeaderText, "0"));
            if (width > 0)
            {
                grid.Columns[i].Width = width;
            }
        }
    }

    /// <summary>
    /// Appends one row per rule without clearing the grid first, so row index i matches rule index
    /// i only when the grid starts empty.
    /// </summary>
    internal static void FillGrid(DataGridView grid)
    {
        var replacements = Replacements;
        for (var i = 0; i < replacements.Count; i++)
        {
            grid.Rows.Add();
            grid[2, i].Value = replacements[i].FindTerm;
            grid[3, i].Value = replacements[i].ReplacementTerm;
            grid[4, i].Value = replacements[i].PostConversion ? PostConversionText : PreConversionText;
            grid[0, i].Value = replacements[i].Active;
            grid[1, i].Value = replacements[i].IsRegex;
            grid[5, i].Value = replacements[i].MatchCase;
            grid[6, i].Value = replacements[i].MatchWholeWord;
            grid[7, i].Value = replacements[i].IncludeComments;
            grid[8, i].Value = replacements[i].IncludeStringLiterals;
        }

        // An empty list still yields one row with defaults, so the user has a row to type into and
        // SaveFromGrid finds bool values in that row's checkbox cells.
        if (grid.Rows.Count == 0)
        {
            grid.Rows.Add();
            SetRowDefaults(grid, 0);
        }
    }

    /// <summary>
    /// A new row starts active, plain text and post-conversion, with every match and include flag
    /// off. The find and replacement cells stay unset, and SaveFromGrid skips any row whose find
    /// cell is null or empty.
    /// </summary>
    internal static void SetRowDefaults(DataGridView grid, int rowIndex)
    {
        grid[0, rowIndex].Value = true;
        grid[1, rowIndex].Value = false;
        grid[4, rowIndex].Value = PostConversionText;
        grid[5, rowIndex].Value = false;
        grid[6, rowIndex].Value = false;
        grid[7, rowIndex].Value = false;
        grid[8, rowIndex].Value = false;
    }

    internal static void SaveColumnWidths(DataGridView grid)
    {
        for (var i = 0; i < grid.Columns.Count; i++)
        {
            var width = grid.Columns[i].Width;
            // Widths of 20 or less are not stored, so a column narrowed that far reopens at its
            // last saved width.
            if (width > 20)
            {
                TorbeLio.SetUserValue("String Replacements" + grid.Columns[i].HeaderText, width.ToString());
            }
        }
    }

    /// <summary>
    /// Validates first, then commits: if any regex row throws when tried on a sample, Replacements
    /// and the settings stay untouched and the method returns false. Rows with an empty find term
    /// are dropped. The bool casts expect bool values in the checkbox cells, as FillGrid and
    /// SetRowDefaults set them.
    /// </summary>
    internal static bool SaveFromGrid(DataGridView grid)
    {
        for (var i = 0; i < grid.Rows.Count; i++)
        {
            var findValue = grid[2, i].Value;
            if (findValue != null && findValue.ToString().Length > 0)
            {
                var isRegex = (bool)grid[1, i].Value;
                if (isRegex)
                {
                    var replacementValue = grid[3, i].Value;
                    if (replacementValue == null)
                    {
                        replacementValue = "";
                    }

                    var matchCase = (bool)grid[5, i].Value;

                    try
                    {
                        // Running the pattern on a fixed string surfaces an invalid pattern as an
                        // exception before anything is changed.
                        var sample = "abc";
                        sample = Regex.Replace(sample, findValue.ToString(), replacementValue.ToString(), matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
                    }
                    catch
                    {
                        MessageBox.Show("The regex expression " + findValue.ToString() + " caused an exception when tested.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                }
            }
        }

        Replacements.Clear();
        for (var j = 0; j < grid.Rows.Count; j++)
        {
            var findValue = grid[2, j].Value;
            if (findValue != null && findValue.ToString().Length > 0)
            {
                var replacementValue = grid[3, j].Value;
                if (replacementValue == null)
                {
                    replacementValue = "";
                }

                var active = (bool)grid[0, j].Value;
                // Timing is compared with the post-conversion text; any other value, including the
                // pre-conversion text, saves as pre-conversion.
                var postConversion = grid[4, j].Value.ToString() == PostConversionText;
                var matchCase = (bool)grid[5, j].Value;
                var isRegex = (bool)grid[1, j].Value;
                var matchWholeWord = (bool)grid[6, j].Value;
                var includeComments = (bool)grid[7, j].Value;
                var includeStringLiterals = (bool)grid[8, j].Value;
                Add(new StringReplacement(findValue.ToString(), replacementValue.ToString(), active, postConversion, matchCase, matchWholeWord, includeComments, includeStringLiterals, isRegex));
            }
        }

        TorbeLio.StringReplacementsList.Clear();
        for (var k = 0; k < Replacements.Count; k++)
        {
            // Serializes in the eight-field layout Load reads, lowering bool.ToString() from
            // 'True' to 'true'. For example, replacement 'a@b', active, post-conversion, with the
            // other flags off, becomes
            // 'aDorbevoTempAmpersandb@true@true@false@false@false@false@false'.
            var settingValue = string.Concat(new string[]
            {
                Replacements[k].ReplacementTerm.Replace("@", AtSignPlaceholder),
                "@",
                Replacements[k].Active.ToString().ToLower(),
                "@",
                Replacements[k].PostConversion.ToString().ToLower(),
                "@",
                Replacements[k].MatchCase.ToString().ToLower(),
                "@",
                Replacements[k].MatchWholeWord.ToString().ToLower(),
                "@",
                Replacements[k].IncludeComments.ToString().ToLower(),
                "@",
                Replacements[k].IncludeStringLiterals.ToString().ToLower(),
                "@",
                Replacements[k].IsRegex.ToString().ToLower()
            });
            TorbeLio.StringReplacementsList.Add(new KeyValuePair<string, string>(Replacements[k].FindTerm, settingValue));
        }

        return true;
    }
}
