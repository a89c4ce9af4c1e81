/*
 * Helpers for a C++ to Java line-by-line conversion. They reset shared symbol, lookup and counter
 * state at the start of a run, per file, and at the end. They move declarations out of a method
 * body to just before the method, and pop and classify nested blocks when a closing brace is
 * reached. They also rewrite generic parameter lists, attributes and trailing square-bracket
 * groups. CloseBlocks drives CloseBlock, which reports through out flags what kind of block ended
 * and whether enclosing blocks should be closed as well.
 */
using CPlusPlusToJavaConverter;
using LangTrans;

internal static class BlockHelper
{
    internal const string TempAmpersandEquals = "ConverterTempAmpersandEquals";

    /// <summary>
    /// Clears symbol tables, conditional compilation state, pointer cleanup state, namespaces and
    /// counters, so a new conversion starts with none of them carried over from an earlier one.
    /// </summary>
    internal static void InitializeConversion()
    {
        SymbolTable.ClearSymbolTables();
        ParseTree.ClearSymbolTables();
        ConditionalCompilation.Reset();
        DorbevoPointerCleanupUtility.ClearState();
        Globals.ResetNamespaces();
        Counters.Reset();
    }

    internal static void FinishConversion()
    {
        Globals.ClearUsings();
    }

    internal static void Cleanup()
    {
        ParseTree.ClearLookupCaches();
        SymbolLookup.ClearLookupCaches();
    }

    /// <summary>
    /// Clears per-file state: local variables, lookup caches and temporary variable names, while
    /// keeping the global tables that InitializeConversion resets.
    /// </summary>
    internal static void ResetFileState()
    {
        SymbolTable.ClearLocalVariables();
        SymbolLookup.ClearLookupCaches();
        DorbevoCommonForConvertCPlusToJava.ResetTempVarNames();
    }

    /// <summary>
    /// Scans forward from the line after methodLineIndex, tracking brace depth, until the brace
    /// that brings depth back to zero. Each line starting with _g1739._g1797 plus a space
    /// (case-insensitive) is commented out where it stands and tagged with a note. A converted
    /// copy, renamed with a methodName prefix, is appended to output at the method's indentation,
    /// and its variable name is added to movedNames.
    /// </summary>
    internal static void MoveStaticLocals(System.Collections.Generic.List<string> lines, int methodLineIndex, System.Text.StringBuilder output, bool addStaticModifier, System.Collections.Generic.List<ContextEntry> types, System.Collections.Generic.Dictionary<string, string> typeMap, System.Collections.Generic.List<string> movedNames, string methodName)
    {
        int depth = 0;
        for (int index = methodLineIndex + 1; index < lines.Count; index++)
        {
            string line = lines[index];
            string comment;
            // The trailing comment is split off the working copy so the brace tests and rewriting
            // see only code; lines[index] still holds the full original line.
            DorbevoCommonForConvertCPlusToJava.ExtractComment(ref line, out comment);
            // Only a line that is exactly "{" once trimmed counts as an opening brace; a brace
            // sharing a line with other code is not counted.
            if (line.Trim() == "{")
                depth++;
            else if (LineBlockUtilities.StartsWithClosingBrace(line.Trim()))
            {
                depth--;
                // Depth zero means this brace matches the first opening brace counted, so the
                // method body has ended.
                if (depth == 0)
                    return;
            }
            else
            {
                DorbevoConvertUtil.RemoveStaticFromStaticConst(ref line);
                if (Constants.StringStartsWithIgnoringCase(line.Trim(), _g1739._g1797 + " ", false, true))
                {
                    // The original line, not the stripped copy, is commented out, so its own
                    // comment text is kept.
                    lines[index] = DorbevoCommonForConvertCPlusToJava.CommentOut(lines[index]);
                    WarningHelper.AddWarningTo(lines, index, CommentKind.Note, "This static local variable declaration (not allowed in Java) has been moved just prior to the method:");
                    index++;
                    WarningHelper.AppendWarning(output, CommentKind.Note, "This was formerly a static local variable declaration (not allowed in Java):");
                    Constants.ReplaceVariant(ref line, _g1739._g1797 + " ", "", false);
                    string declType = Constants.CPPGetNameAfterBinarySymbol(line, -1, true, false);
                    string typeName;
                    // Trailing pointer stars and spaces are cut from the type, e.g. a type text of
                    // "Foo *" becomes "Foo", before it is used to find the variable name that
                    // follows it.
                    typeName = declType.TrimEnd('*', ' ').TrimStart();
                    string remainder;
                    string variableName = cpptojavaport.LineAnalysis.GetNameAfter(line, typeName, out remainder);
                    movedNames.Add(variableName);
                    // The indentation comes from the method's own line, so the moved declaration
                    // lines up with the method header.
                    string indent = Constants.GetWhitespaceAtStartOfString(lines[methodLineIndex]);
                    string newLine = indent;
                    newLine += line.Trim();
                    // The declaration goes through the main conversion pass before renaming, so
                    // the rename below acts on the converted text.
                    newLine = ConversionPasses.RunMainPass(newLine, true, true, false, types, typeMap, "", true, new CoalesceRun());
                    if (addStaticModifier)
                        newLine = indent + _g1739._g1797 + " " + newLine.TrimStart();
                    // Prefixes the variable with the method name, e.g. method "Run" and variable
                    // "count" give "Run_count", keeping moved variables from different methods
                    // apart.
                    Constants.ReplaceVariantFromLeftOperand(ref newLine, variableName, methodName + "_" + variableName, true, false, true);
                    Constants.ReplaceVariantFromLeftOperand(ref newLine, _g1739._g1749 + " ", "", true, false, true);
                    output.Append(Constants.NewLineString + newLine);
                }
            }
        }
    }

