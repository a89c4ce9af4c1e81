using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JavaConverter;
using cpptojavaport;
using LangTrans;

/// <summary>
/// Holds only static helpers; the one piece of changing state is multilineIndent, and the other
/// static fields are fixed name lists. Positions passed between helpers are character indexes into
/// the string as it stands at that moment, so several helpers shift start and end by the length of
/// text they insert, which lets later steps still find the same name.
/// </summary>
internal static class CppLineConversions
{
    internal static void ConvertBlockCommentsInLines(List<string> lines)
    {
        LineBlockUtilities.SplitCodeAfterBlockComments(lines);
        bool inMultilineComment = false;
        // The index starts one before the first line and is advanced at the top of the body, so
        // the bound is Count - 1; with an empty list the body never runs.
        int i = -1;
        while (i < lines.Count - 1)
        {
            // Starts a new statement in WarningHelper before any warning can be queued for this
            // line.
            WarningHelper.BeginStatement();
            i++;
            int lineIndex = i;

            string rawLine = lines[i];
            var line = rawLine.TrimEnd(new char[] { '\r' });
            // Lines that already start with // are left alone, except inside an open block
            // comment, where a leading // is only comment text and the line still needs the
            // continuation treatment.
            var isLineComment = line.Trim().StartsWith("//", StringComparison.Ordinal);
            if (!isLineComment || inMultilineComment)
            {
                // The converted flag is not used here; only the rewritten text and the comment
                // state matter to this loop.
                ConvertBlockComment(ref line, lines, ref lineIndex, ref inMultilineComment, out bool converted);
                // Warnings queued while converting this line are inserted above it, pushing the
                // line down; adding insertedCount keeps i on the same source line so the
                // write-back lands on it. With two warnings inserted when i is 5, the line moves
                // to 7 and i becomes 7.
                WarningHelper.InsertPendingWarnings(lines, i, out int insertedCount);
                i += insertedCount;
                lines[i] = line;
            }
        }
    }

