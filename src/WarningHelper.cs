using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// This static class contains functions that are accessed in order to provide
/// warnings, or todo's as comments at code conversion time.
/// </summary>
static class WarningHelper
{
    /// <summary>
    /// Counters rise on every accepted call, even when AddWarning then drops a duplicate text. A
    /// count can therefore exceed the number of comment lines actually written.
    /// </summary>
    private static int noteCount;
    private static int warningCount;
    private static int toDoCount;

    /// <summary>
    /// Set to true if we do not want to output this warning or todo list.
    /// </summary>
    private static bool suppressed = false;

    /// <summary>
    /// A flag - if it is true, then we have output a warning or todo
    /// line about a statement.
    /// </summary>
    private static bool statementQuoted = false;

    /// <summary>
    /// A global storage variable to hold a copy of something thats about
    /// to be annotated on a warning or todo - else null.
    /// </summary>
    private static string statementQuote;

    /// <summary>
    /// This is a list of warnings or todo's that need to be output as comments in the
    /// next statement of a given type.
    /// </summary>
    private static List<string> pendingWarnings = new List<string>();

    static WarningHelper()
    {
        // get the name of running application
        string productName = Application.ProductName.ToUpper();

        // create the warning and todo messages
        WarningPrefix = productName + " WARNING: ";
        NotePrefix = productName + " NOTE: ";
        ToDoPrefix = productName + " TODO TASK: ";
    }

    /// <summary>
    /// Get the number of notes issued
    /// </summary>
    internal static int NoteCount
    {
        get { return noteCount; }
    }

    /// <summary>
    /// Get the number of warnings issued
    /// </summary>
    internal static int WarningCount
    {
        get { return warningCount; }
    }

    /// <summary>
    /// Get the number of todo's issued
    /// </summary>
    internal static int ToDoCount
    {
        get { return toDoCount; }
    }

    /// <summary>
    /// Set this property to true if we do not want to output this warning or todo list.
    /// </summary>
    internal static bool Suppress
    {
        // Write-only. BeginStatement never resets it; only the Handle* methods set it back to
        // false, and while it is true every Add and Append call returns without counting.
        set { suppressed = value; }
    }

    /// <summary>
    /// Clear the notes, warnings and todos counters.
    /// </summary>
    internal static void ResetCounters()
    {
        // Only the counters are cleared; pending warnings, the quote flag and suppression keep
        // their state.
        noteCount = 0;
        warningCount = 0;
        toDoCount = 0;
    }

    /// <summary>
    /// This function is called when we begin processing each new statement
    /// It clears out all warnings previously entered and resets a warning flag.
    /// </summary>
    internal static void BeginStatement()
    {
        // Resetting the flag lets AddStatementQuote quote the new statement once. Clearing the
        // list keeps the previous statement's warnings out of this one.
        WarningHelper.statementQuoted = false;
        WarningHelper.pendingWarnings.Clear();
    }

    /// <summary>
    /// Appends the pending warnings of the current statement as comments.
    /// </summary>
    /// <param name="builder">An instance of StringBuilder to append our warnings to.</param>
    internal static void AppendPendingWarnings(StringBuilder builder)
    {
        // A newline goes in only when the builder already holds text, so an empty builder gets no
        // leading blank line. The list is not cleared, so a second call writes the same warnings
        // again.
        for (int i = 0; i < pendingWarnings.Count; i++)
        {
            if (builder.Length > 0)
                builder.Append(Constants.NewLineString);

            builder.Append("//" + WarningHelper.pendingWarnings[i]);
        }
    }

    /// <summary>
    /// Same as above with a leading string written before each warning comment.
    /// </summary>
    /// <param name="builder">An instance of StringBuilder to append our warnings to.</param>
    /// <param name="prefix">The string written before each warning comment.</param>
    internal static void AppendPendingWarnings(StringBuilder builder, string prefix)
    {
        for (int i = 0; i < pendingWarnings.Count; i++)
        {
            if (builder.Length > 0)
                builder.Append(Constants.NewLineString);

            // The prefix goes before the comment marker, e.g. a prefix of four spaces gives "
            // //" followed by the warning.
            builder.Append(prefix + "//" + WarningHelper.pendingWarnings[i]);
        }
    }