    /// <summary>
    /// Always pops the top block first. It then keeps popping while the previous close allowed it
    /// and the new top is in WaitingForStatement state and is not a DoWhileBlock, which closes
    /// brace-less bodies ending at the same point. The class, interface, method, enum and namespace
    /// flags are overwritten on each pop, so they describe the last block closed. closedBlock is
    /// set once anything is popped; an empty stack returns with every flag false.
    /// </summary>
    internal static void CloseBlocks(System.Collections.Generic.Stack<HeaderTokenizer> blocks, System.Collections.Generic.List<string> lines, int lineIndex, bool onlyBraceBlocks, out bool closedBlock, out bool closedClass, out bool closedInterface, out bool closedMethod, out bool closedEnum, out bool closedNamespace)
    {
        closedBlock = false;
        closedClass = false;
        closedInterface = false;
        closedMethod = false;
        closedEnum = false;
        closedNamespace = false;
        bool isFirst = true;
        while (true)
        {
            if (blocks.Count == 0)
                return;
            // && binds tighter than ||, so the first pass pops regardless of the top block's
            // state.
            if (isFirst || blocks.Peek()._CurState == ParseState.WaitingForStatement && blocks.Peek()._Text != BlockType.DoWhileBlock)
            {
                HeaderTokenizer block = blocks.Pop();
                bool keepClosing;
                // onlyBraceBlocks is applied to the first pop only.
                CloseBlock(block, lines, lineIndex, isFirst && onlyBraceBlocks, out closedClass, out closedInterface, out closedMethod, out closedEnum, out closedNamespace, out keepClosing);
                if (isFirst)
                    closedBlock = true;
                if (keepClosing)
                {
                    isFirst = false;
                    continue;
                }
            }
            return;
        }
    }