    static void ConvertBlockComment(ref string line, List<string> lines, ref int lineIndex, ref bool inMultilineComment, out bool converted)
    {
        converted = false;
        if (inMultilineComment) // inside a multiline /* */ comment
        {
            int commentEnd = line.IndexOf("*/");
            if (commentEnd > -1)
            {
                if (line.Length > commentEnd + 2 && line.Substring(commentEnd + 2).Trim().Length > 0)
                {
                    WarningHelper.AddWarning(CommentKind.Note, "Beginning of line comments are not maintained by " + Application.ProductName);
                    WarningHelper.AddStatementQuote();
                    line = Constants.GetWhitespaceAtStartOfString(line) + line.Substring(commentEnd + 2).Trim();
                }
                else
                {
                    // The comment ends here with nothing after it, so the whole line is the last
                    // comment line.
                    switch (SettingsLanguagesAndKeywords.Language)
                    {
                        case CodeLanguage.VBCode:
                            Constants.ReplaceAt(ref line, commentEnd, 2, "");
                            line = "//" + line;
                            break;
                        default:
                            // When the line begins with the indentation recorded on the opening
                            // line, the marker goes right after that indentation and the rest is
                            // kept verbatim, so deeper inner indentation survives; otherwise the
                            // line's own whitespace is reused and the rest is trimmed. With
                            // multilineIndent '    ' and line '      * text', the result is '
                            // //Dorbevo multiline preserve  * text'. When multilineIndent is empty
                            // this test is always true and the marker lands at column zero, ahead
                            // of the line's own indentation.
                            if (line.StartsWith(multilineIndent, StringComparison.Ordinal))
                            {
                                line = multilineIndent + "//Dorbevo multiline preserve" + line.Substring(multilineIndent.Length);
                            }
                            else
                            {
                                line = Constants.GetWhitespaceAtStartOfString(line) + "//Dorbevo multiline preserve" + line.TrimStart(new char[0]);
                            }
                            break;
                    }
                    converted = true;
                }
                inMultilineComment = false;
                return;
            }
            else
            {
                // No close on this line: it is a middle line of the comment, marked the same way,
                // and the comment stays open for the next call.
                switch (SettingsLanguagesAndKeywords.Language)
                {
                    case CodeLanguage.VBCode:
                        line = "//" + line;
                        break;
                    default:
                        if (line.StartsWith(multilineIndent, StringComparison.Ordinal))
                        {
                            line = multilineIndent + "//Dorbevo multiline preserve" + line.Substring(multilineIndent.Length);
                        }
                        else
                        {
                            line = Constants.GetWhitespaceAtStartOfString(line) + "//Dorbevo multiline preserve" + line.TrimStart(new char[0]);
                        }
                        break;
                }
                converted = true;
                return;
            }
        }
        else
        {
            if (Constants.IndexOfVariant(line, "/*", 0, false, true) > -1) // ignore ones in quotes
            {
                // Reset for every line that opens a comment; only the start-of-line branch below
                // records a new value, so after a comment opened in mid-line the continuation
                // lines see an empty indent.
                multilineIndent = "";
                int i = -1;
                while ((i = Constants.IndexOfVariant(line, "/*", i + 1, false, true)) > -1)
                {
                    bool startsLine;
                    if (line.Trim().StartsWith("/*", StringComparison.Ordinal))
                    {
                        startsLine = true;
                    }
                    else
                    {
                        if (line[i - 1] == '/')
                        {
                            return;
                        }
                        startsLine = false;
                    }
                    int commentEnd = line.IndexOf("*/", i + 2);
                    if (commentEnd > -1 && commentEnd + 2 < line.Length)
                    {
                        if (line.Substring(commentEnd + 2).StartsWith("/*"))
                        {
                            commentEnd = line.IndexOf("*/", commentEnd + 2);
                        }
                        else if (line.Substring(commentEnd + 1).StartsWith("//Dorbevo continue code after comment"))
                        {
                            commentEnd = line.IndexOf("*/", commentEnd + "//Dorbevo continue code after comment".Length);
                        }
                    }
                    if (commentEnd == -1) // no close "*/" on the same line, so this is a multiline comment
                    {
                        inMultilineComment = true;
                        if (startsLine) // line starts with "/*"
                        {
                            switch (SettingsLanguagesAndKeywords.Language)
                            {
                                case CodeLanguage.VBCode:
                                    line = "//" + line.Remove(i, 2);
                                    break;
                                default:
                                    // The opening line's indentation is recorded so the
                                    // continuation lines can line their markers up with it.
                                    multilineIndent = Constants.GetWhitespaceAtStartOfString(line);
                                    line = Constants.GetWhitespaceAtStartOfString(line) + "//Dorbevo multiline preserve" + line.TrimStart(new char[0]);
                                    i += ("//Dorbevo multiline preserve").Length;
                                    break;
                            }
                            converted = true;
                        }
                        else if (Constants.GetPreviousNonWhitespaceChar(line, i - 1) == '{') // move the comment start to its own line, e.g. {/* multiline
                        {
                            int braceIndex = line.LastIndexOf('{', i);
                            string commentText = line.Substring(i);
                            lineIndex = lineIndex + 1;
                            lines.Insert(lineIndex, Constants.GetWhitespaceAtStartOfString(line) + "{");
                            lineIndex = lineIndex + 1;
                            lines.Insert(lineIndex, Constants.GetWhitespaceAtStartOfString(line) + commentText);
                            line = line.Substring(0, braceIndex).TrimEnd(new char[0]);
                            inMultilineComment = false;
                            return;
                        }
                        else
                        {
                            switch (SettingsLanguagesAndKeywords.Language)
                            {
                                case CodeLanguage.VBCode:
                                    Constants.ReplaceAt(ref line, i, 2, "//");
                                    break;
                                default:
                                    line = line.Insert(i, "//Dorbevo multiline preserve");
                                    i += ("//Dorbevo multiline preserve").Length;
                                    break;
                            }
                        }
                    }
                    else if (line.Length > commentEnd + 2 && line.Substring(commentEnd + 2).Trim().Length > 0)
                    {
                        if (startsLine)
                        {
                            line = Constants.GetWhitespaceAtStartOfString(line) + line.Substring(commentEnd + 2).Trim();
                            WarningHelper.AddWarning(CommentKind.Note, "Beginning of line comments are not maintained by " + Application.ProductName);
                        }
                        else
                        {
                            line = line.Substring(0, i) + line.Substring(commentEnd + 2);
                            Constants.RemoveExtraWhitespace(ref line);
                            WarningHelper.AddWarning(CommentKind.Note, "Embedded comments are not maintained by " + Application.ProductName);
                        }
                        WarningHelper.AddStatementQuote();
                    }
                    else
                    {
                        if (startsLine) // line starts with "/*"
                        {
                            switch (SettingsLanguagesAndKeywords.Language)
                            {
                                case CodeLanguage.VBCode:
                                    Constants.ReplaceAt(ref line, commentEnd, 2, "");
                                    Constants.ReplaceAt(ref line, i, 2, "//");
                                    break;
                                default:
                                    // Other targets keep the whole comment behind the marker.
                                    line = Constants.GetWhitespaceAtStartOfString(line) + "//Dorbevo multiline preserve" + line.TrimStart(new char[0]);
                                    i += ("//Dorbevo multiline preserve").Length;
                                    break;
                            }
                            converted = true;
                        }
                        else
                        {
                            Constants.ReplaceAt(ref line, commentEnd, 2, "");
                            Constants.ReplaceAt(ref line, i, 2, "//");
                            // If the close was followed by the continuation marker, that marker
                            // now sits at the end of the line and is cut off.
                            if (line.EndsWith("//Dorbevo continue code after comment", StringComparison.Ordinal))
                            {
                                line = line.Substring(0, line.Length - ("//Dorbevo continue code after comment").Length);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Prefixes an access keyword unless LineStartsWithAccessModifier finds one already. A
    /// non-empty accessModifier is used as given; when it is empty, isPublic picks Public or
    /// Private in VB, and _g1739._g1790 or _g1739._g1787 for other targets. The line is trimmed and
    /// its leading whitespace is put back in front of the keyword.
    /// </summary>
    internal static void EnsureAccessModifier(ref string line, string accessModifier, bool unusedOption, bool isPublic)
    {
        if (!SettingsLanguagesAndKeywords.LineStartsWithAccessModifier(line))
        {
            if (accessModifier.Length > 0)
            {
                line = Constants.GetWhitespaceAtStartOfString(line) + accessModifier + " " + line.Trim();
            }
            else
            {
                switch (SettingsLanguagesAndKeywords.Language)
                {
                    case CodeLanguage.VBCode:
                        if (isPublic)
                        {
                            line = Constants.GetWhitespaceAtStartOfString(line) + "Public " + line.Trim();
                        }
                        else
                        {
                            line = Constants.GetWhitespaceAtStartOfString(line) + "Private " + line.Trim();
                        }
                        break;
                    default:
                        if (isPublic)
                        {
                            line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1790 + " " + line.Trim();
                        }
                        else
                        {
                            line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1787 + " " + line.Trim();
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Rewrites C-style pointer and reference casts such as '(Foo*)p' or '(const Foo&amp;)r' into
    /// '(Foo)p', folding a dereference written before the cast into the replaced text. Each '('
    /// found by IndexOfVariant is tried in turn, and anything that does not look like a cast is
    /// passed over with continue.
    /// </summary>
    internal static void ConvertPointerCasts(ref string line)
    {
        int openIndex = -1;
        while ((openIndex = Constants.IndexOfVariant(line, '(', openIndex + 1, true)) > -1)
        {
            int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
            // An unmatched '(' ends the scan of the whole line, leaving later brackets untouched.
            if (closeIndex == -1)
            {
                return;
            }

            // A cast needs an operand after the ')': two more characters when the line ends with
            // ';', one otherwise. '(T*)x;' has its ')' at 3 and length 6, so 3 + 3 is not past the
            // end and it goes on; '(T*);' is skipped.
            if (line.EndsWith(";"))
            {
                if (closeIndex + 3 > line.Length)
                {
                    continue;
                }
            }
            else
            {
                if (closeIndex + 2 > line.Length)
                {
                    continue;
                }
            }

            string castContents = Constants.GetChildOrParentString(line, openIndex, closeIndex).Trim();
            if (castContents.Length == 0)
            {
                continue;
            }

            // Trailing '*', '&' and spaces are stripped to get the type, so 'Foo **' gives 'Foo'.
            string typeName = castContents.TrimEnd(new char[] { '*', '&', ' ' }).TrimEnd(new char[] { });
            bool isCast = false;
            // A space left in the type means a leading word: if it is _g1739._g1748,
            // _g1739._g1798, _g1739._g1757 or _g1739._g1749 followed by a space, that word is
            // dropped and the brackets count as a cast even without * or &. Only one such word is
            // removed.
            if (typeName.IndexOf(' ') > -1)
            {
                if (typeName.StartsWith(_g1739._g1748 + " "))
                {
                    typeName = typeName.Substring(_g1739._g1748.Length + 1);
                    isCast = true;
                }
                else if (typeName.StartsWith(_g1739._g1798 + " "))
                {
                    typeName = typeName.Substring(_g1739._g1798.Length + 1);
                    isCast = true;
                }
                else if (typeName.StartsWith(_g1739._g1757 + " "))
                {
                    typeName = typeName.Substring(_g1739._g1757.Length + 1);
                    isCast = true;
                }
                else if (typeName.StartsWith(_g1739._g1749 + " "))
                {
                    typeName = typeName.Substring(_g1739._g1749.Length + 1);
                    isCast = true;
                }
            }
            // What remains must pass IsPotentiallyManyIdentifiersValidName; bracketed text that
            // fails it is not treated as a cast.
            if (!DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(typeName))
            {
                continue;
            }

            // Without a stripped leading word, only contents ending in * or & make a cast, so
            // '(Foo)x' is left as written.
            if (!isCast)
            {
                if (castContents.EndsWith("*") || castContents.EndsWith("&"))
                {
                    isCast = true;
                }
            }

            if (!isCast)
            {
                continue;
            }

            // The replacement normally starts at the '('; the steps below move it left to swallow
            // a dereferencing '*' written before the cast, so '*(int*)p' becomes '(int)p'.
            int castStart = openIndex;
            if (openIndex > 0)
            {
                char previousChar = Constants.GetPreviousNonWhitespaceChar(line, openIndex - 1);
                if (previousChar == '*')
                {
                    // When the '*' before the cast is unary it joins the replaced range. In 'x =
                    // *(int*)p;' the star is at 4, the '(' at 5 and the ')' at 10, so the seven
                    // characters '*(int*)' are replaced and the result is 'x = (int)p;'.
                    int starIndex = line.LastIndexOf('*', openIndex - 1);

                    if (DorbevoConvertUtil.IsUnaryOperatorPosition(line, starIndex))
                    {
                        castStart = starIndex;

                        // Double dereference '*(*(T*)p)': the outer star also joins the range and
                        // the outer ')' is removed. That ')' lies right of the range, so removing
                        // it first leaves closeIndex and castStart valid; '*(*(int*)p)' ends up as
                        // '(int)p'.
                        if (starIndex > 0 && Constants.GetPreviousNonWhitespaceChar(line, starIndex - 1) == '(')
                        {
                            int outerOpenIndex = line.LastIndexOf('(', starIndex);

                            if (outerOpenIndex - 1 > 0 && Constants.GetPreviousNonWhitespaceChar(line, outerOpenIndex - 1) == '*')
                            {
                                int outerStarIndex = line.LastIndexOf('*', outerOpenIndex - 1);

                                if (DorbevoConvertUtil.IsUnaryOperatorPosition(line, outerStarIndex))
                                {
                                    int outerCloseIndex = Constants.GetPositionCloseSymbol(line, outerOpenIndex, BracketType.Round);
                                    if (outerCloseIndex > -1)
                                    {
                                        castStart = outerStarIndex;
                                        line = line.Remove(outerCloseIndex, 1);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (previousChar == '(')
                {
                    int outerOpenIndex = line.LastIndexOf('(', openIndex - 1);

                    if (outerOpenIndex - 1 > 0 && Constants.GetPreviousNonWhitespaceChar(line, outerOpenIndex - 1) == '*')
                    {
                        int outerStarIndex = line.LastIndexOf('*', outerOpenIndex - 1);

                        if (DorbevoConvertUtil.IsUnaryOperatorPosition(line, outerStarIndex))
                        {
                            int outerCloseIndex = Constants.GetPositionCloseSymbol(line, outerOpenIndex, BracketType.Round);
                            if (outerCloseIndex > -1)
                            {
                                castStart = outerStarIndex;
                                line = line.Remove(outerCloseIndex, 1);
                            }
                        }
                    }
                }
            }

            // A pointer to the sbyte type is treated as text: C# gets '(string)' and Java
            // '(String)'. For VB neither branch runs, so that cast stays as it was.
            if (typeName == DorbevoConvertUtil.SByteTypeName && castContents.EndsWith("*"))
            {
                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                {
                    Constants.ReplaceAt(ref line, castStart, 1 + closeIndex - castStart, "(string)");
                }
                else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                {
                    Constants.ReplaceAt(ref line, castStart, 1 + closeIndex - castStart, "(String)");
                }
            }
            else
            {
                // Everything from castStart through the ')' becomes '(type)', and the scan resumes
                // one character after the '(' that was found, in the edited line.
                Constants.ReplaceAt(ref line, castStart, 1 + closeIndex - castStart, "(" + typeName + ")");
            }
        }
    }

    /// <summary>
    /// Rewrites named casts of the form 'keyword&lt;T&gt;(expr)', with the keyword supplied by the
    /// caller, into '(T)(expr)'. Only the keyword and angle brackets are replaced and the operand's
    /// own brackets stay, so with keyword static_cast, 'static_cast&lt;int&gt;(x)' becomes
    /// '(int)(x)'. Matches whose '&lt;' has no matching '&gt;', or whose '&gt;' is not followed by
    /// '(', are skipped.
    /// </summary>
    internal static void ConvertNamedCasts(ref string line, string castKeyword)
    {
        int i = -1;
        while ((i = Constants.IndexOfVariant(line, castKeyword, i + 1, false, true)) > -1)
        {
            int angleOpen = line.IndexOf('<', i);
            if (angleOpen == -1)
            {
                continue;
            }

            int angleClose = Constants.GetIndexCloseAngleBracket(line, angleOpen);
            if (angleClose == -1)
            {
                continue;
            }

            if (Constants.GetNextNonWhitespaceChar(line, angleClose + 1) != '(')
            {
                continue;
            }

            string targetType = line.Substring(angleOpen + 1, angleClose - angleOpen - 1).Trim();

            // For a pointer target, an address-of '&' at the start of the operand is removed:
            // 'reinterpret_cast<Foo*>(&bar)' becomes '(Foo)(bar)'.
            if (targetType.EndsWith("*"))
            {
                if (Constants.GetNextNonWhitespaceChar(line, line.IndexOf('(', angleClose + 1) + 1) == '&')
                {
                    int ampersandIndex = line.IndexOf('&', line.IndexOf('(', angleClose + 1));
                    line = line.Remove(ampersandIndex, 1);
                }
            }

            // Trailing '^', '*' and spaces are removed from the type, so handle types written
            // 'Foo^' also become 'Foo'.
            targetType = targetType.TrimEnd(new char[] { '^', ' ', '*' });

            // The replaced span runs from the keyword through the '>'.
            Constants.ReplaceAt(ref line, i, angleClose - i + 1, "(" + targetType + ")");
        }
    }

    /// <summary>
    /// Adjusts a type header line: adds an abstract modifier when ParseTree reports abstract
    /// members, adds an access keyword at nesting level zero or goes through EnsureAccessModifier
    /// for deeper levels, and removes a generic parameter list written right after the type name.
    /// keyword is the header keyword found by the caller, and className the declared name.
    /// </summary>
    internal static void ConvertTypeHeaderModifiers(ref string line, string className, string keyword, bool isNested, int nestingLevel, string accessModifier, bool unusedOption, bool isPublic)
    {
        if (ParseTree.HasAbstractMembers(className))
        {
            // The modifier is added only if _g1739._g1740 is not already on the line; VB writes
            // MustInherit and other targets abstract.
            if (Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1740, 0, false, true) == -1)
            {
                switch (SettingsLanguagesAndKeywords.Language)
                {
                    case CodeLanguage.VBCode:
                        line = Constants.GetWhitespaceAtStartOfString(line) + "MustInherit " + line.TrimStart(new char[0]);
                        break;
                    default:
                        line = Constants.GetWhitespaceAtStartOfString(line) + "abstract " + line.TrimStart(new char[0]);
                        break;
                }
            }
        }

        // At level zero only a type that is not nested gets _g1739._g1790 (capitalized for VB); a
        // nested type at level zero gets nothing here.
        if (nestingLevel == 0)
        {
            if (!isNested)
            {
                switch (SettingsLanguagesAndKeywords.Language)
                {
                    case CodeLanguage.VBCode:
                        line = Constants.GetWhitespaceAtStartOfString(line) + Constants.CapitalizeWords(_g1739._g1790) + " " + line.Trim();
                        break;
                    default:
                        line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1790 + " " + line.Trim();
                        break;
                }
            }
        }
        else
        {
            EnsureAccessModifier(ref line, accessModifier, unusedOption, isPublic);
        }

        // afterName assumes exactly one space between keyword and name: for 'class Foo<T>' the
        // keyword is at 0, 0 + 5 + 1 + 3 = 9, and index 9 is the '<'. A header that ends at the
        // name returns here.
        int keywordIndex = Constants.IndexOfVariantFromLeftOperand(line, keyword, 0, false, true);
        int afterName = keywordIndex + keyword.Length + 1 + className.Length;

        if (afterName >= line.Length)
        {
            return;
        }

        char nextChar = Constants.GetNextNonWhitespaceChar(line, afterName);

        // VB removes a parenthesized list after the name and other targets an angle-bracket list,
        // so 'class Foo<T> : Bar' becomes 'class Foo : Bar'.
        switch (SettingsLanguagesAndKeywords.Language)
        {
            case CodeLanguage.VBCode:
                if (nextChar == '(')
                {
                    int openIndex = line.IndexOf('(', afterName);
                    int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
                    if (closeIndex > -1)
                    {
                        line = line.Remove(openIndex, 1 + closeIndex - openIndex);
                    }
                }
                break;
            default:
                if (nextChar == '<')
                {
                    int openIndex = line.IndexOf('<', afterName);
                    int closeIndex = Constants.GetIndexCloseAngleBracket(line, openIndex);
                    if (closeIndex > -1)
                    {
                        line = line.Remove(openIndex, 1 + closeIndex - openIndex);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Turns an indexed character store 's[i] = c;' into 's =
    /// &lt;StringFunctionsClassNamePackageQualified&gt;.changeCharacter(s, i, c);'. Only lines
    /// whose trimmed text starts with the string name and '[' are touched; nameEnd is where the '='
    /// search starts, bracketIndex is the '[' whose contents become the index argument, and the
    /// value is everything after the '=' without trailing semicolons.
    /// </summary>
    internal static void ConvertCharacterAssignment(ref string line, string stringName, int bracketIndex, int nameEnd, ref bool usesStringFunctions)
    {
        string trimmedLine = line.TrimStart(new char[0]);

        if (trimmedLine.StartsWith(stringName + "[", StringComparison.Ordinal))
        {
            int equalsIndex = line.IndexOf('=', nameEnd);
            string newValue = line.Substring(equalsIndex + 1).Trim();
            newValue = newValue.TrimEnd(new char[] { ';' });
            string index = Constants.GetChildOrParentString(line, bracketIndex, BracketType.Square);
            string methodName = "changeCharacter";
            line = Constants.GetWhitespaceAtStartOfString(line) + stringName + " = " + HelperClasses.StringFunctionsClassNamePackageQualified + "." + methodName + "(" + stringName + ", " + index + ", " + newValue + ")";

            if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode)
            {
                line += ";";
            }

            // The ref flag tells the caller that the string-function class is now referenced.
            usesStringFunctions = true;
        }
    }

    /// <summary>
    /// Applies SpaceOutAssignment and then RemovePointerDereference to the same name; start and end
    /// are handed to the second call by ref, so they reflect its edits.
    /// </summary>
    internal static void RemoveHandleDereference(ref string line, string name, ref int start, ref int end)
    {
        DorbevoCommonForConvertCPlusToJava.SpaceOutAssignment(ref line, name);

        DorbevoConvertUtil.RemovePointerDereference(ref line, name, ref start, ref end);
    }

    /// <summary>
    /// Makes an integer used as a condition explicit. MakeTruthTestExplicit handles bare tests and
    /// negations with 0; the rest of the method handles an assignment used as the whole condition,
    /// so 'if (x = 5)' becomes 'if ((x = 5) != 0)'. start and end are moved whenever the line is
    /// rebuilt.
    /// </summary>
    internal static void ConvertIntegerTruthTest(ref string line, string name, ref int start, ref int end)
    {
        // Replace 'if (x)' with 'if (x != 0)'
        MakeTruthTestExplicit(ref line, name, "0", "", false, ref start, ref end);

        DorbevoCommonForConvertCPlusToJava.SpaceOutAssignment(ref line, name);

        bool isIf = false;
        bool isElseIf = false;
        bool isWhile = false;
        // The assignment case needs a single '=' after the name (not '=='), and the text before
        // the name must end with _g1739._g1772, _g1739._g1756 or _g1739._g1813 followed by ' (',
        // which selects the literal 'if', 'else if' or 'while' written below.
        if (end < line.Length)
        {
            if (line.Substring(end).TrimStart(new char[0]).StartsWith("=", StringComparison.Ordinal) && !line.Substring(end).TrimStart(new char[0]).StartsWith("==", StringComparison.Ordinal))
            {
                if (line.Substring(0, start).TrimEnd(new char[0]).EndsWith(_g1739._g1772 + " (", StringComparison.Ordinal))
                {
                    isIf = true;
                }
                else if (line.Substring(0, start).TrimEnd(new char[0]).EndsWith(_g1739._g1756 + " (", StringComparison.Ordinal))
                {
                    isElseIf = true;
                }
                else if (line.Substring(0, start).TrimEnd(new char[0]).EndsWith(_g1739._g1813 + " (", StringComparison.Ordinal))
                {
                    isWhile = true;
                }

                if (isIf || isElseIf || isWhile)
                {
                    int equalsIndex = line.IndexOf('=', end);
                    // The condition is the first '(' of the line and its match; that ')' must be
                    // the last character, so a line with a trailing ';', '{' or comment is left
                    // alone.
                    int openIndex = line.IndexOf('(');
                    int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
                    if (closeIndex > -1)
                    {
                        if (closeIndex == line.Length - 1)
                        {
                            string assignedText = line.Substring(equalsIndex + 1).TrimStart(new char[0]);
                            string assignedValue = assignedText.TrimEnd(new char[] { ')', ' ' });
                            // The assigned value, with trailing ')' and spaces removed, must be a
                            // number literal or pass IsPotentiallyManyIdentifiersValidName;
                            // otherwise the line stays as written.
                            if (ConvertLiteral.IsNumberLiteral(assignedValue) || DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(assignedValue))
                            {
                                string condition = Constants.GetChildOrParentString(line, openIndex, closeIndex).Trim();

                                if (isIf)
                                {
                                    line = Constants.GetWhitespaceAtStartOfString(line) + "if ((" + condition + ") != 0)";
                                }
                                else if (isElseIf)
                                {
                                    line = Constants.GetWhitespaceAtStartOfString(line) + "else if ((" + condition + ") != 0)";
                                }
                                else if (isWhile)
                                {
                                    line = Constants.GetWhitespaceAtStartOfString(line) + "while ((" + condition + ") != 0)";
                                }
                                // Positions move to the first occurrence of the name in the
                                // rebuilt line, which is inside the new condition.
                                start = line.IndexOf(name, StringComparison.Ordinal);
                                end = start + name.Length;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces 0 and 1 assigned to or compared with a boolean name by false and true (False and
    /// True in VB). The test is on the exact text right after end once SpaceOutAssignment has run,
    /// so 'flag = 1;' with end 4 becomes 'flag = true;' and 'ok != 0' becomes 'ok != false'. Only
    /// the first matching pattern is replaced.
    /// </summary>
    internal static void ConvertBooleanIntegerLiterals(ref string line, string name, int end)
    {
        DorbevoCommonForConvertCPlusToJava.SpaceOutAssignment(ref line, name);

        string trueText, falseText;

        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
        {
            trueText = "True";
            falseText = "False";
        }
        else
        {
            trueText = "true";
            falseText = "false";
        }

        if (line.Substring(end).StartsWith(" = 0", StringComparison.Ordinal))
        {
            Constants.ReplaceAt(ref line, end, (" = 0").Length, " = " + falseText);
        }
        else if (line.Substring(end).StartsWith(" = 1", StringComparison.Ordinal))
        {
            Constants.ReplaceAt(ref line, end, (" = 1").Length, " = " + trueText);
        }
        else if (line.Substring(end).StartsWith(" == 0", StringComparison.Ordinal))
        {
            Constants.ReplaceAt(ref line, end, (" == 0").Length, " == " + falseText);
        }
        else if (line.Substring(end).StartsWith(" == 1", StringComparison.Ordinal))
        {
            Constants.ReplaceAt(ref line, end, (" == 1").Length, " == " + trueText);
        }
        else if (line.Substring(end).StartsWith(" != 0", StringComparison.Ordinal))
        {
            Constants.ReplaceAt(ref line, end, (" != 0").Length, " != " + falseText);
        }
        else if (line.Substring(end).StartsWith(" != 1", StringComparison.Ordinal))
        {
            Constants.ReplaceAt(ref line, end, (" != 1").Length, " != " + trueText);
        }
    }

    /// <summary>
    /// Rewrites C variadic-argument macros for targets that receive the extra arguments as
    /// LegacyParamArray. va_list declarations and va_end calls are commented out; va_start is
    /// commented out and a ParamCount counter is declared at -1, or only reset to -1 when
    /// paramCountDeclared shows an earlier declaration; each va_arg(...) becomes an element read at
    /// ParamCount plus an increment. Extra statements go to extraLines, each starting on a new line
    /// with the current indentation. isHandled is set only for the commented-out cases.
    /// </summary>
    internal static void ConvertVariableArguments(ref string line, StringBuilder extraLines, ref bool paramCountDeclared, out bool isHandled)
    {
        isHandled = false;

        // In VB a declaration ends with 'As va_list'; the second test catches the C form 'va_list
        // ap;' in any target.
        if ((SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode && line.TrimStart(new char[0]).EndsWith("As va_list", StringComparison.Ordinal)) || line.TrimStart(new char[0]).StartsWith("va_list ", StringComparison.Ordinal))
        {
            line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
            isHandled = true;
            return;
        }

        if (line.TrimStart(new char[0]).StartsWith("va_start(", StringComparison.Ordinal) || line.TrimStart(new char[0]).StartsWith("va_start (", StringComparison.Ordinal))
        {
            // paramCountDeclared is shared with the caller across lines, so a later va_start only
            // resets the variable instead of declaring it again.
            if (paramCountDeclared)
            {
                switch (SettingsLanguagesAndKeywords.Language)
                {
                    case CodeLanguage.VBCode:
                        extraLines.Append(Constants.NewLineString + Constants.GetWhitespaceAtStartOfString(line) + "ParamCount = -1");
                        break;
                    default:
                        extraLines.Append(Constants.NewLineString + Constants.GetWhitespaceAtStartOfString(line) + "ParamCount = -1;");
                        break;
                }
            }
            else
            {
                paramCountDeclared = true;
                switch (SettingsLanguagesAndKeywords.Language)
                {
                    case CodeLanguage.VBCode:
                        extraLines.Append(Constants.NewLineString + Constants.GetWhitespaceAtStartOfString(line) + "Dim ParamCount As Integer = -1");
                        break;
                    default:
                        extraLines.Append(Constants.NewLineString + Constants.GetWhitespaceAtStartOfString(line) + "int ParamCount = -1;");
                        break;
                }
            }

            line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
            isHandled = true;
            return;
        }

        if (line.TrimStart(new char[0]).StartsWith("va_end(", StringComparison.Ordinal) || line.TrimStart(new char[0]).StartsWith("va_end (", StringComparison.Ordinal))
        {
            line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
            isHandled = true;
            return;
        }

        int i = -1;

        while ((i = Constants.IndexOfVariant(line, "va_arg", i + 1, false, true)) > -1)
        {
            int openIndex = Constants.IndexOfVariant(line, '(', i, false);
            // The '(' must follow va_arg directly or after one space; any other occurrence, such
            // as a longer name, is skipped.
            if (openIndex != i + ("va_arg").Length && openIndex != i + ("va_arg").Length + 1)
            {
                continue;
            }

            int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
            if (closeIndex > -1)
            {
                // The whole call, type argument included, is replaced: 'x = va_arg(ap, int);'
                // becomes 'x = LegacyParamArray[ParamCount];' with 'ParamCount++;' appended to
                // extraLines. A line with two va_arg calls appends two increments.
                switch (SettingsLanguagesAndKeywords.Language)
                {
                    case CodeLanguage.VBCode:
                        Constants.ReplaceAt(ref line, i, 1 + closeIndex - i, "LegacyParamArray(ParamCount)");
                        extraLines.Append(Constants.NewLineString + Constants.GetWhitespaceAtStartOfString(line) + "ParamCount += 1");
                        break;
                    default:
                        Constants.ReplaceAt(ref line, i, 1 + closeIndex - i, "LegacyParamArray[ParamCount]");
                        extraLines.Append(Constants.NewLineString + Constants.GetWhitespaceAtStartOfString(line) + "ParamCount++;");
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Rewrites calls through a function pointer, '(*fp)(args)', into direct calls 'fp(args)'. Java
    /// gets no such rewrite: the whole line is commented out with a to-do warning and the method
    /// returns. '( *' is tightened to '(*' first so both spellings are found.
    /// </summary>
    internal static void ConvertFunctionPointerCalls(ref string line)
    {
        Constants.ReplaceVariant(ref line, "( *", "(*", true);

        int i = -1;

        while ((i = Constants.IndexOfVariant(line, "(*", i + 1, false, true)) > -1)
        {
            int closeIndex = Constants.GetPositionCloseSymbol(line, i, BracketType.Round);

            if (closeIndex == -1)
            {
                continue;
            }

            // Only a bracket followed, after whitespace, by another '(' is a call; '(*p)' used any
            // other way is not changed here.
            if (line.Length > closeIndex + 1)
            {
                if (Constants.GetNextNonWhitespaceChar(line, closeIndex + 1) == '(')
                {
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                    {
                        line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
                        WarningHelper.AddWarning(CommentKind.ToDo, "There are no simple equivalents to function pointers in Java:");
                        return;
                    }
                    else
                    {
                        // The ')' is removed before the '(*' because it lies to the right:
                        // '(*fp)(1);' becomes '(*fp(1);' and then 'fp(1);'.
                        line = line.Remove(closeIndex, 1);

                        line = line.Remove(i, 2);

                        // Any 'this.*' (C#) or 'Me.*' (VB) left anywhere in the line loses its
                        // '*'.
                        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                        {
                            line = line.Replace("this.*", "this.");
                        }
                        else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                        {
                            line = line.Replace("Me.*", "Me.");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites calls through member-function pointers, '(obj-&gt;*pm)(args)' and
    /// '(obj.*pm)(args)'. Both loops drop the object expression and the operator, leaving the
    /// pointer name as a direct call; Java again has the line commented out with a to-do warning.
    /// The spellings '-&gt; *' and '. *' are tightened first.
    /// </summary>
    internal static void ConvertMemberFunctionPointerCalls(ref string line)
    {
        Constants.ReplaceVariant(ref line, "-> *", "->*", true);

        int i = -1;

        while ((i = Constants.IndexOfVariant(line, "->*", i + 1, false, true)) > -1)
        {
            // The operator must sit inside round brackets; the enclosing unmatched '(' and its
            // match delimit the part that is rewritten.
            if (!Constants.CharIsWithinParenthesesType(line, i, BracketType.Round))
            {
                continue;
            }

            int openIndex = Constants.GetIndexUnclosedOpenSymbol(line, i, BracketType.Round);
            int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
            if (closeIndex == -1)
            {
                continue;
            }

            if (line.Length > closeIndex + 1)
            {
                if (Constants.GetNextNonWhitespaceChar(line, closeIndex + 1) == '(')
                {
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                    {
                        line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
                        WarningHelper.AddWarning(CommentKind.ToDo, "There are no simple equivalents to function pointers in Java:");
                        return;
                    }
                    else
                    {
                        line = line.Remove(closeIndex, 1);

                        // Removes from just after the '(' through the '*': in '(obj->*pm)(1)' the
                        // operator is at 4, so the six characters 'obj->*' go, leaving '(pm(1)',
                        // and then 'pm(1)' once the '(' is removed. The ')' was removed first
                        // because it lies to the right.
                        line = line.Remove(openIndex + 1, i + 2 - openIndex);

                        line = line.Remove(openIndex, 1);
                    }
                }
            }
        }

        Constants.ReplaceVariant(ref line, ". *", ".*", true);

        i = -1;

        while ((i = Constants.IndexOfVariant(line, ".*", i + 1, false, true)) > -1)
        {
            if (!Constants.CharIsWithinParenthesesType(line, i, BracketType.Round))
            {
                continue;
            }

            int openIndex = Constants.GetIndexUnclosedOpenSymbol(line, i, BracketType.Round);
            int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
            if (closeIndex == -1)
            {
                continue;
            }

            if (line.Length > closeIndex + 1)
            {
                if (Constants.GetNextNonWhitespaceChar(line, closeIndex + 1) == '(')
                {
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                    {
                        line = DorbevoCommonForConvertCPlusToJava.CommentOut(line);
                        WarningHelper.AddWarning(CommentKind.ToDo, "There are no simple equivalents to function pointers in Java:");
                        return;
                    }
                    else
                    {
                        line = line.Remove(closeIndex, 1);

                        // For '.*' the operator is one character shorter: '(obj.*pm)(1)' with the
                        // operator at 4 loses the five characters 'obj.*' and ends as 'pm(1)'.
                        line = line.Remove(openIndex + 1, i + 1 - openIndex);

                        line = line.Remove(openIndex, 1);
                    }
                }
            }
        }
    }

    // Replace explicit operator method calls (op_Addition, op_Equality, ...) with operator expressions.
    internal static void ConvertOperatorMethodCalls(ref string line)
    {
        int i = -1;
        while (line.Length > i && (i = Constants.IndexOfVariant(line, "op_", i + 1, true, false)) > -1)
        {
            int openIndex = line.IndexOf('(', i);
            if (openIndex == -1)
            {
                return;
            }

            // The method name is all text from op_ up to the first '(' after it, trimmed.
            string methodName = line.Substring(i, openIndex - i).Trim();

            // op_Explicit is not rewritten; only a to-do warning is queued and the scan moves on.
            if (methodName == "op_Explicit")
            {
                WarningHelper.AddWarning(CommentKind.ToDo, "Occurrences of 'op_Explicit' must be converted manually:");
                continue;
            }

            // The qualifier is read from the text before the '.' that precedes op_: in
            // 'Vec.op_Addition(a, b)' op_ is at 4, so the first three characters 'Vec' are
            // examined. An unqualified call gives an empty name and is skipped.
            string typeName = Constants.GetNamespaceAtEnd(line.Substring(0, i - 1));

            if (typeName.Length == 0)
            {
                continue;
            }

            // An implicit conversion becomes a cast: 'T.op_Implicit(x)' turns into '(T)(x)'.
            if (methodName == "op_Implicit")
            {
                Constants.ReplaceVariant(ref line, typeName + "." + methodName, "(" + typeName + ")", true);
                continue;
            }

            string argumentText = Constants.GetChildOrParentString(line, openIndex, BracketType.Round);

            string[] arguments = Constants.SplitIgnoringNested(argumentText, ',');

            string expression = "";
            // Each name maps to one operator; binary ones need exactly two arguments and unary
            // ones exactly one. A wrong count leaves expression empty and the call unchanged.
            // Increment and decrement are written in postfix form.
            switch (methodName)
            {
                case "op_Addition":
                    if (arguments.Length == 2)
                    {
                        expression = arguments[0].Trim() + " + " + arguments[1].Trim();
                    }
                    break;
                case "op_BitwiseAnd":
                    if (arguments.Length == 2)
                    {
                        expression = arguments[0].Trim() + " & " + arguments[1].Trim();
                    }
                    break;
                case "op_BitwiseOr":
                    if (arguments.Length == 2)
                    {
                        expression = arguments[0].Trim() + " | " + arguments[1].Trim();
                    }
                    break;
                case "op_Decrement":
                    if (arguments.Length == 1)
                    {
                        expression = arguments[0].Trim() + "--";
                    }
                    break;
                case "op_Division":
                    if (arguments.Length == 2)
                    {
                        expression = arguments[0].Trim() + " / " + arguments[1].Trim();
                    }
                    break;
                case "op_Equality":
                    if (arguments.Length == 2)
                    {
                        expression = arguments[0].Trim() + " == " + arguments[1].Trim();
                    }
                    break;
                case "op_ExclusiveOr":
                    if (arguments.Length == 2)
                    {
                        expression = arguments[0].Trim() + " ^ " + arguments[1].Trim();
                    }
                    break;
                case "op_GreaterThan":
                    if (arguments.Length == 2)
                    {
                        expression = arguments[0].Trim() + " > " + arguments[1].Trim();
                    }
                    break;
                case "op_GreaterThanOrEqual":
                    if (arguments.Length == 2)
                    {
                        expression = arguments[0].Trim() + " >= " + arguments[1].Trim();
                    }
                    break;
                case "op_Increment":
                    if (arguments.Length == 1)
                    {
                        expression = arguments[0].Trim() + "++";
                    }
                    break;
                case "op_Inequality":
                    if (arguments.Length == 2)
                    {
                        expression = arguments[0].Trim() + " != " + arguments[1].Trim();
                    }
                    break;
                case "op_LeftShift":
                    if (arguments.Length == 2)
                    {
                        expression = arguments[0].Trim() + " << " + arguments[1].Trim();
                    }
                    break;
                case "op_LessThan":
                    if (arguments.Length == 2)
                    {
                        expression = arguments[0].Trim() + " < " + arguments[1].Trim();
                    }
                    break;
                case "op_LessThanOrEqual":
                    if (arguments.Length == 2)
                    {
                        expression = arguments[0].Trim() + " <= " + arguments[1].Trim();
                    }
                    break;
                case "op_Modulus":
                    if (arguments.Length == 2)
                    {
                        // VB uses the Mod keyword; other targets use %.
                        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                        {
                            expression = arguments[0].Trim() + " Mod " + arguments[1].Trim();
                        }
                        else
                        {
                            expression = arguments[0].Trim() + " % " + arguments[1].Trim();
                        }
                    }
                    break;
                case "op_Multiply":
                    if (arguments.Length == 2)
                    {
                        expression = arguments[0].Trim() + " * " + arguments[1].Trim();
                    }
                    break;
                case "op_Negation":
                    if (arguments.Length == 1)
                    {
                        expression = "!" + arguments[0].Trim();
                    }
                    break;
                case "op_OnesComplement":
                    if (arguments.Length == 1)
                    {
                        expression = "~" + arguments[0].Trim();
                    }
                    break;
                case "op_RightShift":
                    if (arguments.Length == 2)
                    {
                        expression = arguments[0].Trim() + " >> " + arguments[1].Trim();
                    }
                    break;
                case "op_Subtraction":
                    if (arguments.Length == 2)
                    {
                        expression = arguments[0].Trim() + " - " + arguments[1].Trim();
                    }
                    break;
                case "op_UnaryNegation":
                    if (arguments.Length == 1)
                    {
                        expression = "-" + arguments[0].Trim();
                    }
                    break;
                case "op_UnaryPlus":
                    if (arguments.Length == 1)
                    {
                        expression = "+" + arguments[0].Trim();
                    }
                    break;
            }

            // The argument text inside the brackets is replaced by the expression and the
            // qualified name is removed, so 'Vec.op_Addition(a, b)' becomes 'Vec.op_Addition(a +
            // b)' and then '(a + b)'; the brackets keep the expression grouped where it stands.
            if (expression.Length > 0)
            {
                Constants.ReplaceAt(ref line, openIndex + 1, argumentText.Length, expression);
                Constants.ReplaceVariant(ref line, typeName + "." + methodName, "", false);
            }
        }
    }

    /// <summary>
    /// Replaces 'Qualifier::member' that is not a call or an index with
    /// 'replacementFunction(Qualifier)'. For member 'm' and function 'f', 'Foo::m + 1' becomes
    /// 'f(Foo) + 1', while 'Foo::m(…)' and 'Foo::m[…]' are left alone.
    /// </summary>
    internal static void ReplaceScopedMemberWithFunctionCall(ref string line, string memberName, string replacementFunction)
    {
        int i = -1;
        while ((i = Constants.IndexOfVariant(line, "::" + memberName, i + 1, false, true)) > -1)
        {
            char nextChar = Constants.GetNextNonWhitespaceChar(line, i + ("::").Length + memberName.Length);
            switch (nextChar)
            {
                case '(':
                    continue;
                case '[':
                    continue;
            }

            string qualifier = Constants.CPPGetNameBeforeBinarySymbol(line, i, false).Trim();
            if (qualifier.Length > 0)
            {
                // The qualifier's start is found by subtracting its trimmed length from the '::'
                // position, so it must end right at the '::' with no space between.
                int qualifierStart = i - qualifier.Length;

                Constants.ReplaceAt(ref line, qualifierStart, qualifier.Length + ("::").Length + memberName.Length, replacementFunction + "(" + qualifier + ")");
            }
        }
    }

    /// <summary>
    /// Converts a three-argument hook statement into event wiring: argument one is the event and
    /// argument three the handler, each with a leading '&amp;' removed, while argument two is not
    /// used. 'Src::Ev' with handler 'Fn' becomes 'AddHandler Src::Ev, _g1742 Fn' in VB, using
    /// _g1739._g1742, and 'Src::Ev += Fn;' in C#.
    /// </summary>
    internal static void ConvertHookStatement(ref string line)
    {
        int openIndex = line.IndexOf('(');

        int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
        if (closeIndex == -1)
        {
            return;
        }

        // The closing bracket must end the line in VB, or be followed by exactly one character,
        // the ';', in C#. Java has no case in either switch, so a Java line is never rewritten.
        switch (SettingsLanguagesAndKeywords.Language)
        {
            case CodeLanguage.VBCode:
                if (closeIndex != line.Length - 1)
                {
                    return;
                }
                break;
            case CodeLanguage.CSharpCode:
                if (closeIndex != line.Length - 2)
                {
                    return;
                }
                break;
        }

        string argumentText = Constants.GetChildOrParentString(line, openIndex, BracketType.Round);
        if (argumentText.Length > 0)
        {
            string[] arguments = Constants.SplitIgnoringNested(argumentText, ',');

            if (arguments.Length == 3)
            {
                string eventName = arguments[0].Trim().TrimStart(new char[] { '&' });
                string handlerName = arguments[2].Trim().TrimStart(new char[] { '&' });

                bool isHook;
                // With spaces removed, only a statement starting '__hook(' adds the handler; every
                // other statement passed in removes it, through RemoveHandler or -=.
                if (line.TrimStart(new char[0]).Replace(" ", "").StartsWith("__hook(", StringComparison.Ordinal))
                {
                    isHook = true;
                }
                else
                {
                    isHook = false;
                }

                switch (SettingsLanguagesAndKeywords.Language)
                {
                    case CodeLanguage.VBCode:
                        line = Constants.GetWhitespaceAtStartOfString(line);
                        if (isHook)
                        {
                            line = line + "AddHandler";
                        }
                        else
                        {
                            line = line + "RemoveHandler";
                        }
                        line = line + " " + eventName + ", " + _g1739._g1742 + " " + handlerName;
                        break;
                    case CodeLanguage.CSharpCode:
                        line = Constants.GetWhitespaceAtStartOfString(line) + eventName;
                        if (isHook)
                        {
                            line = line + " += ";
                        }
                        else
                        {
                            line = line + " -= ";
                        }
                        line = line + handlerName + ";";
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Turns const pointers to the sbyte and byte type keywords into the string type keyword. It is
    /// called from ReplacePrimitiveTypeNames after char has been mapped, so it matches 'const
    /// &lt;sbyte keyword&gt; *' rather than 'const char *', in sixteen spellings: the word before
    /// or after the type, with and without spaces around '*'.
    /// </summary>
    static void ReplaceConstCharPointers(ref string line)
    {
        // Early exit: every pattern below contains 'const'.
        if (line.IndexOf("const", StringComparison.Ordinal) == -1)
        {
            return;
        }

        string signedCharType = DataTypeHelper.GetTypeKeyword(DataType.SByte);
        string byteType = DataTypeHelper.GetTypeKeyword(DataType.Byte);

        // The replacement carries a trailing space because the patterns ending in a space swallow
        // the space before the variable name.
        string stringType = DataTypeHelper.GetTypeKeyword(DataType.String) + " ";

        // A spelling ending in a space is tried before the same spelling without it, so 'const
        // <sbyte> * p' consumes the space and yields '<string> p' rather than a double space.
        Constants.ReplaceVariant(ref line, "const " + signedCharType + " * ", stringType, true, false, false);

        Constants.ReplaceVariant(ref line, "const " + signedCharType + "* ", stringType, true, false, false);

        Constants.ReplaceVariant(ref line, "const " + signedCharType + "*", stringType, true, false, false);

        Constants.ReplaceVariant(ref line, "const " + signedCharType + " *", stringType, true, false, false);

        Constants.ReplaceVariant(ref line, signedCharType + " const * ", stringType, true, false, false);

        Constants.ReplaceVariant(ref line, signedCharType + " const* ", stringType, true, false, false);

        Constants.ReplaceVariant(ref line, signedCharType + " const*", stringType, true, false, false);

        Constants.ReplaceVariant(ref line, signedCharType + " const *", stringType, true, false, false);

        Constants.ReplaceVariant(ref line, "const " + byteType + " * ", stringType, true, false, false);

        Constants.ReplaceVariant(ref line, "const " + byteType + "* ", stringType, true, false, false);

        Constants.ReplaceVariant(ref line, "const " + byteType + "*", stringType, true, false, false);

        Constants.ReplaceVariant(ref line, "const " + byteType + " *", stringType, true, false, false);

        Constants.ReplaceVariant(ref line, byteType + " const * ", stringType, true, false, false);

        Constants.ReplaceVariant(ref line, byteType + " const* ", stringType, true, false, false);

        Constants.ReplaceVariant(ref line, byteType + " const*", stringType, true, false, false);

        Constants.ReplaceVariant(ref line, byteType + " const *", stringType, true, false, false);
    }

    /// <summary>
    /// Rewrites C string pointer idioms on a name that holds text: 's[0] = 0' assigns
    /// _g1739._g1814, 's[n] = 0' truncates with Substring(0, n), 's++;' becomes 's = s + 1;'
    /// outside VB, and 's + k' with an integer k becomes 's.Substring(k)'. start and end locate the
    /// name for the last case, and the isIntegerType delegate decides from its expression type
    /// whether a named offset counts as an integer.
    /// </summary>
    internal static void ConvertStringPointerArithmetic(ref string line, string stringName, TypeIsAnIntegerType isIntegerType, int start, int end)
    {
        string compactLine = line.Trim().Replace(" ", "");

        int closeBracket, openBracket;
        string index;
        int afterPlus;
        string offset, substringCall;
        int offsetIndex, offsetEnd;

        // The first two cases need the whole statement to be a store of zero at an index;
        // compactLine has all spaces removed, so spacing does not matter.
        if (compactLine.TrimEnd(new char[] { ';' }).EndsWith("]=0", StringComparison.Ordinal))
        {
            if (compactLine.TrimEnd(new char[] { ';' }) == stringName + "[0]=0")
            {
                line = Constants.GetWhitespaceAtStartOfString(line) + stringName + " = " + _g1739._g1814;
                if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode)
                {
                    line += ";";
                }
                return;
            }

            closeBracket = line.LastIndexOf(']');
            openBracket = Constants.GetPositionOpenSymbol(line, closeBracket, BracketType.Square);
            if (openBracket > -1)
            {
                // Confirms the line is nothing but the name followed by the bracket and '=0':
                // 'buf[len] = 0;' compacts to 'buf[len]=0;' and matches, giving 'buf =
                // buf.Substring(0, len);'.
                if (compactLine == stringName + line.Substring(openBracket).Replace(" ", ""))
                {
                    index = Constants.GetChildOrParentString(line, openBracket, closeBracket).Trim();
                    line = Constants.GetWhitespaceAtStartOfString(line) + stringName + " = " + stringName + ".Substring(0, " + index + ")";
                    if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode)
                    {
                        line += ";";
                    }

                    return;
                }
            }
        }

        // Tightens 'name+' to 'name +' so the '+' checks below find the operator after whitespace.
        Constants.ReplaceVariantFromLeftOperand(ref line, stringName + "+", stringName + " +", true, false, true);

        // Compared with spaces removed, so 's ++;' also matches; VB has no ++ and is skipped.
        if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode)
        {
            if (line.Trim().Replace(" ", "") == stringName + "++;")
            {
                line = Constants.GetWhitespaceAtStartOfString(line) + stringName + " = " + stringName + " + 1;";
            }
        }

        if (end < line.Length)
        {
            if (line.Substring(end).TrimStart(new char[0]).StartsWith("+", StringComparison.Ordinal))
            {
                afterPlus = line.IndexOf('+', end) + 1;
                // '++' and '+=' are not offsets and end the method.
                if (line[afterPlus] == '+' || line[afterPlus] == '=')
                {
                    return;
                }
                // A space is inserted after the '+' when none is there, before the operand is
                // read.
                if (line[afterPlus] != ' ')
                {
                    line = line.Insert(afterPlus, " ");
                }
                offset = Constants.CPPGetNameAfterBinarySymbol(line, afterPlus, false, false);
                // The offset must be a number literal, or a name whose expression type the
                // isIntegerType delegate accepts.
                if (ConvertLiteral.IsNumberLiteral(offset) || (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(offset) && isIntegerType(DataTypeHelper.GetExpressionTypeName(offset))))
                {
                    substringCall = stringName + ".Substring(" + offset.Trim() + ")";
                    offsetIndex = line.IndexOf(offset, afterPlus, StringComparison.Ordinal);
                    offsetEnd = offsetIndex + offset.Length;

                    // Everything from the name through the offset becomes the call. For 'p = s +
                    // 3;' with the name at 4, the '3' ends at 9, so the five characters 's + 3'
                    // become 's.Substring(3)', giving 'p = s.Substring(3);'.
                    Constants.ReplaceAt(ref line, start, offsetEnd - start, substringCall);
                    // Brackets wrapped directly around the new call, as in '(s + 3)', are dropped.
                    Constants.ReplaceVariant(ref line, "(" + substringCall + ")", substringCall, false, false, true);
                }
            }
        }
    }

    /// <summary>
    /// Maps std::map and std::unordered_map, qualified or not and with or without a space before
    /// '&lt;', to ClassicMap&lt;. The std:: forms are replaced before the bare ones so the prefix
    /// goes with them instead of leaving 'std::ClassicMap&lt;'. The last step turns 'class
    /// ClassicMap&lt;' back into 'class map&lt;', so a template declared with that name keeps it.
    /// </summary>
    static void ReplaceMaps(ref string line)
    {
        Constants.ReplaceVariantFromLeftOperand(ref line, "std::map<", "ClassicMap<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "std::map <", "ClassicMap<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "map<", "ClassicMap<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "map <", "ClassicMap<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "std::unordered_map<", "ClassicMap<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "std::unordered_map <", "ClassicMap<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "unordered_map<", "ClassicMap<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "unordered_map <", "ClassicMap<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "class ClassicMap<", "class map<", true, false, true);
    }

    /// <summary>
    /// Same scheme for vectors: the std and bare spellings become ClassicVector&lt;, and a class
    /// template declared as vector keeps its name.
    /// </summary>
    static void ReplaceVectors(ref string line)
    {
        Constants.ReplaceVariantFromLeftOperand(ref line, "std::vector<", "ClassicVector<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "std::vector <", "ClassicVector<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "vector<", "ClassicVector<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "vector <", "ClassicVector<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "class ClassicVector<", "class vector<", true, false, true);
    }

    /// <summary>
    /// Same scheme for std::list, mapped to ClassicLinkedList&lt;.
    /// </summary>
    static void ReplaceLists(ref string line)
    {
        Constants.ReplaceVariantFromLeftOperand(ref line, "std::list<", "ClassicLinkedList<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "std::list <", "ClassicLinkedList<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "list<", "ClassicLinkedList<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "list <", "ClassicLinkedList<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "class ClassicLinkedList<", "class list<", true, false, true);
    }

    /// <summary>
    /// Same scheme for std::queue, mapped to ClassicQueue&lt;.
    /// </summary>
    static void ReplaceQueues(ref string line)
    {
        Constants.ReplaceVariantFromLeftOperand(ref line, "std::queue<", "ClassicQueue<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "std::queue <", "ClassicQueue<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "queue<", "ClassicQueue<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "queue <", "ClassicQueue<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "class ClassicQueue<", "class queue<", true, false, true);
    }

    /// <summary>
    /// Same scheme for std::stack, mapped to ClassicStack&lt;.
    /// </summary>
    static void ReplaceStacks(ref string line)
    {
        Constants.ReplaceVariantFromLeftOperand(ref line, "std::stack<", "ClassicStack<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "std::stack <", "ClassicStack<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "stack<", "ClassicStack<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "stack <", "ClassicStack<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "class ClassicStack<", "class stack<", true, false, true);
    }

    /// <summary>
    /// Same scheme for std::set, mapped to ClassicSet&lt;.
    /// </summary>
    static void ReplaceSets(ref string line)
    {
        Constants.ReplaceVariantFromLeftOperand(ref line, "std::set<", "ClassicSet<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "std::set <", "ClassicSet<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "set<", "ClassicSet<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "set <", "ClassicSet<", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "class ClassicSet<", "class set<", true, false, true);
    }

    /// <summary>
    /// Maps standard library types: std::exception to RuntimeException, the containers to the
    /// Classic names, then container iterators to matching iterator types and string::size_type to
    /// the int keyword. The container passes run first because the iterator step only looks for the
    /// Classic names.
    /// </summary>
    internal static void ReplaceStlContainerTypes(ref string line)
    {
        Constants.ReplaceVariantFromLeftOperand(ref line, "std::exception", "RuntimeException", true, false, true);

        ReplaceVectors(ref line);

        ReplaceLists(ref line);

        ReplaceQueues(ref line);

        ReplaceStacks(ref line);

        ReplaceMaps(ref line);

        ReplaceSets(ref line);

        // For every Classic name followed by '<', a '::iterator' or '::const_iterator' right after
        // the closing '>' turns the whole type into '<Name>Iterator<args>'. For
        // 'ClassicVector<int>::iterator it', the '>' is at 17, the span ends at 17 + 10 = 27, and
        // the 28 characters 'ClassicVector<int>::iterator' become 'ClassicVectorIterator<int>'.
        // Both iterator kinds give the same type, and the suffix match ignores case.
        for (int containerIndex = 0; containerIndex < classicContainerNames.Count; containerIndex++)
        {
            int i = -1;

            while ((i = Constants.IndexOfVariant(line, classicContainerNames[containerIndex] + "<", i + 1, false, true)) > -1)
            {
                int angleOpen = line.IndexOf('<', i);

                int angleClose = Constants.GetIndexCloseAngleBracket(line, angleOpen);

                if (angleClose > -1)
                {
                    int iteratorEnd;
                    bool isIterator;

                    if (Constants.StringStartsWithIgnoringCase(line.Substring(angleClose + 1), "::iterator"))
                    {
                        iteratorEnd = angleClose + "::iterator".Length;
                        isIterator = true;
                    }
                    else if (Constants.StringStartsWithIgnoringCase(line.Substring(angleClose + 1), "::const_iterator"))
                    {
                        iteratorEnd = angleClose + "::const_iterator".Length;
                        isIterator = true;
                    }
                    else
                    {
                        iteratorEnd = -1;
                        isIterator = false;
                    }
                    if (isIterator)
                    {
                        string typeArguments = Constants.GetChildOrParentString(line, angleOpen, BracketType.Angle);

                        string iteratorType = classicContainerNames[containerIndex] + "Iterator<" + typeArguments + ">";

                        Constants.ReplaceAt(ref line, i, 1 + iteratorEnd - i, iteratorType);
                    }
                }
            }
        }

        // The size type of string becomes the int keyword of the target.
        string sizeType = DataTypeHelper.GetTypeKeyword(DataType.Int);

        Constants.ReplaceVariantFromLeftOperand(ref line, "string::size_type", sizeType, true, false, true);
    }

    /// <summary>
    /// Replaces the string type spellings in stringTypeNames with the String type keyword, after
    /// first tightening the spacing inside basic_string&lt;…&gt; so such spellings match the list
    /// entries exactly.
    /// </summary>
    internal static void ReplaceStringTypeNames(ref string line)
    {
        line = line.Replace("basic_string <", "basic_string<");
        line = line.Replace("basic_string< ", "basic_string<");
        line = line.Replace("<char >", "<char>");
        line = line.Replace("<wchar_t >", "<wchar_t>");
        line = line.Replace("<unsigned char >", "<unsigned char>");

        // Replacements run in list order.
        foreach (string stringTypeName in stringTypeNames)
        {
            Constants.ReplaceVariantFromLeftOperand(ref line, stringTypeName, DataTypeHelper.GetTypeKeyword(DataType.String), true, false, true);
        }
    }

    /// <summary>
    /// Exact, case-sensitive lookup in stringTypeNames; spacing variants such as 'basic_string&lt;
    /// char&gt;' do not match.
    /// </summary>
    internal static bool IsStringTypeName(string typeName)
    {
        return (stringTypeNames.Contains(typeName));
    }

    /// <summary>
    /// Maps C and C++ primitive spellings to target keywords. Pointers to _g1739._g1811 go first,
    /// in three spacings, to 'Object* ' for Java and System.IntPtr otherwise. Fixed-width and
    /// platform names are reduced to basic C spellings, multi-word types are put into one word
    /// order, and longer phrases are mapped before their parts, so 'unsigned long long int' is
    /// consumed before 'unsigned long' or 'long' could split it. 64-bit types travel as the
    /// placeholders templong and tempunsignedlong until the last two steps.
    /// </summary>
    internal static void ReplacePrimitiveTypeNames(ref string line)
    {
        switch (SettingsLanguagesAndKeywords.Language)
        {
            case CodeLanguage.JavaCode:
                Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1811 + "* ", "Object* ", true);
                Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1811 + " *", "Object* ", true);
                Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1811 + "*", "Object* ", true);
                break;
            default:
                Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1811 + "* ", "System.IntPtr ", true);
                Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1811 + " *", "System.IntPtr ", true);
                Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1811 + "*", "System.IntPtr ", true);
                break;
        }
        // long double maps to the Double keyword in either word order.
        Constants.ReplaceVariantFromLeftOperand(ref line, "long double", DataTypeHelper.GetTypeKeyword(DataType.Double), true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "double long", DataTypeHelper.GetTypeKeyword(DataType.Double), true, false, true);

        // The __intN names become C spellings; the 64-bit one goes to the templong placeholder.
        Constants.ReplaceVariantFromLeftOperand(ref line, "__int8", "char", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "__int16", "short", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "__int32", "int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "__int64", "templong", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "int8_t", "char", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "int16_t", "short", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "int32_t", "int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "int64_t", "templong", true, false, true);

        // Unsigned fixed-width names become 'unsigned …' phrases, which the word-order and phrase
        // steps below turn into keywords.
        Constants.ReplaceVariantFromLeftOperand(ref line, "uint8_t", "unsigned char", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "uint16_t", "unsigned short", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "uint32_t", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "uint64_t", "unsigned long long", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "intptr_t", "templong", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "uintptr_t", "unsigned long long", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "intmax_t", "templong", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "uintmax_t", "unsigned long long", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "int_fast8_t", "char", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "int_fast16_t", "short", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "int_fast32_t", "int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "int_fast64_t", "templong", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "uint_fast8_t", "unsigned char", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "uint_fast16_t", "unsigned short", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "uint_fast32_t", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "uint_fast64_t", "unsigned long long", true, false, true);

        // The unsigned and signed char phrases are mapped before the bare char rule, which would
        // otherwise split them.
        Constants.ReplaceVariantFromLeftOperand(ref line, "u_char", DataTypeHelper.GetTypeKeyword(DataType.Byte), true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "unsigned char", DataTypeHelper.GetTypeKeyword(DataType.Byte), true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "char unsigned", DataTypeHelper.GetTypeKeyword(DataType.Byte), true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "signed char", DataTypeHelper.GetTypeKeyword(DataType.SByte), true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "char signed", DataTypeHelper.GetTypeKeyword(DataType.SByte), true, false, true);

        // Bare char maps to the SByte keyword; both wide-character spellings map to the Char
        // keyword.
        Constants.ReplaceVariantFromLeftOperand(ref line, "char", DataTypeHelper.GetTypeKeyword(DataType.SByte), true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "__wchar_t", DataTypeHelper.GetTypeKeyword(DataType.Char), true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "wchar_t", DataTypeHelper.GetTypeKeyword(DataType.Char), true, false, true);

        // Runs here because char has become the SByte keyword and unsigned char the Byte keyword,
        // which is what ReplaceConstCharPointers looks for.
        ReplaceConstCharPointers(ref line);

        // Puts qualifiers and size words into one order (signed or unsigned first, then long long
        // or long, then int), so the phrase rules below need only one spelling of each type; 'int
        // long unsigned' becomes 'unsigned long int'.
        Constants.ReplaceVariantFromLeftOperand(ref line, "int long long", "long long int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "long long int signed", "signed long long int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "long long int unsigned", "unsigned long long int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "long long unsigned", "unsigned long long", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "int long unsigned", "unsigned long int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "long int unsigned", "unsigned long int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "long long signed", "signed long long", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "int long signed", "signed long int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "long int signed", "signed long int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "int signed", "signed int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "long signed", "signed long", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "short signed", "signed short", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "int unsigned", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "long unsigned", "unsigned long", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "short unsigned", "unsigned short", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "int long", "long int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "int short", "short int", true, false, true);

        // From here the longest phrase of each family is mapped first.
        Constants.ReplaceVariantFromLeftOperand(ref line, "signed long long int", "templong", true, false, true);

        // In Java, unsigned 64-bit types go through the tempunsignedlong placeholder, so the
        // target keyword is written only at the very end and none of the intervening rules, such
        // as the bare long rule, can rewrite it.
        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
        {
            Constants.ReplaceVariantFromLeftOperand(ref line, "unsigned long long int", "tempunsignedlong", true, false, true);
        }
        else
        {
            Constants.ReplaceVariantFromLeftOperand(ref line, "unsigned long long int", DataTypeHelper.GetTypeKeyword(DataType.UnsignedLong), true, false, true);
        }

        Constants.ReplaceVariantFromLeftOperand(ref line, "long long int", "templong", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "signed long long", "templong", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "signed long int", DataTypeHelper.GetTypeKeyword(DataType.Int), true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "signed short int", DataTypeHelper.GetTypeKeyword(DataType.Short), true, false, true);

        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
        {
            Constants.ReplaceVariantFromLeftOperand(ref line, "unsigned long long", "tempunsignedlong", true, false, true);
        }
        else
        {
            Constants.ReplaceVariantFromLeftOperand(ref line, "unsigned long long", DataTypeHelper.GetTypeKeyword(DataType.UnsignedLong), true, false, true);
        }

        Constants.ReplaceVariantFromLeftOperand(ref line, "unsigned long int", DataTypeHelper.GetTypeKeyword(DataType.UnsignedInt), true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "unsigned short int", DataTypeHelper.GetTypeKeyword(DataType.UnsignedShort), true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "signed long", DataTypeHelper.GetTypeKeyword(DataType.Int), true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "signed int", DataTypeHelper.GetTypeKeyword(DataType.Int), true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "signed short", DataTypeHelper.GetTypeKeyword(DataType.Short), true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "unsigned long", DataTypeHelper.GetTypeKeyword(DataType.UnsignedInt), true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "unsigned int", DataTypeHelper.GetTypeKeyword(DataType.UnsignedInt), true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "unsigned short", DataTypeHelper.GetTypeKeyword(DataType.UnsignedShort), true, false, true);

        // Any long long not consumed by the phrase rules becomes templong before bare long is
        // mapped.
        Constants.ReplaceVariantFromLeftOperand(ref line, "long long", "templong", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "long int", DataTypeHelper.GetTypeKeyword(DataType.Int), true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "short int", DataTypeHelper.GetTypeKeyword(DataType.Short), true, false, true);

        // Bare long maps to the Int keyword, while long long reaches Long through templong;
        // leftover signed and unsigned become the Int and UnsignedInt keywords.
        Constants.ReplaceVariantFromLeftOperand(ref line, "long", DataTypeHelper.GetTypeKeyword(DataType.Int), true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "signed", DataTypeHelper.GetTypeKeyword(DataType.Int), true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "unsigned", DataTypeHelper.GetTypeKeyword(DataType.UnsignedInt), true, false, true);

        // VB spells int and short as Integer and Short.
        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
        {
            Constants.ReplaceVariantFromLeftOperand(ref line, "int", "Integer", true, false, true);
            Constants.ReplaceVariantFromLeftOperand(ref line, "short", "Short", true, false, true);
        }

        // Outside C#, float, double and bool are mapped to the target's keywords; in C# they are
        // left as written.
        if (SettingsLanguagesAndKeywords.Language != CodeLanguage.CSharpCode)
        {
            Constants.ReplaceVariantFromLeftOperand(ref line, "float", DataTypeHelper.GetTypeKeyword(DataType.Float), true, false, true);
            Constants.ReplaceVariantFromLeftOperand(ref line, "double", DataTypeHelper.GetTypeKeyword(DataType.Double), true, false, true);
            Constants.ReplaceVariantFromLeftOperand(ref line, "bool", DataTypeHelper.GetTypeKeyword(DataType.Boolean), true, false, true);
        }

        // The placeholders are turned into the real keywords last, after all the other rules have
        // run.
        Constants.ReplaceVariantFromLeftOperand(ref line, "templong", DataTypeHelper.GetTypeKeyword(DataType.Long), true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "tempunsignedlong", DataTypeHelper.GetTypeKeyword(DataType.UnsignedLong), true, false, true);
    }

    /// <summary>
    /// Replaces platform type aliases with C spellings or target keywords. Most aliases become C
    /// phrases such as 'unsigned int' or 'long long' that ReplacePrimitiveTypeNames can map; size_t
    /// and ssize_t go straight to the UnsignedInt keyword, and for C# and VB the handle and
    /// pointer-sized aliases become System.IntPtr, with UINT_PTR becoming System.UIntPtr. In Java
    /// those handle aliases are left as written.
    /// </summary>
    internal static void ReplaceWindowsTypeAliases(ref string line)
    {
        // Upper-case VOID becomes void.
        Constants.ReplaceVariantFromLeftOperand(ref line, "VOID", "void", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "size_t", DataTypeHelper.GetTypeKeyword(DataType.UnsignedInt), true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "ssize_t", DataTypeHelper.GetTypeKeyword(DataType.UnsignedInt), true, false, true);

        switch (SettingsLanguagesAndKeywords.Language)
        {
            case CodeLanguage.JavaCode:
                break;

            default:
                Constants.ReplaceVariantFromLeftOperand(ref line, "DWORD_PTR", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "PLCID", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "SIZE_T", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "SSIZE_T", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "ULONG_PTR", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "UINT_PTR", "System.UIntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HACCEL", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HANDLE", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HBITMAP", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HBRUSH", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HCOLORSPACE", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HCONV", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HCONVLIST", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HCURSOR", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HDC", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HDDEDATA", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HDESK", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HDROP", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HDWP", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HENHMETAFILE", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HFONT", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HGDIOBJ", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HGLOBAL", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HHOOK", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HICON", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HINSTANCE", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HKEY", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HKL", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HLOCAL", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HMENU", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HMETAFILE", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HMODULE", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HMONITOR", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HPALETTE", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HPEN", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HRGN", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HRSRC", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HSZ", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HWINSTA", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "HWND", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "INT_PTR", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "LONG_PTR", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "LPARAM", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "SC_HANDLE", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "SC_LOCK", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "SERVICE_STATUS_HANDLE", "System.IntPtr", true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, "WPARAM", "System.IntPtr", true, false, true);
                break;
        }

        Constants.ReplaceVariantFromLeftOperand(ref line, "INT8", "char", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "CHAR", "char", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "TCHAR", "char", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "WCHAR", "wchar_t", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "BYTE", "unsigned char", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "TBYTE", "unsigned char", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "UCHAR", "unsigned char", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "FLOAT", "float", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "DOUBLE", "double", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "SHORT", "short", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "INT16", "short", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "int16", "short", true, false, true);

        // BOOL and the result and integer aliases become int, so BOOL stays an integer type;
        // BOOLEAN alone becomes bool further down.
        Constants.ReplaceVariantFromLeftOperand(ref line, "BOOL", "int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "HFILE", "int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "HRESULT", "int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "INT", "int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "LONG", "int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "INT32", "int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "LONG32", "int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "int32", "int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "long32", "int", true, false, true);

        // 64-bit aliases become 'long long', which ReplacePrimitiveTypeNames maps through templong
        // to the Long keyword.
        Constants.ReplaceVariantFromLeftOperand(ref line, "USN", "long long", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "INT64", "long long", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "LONG64", "long long", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "LONGLONG", "long long", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "int64", "long long", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "long64", "long long", true, false, true);

        // Unsigned aliases become unsigned C phrases.
        Constants.ReplaceVariantFromLeftOperand(ref line, "ATOM", "unsigned short", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "COLORREF", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "DWORD", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "DWORD32", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "DWORD64", "unsigned long long", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "DWORDLONG", "unsigned long long", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "LCID", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "LCTYPE", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "LGRPID", "unsigned int", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "u8", "unsigned char", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "u16", "unsigned short", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "u32", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "WORD", "unsigned short", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "UINT", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "UINT8", "unsigned char", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "UINT16", "unsigned short", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "UINT32", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "UINT64", "unsigned long long", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "ULONG", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "ULONG32", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "ULONG64", "unsigned long long", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "ULONGLONG", "unsigned long long", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "USHORT", "unsigned short", true, false, true);

        // Both lower-case and capitalized spellings are listed.
        Constants.ReplaceVariantFromLeftOperand(ref line, "uint", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "Uint", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "uint8", "unsigned char", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "Uint8", "unsigned char", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "uint16", "unsigned short", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "Uint16", "unsigned short", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "uint32", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "Uint32", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "uint64", "unsigned long long", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "Uint64", "unsigned long long", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "ulong", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "Ulong", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "ulong32", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "Ulong32", "unsigned int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "ulong64", "unsigned long long", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "Ulong64", "unsigned long long", true, false, true);

        // BOOLEAN is the one alias mapped to bool.
        Constants.ReplaceVariantFromLeftOperand(ref line, "BOOLEAN", "bool", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "LANGID", "int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "LRESULT", "int", true, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, "POINTER_32", "int", true, false, true);

        Constants.ReplaceVariantFromLeftOperand(ref line, "POINTER_64", "long long", true, false, true);
    }

    /// <summary>
    /// Casts a character literal assigned to the name. Outside VB, c = 'A' right after end becomes
    /// c = (T)'A', with T from typeName. VB writes character literals as "A"c, so c = "A"c becomes
    /// c = AscW("A"c); a string without the c suffix is left alone.
    /// </summary>
    internal static void CastCharLiteralAssignment(ref string line, string name, string typeName, int end)
    {
        DorbevoCommonForConvertCPlusToJava.SpaceOutAssignment(ref line, name);

        switch (SettingsLanguagesAndKeywords.Language)
        {
            default:
                if (line.Substring(end).StartsWith(" = '", StringComparison.Ordinal))
                {
                    Constants.ReplaceAt(ref line, end, (" = '").Length, " = (" + typeName + ")'");
                }
                break;
            case CodeLanguage.VBCode:
                if (line.Substring(end).StartsWith(" = \"", StringComparison.Ordinal))
                {
                    int quoteStart = line.IndexOf("\"", end);
                    // GetIndexConstantStringEnds finds the closing quote, and the c must follow it
                    // immediately.
                    int quoteEnd = Constants.GetIndexConstantStringEnds(line, quoteStart);
                    if (quoteEnd > -1)
                    {
                        if (quoteEnd + 1 < line.Length)
                        {
                            if (line[quoteEnd + 1] == 'c')
                            {
                                int literalEnd = quoteEnd + 1;

                                Constants.ReplaceAt(ref line, end, 1 + literalEnd - end, " = AscW(" + line.Substring(quoteStart, 1 + literalEnd - quoteStart) + ")");
                            }
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Splits an assignment whose right side is a bracketed comma expression into separate
    /// statements inserted after lineIndex: 'x = (a++, b);' gives 'a++;' and 'x = b;'. The line at
    /// lineIndex is left as it is, and false is returned whenever the pattern does not match. If
    /// the previous line is a control statement, braces wrap the new lines: for non-VB targets the
    /// '{' is appended to output, and the '}' is inserted into lines after the last new statement
    /// at braceIndent.
    /// </summary>
    internal static bool SplitCommaOperatorAssignment(string line, List<string> lines, int lineIndex, StringBuilder output, out bool addedBraces)
    {
        // Replace "operator comma" assignments with multiple short statements:

        addedBraces = false;

        // Fast reject: with spaces removed the line must contain '=('.
        if (line.Replace(" ", "").IndexOf("=(") == -1)
        {
            return false;
        }

        string target = Constants.GetNamespaceAtStart(line);
        if (target.Length == 0)
        {
            return false;
        }

        // The '=' is searched from the end of the target name and must be followed by '('.
        int equalsIndex = Constants.IndexOfVariant(line, '=', target.Length, false);

        if (Constants.GetNextNonWhitespaceChar(line, equalsIndex + 1) != '(')
        {
            return false;
        }

        int openIndex = Constants.IndexOfVariant(line, '(', equalsIndex, false);

        int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);

        // The bracket must close the statement: it ends the line in VB, and is followed only by
        // ';' (after whitespace) elsewhere.
        switch (SettingsLanguagesAndKeywords.Language)
        {
            case CodeLanguage.VBCode:
                if (closeIndex != line.Length - 1)
                {
                    return false;
                }
                break;
            default:
                if (Constants.GetNextNonWhitespaceChar(line, closeIndex + 1) != ';')
                {
                    return false;
                }
                break;
        }

        string contents = Constants.GetChildOrParentString(line, openIndex, closeIndex);

        string[] expressions = Constants.SplitIgnoringNested(contents, ',');

        // A single expression in brackets is only a parenthesized value, not a comma expression.
        if (expressions.Length <= 1)
        {
            return false;
        }

        string braceIndent;
        if (LineAnalysis.PreviousLineIsControlStatement(lines, lineIndex, out braceIndent))
        {
            addedBraces = true;
        }
        else
        {
            addedBraces = false;
        }

        if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode)
        {
            if (addedBraces)
            {
                output.Append(Constants.NewLineString + braceIndent + "{");
            }
        }

        string indent = Constants.GetWhitespaceAtStartOfString(line);

        int insertedCount = 0;

        // Every expression but the last becomes its own statement, in order; the last is the value
        // of a C++ comma expression, so it alone is assigned to the target.
        for (int i = 0; i < expressions.Length - 1; i++)
        {
            if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
            {
                lines.Insert(lineIndex + 1 + insertedCount, indent + expressions[i].Trim());
            }
            else
            {
                lines.Insert(lineIndex + 1 + insertedCount, indent + expressions[i].Trim() + ";");
            }
            insertedCount += 1;
        }

        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
        {
            lines.Insert(lineIndex + 1 + insertedCount, indent + target + " = " + expressions[expressions.Length - 1].Trim());
        }
        else
        {
            lines.Insert(lineIndex + 1 + insertedCount, indent + target + " = " + expressions[expressions.Length - 1].Trim() + ";");
        }

        if (addedBraces)
        {
            insertedCount += 1;
            lines.Insert(lineIndex + 1 + insertedCount, braceIndent + "}");
        }

        return true;
    }

    /// <summary>
    /// Rewrites a one-argument assertion: C# and VB get Debug.Assert(condition), Java gets
    /// '_g1739._g1743 condition;'. The keyword itself is not compared here; only the character
    /// after its length in the trimmed line must be '('. Returns true only when rewritten; more
    /// text after the closing bracket than ';' (anything at all in VB), or several arguments, give
    /// false.
    /// </summary>
    internal static bool ConvertAssertCall(ref string line)
    {
        if (Constants.GetNextNonWhitespaceChar(line.TrimStart(new char[0]), (_g1739._g1743).Length) == '(')
        {
            int openIndex = line.IndexOf('(');

            int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);

            if (closeIndex > -1)
            {
                switch (SettingsLanguagesAndKeywords.Language)
                {
                    case CodeLanguage.VBCode:
                        if (closeIndex != line.Length - 1)
                        {
                            return false;
                        }
                        break;
                    default:
                        if (closeIndex != line.Length - 2)
                        {
                            return false;
                        }
                        break;
                }

                string condition = Constants.GetChildOrParentString(line, openIndex, closeIndex);

                if (Constants.SplitIgnoringNested(condition, ',').Length == 1)
                {
                    switch (SettingsLanguagesAndKeywords.Language)
                    {
                        case CodeLanguage.CSharpCode:
                            line = Constants.GetWhitespaceAtStartOfString(line) + "Debug.Assert(" + condition + ");";
                            break;
                        case CodeLanguage.VBCode:
                            line = Constants.GetWhitespaceAtStartOfString(line) + "Debug.Assert(" + condition + ")";
                            break;
                        case CodeLanguage.JavaCode:
                            line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1743 + " " + condition + ";";
                            break;
                    }
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Drops the last entry of a comma-separated dimension list: '[a, b, c]' gives '[a, b]'. A list
    /// with one entry, an empty list, text not wholly enclosed by one pair of square brackets, or
    /// an empty string comes back trimmed but otherwise unchanged.
    /// </summary>
    internal static string RemoveLastArrayDimension(string dimensions)
    {
        dimensions = dimensions.Trim();

        if (dimensions.Length > 0)
        {
            if (dimensions.StartsWith("[", StringComparison.Ordinal))
            {
                if (Constants.GetPositionCloseSymbol(dimensions, 0, BracketType.Square) == dimensions.Length - 1)
                {
                    string contents = Constants.GetChildOrParentString(dimensions, 0, dimensions.Length - 1).Trim();

                    if (contents.Length > 0)
                    {
                        string[] parts = Constants.SplitIgnoringNested(contents, ',');
                        if (parts.Length > 1)
                        {
                            string result = "[";
                            for (int i = 0; i < parts.Length - 1; i++)
                            {
                                if (i > 0)
                                {
                                    result += ", ";
                                }

                                result += parts[i].Trim();
                            }
                            result += "]";
                            return result;
                        }
                    }
                }
            }
        }

        return dimensions;
    }

    /// <summary>
    /// Turns qualified references to base-class members into references through _g1739._g1815. For
    /// each base name it turns 'Base::' into 'Base.' and 'Base[' into '_g1815[', then scans
    /// '&amp;Base.' and 'Base.' prefixes, replacing a prefix when SymbolTable knows the member as
    /// an instance member or variable of that base. It then recurses into the base's own bases from
    /// ParseTree. Nothing happens when the list is null or isSuppressed is set.
    /// </summary>
    internal static void ReplaceBaseClassQualifiers(ref string line, List<string> baseClassNames, bool isSuppressed, string previousBaseClass)
    {
        if (baseClassNames == null)
        {
            return;
        }

        if (isSuppressed)
        {
            return;
        }

        for (int i = 0; i < baseClassNames.Count; i++)
        {
            string baseClassName = baseClassNames[i].Trim();

            // previousBaseClass is a by-value copy, so this skip only compares with the name
            // handled just before: in a recursive call, a grand base equal to the base that led
            // there is skipped.
            if (baseClassName == previousBaseClass)
            {
                continue;
            }

            previousBaseClass = baseClassName;

            Constants.ReplaceVariant(ref line, previousBaseClass + "::", previousBaseClass + ".", true, false, true);

            Constants.ReplaceVariant(ref line, previousBaseClass + "[", _g1739._g1815 + "[", true, false, true);

            // Pass one handles '&Base.', pass two plain 'Base.'; an '&Base.' that is not rewritten
            // in pass one loses its '&' so pass two examines it again.
            for (int pass = 1; pass <= 2; pass++)
            {
                string prefix;

                if (pass == 1)
                {
                    prefix = "&" + previousBaseClass + ".";
                }
                else
                {
                    prefix = previousBaseClass + ".";
                }

                int j = -1;

                while ((j = Constants.IndexOfVariantFromLeftOperand(line, prefix, j + 1, false, true)) > -1)
                {
                    // The member name is read from the text after the prefix, and memberEnd is
                    // where it stops.
                    string memberName = Constants.GetVariableNameAtStart(line.Substring(j + prefix.Length));

                    int memberIndex = line.IndexOf(memberName, j + prefix.Length);

                    int memberEnd = memberIndex + memberName.Length;

                    if (memberEnd < line.Length)
                    {
                        // When the member is _g1739._g1785, the text between it and the next '('
                        // is taken as an operator symbol and the whole call becomes '_g1815 symbol
                        // arguments'; if a '(' follows directly and is not '()', the occurrence is
                        // skipped. With M standing for _g1739._g1785, 'Base.M==(x)' becomes the
                        // value of _g1739._g1815 followed by ' == x'.
                        if (memberName == _g1739._g1785)
                        {
                            if (Constants.GetNextNonWhitespaceChar(line, memberEnd) == '(')
                            {
                                if (!line.Substring(memberEnd).TrimStart(new char[0]).StartsWith("()"))
                                {
                                    continue;
                                }
                            }

                            int argumentsOpen = line.IndexOf('(', memberEnd);

                            string operatorSymbol = line.Substring(memberEnd, argumentsOpen - memberEnd).Trim();
                            int argumentsClose = Constants.GetPositionCloseSymbol(line, argumentsOpen, BracketType.Round);
                            string arguments = Constants.GetChildOrParentString(line, argumentsOpen, argumentsClose).Trim();

                            Constants.ReplaceAt(ref line, j, 1 + argumentsClose - j, _g1739._g1815 + " " + operatorSymbol + " " + arguments);
                        }
                        else if (Constants.GetNextNonWhitespaceChar(line, memberEnd) == '(')
                        {
                            int argumentsOpen = line.IndexOf('(', memberEnd);

                            string arguments = Constants.GetChildOrParentString(line, argumentsOpen, BracketType.Round).Trim();
                            int argumentCount;

                            if (arguments.Length == 0)
                            {
                                argumentCount = 0;
                            }
                            else
                            {
                                argumentCount = Constants.SplitIgnoringNested(arguments, ',').Length;
                            }

                            // For a call the argument count is computed, zero for '()', so
                            // SymbolTable can match the overload; only a known instance member of
                            // this base has its prefix replaced with '_g1815.'.
                            if (SymbolTable.IsInstanceMemberOfType(memberName, argumentCount, baseClassName))
                            {
                                Constants.ReplaceAt(ref line, j, prefix.Length, _g1739._g1815 + ".");
                            }
                        }
                        else if (SymbolTable.IsInstanceMemberOfType(memberName, baseClassName) || SymbolTable.IsInstanceVariableOfType(memberName, baseClassName))
                        {
                            Constants.ReplaceAt(ref line, j, prefix.Length, _g1739._g1815 + ".");
                        }
                        else if (pass == 1)
                        {
                            // On pass one an '&Base.' that matched nothing loses only its '&',
                            // leaving a 'Base.' prefix for pass two.
                            Constants.ReplaceAt(ref line, j, prefix.Length, prefix.TrimStart(new char[] { '&' }));
                        }
                    }
                }
            }

            // The base's own bases are handled recursively with the same settings, so members
            // inherited from further up are rewritten too.
            List<string> grandBaseClassNames = ParseTree.GetBaseTypes(baseClassName);

            if (grandBaseClassNames != null)
            {
                ReplaceBaseClassQualifiers(ref line, grandBaseClassNames, isSuppressed, previousBaseClass);
            }
        }
    }

    /// <summary>
    /// Same member-prefix rewrite as ReplaceBaseClassQualifiers, but for the current class name and
    /// with _g1739._g1816 as the new qualifier; there is no operator case and no recursion. An
    /// empty class name or isSuppressed leaves the line unchanged.
    /// </summary>
    internal static void ReplaceOwnClassQualifiers(ref string line, string className, bool isSuppressed)
    {
        if (className.Length == 0)
        {
            return;
        }

        if (isSuppressed)
        {
            return;
        }

        Constants.ReplaceVariant(ref line, className + "::", className + ".", true, false, true);

        for (int pass = 1; pass <= 2; pass++)
        {
            string prefix;

            if (pass == 1)
            {
                prefix = "&" + className + ".";
            }
            else
            {
                prefix = className + ".";
            }

            int i = -1;

            while ((i = Constants.IndexOfVariantFromLeftOperand(line, prefix, i + 1, false, true)) > -1)
            {
                string memberName = Constants.GetVariableNameAtStart(line.Substring(i + prefix.Length));

                int memberIndex = line.IndexOf(memberName, i + prefix.Length);

                int memberEnd = memberIndex + memberName.Length;

                // A call's arguments are counted, zero for '()', so SymbolTable can match the
                // overload by arity.
                if (memberEnd < line.Length && Constants.GetNextNonWhitespaceChar(line, memberEnd) == '(')
                {
                    int argumentsOpen = line.IndexOf('(', memberEnd);

                    string arguments = Constants.GetChildOrParentString(line, argumentsOpen, BracketType.Round).Trim();

                    int argumentCount;

                    if (arguments.Length == 0)
                    {
                        argumentCount = 0;
                    }
                    else
                    {
                        argumentCount = Constants.SplitIgnoringNested(arguments, ',').Length;
                    }

                    if (SymbolTable.IsInstanceMemberOfType(memberName, argumentCount, className))
                    {
                        Constants.ReplaceAt(ref line, i, prefix.Length, _g1739._g1816 + ".");
                    }
                }
                else if (SymbolTable.IsInstanceMemberOfType(memberName, className) || SymbolTable.IsInstanceVariableOfType(memberName, className))
                {
                    Constants.ReplaceAt(ref line, i, prefix.Length, _g1739._g1816 + ".");
                }
                else if (pass == 1)
                {
                    Constants.ReplaceAt(ref line, i, prefix.Length, prefix.TrimStart(new char[] { '&' }));
                }
            }
        }
    }

    /// <summary>
    /// Rewrites function-style casts to the names in primitiveTypeNames, such as 'int(x)', into
    /// cast syntax. A name preceded by the word _g1739._g1782 is skipped, as are empty or
    /// unbalanced brackets. 'int (' is first tightened to 'int(' so both spellings are found.
    /// </summary>
    internal static void ConvertFunctionStyleCasts(ref string line)
    {
        int i;
        for (i = 0; i < primitiveTypeNames.Length; i++)
        {
            Constants.ReplaceVariant(ref line, primitiveTypeNames[i] + " (", primitiveTypeNames[i] + "(", true);

            int j = -1;

            while ((j = Constants.IndexOfVariantFromLeftOperand(line, primitiveTypeNames[i] + "(", j + 1, false, true)) > -1)
            {
                if (Constants.GetVariableNameAtEnd(line.Substring(0, j)) == _g1739._g1782)
                {
                    continue;
                }

                int openIndex = j + primitiveTypeNames[i].Length;
                int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
                if (closeIndex == -1)
                {
                    continue;
                }

                string operand = Constants.GetChildOrParentString(line, openIndex, closeIndex).Trim();
                if (operand.Length == 0)
                {
                    continue;
                }

                // In VB the rewrite needs the operand to contain some character other than a
                // comma; other targets always rewrite.
                if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode || Constants.ContainsCharNotIn(operand, ","))
                {
                    // When CodeIsValidConditional rejects the operand its brackets are removed;
                    // then ')' is inserted where the '(' was and '(' before the name. For 'int(x)'
                    // the name is at 0, '(' at 3 and ')' at 5: removing both gives 'intx' and the
                    // insertions give '(int)x'; with the brackets kept the result is '(int)(x)'.
                    if (!Constants.CodeIsValidConditional(operand))
                    {
                        line = line.Remove(closeIndex, 1);
                        line = line.Remove(openIndex, 1);
                    }
                    line = line.Insert(openIndex, ")");
                    line = line.Insert(j, "(");
                }
            }
        }
    }

    /// <summary>
    /// Turns C++ scope and arrow operators into dots after RemoveParenthesizedDereferences has
    /// turned '(*p).m' into 'p.m'. A '::' after a name letter, digit, '_', '&gt;', ']' or ')'
    /// becomes '.', as in 'std::cout' to 'std.cout'; a '::' at the start or after anything else,
    /// such as the global '::f()', is simply removed. Every '-&gt;' then becomes '.'.
    /// </summary>
    internal static void ReplaceScopeAndArrowOperators(ref string line)
    {
        RemoveParenthesizedDereferences(ref line);

        int i = -1;

        while ((i = Constants.IndexOfVariant(line, "::", i + 1, false, true)) > -1)
        {
            if (i > 0)
            {
                if (Constants.IsValidNameStartLetter(line[i - 1]) || char.IsDigit(line[i - 1]) || line[i - 1] == '_' || line[i - 1] == '>' || line[i - 1] == ']' || line[i - 1] == ')')
                {
                    Constants.ReplaceAt(ref line, i, 2, ".");
                }
                else
                {
                    line = line.Remove(i, 2);
                }
            }
            else
            {
                line = line.Remove(i, 2);
            }
        }

        Constants.ReplaceVariant(ref line, "->", ".", true, false, true);

        // The arrow after _g1739._g1785 and a space was turned into ' .' by the step above and is
        // put back as ' ->'.
        Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1785 + " .", _g1739._g1785 + " ->", false);
    }

    /// <summary>
    /// Removes the bracketed dereference in '(*p).m', giving 'p.m'. The spellings '( *' and ') .'
    /// are tightened first so the '.' can be checked right after the ')'. Only a pointer expression
    /// accepted by IsPotentiallyManyIdentifiersValidName is unwrapped.
    /// </summary>
    static void RemoveParenthesizedDereferences(ref string line)
    {
        Constants.ReplaceVariant(ref line, "( *", "(*", true);
        Constants.ReplaceVariant(ref line, ") .", ").", true);

        int i = -1;

        while ((i = Constants.IndexOfVariant(line, "(*", i + 1, false, true)) > -1)
        {
            int closeIndex = Constants.GetPositionCloseSymbol(line, i, BracketType.Round);

            if (closeIndex > -1)
            {
                if (line.Length > closeIndex + 1)
                {
                    if (line[closeIndex + 1] == '.')
                    {
                        int contentStart = i + 2;
                        string pointerExpression = line.Substring(contentStart, closeIndex - contentStart).Trim();

                        // A pointer expression ending in ')' stops the whole scan, leaving it and
                        // any later matches on the line as they are.
                        if (pointerExpression.EndsWith(")"))
                        {
                            return;
                        }

                        if (DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(pointerExpression))
                        {
                            // The ')' is removed before the '(*' so i stays valid: '(*node).next'
                            // becomes '(*node.next' and then 'node.next'.
                            line = line.Remove(closeIndex, 1);
                            line = line.Remove(i, 2);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites delete statements as null assignments: 'delete p;' becomes 'p = null;' ('p =
    /// Nothing' in VB), and 'delete[] arr;' becomes 'arr = null;'. A call-style 'delete(' is left
    /// alone. The name is everything after delete, or after the first ']', with trailing semicolons
    /// trimmed.
    /// </summary>
    internal static void ConvertDeleteStatement(ref string line)
    {
        if (Constants.StringStartsWithIgnoringCase(line.Trim(), "delete", false, true))
        {
            string deletedName;
            int bracketIndex, deleteIndex;

            if (line.Trim().Replace(" ", "").StartsWith("delete[]", StringComparison.Ordinal))
            {
                bracketIndex = line.IndexOf(']');

                deletedName = line.Substring(bracketIndex + 1).Trim().TrimEnd(new char[] { ';' });
            }
            else if (line.Trim().Replace(" ", "").StartsWith("delete(", StringComparison.Ordinal))
            {
                return;
            }
            else
            {
                deleteIndex = line.IndexOf("delete", StringComparison.Ordinal);

                deletedName = line.Substring(deleteIndex + ("delete").Length).Trim().TrimEnd(new char[] { ';' });
            }

            switch (SettingsLanguagesAndKeywords.Language)
            {
                case CodeLanguage.VBCode:
                    line = Constants.GetWhitespaceAtStartOfString(line) + deletedName + " = Nothing";
                    break;
                default:
                    line = Constants.GetWhitespaceAtStartOfString(line) + deletedName + " = null;";
                    break;
            }
        }
    }

    /// <summary>
    /// True for a line whose first non-space text is 'using' followed by a space; 'using(' does not
    /// count.
    /// </summary>
    internal static bool IsUsingLine(string line)
    {
        return line.TrimStart(new char[0]).StartsWith("using ", StringComparison.Ordinal);
    }

    /// <summary>
    /// Converts a C++ using line into a target import directive collected in usings. Returns true
    /// when the line has been dealt with here, whether or not anything was emitted, and false when
    /// the line is not a using line or has been rewritten into a typedef for later passes. A
    /// pending template alias, or a using declaration of a base-class member, sets isUnsupported
    /// with a to-do warning. Directives for std are not emitted; others are added once each, with
    /// trailingComment appended in the target's comment syntax.
    /// </summary>
    internal static bool ConvertUsingStatement(ref string line, List<string> pendingUsings, StringBuilder usings, string trailingComment, List<string> baseClassNames, out bool isUnsupported, ref int usingsIndex, StringBuilder headerOutput, StringBuilder bodyOutput, ref string templateAlias)
    {
        isUnsupported = false;

        bool isUsingDeclaration = false;

        if (line.TrimStart(new char[0]).StartsWith("using ", StringComparison.Ordinal))
        {
            // Any using line seen while templateAlias is set clears it and is reported as
            // unsupported, with no directive.
            if (templateAlias.Length > 0)
            {
                templateAlias = "";
                isUnsupported = true;
                WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent in " + SettingsLanguagesAndKeywords.LanguageName + " to C++11 template aliases:");
                return true;
            }
            // 'using namespace X' is reduced to 'using X' so both forms share the parsing below;
            // only the other form counts as a using declaration.
            if (line.TrimStart(new char[0]).StartsWith("using namespace ", StringComparison.Ordinal))
            {
                Constants.ReplaceVariant(ref line, "using namespace", "using", true, false, true);
            }
            else
            {
                isUsingDeclaration = true;
            }

            // usedName is the text after 'using', without the semicolon.
            string usedName = line.Trim().Substring(("using").Length).Trim().TrimEnd(new char[] { ';' }).TrimEnd(new char[] { });

            int equalsIndex = usedName.IndexOf('=');

            // An alias with '=' and a '(' is rewritten as a typedef by inserting the alias name
            // just before the first bracket's ')': 'using Fn = void(*)(int);' gives
            // 'void(*Fn)(int)' and the line 'typedef void(*Fn)(int);'. false is returned so the
            // typedef line goes on through conversion.
            if (equalsIndex > -1)
            {
                int openIndex = usedName.IndexOf('(');

                // An alias without any '(' is consumed without output.
                if (openIndex == -1)
                {
                    return true;
                }

                string aliasName = usedName.Substring(0, equalsIndex).Trim();

                int closeIndex = Constants.GetPositionCloseSymbol(usedName, openIndex, BracketType.Round);

                if (closeIndex > -1)
                {
                    usedName = usedName.Insert(closeIndex, aliasName);

                    string typedefText = usedName.Substring(equalsIndex + 1).TrimStart(new char[] { });

                    line = Constants.GetWhitespaceAtStartOfString(line) + "typedef " + typedefText + ";";

                    return false;
                }
            }

            // Namespace directives are registered with Globals.AddUsing, including std ones that
            // are not emitted below.
            if (!isUsingDeclaration)
            {
                Globals.AddUsing(usedName);
            }

            if (isUsingDeclaration)
            {
                if (baseClassNames != null)
                {
                    foreach (string baseClassName in baseClassNames)
                    {
                        if (usedName.StartsWith(baseClassName + "::", StringComparison.Ordinal))
                        {
                            WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent in " + SettingsLanguagesAndKeywords.LanguageName + " to C++ 'using' declarations which operate on base class members:");
                            isUnsupported = true;
                            return true;
                        }
                    }
                }
            }

            // Anything in std is dropped here; the method still reports the line as handled.
            if (usedName != "std" && !usedName.StartsWith("std::", StringComparison.Ordinal))
            {
                // Queued pendingUsings are flushed through DorbevoConvertUtil.FlushPendingLines
                // before the new directive is built.
                if (pendingUsings.Count > 0)
                {
                    DorbevoConvertUtil.FlushPendingLines(pendingUsings, usings, false, ref usingsIndex, headerOutput, bodyOutput, false);
                }

                string directive = "";
                if (isUsingDeclaration)
                {
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                    {
                        directive = "import " + usedName + ";";
                    }
                    else
                    {
                        // Outside Java a using declaration becomes an alias of its last segment:
                        // 'using ns::Foo;' gives 'using Foo = ns.Foo;' in C# and 'Imports Foo =
                        // ns.Foo' in VB. A declaration without '::' is consumed with no directive.
                        int separatorIndex = usedName.LastIndexOf("::");
                        if (separatorIndex > -1)
                        {
                            string shortName = usedName.Substring(separatorIndex + 2);
                            if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                            {
                                directive = "using " + shortName + " = " + usedName + ";";
                            }
                            else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                            {
                                directive = "Imports " + shortName + " = " + usedName;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                    {
                        directive = "using " + usedName + ";";
                    }
                    else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                    {
                        directive = "Imports " + usedName;
                    }
                    else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                    {
                        // Java imports every member of the namespace with '.*'.
                        directive = "import " + usedName + ".*;";
                    }
                }
                // All '::' separators become '.', and a directive already present in usings is not
                // added a second time.
                directive = directive.Replace("::", ".");
                if (Constants.IndexOfVariant(usings.ToString(), directive, 0, false, true) == -1)
                {
                    if (usings.Length == 0)
                    {
                        usings.Append(directive);
                    }
                    else
                    {
                        usings.Append(Constants.NewLineString + directive);
                    }

                    if (trailingComment.Length > 0)
                    {
                        usings.Append(" " + SettingsLanguagesAndKeywords.LanguageCommentPrefix + trailingComment);
                    }
                }
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs the enum rewrites for one occurrence of name located by start and end, in a fixed
    /// order: casts for comparisons, casts for assignments to integers, explicit condition tests,
    /// then getValue() in indexers. Each step may insert text and passes the moved positions to the
    /// next.
    /// </summary>
    internal static void ConvertEnumUsage(ref string line, string name, ref int start, ref int end)
    {
        CastForEqualityComparison(ref line, name, ref start, ref end);

        CastForAssignment(ref line, name, ref start, ref end);

        ConvertConditionTest(ref line, name, ref start, ref end);

        AppendGetValueInIndexers(ref line, name, ref start, ref end);
    }

    static void AppendGetValueInIndexers(ref string line, string name, ref int start, ref int end)
    {
        bool isIndex = false;
        // The name is an index if it directly follows '[', or follows ',' and is directly followed
        // by ']' as the last index of several.
        if (line.Substring(0, start).TrimEnd(new char[0]).EndsWith("[", StringComparison.Ordinal))
        {
            isIndex = true;
        }
        else if (line.Substring(0, start).TrimEnd(new char[0]).EndsWith(",", StringComparison.Ordinal))
        {
            if (line.Substring(end).TrimStart(new char[0]).StartsWith("]", StringComparison.Ordinal))
            {
                isIndex = true;
            }
        }

        // '.getValue()' is appended after the name unless already there; a name at the very end of
        // the line is not changed. 'arr[Color.Red]' becomes 'arr[Color.Red.getValue()]'.
        if (isIndex && end < line.Length)
        {
            if (!line.Substring(end).StartsWith(".getValue()"))
            {
                line = line.Insert(end, ".getValue()");
            }
        }
    }

    /// <summary>
    /// Inserts '(int)' before the enum name when it is compared with '==' or '!=' against a name
    /// that SymbolTable.IsIntegerVariable accepts, on either side: 'Color.Red == n' becomes
    /// '(int)Color.Red == n'. After each insertion the name is found again from the old start,
    /// which now points at the inserted text, and end follows it.
    /// </summary>
    static void CastForEqualityComparison(ref string line, string name, ref int start, ref int end)
    {
        if (end < line.Length)
        {
            if (line.Substring(end).TrimStart(new char[0]).StartsWith("==", StringComparison.Ordinal))
            {
                int operandIndex = line.IndexOf("==", end) + "==".Length;
                string operand = Constants.CPPGetNameAfterBinarySymbol(line, operandIndex, false, false);
                if (SymbolTable.IsIntegerVariable(operand))
                {
                    line = line.Insert(start, "(int)");
                    start = line.IndexOf(name, start, StringComparison.Ordinal);
                    end = start + name.Length;
                }
            }
            else if (line.Substring(end).TrimStart(new char[0]).StartsWith("!=", StringComparison.Ordinal))
            {
                int operandIndex = line.IndexOf("!=", end) + "!=".Length;
                string operand = Constants.CPPGetNameAfterBinarySymbol(line, operandIndex, false, false);
                if (SymbolTable.IsIntegerVariable(operand))
                {
                    line = line.Insert(start, "(int)");
                    start = line.IndexOf(name, start, StringComparison.Ordinal);
                    end = start + name.Length;
                }
            }
        }
        if (start > 0)
        {
            if (line.Substring(0, start).TrimEnd(new char[0]).EndsWith("==", StringComparison.Ordinal))
            {
                int operatorIndex = line.LastIndexOf("==", start);

                string operand = Constants.CPPGetNameBeforeBinarySymbol(line, operatorIndex, false);
                if (SymbolTable.IsIntegerVariable(operand))
                {
                    line = line.Insert(start, "(int)");
                    start = line.IndexOf(name, start, StringComparison.Ordinal);
                    end = start + name.Length;
                }
            }
            if (line.Substring(0, start).TrimEnd(new char[0]).EndsWith("!=", StringComparison.Ordinal))
            {
                int operatorIndex = line.LastIndexOf("!=", start);

                string operand = Constants.CPPGetNameBeforeBinarySymbol(line, operatorIndex, false);
                if (SymbolTable.IsIntegerVariable(operand))
                {
                    line = line.Insert(start, "(int)");
                    start = line.IndexOf(name, start, StringComparison.Ordinal);
                    end = start + name.Length;
                }
            }
        }
    }

    /// <summary>
    /// When the name is the right side of a plain assignment to an integer variable, inserts
    /// '(int)' before it and before following '+' terms. Comparison operators and '|=' or '&amp;='
    /// end the method without change.
    /// </summary>
    static void CastForAssignment(ref string line, string name, ref int start, ref int end)
    {
        if (line.Substring(0, start).TrimEnd(new char[0]).EndsWith("=", StringComparison.Ordinal))
        {
            int equalsIndex = line.LastIndexOf('=', start);
            // A '=', '!', '<' or '>' before the '=' means '==', '!=', '<=' or '>=', which are not
            // assignments.
            if (line[equalsIndex - 1] == '=' || line[equalsIndex - 1] == '!' || line[equalsIndex - 1] == '<' || line[equalsIndex - 1] == '>')
            {
                return;
            }
            if (line[equalsIndex - 1] == '|' || line[equalsIndex - 1] == '&')
            {
                return;
            }

            string target = Constants.CPPGetNameBeforeBinarySymbol(line, equalsIndex, false).Trim();

            if (SymbolTable.IsIntegerVariable(target))
            {
                line = line.Insert(start, "(int)");
                start = line.IndexOf(name, start, StringComparison.Ordinal);
                end = start + name.Length;

                if (end >= line.Length)
                {
                    return;
                }

                // Further terms are found by the enum type name, the part of name before its last
                // dot; an unqualified name stops here.
                int dotIndex = name.LastIndexOf('.');
                if (dotIndex == -1)
                {
                    return;
                }

                int position = end;

                string enumTypeName = name.Substring(0, dotIndex);

                // Each further '+' term is cast if it starts with the enum type name, or if its
                // name is a key of DangerousMethods; the first other term ends the loop. 'n =
                // Color.Red + Color.Blue;' becomes 'n = (int)Color.Red + (int)Color.Blue;'.
                while (line.Substring(position).TrimStart(new char[0]).StartsWith("+", StringComparison.Ordinal))
                {
                    int plusIndex = line.IndexOf('+', position);

                    if (line.Substring(plusIndex + 1).TrimStart(new char[0]).StartsWith(enumTypeName, StringComparison.Ordinal))
                    {
                        int operandIndex = line.IndexOf(enumTypeName, plusIndex, StringComparison.Ordinal);
                        string operand = Constants.GetNamespaceAtStart(line.Substring(operandIndex));
                        line = line.Insert(operandIndex, "(int)");
                        position = operandIndex + operand.Length;
                    }
                    else
                    {
                        string operand = Constants.GetNamespaceAtStart(line.Substring(plusIndex + 1));
                        if (!DorbevoPointerCleanupUtility.DangerousMethods.ContainsKey(operand))
                        {
                            break;
                        }
                        int operandIndex = line.IndexOf(operand, plusIndex, StringComparison.Ordinal);
                        line = line.Insert(operandIndex, "(int)");
                        position = operandIndex + operand.Length;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Like ConvertIntegerTruthTest but with an int cast: MakeTruthTestExplicit gets castType
    /// 'int', so with K standing for _g1739._g1772, 'K (E.A)' yields 'K (((int)E.A) != 0)', and an
    /// assignment used as the whole condition, 'if (x = 5)', yields 'if (((int)x = 5) != 0)'.
    /// </summary>
    static void ConvertConditionTest(ref string line, string name, ref int start, ref int end)
    {
        MakeTruthTestExplicit(ref line, name, "0", "int", false, ref start, ref end);

        DorbevoCommonForConvertCPlusToJava.SpaceOutAssignment(ref line, name);

        bool isIf = false;
        bool isElseIf = false;
        bool isWhile = false;
        if (end < line.Length)
        {
            if (line.Substring(end).TrimStart(new char[0]).StartsWith("=", StringComparison.Ordinal) && !line.Substring(end).TrimStart(new char[0]).StartsWith("==", StringComparison.Ordinal))
            {
                if (line.Substring(0, start).TrimEnd(new char[0]).EndsWith(_g1739._g1772 + " (", StringComparison.Ordinal))
                {
                    isIf = true;
                }
                else if (line.Substring(0, start).TrimEnd(new char[0]).EndsWith(_g1739._g1756 + " (", StringComparison.Ordinal))
                {
                    isElseIf = true;
                }
                else if (line.Substring(0, start).TrimEnd(new char[0]).EndsWith(_g1739._g1813 + " (", StringComparison.Ordinal))
                {
                    isWhile = true;
                }

                if (isIf || isElseIf || isWhile)
                {
                    int equalsIndex = line.IndexOf('=', end);
                    int openIndex = line.IndexOf('(');
                    int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
                    if (closeIndex > -1)
                    {
                        if (closeIndex == line.Length - 1)
                        {
                            string assignedText = line.Substring(equalsIndex + 1).TrimStart(new char[0]);
                            string assignedValue = assignedText.TrimEnd(new char[] { ')', ' ' });
                            if (ConvertLiteral.IsNumberLiteral(assignedValue) || DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(assignedValue))
                            {
                                string condition = Constants.GetChildOrParentString(line, openIndex, closeIndex).Trim();
                                if (isIf)
                                {
                                    line = Constants.GetWhitespaceAtStartOfString(line) + "if (((int)" + condition + ") != 0)";
                                }
                                else if (isElseIf)
                                {
                                    line = Constants.GetWhitespaceAtStartOfString(line) + "else if (((int)" + condition + ") != 0)";
                                }
                                else if (isWhile)
                                {
                                    line = Constants.GetWhitespaceAtStartOfString(line) + "while (((int)" + condition + ") != 0)";
                                }
                                start = line.IndexOf(name, StringComparison.Ordinal);
                                end = start + name.Length;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Makes a bare truth test on name explicit by comparing it with comparedValue, first casting
    /// name to castType when one is given. A negation '!name' that ends an operand becomes 'name ==
    /// v' or '((T)name) == v', unless skipNegation makes that case return unchanged. A whole
    /// condition 'K(name)', for K one of _g1739._g1772, _g1739._g1756 or _g1739._g1813, becomes 'K
    /// (name != v)', and so does a name standing as an operand of '&amp;&amp;' or '||' or before
    /// '?'. A bitwise 'name &amp; x' or 'name | x' filling the condition gets ' != 0' before the
    /// last ')'.
    /// </summary>
    internal static void MakeTruthTestExplicit(ref string line, string name, string comparedValue, string castType, bool skipNegation, ref int start, ref int end)
    {
        string equalityTest;

        if (castType.Length > 0)
        {
            equalityTest = "((" + castType + ")" + name + ") == " + comparedValue;
        }
        else
        {
            equalityTest = name + " == " + comparedValue;
        }

        if (start > 0)
        {
            // For 'K (!ptr)' with comparedValue '0', the next character ')' ends the operand, so
            // the span from '!' through the name is replaced and the result is 'K (ptr == 0)'.
            if (Constants.GetPreviousNonWhitespaceChar(line, start - 1) == '!')
            {
                int negationIndex = line.LastIndexOf('!', start - 1);

                bool endsOperand = false;

                // A name at the very end of the line also ends its operand.
                if (end < line.Length)
                {
                    char nextChar = Constants.GetNextNonWhitespaceChar(line, end);
                    switch (nextChar)
                    {
                        case '&':
                        case ')':
                        case ',':
                        case ';':
                        case '?':
                        case ']':
                        case '|':
                            endsOperand = true;
                            break;
                    }
                }
                else
                {
                    endsOperand = true;
                }

                if (endsOperand)
                {
                    if (!skipNegation)
                    {
                        Constants.ReplaceAt(ref line, negationIndex, end - negationIndex, equalityTest);
                        start = line.IndexOf(name, negationIndex, StringComparison.Ordinal);
                        end = start + name.Length;
                    }
                    return;
                }
            }
        }

        string inequalityTest;

        if (castType.Length > 0)
        {
            inequalityTest = "((" + castType + ")" + name + ") != " + comparedValue;
        }
        else
        {
            inequalityTest = name + " != " + comparedValue;
        }

        // The whole-line forms are compared with all spaces removed, which is why _g1739._g1756
        // has its own spaces stripped below.
        string compactLine = line.Replace(" ", "");

        string compactName = name.Replace(" ", "");

        if (compactLine == _g1739._g1772 + "(" + compactName + ")")
        {
            line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1772 + " (" + inequalityTest + ")";

            start = line.IndexOf(name, 0, StringComparison.Ordinal);

            end = start + name.Length;
            return;
        }

        if (compactLine == _g1739._g1756.Replace(" ", "") + "(" + compactName + ")")
        {
            line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1756 + " (" + inequalityTest + ")";

            start = line.IndexOf(name, 0, StringComparison.Ordinal);

            end = start + name.Length;
            return;
        }

        if (compactLine == _g1739._g1813 + "(" + compactName + ")")
        {
            line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1813 + " (" + inequalityTest + ")";

            start = line.IndexOf(name, 0, StringComparison.Ordinal);

            end = start + name.Length;
            return;
        }

        bool followsLogicalOperator;
        // The remaining checks need text after the name; a name at the end of the line is left as
        // it is.
        if (end < line.Length)
        {
            if (line.Substring(0, start).TrimEnd(new char[0]).EndsWith("&&", StringComparison.Ordinal) || line.Substring(0, start).TrimEnd(new char[0]).EndsWith("||", StringComparison.Ordinal))
            {
                followsLogicalOperator = true;
            }
            else
            {
                followsLogicalOperator = false;
            }

            // After '&&' or '||', the name is a complete operand when followed by ')', ';', '|' or
            // '&': 'a && ready)' becomes 'a && ready != 0)'.
            if (followsLogicalOperator)
            {
                char nextChar = Constants.GetNextNonWhitespaceChar(line, end);
                switch (nextChar)
                {
                    case ')':
                    case ';':
                    case '|':
                    case '&':
                        Constants.ReplaceAt(ref line, start, name.Length, inequalityTest);
                        start = line.IndexOf(name, start, StringComparison.Ordinal);
                        end = start + name.Length;
                        return;
                }
            }
            bool followsOpenParen;

            if (line.Substring(0, start).TrimEnd(new char[0]).EndsWith("(", StringComparison.Ordinal))
            {
                followsOpenParen = true;
            }
            else
            {
                followsOpenParen = false;
            }

            // Directly after '(' and before '&&' or '||', the name is a first operand: '(ready &&
            // a' becomes '(ready != 0 && a'.
            if (followsOpenParen)
            {
                if (line.Substring(end).TrimStart(new char[0]).StartsWith("&&", StringComparison.Ordinal) || line.Substring(end).TrimStart(new char[0]).StartsWith("||", StringComparison.Ordinal))
                {
                    Constants.ReplaceAt(ref line, start, name.Length, inequalityTest);
                    start = line.IndexOf(name, start, StringComparison.Ordinal);
                    end = start + name.Length;
                    return;
                }
            }

            // Before '?' the name is the condition of a ternary expression.
            char followingChar = Constants.GetNextNonWhitespaceChar(line, end);
            if (followingChar == '?')
            {
                Constants.ReplaceAt(ref line, start, name.Length, inequalityTest);
                start = line.IndexOf(name, start, StringComparison.Ordinal);
                end = start + name.Length;
                return;
            }

            // Only the first condition prefix the trimmed line starts with is examined; the loop
            // breaks after it whether or not anything changed, and start and end are not moved
            // here.
            foreach (string conditionPrefix in conditionPrefixes)
            {
                if (line.TrimStart(new char[0]).StartsWith(conditionPrefix, StringComparison.Ordinal))
                {
                    if (line.TrimStart(new char[0]).StartsWith(conditionPrefix + name + " &", StringComparison.Ordinal))
                    {
                        if (!line.TrimStart(new char[0]).StartsWith(conditionPrefix + name + " &&", StringComparison.Ordinal))
                        {
                            // operandIndex points just past the single '&'; the rewrite happens
                            // only when the operand read from there, followed by ')', is all that
                            // remains of the line, so 'K (flags & MASK)' becomes 'K (flags & MASK
                            // != 0)'.
                            int operandIndex = line.IndexOf(name + " &") + name.Length + 1 + "&".Length;

                            string operand = Constants.CPPGetNameAfterBinarySymbol(line, operandIndex - 1, true, false);
                            if (operand.Trim() + ")" == line.Substring(operandIndex).Trim())
                            {
                                int lastCloseIndex = line.LastIndexOf(')');

                                line = line.Insert(lastCloseIndex, " != 0");
                            }
                        }
                    }
                    if (line.TrimStart(new char[0]).StartsWith(conditionPrefix + name + " |", StringComparison.Ordinal))
                    {
                        if (!line.TrimStart(new char[0]).StartsWith(conditionPrefix + name + "  ||", StringComparison.Ordinal))
                        {
                            int operandIndex = line.IndexOf(name + " |") + name.Length + 1 + "|".Length;

                            string operand = Constants.CPPGetNameAfterBinarySymbol(line, operandIndex - 1, true, false);
                            if (operand.Trim() + ")" == line.Substring(operandIndex).Trim())
                            {
                                int lastCloseIndex = line.LastIndexOf(')');

                                line = line.Insert(lastCloseIndex, " != 0");
                            }
                        }
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Emits one forwarding overload per default value: with N parameters and D defaults, which
    /// belong to the last D parameters, it writes D overloads that omit the last 1 to D parameters
    /// and call the full method with the kept names followed by default values. Each overload is
    /// appended to output on a new line. Constructors forward through 'Me(' in VB or _g1739._g1801
    /// elsewhere; methods that return a value put _g1739._g1794 before the call. Nothing is written
    /// when the line has no '(' or fewer parameters than defaults.
    /// </summary>
    internal static void AddDefaultParameterOverloads(string className, string line, List<string> defaultValues, StringBuilder output, bool isConstructor, bool returnsValue, Stack<IfTokenMethodsMap> scopeStack, string currentClassName, string endStatement)
    {
        int openIndex = line.IndexOf('(');

        if (openIndex > -1)
        {
            string indent = Constants.GetWhitespaceAtStartOfString(line);
            // The header is the text before '(' with the word _g1739._g1740 removed, so the
            // overloads do not carry it.
            string header = line.Substring(0, openIndex).TrimEnd(new char[0]);
            Constants.ReplaceVariantFromLeftOperand(ref header, _g1739._g1740 + " ", "", false, false, true);
            string[] parameters = Constants.SplitIgnoringNested(Constants.GetChildOrParentString(line, openIndex, BracketType.Round), ',');
            if (parameters.Length >= defaultValues.Count)
            {
                for (int omittedCount = 1; omittedCount <= defaultValues.Count; omittedCount++)
                {
                    // For three parameters and two defaults: omitting one keeps two parameters and
                    // passes the last default; omitting two keeps one and passes both defaults.
                    int keptCount = parameters.Length - omittedCount;
                    string parameterList = "";
                    string callText;
                    if (SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode)
                    {
                        if (isConstructor)
                        {
                            callText = "Me(";
                        }
                        else if (returnsValue)
                        {
                            callText = Constants.CapitalizeWords(_g1739._g1794) + " " + className + "(";
                        }
                        else
                        {
                            callText = className + "(";
                        }
                    }
                    else
                    {
                        if (isConstructor)
                        {
                            callText = _g1739._g1801 + "(";
                        }
                        else if (returnsValue)
                        {
                            callText = _g1739._g1794 + " " + className + "(";
                        }
                        else
                        {
                            callText = className + "(";
                        }
                    }

                    int parameterIndex;

                    string parameterName;

                    bool isRefParameter;

                    for (parameterIndex = 0; parameterIndex < keptCount; parameterIndex++)
                    {
                        // The parameter name is its last identifier once trailing '[' and ']' are
                        // dropped, so 'int a[]' gives 'a'.
                        parameterName = Constants.GetVariableNameAtEnd(parameters[parameterIndex].TrimEnd(new char[] { ']', '[' }));

                        // In C# a parameter starting with _g1739._g1791 is passed with that same
                        // word in the call.
                        if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                        {
                            isRefParameter = parameters[parameterIndex].Trim().StartsWith(_g1739._g1791 + " ", StringComparison.Ordinal);
                        }
                        else
                        {
                            isRefParameter = false;
                        }

                        if (parameterIndex == 0)
                        {
                            parameterList += parameters[parameterIndex].Trim();
                            if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                            {
                                callText += ((isRefParameter) ? _g1739._g1791 + " " : "") + parameterName;
                            }
                            else
                            {
                                callText += parameterName;
                            }
                        }
                        else
                        {
                            parameterList = parameterList + ", " + parameters[parameterIndex].Trim();
                            if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                            {
                                callText = callText + ", " + ((isRefParameter) ? _g1739._g1791 + " " : "") + parameterName;
                            }
                            else
                            {
                                callText = callText + ", " + parameterName;
                            }
                        }
                    }
                    for (int defaultedIndex = keptCount; defaultedIndex < parameters.Length; defaultedIndex++)
                    {
                        // Defaults are aligned to the end of the parameter list: with 3 parameters
                        // and 2 defaults, parameter index 2 takes default 1 and index 1 takes
                        // default 0.
                        int defaultValueIndex = defaultedIndex - (parameters.Length - defaultValues.Count);

                        string defaultValue = defaultValues[defaultValueIndex];

                        // An empty default value adds nothing to the call.
                        if (defaultValue.Length > 0)
                        {
                            // Enum members in the default are qualified through
                            // QualifyEnumMembers, and constructor calls get the instantiation
                            // keyword through InsertNewForAllConstructorCalls, before the value is
                            // added.
                            QualifyEnumMembers(ref defaultValue, DorbevoPointerCleanupUtility.DangerousMethods, false, scopeStack, currentClassName, "");

                            InsertNewForAllConstructorCalls(ref defaultValue, true);

                            // Index 0 means no parameter was kept, so no comma goes before the
                            // value.
                            if (defaultedIndex == 0)
                            {
                                callText += defaultValue;
                            }
                            else
                            {
                                callText = callText + ", " + defaultValue;
                            }
                        }
                    }
                    if (isConstructor)
                    {
                        callText += ")";
                        string overload;
                        switch (SettingsLanguagesAndKeywords.Language)
                        {
                            case CodeLanguage.VBCode:
                                overload = header + "(" + parameterList + ")" + Constants.NewLineString + indent + DorbevoCommonForConvertCPlusToJava.Tab + callText + Constants.NewLineString + indent + endStatement;
                                break;

                            case CodeLanguage.CSharpCode:
                                // C# chains the constructor in the header, ': <call>', with an
                                // empty body; Java makes the call the only statement of the body;
                                // VB puts the call on its own line followed by endStatement. Any
                                // other language yields an empty overload.
                                overload = header + "(" + parameterList + ") : " + callText + Constants.NewLineString + indent + "{" + Constants.NewLineString + indent + "}";
                                break;

                            case CodeLanguage.JavaCode:
                                overload = header + "(" + parameterList + ")" + Constants.NewLineString + indent + "{" + Constants.NewLineString + indent + DorbevoCommonForConvertCPlusToJava.Tab + callText + ";" + Constants.NewLineString + indent + "}";
                                break;

                            default:
                                overload = "";
                                break;
                        }

                        output.Append(Constants.NewLineString + overload);
                    }
                    else
                    {
                        // A method overload's body is only the forwarding call: non-VB targets end
                        // it with ';' inside braces, VB follows it with endStatement.
                        string overload;
                        switch (SettingsLanguagesAndKeywords.Language)
                        {
                            case CodeLanguage.VBCode:
                                callText += ")";
                                overload = header + "(" + parameterList + ")" + Constants.NewLineString + indent + DorbevoCommonForConvertCPlusToJava.Tab + callText + Constants.NewLineString + indent + endStatement;
                                break;
                            default:
                                callText += ");";
                                overload = header + "(" + parameterList + ")" + Constants.NewLineString + indent + "{" + Constants.NewLineString + indent + DorbevoCommonForConvertCPlusToJava.Tab + callText + Constants.NewLineString + indent + "}";
                                break;
                        }

                        output.Append(Constants.NewLineString + overload);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Qualifies enum member names with their owning type and then applies ConvertEnumUsage to each
    /// occurrence. members maps each member name to its possible owners;
    /// LineAnalysis.FindMatchingDefinition picks one using the scope stack, the current class and
    /// any qualifier before the name. A name whose owner is excludedClassName, or which SymbolTable
    /// reports as a plain variable, is skipped. With isInitializerList in C#, only the text after
    /// the ':' that introduces 'base' is rewritten.
    /// </summary>
    internal static void QualifyEnumMembers(ref string line, Dictionary<string, List<MemberOwner>> members, bool isInitializerList, Stack<IfTokenMethodsMap> scopeStack, string currentClassName, string excludedClassName)
    {
        foreach (string memberName in members.Keys)
        {
            // Only the first occurrence decides: its qualifier and the lookup result then apply to
            // every occurrence rewritten below.
            int i = Constants.IndexOfVariant(line, memberName, 0, false, true);

            if (i == -1)
            {
                continue;
            }

            int qualifierEnd;
            string qualifier;

            // After an access operator the qualifier text is taken and the qualified name is
            // checked as a variable; otherwise the bare name is checked.
            if (Constants.FollowsAccessOperator(line, i, out qualifierEnd))
            {
                qualifier = Constants.GetNamespaceAtEnd(line.Substring(0, qualifierEnd));

                if (SymbolTable.IsPlainVariable(qualifier + "." + memberName))
                {
                    continue;
                }
            }
            else
            {
                qualifier = "";
                if (SymbolTable.IsPlainVariable(memberName))
                {
                    continue;
                }
            }

            bool isQualified;

            MemberOwner member = LineAnalysis.FindMatchingDefinition(memberName, members, scopeStack, currentClassName, qualifier, out isQualified);

            if (member == null)
            {
                continue;
            }

            if (member.OwnerName == excludedClassName)
            {
                continue;
            }

            string outerName = member.OuterName;
            string ownerName = member.OwnerName;

            if (isInitializerList && SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
            {
                int baseIndex = Constants.IndexOfVariantFromLeftOperand(line, "base", 0, false, true);
                if (baseIndex > 0 && Constants.GetPreviousNonWhitespaceChar(line, baseIndex - 1) == ':')
                {
                    int colonIndex = line.LastIndexOf(':', baseIndex);
                    // The colon must be a single ':' and not part of '::'.
                    if (colonIndex > 1 && line[colonIndex - 1] != ':')
                    {
                        string initializerText = line.Substring(colonIndex + 1);

                        Constants.ReplaceVariantFromLeftOperand(ref initializerText, memberName, ownerName + "." + memberName, true, false, true);
                        Constants.ReplaceVariantFromLeftOperand(ref initializerText, ownerName + "." + memberName + "(", memberName + "(", true, false, true);
                        if (outerName.Length > 0)
                        {
                            if (isQualified)
                            {
                                Constants.ReplaceVariantFromLeftOperand(ref initializerText, qualifier + "::" + memberName, outerName + "." + ownerName + "." + memberName, true, false, true);
                            }
                            else
                            {
                                Constants.ReplaceVariantFromLeftOperand(ref initializerText, outerName + "::" + memberName, outerName + "." + ownerName + "." + memberName, true, false, true);
                            }

                            Constants.ReplaceVariantFromLeftOperand(ref initializerText, outerName + "." + ownerName + "." + memberName + "(", outerName + "." + memberName + "(", true, false, true);
                        }

                        line = line.Substring(0, colonIndex + 1) + initializerText;
                    }
                }
            }
            else
            {
                // Every occurrence becomes 'Owner.member', then calls 'Owner.member(' are turned
                // back into 'member(', so methods sharing the name stay unqualified. For member
                // Red owned by Color, 'c = Red;' gives 'c = Color.Red;'.
                Constants.ReplaceVariantFromLeftOperand(ref line, memberName, ownerName + "." + memberName, true, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref line, ownerName + "." + memberName + "(", memberName + "(", true, false, true);

                // In Java a line starting with _g1739._g1746 loses the qualification again.
                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                {
                    if (line.TrimStart(new char[0]).StartsWith(_g1739._g1746, StringComparison.Ordinal))
                    {
                        Constants.ReplaceVariantFromLeftOperand(ref line, ownerName + "." + memberName, memberName, false, false, true);
                    }
                }

                // For an owner nested in outerName, 'qualifier::member' or 'Outer::member' becomes
                // 'Outer.Owner.member', again except before '('.
                if (outerName.Length > 0)
                {
                    if (isQualified)
                    {
                        Constants.ReplaceVariantFromLeftOperand(ref line, qualifier + "::" + memberName, outerName + "." + ownerName + "." + memberName, true, false, true);
                    }
                    else
                    {
                        Constants.ReplaceVariantFromLeftOperand(ref line, outerName + "::" + memberName, outerName + "." + ownerName + "." + memberName, true, false, true);
                    }

                    Constants.ReplaceVariantFromLeftOperand(ref line, outerName + "." + ownerName + "." + memberName + "(", outerName + "." + memberName + "(", true, false, true);
                }

                // Any remaining 'Owner::member' becomes 'Owner.member'.
                Constants.ReplaceVariant(ref line, ownerName + "::" + memberName, ownerName + "." + memberName, true, false, true);

                // Each bare occurrence and then each 'Owner.member' occurrence is passed to
                // ConvertEnumUsage; memberEnd is computed from the match, and the search resumes
                // one past the start that call may have moved.
                i = -1;
                while ((i = Constants.IndexOfVariantFromLeftOperand(line, memberName, i + 1, false, true)) > -1)
                {
                    int memberEnd = i + memberName.Length;
                    ConvertEnumUsage(ref line, memberName, ref i, ref memberEnd);
                }

                i = -1;
                while ((i = Constants.IndexOfVariantFromLeftOperand(line, ownerName + "." + memberName, i + 1, false, true)) > -1)
                {
                    int memberEnd = i + ownerName.Length + 1 + memberName.Length;
                    ConvertEnumUsage(ref line, ownerName + "." + memberName, ref i, ref memberEnd);
                }
            }
        }
    }

    /// <summary>
    /// Converts an old-style parameter list, where the brackets hold only names and the types are
    /// declared afterwards, into a typed list. The header line must carry the first parameter's
    /// declaration after ')', as in 'int f(a, b) int a;', with the remaining declarations on the
    /// next code lines in parameter order; with 'char *b;' next, the header becomes 'int f(int a,
    /// char *b)'. Consumed lines are overwritten with 'ignore' and lineKind becomes MethodHeader.
    /// Only MethodHeaderDeclaration and APIDeclaration lines are considered.
    /// </summary>
    internal static void MergeOldStyleParameterDeclarations(ref string line, ref LineCategory lineKind, List<string> lines, int lineIndex)
    {
        if (lineKind != LineCategory.MethodHeaderDeclaration)
        {
            if (lineKind != LineCategory.APIDeclaration)
            {
                return;
            }
        }

        switch (SettingsLanguagesAndKeywords.Language)
        {
            case CodeLanguage.VBCode:
                if (line.EndsWith(")", StringComparison.Ordinal) || line.EndsWith("}", StringComparison.Ordinal))
                {
                    return;
                }
                break;

            default:
                // Outside VB the header must end with ';' that does not follow ')' or '}', so a
                // plain prototype such as 'int f(a, b);' is rejected.
                if (!line.EndsWith(";", StringComparison.Ordinal))
                {
                    return;
                }
                char beforeSemicolon = Constants.GetPreviousNonWhitespaceChar(line, line.Length - 2);
                if (beforeSemicolon == ')' || beforeSemicolon == '}')
                {
                    return;
                }
                break;
        }

        int closeIndex = line.LastIndexOf(')');
        if (closeIndex == -1)
        {
            return;
        }

        string trimmedLine = line.TrimEnd(new char[] { });

        string declaration = trimmedLine.TrimEnd(new char[] { ';', ' ' });
        // A declaration ending in _g1739._g1795, _g1739._g1740 or _g1739._g1786 is left alone.
        if (declaration.EndsWith(_g1739._g1795, StringComparison.Ordinal) || declaration.EndsWith(_g1739._g1740, StringComparison.Ordinal) || declaration.EndsWith(_g1739._g1786, StringComparison.Ordinal))
        {
            return;
        }

        int openIndex = Constants.GetPositionOpenSymbol(line, closeIndex, BracketType.Round);
        if (openIndex == -1)
        {
            return;
        }

        string parameterText = Constants.GetChildOrParentString(line, openIndex, BracketType.Round).Trim();
        if (parameterText.Length == 0)
        {
            return;
        }

        string[] parameterNames = Constants.SplitIgnoringNested(parameterText, ',');

        string firstParameter = parameterNames[0];

        // The first entry must be a bare name, which rules out ordinary typed lists such as 'int
        // a, int b'.
        if (Constants.GetVariableNameAtStart(firstParameter) != firstParameter)
        {
            return;
        }

        int matchedCount = 0;

        // The trailing declaration after ')' must name the first parameter; its text starts the
        // new list.
        string declaredName = Constants.GetVariableNameAtEnd(declaration);
        if (declaredName == firstParameter)
        {
            matchedCount++;

            string parameterDeclarations = declaration.Substring(closeIndex + 1).Trim();

            // The next code line is found by skipping preprocessor directives; if any were
            // skipped, lines may be removed only when they form a plain #if…#endif region without
            // #elif or #else (#Else in VB) inside.
            int nextLine = DorbevoCommonForConvertCPlusToJava.NextCodeLineIndexSkippingDirectives(lines, lineIndex + 1, true);

            List<int> consumedLines = new List<int>();

            bool canRemoveLines = true;
            if (nextLine > lineIndex + 1)
            {
                int endifLine = nextLine - 1;

                bool isVB = SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode;

                // If the line just before the next code line is an #if, it is consumed and the
                // #endif test moves to the line before it.
                if (lines[nextLine - 1].TrimStart(new char[0]).StartsWith("#if", StringComparison.Ordinal) || lines[nextLine - 1].TrimStart(new char[0]).StartsWith("#If", StringComparison.Ordinal))
                {
                    consumedLines.Add(nextLine - 1);
                    endifLine--;
                }

                if (lines[endifLine].Trim() == "#endif" || (isVB && lines[endifLine].Trim() == "#End If"))
                {
                    for (int k = lineIndex + 1; k < endifLine; k++)
                    {
                        if (isVB)
                        {
                            if (lines[k].TrimStart(new char[0]).StartsWith("#Else", StringComparison.Ordinal))
                            {
                                canRemoveLines = false;
                                break;
                            }
                        }
                        else if (lines[k].TrimStart(new char[0]).StartsWith("#elif", StringComparison.Ordinal) || lines[k].TrimStart(new char[0]).StartsWith("#else", StringComparison.Ordinal))
                        {
                            canRemoveLines = false;
                            break;
                        }
                    }
                }
            }

            // Each further parameter must be declared by the next code line; the first mismatch
            // stops the loop, and the header then stays unchanged because the count falls short.
            for (int p = 1; p < parameterNames.Length; p++)
            {
                string parameterName = parameterNames[p].Trim();

                string candidateLine = lines[nextLine].TrimEnd(new char[] { });

                // An #elif or #else before a declaration is consumed along with every line up to
                // its matching #endif, counting nested #if blocks; the declaration is then read
                // from the line after that #endif.
                if (candidateLine.TrimStart(new char[0]).StartsWith("#elif", StringComparison.Ordinal) || candidateLine.TrimStart(new char[0]).StartsWith("#else", StringComparison.Ordinal) || candidateLine.TrimStart(new char[0]).StartsWith("#Else", StringComparison.Ordinal))
                {
                    consumedLines.Add(nextLine);
                    int nestingDepth = 0;
                    for (int k = nextLine + 1; k < lines.Count; k++)
                    {
                        if (lines[k].TrimStart(new char[0]).StartsWith("#if", StringComparison.Ordinal) || lines[k].TrimStart(new char[0]).StartsWith("#If", StringComparison.Ordinal))
                        {
                            nestingDepth += 1;
                        }
                        else if (lines[k].TrimStart(new char[0]).StartsWith("#endif", StringComparison.Ordinal) || lines[k].TrimStart(new char[0]).StartsWith("#End If", StringComparison.Ordinal))
                        {
                            if (nestingDepth == 0)
                            {
                                nextLine = k + 1;
                                candidateLine = lines[nextLine].TrimEnd(new char[] { });

                                consumedLines.Add(k);
                                break;
                            }

                            nestingDepth--;
                        }
                        consumedLines.Add(k);
                    }
                }

                // Outside VB a declaration line must end with ';'.
                if (SettingsLanguagesAndKeywords.Language != CodeLanguage.VBCode)
                {
                    if (!candidateLine.EndsWith(";", StringComparison.Ordinal))
                    {
                        break;
                    }
                }

                string parameterDeclaration = candidateLine.Trim().TrimEnd(new char[] { ';', ' ' });

                declaredName = Constants.GetVariableNameAtEnd(parameterDeclaration);

                // The declared name must equal the parameter at the same position; declarations in
                // another order stop the merge.
                if (declaredName != parameterName)
                {
                    break;
                }

                matchedCount++;

                // When the directive check failed, declarations are still merged into the header
                // but their lines are kept.
                if (canRemoveLines)
                {
                    consumedLines.Add(nextLine);
                }
                nextLine++;

                parameterDeclarations = parameterDeclarations + ", " + parameterDeclaration;
            }

            // The header is rewritten only when every parameter was matched: the text after ')' is
            // cut and the bracket contents are replaced with the collected declarations.
            if (matchedCount == parameterNames.Length)
            {
                line = line.Substring(0, closeIndex + 1);

                Constants.ReplaceAt(ref line, openIndex + 1, closeIndex - openIndex - 1, parameterDeclarations);

                if (canRemoveLines)
                {
                    foreach (int consumedLine in consumedLines)
                    {
                        lines[consumedLine] = "ignore";
                    }
                }

                lineKind = LineCategory.MethodHeader;
            }
        }
    }

    /// <summary>
    /// For each occurrence of the word _g1739._g1782 whose following type name passes
    /// UseComputedVariableAssignmentType, reduces a one- or two-argument list to a single name: the
    /// trailing name of the only argument, or of the second one. C# writes just that name, after
    /// dropping a leading _g1739._g1791; other targets write _g1739._g1742 followed by the name.
    /// </summary>
    internal static void _g152(ref string line)
    {
        int i = -1;

        while ((i = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1782, i + 1, false, !(SettingsLanguagesAndKeywords.Language == CodeLanguage.VBCode))) > -1)
        {
            string typeText = Constants.GetNamespaceAtStart(line.Substring(i + _g1739._g1782.Length));

            // The check is made on the part of the type text returned by
            // GetNamespaceFromParentChildString.
            if (SettingsLanguagesAndKeywords.UseComputedVariableAssignmentType(Constants.GetNamespaceFromParentChildString(typeText)))
            {
                int openIndex = line.IndexOf('(', i);

                if (openIndex > -1)
                {
                    int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
                    if (closeIndex > -1)
                    {
                        string argumentText = Constants.GetChildOrParentString(line, openIndex, closeIndex).Trim();

                        if (argumentText.Length > 0)
                        {
                            string methodName = "";

                            string[] arguments = Constants.SplitIgnoringNested(argumentText, ',');

                            // Argument lists of any other length leave methodName empty and the
                            // line unchanged.
                            if (arguments.Length == 1)
                            {
                                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode && arguments[0].TrimStart().StartsWith(_g1739._g1791 + " ", StringComparison.Ordinal))
                                {
                                    arguments[0] = arguments[0].TrimStart().Substring(_g1739._g1791.Length + 1);
                                }
                                arguments[0] = Constants.GetVariableNameAtEnd(arguments[0]);
                                methodName = arguments[0].Trim();
                            }
                            else if (arguments.Length == 2)
                            {
                                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode && arguments[1].TrimStart().StartsWith(_g1739._g1791 + " ", StringComparison.Ordinal))
                                {
                                    arguments[1] = arguments[1].TrimStart().Substring(_g1739._g1791.Length + 1);
                                }
                                arguments[1] = Constants.GetVariableNameAtEnd(arguments[1]);
                                methodName = arguments[1].Trim();
                            }

                            if (methodName.Length > 0)
                            {
                                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
                                {
                                    Constants.ReplaceAt(ref line, openIndex + 1, closeIndex - openIndex - 1, methodName);
                                }
                                else
                                {
                                    Constants.ReplaceAt(ref line, openIndex + 1, closeIndex - openIndex - 1, _g1739._g1742 + " " + methodName);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces a '{0}' initializer, recognized with spaces ignored, by an empty string literal:
    /// 'char s[8] = {0}' becomes 'char s[8] = ""'. Everything from the last '=' on is replaced.
    /// </summary>
    internal static void ReplaceZeroInitializerWithEmptyString(ref string declaration)
    {
        if (declaration.Replace(" ", "").EndsWith("={0}", StringComparison.Ordinal))
        {
            int equalsIndex = declaration.LastIndexOf('=');
            declaration = declaration.Substring(0, equalsIndex) + "= \"\"";
        }
    }

    /// <summary>
    /// Normalizes and converts sizeof. The first pass brackets a bare operand, 'sizeof x' to
    /// 'sizeof(x)', and strips a type keyword prefix from a bracketed one. The second pass turns
    /// the array-length idiom 'sizeof(a) / sizeof(…)' into a Length property (length in Java) of a
    /// with a warning, and in C# replaces the operand of a single sizeof: _g1739._g1801 becomes the
    /// class name and any other operand its expression type name when one is known.
    /// </summary>
    internal static void ConvertSizeofExpressions(ref string line, string className)
    {
        int i = -1;

        while ((i = Constants.IndexOfVariantFromLeftOperand(line, "sizeof", i + 1, false, true)) > -1)
        {
            int afterKeyword = i + "sizeof".Length;

            if (Constants.GetNextNonWhitespaceChar(line, afterKeyword) == '(')
            {
                int openIndex = line.IndexOf('(', i);

                string operand = Constants.GetChildOrParentString(line, openIndex, BracketType.Round).Trim();

                string originalOperand = operand;

                // The bracket contents are written back only when RemoveTypeKeywordPrefix changed
                // them.
                DorbevoConvertUtil.RemoveTypeKeywordPrefix(ref operand);

                if (operand != originalOperand)
                {
                    int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
                    Constants.ReplaceAt(ref line, openIndex + 1, closeIndex - openIndex - 1, operand);
                }
            }
            else
            {
                // An operand without brackets is read as the name after 'sizeof' and wrapped in
                // brackets, so the second pass can look for '('.
                string operand = Constants.CPPGetNameAfterBinarySymbol(line, afterKeyword, false, false);

                int operandIndex = Constants.IndexOfVariant(line, operand, afterKeyword, false, true);
                Constants.ReplaceAt(ref line, operandIndex, operand.Length, "(" + operand + ")");
            }
        }

        i = -1;

        while ((i = Constants.IndexOfVariantFromLeftOperand(line, "sizeof", i + 1, false, true)) > -1)
        {
            int openIndex = line.IndexOf('(', i);
            int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);

            // Only a '/' right after the first sizeof, followed by another bracketed sizeof, makes
            // the idiom; the second operand's text is not examined.
            if (Constants.GetNextNonWhitespaceChar(line, closeIndex + 1) == '/')
            {
                int divideIndex = line.IndexOf('/', closeIndex);
                if (line.Substring(divideIndex + 1).TrimStart(new char[0]).StartsWith("sizeof", StringComparison.Ordinal))
                {
                    int secondSizeofIndex = line.IndexOf("sizeof", divideIndex, StringComparison.Ordinal);

                    if (Constants.GetNextNonWhitespaceChar(line, secondSizeofIndex + ("sizeof").Length) == '(')
                    {
                        int secondOpenIndex = line.IndexOf('(', secondSizeofIndex);
                        int secondCloseIndex = Constants.GetPositionCloseSymbol(line, secondOpenIndex, BracketType.Round);

                        if (secondCloseIndex > -1)
                        {
                            string arrayExpression = Constants.GetChildOrParentString(line, openIndex, closeIndex).Trim();

                            string lengthExpression;
                            // The expression is bracketed when CodeIsValidConditional accepts it.
                            // For 'n = sizeof(arr) / sizeof(arr[0]);' the span from the first
                            // sizeof through the last ')' is replaced, and without brackets the
                            // line reads 'n = arr.Length;'.
                            if (Constants.CodeIsValidConditional(arrayExpression))
                            {
                                if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                                {
                                    lengthExpression = "(" + arrayExpression + ").length";
                                }
                                else
                                {
                                    lengthExpression = "(" + arrayExpression + ").Length";
                                }
                            }
                            else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.JavaCode)
                            {
                                lengthExpression = arrayExpression + ".length";
                            }
                            else
                            {
                                lengthExpression = arrayExpression + ".Length";
                            }
                            Constants.ReplaceAt(ref line, i, 1 + secondCloseIndex - i, lengthExpression);

                            WarningHelper.AddWarning(CommentKind.Warning, "This 'sizeof' ratio was replaced with a direct reference to the array length:");
                            WarningHelper.AddStatementQuote();
                        }
                    }
                }
            }
            else if (SettingsLanguagesAndKeywords.Language == CodeLanguage.CSharpCode)
            {
                // In C# a single sizeof is kept but its operand is changed to a type.
                int operandOpen = line.IndexOf('(', i);

                string operand = Constants.GetChildOrParentString(line, operandOpen, BracketType.Round).Trim();

                if (operand == _g1739._g1801 && className.Length > 0)
                {
                    int operandClose = Constants.GetPositionCloseSymbol(line, operandOpen, BracketType.Round);
                    Constants.ReplaceAt(ref line, operandOpen + 1, operandClose - operandOpen - 1, className);
                }
                else
                {
                    string operandType = DataTypeHelper.GetExpressionTypeName(operand);

                    if (operandType.Length > 0)
                    {
                        int operandClose = Constants.GetPositionCloseSymbol(line, operandOpen, BracketType.Round);
                        Constants.ReplaceAt(ref line, operandOpen + 1, operandClose - operandOpen - 1, operandType);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns 'p = malloc(count * sizeof(T))' and 'p = calloc(count, size)' into an array creation
    /// 'p = _g1817 T[count]', where T is elementType from the caller and _g1817 is the word in
    /// _g1739. A cast of the result to elementType or elementType* is accepted. Returns true when
    /// the line was rewritten from start, the variable's position, through the allocator's closing
    /// bracket, and false otherwise.
    /// </summary>
    internal static bool ConvertMallocToArrayCreation(ref string line, string variableName, string elementType, int start)
    {
        // Matching is done on the line with spaces removed, so the assignment may be spaced in any
        // way.
        string compactLine = line.Trim().Replace(" ", "");

        int mallocMatch = compactLine.IndexOf(variableName + "=malloc");

        if (mallocMatch == -1)
        {
            mallocMatch = compactLine.IndexOf(variableName + "=(" + elementType + ")malloc");
        }
        if (mallocMatch == -1)
        {
            mallocMatch = compactLine.IndexOf(variableName + "=(" + elementType + "*)malloc");
        }

        if (mallocMatch > -1)
        {
            int mallocIndex = line.IndexOf("malloc", start);

            int afterMalloc = mallocIndex + ("malloc").Length;

            if (afterMalloc < line.Length)
            {
                if (Constants.GetNextNonWhitespaceChar(line, afterMalloc) == '(')
                {
                    int openIndex = line.IndexOf('(', afterMalloc);

                    string argumentText = Constants.GetChildOrParentString(line, openIndex, BracketType.Round).Trim();

                    if (argumentText.Length > 0)
                    {
                        string[] arguments = Constants.SplitIgnoringNested(argumentText, ',');

                        if (arguments.Length == 1)
                        {
                            // sizeof may come first or last in the argument, and the count is the
                            // other operand of '*'. The type inside sizeof is not compared with
                            // elementType.
                            int sizeofIndex = Constants.IndexOfVariantFromLeftOperand(argumentText, "sizeof", 0, false, true);
                            if (sizeofIndex > -1)
                            {
                                int afterSizeof = sizeofIndex + ("sizeof").Length;

                                if (afterSizeof < argumentText.Length)
                                {
                                    if (Constants.GetNextNonWhitespaceChar(argumentText, afterSizeof) == '(')
                                    {
                                        int sizeofOpen = argumentText.IndexOf('(', afterSizeof);

                                        int sizeofClose = Constants.GetPositionCloseSymbol(argumentText, sizeofOpen, BracketType.Round);

                                        if (sizeofClose > -1)
                                        {
                                            string countText;

                                            // 'sizeof(int) * 10' gives '10' by trimming '*' and
                                            // spaces after the sizeof.
                                            if (sizeofIndex == 0)
                                            {
                                                countText = argumentText.Substring(sizeofClose + 1).TrimStart(new char[0]).TrimStart(new char[] { '*', ' ' });
                                            }
                                            else
                                            {
                                                // '10 * sizeof(int)' gives '10'; text after the
                                                // sizeof in this order makes the method return
                                                // false.
                                                if (sizeofClose == argumentText.Length - 1)
                                                {
                                                    countText = argumentText.Substring(0, sizeofIndex).TrimEnd(new char[0]).TrimEnd(new char[] { '*', ' ' });
                                                }
                                                else
                                                {
                                                    return false;
                                                }
                                            }
                                            string elementCount = countText;

                                            // 'malloc(sizeof(T))' alone allocates a single
                                            // element.
                                            if (elementCount.Length == 0)
                                            {
                                                elementCount = "1";
                                            }

                                            int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);

                                            if (closeIndex > -1)
                                            {
                                                // For 'p = (int*)malloc(10 * sizeof(int));' with
                                                // start 0, the result is 'p = <_g1817> int[10];',
                                                // the ';' after the call being kept.
                                                Constants.ReplaceAt(ref line, start, 1 + closeIndex - start, variableName + " = " + _g1739._g1817 + " " + elementType + "[" + elementCount + "]");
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

        int callocMatch = compactLine.IndexOf(variableName + "=calloc");

        if (callocMatch == -1)
        {
            callocMatch = compactLine.IndexOf(variableName + "=(" + elementType + ")calloc");
        }
        if (callocMatch == -1)
        {
            callocMatch = compactLine.IndexOf(variableName + "=(" + elementType + "*)calloc");
        }
        if (callocMatch > -1)
        {
            int callocIndex = line.IndexOf("calloc", start);

            int afterCalloc = callocIndex + ("calloc").Length;

            if (afterCalloc < line.Length)
            {
                if (Constants.GetNextNonWhitespaceChar(line, afterCalloc) == '(')
                {
                    int openIndex = line.IndexOf('(', afterCalloc);

                    string argumentText = Constants.GetChildOrParentString(line, openIndex, BracketType.Round).Trim();

                    if (argumentText.Length > 0)
                    {
                        string[] arguments = Constants.SplitIgnoringNested(argumentText, ',');

                        // calloc must have exactly two arguments; the first is the element count
                        // and the size argument is not used.
                        if (arguments.Length == 2)
                        {
                            int closeIndex = Constants.GetPositionCloseSymbol(line, openIndex, BracketType.Round);
                            if (closeIndex > -1)
                            {
                                string elementCount = arguments[0].Trim();
                                Constants.ReplaceAt(ref line, start, 1 + closeIndex - start, variableName + " = " + _g1739._g1817 + " " + elementType + "[" + elementCount + "]");
                                return true;
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Runs both instantiation passes on a line: first InsertNewForConstructorCalls for the names
    /// in classicTypeNames, then ParseTree.InsertInstantiationKeyword with the caller's flag.
    /// </summary>
    internal static void InsertNewForAllConstructorCalls(ref string line, bool flag)
    {
        InsertNewForConstructorCalls(ref line);

        ParseTree.InsertInstantiationKeyword(ref line, flag);
    }

    /// <summary>
    /// Inserts the word _g1739._g1782 (New in VB) before a constructor call of one of
    /// classicTypeNames, such as 'x = ClassicVector&lt;int&gt;(5);'. A type name followed by '(' or
    /// by '&lt;…&gt;(' counts as a call; one used as a type argument after '&lt;', one ending the
    /// line, or one already preceded by that word is skipped. For ClassicVector it also drops a
    /// fill argument equal to the element type's default value.
    /// </summary>
    static void InsertNewForConstructorCalls(ref string line)
    {
        // A line with neither '(' nor '<' has no call or generic type to rewrite.
        if (line.IndexOf('(') == -1 && line.IndexOf('<') == -1)
        {
            return;
        }

        foreach (string typeName in classicTypeNames)
        {
            int i = -1;

            while ((i = Constants.IndexOfVariant(line, typeName, i + 1, false, true)) > -1)
            {
                int typeStart, qualifierEnd;

                // For a qualified name such as 'ns.ClassicMap', the keyword goes before the
                // qualifier.
                if (Constants.FollowsAccessOperator(line, i, out qualifierEnd))
                {
                    string qualifier = Constants.GetNamespaceAtEnd(line.Substring(0, qualifierEnd));

                    typeStart = line.LastIndexOf(qualifier, qualifierEnd);
                }
                else
                {
                    typeStart = i;
                }

                int afterName = i + typeName.Length;

                // A type name ending the line stops the scan for this type name.
                if (afterName == line.Length)
                {
                    break;
                }

                if (typeStart > 0)
                {
                    char previousChar = Constants.GetPreviousNonWhitespaceChar(line, typeStart - 1);
                    if (previousChar == '<')
                    {
                        continue;
                    }
                }

                char nextChar = Constants.GetNextNonWhitespaceChar(line, afterName);

                if (nextChar == '(' || nextChar == '<')
                {
                    bool isGeneric = (nextChar == '<');

                    if (isGeneric)
                    {
                        int angleOpen = line.IndexOf('<', afterName);
                        int angleClose = Constants.GetIndexCloseAngleBracket(line, angleOpen);

                        // A generic name needs a closing '>' followed by '('; otherwise it is a
                        // type, not a call.
                        if ((angleClose == -1) || (angleClose + 1 == line.Length) || (Constants.GetNextNonWhitespaceChar(line, angleClose + 1) != '('))
                        {
                            continue;
                        }

                        string typeArguments = line.Substring(angleOpen, 1 + angleClose - angleOpen);

                        if (Constants.GetNextNonWhitespaceChar(line, angleClose + 1) == '(')
                        {
                            int argumentsOpen = line.IndexOf('(', angleClose + 1);

                            int argumentsClose = Constants.GetPositionCloseSymbol(line, argumentsOpen, BracketType.Round);

                            // 'ClassicVector<int>(5, 0)' becomes 'ClassicVector<int>(5)' when the
                            // size is integral and the fill value matches the element type's
                            // default: 0 for integer types, null for strings, false for booleans,
                            // 0.0 or 0 for floating types.
                            if ((argumentsClose > -1) && (typeName == "ClassicVector"))
                            {
                                string argumentText = Constants.GetChildOrParentString(line, argumentsOpen, argumentsClose).Trim();
                                if (argumentText.Length > 0)
                                {
                                    string[] arguments = Constants.SplitIgnoringNested(argumentText, ',');
                                    if (arguments.Length == 2)
                                    {
                                        string sizeArgument = arguments[0].Trim();
                                        if (DataTypeHelper.ExpressionIsIntegral(sizeArgument))
                                        {
                                            string elementType = DorbevoCommonForConvertCPlusToJava.ConvertEnumOrInterfaceNameFromAngleBrackets(typeArguments);
                                            if (elementType.Length > 0)
                                            {
                                                string defaultValue = "", alternateDefaultValue = "";

                                                switch (DataTypeHelper.GetDataType(elementType))
                                                {
                                                    case DataType.Int:
                                                    case DataType.Long:
                                                    case DataType.Short:
                                                    case DataType.Byte:
                                                    case DataType.SByte:
                                                    case DataType.UnsignedInt:
                                                    case DataType.UnsignedLong:
                                                    case DataType.UnsignedShort:
                                                        defaultValue = "0";
                                                        break;
                                                    case DataType.String:
                                                        defaultValue = "null";
                                                        break;
                                                    case DataType.Boolean:
                                                        defaultValue = "false";
                                                        break;
                                                    case DataType.Double:
                                                    case DataType.Float:
                                                        defaultValue = "0.0";
                                                        alternateDefaultValue = "0";
                                                        break;
                                                }
                                                if (defaultValue.Length > 0)
                                                {
                                                    string fillValue = arguments[1].Trim();
                                                    if (defaultValue == fillValue || alternateDefaultValue == fillValue)
                                                    {
                                                        Constants.ReplaceAt(ref line, argumentsOpen + 1, argumentsClose - argumentsOpen - 1, arguments[0].Trim());
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The keyword is inserted only when the type is not the first text on the
                    // line, so a declaration that starts with the type is left alone.
                    if (typeStart > line.Length - line.TrimStart(new char[0]).Length)
                    {
                        switch (SettingsLanguagesAndKeywords.Language)
                        {
                            // VB compares the previous word with _g1739._g1782 ignoring case, and
                            // also skips the insertion after 'As' or 'Of'.
                            case CodeLanguage.VBCode:
                                string previousWord = Constants.GetNamespaceAtEnd(line.Substring(0, typeStart));
                                if (previousWord.ToUpper() != _g1739._g1782.ToUpper() && previousWord != "As" && previousWord != "Of")
                                {
                                    line = line.Insert(typeStart, "New ");
                                    // i moves by the inserted length so the next search starts
                                    // after the same type name.
                                    i += _g1739._g1782.Length + 1;
                                }
                                break;
                            default:
                                if (Constants.GetNamespaceAtEnd(line.Substring(0, typeStart)) != _g1739._g1782)
                                {
                                    line = line.Insert(typeStart, _g1739._g1782 + " ");
                                    i += _g1739._g1782.Length + 1;
                                }
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Passes _g1739._g1749 and _g1739._g1797, each followed by a space, to
    /// ReplaceVariantFromLeftOperand with an empty replacement.
    /// </summary>
    internal static void _g157(ref string line)
    {
        Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1749 + " ", "", false, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1797 + " ", "", false, false, true);
    }

    /// <summary>
    /// Rewrites a declaration initialized with braces, 'T x = { … }', into a constructor call or an
    /// array of constructed objects; Classic container types are skipped. For a scalar declaration,
    /// an initializer-list constructor gets '( {…} )', a basic type with one value gets that value,
    /// an empty or '0' initializer gets '()', and anything else passes the values as constructor
    /// arguments. For arrays of known types outside the listed reference, interface and enum-class
    /// categories, the values are grouped by field count into '{ new T(…), … }'.
    /// </summary>
    internal static void ConvertBraceInitializer(ref string declaration, int equalsIndex, string typeName, string typeArguments, string arraySuffix)
    {
        if (classicContainerNames.Contains(typeName))
        {
            return;
        }

        int braceOpen = declaration.IndexOf('{');
        int braceClose = Constants.GetPositionCloseSymbol(declaration, braceOpen, BracketType.Curly);
        if (braceClose > -1)
        {
            string initializer = declaration.Substring(braceOpen + 1, braceClose - braceOpen - 1).Trim();
            // Empty braces count as '0', so 'int x = {}' becomes 'int x = 0', and a class type
            // without an initializer-list constructor gets the no-argument form.
            if (initializer.Length == 0)
            {
                initializer = "0";
            }

            // A declaration is scalar when no '[' appears before the '=' and arraySuffix is empty.
            if (declaration.IndexOf('[', 0, equalsIndex) == -1 && arraySuffix.Length == 0)
            {
                if (SymbolTable.HasInitializerListConstructor(typeName))
                {
                    Constants.ReplaceAt(ref declaration, equalsIndex, 1 + braceClose - equalsIndex, "= " + _g1739._g1782 + " " + typeName + typeArguments + "( {" + initializer + "} )");
                    return;
                }

                // A basic type with exactly one value is assigned that value directly.
                if (Constants.SplitIgnoringNested(initializer, ',').Length == 1 && DataTypeHelper.IsBasicType(typeName))
                {
                    Constants.ReplaceAt(ref declaration, equalsIndex, 1 + braceClose - equalsIndex, "= " + initializer);
                    return;
                }

                if (initializer == "0")
                {
                    Constants.ReplaceAt(ref declaration, equalsIndex, 1 + braceClose - equalsIndex, "= " + _g1739._g1782 + " " + typeName + typeArguments + "()");
                    return;
                }

                Constants.ReplaceAt(ref declaration, equalsIndex, 1 + braceClose - equalsIndex, "= " + _g1739._g1782 + " " + typeName + typeArguments + "(" + initializer + ")");
                return;
            }

            bool isBasicType = DataTypeHelper.IsBasicType(typeName);
            if (!isBasicType && ParseTree.IsKnownType(typeName))
            {
                TypeCategory typeKind = ParseTree.GetTypeCategory(typeName);
                // Reference-type, interface and enum-class categories, and initializers that
                // already mention the type name, are left as written.
                if (typeKind != TypeCategory.RefCLIType && typeKind != TypeCategory.Ref2003Type && typeKind != TypeCategory.ManagedInterface && typeKind != TypeCategory.EnumClass && Constants.IndexOfVariantFromLeftOperand(initializer, typeName, 0, false, true) == -1)
                {
                    int fieldCount = ParseTree.GetFieldCount(typeName);
                    bool isNestedInitializer = false;
                    bool isCountMismatch = false;

                    if (initializer.TrimStart(new char[0]).StartsWith("{"))
                    {
                        if (initializer.TrimStart(new char[0]).StartsWith("{{"))
                        {
                            isNestedInitializer = true;
                        }
                        else
                        {
                            // Inner braces '{1, 2}, {3, 4}' are flattened to '1, 2, 3, 4' when
                            // each group holds exactly the type's field count; a group of another
                            // size leaves the declaration unchanged. An initializer starting '{{'
                            // counts as nested and is left alone.
                            string[] groups = Constants.SplitIgnoringNested(initializer, ',');
                            string flattened = "";
                            for (int groupIndex = 0; groupIndex < groups.Length; groupIndex++)
                            {
                                string groupContents = groups[groupIndex].TrimStart(new char[] { '{', ' ' }).TrimEnd(new char[] { '}', ' ' });
                                string[] groupValues = Constants.SplitIgnoringNested(groupContents, ',');
                                if (groupValues.Length != fieldCount)
                                {
                                    isCountMismatch = true;
                                    break;
                                }

                                for (int valueIndex = 0; valueIndex < groupValues.Length; valueIndex++)
                                {
                                    if (flattened.Length > 0)
                                    {
                                        flattened += ", ";
                                    }
                                    flattened += groupValues[valueIndex];
                                }
                            }

                            if (!isCountMismatch)
                            {
                                initializer = flattened;
                            }
                        }
                    }

                    if (!isNestedInitializer && !isCountMismatch)
                    {
                        string[] values = Constants.SplitIgnoringNested(initializer, ',');
                        if (values.Length >= fieldCount)
                        {
                            int remainder;
                            // The values are cut into objects of fieldCount each, and a remainder
                            // leaves the declaration as written. With two fields and '1, 2, 3, 4'
                            // there are two objects and the result is '= {  new P(1, 2),  new P(3,
                            // 4) }'.
                            int objectCount = Math.DivRem(values.Length, fieldCount, out remainder);
                            if (objectCount >= 1 && remainder == 0)
                            {
                                string arrayInitializer = "{ ";
                                for (int objectIndex = 1; objectIndex <= objectCount; objectIndex++)
                                {
                                    if (objectIndex > 1)
                                    {
                                        arrayInitializer += ", ";
                                    }

                                    arrayInitializer = arrayInitializer + " new " + typeName + "(";
                                    for (int fieldIndex = 1; fieldIndex <= fieldCount; fieldIndex++)
                                    {
                                        if (fieldIndex > 1)
                                        {
                                            arrayInitializer += ", ";
                                        }

                                        arrayInitializer += values[(objectIndex - 1) * fieldCount + fieldIndex - 1].Trim();
                                    }
                                    arrayInitializer += ")";
                                }
                                arrayInitializer += " }";

                                Constants.ReplaceAt(ref declaration, equalsIndex, 1 + braceClose - equalsIndex, "= " + arrayInitializer);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes the word _g1739._g1749 from a type text in three positions: before '&amp;' or '*' in
    /// four spacings, after '*' in four spacings, and anywhere followed by a space.
    /// hadTrailingConst reports whether the after-'*' step changed the text, detected by a change
    /// in length. With K for that word, 'K Foo * K' becomes 'K Foo *' with the flag true, and then
    /// 'Foo *'.
    /// </summary>
    internal static void RemoveConstQualifiers(ref string typeText, out bool hadTrailingConst)
    {
        Constants.ReplaceVariantFromLeftOperand(ref typeText, _g1739._g1749 + " & ", "& ", false, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref typeText, _g1739._g1749 + "& ", "& ", false, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref typeText, _g1739._g1749 + " &", "&", false, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref typeText, _g1739._g1749 + "&", "&", false, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref typeText, _g1739._g1749 + " * ", "* ", false, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref typeText, _g1739._g1749 + "* ", "* ", false, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref typeText, _g1739._g1749 + " *", "*", false, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref typeText, _g1739._g1749 + "*", "*", false, false, true);

        string beforeTrailing = typeText;

        Constants.ReplaceVariantFromLeftOperand(ref typeText, " * " + _g1739._g1749, " *", false, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref typeText, "* " + _g1739._g1749, "*", false, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref typeText, " *" + _g1739._g1749, " *", false, false, true);
        Constants.ReplaceVariantFromLeftOperand(ref typeText, "*" + _g1739._g1749, "*", false, false, true);

        hadTrailingConst = typeText.Length != beforeTrailing.Length;

        Constants.ReplaceVariantFromLeftOperand(ref typeText, _g1739._g1749 + " ", "", false, false, true);
    }

    /// <summary>
    /// Same as the two-argument form when the trailing flag is not needed.
    /// </summary>
    internal static void RemoveConstQualifiers(ref string typeText)
    {
        bool hadTrailingConst;
        RemoveConstQualifiers(ref typeText, out hadTrailingConst);
    }

    /// <summary>
    /// Inserts '(int)' before a name used as the right operand of '&lt;&lt;' or '&gt;&gt;', moving
    /// start and end past the insertion: 'x &lt;&lt; E.A' becomes 'x &lt;&lt; (int)E.A'.
    /// </summary>
    internal static void CastShiftOperandToInt(ref string line, ref int start, ref int end)
    {
        // Fewer than three characters before the name cannot hold an operand and a two-character
        // operator, so nothing is checked.
        if (start < 3)
        {
            return;
        }

        string beforeName = line.Substring(0, start).TrimEnd(new char[0]);
        if (beforeName.EndsWith("<<") || beforeName.EndsWith(">>"))
        {
            line = line.Insert(start, "(int)");
            start = start + "(int)".Length;
            end = end + "(int)".Length;
        }
    }

    private static string multilineIndent = "";

    /// <summary>
    /// Spellings replaced by the String type keyword, in this order, and looked up by
    /// IsStringTypeName.
    /// </summary>
    private static List<string> stringTypeNames = new List<string>() { "std::string", "wstring", "std::wstring", "System::String", "String", "string", "basic_string<char>", "std::basic_string<char>", "basic_string<wchar_t>", "std::basic_string<wchar_t>", "basic_string<unsigned char>", "std::basic_string<unsigned char>", "CString", "CStringA", "CStringW", "CStringT", "BSTR", "LPCSTR", "LPCTSTR", "LPCWSTR", "LPSTR", "LPTSTR", "LPWSTR", "PCSTR", "PCTSTR", "PCWSTR", "PTSTR", "PWSTR" };

    /// <summary>
    /// Type names that ConvertFunctionStyleCasts rewrites from 'T(x)' into cast syntax.
    /// </summary>
    private static string[] primitiveTypeNames = new string[] { "boolean", "byte", "char", "double", "float", "int", "long", "sbyte", "short" };

    /// <summary>
    /// Condition starts, each with and without a space before '(', that MakeTruthTestExplicit
    /// compares against the start of the trimmed line.
    /// </summary>
    private static readonly string[] conditionPrefixes = new string[]
        {
            _g1739._g1772 + " (",
            _g1739._g1772 + "(",
            _g1739._g1756 + " (",
            _g1739._g1756 + "(",
            _g1739._g1813 + " (",
            _g1739._g1813 + "("
        };

    /// <summary>
    /// Container names produced by the Replace… container passes; used for iterator rewriting and
    /// to skip brace initializers of these types.
    /// </summary>
    private static List<string> classicContainerNames = new List<string>() { "ClassicVector", "ClassicMap", "ClassicQueue", "ClassicLinkedList", "ClassicStack", "ClassicSet" };

    /// <summary>
    /// The container names plus RuntimeException: the types whose constructor calls
    /// InsertNewForConstructorCalls prefixes with the instantiation keyword.
    /// </summary>
    private static List<string> classicTypeNames = new List<string>() { "RuntimeException", "ClassicVector", "ClassicMap", "ClassicQueue", "ClassicLinkedList", "ClassicStack", "ClassicSet" };
}