    /// <summary>
    /// This is called when want to copy all of the warnings for a particular statement
    /// to a list of strings.
    /// </summary>
    /// <param name="lines"></param>
    internal static void CopyPendingWarnings(List<string> lines)
    {
        // Adds in list order and leaves pendingWarnings untouched.
        for (int i = 0; i < pendingWarnings.Count; i++)
        {
            lines.Add("//" + WarningHelper.pendingWarnings[i]);
        }
    }

    /// <summary>
    /// This is called when we want to insert all of the warnings for a particular statement
    /// into a list of strings.
    /// </summary>
    /// <param name="lines"></param>
    internal static void InsertPendingWarnings(List<string> lines, int index, out int count)
    {
        // Set to the number of lines about to be inserted, so the caller can shift any index it
        // holds past them.
        count = WarningHelper.pendingWarnings.Count;

        for (int i = 0; i < WarningHelper.pendingWarnings.Count; i++)
        {
            // Advancing index after each insert keeps the warnings in their original order. index
            // must lie between 0 and lines.Count, or Insert throws ArgumentOutOfRangeException.
            lines.Insert(index, "//" + pendingWarnings[i]);
            index++;
        }
    }

    /// <summary>
    /// Same as the overload above, without reporting how many lines were inserted.
    /// </summary>
    internal static void InsertPendingWarnings(List<string> lines, int index)
    {
        for (int i = 0; i < WarningHelper.pendingWarnings.Count; i++)
        {
            lines.Insert(index, "//" + pendingWarnings[i]);
            index++;
        }
    }

    /// <summary>
    /// This function adds a new warning or todo to the list of warnings.
    /// </summary>
    /// <param name="type">One of the CommentKind types.</param>
    /// <param name="message">The string to be output in the warning.</param>
    internal static void AddWarning(CommentKind type, string message)
    {
        // if we have set the flag not to output this warning type or times, return
        if (WarningHelper.suppressed) return;

        // If notes and warnings are switched off,
        // we do not want to output anything for notes or warnings
        if (ConversionOptions.SuppressNotesAndWarnings &&
            (type == CommentKind.Note || type == CommentKind.Warning)) return;

        // increment the warning, note or todo counter
        WarningHelper.IncrementCounter(type);

        // get the warning message 
        string warning = WarningHelper.FormatWarning(message, type);

        // make sure we only output it once
        if (!WarningHelper.pendingWarnings.Contains(warning))
        {
            // add it to the List of warnings.
            WarningHelper.pendingWarnings.Add(warning);
        }
    }

    /// <summary>
    /// Appends a warning directly to the given builder.
    /// </summary>
    /// <param name="builder">An instance of StringBuilder to append our warnings to.</param>
    /// <param name="type">One of the CommentKind types.</param>
    /// <param name="message">The string to be output in the warning.</param>
    internal static void AppendWarning(StringBuilder builder, CommentKind type, string message)
    {
        // if we have set the flag not to output this warning type or todos, return
        if (WarningHelper.suppressed) return;

        // If notes and warnings are switched off,
        // we do not want to output anything for notes or warnings
        if (ConversionOptions.SuppressNotesAndWarnings &&
            (type == CommentKind.Note || type == CommentKind.Warning)) return;

        // increment the warning, note or todo counter
        WarningHelper.IncrementCounter(type);

        // Unlike AddWarning, there is no duplicate check; repeated calls write repeated lines.
        if (builder.Length > 0)
            builder.Append(Constants.NewLineString);

        // append it to the builder
        builder.Append("//" + WarningHelper.FormatWarning(message, type));
    }

    /// <summary>
    /// This function adds a warning to the list of warnings passed.
    /// </summary>
    /// <param name="lines">A list to add the warning to.</param>
    /// <param name="type">One of the CommentKind types.</param>
    /// <param name="message">The string to be output provding context to the warning.</param>
    internal static void AddWarningTo(List<string> lines, CommentKind type, string message)
    {
        // if we have set the flag not to output this warning type or todos, return
        if (WarningHelper.suppressed) return;

        // If notes and warnings are switched off,
        // we do not want to output anything for notes or warnings
        if (ConversionOptions.SuppressNotesAndWarnings &&
            (type == CommentKind.Note || type == CommentKind.Warning)) return;

        // increment the warning, note or todo counter
        WarningHelper.IncrementCounter(type);

        // add it to the list
        lines.Add("//" + WarningHelper.FormatWarning(message, type));
    }

