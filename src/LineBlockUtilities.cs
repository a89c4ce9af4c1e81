/// <summary>
/// Line-list helpers for a source-code converter. Most methods take the program as a
/// List&lt;string&gt; of lines plus an index, and either scan forward while counting brace depth or
/// rewrite lines in place. A dropped line is overwritten with the text "ignore" instead of being
/// removed, so indexes that callers hold for other lines stay valid. Depth is counted per line
/// after the trailing comment is split off and comment-only or blank lines are skipped: a trimmed
/// line that is "{" or ends with "{" opens a level, even if it begins with "}", and a line starting
/// with "}" closes one. Other helpers split for-loop headers, strip attributes and generic
/// arguments, find expression bounds inside one line, and rework #if/#elif/#else/#endif sections.
/// Several branches read SettingsLanguagesAndKeywords.Language or TargetLanguage, so those settings
/// must hold the current languages before any call.
/// </summary>
internal static class LineBlockUtilities
{
    /// <summary>
    /// Fixed "//" prefix, used where the raw source is scanned. Elsewhere the file uses
    /// SettingsLanguagesAndKeywords.LanguageCommentPrefix, which follows the current language.
    /// </summary>
    private const string CommentPrefix = "//";
    /// <summary>
    /// Placeholder text that AppendElseBlock writes after LanguageCommentPrefix on an inserted
    /// line, where the closing line of the new else block belongs.
    /// </summary>
    internal const string TempClosingBrace = "temp_closing_brace";
    /// <summary>
    /// The same text, preceded by "//", is written as a literal by KeepDefinedSymbolSection and
    /// RemoveCopyWithoutConversionMarker to tag lines that are copied without conversion.
    /// </summary>
    private const string CopyWithoutConversionMarker = "DorbevoCopyWithoutConversion";
    internal const string ContinueCodeAfterCommentMarker = "//Dorbevo continue code after comment";
    /// <summary>
    /// ExtractPreserveMarkers checks for this marker at the start of a line (a preserved line) and
    /// in the middle of a line (text after it is split off).
    /// </summary>
    internal const string MultilinePreserveMarker = "//Dorbevo multiline preserve";
    /// <summary>
    /// The ten decimal digits. NormalizeSpacing searches for each one followed by '.' to find
    /// number literals that end in a bare dot.
    /// </summary>
    private static readonly System.Collections.Generic.List<char> Digits = new System.Collections.Generic.List<char>()
            {
                '0',
                '1',
                '2',
                '3',
                '4',
                '5',
                '6',
                '7',
                '8',
                '9',
            };
    internal static void SplitCodeAfterBlockComments(System.Collections.Generic.List<string> lines)
    {
        int index = -1;
        while (index < lines.Count - 1)
        {
            index++;
            int commentEnd = Constants.IndexOfVariant(lines[index].TrimEnd(new char[] { }), "*/", 0, false, true);
            if (commentEnd > -1 && !lines[index].TrimStart(new char[] { }).StartsWith(CommentPrefix, System.StringComparison.Ordinal) && commentEnd < lines[index].TrimEnd(new char[] { }).Length - 2 && lines[index][commentEnd + 2] != '/')
            {
                lines.Insert(index + 1, lines[index].Substring(commentEnd + 2));
                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                {
                    lines[index] = lines[index].Substring(0, commentEnd + 2);
                }
                else
                {
                    lines[index] = lines[index].Substring(0, commentEnd) + "//Dorbevo continue code after comment*/";
                }
            }
        }
    }
    /// <summary>
    /// Runs StringReplacements.ApplyPreConversion over every non-empty line. The line is written
    /// back only when the call returns true, so lines the helper reports as unchanged keep their
    /// original string.
    /// </summary>
    internal static void AdjustLines(System.Collections.Generic.List<string> lines)
    {
        int index = -1;
        while (index < lines.Count - 1)
        {
            index++;
            string line = lines[index];
            if (line.Length > 0 && StringReplacements.ApplyPreConversion(ref line))
            {
                lines[index] = line;
            }
        }
    }
    /// <summary>
    /// Handles an initializer whose opening brace sits at openBraceIndex in line (the text of
    /// lines[lineIndex]) and whose closing brace is on a later line. Following code lines, without
    /// their comments, are appended to joined until a '}' closes that brace. There are two
    /// outcomes. A long initializer can be rewritten into marker form: line gets a start marker,
    /// each body line becomes a body-marker statement, and the closing line becomes a comment; this
    /// returns false with isFracturedInitializer true. Otherwise, when no '#' directive was met,
    /// the whole initializer is joined onto lineIndex and true is returned. False is also returned
    /// when the brace never closes or a directive blocks joining.
    /// </summary>
    internal static bool JoinFracturedBraceInitializer(ref string line, System.Collections.Generic.List<string> lines, ref int lineIndex, int openBraceIndex, bool allowFracturedInitializer, out bool isFracturedInitializer)
    {
        isFracturedInitializer = false;
        System.Text.StringBuilder joined = new System.Text.StringBuilder(line);
        bool containsDirective = false;
        // nextIndex walks the remaining lines. Comment-only lines and lines already set to
        // "ignore" are skipped and add nothing to joined.
        for (int nextIndex = lineIndex + 1; nextIndex < lines.Count; nextIndex++)
        {
            string nextLine = lines[nextIndex].Trim();
            if (!nextLine.StartsWith(CommentPrefix, System.StringComparison.Ordinal) && !(nextLine == "ignore"))
            {
                // A directive inside the initializer blocks the one-line join below. In marker
                // form, directive lines are left untouched.
                if (nextLine.StartsWith("#", System.StringComparison.Ordinal))
                {
                    containsDirective = true;
                }
                string comment;
                // The trailing comment is split off and dropped from the joined text, since joined
                // becomes a single line that could not carry a comment in its middle.
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref nextLine, out comment);
                // A space separates each appended line, so "{1," followed by "2}" becomes "{1,
                // 2}".
                joined.Append(" " + nextLine);
                if (nextLine.IndexOf('}') > -1)
                {
                    int braceIndex = -1;
                    // Every '}' on the line is tried in turn, starting just after the previous
                    // one.
                    while ((braceIndex = nextLine.IndexOf('}', braceIndex + 1)) > -1)
                    {
                        // A '}' counts only if it is at column 0 or has no opening '{' earlier on
                        // the same line. Such a brace closes something opened on an earlier line.
                        if (braceIndex == 0 || Constants.GetPositionOpenSymbol(nextLine, braceIndex, BracketType.Curly) == -1)
                        {
                            // The question is whether the original brace is now closed in the
                            // accumulated text. joined begins with line, so openBraceIndex is
                            // still a valid position in it.
                            if (Constants.GetPositionCloseSymbol(joined.ToString(), openBraceIndex, BracketType.Curly) > -1)
                            {
                                // Marker form needs more than ten lines between the header and the
                                // closing line. With lineIndex 5, a closing line at index 16
                                // qualifies and one at index 15 does not.
                                if (allowFracturedInitializer && nextIndex > lineIndex + 10)
                                {
                                    // Lines starting with "static " are excluded from marker form,
                                    // except those starting with "static const ".
                                    if (!line.TrimStart(new char[] { }).StartsWith("static ") || line.TrimStart(new char[] { }).StartsWith("static const "))
                                    {
                                        // The closing line's trimmed text must end in "}", "};" or
                                        // "} ;" for marker form.
                                        if (lines[nextIndex].TrimEnd(new char[] { }).EndsWith("}") || lines[nextIndex].Trim() == "};" || lines[nextIndex].Trim() == "} ;" || lines[nextIndex].TrimEnd(new char[] { }).EndsWith("};") || lines[nextIndex].TrimEnd(new char[] { }).EndsWith("} ;"))
                                        {
                                            bool canFracture = true;
                                            // A closing line that ends in a bare "}" is accepted
                                            // only if the very next line is exactly ";". That ";"
                                            // line becomes "ignore" and the semicolon is moved
                                            // onto the closing line. Any other following line
                                            // rules out marker form.
                                            if (lines[nextIndex].TrimEnd(new char[] { }).EndsWith("}"))
                                            {
                                                if (lines[nextIndex + 1].Trim() == ";")
                                                {
                                                    lines[nextIndex + 1] = "ignore";
                                                    lines[nextIndex] = lines[nextIndex] + ";";
                                                }
                                                else
                                                {
                                                    canFracture = false;
                                                }
                                            }
                                            if (canFracture)
                                            {
                                                // A closing line that carries data before the brace
                                                // is split. "  3, 4 };" keeps "  3, 4" as a body
                                                // line, and a separate "};" line is inserted after
                                                // it. nextIndex then moves onto the inserted line,
                                                // so the body loops below include the data line.
                                                if (lines[nextIndex].Trim() != "};" && lines[nextIndex].Trim() != "} ;")
                                                {
                                                    int closeIndex = lines[nextIndex].LastIndexOf('}');
                                                    lines[nextIndex] = lines[nextIndex].Substring(0, closeIndex).TrimEnd(new char[] { });
                                                    lines.Insert(nextIndex + 1, "};");
                                                    nextIndex++;
                                                }
                                                // Checks the body lines before changing any of them.
                                                // Blank lines, directive lines (when a directive was
                                                // seen) and comment lines are skipped. Only body
                                                // lines whose trimmed text begins with "{" are
                                                // examined further.
                                                for (int bodyIndex = lineIndex + 1; bodyIndex < nextIndex; bodyIndex++)
                                                {
                                                    string bodyLine = lines[bodyIndex].TrimEnd(new char[] { });
                                                    if (bodyLine.TrimStart(new char[] { }).Length != 0)
                                                    {
                                                        if (!containsDirective || !bodyLine.TrimStart(new char[] { }).StartsWith("#"))
                                                        {
                                                            if (!bodyLine.TrimStart(new char[] { }).StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix))
                                                            {
                                                                string bodyComment;
                                                                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref bodyLine, out bodyComment);
                                                                // For a row of nested groups, each "{" must close on
                                                                // the same line. After a closing '}', a comma may
                                                                // only be followed by another "{" or end the line.
                                                                // "{1, 2}, {3, 4}," passes, while "{1, 2}, 5" sets
                                                                // canFracture to false.
                                                                if (bodyLine.TrimStart(new char[] { }).StartsWith("{"))
                                                                {
                                                                    int searchStart = -1;
                                                                    while (true)
                                                                    {
                                                                        int openIndex = bodyLine.IndexOf('{', searchStart + 1);
                                                                        if (openIndex == -1)
                                                                        {
                                                                            break;
                                                                        }
                                                                        int closeBraceIndex = Constants.GetPositionCloseSymbol(bodyLine, openIndex, BracketType.Curly);
                                                                        if (closeBraceIndex == -1)
                                                                        {
                                                                            canFracture = false;
                                                                            break;
                                                                        }
                                                                        // A group that closes at the last character of the
                                                                        // line ends the check for that row.
                                                                        if (closeBraceIndex >= bodyLine.Length - 1)
                                                                        {
                                                                            break;
                                                                        }
                                                                        if (Constants.GetNextNonWhitespaceChar(bodyLine, closeBraceIndex + 1) == ',')
                                                                        {
                                                                            int commaIndex = bodyLine.IndexOf(',', closeBraceIndex + 1);
                                                                            if (commaIndex < bodyLine.Length - 1 && Constants.GetNextNonWhitespaceChar(bodyLine, commaIndex + 1) != '{')
                                                                            {
                                                                                canFracture = false;
                                                                                break;
                                                                            }
                                                                            // The next '{' is searched for after this group's
                                                                            // closing brace, so groups separated by commas are
                                                                            // checked one after another.
                                                                            searchStart = closeBraceIndex;
                                                                        }
                                                                    }
                                                                    // The first failing row ends the body loop;
                                                                    // canFracture then stays false for the rewrite step.
                                                                    if (!canFracture)
                                                                    {
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                if (canFracture)
                                                {
                                                    // Only the ref parameter line gets the start marker
                                                    // and " };"; lines[lineIndex] is left for the caller
                                                    // to update from line.
                                                    line = line + "$DorbevoFracturedBraceInitializerStart };";
                                                    isFracturedInitializer = true;
                                                    for (int initIndex = lineIndex + 1; initIndex < nextIndex; initIndex++)
                                                    {
                                                        string initLine = lines[initIndex].TrimEnd(new char[] { });
                                                        if (initLine.TrimStart(new char[] { }).Length != 0)
                                                        {
                                                            if (!containsDirective || !initLine.TrimStart(new char[] { }).StartsWith("#"))
                                                            {
                                                                if (!initLine.TrimStart(new char[] { }).StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix))
                                                                {
                                                                    string initComment;
                                                                    DorbevoCommonForConvertCPlusToJava.ExtractComment(ref initLine, out initComment);
                                                                    // Each body line keeps its indentation and becomes
                                                                    // "<indent><body marker> = <text>;", so "    1, 2,"
                                                                    // becomes a body-marker statement ending in "1,
                                                                    // 2,;". Any comment that was split off is appended
                                                                    // again after LanguageCommentPrefix.
                                                                    lines[initIndex] = Constants.GetWhitespaceAtStartOfString(initLine) + "$DorbevoFracturedBraceInitializerBody = " + initLine.TrimStart(new char[] { }) + ";";
                                                                    if (initComment.Length > 0)
                                                                    {
                                                                        lines[initIndex] += " " + SettingsLanguagesAndKeywords.LanguageCommentPrefix + initComment;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // The closing line becomes a comment holding the
                                                    // close marker, at the closing line's indentation.
                                                    lines[nextIndex] = Constants.GetWhitespaceAtStartOfString(lines[nextIndex]) + SettingsLanguagesAndKeywords.LanguageCommentPrefix + "$DorbevoFracturedBraceInitializerClose";
                                                    // Returns false even though lines changed. Callers
                                                    // can tell this outcome apart through
                                                    // isFracturedInitializer.
                                                    return false;
                                                }
                                            }
                                        }
                                    }
                                }
                                // The plain join is only done when no directive line was met;
                                // otherwise the loop keeps looking for a later brace.
                                if (!containsDirective)
                                {
                                    // Every line from lineIndex + 1 through the closing line
                                    // becomes "ignore", including comment-only lines in between,
                                    // so their comments are lost.
                                    for (int ignoreIndex = lineIndex + 1; ignoreIndex <= nextIndex; ignoreIndex++)
                                    {
                                        lines[ignoreIndex] = "ignore";
                                    }
                                    lines[lineIndex] = joined.ToString();
                                    // Decrementing the caller's index means that the caller's loop
                                    // increment lands on the joined line again, so it is processed
                                    // in its new one-line form.
                                    lineIndex = lineIndex - 1;
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Reached when the list ends without the brace closing, or only with directives in the
        // way.
        return false;
    }
    /// <summary>
    /// Comments out line, then every following line up to the end of the statement it governs. If
    /// the first code line after startIndex opens a brace, the lines are commented out through the
    /// line that brings depth back to 0. If it is a plain statement, only that line is commented
    /// out. For "if (x)", "{", "a();", "}", all four lines are commented out. Blank and comment
    /// lines met along the way are also passed through CommentOut.
    /// </summary>
    internal static void TransformBlockLines(ref string line, System.Collections.Generic.List<string> lines, int startIndex)
    {
        int depth = 0;
        line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
        for (int index = startIndex + 1; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (!trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, System.StringComparison.Ordinal) && trimmed.Length > 0)
            {
                string comment;
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref trimmed, out comment);
                if (trimmed == "{" || trimmed.EndsWith("{", System.StringComparison.Ordinal))
                {
                    depth++;
                }
                else if (StartsWithClosingBrace(trimmed))
                {
                    depth--;
                    // This is the brace that closes the block opened first, so the scan ends here.
                    if (depth == 0)
                    {
                        lines[index] = DorbevoCommonForConvertCPlusToJava.CommentOut(lines[index]);
                        return;
                    }
                }
                else if (depth == 0)
                {
                    lines[index] = DorbevoCommonForConvertCPlusToJava.CommentOut(lines[index]);
                    return;
                }
            }
            // Lines inside the block, and comment or blank lines, reach this line and are
            // commented out before moving on.
            lines[index] = DorbevoCommonForConvertCPlusToJava.CommentOut(lines[index]);
        }
    }
    /// <summary>
    /// Same walk as the overload above, but it begins at startIndex itself and has no separate
    /// header line. If lines[startIndex] is a plain statement, only that line is commented out. If
    /// it opens a brace, the lines through the matching closing line are commented out.
    /// </summary>
    internal static void TransformBlockLines(System.Collections.Generic.List<string> lines, int startIndex)
    {
        int depth = 0;
        for (int index = startIndex; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (!trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, System.StringComparison.Ordinal) && trimmed.Length > 0)
            {
                string comment;
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref trimmed, out comment);
                if (trimmed == "{" || trimmed.EndsWith("{", System.StringComparison.Ordinal))
                {
                    depth++;
                }
                else if (StartsWithClosingBrace(trimmed))
                {
                    depth--;
                    if (depth == 0)
                    {
                        lines[index] = DorbevoCommonForConvertCPlusToJava.CommentOut(lines[index]);
                        return;
                    }
                }
                else if (depth == 0)
                {
                    lines[index] = DorbevoCommonForConvertCPlusToJava.CommentOut(lines[index]);
                    return;
                }
            }
            lines[index] = DorbevoCommonForConvertCPlusToJava.CommentOut(lines[index]);
        }
    }
    /// <summary>
    /// Removes the first '[' ... ']' group from line, together with the whitespace after it:
    /// "[Obsolete] void F()" becomes "void F()". The line must contain '['. The callers in this
    /// file check this by calling it only when the trimmed line starts with "[".
    /// </summary>
    internal static void RemoveAttribute(ref string line)
    {
        int openIndex = line.IndexOf('[');
        int closeIndex = Constants.GetIndexCloseSymbol(line, openIndex, BracketType.Square);
        line = line.Substring(0, openIndex) + line.Substring(closeIndex + 1).TrimStart(new char[] { });
    }
    /// <summary>
    /// Also returns the attribute text between the outer brackets, without the closing bracket's
    /// trailing spaces.
    /// </summary>
    internal static void RemoveAttribute(ref string line, out string attributeContent)
    {
        int openIndex = line.IndexOf('[');
        int closeIndex = Constants.GetIndexCloseSymbol(line, openIndex, BracketType.Square);
        attributeContent = line.Substring(openIndex + 1, closeIndex - openIndex - 1).TrimEnd(new char[] { });
        // Inside the captured text, "][" and "] [" become ", ". A trailing comma is then dropped,
        // so "A, B," ends as "A, B".
        Constants.ReplaceVariant(ref attributeContent, "][", ", ", true);
        Constants.ReplaceVariant(ref attributeContent, "] [", ", ", true);
        if (attributeContent.EndsWith(","))
        {
            attributeContent = attributeContent.Substring(0, attributeContent.Length - 1).TrimEnd(new char[] { });
        }
        line = line.Substring(0, openIndex) + line.Substring(closeIndex + 1).TrimStart(new char[] { });
    }
    /// <summary>
    /// Returns the index of the ']' that closes the '[' at openIndex. When dimensionCount is above
    /// zero, up to that many further groups that follow with no gap are consumed as well. In
    /// "a[i][j][k]" with openIndex 1: dimensionCount 0 returns 3, and dimensionCount 1 returns 6,
    /// the ']' after j. Returns -1 for openIndex -1 or when a bracket does not close. The result
    /// stops at the last group present if fewer follow.
    /// </summary>
    internal static int FindArrayIndexEnd(string text, int openIndex, int dimensionCount)
    {
        if (openIndex == -1)
        {
            return -1;
        }
        int closeIndex = Constants.GetPositionCloseSymbol(text, openIndex, BracketType.Square);
        int count = 0;
        bool searching = true;
        while (searching)
        {
            if (closeIndex == -1)
            {
                return -1;
            }
            // A group at the very end of the text, or one followed by anything other than '[',
            // ends the walk at the current closing bracket.
            if (text.Length > closeIndex + 1)
            {
                if (text.Substring(closeIndex + 1, 1) == "[")
                {
                    // With dimensionCount 0 a following group is not consumed, so only the first
                    // group's closer is returned.
                    if (dimensionCount == 0)
                    {
                        searching = false;
                    }
                    else
                    {
                        // The next group starts at closeIndex + 1. Its closer becomes the new
                        // result, and count tracks how many extra groups have been consumed.
                        closeIndex = Constants.GetPositionCloseSymbol(text, closeIndex + 1, BracketType.Square);
                        count++;
                        if (count == dimensionCount)
                        {
                            searching = false;
                        }
                    }
                }
                else
                {
                    searching = false;
                }
            }
            else
            {
                searching = false;
            }
        }
        return closeIndex;
    }
    /// <summary>
    /// Tells whether a header line is followed by a brace block and reports where that brace is. A
    /// line ending in ';' is a finished statement and never has a block. Otherwise the next code
    /// line, found by NextCodeLineIndexSkippingDirectives with directives skipped, must start with
    /// "{" once trimmed; its index is returned in braceLineIndex, and -1 is returned when there is
    /// none.
    /// </summary>
    internal static bool IsFollowedByBlock(string line, System.Collections.Generic.List<string> lines, int lineIndex, out int braceLineIndex)
    {
        if (line.EndsWith(";", System.StringComparison.Ordinal))
        {
            braceLineIndex = -1;
            return false;
        }
        int nextIndex = DorbevoCommonForConvertCPlusToJava.NextCodeLineIndexSkippingDirectives(lines, lineIndex + 1, true);
        // IndexOf('{') is a quick test before the trim. Only a brace at the start of the next code
        // line counts, not one at its end.
        if (nextIndex > -1 && lines[nextIndex].IndexOf('{') > -1 && lines[nextIndex].Trim().StartsWith("{", System.StringComparison.Ordinal))
        {
            braceLineIndex = nextIndex;
            return true;
        }
        braceLineIndex = -1;
        return false;
    }
    /// <summary>
    /// Same test as the overload above, without the out index. It also returns true when line
    /// itself ends with "{", the form where the block opens on the header line.
    /// </summary>
    internal static bool IsFollowedByBlock(string line, System.Collections.Generic.List<string> lines, int lineIndex)
    {
        if (line.EndsWith(";", System.StringComparison.Ordinal))
        {
            return false;
        }
        int nextIndex = DorbevoCommonForConvertCPlusToJava.NextCodeLineIndexSkippingDirectives(lines, lineIndex + 1, true);
        if (nextIndex > -1 && lines[nextIndex].IndexOf('{') > -1 && lines[nextIndex].TrimStart(new char[] { }).StartsWith("{", System.StringComparison.Ordinal))
        {
            return true;
        }
        if (line.EndsWith("{", System.StringComparison.Ordinal))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Callers pass text that is already trimmed. "}", "};" and "} else" all count, so callers test
    /// for an opening brace first when a line both starts with '}' and ends with '{'.
    /// </summary>
    internal static bool StartsWithClosingBrace(string trimmedLine)
    {
        return trimmedLine.StartsWith("}");
    }
    /// <summary>
    /// Works on one line only, so brackets opened on earlier lines are not taken into account.
    /// </summary>
    internal static bool HasBalancedBrackets(string line)
    {
        // every (, [ and { outside strings and chars is closed on the same line
        return Constants.GetParenthesesDepth(line, line.Length) == 0;
    }
    /// <summary>
    /// Returns the index of the line that closes the block opened at or after startIndex. Depth
    /// rises for each opening line, and the first "}" line met at depth 1 or less is returned.
    /// Starting on a "{" line with one nested pair inside, the inner "}" drops depth from 2 to 1
    /// and the next "}" is returned. A "}" met before any opener is returned at once. Returns -1 if
    /// no such line exists.
    /// </summary>
    internal static int FindBlockEnd(System.Collections.Generic.List<string> lines, int startIndex)
    {
        int depth = 0;
        for (int index = startIndex; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (trimmed.Length != 0 && !trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, System.StringComparison.Ordinal))
            {
                string comment;
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref trimmed, out comment);
                if (trimmed == "{" || trimmed.EndsWith("{", System.StringComparison.Ordinal))
                {
                    depth++;
                }
                else if (StartsWithClosingBrace(trimmed))
                {
                    // Depth 0 or 1 means this '}' ends the outermost block being tracked, or
                    // belongs to the enclosing block.
                    if (depth <= 1)
                    {
                        return index;
                    }
                    depth--;
                }
            }
        }
        return -1;
    }
    /// <summary>
    /// Adds to results each original line, untrimmed and with its comment, whose comment-free
    /// trimmed text matches searchText within the block that starts at startIndex. exactMatch
    /// compares with ==. startsWithMatch uses StringStartsWithIgnoringCase. With neither flag set,
    /// IndexOfVariant tests for a contained match. The scan ends at the "}" that closes at depth 1
    /// or less; that line is not tested. The opening line and deeper closing lines are tested,
    /// because depth is updated before matching.
    /// </summary>
    internal static void CollectMatchingLinesInBlock(System.Collections.Generic.List<string> lines, string searchText, int startIndex, bool exactMatch, bool startsWithMatch, System.Collections.Generic.List<string> results)
    {
        int depth = 0;
        for (int index = startIndex; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (trimmed.Length != 0 && !trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, System.StringComparison.Ordinal))
            {
                string comment;
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref trimmed, out comment);
                if (exactMatch || startsWithMatch)
                {
                    // In exact and starts-with modes, a leading attribute is stripped before
                    // comparing, so "[A] int x;" matches "int x;". This is skipped when searchText
                    // itself starts with "[".
                    if (trimmed.StartsWith("[", System.StringComparison.Ordinal) && !searchText.StartsWith("[", System.StringComparison.Ordinal))
                    {
                        RemoveAttribute(ref trimmed);
                    }
                }
                if (trimmed == "{" || trimmed.EndsWith("{", System.StringComparison.Ordinal))
                {
                    depth++;
                }
                else if (StartsWithClosingBrace(trimmed))
                {
                    if (depth <= 1)
                    {
                        return;
                    }
                    depth--;
                }
                if (exactMatch)
                {
                    if (trimmed == searchText)
                    {
                        results.Add(lines[index]);
                    }
                }
                else if (startsWithMatch)
                {
                    if (Constants.StringStartsWithIgnoringCase(trimmed, searchText, false, true))
                    {
                        results.Add(lines[index]);
                    }
                }
                else if (Constants.IndexOfVariant(trimmed, searchText, 0, false, true) > -1)
                {
                    results.Add(lines[index]);
                }
            }
        }
    }
    /// <summary>
    /// Same matching rules as CollectMatchingLinesInBlock, but it collects line indexes and starts
    /// with depth at 1. It is therefore meant to start on the first line inside a block: the first
    /// "}" met at that level ends the search. If it starts on the "{" line, that brace raises depth
    /// to 2 and the search runs on past the matching "}".
    /// </summary>
    internal static void CollectMatchingLineIndexesInBlock(System.Collections.Generic.List<string> lines, string searchText, int startIndex, bool exactMatch, bool startsWithMatch, System.Collections.Generic.List<int> results)
    {
        int depth = 1;
        for (int index = startIndex; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (trimmed.Length != 0 && !trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, System.StringComparison.Ordinal))
            {
                string comment;
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref trimmed, out comment);
                if (exactMatch || startsWithMatch)
                {
                    if (trimmed.StartsWith("[", System.StringComparison.Ordinal) && !searchText.StartsWith("[", System.StringComparison.Ordinal))
                    {
                        RemoveAttribute(ref trimmed);
                    }
                }
                if (trimmed == "{" || trimmed.EndsWith("{", System.StringComparison.Ordinal))
                {
                    depth++;
                }
                else if (StartsWithClosingBrace(trimmed))
                {
                    if (depth == 1)
                    {
                        return;
                    }
                    depth--;
                }
                if (exactMatch)
                {
                    if (trimmed == searchText)
                    {
                        results.Add(index);
                    }
                }
                else if (startsWithMatch)
                {
                    if (Constants.StringStartsWithIgnoringCase(trimmed, searchText, false, true))
                    {
                        results.Add(index);
                    }
                }
                else if (Constants.IndexOfVariant(trimmed, searchText, 0, false, true) > -1)
                {
                    results.Add(index);
                }
            }
        }
    }
    /// <summary>
    /// Returns true with foundIndex set to the first line in the block at startIndex whose
    /// comment-free trimmed text matches searchText. Matching modes are the same as in
    /// CollectMatchingLinesInBlock. Matching happens before the depth update, so the line that
    /// closes the block can itself match. In starts-with mode, a line that also starts with
    /// excludedStart is passed over; an empty excludedStart turns that check off. With ignoreBlocks
    /// true, depth is not tracked and the search runs to the end of the list.
    /// </summary>
    internal static bool FindLineInBlock(System.Collections.Generic.List<string> lines, string searchText, int startIndex, bool exactMatch, bool startsWithMatch, out int foundIndex, string excludedStart, bool ignoreBlocks)
    {
        int depth = 0;
        for (int index = startIndex; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (trimmed.Length != 0 && !trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, System.StringComparison.Ordinal))
            {
                string comment;
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref trimmed, out comment);
                if (exactMatch || startsWithMatch)
                {
                    if (trimmed.StartsWith("[", System.StringComparison.Ordinal) && !searchText.StartsWith("[", System.StringComparison.Ordinal))
                    {
                        RemoveAttribute(ref trimmed);
                    }
                }
                if (exactMatch)
                {
                    // The length check is a quick test before the string comparison. Both must
                    // agree for a match.
                    if (trimmed.Length == searchText.Length && trimmed == searchText)
                    {
                        foundIndex = index;
                        return true;
                    }
                }
                else if (startsWithMatch)
                {
                    if (Constants.StringStartsWithIgnoringCase(trimmed, searchText, false, true))
                    {
                        if (excludedStart.Length > 0)
                        {
                            if (!Constants.StringStartsWithIgnoringCase(trimmed, excludedStart, false, true))
                            {
                                foundIndex = index;
                                return true;
                            }
                        }
                        else
                        {
                            foundIndex = index;
                            return true;
                        }
                    }
                }
                else if (Constants.IndexOfVariant(trimmed, searchText, 0, false, true) > -1)
                {
                    foundIndex = index;
                    return true;
                }
                if (!ignoreBlocks)
                {
                    if (trimmed == "{" || trimmed.EndsWith("{", System.StringComparison.Ordinal))
                    {
                        depth++;
                    }
                    else if (StartsWithClosingBrace(trimmed))
                    {
                        // The block ended before any line matched, so foundIndex is -1.
                        if (depth <= 1)
                        {
                            foundIndex = -1;
                            return false;
                        }
                        depth--;
                    }
                }
            }
        }
        foundIndex = -1;
        return false;
    }
    /// <summary>
    /// Same as the single-text overload but with a list of search texts; the first line matching
    /// any of them wins. A leading attribute is always stripped in exact and starts-with modes,
    /// even for a search text that starts with "[". Depth is always tracked, and there is no
    /// excludedStart.
    /// </summary>
    internal static bool FindLineInBlock(System.Collections.Generic.List<string> lines, string[] searchTexts, int startIndex, bool exactMatch, bool startsWithMatch, out int foundIndex)
    {
        int depth = 0;
        for (int index = startIndex; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (trimmed.Length != 0 && !trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, System.StringComparison.Ordinal))
            {
                string comment;
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref trimmed, out comment);
                if (exactMatch || startsWithMatch)
                {
                    if (trimmed.StartsWith("[", System.StringComparison.Ordinal))
                    {
                        RemoveAttribute(ref trimmed);
                    }
                }
                if (exactMatch)
                {
                    for (int textIndex = 0; textIndex < searchTexts.Length; textIndex++)
                    {
                        if (trimmed.Length == searchTexts[textIndex].Length && trimmed == searchTexts[textIndex])
                        {
                            foundIndex = index;
                            return true;
                        }
                    }
                }
                else if (startsWithMatch)
                {
                    for (int textIndex = 0; textIndex < searchTexts.Length; textIndex++)
                    {
                        if (Constants.StringStartsWithIgnoringCase(trimmed, searchTexts[textIndex], false, true))
                        {
                            foundIndex = index;
                            return true;
                        }
                    }
                }
                else
                {
                    for (int textIndex = 0; textIndex < searchTexts.Length; textIndex++)
                    {
                        if (Constants.IndexOfVariant(trimmed, searchTexts[textIndex], 0, false, true) > -1)
                        {
                            foundIndex = index;
                            return true;
                        }
                    }
                }
                if (trimmed == "{" || trimmed.EndsWith("{", System.StringComparison.Ordinal))
                {
                    depth++;
                }
                else if (StartsWithClosingBrace(trimmed))
                {
                    if (depth <= 1)
                    {
                        foundIndex = -1;
                        return false;
                    }
                    depth--;
                }
            }
        }
        foundIndex = -1;
        return false;
    }
    /// <summary>
    /// Like FindLineInBlock, but every space is removed from the trimmed line before it is
    /// compared. searchText is used as given, so it must already contain no spaces: "elseif("
    /// matches "else if (x)". Only ' ' characters are removed; tabs are kept. The starts-with and
    /// contains tests pass true as the third argument, unlike the overloads that keep spaces. Depth
    /// is always tracked.
    /// </summary>
    internal static bool FindLineInBlockIgnoringSpaces(System.Collections.Generic.List<string> lines, string searchText, int startIndex, bool exactMatch, bool startsWithMatch, out int foundIndex, string excludedStart)
    {
        int depth = 0;
        for (int index = startIndex; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (trimmed.Length != 0 && !trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, System.StringComparison.Ordinal))
            {
                string comment;
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref trimmed, out comment);
                if (exactMatch || startsWithMatch)
                {
                    if (trimmed.StartsWith("[", System.StringComparison.Ordinal) && !searchText.StartsWith("[", System.StringComparison.Ordinal))
                    {
                        RemoveAttribute(ref trimmed);
                    }
                }
                if (exactMatch)
                {
                    if (trimmed.Replace(" ", "") == searchText)
                    {
                        foundIndex = index;
                        return true;
                    }
                }
                else if (startsWithMatch)
                {
                    if (Constants.StringStartsWithIgnoringCase(trimmed.Replace(" ", ""), searchText, true, true))
                    {
                        if (excludedStart.Length > 0)
                        {
                            if (!Constants.StringStartsWithIgnoringCase(trimmed.Replace(" ", ""), excludedStart, true, true))
                            {
                                foundIndex = index;
                                return true;
                            }
                        }
                        else
                        {
                            foundIndex = index;
                            return true;
                        }
                    }
                }
                else if (Constants.IndexOfVariant(trimmed.Replace(" ", ""), searchText, 0, true, true) > -1)
                {
                    foundIndex = index;
                    return true;
                }
                if (trimmed == "{" || trimmed.EndsWith("{", System.StringComparison.Ordinal))
                {
                    depth++;
                }
                else if (StartsWithClosingBrace(trimmed))
                {
                    if (depth <= 1)
                    {
                        foundIndex = -1;
                        return false;
                    }
                    depth--;
                }
            }
        }
        foundIndex = -1;
        return false;
    }
    /// <summary>
    /// Space-free matching against several texts, with the same ignoreBlocks switch as
    /// FindLineInBlock. A leading attribute is always stripped in exact and starts-with modes.
    /// </summary>
    internal static bool FindLineInBlockIgnoringSpaces(System.Collections.Generic.List<string> lines, string[] searchTexts, int startIndex, bool exactMatch, bool startsWithMatch, out int foundIndex, bool ignoreBlocks)
    {
        int depth = 0;
        for (int index = startIndex; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (trimmed.Length != 0 && !trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, System.StringComparison.Ordinal))
            {
                string comment;
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref trimmed, out comment);
                if (exactMatch || startsWithMatch)
                {
                    if (trimmed.StartsWith("[", System.StringComparison.Ordinal))
                    {
                        RemoveAttribute(ref trimmed);
                    }
                }
                if (exactMatch)
                {
                    for (int textIndex = 0; textIndex < searchTexts.Length; textIndex++)
                    {
                        if (trimmed.Replace(" ", "") == searchTexts[textIndex])
                        {
                            foundIndex = index;
                            return true;
                        }
                    }
                }
                else if (startsWithMatch)
                {
                    for (int textIndex = 0; textIndex < searchTexts.Length; textIndex++)
                    {
                        if (Constants.StringStartsWithIgnoringCase(trimmed.Replace(" ", ""), searchTexts[textIndex], true, true))
                        {
                            foundIndex = index;
                            return true;
                        }
                    }
                }
                else
                {
                    for (int textIndex = 0; textIndex < searchTexts.Length; textIndex++)
                    {
                        if (Constants.IndexOfVariant(trimmed.Replace(" ", ""), searchTexts[textIndex], 0, true, true) > -1)
                        {
                            foundIndex = index;
                            return true;
                        }
                    }
                }
                if (!ignoreBlocks)
                {
                    if (trimmed == "{" || trimmed.EndsWith("{", System.StringComparison.Ordinal))
                    {
                        depth++;
                    }
                    else if (StartsWithClosingBrace(trimmed))
                    {
                        if (depth <= 1)
                        {
                            foundIndex = -1;
                            return false;
                        }
                        depth--;
                    }
                }
            }
        }
        foundIndex = -1;
        return false;
    }
    /// <summary>
    /// Walks an if/else-if chain that starts at ifLineIndex and returns the index of the last code
    /// line belonging to it. expectBody is set while the next code line is a body: either a brace
    /// block, tracked by depth with inBlock, or a single statement. After a body (afterBody), a
    /// line starting "elseif(" once spaces are removed asks for another body, and a line equal to
    /// _g1739._g1755 sets inElse. Any other line ends the chain, and the previous code line is
    /// returned. Example: "if (a)", "x();", "y();" returns the index of "x();".
    /// </summary>
    internal static int FindLastLineOfIfElseSequence(System.Collections.Generic.List<string> lines, int ifLineIndex)
    {
        int depth = 0;
        bool expectBody = true;
        bool inBlock = false;
        bool afterBody = false;
        bool inElse = false;
        int lastIndex = ifLineIndex;
        for (int index = ifLineIndex + 1; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (trimmed.Length != 0 && !trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, System.StringComparison.Ordinal))
            {
                string comment;
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref trimmed, out comment);
                // The first code line of a body decides its form. A line ending in "{" enters
                // block mode. Any other line is a one-line body.
                if (expectBody || inElse)
                {
                    expectBody = false;
                    if (trimmed == "{" || trimmed.EndsWith("{", System.StringComparison.Ordinal))
                    {
                        expectBody = false;
                        inBlock = true;
                        depth = 1;
                    }
                    else
                    {
                        // A one-line body after _g1739._g1755 is the last line of the chain and is
                        // returned directly.
                        if (inElse)
                        {
                            return index;
                        }
                        afterBody = true;
                    }
                }
                else if (inBlock)
                {
                    if (trimmed == "{" || trimmed.EndsWith("{", System.StringComparison.Ordinal))
                    {
                        depth++;
                    }
                    else if (StartsWithClosingBrace(trimmed))
                    {
                        depth--;
                        if (depth == 0)
                        {
                            inBlock = false;
                            if (inElse)
                            {
                                return index;
                            }
                            afterBody = true;
                        }
                    }
                }
                else if (afterBody)
                {
                    // Spaces are removed first, so "else if (", "else if(" and "elseif(" all
                    // continue the chain.
                    if (trimmed.Replace(" ", "").StartsWith("elseif(", System.StringComparison.Ordinal))
                    {
                        expectBody = true;
                    }
                    else if (trimmed == _g1739._g1755)
                    {
                        inElse = true;
                    }
                    else
                    {
                        // A line that does not continue the chain returns the last line of the
                        // preceding body, not this line.
                        return lastIndex;
                    }
                }
                // lastIndex moves only on code lines, so comments after the chain are not counted
                // as part of it.
                lastIndex = index;
            }
        }
        return lastIndex;
    }
    /// <summary>
    /// Finds the last line of the body that follows the header at startIndex. If the first code
    /// line opens a brace, it returns the line whose "}" brings depth back to 0. If the first code
    /// line is a plain statement, it sets isSingleStatement and returns that line. When the list
    /// ends first, the last code line seen is returned, or startIndex if there was none.
    /// </summary>
    internal static int FindEndOfStatementBody(System.Collections.Generic.List<string> lines, int startIndex, out bool isSingleStatement)
    {
        isSingleStatement = false;
        int depth = 0;
        int lastIndex = startIndex;
        bool seenLine = false;
        for (int index = startIndex + 1; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (trimmed.Length != 0 && !trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, System.StringComparison.Ordinal))
            {
                string comment;
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref trimmed, out comment);
                if (trimmed == "{" || trimmed.EndsWith("{", System.StringComparison.Ordinal))
                {
                    depth++;
                }
                else if (StartsWithClosingBrace(trimmed))
                {
                    depth--;
                    if (depth == 0)
                    {
                        return index;
                    }
                }
                else if (!seenLine)
                {
                    isSingleStatement = true;
                    return index;
                }
                if (!seenLine)
                {
                    seenLine = true;
                }
                lastIndex = index;
            }
        }
        return lastIndex;
    }
    /// <summary>
    /// Drops a header and the statement or block it governs. line, which is the header, becomes
    /// "ignore". Following lines become "ignore" through the line that closes the block, or through
    /// the single statement when the first code line does not open a brace. Blank and comment lines
    /// in between are dropped too.
    /// </summary>
    internal static void RemoveBlock(ref string line, System.Collections.Generic.List<string> lines, int startIndex)
    {
        int depth = 0;
        line = "ignore";
        for (int index = startIndex + 1; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (trimmed.Length > 0 && !trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, System.StringComparison.Ordinal))
            {
                string comment;
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref trimmed, out comment);
                if (trimmed == "{" || trimmed.EndsWith("{", System.StringComparison.Ordinal))
                {
                    depth++;
                }
                else if (StartsWithClosingBrace(trimmed))
                {
                    depth--;
                    if (depth == 0)
                    {
                        bool keepRest = false;
                        // For a C# target, a closing line such as "});" or "}," continues an
                        // enclosing expression. Only its leading '}' characters are trimmed, so
                        // "});" becomes ");", and the line is kept.
                        if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode && trimmed.Length > 1)
                        {
                            if (trimmed[1] == ')' || trimmed[1] == ',')
                            {
                                keepRest = true;
                                lines[index] = lines[index].TrimStart(new char[] { '}' });
                            }
                        }
                        if (!keepRest)
                        {
                            lines[index] = "ignore";
                        }
                        return;
                    }
                }
                else if (depth == 0)
                {
                    lines[index] = "ignore";
                    return;
                }
            }
            // Lines already set to "ignore" are not written again.
            if (trimmed != "ignore")
            {
                lines[index] = "ignore";
            }
        }
    }
    /// <summary>
    /// Same removal as RemoveBlock, but every line it drops is appended to removedLines in order,
    /// starting with the header. For a C# closing line that is kept, the part up to and including
    /// its first '}' is recorded and the rest stays in lines.
    /// </summary>
    internal static void RemoveBlockAndCollect(ref string line, System.Collections.Generic.List<string> lines, int startIndex, System.Collections.Generic.List<string> removedLines)
    {
        int depth = 0;
        removedLines.Add(line);
        line = "ignore";
        for (int index = startIndex + 1; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (trimmed.Length > 0 && !trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, System.StringComparison.Ordinal))
            {
                string comment;
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref trimmed, out comment);
                if (trimmed == "{" || trimmed.EndsWith("{", System.StringComparison.Ordinal))
                {
                    depth++;
                }
                else if (StartsWithClosingBrace(trimmed))
                {
                    depth--;
                    if (depth == 0)
                    {
                        bool keepRest = false;
                        if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode && trimmed.Length > 1)
                        {
                            if (trimmed[1] == ')' || trimmed[1] == ',')
                            {
                                keepRest = true;
                                int braceIndex = lines[index].IndexOf('}');
                                removedLines.Add(lines[index].Substring(0, braceIndex + 1));
                                lines[index] = lines[index].TrimStart(new char[] { '}' });
                            }
                        }
                        if (!keepRest)
                        {
                            removedLines.Add(lines[index]);
                            lines[index] = "ignore";
                        }
                        return;
                    }
                }
                else if (depth == 0)
                {
                    removedLines.Add(lines[index]);
                    lines[index] = "ignore";
                    return;
                }
            }
            if (trimmed != "ignore")
            {
                removedLines.Add(lines[index]);
                lines[index] = "ignore";
            }
        }
    }
    /// <summary>
    /// Overload for callers that do not need the index of the closing line.
    /// </summary>
    internal static void ExtractBlockBody(System.Collections.Generic.List<string> lines, int startIndex, System.Collections.Generic.List<string> bodyLines)
    {
        int closingIndex;
        ExtractBlockBody(lines, startIndex, bodyLines, out closingIndex);
    }
    /// <summary>
    /// Moves the lines between a block's outer braces into bodyLines and leaves "ignore" in their
    /// place. The header at startIndex is not touched. The outer "{" line becomes "ignore" without
    /// being collected. The closing line becomes "ignore", or for C# "})" and "}," only loses its
    /// leading '}' characters; its index goes to closingIndex, which stays -1 if the block never
    /// closes. Nested brace lines, comments and blank lines inside are collected as well.
    /// </summary>
    internal static void ExtractBlockBody(System.Collections.Generic.List<string> lines, int startIndex, System.Collections.Generic.List<string> bodyLines, out int closingIndex)
    {
        closingIndex = -1;
        int depth = 0;
        for (int index = startIndex + 1; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (trimmed.Length > 0 && !trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, System.StringComparison.Ordinal))
            {
                string comment;
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref trimmed, out comment);
                if (trimmed == "{" || trimmed.EndsWith("{", System.StringComparison.Ordinal))
                {
                    depth++;
                    // Only the outer opening brace is dropped. Nested openers fall through and are
                    // collected like any body line.
                    if (depth == 1)
                    {
                        lines[index] = "ignore";
                        continue;
                    }
                }
                else if (StartsWithClosingBrace(trimmed))
                {
                    depth--;
                    if (depth == 0)
                    {
                        closingIndex = index;
                        bool keepRest = false;
                        if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode && trimmed.Length > 1)
                        {
                            if (trimmed[1] == ')' || trimmed[1] == ',')
                            {
                                keepRest = true;
                                lines[index] = lines[index].TrimStart(new char[] { '}' });
                            }
                        }
                        if (!keepRest)
                        {
                            lines[index] = "ignore";
                        }
                        return;
                    }
                }
            }
            // Every other line reaches this point. This includes code lines that come before the
            // opening brace, since nothing stops at depth 0.
            if (trimmed != "ignore")
            {
                bodyLines.Add(lines[index]);
                lines[index] = "ignore";
            }
        }
    }
    internal static int FindBlockStart(System.Collections.Generic.List<string> lines, int closingIndex)
    {
        int index = closingIndex - 1;
        bool found = false;
        int depth = 1;
        for (; index > -1; index--)
        {
            if (lines[index].IndexOf('{') > -1 && lines[index].TrimStart(new char[] { }).StartsWith("{", System.StringComparison.Ordinal))
            {
                depth--;
            }
            else if (lines[index].IndexOf('}') > -1 && lines[index].Trim().StartsWith("}", System.StringComparison.Ordinal))
            {
                depth++;
            }
            if (depth == 0)
            {
                found = true;
                break;
            }
        }
        if (found)
        {
            return index;
        }
        return -1;
    }
    /// <summary>
    /// Finds where the expression that ends at position starts, by scanning left for a delimiter.
    /// Bracketed groups ending in ')' or ']' are skipped by jumping to their opening bracket. An
    /// assignment '=' puts the start after it, skipping one space. Any other delimiter puts the
    /// start right after it. For "x = foo(a, b) + c" with position 16 (the 'c'), the group "(a, b)"
    /// is skipped and the '=' at 2 gives startIndex 4, the 'f'. found is always true on return.
    /// </summary>
    internal static void FindExpressionStart(string line, int position, out bool found, out int startIndex)
    {
        found = false;
        startIndex = -1;
        int index = position;
        char[] delimiters = new char[] { ']', ')', '[', '(', ',', '?', ':', '{', '}', '=' };
        int searchEnd = index;
        // LastIndexOfAny searches at or before searchEnd - 1, so each pass looks only to the left
        // of what has been examined already.
        while (searchEnd > 0 && (index = line.LastIndexOfAny(delimiters, searchEnd - 1)) > -1)
        {
            if (index >= searchEnd)
            {
                break;
            }
            char delimiter = line[index];
            if (delimiter == '=')
            {
                if (index > 0)
                {
                    // An '=' that belongs to "!=", "==", "<=" or ">=" is a comparison, not an
                    // assignment. The index steps back onto the operator's first character, and
                    // the search goes on to its left.
                    if (line[index - 1] == '!' || line[index - 1] == '=' || line[index - 1] == '<' || line[index - 1] == '>')
                    {
                        index--;
                        searchEnd = index;
                        continue;
                    }
                }
                found = true;
                if (line[index + 1] == ' ')
                {
                    startIndex = index + 2;
                    return;
                }
                startIndex = index + 1;
                return;
            }
            else if (delimiter == ')' || delimiter == ']')
            {
                if (delimiter == ')')
                {
                    int openIndex = Constants.GetPositionOpenSymbol(line, index, BracketType.Round);
                    // In VB, parentheses right after Function or Sub are a parameter list. The
                    // expression then starts just after the ')'.
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                    {
                        string keyword = Constants.GetVariableNameAtEnd(line.Substring(0, openIndex));
                        if (keyword == "Function" || keyword == "Sub")
                        {
                            found = true;
                            startIndex = index + 1;
                            return;
                        }
                    }
                    index = openIndex;
                }
                else if (delimiter == ']')
                {
                    index = Constants.GetPositionOpenSymbol(line, index, BracketType.Square);
                }
                // A group starting at column 0 leaves nothing to its left, so the fallback rules
                // below are used.
                if (index == 0)
                {
                    break;
                }
                searchEnd = index;
            }
            else
            {
                found = true;
                startIndex = index + 1;
                return;
            }
        }
        // No delimiter was found. The start defaults to the first non-space character, but moves
        // past a leading keyword and one more character when the line begins with _g1739._g1794,
        // _g1739._g1802, _g1739._g1772 or "else if".
        found = true;
        if (Constants.StringStartsWithIgnoringCase(line.TrimStart(new char[] { }), _g1739._g1794))
        {
            startIndex = line.Length - line.TrimStart(new char[] { }).Length + _g1739._g1794.Length + 1;
            return;
        }
        if (Constants.StringStartsWithIgnoringCase(line.TrimStart(new char[] { }), _g1739._g1802))
        {
            startIndex = line.Length - line.TrimStart(new char[] { }).Length + _g1739._g1802.Length + 1;
            return;
        }
        if (Constants.StringStartsWithIgnoringCase(line.TrimStart(new char[] { }), _g1739._g1772))
        {
            startIndex = line.Length - line.TrimStart(new char[] { }).Length + _g1739._g1772.Length + 1;
            return;
        }
        if (Constants.StringStartsWithIgnoringCase(line.TrimStart(new char[] { }), "else if"))
        {
            // For "    else if (a)" this is 4 + 7 + 1 = 12, the '(' after "else if ".
            startIndex = line.Length - line.TrimStart(new char[] { }).Length + "else if".Length + 1;
            return;
        }
        startIndex = line.Length - line.TrimStart(new char[] { }).Length;
    }
    /// <summary>
    /// Finds where the expression starting at position ends, by scanning right from position + 1.
    /// "(...)", "[...]" and string literals are skipped whole, and so is "{...}" when the target is
    /// C#. The first other delimiter (']', ')', ',', ':', '}', or '{' for other targets) ends the
    /// expression just before it. For "f(a, b) + c, d" with position 0, the group "(a, b)" is
    /// skipped and the ',' at 11 gives endIndex 10. found is always true on return.
    /// </summary>
    internal static void FindExpressionEnd(string line, int position, out bool found, out int endIndex)
    {
        found = false;
        endIndex = -1;
        int index = position;
        char[] delimiters = new char[] { '[', '(', ']', ')', ',', '"', '{', '}', ':' };
        int searchStart = index;
        // The search always starts after searchStart, so each skipped group moves the scan forward
        // past its closer.
        while (line.Length > searchStart + 1 && (index = line.IndexOfAny(delimiters, searchStart + 1)) > searchStart)
        {
            char delimiter = line[index];
            if (delimiter == '[' || delimiter == '(' || delimiter == '"' || (delimiter == '{' && SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode))
            {
                if (delimiter == '(')
                {
                    int closeIndex = Constants.GetPositionCloseSymbol(line, index, BracketType.Round);
                    index = closeIndex;
                }
                else if (delimiter == '[')
                {
                    index = Constants.GetPositionCloseSymbol(line, index, BracketType.Square);
                }
                else if (delimiter == '"')
                {
                    // For a '"' the index moves to the literal's last character, using the length
                    // that GetConstantStringAtStart reports. Commas and brackets inside the string
                    // are therefore ignored.
                    index = index + Constants.GetConstantStringAtStart(line.Substring(index)).Length - 1;
                }
                else if (delimiter == '{')
                {
                    index = Constants.GetPositionCloseSymbol(line, index, BracketType.Curly);
                }
                // A bracket that does not close on this line stops the scan, and the expression
                // runs to the end of the line.
                if (index == -1 || index >= line.Length)
                {
                    break;
                }
                searchStart = index;
            }
            else
            {
                found = true;
                endIndex = index - 1;
                return;
            }
        }
        found = true;
        // With no delimiter found, the expression runs to the end of the line. For a VB line
        // ending in " Then", it stops before that keyword: "If x > 1 Then" has length 13, so
        // endIndex is 13 - 5 - 1 = 7, the '1'.
        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && line.TrimEnd(new char[] { }).EndsWith(" Then", System.StringComparison.Ordinal))
        {
            endIndex = line.Length - " Then".Length - 1;
            return;
        }
        endIndex = line.Length - 1;
    }
    /// <summary>
    /// Maps a four-digit hex code, in either letter case since it is upper-cased first, to its
    /// backslash escape letter: "000A" gives 'n' and "0009" gives 't'. Codes with no short escape
    /// return '\0', so callers can tell when a longer form is needed.
    /// </summary>
    internal static char GetEscapeLetter(string hexCode)
    {
        switch (hexCode.ToUpper())
        {
            case "000D":
                return 'r';
            case "000A":
                return 'n';
            case "000C":
                return 'f';
            case "000B":
                return 'v';
            case "0009":
                return 't';
            case "0008":
                return 'b';
            default:
                return '\0';
        }
    }
    /// <summary>
    /// Splits a for-loop header into its three clauses, taking the text inside the first '(' and
    /// splitting it on ';' with SplitIgnoringNested. "for (int i = 0; i &lt; n; i++)" gives "int i
    /// = 0", "i &lt; n" and "i++". Anything other than exactly three parts, such as a range header
    /// with no semicolons, leaves all three empty, and so does a line with no '('.
    /// </summary>
    internal static void SplitForLoopHeader(string line, out string initializer, out string condition, out string iterator)
    {
        initializer = "";
        condition = "";
        iterator = "";
        int openIndex = Constants.IndexOfVariant(line, '(', 0, false);
        if (openIndex == -1)
        {
            return;
        }
        string header = Constants.GetChildOrParentString(line, openIndex, BracketType.Round);
        string[] parts = Constants.SplitIgnoringNested(header, ';');
        if (parts.Length != 3)
        {
            return;
        }
        initializer = parts[0].Trim();
        condition = parts[1].Trim();
        iterator = parts[2].Trim();
    }
    /// <summary>
    /// Overload without the constructor form; the pointer and constructor flags are discarded.
    /// </summary>
    internal static void ParseLoopInitializer(string initializer, bool parseType, out string variable, out string type, out string startValue)
    {
        bool isPointer, isConstructorSyntax;
        ParseLoopInitializer(initializer, parseType, false, out variable, out type, out startValue, out isPointer, out isConstructorSyntax);
    }
    /// <summary>
    /// Parses a for-loop clause into the variable, an optional type and a start value. Increment
    /// clauses are handled first: "i++" and "i += 1" give variable "i" and startValue "i + 1", and
    /// "--" or "-= 1" give "i - 1". An assignment splits at the first '='. A clause with no '=' may
    /// be a C++ constructor form. Any other clause gives an empty variable and the whole trimmed
    /// clause as startValue.
    /// </summary>
    internal static void ParseLoopInitializer(string initializer, bool parseType, bool allowConstructorSyntax, out string variable, out string type, out string startValue, out bool isPointer, out bool isConstructorSyntax)
    {
        isPointer = false;
        type = "";
        isConstructorSyntax = false;
        if (initializer.TrimEnd(new char[] { }).EndsWith("++", System.StringComparison.Ordinal))
        {
            int operatorIndex = initializer.IndexOf("++");
            variable = initializer.Substring(0, operatorIndex).Trim();
            startValue = variable + " + 1";
            return;
        }
        // Spaces are removed before the test, so "i+= 1", "i +=1" and "i += 1" are all recognised.
        if (initializer.TrimEnd(new char[] { }).Replace(" ", "").EndsWith("+=1", System.StringComparison.Ordinal))
        {
            int operatorIndex = initializer.IndexOf("+=");
            variable = initializer.Substring(0, operatorIndex).Trim();
            startValue = variable + " + 1";
            return;
        }
        if (initializer.TrimEnd(new char[] { }).EndsWith("--", System.StringComparison.Ordinal))
        {
            int operatorIndex = initializer.IndexOf("--");
            variable = initializer.Substring(0, operatorIndex).Trim();
            startValue = variable + " - 1";
            return;
        }
        if (initializer.TrimEnd(new char[] { }).Replace(" ", "").EndsWith("-=1", System.StringComparison.Ordinal))
        {
            int operatorIndex = initializer.IndexOf("-=");
            variable = initializer.Substring(0, operatorIndex).Trim();
            startValue = variable + " - 1";
            return;
        }
        int equalsIndex = initializer.IndexOf('=');
        if (equalsIndex == -1)
        {
            // C++ form "int i(0)": a single argument in the final parentheses becomes startValue,
            // and the name before them, from GetNamespaceAtEnd, becomes the variable. A clause
            // with two arguments, such as "v(1, 2)", falls through to the plain case.
            if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode && initializer.EndsWith(")", System.StringComparison.Ordinal))
            {
                int openIndex = Constants.GetPositionOpenSymbol(initializer, initializer.Length - 1, BracketType.Round);
                if (openIndex > -1)
                {
                    string argument = Constants.GetChildOrParentString(initializer, openIndex, BracketType.Round).Trim();
                    if (argument.Length > 0 && Constants.SplitIgnoringNested(argument, ',').Length == 1)
                    {
                        startValue = argument;
                        string declaration = initializer.Substring(0, openIndex).TrimEnd(new char[] { });
                        variable = Constants.GetNamespaceAtEnd(declaration);
                        if (parseType)
                        {
                            // A type is taken only when the declaration, without trailing '*', '^'
                            // and spaces, still has a space. "int i" yields a type, while "i"
                            // alone does not.
                            if (declaration.TrimEnd(new char[] { '*', '^', ' ' }).IndexOf(' ') > -1)
                            {
                                type = Constants.GetNamespaceAtStart(declaration);
                            }
                        }
                        // The constructor form is accepted when a type was found while parsing
                        // types, or when the caller allows it even without one. Otherwise the
                        // plain case below applies.
                        if ((parseType && type.Length > 0) || allowConstructorSyntax)
                        {
                            isPointer = declaration.IndexOf('*') > -1 || declaration.IndexOf('^') > -1;
                            isConstructorSyntax = true;
                            return;
                        }
                    }
                }
            }
            variable = "";
            startValue = initializer.Trim();
            return;
        }
        // Everything after the first '=' is the start value, so "i = a == b" gives startValue "=
        // b".
        startValue = initializer.Substring(equalsIndex + 1).Trim();
        string left = initializer.Substring(0, equalsIndex).Trim();
        if (parseType)
        {
            // The type is everything before the last space. For "int* p = arr", the left side
            // "int* p" gives type "int" with isPointer set, variable "p" and startValue "arr".
            int spaceIndex = left.LastIndexOf(' ');
            if (spaceIndex > -1)
            {
                type = left.Substring(0, spaceIndex).Trim();
                if (type.EndsWith("*", System.StringComparison.Ordinal))
                {
                    isPointer = true;
                }
                type = type.TrimEnd(new char[] { '*', '^', ' ' });
                variable = left.Substring(spaceIndex + 1).Trim();
                // Only C++ and C# targets strip a leading '*' or '^' from the variable and record
                // the pointer flag. Other targets keep the variable as written.
                if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode || SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode)
                {
                    if (variable.StartsWith("*", System.StringComparison.Ordinal))
                    {
                        isPointer = true;
                    }
                    variable = variable.TrimStart(new char[] { '*', '^', ' ' });
                    return;
                }
            }
            else
            {
                variable = left;
                return;
            }
        }
        else
        {
            variable = left;
        }
    }
    /// <summary>
    /// Splits the left side of the first '=' into type and variable at its last space. For "char *s
    /// = buf" the type is "char" and the variable is "*s": trailing '*', '^' and spaces are trimmed
    /// from the type but not from the variable. A last space inside angle brackets does not split,
    /// and the whole left side is then the variable with an empty type. Text with no '=' gives two
    /// empty strings.
    /// </summary>
    internal static void ParseAssignmentTarget(string declaration, out string variable, out string type)
    {
        int equalsIndex = declaration.IndexOf('=');
        if (equalsIndex == -1)
        {
            variable = "";
            type = "";
            return;
        }
        string left = declaration.Substring(0, equalsIndex).Trim();
        int spaceIndex = left.LastIndexOf(' ');
        if (spaceIndex > -1 && !Constants.CharIsWithinParenthesesType(left, spaceIndex, BracketType.Angle))
        {
            string typePart = left.Substring(0, spaceIndex).Trim();
            type = typePart.TrimEnd(new char[] { '*', '^', ' ' });
            variable = left.Substring(spaceIndex + 1).Trim();
            return;
        }
        type = "";
        variable = left;
    }
    /// <summary>
    /// Applies GetNamespaceAtEnd to the name part of text while keeping a trailing indexer or
    /// generic suffix as it is. Trailing spaces are trimmed first, and text must still have a
    /// character left, because the last character is read directly. For a trailing "[...]", one
    /// space before '[' is kept if present. If the text before '[' ends in a generic '&gt;', the
    /// suffix is kept from the '&lt;' onward.
    /// </summary>
    internal static string ApplyToTextBeforeSuffix(string text)
    {
        string original = text;
        text = original.TrimEnd(new char[] { ' ' });
        if (text[text.Length - 1] == ']')
        {
            int openIndex = Constants.GetIndexStartSymbol(text, text.Length - 1, BracketType.Square);
            string spacer = "";
            if (text[openIndex - 1] == ' ')
            {
                spacer = " ";
            }
            string prefix = text.Substring(0, openIndex);
            if (prefix.TrimEnd(new char[] { }).EndsWith(">", System.StringComparison.Ordinal))
            {
                int angleClose = prefix.LastIndexOf('>');
                int angleOpen = Constants.GetPositionOpenSymbol(prefix, angleClose, BracketType.Angle);
                // In the generic case the spacer is not added. The suffix from '<' on already
                // includes any space before the '['.
                return Constants.GetNamespaceAtEnd(prefix.Substring(0, angleOpen)) + text.Substring(angleOpen);
            }
            return Constants.GetNamespaceAtEnd(prefix) + spacer + text.Substring(openIndex);
        }
        // A trailing generic without an indexer: GetNamespaceAtEnd is applied to the part before
        // the matching '<', and the angle-bracket text is kept as written.
        if (text[text.Length - 1] == '>')
        {
            int angleOpen = Constants.GetPositionOpenSymbol(text, text.Length - 1, BracketType.Angle);
            return Constants.GetNamespaceAtEnd(text.Substring(0, angleOpen)) + text.Substring(angleOpen);
        }
        return Constants.GetNamespaceAtEnd(text);
    }
    /// <summary>
    /// Removes a block's outer braces and keeps its contents. The header line becomes "ignore", the
    /// first line that opens a brace becomes "ignore", and its closing line becomes "ignore" too.
    /// For C#, a "})" or "}," closing line only loses its leading '}' characters. Inner lines are
    /// not re-indented or changed, including nested brace lines. There is no single-statement stop:
    /// code before the first brace is left as it is.
    /// </summary>
    internal static void RemoveBlockBraces(ref string line, System.Collections.Generic.List<string> lines, int startIndex)
    {
        int depth = 0;
        line = "ignore";
        for (int index = startIndex + 1; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (!trimmed.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, System.StringComparison.Ordinal) && trimmed.Length > 0)
            {
                string comment;
                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref trimmed, out comment);
                if (trimmed == "{" || trimmed.EndsWith("{", System.StringComparison.Ordinal))
                {
                    depth++;
                    if (depth == 1)
                    {
                        lines[index] = "ignore";
                    }
                }
                else if (StartsWithClosingBrace(trimmed))
                {
                    depth--;
                    if (depth == 0)
                    {
                        bool keepRest = false;
                        if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode && trimmed.Length > 1)
                        {
                            if (trimmed[1] == ')' || trimmed[1] == ',')
                            {
                                keepRest = true;
                                lines[index] = lines[index].TrimStart(new char[] { '}' });
                            }
                        }
                        if (!keepRest)
                        {
                            lines[index] = "ignore";
                        }
                        return;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Checks whether the token at startIndex is followed by a word starting with followingText,
    /// and returns that text's index, or -1. With allowArguments, a "(...)" must follow the token
    /// (spaces allowed). With allowIndexer as well, a "[...]" must follow that group. With only
    /// allowIndexer, a "[...]" must follow the token. fullToken then extends through the last
    /// bracket. For "foo(x) is Bar" with token "foo", followingText "is" and allowArguments,
    /// fullToken is "foo(x)" and 7 is returned.
    /// </summary>
    internal static int FindFollowingText(string line, int startIndex, string token, string followingText, bool allowArguments, bool allowIndexer, out string fullToken)
    {
        fullToken = token;
        if (allowArguments)
        {
            if (Constants.GetNextNonWhitespaceChar(line, startIndex + token.Length) == '(')
            {
                int openParen = line.IndexOf('(', startIndex);
                int closeParen = Constants.GetPositionCloseSymbol(line, openParen, BracketType.Round);
                if (allowIndexer)
                {
                    if (Constants.GetNextNonWhitespaceChar(line, closeParen + 1) == '[')
                    {
                        int openBracket = line.IndexOf('[', closeParen + 1);
                        int closeBracket = Constants.GetIndexCloseSymbol(line, openBracket, BracketType.Square);
                        if (Constants.StringStartsWithIgnoringCase(Constants.GetFirstWord(line.Substring(closeBracket + 1)), followingText, false, true))
                        {
                            fullToken = line.Substring(startIndex, 1 + closeBracket - startIndex);
                            // The search starts at the closing bracket, so a followingText that
                            // occurs inside the arguments or the indexer is not found by mistake.
                            return line.IndexOf(followingText, closeBracket);
                        }
                        return -1;
                    }
                    return -1;
                }
                if (Constants.StringStartsWithIgnoringCase(Constants.GetFirstWord(line.Substring(closeParen + 1)), followingText, false, true))
                {
                    fullToken = line.Substring(startIndex, 1 + closeParen - startIndex);
                    return line.IndexOf(followingText, closeParen);
                }
                return -1;
            }
            return -1;
        }
        if (allowIndexer)
        {
            if (Constants.GetNextNonWhitespaceChar(line, startIndex + token.Length) == '[')
            {
                int openBracket = line.IndexOf('[', startIndex);
                int closeBracket = Constants.GetIndexCloseSymbol(line, openBracket, BracketType.Square);
                if (Constants.StringStartsWithIgnoringCase(Constants.GetFirstWord(line.Substring(closeBracket + 1)), followingText, false, true))
                {
                    fullToken = line.Substring(startIndex, 1 + closeBracket - startIndex);
                    return line.IndexOf(followingText, closeBracket);
                }
                return -1;
            }
            return -1;
        }
        // With neither option, the word directly after the token is tested, and the search for
        // followingText starts there.
        if (Constants.StringStartsWithIgnoringCase(Constants.GetFirstWord(line.Substring(startIndex + token.Length)), followingText, false, true))
        {
            return line.IndexOf(followingText, startIndex + token.Length);
        }
        return -1;
    }
    /// <summary>
    /// For the #if section at ifIndex, finds code after a branch that continues that branch's last
    /// statement and copies it into every branch. At each #elif, #else or #endif at depth 1, the
    /// last code line before the directive is tested against the code lines that follow, skipping
    /// directives. stabilizeLine decides, through isContinuation, whether each line continues the
    /// statement. At the matching #endif, the collected lines become "ignore" and the continuation
    /// is added to each branch. Returns whether anything was moved. Nested sections are only
    /// tracked for depth.
    /// </summary>
    internal static bool MoveContinuationIntoConditionalBranches(System.Collections.Generic.List<string> lines, int ifIndex, StabilizeLineMethod stabilizeLine)
    {
        System.Collections.Generic.List<ConditionalBranch> branches = new System.Collections.Generic.List<ConditionalBranch>();
        System.Collections.Generic.List<int> movedIndexes = new System.Collections.Generic.List<int>();
        string continuation = "";
        bool hasElse = false;
        bool moved = false;
        int depth = 0;
        for (int index = ifIndex; index < lines.Count; index++)
        {
            // Depth is checked before the #if test below. The starting #if line is therefore
            // counted but not treated as a branch end, and directives inside nested sections are
            // not treated as ends of this section's branches.
            if (depth == 1)
            {
                if (lines[index].TrimStart(new char[] { }).StartsWith("#else", System.StringComparison.Ordinal))
                {
                    hasElse = true;
                }
                if (lines[index].TrimStart(new char[] { }).StartsWith("#elif", System.StringComparison.Ordinal) || lines[index].TrimStart(new char[] { }).StartsWith("#else", System.StringComparison.Ordinal) || lines[index].TrimStart(new char[] { }).StartsWith("#endif", System.StringComparison.Ordinal))
                {
                    // Every #elif, #else or #endif at depth 1 closes the branch above it and gets
                    // a record. Only the last record's IsContinued flag can be set while it is
                    // being tested.
                    branches.Add(new ConditionalBranch(index, false));
                    int previousIndex = DorbevoCommonForConvertCPlusToJava.PreviousCodeLineIndex(lines, index - 1);
                    // A branch whose last code line is itself a directive, or for non-VB an
                    // attribute line starting "[", has nothing to continue.
                    if (previousIndex > -1 && !lines[previousIndex].TrimStart(new char[] { }).StartsWith("#", System.StringComparison.Ordinal))
                    {
                        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode || !lines[previousIndex].TrimStart(new char[] { }).StartsWith("[", System.StringComparison.Ordinal))
                        {
                            string previousLine = lines[previousIndex].TrimEnd(new char[] { '\r' });
                            string previousComment;
                            DorbevoCommonForConvertCPlusToJava.ExtractComment(ref previousLine, out previousComment);
                            bool done = false;
                            int searchIndex = index - 1;
                            bool movedHere = false;
                            string appended = "";
                            while (!done)
                            {
                                int nextIndex = DorbevoCommonForConvertCPlusToJava.NextCodeLineIndexSkippingDirectives(lines, searchIndex + 1, true);
                                if (nextIndex <= -1)
                                {
                                    break;
                                }
                                searchIndex = nextIndex;
                                string nextLine = lines[nextIndex].Trim();
                                string nextComment;
                                DorbevoCommonForConvertCPlusToJava.ExtractComment(ref nextLine, out nextComment);
                                if (nextLine.Length > 0)
                                {
                                    string combined = previousLine + appended;
                                    // The test is on the branch's last line plus everything
                                    // collected so far, followed by the candidate line. A fresh
                                    // empty Stack and false are passed; only isContinuation is
                                    // read back.
                                    stabilizeLine.Invoke(ref combined, nextLine, new System.Collections.Generic.Stack<string>(), false, out bool isContinuation, out int unusedStart, out int unusedEnd);
                                    if (isContinuation)
                                    {
                                        branches[branches.Count - 1].IsContinued = true;
                                        // Lines are collected only until the first branch that
                                        // moves anything has finished. Later branches can still be
                                        // flagged as continued, and they then receive the same
                                        // continuation text.
                                        if (!moved)
                                        {
                                            movedHere = true;
                                            if (!movedIndexes.Contains(nextIndex))
                                            {
                                                movedIndexes.Add(nextIndex);
                                            }
                                            if (lines[nextIndex].Trim().Length > 0)
                                            {
                                                if (continuation.Length == 0)
                                                {
                                                    continuation = lines[nextIndex];
                                                }
                                                else
                                                {
                                                    continuation = continuation + " " + lines[nextIndex].TrimStart(new char[] { });
                                                }
                                                // appended grows with each collected line, so the
                                                // next test sees the whole statement built up so
                                                // far.
                                                appended = continuation;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        done = true;
                                    }
                                }
                            }
                            // moved is set only after the inner loop ends, so every continuation
                            // line of that branch is collected before collecting stops.
                            if (movedHere)
                            {
                                moved = true;
                            }
                        }
                    }
                }
            }
            if (lines[index].TrimStart(new char[] { }).StartsWith("#if", System.StringComparison.Ordinal))
            {
                depth++;
            }
            else if (lines[index].TrimStart(new char[] { }).StartsWith("#endif", System.StringComparison.Ordinal))
            {
                if (depth == 1)
                {
                    if (!moved)
                    {
                        // Nothing continued any branch, so the section is left unchanged and false
                        // is returned.
                        break;
                    }
                    foreach (int movedIndex in movedIndexes)
                    {
                        lines[movedIndex] = "ignore";
                    }
                    // A section without #else gets one before its #endif, at the #if's
                    // indentation, followed by the continuation. The path where no condition holds
                    // then also gets the continuation.
                    if (!hasElse)
                    {
                        int insertIndex = index;
                        lines.Insert(insertIndex, continuation);
                        lines.Insert(insertIndex, Constants.GetWhitespaceAtStartOfString(lines[ifIndex]) + "#else");
                    }
                    // Branches are handled from last to first, so inserting a line for one branch
                    // does not shift the recorded line indexes of the branches above it.
                    for (int branchIndex = branches.Count - 1; branchIndex >= 0; branchIndex--)
                    {
                        if (branches[branchIndex].IsContinued)
                        {
                            // A continued branch has the continuation joined onto the line just
                            // above its directive. The comment on that line is split off first and
                            // re-appended after LanguageCommentPrefix, so the joined code does not
                            // end up inside the comment.
                            string branchLine = lines[branches[branchIndex].LineIndex - 1].TrimEnd(new char[] { '\r' });
                            string branchComment;
                            DorbevoCommonForConvertCPlusToJava.ExtractComment(ref branchLine, out branchComment);
                            string newLine = branchLine + " " + continuation.TrimStart(new char[] { });
                            if (branchComment.Length > 0)
                            {
                                newLine = newLine + " " + SettingsLanguagesAndKeywords.LanguageCommentPrefix + branchComment;
                            }
                            lines[branches[branchIndex].LineIndex - 1] = newLine;
                        }
                        else
                        {
                            // A branch that was not continued gets the continuation as its own
                            // line, inserted just before its directive.
                            lines.Insert(branches[branchIndex].LineIndex, continuation);
                        }
                    }
                    break;
                }
                depth--;
            }
        }
        return moved;
    }
    /// <summary>
    /// Tells whether the typeName at position is used as a cast. It must be wrapped in '(' and ')'
    /// (spaces allowed), and the ')' must be followed by a name letter, a digit or '('. The '('
    /// must be at column 0 or preceded by a character that is not a name start letter, a digit or
    /// '_', so "f(int) x" is rejected. For "y = (int)x;" with position 5, the '(' at 4 follows '='
    /// and the ')' is followed by 'x', so true is returned. For C# targets, "as T?" also counts.
    /// position + typeName.Length must be inside the line.
    /// </summary>
    internal static bool IsParenthesizedCast(string line, string typeName, int position)
    {
        if (position + typeName.Length < line.Length)
        {
            if (Constants.GetPreviousNonWhitespaceChar(line, position - 1) == '(' && Constants.GetNextNonWhitespaceChar(line, position + typeName.Length) == ')')
            {
                int openIndex = line.LastIndexOf('(', position - 1);
                int closeIndex = line.IndexOf(')', position + typeName.Length);
                if (closeIndex + 1 < line.Length)
                {
                    char nextChar = Constants.GetNextNonWhitespaceChar(line, closeIndex + 1);
                    if (Constants.IsValidNameLetter(nextChar) || char.IsDigit(nextChar) || nextChar == '(')
                    {
                        if (openIndex == 0)
                        {
                            return true;
                        }
                        char previousChar = Constants.GetPreviousNonWhitespaceChar(line, openIndex - 1);
                        if (!Constants.IsValidNameStartLetter(previousChar) && !char.IsDigit(previousChar) && previousChar != '_')
                        {
                            return true;
                        }
                    }
                }
            }
            else if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CSharpCode)
            {
                if (line[position + typeName.Length] == '?' && line.Substring(0, position).EndsWith(" as ", System.StringComparison.Ordinal))
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Requires the trimmed line to start with _g1739._g1772 followed directly by " (" or "(".
    /// Other spacing returns false.
    /// </summary>
    internal static bool IsIfStatement(string line)
    {
        return line.TrimStart(new char[] { }).StartsWith(_g1739._g1772 + " (", System.StringComparison.Ordinal) || line.TrimStart(new char[] { }).StartsWith(_g1739._g1772 + "(", System.StringComparison.Ordinal);
    }
    /// <summary>
    /// Only "else if (" and "else if(" at the start of the trimmed line are recognised. A line such
    /// as "} else if (" returns false.
    /// </summary>
    internal static bool IsElseIfStatement(string line)
    {
        return line.TrimStart(new char[] { }).StartsWith("else if (", System.StringComparison.Ordinal) || line.TrimStart(new char[] { }).StartsWith("else if(", System.StringComparison.Ordinal);
    }
    /// <summary>
    /// Same spacing rule as IsIfStatement, for "while".
    /// </summary>
    internal static bool IsWhileStatement(string line)
    {
        return line.TrimStart(new char[] { }).StartsWith("while (", System.StringComparison.Ordinal) || line.TrimStart(new char[] { }).StartsWith("while(", System.StringComparison.Ordinal);
    }
    /// <summary>
    /// Drops the semicolons after a closing brace when the brace closes a block from earlier lines.
    /// "    };" becomes "    }". The check finds no matching '{' on the same line, so "int a[] =
    /// {1, 2};" keeps its ';'. A line that is just "};" always qualifies. removed reports whether
    /// the line changed.
    /// </summary>
    internal static void RemoveSemicolonAfterClosingBrace(ref string line, out bool removed)
    {
        removed = false;
        if (line.TrimEnd(new char[] { }).EndsWith("};", System.StringComparison.Ordinal))
        {
            if (line.Trim().Length == 2 || Constants.GetPositionOpenSymbol(line.Trim(), line.Trim().Length - 2, BracketType.Curly) == -1)
            {
                removed = true;
                line = line.TrimEnd(new char[] { ';' });
            }
        }
    }
    /// <summary>
    /// Removes every "&lt;...&gt;" group from line. Before each removal, a space is inserted after
    /// the group when the next character is not a space or '.'. For C++ targets, '-' and ':' also
    /// get no space. "List&lt;int&gt;x" becomes "List x", and "List&lt;int&gt; items" becomes "List
    /// items". A '&lt;' without a matching closer is passed over. The search continues just after
    /// where the removed group started.
    /// </summary>
    internal static void RemoveAllGenericArguments(ref string line)
    {
        int openIndex = -1;
        while (openIndex < line.Length - 1 && (openIndex = Constants.IndexOfVariant(line, '<', openIndex + 1, false)) > -1)
        {
            int closeIndex = Constants.GetIndexCloseAngleBracket(line, openIndex);
            if (closeIndex > -1)
            {
                if (closeIndex + 1 < line.Length && line[closeIndex + 1] != ' ' && line[closeIndex + 1] != '.')
                {
                    if (SettingsLanguagesAndKeywords.TargetLanguage != CodeLanguage.CPlusCode || (line[closeIndex + 1] != '-' && line[closeIndex + 1] != ':'))
                    {
                        line = line.Insert(closeIndex + 1, " ");
                    }
                }
                line = line.Remove(openIndex, 1 + closeIndex - openIndex);
                // Removal can leave double spaces, which RemoveExtraWhitespace is called to tidy
                // before the next search.
                Constants.RemoveExtraWhitespace(ref line);
            }
        }
    }
    /// <summary>
    /// Removes only the first "&lt;...&gt;" group and returns it, brackets included, in
    /// genericArguments. "Foo&lt;T&gt;(x)" gives "&lt;T&gt;" and the line "Foo (x)", because a
    /// space is inserted after the group before it is cut. genericArguments stays empty when there
    /// is no '&lt;' or it has no closer.
    /// </summary>
    internal static void RemoveGenericArguments(ref string line, out string genericArguments)
    {
        genericArguments = "";
        int openIndex = Constants.IndexOfVariant(line, '<', 0, false);
        if (openIndex > -1)
        {
            int closeIndex = Constants.GetIndexCloseAngleBracket(line, openIndex);
            if (closeIndex > -1)
            {
                if (closeIndex + 1 < line.Length && line[closeIndex + 1] != ' ' && line[closeIndex + 1] != '.')
                {
                    if (SettingsLanguagesAndKeywords.TargetLanguage != CodeLanguage.CPlusCode || (line[closeIndex + 1] != '-' && line[closeIndex + 1] != ':'))
                    {
                        line = line.Insert(closeIndex + 1, " ");
                    }
                }
                int length = 1 + closeIndex - openIndex;
                genericArguments = line.Substring(openIndex, length);
                line = line.Remove(openIndex, length);
                Constants.RemoveExtraWhitespace(ref line);
            }
        }
    }
    /// <summary>
    /// Appends an else header to output at the given indent: _g1739._g1755 with words capitalised
    /// for VB, and for other languages _g1739._g1755 plus a "{" line. Then the chain starting at
    /// lineIndex, whose end the delegate reports, is moved one Tab deeper. A placeholder line with
    /// TempClosingBrace after LanguageCommentPrefix is inserted after it, for a later step to turn
    /// into the closing line. If the delegate returns -1, only the header is appended.
    /// </summary>
    internal static void AppendElseBlock(System.Text.StringBuilder output, System.Collections.Generic.List<string> lines, int lineIndex, string indent, LastLineOfIfElseSequenceDelegate lastLineOfIfElseSequence)
    {
        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
        {
            output.Append(Constants.NewLineString + indent + Constants.CapitalizeWords(_g1739._g1755));
        }
        else
        {
            output.Append(Constants.NewLineString + indent + _g1739._g1755);
            output.Append(Constants.NewLineString + indent + "{");
        }
        int lastIndex = lastLineOfIfElseSequence.Invoke(lines, lineIndex);
        if (lastIndex == -1)
        {
            return;
        }
        for (int index = lineIndex; index <= lastIndex; index++)
        {
            // Lines lineIndex through lastIndex all gain one Tab, so the nested chain is indented
            // under the new else.
            lines[index] = DorbevoCommonForConvertCPlusToJava.Tab + lines[index];
        }
        lines.Insert(lastIndex + 1, indent + SettingsLanguagesAndKeywords.LanguageCommentPrefix + TempClosingBrace);
    }
    /// <summary>
    /// Looks at the first non-space character from position + 2, with position pointing at the
    /// start of a two-character token. followedByLetter is set when that character is a valid name
    /// letter, and notFollowedByLetter is always its opposite. When position + 2 is at or past the
    /// end of the line, it counts as not followed by a letter.
    /// </summary>
    internal static void CheckFollowingCharacter(string line, int position, out bool followedByLetter, out bool notFollowedByLetter)
    {
        if (position + 2 >= line.Length)
        {
            notFollowedByLetter = true;
            followedByLetter = false;
            return;
        }
        char nextChar = line.Substring(position + 2).Trim()[0];
        if (Constants.IsValidNameLetter(nextChar))
        {
            followedByLetter = true;
            notFollowedByLetter = false;
            return;
        }
        notFollowedByLetter = true;
        followedByLetter = false;
    }
    /// <summary>
    /// Removes every entry whose ScopeDepth is at least startLine. The walk goes from the end
    /// backward so that RemoveAt does not shift entries that have not been checked yet.
    /// </summary>
    internal static void RemoveEntriesFromLine(int startLine, System.Collections.Generic.List<VariableInfo> entries)
    {
        for (int index = entries.Count - 1; index >= 0; index--)
        {
            if (entries[index].ScopeDepth >= startLine)
            {
                entries.RemoveAt(index);
            }
        }
    }
    /// <summary>
    /// Puts text at the start of each branch of the #if section at ifIndex. After each #if, #elif
    /// or #else at depth 1, text is prepended to the first code line that follows, with that line's
    /// indentation dropped. If a directive comes first, text is inserted as its own line before the
    /// #elif or #else. A section without #else gains "#else" plus text before its #endif. Spaces
    /// are removed before the directive tests, so "# if" counts as "#if".
    /// </summary>
    internal static void InsertTextInConditionalBranches(System.Collections.Generic.List<string> lines, string text, int ifIndex)
    {
        int depth = 0;
        bool pending = false;
        bool inElse = false;
        for (int index = ifIndex; index < lines.Count; index++)
        {
            string compact = lines[index].TrimStart(new char[] { }).Replace(" ", "");
            if (compact.StartsWith("#if", System.StringComparison.Ordinal))
            {
                depth++;
            }
            else if (compact.StartsWith("#endif", System.StringComparison.Ordinal))
            {
                // The #endif that closes this section. With no #else seen, the inserted lines make
                // the path where no condition holds also run text.
                if (depth == 1)
                {
                    if (inElse)
                    {
                        break;
                    }
                    lines.Insert(index, text);
                    lines.Insert(index, "#else");
                    return;
                }
                depth--;
            }
            if (depth == 1)
            {
                if (pending)
                {
                    // The first real code line of the branch takes the text. Comments and
                    // directives are passed over while the insert is still pending.
                    if (lines[index].Trim().Length > 0 && !compact.StartsWith(SettingsLanguagesAndKeywords.LanguageCommentPrefix, System.StringComparison.Ordinal) && !compact.StartsWith("#", System.StringComparison.Ordinal))
                    {
                        lines[index] = text.TrimEnd(new char[] { }) + lines[index].TrimStart(new char[] { });
                        pending = false;
                    }
                    else if (compact.StartsWith("#elif", System.StringComparison.Ordinal) || compact.StartsWith("#else", System.StringComparison.Ordinal))
                    {
                        lines.Insert(index, text);
                        pending = false;
                    }
                }
                else if (compact.StartsWith("#if", System.StringComparison.Ordinal) || compact.StartsWith("#elif", System.StringComparison.Ordinal))
                {
                    pending = true;
                }
                else if (compact.StartsWith("#else", System.StringComparison.Ordinal))
                {
                    pending = true;
                    inElse = true;
                }
            }
        }
    }
    /// <summary>
    /// Returns the index of the #endif that closes the section opened at ifIndex, or -1. Every line
    /// starting with "#if" once spaces are removed raises depth, including #ifdef and #ifndef, so
    /// nested sections are skipped.
    /// </summary>
    internal static int FindMatchingEndif(System.Collections.Generic.List<string> lines, int ifIndex)
    {
        int depth = 1;
        for (int index = ifIndex + 1; index < lines.Count; index++)
        {
            string compact = lines[index].TrimStart(new char[] { }).Replace(" ", "");
            if (compact.StartsWith("#if", System.StringComparison.Ordinal))
            {
                depth++;
            }
            else if (compact.StartsWith("#endif", System.StringComparison.Ordinal))
            {
                depth--;
                if (depth == 0)
                {
                    return index;
                }
            }
        }
        return -1;
    }
    /// <summary>
    /// Drops the header at lineIndex and, where possible, the braces of the block after it. The
    /// next code line must start with "{", its end must be found by FindBlockEnd, and some code
    /// line must follow the block that does not start with "else". Then both brace lines become
    /// "ignore" and the inner lines are re-indented to the header's indentation. In every case the
    /// header itself becomes "ignore".
    /// </summary>
    internal static void UnwrapBlock(System.Collections.Generic.List<string> lines, int lineIndex)
    {
        int braceIndex = DorbevoCommonForConvertCPlusToJava.NextCodeLineIndexSkippingDirectives(lines, lineIndex + 1, true);
        if (braceIndex > -1 && lines[braceIndex].IndexOf('{') > -1 && lines[braceIndex].TrimStart(new char[] { }).StartsWith("{", System.StringComparison.Ordinal))
        {
            int closeIndex = FindBlockEnd(lines, braceIndex);
            if (closeIndex > -1)
            {
                int nextIndex = DorbevoCommonForConvertCPlusToJava.NextCodeLineIndexSkippingDirectives(lines, closeIndex + 1, true);
                // A block followed by "else" keeps its braces, because the else still needs the
                // block in front of it.
                if (nextIndex > -1 && !lines[nextIndex].TrimStart(new char[] { }).StartsWith("else", System.StringComparison.Ordinal))
                {
                    lines[braceIndex] = "ignore";
                    lines[closeIndex] = "ignore";
                    for (int index = braceIndex + 1; index < closeIndex; index++)
                    {
                        lines[index] = Constants.GetWhitespaceAtStartOfString(lines[lineIndex]) + lines[index].TrimStart(new char[] { });
                    }
                }
            }
        }
        lines[lineIndex] = "ignore";
    }
    /// <summary>
    /// Takes the preserve and continue markers out of line and reports what was found. A line that
    /// starts with MultilinePreserveMarker has its indentation converted to tabs and the marker
    /// removed, and isPreservedLine is set. A marker in the middle of the line splits it: the text
    /// after the marker goes to preservedText and the line is cut before it. Any
    /// ContinueCodeAfterCommentMarker is then removed and reported. Lines with fewer than two
    /// non-space characters are left unchanged.
    /// </summary>
    internal static void ExtractPreserveMarkers(ref string line, out string preservedText, out bool isPreservedLine, out bool continuesAfterComment)
    {
        preservedText = "";
        isPreservedLine = false;
        continuesAfterComment = false;
        if (line.Trim().Length > 1)
        {
            int markerIndex;
            if (line.TrimStart(new char[] { }).StartsWith(MultilinePreserveMarker, System.StringComparison.Ordinal))
            {
                line = DorbevoCommonForConvertCPlusToJava.ConvertIndentationToTabs(line);
                line = Constants.GetWhitespaceAtStartOfString(line) + line.TrimStart(new char[] { }).Substring(MultilinePreserveMarker.Length);
                isPreservedLine = true;
            }
            else
            {
                markerIndex = line.IndexOf(MultilinePreserveMarker, System.StringComparison.Ordinal);
                if (markerIndex > -1)
                {
                    preservedText = line.Substring(markerIndex).Substring(MultilinePreserveMarker.Length);
                    line = line.Substring(0, markerIndex).TrimEnd(new char[] { });
                }
            }
            // Removes any remaining occurrence of the marker text without its leading slashes.
            Constants.ReplaceVariant(ref line, MultilinePreserveMarker.TrimStart(new char[] { '/' }), "", true, false, true);
            if (line.Contains(ContinueCodeAfterCommentMarker))
            {
                continuesAfterComment = true;
                line = line.Replace(ContinueCodeAfterCommentMarker, "");
            }
        }
    }
    /// <summary>
    /// Handles "#ifdef X" and "#if defined(X)" when X appears in the ';'-separated
    /// ConversionOptions.CodeInactiveTokens list, compared exactly and case-sensitively. For "#if
    /// defined(FOO)", spaces are removed, "#ifdefined(" is cut off and the trailing ')' is trimmed,
    /// giving "FOO". Lines of the first branch are tagged with the copy-without-conversion text
    /// after their indentation is turned into tabs, and some directives are changed. Returns true
    /// once a symbol matches and its #endif is found. The directive line at lineIndex is not
    /// changed here.
    /// </summary>
    internal static bool KeepDefinedSymbolSection(string directive, System.Collections.Generic.List<string> lines, int lineIndex)
    {
        string symbol;
        if (directive.TrimStart(new char[] { }).StartsWith("#ifdef ", System.StringComparison.Ordinal))
        {
            symbol = directive.TrimStart(new char[] { }).Substring("#ifdef ".Length).Trim();
        }
        else if (directive.TrimStart(new char[] { }).StartsWith("#if defined", System.StringComparison.Ordinal))
        {
            symbol = directive.TrimStart(new char[] { }).Replace(" ", "").Substring("#ifdefined(".Length).TrimEnd(new char[] { ')' }).Trim();
        }
        else
        {
            return false;
        }
        string definedSymbols = ConversionOptions.CodeInactiveTokens;
        string[] symbols = definedSymbols.Split(new char[] { ';' });
        for (int index = 0; index < symbols.Length; index++)
        {
            if (symbol == symbols[index])
            {
                int endifIndex = FindMatchingEndif(lines, lineIndex);
                if (endifIndex == -1)
                {
                    return false;
                }
                if (DorbevoCommonForConvertCPlusToJava.HasElseDirective(lines, lineIndex + 1, out int elseIndex, out int elifIndex))
                {
                    // With an #elif, that directive becomes "#if", starting a section of its own,
                    // and only the lines before it are tagged.
                    if (elifIndex > -1)
                    {
                        lines[elifIndex] = lines[elifIndex].Replace("#elif", "#if");
                        for (int copyIndex = lineIndex + 1; copyIndex < elifIndex; copyIndex++)
                        {
                            lines[copyIndex] = "//DorbevoCopyWithoutConversion" + DorbevoCommonForConvertCPlusToJava.ConvertIndentationToTabs(lines[copyIndex]);
                        }
                    }
                    else
                    {
                        // With an #else, both the #else and the #endif become "ignore". The lines
                        // before the #else are tagged; the lines after it stay in place without a
                        // tag.
                        lines[endifIndex] = "ignore";
                        lines[elseIndex] = "ignore";
                        for (int copyIndex = lineIndex + 1; copyIndex < elseIndex; copyIndex++)
                        {
                            lines[copyIndex] = "//DorbevoCopyWithoutConversion" + DorbevoCommonForConvertCPlusToJava.ConvertIndentationToTabs(lines[copyIndex]);
                        }
                    }
                }
                else
                {
                    // Without #else or #elif, the #endif becomes "ignore" and the whole body is
                    // tagged.
                    lines[endifIndex] = "ignore";
                    for (int copyIndex = lineIndex + 1; copyIndex < endifIndex; copyIndex++)
                    {
                        lines[copyIndex] = "//DorbevoCopyWithoutConversion" + DorbevoCommonForConvertCPlusToJava.ConvertIndentationToTabs(lines[copyIndex]);
                    }
                }
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Removes every occurrence of the copy-without-conversion text, but only from lines that begin
    /// with it after indentation.
    /// </summary>
    internal static void RemoveCopyWithoutConversionMarker(ref string line)
    {
        if (line.TrimStart(new char[] { }).StartsWith("//DorbevoCopyWithoutConversion", System.StringComparison.Ordinal))
        {
            line = line.Replace("//DorbevoCopyWithoutConversion", "");
        }
    }
    /// <summary>
    /// Drops the first branch of the #if section at lineIndex: every line after lineIndex up to the
    /// #elif, #else or #endif becomes "ignore". The directive line at lineIndex is not changed
    /// here. endifRemoved is carried from call to call by the caller. It is set only when a section
    /// without #else loses its #endif. When it is already set and keepDirectives is false, an #elif
    /// becomes "#if", or an #else and its #endif become "ignore". Nothing changes when the #endif
    /// cannot be found.
    /// </summary>
    internal static void RemoveInactiveConditionalSection(bool keepDirectives, System.Collections.Generic.List<string> lines, int lineIndex, ref bool endifRemoved)
    {
        int endifIndex = FindMatchingEndif(lines, lineIndex);
        if (endifIndex == -1)
        {
            return;
        }
        if (DorbevoCommonForConvertCPlusToJava.HasElseDirective(lines, lineIndex + 1, out int elseIndex, out int elifIndex))
        {
            if (elifIndex > -1)
            {
                if (!keepDirectives)
                {
                    if (endifRemoved)
                    {
                        lines[elifIndex] = lines[elifIndex].Replace("#elif", "#if");
                    }
                }
                // Only the lines before the #elif are dropped; the later branches remain.
                for (int removeIndex = lineIndex + 1; removeIndex < elifIndex; removeIndex++)
                {
                    lines[removeIndex] = "ignore";
                }
                return;
            }
            if (!keepDirectives)
            {
                if (endifRemoved)
                {
                    lines[endifIndex] = "ignore";
                    lines[elseIndex] = "ignore";
                }
            }
            for (int elseRemoveIndex = lineIndex + 1; elseRemoveIndex < elseIndex; elseRemoveIndex++)
            {
                lines[elseRemoveIndex] = "ignore";
            }
            return;
        }
        // With no other branch, the #endif goes too unless directives are kept, and the flag
        // records this for later calls.
        if (!keepDirectives)
        {
            lines[endifIndex] = "ignore";
            endifRemoved = true;
        }
        for (int endifRemoveIndex = lineIndex + 1; endifRemoveIndex < endifIndex; endifRemoveIndex++)
        {
            lines[endifRemoveIndex] = "ignore";
        }
    }
    /// <summary>
    /// Normalises spacing in a statement line in a fixed order, because later replacements rely on
    /// earlier ones. It spaces "=new", puts a space in "return(" and "throw(", tightens spaces
    /// inside brackets and before commas, and joins operators split by a space. It then collapses
    /// "x = x op= y" forms, adds a 0 after a bare decimal point for C++ and Java targets, and pulls
    /// a semicolon back against the code.
    /// </summary>
    internal static void NormalizeSpacing(ref string line, System.Collections.Generic.List<string> lines, ref int lineIndex)
    {
        if (line.IndexOf('=') > -1)
        {
            Constants.ReplaceVariant(ref line, " =new ", " = new ", true, false, true);
            Constants.ReplaceVariant(ref line, "=new ", " = new ", true, false, true);
        }
        if (line.IndexOf('(') > -1)
        {
            // "return(x)" becomes "return (x)"; the space goes before the first '(' on the line.
            if (line.TrimStart(new char[] { }).StartsWith("return(") || line.TrimStart(new char[] { }).StartsWith("throw("))
            {
                int openIndex = line.IndexOf('(');
                line = line.Insert(openIndex, " ");
            }
        }
        Constants.ReplaceVariant(ref line, "< =", "<=", true, false, true);
        Constants.ReplaceVariant(ref line, "> =", ">=", true, false, true);
        Constants.ReplaceVariant(ref line, ") (", ")(", true, false, true);
        Constants.ReplaceVariant(ref line, "( ", "(", true, false, true);
        Constants.ReplaceVariant(ref line, " )", ")", true, false, true);
        Constants.ReplaceVariant(ref line, "] [", "][", true, false, true);
        Constants.ReplaceVariant(ref line, "[ ", "[", true, false, true);
        Constants.ReplaceVariant(ref line, " ]", "]", true, false, true);
        Constants.ReplaceVariant(ref line, ", ]", ",]", true, false, true);
        Constants.ReplaceVariant(ref line, "[ ]", "[]", true, false, true);
        Constants.ReplaceVariant(ref line, ") [", ")[", true, false, true);
        Constants.ReplaceVariant(ref line, " ,", ",", true, false, true);
        // A trailing comma before a closing brace is dropped: "{1, 2,}" becomes "{1, 2}" and "{1,
        // 2, }" becomes "{1, 2 }".
        Constants.ReplaceVariant(ref line, ",}", "}", true, false, true);
        Constants.ReplaceVariant(ref line, ", }", " }", true, false, true);
        Constants.ReplaceVariant(ref line, "+ +", "++", true, false, true);
        Constants.ReplaceVariant(ref line, "- -", "--", true, false, true);
        Constants.ReplaceVariant(ref line, "+ =", "+=", true, false, true);
        Constants.ReplaceVariant(ref line, "- =", "-=", true, false, true);
        // "+ +" has just been joined to "++", so a run of three pluses is split as "+ ++". "a+++b"
        // becomes "a+ ++b".
        Constants.ReplaceVariant(ref line, "+++", "+ ++", true, false, true);
        Constants.ReplaceVariant(ref line, "---", "- --", true, false, true);
        Constants.ReplaceVariant(ref line, "> >", ">>", true, false, true);
        // Only the first compound operator found is used, tried in the order "+=", "-=", "*=",
        // "/=".
        int compoundIndex = line.IndexOf("+=");
        if (compoundIndex == -1)
        {
            compoundIndex = line.IndexOf("-=");
        }
        if (compoundIndex == -1)
        {
            compoundIndex = line.IndexOf("*=");
        }
        if (compoundIndex == -1)
        {
            compoundIndex = line.IndexOf("/=");
        }
        if (compoundIndex > -1)
        {
            string left = line.Substring(0, compoundIndex);
            int equalsIndex = left.IndexOf('=');
            if (equalsIndex > -1 && equalsIndex + 1 < line.Length)
            {
                string target = left.Substring(0, equalsIndex).Trim();
                string source = left.Substring(equalsIndex + 1).Trim();
                // "a = a += 1;" has left "a = a " with the same name on both sides of its '=', so
                // the line becomes "a += 1;" at the original indentation.
                if (target == source)
                {
                    line = Constants.GetWhitespaceAtStartOfString(line) + target + " " + line.Substring(compoundIndex);
                }
            }
        }
        // For C++ and Java targets, a digit followed by '.' and then a non-digit, non-name
        // character gets a 0 inserted: "x = 1.;" becomes "x = 1.0;". "2.f" becomes "2.0f" when no
        // name character follows the 'f'. "1.5" and "v1.x" are left unchanged.
        if (SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.CPlusCode || SettingsLanguagesAndKeywords.TargetLanguage == CodeLanguage.JavaCode)
        {
            foreach (char digit in Digits)
            {
                for (int index = -1; (index = Constants.IndexOfVariant(line, digit + ".", index + 1, true, true)) > -1;)
                {
                    // A dot at the very end of the line is left as it is.
                    if (index + 2 == line.Length)
                    {
                        break;
                    }
                    char next = line[index + 2];
                    if (next == 'f' || next == 'F')
                    {
                        char afterSuffix = index + 3 < line.Length ? line[index + 3] : ' ';
                        if (!char.IsDigit(afterSuffix) && !Constants.IsValidNameLetter(afterSuffix))
                        {
                            line = line.Insert(index + 2, "0");
                        }
                    }
                    else if (!char.IsDigit(next) && !Constants.IsValidNameLetter(next))
                    {
                        line = line.Insert(index + 2, "0");
                    }
                }
            }
        }
        // "return x ;" becomes "return x;". A line that is only ";" is left alone.
        if (line.EndsWith(" ;", System.StringComparison.Ordinal) && line.Trim() != ";")
        {
            line = line.TrimEnd(new char[] { ';' }).TrimEnd(new char[] { }) + ";";
        }
    }
    /// <summary>
    /// Returns the top-level arguments of the angle-bracket group at the start of text, each
    /// trimmed: "&lt;K, V&gt;" gives "K" and "V". The group's text comes from
    /// GetChildOrParentString and is split on ',' by SplitIgnoringNested. Text that is empty or
    /// does not start with '&lt;' returns null rather than an empty list.
    /// </summary>
    internal static System.Collections.Generic.List<string> GetGenericArguments(string text)
    {
        if (text.Length == 0 || text[0] != '<')
        {
            return null;
        }
        System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
        string content = Constants.GetChildOrParentString(text, 0, BracketType.Angle).Trim();
        string[] parts = Constants.SplitIgnoringNested(content, ',');
        for (int index = 0; index < parts.Length; index++)
        {
            result.Add(parts[index].Trim());
        }
        return result;
    }
    /// <summary>
    /// When a '!' comes right before the expression at startIndex (spaces allowed), the first "==
    /// 0" at or after comparisonIndex becomes "&gt; 0" and the '!' is removed. "!a == 0" with
    /// startIndex 1 becomes "a &gt; 0". startIndex and comparisonIndex each move left by one to
    /// stay on the same characters. If the removal leaves two spaces before the expression, one is
    /// removed and both indexes move left once more.
    /// </summary>
    internal static void InvertNegatedZeroComparison(ref string line, ref int startIndex, ref int comparisonIndex)
    {
        if (startIndex > 0 && Constants.GetPreviousNonWhitespaceChar(line, startIndex - 1) == '!')
        {
            int zeroIndex = line.IndexOf("== 0", comparisonIndex);
            Constants.ReplaceAt(ref line, zeroIndex, 2, ">");
            int notIndex = line.LastIndexOf('!', startIndex - 1);
            line = line.Remove(notIndex, 1);
            startIndex = startIndex - 1;
            comparisonIndex = comparisonIndex - 1;
            if (line.Substring(0, startIndex).EndsWith("  "))
            {
                line = line.Remove(startIndex - 1, 1);
                startIndex = startIndex - 1;
                comparisonIndex = comparisonIndex - 1;
            }
        }
    }
    /// <summary>
    /// Tells whether the range from startIndex to endIndex sits just after a '(' and is followed by
    /// '=' that is not "==", as in "(a = b)". openParen and closeParen report the enclosing
    /// parentheses. True is returned only when the '(' has a matching ')' and the trimmed line does
    /// not start with _g1739._g1767. When the range is not in that position, both outs are -1. When
    /// only the later checks fail, they keep the positions found.
    /// </summary>
    internal static bool IsParenthesizedAssignment(string line, int startIndex, int endIndex, out int openParen, out int closeParen)
    {
        if (startIndex > 0 && Constants.GetPreviousNonWhitespaceChar(line, startIndex - 1) == '(' && endIndex < line.Length && Constants.GetNextNonWhitespaceChar(line, endIndex) == '=' && !line.Substring(endIndex).TrimStart(new char[] { }).StartsWith("=="))
        {
            openParen = line.LastIndexOf('(', startIndex - 1);
            closeParen = Constants.GetPositionCloseSymbol(line, openParen, BracketType.Round);
            if (closeParen > -1)
            {
                if (!Constants.StringStartsWithIgnoringCase(line.TrimStart(new char[] { }), _g1739._g1767, false, true))
                {
                    return true;
                }
            }
        }
        else
        {
            openParen = -1;
            closeParen = -1;
        }
        return false;
    }
    /// <summary>
    /// One record per branch end in MoveContinuationIntoConditionalBranches. LineIndex is the line
    /// of the #elif, #else or #endif that closes the branch. IsContinued is set when code after it
    /// continued that branch's last statement.
    /// </summary>
    private class ConditionalBranch
    {
        internal int LineIndex;
        internal bool IsContinued;
        internal ConditionalBranch(int lineIndex, bool isContinued)
        {
            LineIndex = lineIndex;
            IsContinued = isContinued;
        }
    }
}