    /// <summary>
    /// Sets at most one kind flag and decides keepClosing. An if or else-if followed by a line
    /// starting with _g1739._g1755 stops further closing. So does a try or catch followed by _g1747
    /// or _g1764, keeping the enclosing blocks open for the rest of the chain.
    /// </summary>
    private static void CloseBlock(HeaderTokenizer block, System.Collections.Generic.List<string> lines, int lineIndex, bool onlyBraceBlocks, out bool closedClass, out bool closedInterface, out bool closedMethod, out bool closedEnum, out bool closedNamespace, out bool keepClosing)
    {
        closedClass = false;
        closedInterface = false;
        closedMethod = false;
        closedEnum = false;
        closedNamespace = false;
        keepClosing = true;
        // With onlyBraceBlocks, a block not waiting for its closing brace returns with no flags
        // and keepClosing true, even though the caller has already popped it.
        if (onlyBraceBlocks && block._CurState != ParseState.WaitingForClosingBrace)
            return;
        int nextIndex;
        switch (block._Text)
        {
            case BlockType.IfBlock:
            case BlockType.ElseIfBlock:
                // Looks at the next code line after the brace, skipping directives; -1 means none
                // remains.
                nextIndex = DorbevoCommonForConvertCPlusToJava.NextCodeLineIndexSkippingDirectives(lines, lineIndex + 1, false);
                if (nextIndex > -1 && Constants.StringStartsWithIgnoringCase(lines[nextIndex].Trim(), _g1739._g1755))
                    keepClosing = false;
                break;
            case BlockType.TryBlock:
            case BlockType.CatchBlock:
                nextIndex = DorbevoCommonForConvertCPlusToJava.NextCodeLineIndexSkippingDirectives(lines, lineIndex + 1, false);
                if (nextIndex > -1 && (Constants.StringStartsWithIgnoringCase(lines[nextIndex].Trim(), _g1739._g1747) || Constants.StringStartsWithIgnoringCase(lines[nextIndex].Trim(), _g1739._g1764)))
                    keepClosing = false;
                break;
            case BlockType.MethodBlock:
                closedMethod = true;
                break;
            case BlockType.EnumBlock:
                closedEnum = true;
                break;
            case BlockType.InterfaceBlock:
                closedInterface = true;
                break;
            case BlockType.ClassBlock:
                closedClass = true;
                break;
            case BlockType.NamespaceBlock:
                closedNamespace = true;
                break;
        }
    }

    /// <summary>
    /// Takes the text from the first "&lt;" to its matching "&gt;", drops "typename " and "class ",
    /// and appends any text after "&gt;" with "^" removed. Each name's _g1739._g1812 clause is then
    /// folded into the list. For example, "&lt;typename T, class U&gt;" becomes "&lt;T, U&gt;".
    /// genericParameters stays empty when there is no "&lt;" or no matching "&gt;".
    /// </summary>
    internal static void ConvertGenericParameters(string declaration, out string genericParameters)
    {
        genericParameters = "";
        int openIndex = declaration.IndexOf("<");
        if (openIndex == -1)
            return;
        int closeIndex = Constants.GetIndexCloseAngleBracket(declaration, openIndex);
        if (closeIndex == -1)
            return;
        string parameters = declaration.Substring(openIndex, 1 + closeIndex - openIndex);
        parameters = parameters.Replace("typename ", "");
        parameters = parameters.Replace("class ", "");
        string rest = "";
        if (closeIndex + 1 < declaration.Length)
        {
            rest = declaration.Substring(closeIndex + 1).Trim();
            if (rest.Length > 0)
                rest = rest.Replace("^", "");
        }
        genericParameters = parameters + rest;
        int angleIndex = Constants.IndexOfVariant(genericParameters, "<", 0);
        if (angleIndex > -1)
        {
            // The contents length is saved now so that ReplaceAt later swaps exactly the original
            // span for the converted list.
            string contents = Constants.GetChildOrParentString(genericParameters, angleIndex, BracketType.Angle);
            int contentsLength = contents.Length;
            string[] names = Constants.SplitIgnoringNested(contents, ',');
            string converted = "";
            for (int index = 0; index < names.Length; index++)
            {
                names[index] = names[index].Trim();
                // Turns "T :" into "T:", so the clause search below matches either spacing.
                Constants.ReplaceVariant(ref genericParameters, names[index] + " :", names[index] + ":", false);
                string whereClause = _g1739._g1812 + " " + names[index] + ":";
                int whereIndex = Constants.IndexOfVariant(genericParameters, whereClause, 0);
                string item;
                if (whereIndex > -1)
                {
                    int colonIndex = genericParameters.IndexOf(":", whereIndex);
                    string constraints;
                    int nextWhere = Constants.IndexOfVariantFromLeftOperand(genericParameters, _g1739._g1812 + " ", colonIndex);
                    if (nextWhere == -1)
                        constraints = genericParameters.Substring(colonIndex + 1);
                    else
                        constraints = genericParameters.Substring(colonIndex + 1, nextWhere - colonIndex - 1);
                    // Removes the clause header and its constraint text, which reach up to the
                    // next _g1739._g1812 or to the end.
                    genericParameters = genericParameters.Remove(whereIndex, whereClause.Length + constraints.Length);
                    // Several constraints are joined with " & ", e.g. " A, B" becomes " A & B",
                    // giving the item "T " + _g1739._g1760 + " A & B"; a single constraint is only
                    // trimmed.
                    if (Constants.SplitIgnoringNested(constraints, ',').Length > 1)
                    {
                        Constants.ReplaceVariant(ref constraints, " , ", " & ", true, false, true);
                        Constants.ReplaceVariant(ref constraints, ", ", " & ", true, false, true);
                        Constants.ReplaceVariant(ref constraints, " ,", " & ", true, false, true);
                        Constants.ReplaceVariant(ref constraints, ",", " & ", true, false, true);
                    }
                    else
                        constraints = constraints.Trim();
                    item = names[index] + " " + _g1739._g1760 + " " + constraints.Trim();
                }
                else
                    item = names[index];
                if (index == 0)
                    converted = item;
                else
                    converted = converted + ", " + item;
            }
            Constants.ReplaceAt(ref genericParameters, angleIndex + 1, contentsLength, converted);
            genericParameters = genericParameters.TrimEnd();
            // Returns after this warning, so text containing both this and "new()" gets only this
            // warning and keeps "new()" unchanged.
            if (Constants.IndexOfVariantFromLeftOperand(genericParameters, "ref class", 0, false, true) > -1 || Constants.IndexOfVariantFromLeftOperand(genericParameters, "value class", 0, false, true) > -1)
            {
                WarningHelper.AddWarning(CommentKind.ToDo, "The C++/CLI 'ref class' and 'value class' generic constraints have no meaning in Java:");
                return;
            }
            if (Constants.IndexOfVariantFromLeftOperand(genericParameters, "new()", 0, false, true) > -1)
            {
                Constants.ReplaceVariantFromLeftOperand(ref genericParameters, "new()", "gcnew()", true, false, true);
                WarningHelper.AddWarning(CommentKind.ToDo, "The C++/CLI 'gcnew()' constraint has no equivalent in Java:");
            }
        }
    }