    /// <summary>
    /// This function inserts a warning into the list of warnings passed.
    /// </summary>
    /// <param name="lines">A list to insert the warning into.</param>
    /// <param name="index">The position to insert the warning at.</param>
    /// <param name="type">One of the CommentKind types.</param>
    /// <param name="message">The string to be output provding context to the warning.</param>
    internal static void AddWarningTo(List<string> lines, int index, CommentKind type, string message)
    {
        // if we have set the flag not to output this warning type or todos, return
        if (WarningHelper.suppressed) return;

        // If notes and warnings are switched off,
        // we do not want to output anything for notes or warnings
        if (ConversionOptions.SuppressNotesAndWarnings && (type == CommentKind.Note || type == CommentKind.Warning)) return;

        WarningHelper.IncrementCounter(type);

        // Inserted as a single line at index, which must be between 0 and lines.Count.
        lines.Insert(index, "//" + WarningHelper.FormatWarning(message, type));
    }

    /// <summary>
    /// This function appends a warning to the string passed.
    /// </summary>
    /// <param name="text">A string to append the warning to.</param>
    /// <param name="type">One of the CommentKind types.</param>
    /// <param name="message">The string to be output provding context to the warning.</param>
    internal static void AppendWarningToString(ref string text, CommentKind type, string message)
    {
        // if we have set the flag not to output this warning type or todos, return
        if (WarningHelper.suppressed) return;

        // If notes and warnings are switched off,
        // we do not want to output anything for notes or warnings
        if (ConversionOptions.SuppressNotesAndWarnings &&
            (type == CommentKind.Note || type == CommentKind.Warning)) return;

        // increment the warning, note or todo counter
        WarningHelper.IncrementCounter(type);

        // No newline is added, so the comment follows existing text on the same line. A null text
        // behaves as an empty string here.
        text = text + "//" + WarningHelper.FormatWarning(message, type);
    }

    /// <summary>
    /// Defines what the output format of a warning.
    /// </summary>
    /// <param name="message">The string to be output provding context to the warning.</param>
    /// <param name="type">One of the CommentKind types.</param>
    /// <returns>A string with the warning format.</returns>
    private static string FormatWarning(string message, CommentKind type)
    {
        // Only these three kinds have a prefix.
        switch (type)
        {
            case CommentKind.Note:
                return NotePrefix + message;

            case CommentKind.Warning:
                return WarningPrefix + message;

            case CommentKind.ToDo:
                return ToDoPrefix + message;
        }

        // Any other kind yields an empty string, so callers still write a bare "//" while
        // IncrementCounter counts nothing.
        return "";
    }

    /// <summary>
    /// Increments the warning, note or todo counter.
    /// </summary>
    /// <param name="type"></param>
    private static void IncrementCounter(CommentKind type)
    {
        switch(type)
        {
            case CommentKind.Note:
                WarningHelper.noteCount++;
                break;

            case CommentKind.Warning:
                WarningHelper.warningCount++;
                break;

            case CommentKind.ToDo:
                {
                    WarningHelper.toDoCount++;
                    break;
                }
        }
    }

    /// <summary>
    /// Holds a copy of the statement being converted in a
    /// special storage area.
    /// </summary>
    internal static string StatementQuote
    {
        // Null means there is nothing to quote; AddStatementQuote skips a null quote, but
        // AppendStatementQuote and the Handle* methods read it without checking.
        get { return statementQuote; }
        set { statementQuote = value; }
    }

