/*
 * Holds persisted code-style switches and applies them to C-family source one line at a time, for
 * brace placement and for spacing around operators, keywords and grouping characters. Each bool
 * property calls TorbeLio on every get and set, under the constant keys below, and stores the
 * value as lowercase text. ApplyBraceStyle moves a lone "{" or a following else/catch/finally onto
 * the end of the current line through lineEnd, replaces the consumed lines with "ignore", and
 * calls AlignBraces to reindent the statement and its closing brace in the shared lines list.
 * ApplySpacing runs in a fixed order: keyword spacing, then unary operators, then grouping
 * padding, then binary operators. The two Show*Sample methods only write preview text into a
 * TextBox.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

internal static class StyleOptions
{
    /// <summary>
    /// Keys under which each option is read and written through TorbeLio. Changing a key's text
    /// makes the property look up a different entry.
    /// </summary>
    const string IndentBracesOption = "Indent Braces";
    const string OpeningBraceOption = "Opening Braces on Statement Line";
    const string SingleStatementBracesOption = "Include Braces on Single Statement Blocks";
    const string ElseCatchOption = "Place else and catch on same line as closing brace";
    const string PadParenthesesOption = "Pad parenthesis contents";
    const string PadBraceInitializersOption = "Pad brace initializers";
    const string PadBracketsOption = "Pad bracket contents";
    const string UnaryOperatorsOption = "Use spaces around unary operators";
    const string BinaryOperatorsOption = "Use spaces around binary operators";
    const string ControlFlowKeywordsOption = "Use spaces after control flow keywords";

    //bool conversion options 
    internal static bool IndentBraces {
		// Convert.ToBoolean accepts "true" or "false" in any letter case and throws
		// FormatException for any other text. The setter writes the lowercased form, which it
		// always accepts.
		get { return Convert.ToBoolean(TorbeLio.GetOptionValue(IndentBracesOption, "false")); }
        set { TorbeLio.SetOptionValue(IndentBracesOption, value.ToString().ToLower()); }
    }
    internal static bool OpeningBraceOnStatementLine
    {
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(OpeningBraceOption, "false")); }
        set { TorbeLio.SetOptionValue(OpeningBraceOption, value.ToString().ToLower()); }
    }
    internal static bool BracesOnSingleStatementBlocks
    {
        // Unlike the other brace options, this one passes "true" as the second argument to
        // GetOptionValue.
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(SingleStatementBracesOption, "true")); }
        set { TorbeLio.SetOptionValue(SingleStatementBracesOption, value.ToString().ToLower()); }
    }
    internal static bool ElseCatchOnClosingBraceLine
    {
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(ElseCatchOption, "false")); }
        set { TorbeLio.SetOptionValue(ElseCatchOption, value.ToString().ToLower()); }
    }


    /// <summary>
    /// Chooses one of four layouts from indentBraces and openingBraceOnStatementLine. The else flag
    /// appends " else {" when the brace sits on the statement line and " else" otherwise, which
    /// mirrors how ApplyBraceStyle joins the next "{" only under OpeningBraceOnStatementLine. It
    /// reads only its arguments, not the stored options.
    /// </summary>
    internal static void ShowBraceSample(bool indentBraces, bool openingBraceOnStatementLine, bool elseOnClosingBraceLine, TextBox sampleBox)
    {
        if (indentBraces)
        {
            if (openingBraceOnStatementLine)
            {
                sampleBox.Text = "if (test) {" + Constants.NewLineString + "    ..." + Constants.NewLineString + "    }" + (elseOnClosingBraceLine ? " else {" : "");
            }
            else
            {
                sampleBox.Text = "if (test)" + Constants.NewLineString + "    {" + Constants.NewLineString + "    ..." + Constants.NewLineString + "    }" + (elseOnClosingBraceLine ? " else" : "");
            }
        }
        else if (openingBraceOnStatementLine)
        {
            sampleBox.Text = "if (test) {" + Constants.NewLineString + "    ..." + Constants.NewLineString + "}" + (elseOnClosingBraceLine ? " else {" : "");
        }
        else
        {
            sampleBox.Text = "if (test)" + Constants.NewLineString + "{" + Constants.NewLineString + "    ..." + Constants.NewLineString + "}" + (elseOnClosingBraceLine ? " else" : "");
        }
    }

    /// <summary>
    /// Reindents a brace-delimited block to match its statement. For a lone "{" line the statement
    /// is the previous code line, skipping directives. When force is set on any other line, the
    /// line itself is treated as the statement. Only the closing line is written back into lines;
    /// the changed opening line reaches the caller through ref line.
    /// </summary>
    internal static void AlignBraces(ref string line, List<string> lines, int lineIndex, bool force)
    {
        // The first line has no earlier statement to align to, so it is left alone unless force is
        // set.
        if (lineIndex == 0 && !force)
        {
            return;
        }
        // Only a line that is exactly "{" after trimming counts. "{ // x" does not.
        bool isOpeningBraceLine = ((line.Trim() == "{") ? true : false);
        if (force || isOpeningBraceLine)
        {
            string indent;
            int statementIndex;
            if (isOpeningBraceLine)
            {
                statementIndex = DorbevoCommonForConvertCPlusToJava.PreviousCodeLineIndexSkippingDirectives(lines, lineIndex - 1);
                // No earlier code line, so there is nothing to take an indent from.
                if (statementIndex == -1)
                {
                    return;
                }
                indent = Constants.GetWhitespaceAtStartOfString(lines[statementIndex]);
            }
            else
            {
                // On the forced path lineIndent equals indent. With IndentBraces on, the statement
                // line therefore gains one Tab; with it off, the line is unchanged and only the
                // closing brace can move.
                statementIndex = lineIndex;
                indent = Constants.GetWhitespaceAtStartOfString(line);
            }
            string lineIndent = Constants.GetWhitespaceAtStartOfString(line);
            // The block end is searched from the statement line, not from the brace line. When no
            // end is found, neither line changes.
            int closingIndex = LineBlockUtilities.FindBlockEnd(lines, statementIndex);
            if (closingIndex > -1)
            {
                string closingIndent = Constants.GetWhitespaceAtStartOfString(lines[closingIndex]);
                if (IndentBraces)
                {
                    // Only whitespace lengths are compared, so a tab and a single space count as
                    // equal. For example, with indent "    " and line "    {", the line becomes
                    // Tab + "    {". With line "  {", it is rebuilt as "    " + Tab + "{".
                    if (lineIndent.Length == indent.Length)
                    {
                        line = DorbevoCommonForConvertCPlusToJava.Tab + line;
                    }
                    else
                    {
                        line = indent + DorbevoCommonForConvertCPlusToJava.Tab + line.TrimStart(new char[0]);
                    }
                    if (closingIndent.Length == indent.Length)
                    {
                        lines[closingIndex] = DorbevoCommonForConvertCPlusToJava.Tab + lines[closingIndex];
                    }
                    else
                    {
                        lines[closingIndex] = indent + DorbevoCommonForConvertCPlusToJava.Tab + lines[closingIndex].TrimStart(new char[0]);
                    }
                }
                else
                {
                    // Without IndentBraces, the brace and the closing line are pulled back to the
                    // statement's exact whitespace whenever their lengths differ.
                    if (lineIndent.Length != indent.Length)
                    {
                        line = indent + line.TrimStart(new char[0]);
                    }
                    if (closingIndent.Length != indent.Length)
                    {
                        lines[closingIndex] = indent + lines[closingIndex].TrimStart(new char[0]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites brace layout for one line. Text to place after the line is appended to lineEnd, and
    /// absorbed following lines are overwritten in lines with the placeholder "ignore", because
    /// their content now travels in lineEnd.
    /// </summary>
    internal static void ApplyBraceStyle(ref string line, List<string> lines, StringBuilder lineEnd, int lineIndex)
    {
        // Skips blank lines, preprocessor lines, line comments and lines starting with '['. The
        // Trim().Length check comes first, so the [0] index never runs on an empty string.
        if (line.Trim().Length == 0 || line.TrimStart(new char[0])[0] == '#' || line.TrimStart(new char[0]).StartsWith("//") || line.TrimStart(new char[0])[0] == '[')
        {
            return;
        }
        // Moves a following lone "{" up. AlignBraces runs with force first, so it can still find
        // the block end from this statement before the brace line is replaced.
        if (OpeningBraceOnStatementLine && lineIndex + 1 < lines.Count)
        {
            if (lines[lineIndex + 1].Trim() == "{")
            {
                AlignBraces(ref line, lines, lineIndex, true);
                lineEnd.Append(" {");
                lines[lineIndex + 1] = "ignore";
            }
        }
        if (ElseCatchOnClosingBraceLine)
        {
            // TrimStart removes only leading whitespace, so "}" followed by trailing spaces or a
            // comment does not match.
            if (line.TrimStart(new char[0]) == "}")
            {
                if (lineIndex + 1 < lines.Count)
                {
                    string nextLine = lines[lineIndex + 1].Trim();
                    // Accepts a bare else, catch or finally, or an "else if" or catch with a
                    // parenthesis. The whole trimmed next line is appended, condition included.
                    if (nextLine == "else" || nextLine.StartsWith("else if", StringComparison.Ordinal) ||
                        nextLine == "catch" || nextLine.StartsWith("catch (", StringComparison.Ordinal) ||
                        nextLine.StartsWith("catch(", StringComparison.Ordinal) || nextLine == "finally")
                    {
                        // For example, lines "}", "else", "{" with both options on give lineEnd "
                        // else {". The two following lines become "ignore".
                        lineEnd.Append(" " + nextLine);
                        lines[lineIndex + 1] = "ignore";
                        if (OpeningBraceOnStatementLine && lineIndex + 2 < lines.Count)
                        {
                            if (lines[lineIndex + 2].Trim() == "{")
                            {
                                lineEnd.Append(" {");
                                lines[lineIndex + 2] = "ignore";
                            }
                        }
                    }
                }
            }
        }
    }

    //bool conversion options
    internal static bool PadParentheses
    {
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(PadParenthesesOption, "false")); }
        set { TorbeLio.SetOptionValue(PadParenthesesOption, value.ToString().ToLower()); }
    }
    internal static bool PadBraceInitializers
    {
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(PadBraceInitializersOption, "false")); }
        set { TorbeLio.SetOptionValue(PadBraceInitializersOption, value.ToString().ToLower()); }
    }
    internal static bool PadBrackets
    {
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(PadBracketsOption, "false")); }
        set { TorbeLio.SetOptionValue(PadBracketsOption, value.ToString().ToLower()); }
    }
    internal static bool SpacesAroundUnaryOperators
    {
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(UnaryOperatorsOption, "false")); }
        set { TorbeLio.SetOptionValue(UnaryOperatorsOption, value.ToString().ToLower()); }
    }
    internal static bool SpacesAroundBinaryOperators
    {
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(BinaryOperatorsOption, "true")); }
        set { TorbeLio.SetOptionValue(BinaryOperatorsOption, value.ToString().ToLower()); }
    }
    internal static bool SpacesAfterControlFlowKeywords
    {
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(ControlFlowKeywordsOption, "true")); }
        set { TorbeLio.SetOptionValue(ControlFlowKeywordsOption, value.ToString().ToLower()); }
    }

    internal static void ShowSpacingSample(bool padParentheses, bool padBraceInitializers, bool padBrackets, bool unarySpaces, bool binarySpaces, bool keywordSpaces, TextBox sampleBox)
    {
        // A space after "=" before "~" is added only for unary spacing without binary spacing.
        // Unary and binary off gives "i=~i+variable[0];". Unary on with binary off gives "i= ~
        // i+variable[0];". Both on gives "i = ~ i + variable[0];".
        sampleBox.Text =
            "void SomeMethod(" + (padParentheses ? " " : "") + "int param" + (padParentheses ? " " : "") + ")" + Constants.NewLineString +
            "{" + Constants.NewLineString +
            "    int[] variable" + (binarySpaces ? " " : "") + "=" + (binarySpaces ? " " : "") + "{" + (padBraceInitializers ? " " : "") + "1, 2, 3" + (padBraceInitializers ? " " : "") + "};" + Constants.NewLineString +
            "    if" + (keywordSpaces ? " " : "") + "(" + (padParentheses ? " " : "") + "test" + (padParentheses ? " " : "") + ")" + Constants.NewLineString +
            "        i" + (binarySpaces ? " " : "") + "=" + (binarySpaces ? " " : "") + ((unarySpaces && !binarySpaces) ? " " : "") + "~" + (unarySpaces ? " " : "") + "i" + (binarySpaces ? " " : "") + "+" + (binarySpaces ? " " : "") + "variable[" + (padBrackets ? " " : "") + "0" + (padBrackets ? " " : "") + "];" + Constants.NewLineString +
            "}";
    }

    /// <summary>
    /// Applies every stored spacing option to one line in place. Options are read once per group,
    /// through the properties, at the point of use.
    /// </summary>
    internal static void ApplySpacing(ref string line)
    {
        // Same skip rule as ApplyBraceStyle: blank, '#', "//" and '[' lines are returned
        // untouched.
        if (line.Trim().Length == 0 || line.TrimStart(new char[0])[0] == '#' || line.TrimStart(new char[0]).StartsWith("//") || line.TrimStart(new char[0])[0] == '[')
        {
            return;
        }
        // Keyword spacing is only attempted on lines containing '(', since every pattern below
        // ends or starts with one.
        if (line.IndexOf('(') > -1)
        {
            // Adds a space between a control-flow keyword and its '('. Keywords common to the
            // three languages come first, then those of the language chosen below.
            if (SpacesAfterControlFlowKeywords)
            {
                Constants.ReplaceVariantFromLeftOperand(ref line, "if(", "if (", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "for(", "for (", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "while(", "while (", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "catch(", "catch (", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "switch(", "switch (", true, false, true);

                // These branches test the source Language, not TargetLanguage. For any other
                // language, only the shared keywords are handled.
                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                {
                    Constants.ReplaceVariantFromLeftOperand(ref line, "foreach(", "foreach (", true, false, true);
                    Constants.ReplaceVariantFromLeftOperand(ref line, "using(", "using (", true, false, true);
                    Constants.ReplaceVariantFromLeftOperand(ref line, "lock(", "lock (", true, false, true);
                }
                else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                {
                    Constants.ReplaceVariantFromLeftOperand(ref line, "try(", "try (", true, false, true);
                    Constants.ReplaceVariantFromLeftOperand(ref line, "synchronized(", "synchronized (", true, false, true);
                }
                else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
                {
                    Constants.ReplaceVariantFromLeftOperand(ref line, "for each(", "for each (", true, false, true);
                }
            }
            else
            {
                // Mirror of the branch above: removes the single space between each keyword and
                // '('.
                Constants.ReplaceVariantFromLeftOperand(ref line, "if (", "if(", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "for (", "for(", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "while (", "while(", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "catch (", "catch(", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "switch (", "switch(", true, false, true);

                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                {
                    Constants.ReplaceVariantFromLeftOperand(ref line, "foreach (", "foreach(", true, false, true);
                    Constants.ReplaceVariantFromLeftOperand(ref line, "using (", "using(", true, false, true);
                    Constants.ReplaceVariantFromLeftOperand(ref line, "lock (", "lock(", true, false, true);
                }
                else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                {
                    Constants.ReplaceVariantFromLeftOperand(ref line, "try (", "try(", true, false, true);
                    Constants.ReplaceVariantFromLeftOperand(ref line, "synchronized (", "synchronized(", true, false, true);
                }
                else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CPlusCode)
                {
                    Constants.ReplaceVariantFromLeftOperand(ref line, "for each (", "for each(", true, false, true);
                }
            }
        }

        // Unary operators are spaced before padding and binary spacing. FormatOperator is called
        // with isBinary false, so the unary-detection heuristics below are not applied to them.
        bool unarySpaces = SpacesAroundUnaryOperators;
        FormatOperator(ref line, "!", false, unarySpaces);
        FormatOperator(ref line, "~", false, unarySpaces);
        FormatOperator(ref line, "++", false, unarySpaces);
        FormatOperator(ref line, "--", false, unarySpaces);

        // Round, square and curly groups are padded or unpadded independently, each by its own
        // option.
        PadGroupingContents(ref line, '(', BracketType.Round, PadParentheses);
        PadGroupingContents(ref line, '[', BracketType.Square, PadBrackets);
        PadGroupingContents(ref line, '{', BracketType.Curly, PadBraceInitializers);

        bool binarySpaces = SpacesAroundBinaryOperators;
        // Single-character operators run before their compound forms. FormatOperator skips a
        // character whose neighbour makes it part of a longer operator, so for example "+=" is
        // only spaced by its own "+=" pass.
        FormatOperator(ref line, "*", true, binarySpaces);
        FormatOperator(ref line, "&", true, binarySpaces);
        FormatOperator(ref line, "^", true, binarySpaces);
        FormatOperator(ref line, "%", true, binarySpaces);
        FormatOperator(ref line, "+", true, binarySpaces);
        FormatOperator(ref line, "+=", true, binarySpaces);
        FormatOperator(ref line, "-", true, binarySpaces);
        FormatOperator(ref line, "-=", true, binarySpaces);
        FormatOperator(ref line, "*=", true, binarySpaces);
        FormatOperator(ref line, "/", true, binarySpaces);
        FormatOperator(ref line, "/=", true, binarySpaces);
        FormatOperator(ref line, "&&", true, binarySpaces);
        FormatOperator(ref line, "&=", true, binarySpaces);
        FormatOperator(ref line, "|", true, binarySpaces);
        FormatOperator(ref line, "||", true, binarySpaces);
        FormatOperator(ref line, "|=", true, binarySpaces);
        FormatOperator(ref line, ">", true, binarySpaces);
        FormatOperator(ref line, ">=", true, binarySpaces);
        FormatOperator(ref line, ">>", true, binarySpaces);
        FormatOperator(ref line, ">>=", true, binarySpaces);
        FormatOperator(ref line, "<", true, binarySpaces);
        FormatOperator(ref line, "<=", true, binarySpaces);
        FormatOperator(ref line, "<<", true, binarySpaces);
        FormatOperator(ref line, "<<=", true, binarySpaces);
        FormatOperator(ref line, "!=", true, binarySpaces);
        FormatOperator(ref line, "%=", true, binarySpaces);
        FormatOperator(ref line, "^=", true, binarySpaces);
        FormatOperator(ref line, "=", true, binarySpaces);
        // "==" comes after "=". The "=" pass skips both of its characters: the first because the
        // next character is '=', the second because the previous character is an operator
        // character.
        FormatOperator(ref line, "==", true, binarySpaces);
    }

    /// <summary>
    /// Adds or removes one space just inside each non-empty group opened by openingChar. Groups are
    /// visited left to right and include nested ones, because each search restarts one past the
    /// previous opening.
    /// </summary>
    static void PadGroupingContents(ref string line, char openingChar, BracketType groupingType, bool addSpaces)
    {
        int openIndex = -1, closeIndex;

        // A trimmed line shorter than three characters cannot hold an opener, content and closer.
        if (line.Trim().Length < 3)
        {
            return;
        }

        while ((openIndex = Constants.IndexOfVariant(line, openingChar, openIndex + 1, false)) > -1)
        {
            if (openIndex < line.Length - 1)
            { //skip if at end
                // An unmatched opener ends processing of the whole line, including later groups.
                closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, groupingType);
                if (closeIndex == -1)
                { //didn't find matching grouping character
                    return;
                }

                // Empty groups such as "()" or "( )" are left as they are.
                if (Constants.GetNextNonWhitespaceCharIndex(line, openIndex + 1) == closeIndex)
                { //next char is matching
                    continue;
                }

                if (addSpaces)
                {
                    // The closing side is edited first because it lies after openIndex, so
                    // inserting there keeps openIndex valid. For example, "f(a)" becomes "f(a )"
                    // and then "f( a )". A space or comma already beside the bracket suppresses
                    // the insert.
                    if (line[closeIndex - 1] != ' ' && line[closeIndex - 1] != ',')
                    {
                        line = line.Insert(closeIndex, " ");
                    }
                    if (line[openIndex + 1] != ' ' && line[openIndex + 1] != ',')
                    {
                        line = line.Insert(openIndex + 1, " ");
                    }
                }
                else
                {
                    // Removes at most one space on each side, again closing side first. "f(  a)"
                    // becomes "f( a)".
                    if (line[closeIndex - 1] == ' ')
                    {
                        line = line.Remove(closeIndex - 1, 1);
                    }
                    if (line[openIndex + 1] == ' ')
                    {
                        line = line.Remove(openIndex + 1, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds or removes spaces around each occurrence of op in line. Neighbour checks and heuristics
    /// skip occurrences that belong to a longer operator, an arrow, a unary use, a number's
    /// exponent or a template argument list.
    /// </summary>
    static void FormatOperator(ref string line, string op, bool isBinary, bool addSpaces)
    {
        char nextChar, previousChar;
        string before;
        int index = -1, length;
        char followingChar;
        string preceding;

        // The search must return an index above 0. An operator in column 0 ends the loop, which
        // also keeps line[index - 1] in range below.
        while (index < line.Length - 1 && (index = Constants.IndexOfVariant(line, op, index + 1, false, true)) > 0)
        {

            length = op.Length;
            // An operator at the very end of the line has no following character to inspect, so
            // the method stops.
            if (index + length - 1 == line.Length - 1)
            {
                return;
            }
            // A preceding operator character usually means op is the tail of a longer operator.
            // For "+", "-", "&", "|" and "<", only a doubled character skips.
            if (IsOperatorChar(line[index - 1]))
            {
                // "=" after any operator character is part of "+=", "==", "<=" and similar, which
                // have their own passes.
                if (op == "=")
                {
                    continue;
                }
                switch (op)
                {
                    case "+":
                        if (line[index - 1] == '+')
                        {
                            continue;
                        }
                        break;
                    case "-":
                        if (line[index - 1] == '-')
                        {
                            continue;
                        }
                        break;
                    case "&":
                        if (line[index - 1] == '&')
                        {
                            continue;
                        }
                        break;
                    case "|":
                        if (line[index - 1] == '|')
                        {
                            continue;
                        }
                        break;
                    case "<":
                        if (line[index - 1] == '<')
                        {
                            continue;
                        }
                        break;
                    case ">":
                        // ">" is skipped after '>', '=' or '-', leaving ">>", "=>" and "->"
                        // intact.
                        if (line[index - 1] == '>' || line[index - 1] == '=' || line[index - 1] == '-')
                        { //for '=>' and '->' etc
                            continue;
                        }
                        break;
                }
            }
            if (IsOperatorChar(line[index + length]))
            {
                // Skips op when it is followed by '=', and also for "=>", ">>>", "->", "&>" and
                // "*>".
                if (line[index + length] == '=' || op == "=" && line[index + length] == '>' ||
                    op == ">>" && line[index + length] == '>' || op == "-" && line[index + length] == '>' ||
                    (op == "&" || op == "*") && line[index + length] == '>')
                {
                    continue;
                }
                switch (op)
                {
                    case "+":
                        if (line[index + length] == '+')
                        {
                            continue;
                        }
                        break;
                    case "-":
                        if (line[index + length] == '-')
                        {
                            continue;
                        }
                        break;
                    case "&":
                        if (line[index + length] == '&')
                        {
                            continue;
                        }
                        break;
                    case "|":
                        if (line[index + length] == '|')
                        {
                            continue;
                        }
                        break;
                    case "<":
                        if (line[index + length] == '<')
                        {
                            continue;
                        }
                        break;
                    case ">":
                        if (line[index + length] == '>')
                        {
                            continue;
                        }
                        break;
                }
            }

            // Heuristics to tell a binary use from a unary one, such as "-x" or "*p". They apply
            // only to calls with isBinary true.
            if (isBinary)
            {
                nextChar = Constants.GetNextNonWhitespaceChar(line, index + length);

                // An operator right before a closing bracket or comma, as in "(int*)" or "T&,", is
                // not treated as binary.
                switch (nextChar)
                {
                    case ')':
                        continue;
                    case ']':
                        continue;
                    case '}':
                        continue;
                    case ',':
                        continue;
                }

                previousChar = Constants.GetPreviousNonWhitespaceChar(line, index - 1);

                // After an opener, comma or colon the operator starts an operand, as in "f(a,
                // -b)", so it is left alone.
                switch (previousChar)
                {
                    case '(':
                        continue;
                    case '[':
                        continue;
                    case '{':
                        continue;
                    case ',':
                        continue;
                    case ':':
                        continue;
                }
                // Also skips after '.' or another operator character.
                if (previousChar == '.' || IsOperatorChar(previousChar) ||
                    ((op == "-" || op == "+") && ((previousChar == 'e' || previousChar == 'E') && Char.IsDigit(line[index + 1]))))
                {
                    continue; //part of floating point number. No differentiating 1e-10 from 1a - 10
                }

                //prevent unary operation being formatted as binary
                before = line.Substring(0, index).Trim();
                // At the start of the line, or right after the word return as in "return -x", the
                // operator must be unary.
                if (before.Length == 0 || Constants.GetNamespaceAtEnd(before) == "return")
                { //must be unary
                    continue;
                }
            }

            // "<" or "<<" with a matching close angle found by GetIndexCloseAngleBracket, or ">"
            // or ">>" with a matching open angle, is treated as a template argument list and not
            // spaced.
            if (op == "<" || op == "<<")
            {
                if (Constants.GetIndexCloseAngleBracket(line, index) > -1)
                {
                    continue; //it's part of a template's parameters, don't modify
                }
            }
            else if (op == ">" || op == ">>")
            {
                if (Constants.GetPositionOpenSymbol(line, index, BracketType.Angle) > -1)
                {
                    continue; //it's part of a template's parameters, don't modify
                }
            }

            if (addSpaces)
            {
                // The space after is inserted first so index still points at op. Inserting before
                // then shifts op one place right, which index++ follows.
                if (line[index + length] != ' ')
                {
                    line = line.Insert(index + length, " ");
                }
                if (line[index - 1] != ' ')
                {
                    line = line.Insert(index, " ");
                    index++;
                }
            }
            else
            {
                if (line[index + length] == ' ')
                {
                    // For "++" or "--", the space is kept when the next non-blank character is an
                    // operator character. Removing it would join two operators, as in "i++ + j"
                    // becoming "i+++ j".
                    if (op == "++" || op == "--")
                    {
                        followingChar = Constants.GetNextNonWhitespaceChar(line, index + length);
                        if (IsOperatorChar(followingChar))
                        {
                            continue;
                        }
                    }
                    line = line.Remove(index + length, 1);
                }
                if (line[index - 1] == ' ')
                {
                    // The space before is kept when the character ahead of it is ',', ';' or an
                    // operator character. It is also kept when the text before is only whitespace,
                    // ends with the word return, or ends with "operator". Otherwise one space is
                    // removed and index moves back with op.
                    if (index - 2 <= -1 || (line[index - 2] != ',' && line[index - 2] != ';' && !IsOperatorChar(line[index - 2])))
                    {
                        preceding = line.Substring(0, index).Trim();
                        if (preceding.Length > 0 && Constants.GetNamespaceAtEnd(preceding) != "return" && !preceding.EndsWith("operator"))
                        {
                            line = line.Remove(index - 1, 1); //remove space
                            index--;
                        }
                    }

                }
            }
            // The continue paths skip this step, so after a skipped match the search restarts at
            // index + 1.
            index += length - 1; //minus one because the next search starts one past the index
        }
    }

    /// <summary>
    /// True for thirteen characters: ! % &amp; * + - / &lt; = &gt; ^ | ~. '.', ':' and '?' are not
    /// included.
    /// </summary>
    static bool IsOperatorChar(char character)
    {
        switch (character)
        {
            case '!':
                return true;
            case '%':
                return true;
            case '&':
                return true;
            case '*':
                return true;
            case '+':
                return true;
            case '-':
                return true;
            case '/':
                return true;
            case '<':
                return true;
            case '=':
                return true;
            case '>':
                return true;
            case '^':
                return true;
            case '|':
                return true;
            case '~':
                return true;
        }
        return false;
    }

}
