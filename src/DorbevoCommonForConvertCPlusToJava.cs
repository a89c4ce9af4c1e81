/*
 * Static helpers shared by the source-code converter: string and line-list utilities for spacing,
 * indentation, comments, preprocessor blocks, casts, generics and array notation, plus routines
 * that turn C++-style iterator loops into hasNext()/next() form using the symbol table. Most text
 * helpers take a line by ref and edit it in place. Line-list helpers work on a List<string> in
 * which the DorbevoIgnore sentinel marks lines to drop or skip. Behaviour branches on the global
 * SettingsLanguagesAndKeywords.Language and TargetLanguage, so those must be set before these
 * helpers run. WinForms helpers colour a RichTextBox, build DataGridView columns and show help,
 * and ShowHelp needs ProvideHelp to have been called first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using JavaConverter;

/// <summary>
/// Holds only static members, so the string fields and the name counter below are shared by every
/// conversion in the process.
/// </summary>
static class DorbevoCommonForConvertCPlusToJava
{
    /// <summary>
    /// Win32 value that tells AttachConsole to attach to the console of the parent process.
    /// </summary>
    const int ATTACH_PARENT_PROCESS = -1;
    /// <summary>
    /// Sentinel line content: helpers here write it into line lists to mark a line for removal, and
    /// the scanning helpers skip any line equal to it.
    /// </summary>
    internal const string DorbevoIgnore = "ignore";
    public const string DorbevoTempFlag = "DorbevoTempFlag_";
    public const string DorbevoBypassFurtherConversion = "DorbevoBypassFurtherConversion";
    public const string dorbevoDocCommentStart = "Dorbevo_doc_comment_start";
    public const string dorbevoDocCommentBody = "Dorbevo_doc_comment_body";
    public const string dorbevoDocCommentEnd = "Dorbevo_doc_comment_end";
    /// <summary>
    /// Name of the variable used when iterator references are too many to inline; the declarations
    /// inserted by the loop rewriters spell the same name literally as ' current = '.
    /// </summary>
    private const string CurrentVariableName = "current";

    /// <summary>
    /// Characters that disqualify a name in IsPotentiallyManyIdentifiersValidName. ':' '-' and
    /// '&gt;' are in the set, which is why that method first rewrites '::' and '-&gt;' to '.'.
    /// </summary>
    private static readonly char[] invalidNameChars = new char[] { ' ', '{', '}', '[', ']', '(', ')', '=', ',', '/', '<', '>', '+', '*', '-', ';', ':', '"', '^', '~', '#', '%', '&', '|', '\'', '\\', '?' };
    /// <summary>
    /// Indent unit of ConversionOptions.IndentSize spaces, built when the class is first used. The
    /// Tab property can replace it later, and Tabs, ConvertIndentationToTabs and the iterator
    /// unrolling all read the current value.
    /// </summary>
    private static string tab = "".PadLeft(ConversionOptions.IndentSize, ' ');

    /// <summary>
    /// LockWindowUpdate stops redrawing of the given window, and passing 0 releases the lock, which
    /// ColorizeSyntax does in its finally block.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("user32", EntryPoint = "LockWindowUpdate", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
    internal static extern int LockWindowUpdate(int hWndLock);

    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll")]
    [return: MarshalAsAttribute(UnmanagedType.Bool)]
    static extern bool AttachConsole(int dwProcessId);

    /// <summary>
    /// Lets a WinForms process write to the console it was started from. The result of
    /// AttachConsole is ignored, so a failure to attach passes silently.
    /// </summary>
    internal static void AttachToConsole()
    {
        AttachConsole(ATTACH_PARENT_PROCESS);
    }

    /// <summary>
    /// Trims the text and looks for any operator character, including '!', which invalidNameChars
    /// lacks. For example 'a!=b' and 'x-&gt;y' return true and 'count' returns false.
    /// </summary>
    internal static bool ContainsOperatorCharacter(string identifier)
    {
        char[] forbidden = new char[] { '=', '/', '<', '>', '+', '*', '-', '^', '~', '&', '|', '\\', '?', '!' };
        if (identifier.Trim().IndexOfAny(forbidden) > -1)
            return true;
        return false;
    }

    /// <summary>
    /// Generic collection type names, in short and fully qualified form, that the converter treats
    /// as key-indexed collections.
    /// </summary>
    static readonly List<string> listKeyCollections = new List<string>() { "List",
                "System.Collections.Generic.List",
                "IList",
                "System.Collections.Generic.IList",
                "Dictionary",
                "System.Collections.Generic.Dictionary",
                "IDictionary",
                "System.Collections.Generic.IDictionary",
                "SortedDictionary",
                "System.Collections.Generic.SortedDictionary" };

    /// <summary>
    /// Returns the shared static list itself, not a copy, so a caller that changes it changes it
    /// for every caller.
    /// </summary>
    internal static List<string> ListKeyCollections
    {
        get { return listKeyCollections; }
    }

    internal static string InitializeInstanceFields
    {
        get { return "InitializeInstanceFields"; }
    }

    /// <summary>
    /// Decides whether the '-' at minusSignIndex starts a negative literal rather than a
    /// subtraction. A digit must follow it, and it must be at index 0 or come after a character
    /// that is not a name letter, digit, '.' or '_'. The text before it must also not end in 'e+'
    /// or 'e-'. For 'x = -5' at index 4 the previous character is a space, so the result is true;
    /// for 'a-5' at index 1 'a' is a name letter, so it is false.
    /// </summary>
    internal static bool MinusSignCouldStartNegativeIntegerConstant(string valueSoFar, int minusSignIndex)
    {
        if (minusSignIndex < valueSoFar.Length - 1 && char.IsDigit(valueSoFar[minusSignIndex + 1])
            && (minusSignIndex == 0 || !Constants.IsValidNameLetter(valueSoFar[minusSignIndex - 1])
            && !char.IsDigit(valueSoFar[minusSignIndex - 1])
            && valueSoFar[minusSignIndex - 1] != '.'
            && valueSoFar[minusSignIndex - 1] != '_')
            && !valueSoFar.Substring(0, minusSignIndex).EndsWith("e+", StringComparison.Ordinal)
            && !valueSoFar.Substring(0, minusSignIndex).EndsWith("e-", StringComparison.Ordinal))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Acts only when more than one brace pair is wanted and the statement, ignoring spaces, ends
    /// in '{}' or '{};'. Everything from the last '{' onward is replaced by numBraces opening and
    /// numBraces closing braces, with the semicolon restored. For 'x = new int[2, 2] {};' with
    /// numBraces 2 the result is 'x = new int[2, 2] {{}};'.
    /// </summary>
    internal static void AttachEmptyBracesIfNecessary(ref string convertedStatement, int numBraces)
    {
        if (numBraces > 1)
        {
            bool endsWithSemicolon = convertedStatement.TrimEnd().EndsWith(";", StringComparison.Ordinal);

            if (convertedStatement.Trim().Replace(" ", "").EndsWith("{}" + (endsWithSemicolon ? ";" : ""), StringComparison.Ordinal)) //assume more than one brace needed just means empty block
            {
                int bi = convertedStatement.LastIndexOf('{');
                convertedStatement = convertedStatement.Substring(0, bi) + Constants.RepeatString(numBraces, "{") + Constants.RepeatString(numBraces, "}") + (endsWithSemicolon ? ";" : "");
            }
        }
    }

    internal static void StripAngleBrackets(ref string converted) //just to work around the type comparison besides object, ex.: if (dynamic is IInterface<object>)
    {
        // Cuts the text at the first '<' and trims it, so 'IInterface<object>' becomes
        // 'IInterface'; text without '<' is unchanged.
        int i = converted.IndexOf('<');
        if (i > -1)
            converted = converted.Substring(0, i).TrimEnd();
    }

    /// <summary>
    /// Rewrites VB generic syntax with angle brackets, so 'Dictionary(Of String, List(Of Integer))'
    /// becomes 'Dictionary&lt;String, List&lt;Integer&gt;&gt;'. The search resumes just after each
    /// replaced opener, so nested groups are handled on later passes.
    /// </summary>
    internal static string Convert_Of_To_Brackets(string normalized)
    {
        string normalized2 = normalized;
        int ofi = -1;
        int j;
        while ((ofi = Constants.IndexOfVariant(normalized2, "(Of ", ofi + 1)) > -1)
        {
            j = Constants.GetPositionCloseSymbol(normalized2, ofi, BracketType.Round);
            if (j > -1)
            {
                // The closing paren is replaced before the opener because turning '(Of ' into one
                // character shifts every later index, which would leave j pointing at the wrong
                // character.
                Constants.ReplaceAt(ref normalized2, j, 1, ">");
                Constants.ReplaceAt(ref normalized2, ofi, "(Of ".Length, "<");
            }
        }
        return normalized2;
    }

    /// <summary>
    /// Strips a leading parenthesised group from the statement, so '(int) x' yields 'x'. If the
    /// group is unbalanced, or closes at the final character as in '(a + b)', the input comes back
    /// unchanged.
    /// </summary>
    internal static string ExtractOneOffConversionInstruction(string trimmed)
    {
        if (trimmed.Length > 0 && trimmed[0] == '(')
        {
            int i = Constants.GetPositionCloseSymbol(trimmed, 0, BracketType.Round);
            if (i > -1)
            {
                if (i != trimmed.Length - 1)
                {
                    if (i + 1 < trimmed.Length)
                        return trimmed.Substring(i + 1).Trim();
                }
            }
        }
        return trimmed;
    }

    /// <summary>
    /// Alternates row colours: odd indices get LightBlue and even indices are reset to the window
    /// colour. Running it again after rows are inserted or removed repaints every row correctly.
    /// </summary>
    internal static void ShadeRows(ListView listView)
    {
        for (int i = 1; i < listView.Items.Count; i += 2)
            listView.Items[i].BackColor = Color.LightBlue;
        for (int i = 0; i < listView.Items.Count; i += 2)
            listView.Items[i].BackColor = SystemColors.Window;
    }

    /// <summary>
    /// Set by ProvideHelp and read by ShowHelp, so ShowHelp must not run before ProvideHelp has
    /// stored a provider.
    /// </summary>
    static HelpProvider ThisHelpProvider;
    static Form ThisMainForm;

    internal static void ProvideHelp(HelpProvider hp, Form mainForm)
    {
        ThisHelpProvider = hp;
        ThisMainForm = mainForm;
    }

    /// <summary>
    /// Opens the topic in the help file named by the stored provider's HelpNamespace, with the
    /// stored main form as parent.
    /// </summary>
    internal static void ShowHelp(string topic)
    {
        Help.ShowHelp(ThisMainForm, ThisHelpProvider.HelpNamespace, HelpNavigator.Topic, topic);
    }

    /// <summary>
    /// Returns the innermost nesting name without popping it; a null or empty stack gives an empty
    /// string.
    /// </summary>
    internal static string MostRecentNestingContext(Stack<string> nestingNamesStack)
    {
        if (nestingNamesStack != null && nestingNamesStack.Count > 0)
            return nestingNamesStack.Peek();
        else
            return "";
    }

    /// <summary>
    /// Maps each character to a digit: 'o' to 1, '.' to 5, 'b' to 2 and any other character to 0.
    /// For example 'o.b ' becomes '1520'.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    internal static string MorseCodeLetterToInteger(string letter)
    {
        string convertedDigitsSpacesOnly = "";
        char[] cArray = letter.ToCharArray(0, letter.Length);
        for (int i = 0; i < cArray.Length; i++)
        {
            if (cArray[i] == 'o')
                convertedDigitsSpacesOnly += "1";
            else if (cArray[i] == '.')
                convertedDigitsSpacesOnly += "5";
            else if (cArray[i] == 'b')
                convertedDigitsSpacesOnly += "2";
            else //assume blank, zero
                convertedDigitsSpacesOnly += "0";
        }
        return convertedDigitsSpacesOnly;
    }

    /// <summary>
    /// Returns the characters in reverse order, so 'abc' becomes 'cba'; an empty string gives an
    /// empty string.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    internal static string ReverseString(string s)
    {
        char[] cs = s.ToCharArray(0, s.Length);
        string sb = "";
        Array.Reverse(cs);
        for (int i = 0; i < cs.Length; i++)
            sb += cs[i];
        return sb;
    }

    /// <summary>
    /// Removes MessageSOS.Length characters from each end, keeps every other remaining character
    /// starting with the first, then reverses the result. With a marker length of 3 and middle text
    /// 'axbyc', the kept characters are 'abc' and the result is 'cba'. Input shorter than twice the
    /// marker length makes Substring throw.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    internal static string MorseCodeStringToASCIIString(string fullMessage)
    {
        int sosLength = MorseCodeMessages.MessageSOS.Length;
        return ReverseString(ExtractFromAlternatingLetters(fullMessage.Substring(sosLength, fullMessage.Length - (sosLength + sosLength))));
    }

    /// <summary>
    /// Keeps the characters at even indices, so 'abcde' gives 'ace'.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    internal static string ExtractFromAlternatingLetters(string s)
    {
        string sb = "";
        bool odd = false;
        for (int i = 0; i < s.Length; i++) //skip every other character
        {
            odd = !odd;
            if (odd)
                sb += s[i];
        }
        return sb;
    }

    /// <summary>
    /// Splits on the first dot only: 'Color.Red' gives 'Color' and 'Red', 'A.B.C' gives 'A' and
    /// 'B.C', and a name without a dot gives the whole name and an empty string.
    /// </summary>
    internal static void SplitEnumName(string name, out string beforeDot, out string afterDot)
    {
        if (name.IndexOf('.') > -1)
        {
            int dotIndex = name.IndexOf('.');            
            beforeDot = name.Substring(0, dotIndex);
            afterDot = name.Substring(dotIndex + 1);
        }
        else
        {
            beforeDot = name;
            afterDot = "";
        }
    }

    internal static void IsFlagsOfEnumTranslation(string converted, string afterDot, out bool simpleFlags, out bool expressionFlags)
    {
        simpleFlags = false;
        expressionFlags = false;
    }

    /// <summary>
    /// Accepts only a 15-character string that passes a fixed chain of positional tests. Each
    /// nested if is one test, and any failure falls through to false.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    internal static bool IsProspective50th(string consideration)
    {
        if (consideration.Length == 15)
        {
            // Positions 0-2 must be digits, and the next two ifs require them to strictly descend,
            // as in '975'.
            if (!Constants.ContainsCharNotIn(consideration.Substring(0, 3), "0123456789"))
            {
                string primesOne;
                string primesTwo;
                string lookFor;
                if (ConvertLiteral.ToInt(consideration[0].ToString()) > ConvertLiteral.ToInt(consideration[1].ToString()))
                {
                    if (ConvertLiteral.ToInt(consideration[1].ToString()) > ConvertLiteral.ToInt(consideration[2].ToString()))
                    {
                        // Positions 3-4 must be digits that form a prime, and positions 5 and 6
                        // must be name letters.
                        primesOne = consideration.Substring(3, 2);
                        if (!Constants.ContainsCharNotIn(primesOne, "0123456789") && isPrime(ConvertLiteral.ToInt(primesOne)) && Constants.IsValidNameLetter(consideration[5]) && Constants.IsValidNameLetter(consideration[6]))
                        {
                            // Positions 7-8 must be digits that form a prime, and position 9 must
                            // hold an even digit.
                            primesTwo = consideration.Substring(7, 2);
                            if (!Constants.ContainsCharNotIn(primesTwo, "0123456789") && isPrime(ConvertLiteral.ToInt(primesTwo)))
                            {
                                if (ConvertLiteral.ToInt(consideration[9].ToString()) % 2 == 0)
                                {
                                    // Positions 10-12 must be name letters, and the digit at 13
                                    // must be smaller than the digit at 14.
                                    if (Constants.IsValidNameLetter(consideration[10]) && Constants.IsValidNameLetter(consideration[11]) && Constants.IsValidNameLetter(consideration[12]))
                                    {
                                        if (ConvertLiteral.ToInt(consideration[13].ToString()) < ConvertLiteral.ToInt(consideration[14].ToString()))
                                        {
                                            // Last, the two-digit number built from position 0 and
                                            // position 14 must be prime; for example '9' and '7'
                                            // give 97, which passes.
                                            lookFor = consideration[0].ToString() + consideration[14].ToString();
                                            if (isPrime(ConvertLiteral.ToInt(lookFor)))
                                            {
                                                return true;
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Loads the text into the box and colours it line by line: comments green, keywords blue,
    /// quoted strings dark red. Colouring works through selections on the control, so offsets in
    /// the local text must match offsets in the control. Redrawing stays locked for the whole pass
    /// and is released in finally even if colouring throws.
    /// </summary>
    internal static void ColorizeSyntax(RichTextBox richTextBox, string text, Dictionary<string, string> keywordDictionary, List<string> additionalKeywords, string commentMarker, bool curlyBraceLanguage)
    {
        LockWindowUpdate(richTextBox.Handle.ToInt32());
        richTextBox.Clear();
        richTextBox.Text = text;
        // Reading the text back picks up the control's own newline form (a RichTextBox stores
        // '\r\n' as '\n'), which keeps positions in the local copy aligned with selection
        // positions.
        text = richTextBox.Text;
        try
        {
            if (curlyBraceLanguage)
            {
                // In brace languages, each backslash-escaped quote inside a literal is overwritten
                // with '**' in the local copy only. The length stays 2, so offsets are unchanged,
                // and the quote scan below no longer treats the escaped quote as a string end.
                int escapedQuote = -1;
                while ((escapedQuote = text.IndexOf("\\\"", escapedQuote + 1)) > -1)
                {
                    if (Constants.CharIsWithinCharOrAnyQuotes(text, escapedQuote + 1))
                        Constants.ReplaceAt(ref text, escapedQuote, 2, "**");
                }
            }
            bool sourceIsVB = SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode;
            bool inBlockComment = false;
            // lineStart holds the index of the previous '\n' (-1 before the first line), so each
            // line begins at lineStart + 1 and every selection adds that base.
            int lineStart = -1;
            int lineEnd;
            do
            {
                // The line excludes its '\n'; the last line runs to the end of the text.
                lineEnd = text.IndexOf('\n', lineStart + 1);
                string line;
                if (lineEnd == -1)
                    line = text.Substring(lineStart + 1);
                else
                    line = text.Substring(lineStart + 1, lineEnd - lineStart - 1);
                if (line.Length > 0)
                {
                    int blockCommentStart = -1;
                    bool lineStartsWithBlockComment = false;
                    if (curlyBraceLanguage && !inBlockComment && !sourceIsVB)
                    {
                        blockCommentStart = Constants.IndexOfVariant(line, "/*", 0);
                        inBlockComment = blockCommentStart > -1 && (blockCommentStart - 1 <= -1 || line[blockCommentStart - 1] != '/');
                        if (inBlockComment)
                            lineStartsWithBlockComment = line.TrimStart().StartsWith("/*", StringComparison.Ordinal);
                    }
                    bool isLineComment = !lineStartsWithBlockComment && line.TrimStart().StartsWith(commentMarker, StringComparison.Ordinal);
                    if (inBlockComment || isLineComment)
                    {
                        int blockCommentEnd;
                        if (inBlockComment)
                        {
                            blockCommentEnd = line.IndexOf("*/");
                            if (blockCommentEnd > -1 && blockCommentEnd + 2 < line.Length && line.Substring(blockCommentEnd + 2).StartsWith("/*"))
                                blockCommentEnd = line.IndexOf("*/", blockCommentEnd + 2);
                        }
                        else
                            blockCommentEnd = -1;

                        if (isLineComment || lineStartsWithBlockComment)
                        {
                            if (blockCommentEnd == -1)
                                richTextBox.Select(lineStart + 1, line.Length);
                            else
                                richTextBox.Select(lineStart + 1, blockCommentEnd + "*/".Length);
                        }
                        else if (inBlockComment)
                        {
                            if (blockCommentEnd == -1)
                                richTextBox.Select(lineStart + 1 + blockCommentStart, line.Length - blockCommentStart);
                            else
                                richTextBox.Select(lineStart + 1 + blockCommentStart, blockCommentEnd + "*/".Length - blockCommentStart);
                        }
                        richTextBox.SelectionColor = Color.Green;
                        if (inBlockComment && blockCommentEnd > -1)
                            inBlockComment = false;
                    }
                    else
                    {
                        // Each keyword is coloured separately. String and trailing-comment
                        // colouring run afterwards, so they overwrite keyword colour inside their
                        // spans.
                        foreach (string keyword in keywordDictionary.Keys)
                            ColorKeyword(richTextBox, line, keyword, commentMarker, curlyBraceLanguage, lineStart);

                        // For a C# target, contextual words are coloured only where they act as
                        // keywords: 'get' or 'set' alone on a line, and 'partial' on a class,
                        // struct or interface line.
                        if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode)
                        {
                            if (line.Trim() == "get")
                                ColorKeyword(richTextBox, line, "get", commentMarker, curlyBraceLanguage, lineStart);
                            else if (line.Trim() == "set")
                                ColorKeyword(richTextBox, line, "set", commentMarker, curlyBraceLanguage, lineStart);
                            else if (line.Contains("partial "))
                            {
                                if (line.Contains("class ") || line.Contains("struct ") || line.Contains("interface "))
                                    ColorKeyword(richTextBox, line, "partial", commentMarker, curlyBraceLanguage, lineStart);
                            }
                        }
                        if (additionalKeywords != null)
                        {
                            foreach (string keyword in additionalKeywords)
                                ColorKeyword(richTextBox, line, keyword, commentMarker, curlyBraceLanguage, lineStart);
                        }

                        // Pairs quotes left to right and colours each quoted span, both marks
                        // included, then continues after the closing quote. In brace languages a
                        // quote between two apostrophes (the character literal of a quote) is not
                        // taken as a string start.
                        int quoteStart = -1;
                        while (quoteStart < line.Length - 1 && (quoteStart = line.IndexOf("\"", quoteStart + 1)) > 0)
                        {
                            if (!curlyBraceLanguage || quoteStart + 1 >= line.Length || line[quoteStart - 1] != '\'' || line[quoteStart + 1] != '\'')
                            {
                                int quoteEnd = line.IndexOf("\"", quoteStart + 1);
                                if (quoteEnd > -1)
                                {
                                    richTextBox.Select(quoteStart + lineStart + 1, 1 + quoteEnd - quoteStart);
                                    richTextBox.SelectionColor = Color.DarkRed;
                                    quoteStart = quoteEnd;
                                }
                            }
                        }

                        // A trailing comment outside quotes is coloured green to the end of the
                        // line. This runs last, so it overrides keyword and string colours.
                        int trailingComment = Constants.IndexOfVariant(line, commentMarker, 0, true, true);
                        if (trailingComment > -1)
                        {
                            richTextBox.Select(trailingComment + lineStart + 1, line.Length - trailingComment);
                            richTextBox.SelectionColor = Color.Green;
                        }
                    }
                }
                // Stops after the last line, or once the scan position passes 100000 characters,
                // which bounds the work on very large text.
                lineStart = lineEnd;
            } while (lineStart <= 100000 && lineStart > -1);
            // Clears the selection and puts the caret at the start.
            richTextBox.Select(0, 0);
        }
        finally
        {
            LockWindowUpdate(0);
        }
    }

    /// <summary>
    /// Colours every occurrence that IndexOfVariantFromLeftOperand finds in the line, shifted by
    /// the line's base offset. Occurrences right after '::' or '-&gt;' are member names and stay
    /// plain, and outside brace languages so do occurrences right after '['.
    /// </summary>
    private static void ColorKeyword(RichTextBox richTextBox, string line, string keyword, string commentMarker, bool curlyBraceLanguage, int lineOffset)
    {
        int index = -1;
        while ((index = Constants.IndexOfVariantFromLeftOperand(line, keyword, index + 1, false, curlyBraceLanguage)) > -1)
        {
            if (index - 2 < 0 || line.Substring(index - 2, 2) != "::" && line.Substring(index - 2, 2) != "->")
            {
                if (curlyBraceLanguage || index <= 0 || line[index - 1] != '[')
                {
                    richTextBox.Select(index + lineOffset + 1, keyword.Length);
                    richTextBox.SelectionColor = Color.Blue;
                }
            }
        }
    }

    /// <summary>
    /// Trial division from 2 up to the square root, checking whether the quotient has no fractional
    /// part. For 91 the root is about 9.54 and divisor 7 gives exactly 13, so the result is false;
    /// for 97 no divisor up to 9 divides evenly, so it is true. Values below 4 never enter the loop
    /// and return true.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    private static bool isPrime(int number)
    {
        double root = Math.Sqrt(number);
        for (int divisor = 2; divisor <= root; divisor++)
        {
            double quotient = (double)number / divisor;
            if (Math.Floor(quotient) == quotient)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Setting this changes the indent unit for every later Tabs and ConvertIndentationToTabs call.
    /// </summary>
    internal static string Tab
    {
        get { return tab; }
        set { tab = value; }
    }

    /// <summary>
    /// Joins count copies of Tab; a count of zero or less gives an empty string.
    /// </summary>
    internal static string Tabs(int count)
    {
        string result = "";
        for (int i = 1; i <= count; i++)
            result += Tab;
        return result;
    }

    /// <summary>
    /// When UseTabs is on, replaces each Tab unit within the leading whitespace with a tab
    /// character and leaves the rest of the line alone. With a four-space Tab, '        x = 1;'
    /// becomes two tabs followed by 'x = 1;'. Leftover spaces shorter than one unit stay as spaces.
    /// </summary>
    internal static string ConvertIndentationToTabs(string line)
    {
        if (ConversionOptions.UseTabs && line.IndexOf(Tab) > -1)
        {
            int indentLength = line.Length - line.TrimStart().Length;
            if (indentLength > 0)
                return line.Substring(0, indentLength).Replace(Tab, "\t") + line.Substring(indentLength);
        }
        return line;
    }

    /// <summary>
    /// Puts '//' at column 0, in front of the indentation, after that indentation has been
    /// converted to tabs if that option is on.
    /// </summary>
    internal static string CommentOut(string line)
    {
        return "//" + ConvertIndentationToTabs(line);
    }

    /// <summary>
    /// Normalises spacing around '=' after the identifier, and only runs if the line has '=' and
    /// contains the identifier. The steps run in order, and later ones repair what earlier ones
    /// produce. For 'x==y': 'x=' becomes 'x = ', giving 'x = =y'; then 'x = =' becomes 'x ==',
    /// giving 'x ==y'; then 'x ==' becomes 'x == ', giving 'x == y'. The ' = &gt;' step likewise
    /// rejoins lambda arrows split by the earlier steps.
    /// </summary>
    internal static void SpaceOutAssignment(ref string line, string identifier)
    {
        if (line.IndexOf('=') > -1 && Constants.IndexOfVariant(line, identifier, 0, false, true) > -1)
        {
            Constants.ReplaceVariant(ref line, identifier + " =", identifier + " = ", true, false, true);
            Constants.ReplaceVariant(ref line, identifier + "=", identifier + " = ", true, false, true);
            Constants.ReplaceVariant(ref line, identifier + " =  ", identifier + " = ", true, false, true);
            Constants.ReplaceVariant(ref line, identifier + " = =", identifier + " ==", true, false, true);
            Constants.ReplaceVariant(ref line, identifier + " = >", identifier + " =>", true, false, true);
            Constants.ReplaceVariant(ref line, identifier + " ==", identifier + " == ", true, false, true);
            Constants.ReplaceVariant(ref line, identifier + " ==  ", identifier + " == ", true, false, true);
        }
    }

    /// <summary>
    /// Removes the spaces on both sides of '=' after the identifier, so 'x = 1' and 'x= 1' become
    /// 'x=1'. It only runs if the line has '=' and contains the identifier.
    /// </summary>
    internal static void TightenAssignment(ref string line, string identifier)
    {
        if (line.IndexOf('=') > -1 && Constants.IndexOfVariant(line, identifier, 0, false, true) > -1)
        {
            Constants.ReplaceVariant(ref line, identifier + " = ", identifier + "=", true, false, true);
            Constants.ReplaceVariant(ref line, identifier + " =", identifier + "=", true, false, true);
            Constants.ReplaceVariant(ref line, identifier + "= ", identifier + "=", true, false, true);
        }
    }

    /// <summary>
    /// Swaps an old indent width for a new one. Blank lines and lines with '#' in column 0 are left
    /// untouched. When shrinking, a line indented past oldIndent keeps its extra indentation (old
    /// 8, new 4 and a line indented 12 gives 8); otherwise all its leading whitespace is replaced
    /// by newIndent. When growing, spaces are added for the difference, and equal lengths leave the
    /// line alone.
    /// </summary>
    internal static void Reindent(ref string line, string oldIndent, string newIndent)
    {
        if (line.Trim().Length == 0)
            return;
        if (line.StartsWith("#", StringComparison.Ordinal))
            return;
        int currentIndentLength = Constants.GetWhitespaceAtStartOfString(line).Length;
        if (oldIndent.Length > newIndent.Length)
        {
            if (currentIndentLength > oldIndent.Length)
                line = newIndent + line.Substring(oldIndent.Length);
            else
                line = newIndent + line.TrimStart();
            return;
        }
        if (oldIndent.Length < newIndent.Length)
            line = line.PadLeft(line.Length + newIndent.Length - oldIndent.Length, ' ');
    }

    /// <summary>
    /// Returns the indentation beyond baseIndent: a base of four spaces and a line indented eight
    /// gives four spaces. A line that does not start with baseIndent, or is not indented further,
    /// gives an empty string.
    /// </summary>
    internal static string ExtraIndentation(string baseIndent, string line)
    {
        if (line.StartsWith(baseIndent, StringComparison.Ordinal))
        {
            string indent = Constants.GetWhitespaceAtStartOfString(line);
            if (indent.Length > baseIndent.Length)
                return indent.Substring(baseIndent.Length);
        }
        return "";
    }

    /// <summary>
    /// Removes exactly count leading characters, but only when all of them are whitespace and the
    /// line is longer than count; otherwise the line is left as is.
    /// </summary>
    internal static void RemoveLeadingBlanks(ref string line, int count)
    {
        if (line.Length > count && line.Substring(0, count).Trim().Length == 0)
            line = line.Remove(0, count);
    }

    /// <summary>
    /// Inserts a space at index unless index is 0 or a space already sits at index or just before
    /// it. index must lie inside the string.
    /// </summary>
    internal static void EnsureSpaceAt(ref string s, int index)
    {
        if (index > 0 && s[index] != ' ' && s[index - 1] != ' ')
            s = s.Insert(index, " ");
    }

    internal static bool FindLineIndex(List<string> lines, string lookFor, int start, int maxLinesToSearch, bool exactMatch, bool startsWithMatch, out int foundIndex)
    {
        int linesSearched = 0;
        for (int i = start; i < lines.Count; i++)
        {
            string trimmed = lines[i].Trim();
            linesSearched++;
            if (linesSearched > maxLinesToSearch)
                break;
            if (trimmed.Length == 0 || trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, StringComparison.Ordinal))
                continue;
            if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode || SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
            {
                if (exactMatch || startsWithMatch)
                {
                    // For C# and C++ sources in exact or prefix mode, a leading [attribute] is cut
                    // off before comparing, and a line holding only an attribute is skipped.
                    // Neither happens when lookFor itself starts with '['.
                    if (trimmed.StartsWith("[", StringComparison.Ordinal) && !lookFor.StartsWith("[", StringComparison.Ordinal))
                    {
                        int attributeStart = trimmed.IndexOf('[');
                        int attributeEnd = Constants.GetPositionCloseSymbol(trimmed, attributeStart, BracketType.Square);
                        if (attributeEnd > -1)
                        {
                            if (attributeEnd == trimmed.Length - 1)
                                continue;
                            trimmed = trimmed.Substring(attributeEnd + 1);
                        }
                    }
                }
            }
            if (exactMatch)
            {
                string comment;
                // Exact matching ignores a trailing comment. VB compares case-insensitively, and
                // other languages compare exactly.
                ExtractComment(ref trimmed, out comment);
                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                {
                    if (Constants.StringEqualIgnoringCase(trimmed, lookFor))
                    {
                        foundIndex = i;
                        return true;
                    }
                }
                else if (trimmed == lookFor)
                {
                    foundIndex = i;
                    return true;
                }
            }
            else if (startsWithMatch)
            {
                if (Constants.StringStartsWithIgnoringCase(trimmed, lookFor, false, SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode))
                {
                    foundIndex = i;
                    return true;
                }
            }
            else if (Constants.IndexOfVariant(trimmed, lookFor, 0, false, SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode) > -1)
            {
                foundIndex = i;
                return true;
            }
        }
        foundIndex = -1;
        return false;
    }

    /// <summary>
    /// A loose check that a possibly qualified name is usable. It rejects empty text, '@' anywhere
    /// but the first character, a leading digit, and any character from invalidNameChars.
    /// 'ns::Type' and 'p-&gt;x' pass because '::' and '-&gt;' become '.' first, while 'a b' and
    /// 'x+1' fail.
    /// </summary>
    internal static bool IsPotentiallyManyIdentifiersValidName(string name)
    {
        if (name.Length == 0)
            return false;
        if (name.LastIndexOf('@') > 0)
            return false;
        if (char.IsDigit(name[0]))
            return false;
        name = name.Replace("::", ".").Replace("->", ".");
        if (name.Trim().IndexOfAny(invalidNameChars) > -1)
            return false;
        return true;
    }

    /// <summary>
    /// Splits a trailing comment off the line: the comment text goes to comment, and trailing
    /// spaces are trimmed from the line. 'x = 1 // set x' gives the line 'x = 1' and the comment '
    /// set x'. A line without the comment prefix, or with it only inside quotes, is returned
    /// unchanged with an empty comment.
    /// </summary>
    internal static void ExtractComment(ref string line, out string comment)
    {
        comment = "";
        // For VB with the apostrophe prefix, the first ' REM ' outside quotes ends the code, and
        // the text after it is the comment.
        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && SettingsLanguagesAndKeywords.LanguageCommentPrefix == "'")
        {
            int remIndex = -1;
            while ((remIndex = Constants.IndexOfVariantFromLeftOperand(line, " REM ", remIndex + 1, false, false)) > -1)
            {
                if (!Constants.CharIsWithinQuotes(line, remIndex))
                {
                    comment = line.Substring(remIndex + " REM ".Length);
                    line = line.Substring(0, remIndex).TrimEnd(' ');
                    return;
                }
            }
        }
        if (line.IndexOf(SettingsLanguagesAndKeywords.LanguageCommentPrefix) == -1)
            return;
        // With a C++ target, a line that is entirely a comment is kept whole and comment stays
        // empty.
        if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode && line.TrimStart().StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, StringComparison.Ordinal))
            return;
        int commentIndex = -1;
        while ((commentIndex = line.IndexOf(SettingsLanguagesAndKeywords.LanguageCommentPrefix, commentIndex + 1)) > -1)
        {
            if (!Constants.CharIsWithinQuotes(line, commentIndex))
            {
                comment = line.Substring(commentIndex + SettingsLanguagesAndKeywords.LanguageCommentPrefix.Length).TrimEnd();
                line = line.Substring(0, commentIndex).TrimEnd(' ');
                return;
            }
        }
    }

    /// <summary>
    /// Overload that discards the found positions.
    /// </summary>
    internal static bool HasElseDirective(List<string> lines, int start)
    {
        int elseIndex;
        int elifIndex;
        return HasElseDirective(lines, start, out elseIndex, out elifIndex);
    }

    /// <summary>
    /// Looks from start for an #else or #elif that belongs to the current conditional block. #if
    /// lines raise the nesting and matching #endif lines lower it. An #endif at depth zero means
    /// the block closed without an else, so the result is false. start should be the line after the
    /// opening #if, because starting on the #if itself would count it as nested.
    /// </summary>
    internal static bool HasElseDirective(List<string> lines, int start, out int elseIndex, out int elifIndex)
    {
        elseIndex = -1;
        elifIndex = -1;
        int nesting = 0;
        bool targetIsVB = SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode;
        for (int i = start; i <= lines.Count - 1; i++)
        {
            bool isIf;
            bool isEndIf;
            bool isElse;
            bool isElif;
            if (targetIsVB)
            {
                string directive = lines[i].Trim();
                // VB directives are matched in either casing. '#ElseIf' starts with '#Else', so it
                // is taken as an else.
                isIf = directive.StartsWith("#If", StringComparison.Ordinal) || directive.StartsWith("#if", StringComparison.Ordinal);
                isEndIf = directive.StartsWith("#End If", StringComparison.Ordinal) || directive.StartsWith("#endif", StringComparison.Ordinal);
                isElse = directive.StartsWith("#Else", StringComparison.Ordinal) || directive.StartsWith("#else", StringComparison.Ordinal);
                isElif = directive.StartsWith("#elif", StringComparison.Ordinal);
            }
            else
            {
                // Spaces are removed so that '# if' and '#  else' match. '#ifdef' and '#ifndef'
                // also start with '#if' and so count as nesting.
                string directive = lines[i].TrimStart().Replace(" ", "");
                isIf = directive.StartsWith("#if", StringComparison.Ordinal);
                isEndIf = directive.StartsWith("#endif", StringComparison.Ordinal);
                isElse = directive.StartsWith("#else", StringComparison.Ordinal);
                isElif = directive.StartsWith("#elif", StringComparison.Ordinal);
            }

            if (isIf)
                nesting++;
            else if (isEndIf)
            {
                if (nesting == 0)
                    return false;
                nesting--;
            }
            else if (nesting == 0)
            {
                if (isElse)
                {
                    elseIndex = i;
                    return true;
                }
                if (isElif)
                {
                    elifIndex = i;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Walks backwards from index, inclusive, and returns the leading whitespace of the first line
    /// holding code, skipping blank, comment and sentinel lines. If none is found the result is an
    /// empty string.
    /// </summary>
    internal static string PreviousCodeLineIndentation(List<string> lines, int index)
    {
        for (int i = index; i >= 0; i--)
        {
            if (lines[i].Trim().Length > 0 && lines[i] != DorbevoIgnore && !lines[i].Trim().StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, StringComparison.Ordinal))
                return Constants.GetWhitespaceAtStartOfString(lines[i]);
        }
        return "";
    }

    /// <summary>
    /// Searches forward from index, inclusive. Only blank lines are skipped here; comment lines
    /// count.
    /// </summary>
    internal static string NextNonBlankLineIndentation(List<string> lines, int index)
    {
        for (int i = index; i < lines.Count; i++)
        {
            if (lines[i].Trim().Length > 0)
                return Constants.GetWhitespaceAtStartOfString(lines[i]);
        }
        return "";
    }

    /// <summary>
    /// Returns the first index at or after start that holds code (not blank, not a comment, not the
    /// sentinel), or -1.
    /// </summary>
    internal static int NextCodeLineIndex(List<string> lines, int start)
    {
        for (int i = start; i <= lines.Count - 1; i++)
        {
            if (lines[i].Trim().Length > 0 && !lines[i].Trim().StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, StringComparison.Ordinal) && lines[i] != DorbevoIgnore)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Works like NextCodeLineIndexSkippingDirectives but also passes over lines starting with
    /// '&lt;%' or '%&gt;'.
    /// </summary>
    internal static int NextCodeLineIndexSkippingDirectivesAndScriptTags(List<string> lines, int start, bool skipElseBlocks)
    {
        for (int i = start; i <= lines.Count - 1; i++)
        {
            string trimmed = lines[i].Trim();
            if (trimmed.Length > 0 && !trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, StringComparison.Ordinal) && lines[i] != DorbevoIgnore
                && !trimmed.StartsWith("%>", StringComparison.Ordinal) && !trimmed.StartsWith("<%", StringComparison.Ordinal))
            {
                // Any line starting with '#' is a directive and is skipped. With skipElseBlocks,
                // an #else or #elif also moves i to its closing #endif, so no line from the
                // alternative branch is returned.
                if (trimmed[0] != '#')
                    return i;
                if (skipElseBlocks)
                    SkipElseDirectiveBlock(lines, trimmed, ref i);
            }
        }
        return -1;
    }

    internal static int NextCodeLineIndexSkippingDirectives(List<string> lines, int start, bool skipElseBlocks)
    {
        for (int i = start; i <= lines.Count - 1; i++)
        {
            string trimmed = lines[i].Trim();
            if (trimmed.Length > 0 && !trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, StringComparison.Ordinal) && lines[i] != DorbevoIgnore)
            {
                if (trimmed[0] != '#')
                    return i;
                if (skipElseBlocks)
                    SkipElseDirectiveBlock(lines, trimmed, ref i);
            }
        }
        return -1;
    }

    /// <summary>
    /// Given an #else or #elif line at i, moves i to the matching #endif, counting nested #if
    /// blocks; the caller's loop increment then steps past it. With no matching #endif, i ends on
    /// the last line. Any other directive leaves i unchanged.
    /// </summary>
    private static void SkipElseDirectiveBlock(List<string> lines, string trimmed, ref int i)
    {
        if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode)
        {
            if (trimmed.StartsWith("#Else", StringComparison.Ordinal) || trimmed.StartsWith("#else", StringComparison.Ordinal) || trimmed.StartsWith("#elif", StringComparison.Ordinal))
            {
                int nesting = 0;
                while (i + 1 <= lines.Count - 1)
                {
                    i++;
                    string next = lines[i].TrimStart();
                    if (next.StartsWith("#If", StringComparison.Ordinal) || next.StartsWith("#if", StringComparison.Ordinal))
                        nesting++;
                    if (next.StartsWith("#End If", StringComparison.Ordinal) || next.StartsWith("#endif", StringComparison.Ordinal))
                    {
                        if (nesting == 0)
                            break;
                        nesting--;
                    }
                }
            }
        }
        else
        {
            // Spaces are removed so that spaced-out directives match, as in HasElseDirective.
            string compact = trimmed.Replace(" ", "");
            if (compact.StartsWith("#else", StringComparison.Ordinal) || compact.StartsWith("#elif", StringComparison.Ordinal))
            {
                int nesting = 0;
                while (i + 1 <= lines.Count - 1)
                {
                    i++;
                    string next = lines[i].TrimStart().Replace(" ", "");
                    if (next.StartsWith("#if", StringComparison.Ordinal))
                        nesting++;
                    else if (next.StartsWith("#endif", StringComparison.Ordinal))
                    {
                        if (nesting == 0)
                            break;
                        nesting--;
                    }
                }
            }
        }
    }

    internal static int PreviousCodeLineIndex(List<string> lines, int start)
    {
        for (int i = start; i > -1; i--)
        {
            string trimmed = lines[i].Trim();
            if (trimmed.Length > 0 && !trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, StringComparison.Ordinal) && lines[i] != DorbevoIgnore)
            {
                if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode && trimmed.EndsWith("*/", StringComparison.Ordinal))
                    return -1;
                return i;
            }
        }
        return -1;
    }

    internal static int PreviousCodeLineIndexSkippingDirectives(List<string> lines, int start)
    {
        for (int i = start; i > -1; i--)
        {
            string trimmed = lines[i].Trim();
            if (trimmed.Length > 0 && !trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, StringComparison.Ordinal) && lines[i] != DorbevoIgnore)
            {
                if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode && trimmed.EndsWith("*/", StringComparison.Ordinal))
                    return -1;
                if (trimmed[0] != '#')
                    return i;
            }
        }
        return -1;
    }

    internal static int PreviousCodeLineIndex(string[] lines, int start)
    {
        for (int i = start; i > -1; i--)
        {
            if (lines[i].Trim().Length > 0 && !lines[i].Trim().StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, StringComparison.Ordinal) && lines[i] != DorbevoIgnore)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Finds '//' comment blocks wrapped in the given tag, passes the joined inner text to
    /// converter, and writes the result back as '//' lines between '//&lt;tag&gt;' and
    /// '&lt;/tag&gt;'. Other lines are copied unchanged, and an empty tag returns the text as is.
    /// </summary>
    internal static string ConvertTaggedDocComments(string text, string tag, LineConverter converter)
    {
        if (tag.Length == 0)
            return text;
        StringBuilder result = new StringBuilder();
        string startTag = "<" + tag + ">";
        string endTag = "</" + tag + ">";
        string[] lines = Constants.SplitLines(text);
        int lineCount = lines.Length;
        for (int lineIndex = 0; lineIndex < lineCount; lineIndex++)
        {
            string line = lines[lineIndex].TrimEnd('\r');
            // Sentinel lines are dropped from the output; this includes lines already consumed by
            // an earlier tagged block.
            if (line == DorbevoIgnore)
                continue;
            if (line.Trim().Length > 0 && line.TrimStart().StartsWith("//", StringComparison.Ordinal))
            {
                int startTagIndex = Constants.IndexOfVariant(line, startTag, 0, false, true);
                if (startTagIndex > -1)
                {
                    bool textOnStartTagLine = false;
                    bool textBeforeEndTag = false;
                    string content = "";
                    // Gathers the block from the start-tag line through consecutive '//' lines
                    // until the end tag. Each consumed line is marked with the sentinel so the
                    // outer loop skips it. A non-comment line stops the gathering without being
                    // consumed and is then copied normally. For '// <t>', '// a b', '// </t>' the
                    // content is ' a b' plus the whitespace before the end tag.
                    for (int j = lineIndex; j < lineCount; j++)
                    {
                        if (j == lineIndex || lines[j].Trim().Length > 0 && lines[j].TrimStart().StartsWith("//", StringComparison.Ordinal))
                        {
                            int commentIndex = lines[j].IndexOf("//");
                            int endTagIndex = Constants.IndexOfVariant(lines[j], endTag, 0, false, true);
                            if (endTagIndex > -1)
                            {
                                // Start and end tag on the same line: the content is the text
                                // between them, and the end tag is written on that same line.
                                if (j == lineIndex)
                                {
                                    textBeforeEndTag = true;
                                    content = lines[j].Substring(0, endTagIndex).Substring(startTagIndex + startTag.Length);
                                    if (content.Trim().Length > 0)
                                        textOnStartTagLine = true;
                                }
                                else
                                {
                                    // Text after '//' and before the end tag is kept. Only
                                    // non-blank text there makes the end tag follow the last
                                    // content line in the output.
                                    string lastPart = lines[j].Substring(0, endTagIndex).Substring(commentIndex + "//".Length);
                                    if (lastPart.Trim().Length > 0)
                                        textBeforeEndTag = true;
                                    content += lastPart;
                                }
                                lines[j] = DorbevoIgnore;
                                break;
                            }
                            if (j == lineIndex)
                            {
                                content = lines[j].Substring(startTagIndex + startTag.Length);
                                if (content.Trim().Length > 0)
                                    textOnStartTagLine = true;
                            }
                            else
                                content += lines[j].Substring(commentIndex + "//".Length);
                        }
                        else
                            break;
                        lines[j] = DorbevoIgnore;
                    }

                    WarningHelper.BeginStatement();
                    string converted = converter(content);
                    // An empty conversion drops the whole block, because its lines were already
                    // marked with the sentinel.
                    if (converted.Length <= 0)
                        continue;
                    if (result.Length != 0)
                        result.Append(Constants.NewLineString);
                    result.Append("//" + startTag);
                    string[] convertedLines = Constants.SplitLines(converted);
                    for (int k = 0; k < convertedLines.Length; k++)
                    {
                        // Each converted line goes on a new '//' line, except that the first stays
                        // on the start-tag line when the original had text there.
                        if (k > 0 || !textOnStartTagLine)
                            result.Append(Constants.NewLineString + "//");
                        result.Append(convertedLines[k].TrimEnd('\r'));
                    }
                    if (textBeforeEndTag)
                        result.Append(endTag);
                    else
                        result.Append(Constants.NewLineString + "//" + endTag);
                    continue;
                }
            }
            // The first line gets no leading newline; every later line is preceded by one.
            if (lineIndex == 0)
                result.Append(line);
            else
                result.Append(Constants.NewLineString + line);
        }
        return result.ToString();
    }

    /// <summary>
    /// Returns true when the trimmed value counts as constant. That covers a quoted char or string,
    /// the value _g1739._g1783, a number, or text made only of digits, '.', spaces, '+ - * /' and
    /// parentheses, such as '(1 + 2) * 3'. It also covers a hex literal in the form that fits the
    /// target, a number literal, Missing.Value, Type.Missing and IntPtr.Zero for non-Java sources,
    /// and anything the optional callback accepts.
    /// </summary>
    internal static bool IsConstantValue(string value, IsDefinedConstantOrEnumValue isDefinedConstant)
    {
        value = value.Trim();
        if (Constants.StringIsConstantCharOrString(value))
            return true;
        if (value == _g1739._g1783)
            return true;
        if (ConvertLiteral.IsNumber(value))
            return true;
        if (!Constants.ContainsCharNotIn(value, ".0123456789 +-*/()"))
            return true;
        if (Constants.StringIsChar(value))
            return true;
        // A hex literal must cover the whole value. A VB target uses the VB hex length check, and
        // other targets use the general one.
        if (SettingsLanguagesAndKeywords.TargetLanguage != CodeLanguage.VBCode && Constants.GetHexNumberLength(value) == value.Length)
            return true;
        if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.VBCode && Constants.GetVBHexNumberLength(value) == value.Length)
            return true;
        if (ConvertLiteral.IsNumberLiteral(value))
            return true;
        if (SettingsLanguagesAndKeywords.Language != CodeLanguage.JavaCode)
        {
            if (value.EndsWith("Missing.Value", StringComparison.Ordinal) || value.EndsWith("Type.Missing", StringComparison.Ordinal) || value.EndsWith("IntPtr.Zero", StringComparison.Ordinal))
                return true;
        }
        if (isDefinedConstant != null && isDefinedConstant(value))
            return true;
        return false;
    }

    /// <summary>
    /// Drops the braces of a block that holds one statement. The four lines from index must be: a
    /// header starting with if, else, for, while or do (or foreach for a C# target, 'for each' for
    /// C++), then '{', then one non-blank, non-comment statement, then '}' (or '} while' after do).
    /// The brace lines become the sentinel. If fewer than three lines follow index, nothing
    /// changes.
    /// </summary>
    internal static void RemoveBracesAroundSingleStatementBlock(string line, List<string> lines, int index)
    {
        string trimmed = line.Trim();
        bool isBlockStatement;
        if (trimmed.StartsWith("if", StringComparison.Ordinal) || trimmed.StartsWith("else", StringComparison.Ordinal) || trimmed.StartsWith("for", StringComparison.Ordinal)
            || trimmed.StartsWith("while", StringComparison.Ordinal) || trimmed.StartsWith("do", StringComparison.Ordinal))
            isBlockStatement = true;
        else if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode && trimmed.StartsWith("foreach", StringComparison.Ordinal))
            isBlockStatement = true;
        else if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode && trimmed.StartsWith("for each", StringComparison.Ordinal))
            isBlockStatement = true;
        else
            isBlockStatement = false;

        if (isBlockStatement && index + 3 < lines.Count)
        {
            bool closesAfterOneStatement;
            if (trimmed.StartsWith("do", StringComparison.Ordinal) && lines[index + 3].Trim().StartsWith("} while", StringComparison.Ordinal))
                closesAfterOneStatement = true;
            else if (lines[index + 3].Trim() == "}")
                closesAfterOneStatement = true;
            else
                closesAfterOneStatement = false;

            if (closesAfterOneStatement && lines[index + 1].Trim() == "{" && lines[index + 2].Trim() != "}" && lines[index + 2].Trim().Length > 0
                && !lines[index + 2].Trim().StartsWith("//", StringComparison.Ordinal))
            {
                lines[index + 1] = DorbevoIgnore;
                // For do loops the closing line keeps its condition: '} while (x);' becomes 'while
                // (x);' instead of being dropped.
                if (trimmed.StartsWith("do", StringComparison.Ordinal))
                {
                    string closingLine = lines[index + 3];
                    Constants.ReplaceVariant(ref closingLine, "} while", "while", false);
                    lines[index + 3] = closingLine;
                    return;
                }
                lines[index + 3] = DorbevoIgnore;
            }
        }
    }

    /// <summary>
    /// Appends a text column, and a width of 0 hides the column instead of sizing it. Programmatic
    /// sort mode means clicking the header does not sort on its own, so sorting is left to code.
    /// wordwrap turns on wrapping in the column's default cell style.
    /// </summary>
    internal static void FixUpDataGridViewTextCell(DataGridView d, string headerStr, int width, int maxInputLength, bool wordwrap)
    {
        DataGridViewTextBoxColumn t = new DataGridViewTextBoxColumn();
        
        t.HeaderText = headerStr;

        if (width == 0)
            t.Visible = false;
        else
            t.Width = width;

        t.MaxInputLength = maxInputLength;

        t.SortMode = DataGridViewColumnSortMode.Programmatic;

        if (wordwrap)
            t.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

        d.Columns.Add((DataGridViewColumn)t);
    }

    /// <summary>
    /// Appends a checkbox column with the same rule that width 0 hides it, and with programmatic
    /// sorting.
    /// </summary>
    internal static void FixUpDataGridViewCheckboxCell(DataGridView d, string headerStr, int width)
    {
        DataGridViewCheckBoxColumn c = new DataGridViewCheckBoxColumn();
        
        c.HeaderText = headerStr;
        
        if (width == 0)
            c.Visible = false;
        else
            c.Width = width;
        
        c.SortMode = DataGridViewColumnSortMode.Programmatic;

        d.Columns.Add((DataGridViewColumn)c);
    }

    /// <summary>
    /// Appends a combo box column whose drop-down lists the items in array order.
    /// </summary>
    internal static void FixUpDataGridViewComboboxCell(DataGridView d, string headerStr, int width, string[] items)
    {
        DataGridViewComboBoxColumn c = new DataGridViewComboBoxColumn();

        c.HeaderText = headerStr;

        if (width == 0)
            c.Visible = false;
        else
            c.Width = width;

        for (int i = 0; i < items.Length; i++)
        {
            c.Items.Add(items[i]);
        }

        c.SortMode = DataGridViewColumnSortMode.Programmatic;
        
        d.Columns.Add((DataGridViewColumn)c);
    }

    /// <summary>
    /// Appends a button column. UseColumnTextForButtonValue makes every cell show buttonText rather
    /// than the cell's own value.
    /// </summary>
    internal static void FixUpDataGridViewButtonCell(DataGridView d, string headerStr, string buttonText, int width)
    {
        DataGridViewButtonColumn b = new DataGridViewButtonColumn();
        
        b.HeaderText = headerStr;
        b.Text = buttonText;
        b.UseColumnTextForButtonValue = true;
        
        if (width == 0)
            b.Visible = false;
        else
            b.Width = width;

        d.Columns.Add((DataGridViewColumn)b);
    }

    /// <summary>
    /// Turns comma-separated dimensions inside square brackets into one bracket pair per dimension,
    /// so 'new int[2, 3]' becomes 'new int[2][3]'. A bracket group is rewritten only when the first
    /// comma after its '[' lies inside it and a split that ignores nested brackets gives more than
    /// one part.
    /// </summary>
    internal static void ConvertArrayInitializerArityNotationIfApplicable(ref string converted)
    {
        int i = -1;
        int j;
        int k;
        while ((i = Constants.IndexOfVariant(converted, '[', i + 1, false)) > -1)
        {
            j = Constants.GetPositionCloseSymbol(converted, i, BracketType.Square);
            k = converted.IndexOf(',', i);
            if (k > i && k < j)
            {
                string square = Constants.GetChildOrParentString(converted, i, j);
                string[] split = Constants.SplitIgnoringNested(square, ',');
                if (split.Length > 1)
                {
                    string newSquare = "";
                    for (int z = 0; z < split.Length; z++)
                    {
                        if (z > 0)
                            newSquare += "][";
                        newSquare += split[z].Trim();
                    }                    
                    Constants.ReplaceAt(ref converted, i + 1, j - i - 1, newSquare);
                }
            }
        }
    }

    /// <summary>
    /// Deletes the single space between a name or number and a following '(', so 'Foo (x)' becomes
    /// 'Foo(x)'. The space is kept when the whole trimmed text before '(' is a statement keyword
    /// such as 'if' or 'while', or ends with a word after which '(' starts an expression; each
    /// continue leaves that occurrence alone. The loop needs i &gt; 1 so that i - 2 is valid, and
    /// an '(' at index 0 or 1 ends the scan.
    /// </summary>
    internal static void RemoveExtraneousCasts(ref string converted)
    {
        int i = -1;
        while ((i = Constants.IndexOfVariant(converted, '(', i + 1, false)) > 1)
        {
            if (converted[i - 1] == ' ')
            {
                if (Constants.IsValidNameLetter(converted[i - 2]) || char.IsDigit(converted[i - 2]) || converted[i - 2] == '_')
                {
                    string before = converted.Substring(0, i).Trim();
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                    {
                        if (converted[i - 2] != '$') //'$' might be part of an interpolated string, ex.: $" (0)"
                        {
                            // before holds all the text up to '(', so these cases match only when
                            // the keyword is the entire statement prefix: 'If (x)' matches, but 'y
                            // = If (x)' does not.
                            switch (before)
                            {
                                case "If":
                                case "if":
                                case "ElseIf":
                                case "elseif":
                                case "Do While":
                                case "do while":
                                case "While":
                                case "while":
                                case "Do Until":
                                case "do until":
                                case "Loop Until":
                                case "loop until":
                                case "Loop While":
                                case "loop while":
                                case "Using":
                                case "using":
                                case "For":
                                case "for":
                                case "For Each":
                                case "for each":
                                case "Select Case":
                                case "select case":
                                case "Select":
                                case "select":
                                case "Case":
                                case "case":
                                case "Return":
                                case "return":
                                case "Throw":
                                case "throw":
                                    continue;
                                default:
                                    break;
                            }
                            // Operator and LINQ words such as 'And', 'Mod' or 'Where' are followed
                            // by an operand, so 'a And (b)' keeps its space.
                            if (Constants.StringEndsWithIgnoringCase(before, "In") || Constants.StringEndsWithIgnoringCase(before, "To") || Constants.StringEndsWithIgnoringCase(before, "Step") || Constants.StringEndsWithIgnoringCase(before, "Not")
                                || Constants.StringEndsWithIgnoringCase(before, "Is") || Constants.StringEndsWithIgnoringCase(before, "IsNot") || Constants.StringEndsWithIgnoringCase(before, "TypeOf") || Constants.StringEndsWithIgnoringCase(before, "And")
                                || Constants.StringEndsWithIgnoringCase(before, "AndAlso") || Constants.StringEndsWithIgnoringCase(before, "Or") || Constants.StringEndsWithIgnoringCase(before, "OrElse") || Constants.StringEndsWithIgnoringCase(before, "Xor")
                                || Constants.StringEndsWithIgnoringCase(before, "Mod") || Constants.StringEndsWithIgnoringCase(before, "Where")) //Linq keywords
                                continue;
                            if (Constants.StringEndsWithIgnoringCase(before, "Select")) //Linq keyword
                                continue;
                        }
                    }
                    else
                    {
                        switch (before)
                        {
                            case "if":
                            case "else if":
                            case "while":
                            case "for":
                            case "switch":
                            case "case":
                            case "catch":
                            case "return":
                            case "Return":
                            case "throw":
                                continue;
                            default:
                                break;
                        }
                        // Covers 'do while' and any other prefix that ends in 'while'.
                        if (before.EndsWith("while")) //do while
                            continue;
                        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                        {
                            switch (before)
                            {
                                case "using":
                                case "foreach":
                                case "lock":
                                case "fixed":
                                    continue;
                                default:
                                    break;
                            }
                            if (before.EndsWith(" in") || Constants.StringEndsWithIgnoringCase(before, " as") || Constants.StringEndsWithIgnoringCase(before, " is") || Constants.StringEndsWithIgnoringCase(before, " where"))
                                continue;
                            if (Constants.StringEndsWithIgnoringCase(before, " select"))
                                continue;
                        }
                        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
                        {
                            if (before == "for each")
                                continue;
                            if (before.EndsWith(" in"))
                                continue;
                        }
                        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                        {
                            if (before == "try" || Constants.StringEndsWithIgnoringCase(before, " instanceof"))
                                continue;
                        }
                    }
                    // Removing the space moves '(' back to i - 1, and the next search starts at i
                    // + 1, past it.
                    converted = converted.Remove(i - 1, 1);
                }
            }
        }
    }

    /// <summary>
    /// Returns the element type from a generic argument list: the argument itself when there is
    /// one, the second when there are two. '&lt;int&gt;' gives 'int', '&lt;string, Foo^&gt;' gives
    /// 'Foo' with the trailing '^' trimmed, '(Of T)' gives 'T' and '(Of K, V)' gives 'V'. An
    /// unclosed form, an empty list or three or more arguments give an empty string.
    /// </summary>
    internal static string ConvertEnumOrInterfaceNameFromAngleBrackets(string converted)
    {
        if (converted.Length > 0 && converted[0] == '<')
        {
            if (converted[converted.Length - 1] != '>')
                return "";
            string commonExtracted = Constants.GetChildOrParentString(converted, 0, BracketType.Angle).Trim();
            if (commonExtracted.Length > 0)
            {
                string[] split = Constants.SplitIgnoringNested(commonExtracted, ',');
                if (split.Length == 1)
                    return split[0].Trim().TrimEnd(new char[] { '^', ' ' });
                else if (split.Length == 2)
                    return split[1].Trim().TrimEnd(new char[] { '^', ' ' });
            }
        }
        else if (converted.StartsWith("(Of ", StringComparison.Ordinal))
        {
            if (converted[converted.Length - 1] != ')')
                return "";
            string commonExtracted = Constants.GetChildOrParentString(converted, 0, BracketType.Round).Trim();
            if (commonExtracted.Length > 0)
            {
                string[] split = Constants.SplitIgnoringNested(commonExtracted, ',');
                if (split.Length == 1)
                {
                    if (split[0].Trim().StartsWith("Of ", StringComparison.Ordinal))
                        return split[0].Trim().Substring("Of ".Length);
                    else
                        return split[0].Trim();
                }
                else if (split.Length == 2)
                    return split[1].Trim();
            }
        }
        return "";
    }

    /// <summary>
    /// Returns the first generic argument, so '&lt;string, int&gt;' gives 'string' and '(Of K, V)'
    /// gives 'K'. In the VB form the first part must start with 'Of '. If it does not, or the list
    /// is unclosed or empty, the result is empty.
    /// </summary>
    internal static string ConvertDictionaryKeyTypeFromAngleBrackets(string converted)
    {
        if (converted.Length > 0 && converted[0] == '<')
        {
            if (converted[converted.Length - 1] != '>')
                return "";
            string commonExtracted = Constants.GetChildOrParentString(converted, 0, BracketType.Angle).Trim();
            if (commonExtracted.Length > 0)
            {
                string[] split = Constants.SplitIgnoringNested(commonExtracted, ',');
                return split[0].Trim();
            }
        }
        else if (converted.StartsWith("(Of ", StringComparison.Ordinal))
        {
            if (converted[converted.Length - 1] != ')')
                return "";
            string commonExtracted = Constants.GetChildOrParentString(converted, 0, BracketType.Round).Trim();
            if (commonExtracted.Length > 0)
            {
                string[] split = Constants.SplitIgnoringNested(commonExtracted, ',');
                if (split[0].Trim().StartsWith("Of ", StringComparison.Ordinal))
                    return split[0].Trim().Substring("Of ".Length);
            }
        }
        return "";
    }

    /// <summary>
    /// Splits an indexer expression into a core, a trailing generic argument list and trailing
    /// array brackets, so 'List&lt;int&gt;[3]' gives 'List', '&lt;int&gt;' and '[3]'. A '&gt;'
    /// right after '-' is read as the '-&gt;' operator rather than a generic close, so 'p-&gt;x'
    /// stays whole. Parts that are absent come back empty, and the core is whatever text remains.
    /// </summary>
    internal static void StripArrayBrackets(string repurposedIndexer, out string newCoreIndexer, out string unusedGeneric, out string newArrayIndices)
    {
        unusedGeneric = "";
        newArrayIndices = "";
        string indexerCandidate;
        int j;
        if (repurposedIndexer.Length > 0 && repurposedIndexer[repurposedIndexer.Length - 1] == ']')
        {
            j = Constants.GetIndexStartSymbol(repurposedIndexer, repurposedIndexer.Length - 1, BracketType.Square);
            if (j > -1)
            {
                newArrayIndices = repurposedIndexer.Substring(j);
                indexerCandidate = repurposedIndexer.Substring(0, j).TrimEnd();
            }
            else
                indexerCandidate = repurposedIndexer;
        }
        else
            indexerCandidate = repurposedIndexer;
        int ii = indexerCandidate.LastIndexOf('>');
        if (ii > 0 && indexerCandidate[ii - 1] != '-') //assume didn't end in C++ pointer to member, ->
        {
            int iii = Constants.GetPositionOpenSymbol(indexerCandidate, ii, BracketType.Angle);
            if (iii > -1)
            {
                unusedGeneric = indexerCandidate.Substring(iii);
                newCoreIndexer = indexerCandidate.Substring(0, iii).TrimEnd();
                return;
            }
            newCoreIndexer = indexerCandidate;
            return;
        }
        newCoreIndexer = indexerCandidate;
    }

    /// <summary>
    /// Splits off a trailing parenthesised group. If that group starts with '(Of ', it is returned
    /// as newCast, with the core before it. Any other trailing group goes to newArrayIndices, so
    /// 'arr(1, 2)' gives 'arr' and '(1, 2)'. Input that does not end in ')', or has no matching
    /// '(', is returned as the trimmed core.
    /// </summary>
    internal static void StripCasts(string repurposedIndexer, out string newCoreIndexer, out string newCast, out string newArrayIndices)
    {
        newCast = "";
        newArrayIndices = "";
        repurposedIndexer = repurposedIndexer.Trim();
        if (repurposedIndexer.Length > 0 && repurposedIndexer[repurposedIndexer.Length - 1] == ')')
        {            
            int j = Constants.GetIndexStartSymbol(repurposedIndexer, repurposedIndexer.Length - 1, BracketType.Round);
            if (j > -1)
            {
                newCoreIndexer = repurposedIndexer.Substring(0, j).TrimEnd();
                if (repurposedIndexer.Substring(j).StartsWith("(Of ", StringComparison.Ordinal))
                {
                    int ii = Constants.GetPositionCloseSymbol(repurposedIndexer, j, BracketType.Round);
                    newCast = repurposedIndexer.Substring(j, 1 + ii - j);
                    if (ii < repurposedIndexer.Length - 1)
                        newArrayIndices = repurposedIndexer.Substring(ii + 1).TrimStart();
                }
                else
                {
                    newCoreIndexer = repurposedIndexer.Substring(0, j).TrimEnd();
                    newArrayIndices = repurposedIndexer.Substring(j);
                    return;
                }
            }
            else
            {
                newCoreIndexer = repurposedIndexer;
                return;
            }
        }
        else
            newCoreIndexer = repurposedIndexer;
    }

    /// <summary>
    /// Starting from the opening bracket at startAt, returns the index of the closing bracket of
    /// the numBraceBlocksToSkip-th consecutive bracket group; only whitespace may separate the
    /// groups. In 'a[1] [2]', starting at the first '[', a count of 1 gives the first ']' and 2
    /// gives the second. Other text between groups, running off the end, a startAt of -1 or a count
    /// below 1 all give -1.
    /// </summary>
    internal static int AdvanceIndexUsingIndexOfAndInterveningBrace(string converted, int startAt, BracketType cbt, int numBraceBlocksToSkip)
    {
        if (startAt == -1)
            return -1;
        char more = '\0';
        switch (cbt)
        {
            case BracketType.Round:
                more = '(';
                break;
            case BracketType.Square:
                more = '[';
                break;
        }
        int i = startAt;
        for (int counter = 1; counter <= numBraceBlocksToSkip; counter++)
        {
            int parenIndex = Constants.GetPositionCloseSymbol(converted, i, cbt);
            if (counter == numBraceBlocksToSkip)
                return parenIndex;
            if (converted.Length > parenIndex + 1) //in case parenIndex is the last character in the string
            {
                if (Constants.GetNextNonWhitespaceChar(converted, parenIndex + 1) == more)
                    i = converted.IndexOf(more, parenIndex + 1);
                else
                    return -1;
            }
            else
                return -1;
        }
        return -1;
    }


    /// <summary>
    /// Counter behind NextVariableName, shared by all callers until ResetTempVarNames sets it back
    /// to 0.
    /// </summary>
    private static int nameCounter = 0;

    /// <summary>
    /// Each read advances the counter: the first read after a reset gives 'tempVar', the next
    /// 'tempVar2', then 'tempVar3'. Reading the property anywhere, including in a debugger watch,
    /// uses up a name.
    /// </summary>
    internal static string NextVariableName
    {
        get
        {
            nameCounter++;
            return tempVarBaseName + (nameCounter > 1 ? nameCounter.ToString() : "");            
        }
    }

    internal static void ResetTempVarNames()
    {
        nameCounter = 0;
    }

    /// <summary>
    /// Base for generated names. It is internal and writable, so changing it affects all later
    /// NextVariableName results.
    /// </summary>
    internal static string tempVarBaseName = "tempVar";


    /// <summary>
    /// Turns typographic double quotes into plain ones. Both kinds are first replaced with the
    /// placeholder 'WeirdChar', and a plain string replace then turns the placeholder into a quote
    /// character.
    /// </summary>
    internal static void ReplaceIrregularQuoteMarks(ref string workingOn)
    {
        Constants.ReplaceVariant(ref workingOn, "”", "WeirdChar", true, true, true);
        Constants.ReplaceVariant(ref workingOn, "“", "WeirdChar", true, true, true);
        workingOn = workingOn.Replace("WeirdChar", "\"");
    }

    /// <summary>
    /// Returns true for useForeach with mode 1 and for not useForeach with mode 0; any other
    /// combination gives false.
    /// </summary>
    internal static bool GeneralizedForLoopProviderMode(bool useForeach, int mode)
    {
        if (useForeach)
        {
            if (mode == 1)
                return true;
        }
        else
        {
            if (mode == 0)
                return true;
        }
        return false;
    }

    /// <summary>
    /// A rough test that the text begins with an assignment: a name group followed, after optional
    /// spaces, by a single '='. 'x = 5' and '(x = 5' are true, while 'x == 5' and 'f(x)' are false.
    /// </summary>
    internal static bool RoughlyIsValidVariableName(string s)
    {
        if (s.Length > 0 && s[0] == '(') //to support lambda formulae syntax that might show up (without the requisite end paren...)
            s = s.Substring(1).TrimStart();
        string firstGroup = Constants.GetNamespaceAtStart(s);
        if (IsPotentiallyManyIdentifiersValidName(firstGroup))
        {
            int firstGroupIndex = s.IndexOf(firstGroup, StringComparison.Ordinal);
            int afterFirstGroup = firstGroupIndex + firstGroup.Length;
            if (s.Substring(afterFirstGroup).TrimStart().StartsWith("=", StringComparison.Ordinal))
            {
                int equalsIndex = s.IndexOf('=', afterFirstGroup);
                if (equalsIndex + 1 >= s.Length || s[equalsIndex + 1] != '=')
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Maps 1 to 15 to ordinal words; any other value gives an empty string.
    /// </summary>
    internal static string OrdinalWord(int i)
    {
        switch (i)
        {
            case 1:
                return "First";
            case 2:
                return "Second";
            case 3:
                return "Third";
            case 4:
                return "Fourth";
            case 5:
                return "Fifth";
            case 6:
                return "Sixth";
            case 7:
                return "Seventh";
            case 8:
                return "Eighth";
            case 9:
                return "Ninth";
            case 10:
                return "Tenth";
            case 11:
                return "Eleventh";
            case 12:
                return "Twelfth";
            case 13:
                return "Thirteenth";
            case 14:
                return "Fourteenth";
            case 15:
                return "Fifthteenth";
            default:
                return ""; //should not happen
        }
    }

    /// <summary>
    /// Tests whether the parenthesised group at openParen is a cast that can be converted. On
    /// success it returns the cast type, the operand after ')' and the index of ')' as the start.
    /// The context before '(' is checked first, then the type must be a simple name. For 'x = (int)
    /// y;' the previous character is '=', 'int' is a plain name, the operand after ')' is read, and
    /// the start index is that of ')'. workingOn may be edited along the way.
    /// </summary>
    internal static bool ExtractCastOrImplicitConversion(ref string workingOn, int openParen, out int castOrImplicitCastStartIndex, out string castOrConversionClauseOut, out string rawClauseToConvertOut)
    {
        castOrImplicitCastStartIndex = -1;
        castOrConversionClauseOut = "";
        rawClauseToConvertOut = "";

        bool writingVB = true;

        if (openParen == -1)
            return false;
        int closeParen = Constants.GetPositionCloseSymbol(workingOn, openParen, BracketType.Round);
        if (closeParen == -1)
            return false;
        // At least one character must follow ')' for there to be an operand.
        if (closeParen + 2 > workingOn.Length)
            return false; //assertion

        castOrConversionClauseOut = Constants.GetChildOrParentString(workingOn, openParen, closeParen).Trim();
        if (castOrConversionClauseOut.Length == 0)
            return false; //don't accidentally remove parens around stuff

        // When the clause contains a space, a leading 'class ', 'struct ', 'enum ' or 'const ' is
        // dropped, so '(const Foo)' is treated as '(Foo)'.
        if (writingVB && castOrConversionClauseOut.IndexOf(" ") > -1)
        {
            if (castOrConversionClauseOut.StartsWith("class "))
                castOrConversionClauseOut = castOrConversionClauseOut.Substring("class".Length + 1);
            else if (castOrConversionClauseOut.StartsWith("struct "))
                castOrConversionClauseOut = castOrConversionClauseOut.Substring("struct".Length + 1);
            else if (castOrConversionClauseOut.StartsWith("enum "))
                castOrConversionClauseOut = castOrConversionClauseOut.Substring("enum".Length + 1);
            else if (castOrConversionClauseOut.StartsWith("const "))
                castOrConversionClauseOut = castOrConversionClauseOut.Substring("const".Length + 1);
        }                

        // possOperandCase records that the group follows '(', ',', '=' or '?', where a cast sits
        // in operand position; the keyword checks on the operand further down are skipped in that
        // case.
        bool possOperandCase = false;
        char debugBeforeChar = '\0';
        if (openParen != 0)
        {
            debugBeforeChar = Constants.GetPreviousNonWhitespaceChar(workingOn, openParen - 1);
            switch (debugBeforeChar)
            {
                case '(':
                case ',':
                case '=':
                case '?':
                    possOperandCase = true;
                    break;
                case '>': //assume old-style lambda
                case ']': //probably contains arrow notation
                    return false;
                // After ')', the group is accepted only in C# sources and only when the previous
                // group follows 'Function' or 'Sub'; otherwise it is taken as part of a formula.
                case ')': //assume formulae
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                    {
                        int prev;
                        int prevOpenParen;
                        prev = workingOn.LastIndexOf(')', openParen);
                        prevOpenParen = Constants.GetPositionOpenSymbol(workingOn, prev, BracketType.Round);
                        if (prevOpenParen > -1)
                        {
                            string beforePrevParen = Constants.GetNamespaceAtEnd(workingOn.Substring(0, prevOpenParen));
                            if (beforePrevParen != "Function" && beforePrevParen != "Sub")
                                return false;
                        }
                        else
                            return false;
                    }
                    else
                        return false;                    
                    break;
                // After a name, the group is usually a call's argument list, as in 'Log(length)',
                // and is rejected. C# sources let it through after the LINQ words 'where', 'by',
                // 'equals' and 'group'. After a digit the group is also rejected.
                default:
                    if (Constants.IsValidNameLetter(debugBeforeChar)) //assume method, like GetLower(i) or Log(length)
                    {
                        string backwardsProbe = Constants.GetNamespaceAtEnd(workingOn.Substring(0, openParen));
                        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                        {
                            if (backwardsProbe.ToLower() != "where" && backwardsProbe.ToLower() != "by" && backwardsProbe.ToLower() != "equals" && backwardsProbe.ToLower() != "group")
                                return false;
                        }
                        else
                            return false;
                    }
                    else if (char.IsDigit(debugBeforeChar))
                        return false;
                    break;
            }
        }

        // The clause counts as a simple cast when it is one of these: a single name; a name with
        // trailing '*' or '&' in non-Java sources, where 'Char*' becomes 'String'; a name followed
        // by one bracket group that ends the clause; or a name followed by '<'. Anything else
        // returns false.
        string realClauseOut = Constants.GetNamespaceAtStart(castOrConversionClauseOut);
        string backToBackWithOneOneOffConversion = castOrConversionClauseOut.Replace(" ", "");
        bool simpleCast = false;
        if (castOrConversionClauseOut == realClauseOut)
            simpleCast = true;
        else
        {
            if (SettingsLanguagesAndKeywords.Language != CodeLanguage.JavaCode && backToBackWithOneOneOffConversion.TrimEnd(new char[]{'*', '&', ' '}) == realClauseOut)
            {
                if (writingVB && backToBackWithOneOneOffConversion == "Char*")
                    realClauseOut = "String";
                simpleCast = true;
                castOrConversionClauseOut = realClauseOut;
            }
            else if (backToBackWithOneOneOffConversion.StartsWith(realClauseOut + "["))
            {
                int bracks = castOrConversionClauseOut.IndexOf('[');
                int closeBrack = Constants.GetIndexCloseSymbol(castOrConversionClauseOut, bracks, BracketType.Square);
                if (closeBrack > -1 && closeBrack == castOrConversionClauseOut.Length - 1)
                    simpleCast = true;
            }
            else if (backToBackWithOneOneOffConversion.StartsWith(realClauseOut + "<"))
                simpleCast = true;
        }
    

        if (!simpleCast)
            return false;

        // Removes the space in ') &H', so a VB hex literal sits directly after the cast.
        Constants.ReplaceVariant(ref workingOn, ") &H", ")&H", true, true, false);

        // If ')' is followed by '.' and a digit, a '0' is inserted before the dot. '(double).5'
        // thus becomes '(double)0.5', and the operand reads as a number rather than a member.
        if (Constants.GetNextNonWhitespaceChar(workingOn, closeParen + 1) == '.')
        {
            int dotIndex = workingOn.IndexOf(".", closeParen);
            if (Char.IsDigit(workingOn[dotIndex + 1])) //a member will not start with a digit
                workingOn = workingOn.Insert(dotIndex, "0");
        }

        rawClauseToConvertOut = Constants.CPPGetNameAfterBinarySymbol(workingOn, closeParen, true, false);
        
        // No operand, or one starting with ' -', means the parentheses were not a cast.
        if (rawClauseToConvertOut.Length == 0 || rawClauseToConvertOut.StartsWith(" -"))
            return false;

        // Outside operand position, an operand starting with 'Where', or with a C# keyword other
        // than new, null, base and this, means the parentheses belong to a statement rather than a
        // cast.
        if (!possOperandCase)
        {
            string leftwardId = Constants.GetNamespaceAtStart(rawClauseToConvertOut);
            if (leftwardId == "Where") //Linq keyword
                return false;
            if (GlobalDictionary.IsCSharpKeyword(leftwardId) && leftwardId != "new" && leftwardId != "null" && leftwardId != "base" && leftwardId != "this")
                return false;
        }

        castOrImplicitCastStartIndex = closeParen;

        return true;
    }

    /// <summary>
    /// Maps a .NET conversion or parse call to the type keyword from DataTypeHelper, so
    /// 'System.Convert.ToInt32' and 'int.Parse' both give the Int keyword. Every 'System.' is
    /// removed first so that qualified and short forms match. Names not listed give an empty
    /// string.
    /// </summary>
    internal static string ChangeLambdaConversion(string conversion)
    {
        conversion = conversion.Replace("System.", "");
        switch (conversion)
        {
            case "Convert.ToInt32":
            case "Int32.Parse":
            case "int.Parse":
                return DataTypeHelper.GetTypeKeyword(DataType.Int);
            case "Convert.ToUInt32":
            case "UInt32.Parse":
            case "uint.Parse":
                return DataTypeHelper.GetTypeKeyword(DataType.UnsignedInt);
            case "Convert.ToInt64":
            case "Int64.Parse":
            case "long.Parse":
                return DataTypeHelper.GetTypeKeyword(DataType.Long);
            case "Convert.ToUInt64":
            case "UInt64.Parse":
            case "ulong.Parse":
                return DataTypeHelper.GetTypeKeyword(DataType.UnsignedLong);
            case "Convert.ToInt16":
            case "Int16.Parse":
            case "short.Parse":
                return DataTypeHelper.GetTypeKeyword(DataType.Short);
            case "Convert.ToUInt16":
            case "UInt16.Parse":
            case "ushort.Parse":
                return DataTypeHelper.GetTypeKeyword(DataType.UnsignedShort);
            case "Convert.ToBoolean":
            case "Boolean.Parse":
            case "bool.Parse":
                return DataTypeHelper.GetTypeKeyword(DataType.Boolean);
            case "Convert.ToString":
                return DataTypeHelper.GetTypeKeyword(DataType.String);
            case "Convert.ToDouble":
            case "Double.Parse":
            case "double.Parse":
                return DataTypeHelper.GetTypeKeyword(DataType.Double);
            case "Convert.ToSingle":
            case "Single.Parse":
            case "float.Parse":
                return DataTypeHelper.GetTypeKeyword(DataType.Float);
            case "Convert.ToChar":
            case "Char.Parse":
            case "char.Parse":
                return DataTypeHelper.GetTypeKeyword(DataType.Char);
            case "Convert.ToDateTime":
            case "DateTime.Parse":
                return DataTypeHelper.GetTypeKeyword(DataType.Date);
            case "Convert.ToByte":
            case "Byte.Parse":
            case "byte.Parse":
                return DataTypeHelper.GetTypeKeyword(DataType.Byte);
            case "Convert.ToSByte":
            case "SByte.Parse":
            case "sbyte.Parse":
                return DataTypeHelper.GetTypeKeyword(DataType.SByte);
            case "Convert.ToDecimal":
            case "Decimal.Parse":
            case "decimal.Parse":
                return DataTypeHelper.GetTypeKeyword(DataType.Decimal);
            default:
                return "";
        }
    }

    /// <summary>
    /// Works on the round group that opens at j, with backwardsCheckIndex marking where the
    /// expression before it starts. If the group is followed by '.', parentheses are added so the
    /// member access covers the whole expression, and the new span is reported. If the expression
    /// already sits inside a '(' whose ')' comes right after the group and is followed by '.', that
    /// outer pair is reported instead. The result is false when the group is unclosed, ends the
    /// text, or is not followed by '.'.
    /// </summary>
    internal static bool IsExtraneousPlacementOrImplicitCastCoveringPlacementPair(ref string workingOnRef, ref int backwardsCheckIndex, ref int j, out int extraneousCastStartIndex, out int extraneousCastEndIndex)
    {
        extraneousCastStartIndex = -1;
        extraneousCastEndIndex = -1;

        int endOfBraceBlockJ = Constants.GetPositionCloseSymbol(workingOnRef, j, BracketType.Round);        
        if (endOfBraceBlockJ == -1 || endOfBraceBlockJ == workingOnRef.Length - 1)
            return false;
        if (backwardsCheckIndex > 0 && Constants.GetPreviousNonWhitespaceChar(workingOnRef, backwardsCheckIndex - 1) == '(')
        {
            if (Constants.GetNextNonWhitespaceChar(workingOnRef, endOfBraceBlockJ + 1) == ')') //next is close paren, so handle remove outer block
            {
                int nextCloseParenThatTrackedPriorStatedClose = workingOnRef.IndexOf(')', endOfBraceBlockJ + 1);
                if (nextCloseParenThatTrackedPriorStatedClose < workingOnRef.Length - 1 && workingOnRef[nextCloseParenThatTrackedPriorStatedClose + 1] == '.')
                {
                    extraneousCastStartIndex = workingOnRef.LastIndexOf('(', backwardsCheckIndex - 1);
                    extraneousCastEndIndex = nextCloseParenThatTrackedPriorStatedClose;
                    return true;
                }
                return false; //don't work into it
            }
            if (workingOnRef[endOfBraceBlockJ + 1] == '.')
            {
                // ')' is inserted before '(' because inserting at the later index first leaves
                // backwardsCheckIndex valid. The '(' insert then shifts all later text by one, so
                // the caller's backwardsCheckIndex and j are bumped, and the end index is
                // endOfBraceBlockJ + 2 to account for both inserts.
                workingOnRef = workingOnRef.Insert(endOfBraceBlockJ, ")");
                workingOnRef = workingOnRef.Insert(backwardsCheckIndex, "(");
                extraneousCastStartIndex = workingOnRef.LastIndexOf('(', backwardsCheckIndex - 1);
                extraneousCastEndIndex = endOfBraceBlockJ + 2;

                backwardsCheckIndex += 1;
                j += 1;
                return true;
            }
            else
                return false; //don't work into it
        }
        // Same wrapping when there is no enclosing '('; the reported span starts at the inserted
        // '(' itself.
        if (workingOnRef[endOfBraceBlockJ + 1] == '.')
        {            
            workingOnRef = workingOnRef.Insert(endOfBraceBlockJ, ")");
            workingOnRef = workingOnRef.Insert(backwardsCheckIndex, "(");
            extraneousCastStartIndex = backwardsCheckIndex;
            extraneousCastEndIndex = endOfBraceBlockJ + 2;

            backwardsCheckIndex += 1;
            j += 1;
            return true;
        }
        else
            return false; //don't work into it
    }

    /// <summary>
    /// Removes spaces after a leading '#', repeating while the trimmed text starts with '# ': '#
    /// define X' becomes '# define X' and then '#define X'.
    /// </summary>
    internal static string RemoveExtraneousPrepStatements(string str)
    {
        while (str.TrimStart().StartsWith("# ", StringComparison.Ordinal))
            Constants.ReplaceVariant(ref str, "# ", "#", false, false, true);
        return str;
    }

    /// <summary>
    /// If the text from worked begins, after spaces, with the operator followed by '=', rewrites
    /// the compound assignment as a plain assignment with the given operand in front. For 'x |= y'
    /// with operator '|', operand 'flags' and worked 1, '|=' becomes '= flags | ', giving 'x =
    /// flags |  y'. The doubled space is then collapsed, giving 'x = flags | y'. Returns whether a
    /// rewrite happened.
    /// </summary>
    internal static bool ExtraMemberAccesVisibilityCheck(ref string outputPostSpacing, string oneOffConversionAfterDot, string bitwiseOnlyThatShouldHaveSpacingAroundAndBeforeAssignment, int worked)
    {
        if (outputPostSpacing.Substring(worked).TrimStart().StartsWith(bitwiseOnlyThatShouldHaveSpacingAroundAndBeforeAssignment + "=", StringComparison.Ordinal))
        {
            int bi = outputPostSpacing.IndexOf(bitwiseOnlyThatShouldHaveSpacingAroundAndBeforeAssignment, worked);
            Constants.ReplaceAt(ref outputPostSpacing, bi, bitwiseOnlyThatShouldHaveSpacingAroundAndBeforeAssignment.Length + 1, "= " + oneOffConversionAfterDot + " " + bitwiseOnlyThatShouldHaveSpacingAroundAndBeforeAssignment + " ");
            Constants.ReplaceVariant(ref outputPostSpacing, " " + bitwiseOnlyThatShouldHaveSpacingAroundAndBeforeAssignment + "  ", " " + bitwiseOnlyThatShouldHaveSpacingAroundAndBeforeAssignment + " ", false, false, true);                    
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rewrites a loop whose header ends in '.MoveNext()' ('-&gt;MoveNext()' in C++ sources) or
    /// '.end()' into hasNext()/next() style. This needs the iterator to be a known classic iterator
    /// with '&lt;...&gt;' template arguments. The header is changed, the body's references to the
    /// current element are rewritten, and increments of the iterator are removed.
    /// </summary>
    internal static void TryHandleIdentifierStatementEndingInDotNextOrDotEnd(ref string trimmed, List<string> lines, int start)
    {
        string dotReplacement;
        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
            dotReplacement = "->";
        else
            dotReplacement = ".";
        // Spaces are removed and closing parens trimmed before the ending is tested, so 'it ->
        // MoveNext ( )' still matches.
        string straightened = trimmed.Trim().Replace(" ", "");
        bool endIsNext = straightened.TrimEnd(new char[] { ')' }).EndsWith(dotReplacement + "MoveNext(", StringComparison.Ordinal);
        bool endIsEnd = false;
        if (endIsNext || endIsEnd || straightened.TrimEnd(new char[] { ')' }).EndsWith(".end("))
        {
            string MainIdent = "";
            // The iterator name is the name just before the last '.' or '->'. Otherwise it is the
            // first name after the first '(', when the line contains _g1739._g1813 followed by
            // '('.
            if (endIsNext || endIsEnd)
            {
                int dotto = trimmed.LastIndexOf(dotReplacement);                    
                MainIdent = Constants.GetNamespaceAtEnd(trimmed.Substring(0, dotto));                    
            }
            else
            {
                int endup = trimmed.IndexOf(_g1739._g1813);
                if (endup > -1)
                {
                    int forParen = endup + _g1739._g1813.Length;
                    if (Constants.GetNextNonWhitespaceChar(trimmed, forParen) == '(')
                    {
                        int openParen = trimmed.IndexOf('(');
                        MainIdent = Constants.GetNamespaceAtStart(trimmed.Substring(openParen + 1));                            
                    }
                }
            }
            if (MainIdent.Length > 0)
            {
                VariableInfo info = LangTrans.SymbolTable.GetPlainVariable(MainIdent);
                if (info != null && info.TypeInfo.IsClassicIterator)
                {
                    string returnStatement = MainIdent;
                    string typeClause = info.TypeInfo.TemplateArguments;
                    if (typeClause.StartsWith("<", StringComparison.Ordinal) && typeClause.EndsWith(">", StringComparison.Ordinal))
                    {
                        bool unrollIt = false;
                        int unrollStart = -1;
                        int unrollEnd = -1;
                        // In VB the body runs from the next line to the line before the matching
                        // bare 'Loop', counting nested 'Do While' loops. Lines such as 'Loop While
                        // x' do not close it, because only a line that equals LOOP after comment
                        // removal matches.
                        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                        {
                            int loopNesting = 1;
                            for (int k = start + 1; k < lines.Count; k++)
                            {
                                string candidate = lines[k].Trim();
                                if (Constants.StringStartsWithIgnoringCase(candidate, "do while"))
                                    loopNesting++;
                                else if (Constants.StringStartsWithIgnoringCase(candidate, "loop"))
                                {
                                    string candidateComment;
                                    ExtractComment(ref candidate, out candidateComment);
                                    if (candidate.Trim().ToUpper() == "LOOP")
                                    {
                                        if (loopNesting == 1)
                                        {
                                            unrollIt = true;
                                            unrollStart = start + 1;
                                            unrollEnd = k - 1;
                                            break;
                                        }
                                        loopNesting--;
                                        if (loopNesting == 0)
                                            break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // In brace languages the body is the block after the header, from the
                            // line after its '{' to the line before its closing brace.
                            int scopeStart;
                            if (LineBlockUtilities.IsFollowedByBlock(trimmed, lines, start) 
                                && LineBlockUtilities.FindLineInBlock(lines, "{", start + 1, true, false, out scopeStart, "", false))
                            {
                                unrollEnd = LineBlockUtilities.FindBlockEnd(lines, scopeStart) - 1;
                                if (unrollEnd > -1)
                                {
                                    unrollIt = true;
                                    unrollStart = scopeStart + 1;
                                }
                            }
                        }
                        if (unrollIt)
                        {
                            // Strips the angle brackets. Two template arguments with a C++ target
                            // mean a key/value pair, which later becomes a Map.Entry.
                            typeClause = typeClause.Substring(1, typeClause.Length - 2).Trim();
                            string[] types = Constants.SplitIgnoringNested(typeClause, ',');
                            bool unrolledSeparateVarStatementIsCPlus = SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode && types.Length == 2;
                            // A header of the form 'while(it != X.end())' is replaced entirely by
                            // _g1739._g1813 followed by '(it.hasNext())', keeping its indentation.
                            if (straightened.StartsWith("while(" + returnStatement + "!=") && straightened.EndsWith(".end())"))
                            {
                                trimmed = Constants.GetWhitespaceAtStartOfString(trimmed) + _g1739._g1813 + " (" + returnStatement + ".hasNext())";
                            }
                            Constants.ReplaceVariant(ref trimmed, "MoveNext()", "hasNext()", true, false, true);

                            // More than one reference to the current element in the body means
                            // next() cannot be substituted inline, because each next() call
                            // advances the iterator. Those references then all use one 'current'
                            // variable declared at the top of the body.
                            bool tooManyDistinctVectorIdentifiersSeenToUnrollCommon = TooManyDistinctVectorIdentifiersSeen(lines, unrollStart, unrollEnd, returnStatement, endIsNext, unrolledSeparateVarStatementIsCPlus);

                            VariableTransformationAlternatives(lines, unrollStart, unrollEnd, returnStatement, endIsNext, endIsEnd, unrolledSeparateVarStatementIsCPlus, tooManyDistinctVectorIdentifiersSeenToUnrollCommon, info);

                            if (tooManyDistinctVectorIdentifiersSeenToUnrollCommon)
                            {
                                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                                {
                                    if (typeClause.Contains("<"))
                                    {
                                        int angleStart = typeClause.IndexOf('<');
                                        int angleEnd = Constants.GetIndexCloseAngleBracket(typeClause, angleStart);
                                        if (angleEnd > -1)
                                        {
                                            Constants.ReplaceAt(ref typeClause, angleEnd, 1, ")");
                                            Constants.ReplaceAt(ref typeClause, angleStart, 1, "(Of ");
                                        }
                                    }
                                    // VB declaration of current; angle brackets in the element
                                    // type were switched to '(Of ...)' just above.
                                    lines.Insert(unrollStart, Constants.WriteFileDir + Tab + "Dim current As " + typeClause + " = " + returnStatement + ".next()");
                                }
                                else
                                {
                                    string coreDictionaryType;
                                    if (unrolledSeparateVarStatementIsCPlus)
                                        coreDictionaryType = "java.util.Map.Entry<" + typeClause + ">";
                                    else
                                        coreDictionaryType = typeClause;
                                    // For a key/value pair the variable is a java.util.Map.Entry
                                    // over the two types; otherwise it has the element type
                                    // itself.
                                    lines.Insert(unrollStart, Constants.WriteFileDir + Tab + coreDictionaryType + " current = " + returnStatement + ".next();");
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// For-loop counterpart of the rewrite above. For a three-part header whose condition ends in
    /// '.end()' and whose iterator is a known classic iterator, it rewrites 'it != X.end()' to
    /// 'it.hasNext()', drops an 'it++', '++it' or 'it += 1' increment, and transforms the body the
    /// same way.
    /// </summary>
    internal static void TryHandleIdentifierStatementEndingInDotNextOrDotEndForLoop(ref string trimmed, List<string> lines, int start, bool convertingForLoop)
    {
        int i = trimmed.IndexOf('(');
        string insideForParens = Constants.GetChildOrParentString(trimmed, i, BracketType.Round).Trim();
        if (insideForParens.Length == 0)
            return;
        string[] forEntries = Constants.SplitIgnoringNested(insideForParens, ';');
        // Anything other than exactly three parts separated by top-level ';' is left alone.
        if (forEntries.Length != 3)
            return;
        if (forEntries[1].Trim().EndsWith(".end()"))
        {
            string vectorName = Constants.GetVariableNameAtStart(forEntries[1].Trim());
            if (vectorName.Length == 0)
                return;
            VariableInfo info = LangTrans.SymbolTable.GetPlainVariable(vectorName);
            if (info != null && info.TypeInfo.IsClassicIterator)
            {
                string returnStatement = vectorName;                
                string typeClause = info.TypeInfo.TemplateArguments;
                if (typeClause.StartsWith("<", StringComparison.Ordinal) && typeClause.EndsWith(">", StringComparison.Ordinal))
                {
                    bool unrollIt = false;
                    int unrollStart = -1;
                    int unrollEnd = -1;

                    int scopeStart = -1;
                    if (LineBlockUtilities.IsFollowedByBlock(trimmed, lines, start)
                        && LineBlockUtilities.FindLineInBlock(lines, "{", start + 1, true, false, out scopeStart, "", false))
                    {
                        unrollEnd = LineBlockUtilities.FindBlockEnd(lines, scopeStart) - 1;
                        if (unrollEnd > -1)
                        {
                            unrollIt = true;
                            unrollStart = scopeStart + 1;
                        }
                    }
                    if (unrollIt)
                    {
                        bool isJava = SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode;
                        bool isCSharp = SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode;
                        typeClause = typeClause.Substring(1, typeClause.Length - 2).Trim();
                        string[] types = Constants.SplitIgnoringNested(typeClause, ',');
                        bool unrolledSeparateVarStatementIsCPlus = SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode && types.Length == 2;

                        bool altered = false;
                        string coreCompareOnIterator = forEntries[1].Trim().Replace(" ", "");
                        int neckt = coreCompareOnIterator.IndexOf("!=");
                        // Only a condition whose left side is exactly the iterator name and whose
                        // right side ends in '.end()' is rewritten.
                        if (neckt > -1 && coreCompareOnIterator.Substring(0, neckt).TrimEnd() == returnStatement)
                        {
                            string eitherEnd = Constants.CPPGetNameAfterBinarySymbol(coreCompareOnIterator, neckt + 1, true, false).Trim();
                            if (eitherEnd.EndsWith(".end()"))
                            {
                                forEntries[1] = returnStatement + ".hasNext()";
                                altered = true;
                            }
                        }
                        string endboss = forEntries[2].Trim().Replace(" ", "");
                        if (endboss == returnStatement + "++" || endboss == "++" + returnStatement || endboss == returnStatement + "+=1")
                        {
                            forEntries[2] = "";
                            altered = true;
                        }

                        if (altered)
                        {
                            // The header is rebuilt with _g1739._g1767 and the altered parts. When
                            // both the init and increment parts are empty, it is rebuilt again
                            // with _g1739._g1813 around the condition alone. For 'for (; it !=
                            // v.end(); it++)' that gives _g1739._g1813 followed by '
                            // (it.hasNext())'.
                            trimmed = Constants.GetWhitespaceAtStartOfString(trimmed) + _g1739._g1767 + " (" + forEntries[0].Trim() + "; " + forEntries[1].Trim() + "; " + forEntries[2].Trim() + ")";
                            i = trimmed.IndexOf('(');
                            insideForParens = Constants.GetChildOrParentString(trimmed, i, BracketType.Round).Trim();
                            forEntries = Constants.SplitIgnoringNested(insideForParens, ';');
                            if (forEntries[0].Trim().Length == 0 && forEntries[2].Length == 0)
                                trimmed = Constants.GetWhitespaceAtStartOfString(trimmed) + _g1739._g1813 + " (" + forEntries[1].Trim() + ")";
                        }

                        bool tooManyDistinctVectorIdentifiersSeenToUnrollCommon = TooManyDistinctVectorIdentifiersSeen(lines, unrollStart, unrollEnd, returnStatement, false, unrolledSeparateVarStatementIsCPlus);                        

                        // For C# sources '.Current' references are also rewritten, because
                        // isCSharp is passed in the endIsNext position.
                        VariableTransformationAlternatives(lines, unrollStart, unrollEnd, returnStatement, isCSharp, isJava, unrolledSeparateVarStatementIsCPlus, tooManyDistinctVectorIdentifiersSeenToUnrollCommon, info);

                        if (tooManyDistinctVectorIdentifiersSeenToUnrollCommon)
                        {
                            string coreDictionaryType;
                            if (unrolledSeparateVarStatementIsCPlus)
                                coreDictionaryType = "java.util.Map.Entry<" + typeClause + ">";
                            else
                                coreDictionaryType = typeClause;
                            lines.Insert(unrollStart, Constants.WriteFileDir + Tab + coreDictionaryType + " current = " + returnStatement + ".next();");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts references to the current element across all body lines, skipping lines that start
    /// with '//', and returns true as soon as the running total exceeds one. With endIsNext it
    /// counts 'it.Current' and 'it-&gt;Current'; otherwise it counts '*it', plus 'it-&gt;first' and
    /// 'it-&gt;second' for a C++ key/value pair. The count is not reset per line, so one reference
    /// on each of two lines is enough.
    /// </summary>
    private static bool TooManyDistinctVectorIdentifiersSeen(List<string> lines, int unrollStart, int unrollEnd, string returnStatement, bool endIsNext, bool unrolledSeparateVarStatementIsCPlus)
    {
        int potentialIdentifierUsageInstances = 0;
        for (int i = unrollStart; i <= unrollEnd; i++)
        {
            if (lines[i].TrimStart().StartsWith("//"))
                continue;
            if (endIsNext)
            {
                int valijo = -1;
                while ((valijo = Constants.IndexOfVariantFromLeftOperand(lines[i], returnStatement + ".Current", valijo + 1, false, true)) > -1)
                    potentialIdentifierUsageInstances++;
                while ((valijo = Constants.IndexOfVariantFromLeftOperand(lines[i], returnStatement + "->Current", valijo + 1, false, true)) > -1)
                    potentialIdentifierUsageInstances++;
            }
            else
            {
                if (unrolledSeparateVarStatementIsCPlus)
                {
                    int prevSpotFirst = -1;
                    while ((prevSpotFirst = Constants.IndexOfVariantFromLeftOperand(lines[i], returnStatement + "->first", prevSpotFirst + 1, false, true)) > -1)
                        potentialIdentifierUsageInstances++;
                    int prevSpotSecond = -1;
                    while ((prevSpotSecond = Constants.IndexOfVariantFromLeftOperand(lines[i], returnStatement + "->second", prevSpotSecond + 1, false, true)) > -1)
                        potentialIdentifierUsageInstances++;
                }
                int prevSpot = -1;
                while ((prevSpot = Constants.IndexOfVariantFromLeftOperand(lines[i], "*" + returnStatement, prevSpot + 1, false, true)) > -1)
                    potentialIdentifierUsageInstances++;
            }
            if (potentialIdentifierUsageInstances > 1)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Rewrites each body line, leaving lines that start with '//' alone. The trailing comment is
    /// set aside, references to the current element become either 'current' or 'it.next()', a bare
    /// iterator increment becomes the sentinel, and the comment is put back unless the line was
    /// dropped.
    /// </summary>
    private static void VariableTransformationAlternatives(List<string> lines, int unrollStart, int unrollEnd, string returnStatement, bool endIsNext, bool endIsEnd, bool unrolledSeparateVarStatementIsCPlus, bool tooManyDistinctVectorIdentifiersSeenToUnrollCommon, VariableInfo info)
    {
        for (int i = unrollStart; i <= unrollEnd; i++)
        {
            if (lines[i].TrimStart().StartsWith("//"))
                continue;
            string loopStatementMatched = lines[i];
            string afterSemi;
            ExtractComment(ref loopStatementMatched, out afterSemi);
            string potentialMatchChecker;
            if (tooManyDistinctVectorIdentifiersSeenToUnrollCommon)
                potentialMatchChecker = CurrentVariableName;
            else
                potentialMatchChecker = returnStatement + ".next()";
            if (endIsNext)
            {
                Constants.ReplaceVariantFromLeftOperand(ref loopStatementMatched, returnStatement + ".Current", potentialMatchChecker, true, false, true);
                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
                    Constants.ReplaceVariantFromLeftOperand(ref loopStatementMatched, returnStatement + "->Current", potentialMatchChecker, true, false, true);
            }
            // For key/value pairs, first and second map to getKey()/getValue() for Java sources
            // and to Key/Value otherwise. Longer patterns run before shorter ones ('(*it).first'
            // before '(*it)', 'it->first' before 'it->'), so a general replacement cannot consume
            // part of a specific one.
            if (unrolledSeparateVarStatementIsCPlus)
            {
                string compatKey;
                string compatValue;
                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                {
                    compatKey = "getKey()";
                    compatValue = "getValue()";
                }
                else
                {
                    compatKey = "Key";
                    compatValue = "Value";
                }

                Constants.ReplaceVariantFromLeftOperand(ref loopStatementMatched, "(*" + returnStatement + ").first", potentialMatchChecker + "." + compatKey, true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref loopStatementMatched, "(*" + returnStatement + ").second", potentialMatchChecker + "." + compatValue, true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref loopStatementMatched, "(*" + returnStatement + ")", potentialMatchChecker, true, false, true);

                Constants.ReplaceVariantFromLeftOperand(ref loopStatementMatched, returnStatement + "->first", potentialMatchChecker + "." + compatKey, true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref loopStatementMatched, returnStatement + "->second", potentialMatchChecker + "." + compatValue, true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref loopStatementMatched, returnStatement + "->", potentialMatchChecker, true, false, true);
            }
            // '*it' is replaced last, after every pattern that contains it.
            Constants.ReplaceVariantFromLeftOperand(ref loopStatementMatched, "*" + returnStatement, potentialMatchChecker, true, false, true);
            string straightenOutIted = loopStatementMatched.Trim().Replace(" ", "");
            // 'it++;', '++it;', 'it+=1;' and 'it=it+1;' (spaces ignored) are dropped, because
            // next() now advances the iterator.
            if (straightenOutIted == returnStatement + "++;" || straightenOutIted == "++" + returnStatement + ";" || straightenOutIted == returnStatement + "+=1;" || straightenOutIted == returnStatement + "=" + returnStatement + "+1;")
                loopStatementMatched = DorbevoIgnore;

            // The comment is reattached after ' //'.
            if (afterSemi.Length > 0 && loopStatementMatched != DorbevoIgnore)
                loopStatementMatched = loopStatementMatched + " //" + afterSemi;
            lines[i] = loopStatementMatched;
        }
    }
}