    /// <summary>
    /// Output the statement from the quoted area as a warning
    /// N.B. you must set StatementQuote before calling this function
    /// </summary>
    internal static void AddStatementQuote()
    {
        // if we have set the flag not to output this warning type or todos, return
        if (WarningHelper.suppressed) return;

        // If notes and warnings are switched off,
        // we do not want to output anything for notes or warnings
        if (ConversionOptions.SuppressNotesAndWarnings)
            return;

        // output the warning only once per statement
        if (!statementQuoted && statementQuote != null)
        {
            // output a warning stating the original line
            if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode)
            {
                // Whitespace is trimmed first so that trailing spaces cannot hide the semicolons.
                // All trailing semicolons then go, e.g. "  x = 1;;  " becomes "x = 1".
                pendingWarnings.Add(WarningHelper.OriginalLinePrefix + statementQuote.Trim().TrimEnd(';'));
            }
            else
            {
                // Added straight to the list, bypassing FormatWarning, the counters and the
                // duplicate check.
                pendingWarnings.Add(WarningHelper.OriginalLinePrefix + statementQuote.Trim());
            }
            // Set only when a quote was added; further calls do nothing until BeginStatement
            // clears it.
            statementQuoted = true;
        }
    }

    /// <summary>
    /// Output the statement from the quoted area as a warning
    /// N.B. you must set StatementQuote before calling this function
    /// </summary>
    /// <param name="builder"></param>
    internal static void AppendStatementQuote(StringBuilder builder)
    {
        // if we have set the flag not to output this warning type or todos, return
        if (WarningHelper.suppressed) return;

        // If notes and warnings are switched off,
        // we do not want to output anything for notes or warnings
        if (ConversionOptions.SuppressNotesAndWarnings)
            return;

        // Unlike AddStatementQuote, this neither checks nor sets the once-per-statement flag and
        // has no null check, so StatementQuote must be set before calling.
        if (builder.Length > 0)
            builder.Append(Constants.NewLineString);

        if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode)
        {
            builder.Append("//" + WarningHelper.OriginalLinePrefix + statementQuote.Trim().TrimEnd(';'));
        }
        else
        {
            builder.Append("//" + WarningHelper.OriginalLinePrefix + statementQuote.Trim());
        }
    }

    /// <summary>
    /// Removes the first pending warning that contains the given text.
    /// </summary>
    /// <param name="text">The text to look for.</param>
    internal static void RemovePendingWarning(string text)
    {
        // Matching is by substring anywhere in the formatted text, prefix included. Counters are
        // not decremented.
        foreach(string warning in pendingWarnings)
        {
            if (warning.Contains(text))
            {
                // The break must follow the Remove, because continuing the foreach after changing
                // the list throws InvalidOperationException.
                pendingWarnings.Remove(warning);
                break;
            }
        }
    }

    /// <summary>
    /// Adds a note that the message of an obsolete attribute is lost, since
    /// the Java @Deprecated annotation takes no message.
    /// </summary>
    internal static void AddDeprecationMessageNote()
    {
        // Counted as a note, and dropped entirely when notes and warnings are suppressed.
        AddWarning(CommentKind.Note, "The message of the original 'Obsolete' attribute is not converted, since the Java @Deprecated annotation has no message parameter.");
    }

    /// <summary>
    /// Get the demo edition message
    /// </summary>
    internal static string DemoEditionMessage
    {
        get
        {
            // Used as-is here, whereas the prefixes use the upper-cased name.
            string productName = Application.ProductName;

            return "This is the Demo Edition of " + productName + ".  We hope you enjoy our fully supported Demo Edition and find it useful.";
        }
    }


    /// <summary>
    /// The other prefixes are static readonly rather than const because they depend on the product
    /// name read at run time.
    /// </summary>
    internal const string OriginalLinePrefix = "ORIGINAL LINE: ";
    internal static readonly string WarningPrefix;
    internal static readonly string NotePrefix;
    internal static readonly string ToDoPrefix;

    /// <summary>
    /// Each get calls the conversion again on the same literal; the result is not cached.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    internal static string EncodedMessage1
    {
        get { return DorbevoCommonForConvertCPlusToJava.MorseCodeStringToASCIIString("ibsesrearwotgfeobsa ostichpte leesauc nootp ndrepzcihraoahrteumac redniot Methrtl ktwoanp fsoio sdaenrcertbndeo nerdbosce rneomidtsacrottsdilgeepra uerhnTTsid"); }
    }

    [System.Diagnostics.DebuggerHidden]
    internal static string EncodedMessage2
    {
        get { return DorbevoCommonForConvertCPlusToJava.MorseCodeStringToASCIIString("masdcemrtiopuxlep fsoio sdaenrcertbndeo nerdbosce rneomidtsacrottsdilgeepra uerhnTTsid"); }
    }

    [System.Diagnostics.DebuggerHidden]
    internal static string RegistrationFailedMessage
    {
        get { return "The registration code could not be verified - ensure that you have internet connection"; }
    }

    [System.Diagnostics.DebuggerHidden]
    internal static string EncodedMessage3
    {
        get { return DorbevoCommonForConvertCPlusToJava.MorseCodeStringToASCIIString("Socnrw ogdn mgdnaiptsttuohhSehoP"); }
    }

    [System.Diagnostics.DebuggerHidden]
    internal static string EncodedMessage4
    {
        get { return DorbevoCommonForConvertCPlusToJava.MorseCodeStringToASCIIString("OCstwnoeampecerrTgsai yelsuntercvimlc aeahstP efton csdmbrmeits hethgtF jdneotopretcpcdac atloone Denvuathd ruiocYsneh"); }
    }

    [System.Diagnostics.DebuggerHidden]
    internal static string EncodedMessage5
    {
        get { return DorbevoCommonForConvertCPlusToJava.MorseCodeStringToASCIIString("pOrsunFojirtTuflDoiSo reWr2aowytufgo4Sa AenlbbFidgSnlaDTe UtycrartRnoopCgVon"); }
    }

    [System.Diagnostics.DebuggerHidden]
    internal static string EncodedMessage6
    {
        get { return DorbevoCommonForConvertCPlusToJava.MorseCodeStringToASCIIString("le#httrikws ddnevrmeoppmuait# wnbedembm dsnacha sowmheodr eseifhttn dfaos rtrirmfiklf deanoiile bm#udmoipxratmj kedhaTObst"); }
    }

    [System.Diagnostics.DebuggerHidden]
    internal static string EncodedMessage7
    {
        get { return DorbevoCommonForConvertCPlusToJava.MorseCodeStringToASCIIString("le#httrikws ddnevrmeoppmuait# wnbedembm dsnacha ngmnfioncgeidsu kyolabvmeeesgsnaw kedhaTObst"); }
    }

    [System.Diagnostics.DebuggerHidden]
    internal static void ShowError(string message)
    {
        // Modal with only an OK button, so the calling thread waits until the box is closed.
        MessageBox.Show(_g19._g37, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    [System.Diagnostics.DebuggerHidden]
    internal static string Ellipsis { get { return "..."; } }

    /// <summary>
    /// Suppress is cleared first; otherwise every call below would return at once and the statement
    /// would vanish from the output without a trace.
    /// </summary>
    internal static void HandleConversionError(StringBuilder builder, bool toPendingWarnings, Exception exception)
    {
        // Switch off the Statement error indicating we have now handled it
        Suppress = false;

        // If we want warnings and todo's then output the message to the pending list,
        // otherwise output the message to the stringBuilder.
        if (toPendingWarnings)
        {
            // Add an error of original code for debugging purposes
            AddWarning(CommentKind.ToDo, "The following line could not be converted:");
            AddStatementQuote();
        }
        else
        {
            // Add an error of original code for debugging purposes
            AppendWarning(builder, CommentKind.ToDo, "The following line could not be converted:");
            // The quote is appended without "//", so it lands in the output as an uncommented
            // line. A null quote adds only the newline.
            builder.Append(Constants.NewLineString + StatementQuote);
        }
    }

    /// <summary>
    /// Same behaviour as the builder branch of HandleConversionError.
    /// </summary>
    internal static void HandleUnconvertedLine(StringBuilder builder)
    {
        // Switch off the Statement error indicating we have now handled it
        Suppress = false;

        // Add an error of original code for debugging purposes
        AppendWarning(builder, CommentKind.ToDo, "The following line could not be converted:");
        builder.Append(Constants.NewLineString + StatementQuote);
    }

    /// <summary>
    /// Identical in effect to HandleUnconvertedLine.
    /// </summary>
    internal static void HandleUnconvertedStatement(StringBuilder builder)
    {
        // Switch off the Statement error indicating we have now handled it
        Suppress = false;

        // Add an error of original code for debugging purposes
        AppendWarning(builder, CommentKind.ToDo, "The following line could not be converted:");
        builder.Append(Constants.NewLineString + StatementQuote);
    }
}