    internal static void ConvertAttribute(ref string line, out string attribute, out bool isDeprecated)
    {
        isDeprecated = false;
        LineBlockUtilities.RemoveAttribute(ref line, out attribute);
        string name;
        int parenIndex = attribute.IndexOf('(');
        if (parenIndex == -1)
            name = attribute;
        else
            name = attribute.Substring(0, parenIndex).TrimEnd();
        if (name == "Obsolete" || name == "System.Obsolete" || name == "System.ObsoleteAttribute")
        {
            if (parenIndex > -1)
            {
                int closeIndex = Constants.GetPositionCloseSymbol(attribute, parenIndex, BracketType.Round);
                if (closeIndex > -1)
                {
                    string args = Constants.GetChildOrParentString(attribute, parenIndex, closeIndex).Trim();
                    if (args.Length > 0)
                        WarningHelper.AddDeprecationMessageNote();
                }
            }
            attribute = "@Deprecated";
            isDeprecated = true;
            return;
        }
        SyntaxConverter.ConvertAttributeText(ref attribute);
        attribute = "[" + attribute + "]";
    }

    /// <summary>
    /// Trims the text and, if it ends with "]", cuts from the matching "[" onward. Only the last
    /// group is removed: "a[1][2]" gives "a[1]", and "[3]" gives "" because its "[" is at position
    /// 0.
    /// </summary>
    internal static string RemoveTrailingBrackets(string text)
    {
        text = text.Trim();
        if (text.Length > 0 && text.EndsWith("]"))
        {
            int openIndex = Constants.GetPositionOpenSymbol(text, text.Length - 1, BracketType.Square);
            if (openIndex == 0)
                return "";
            return text.Substring(0, openIndex);
        }
        return text;
    }
}
