internal static class BlockHelper
{
    internal const string TempAmpersandEquals = "ConverterTempAmpersandEquals";

    internal static void InitializeConversion()
    {
        SymbolTable.Reset();
        DeclarationCache.Reset();
        IncludeTracker.Clear();
        MacroTable.Clear();
        TypeMap.Reset();
        FileTracker.Initialize();
    }

    internal static void FinishConversion()
    {
        TypeMap.Finish();
    }

    internal static void Cleanup()
    {
        DeclarationCache.Cleanup();
        MemberCache.Cleanup();
    }

    internal static void ResetFileState()
    {
        SymbolTable.ResetFile();
        ClassTracker.ResetFile();
        LineHelper.Reset();
    }

    internal static void MoveStaticLocals(System.Collections.Generic.List<string> lines, int methodLineIndex, System.Text.StringBuilder output, bool addStaticModifier, System.Collections.Generic.List<TypeReference> types, System.Collections.Generic.Dictionary<string, string> typeMap, System.Collections.Generic.List<string> movedNames, string methodName)
    {
        int depth = 0;
        for (int index = methodLineIndex + 1; index < lines.Count; index++)
        {
            string line = lines[index];
            string comment;
            LineHelper.SplitTrailingComment(ref line, out comment);
            if (line.Trim() == "{")
                depth++;
            else if (LineBlockUtilities.StartsWithClosingBrace(line.Trim()))
            {
                depth--;
                if (depth == 0)
                    return;
            }
            else
            {
                Declarations.RemoveStorageSpecifiers(ref line);
                if (StringHelper.StartsWith(line.Trim(), Keywords.Static + " ", false, true))
                {
                    lines[index] = LineHelper.CommentOut(lines[index]);
                    WarningHelper.AddWarningTo(lines, index, CommentKind.Note, "This static local variable declaration (not allowed in Java) has been moved just prior to the method:");
                    index++;
                    WarningHelper.AppendWarning(output, CommentKind.Note, "This was formerly a static local variable declaration (not allowed in Java):");
                    StringHelper.Replace(ref line, Keywords.Static + " ", "", false);
                    string declType = StringHelper.GetDeclaredType(line, -1, true, false);
                    string typeName;
                    typeName = declType.TrimEnd('*', ' ').TrimStart();
                    string remainder;
                    string variableName = Variables.GetVariableName(line, typeName, out remainder);
                    movedNames.Add(variableName);
                    string indent = StringHelper.GetIndent(lines[methodLineIndex]);
                    string newLine = indent;
                    newLine += line.Trim();
                    newLine = LineConverter.ConvertLine(newLine, true, true, false, types, typeMap, "", true, new ConversionOptions());
                    if (addStaticModifier)
                        newLine = indent + Keywords.Static + " " + newLine.TrimStart();
                    StringHelper.ReplaceWord(ref newLine, variableName, methodName + "_" + variableName, true, false, true);
                    SyntaxConverter.RemoveKeyword(ref newLine, Keywords.Const, true, false);
                    output.Append(StringHelper.NewLine + newLine);
                }
            }
        }
    }

    internal static void CloseBlocks(System.Collections.Generic.Stack<BlockInfo> blocks, System.Collections.Generic.List<string> lines, int lineIndex, bool onlyBraceBlocks, out bool closedBlock, out bool closedClass, out bool closedInterface, out bool closedMethod, out bool closedEnum, out bool closedNamespace)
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
            if (isFirst || blocks.Peek().State == BlockState.WaitingForStatement && blocks.Peek().Type != BlockType.DoWhileBlock)
            {
                BlockInfo block = blocks.Pop();
                bool keepClosing;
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

    private static void CloseBlock(BlockInfo block, System.Collections.Generic.List<string> lines, int lineIndex, bool onlyBraceBlocks, out bool closedClass, out bool closedInterface, out bool closedMethod, out bool closedEnum, out bool closedNamespace, out bool keepClosing)
    {
        closedClass = false;
        closedInterface = false;
        closedMethod = false;
        closedEnum = false;
        closedNamespace = false;
        keepClosing = true;
        if (onlyBraceBlocks && block.State != BlockState.WaitingForClosingBrace)
            return;
        int nextIndex;
        switch (block.Type)
        {
            case BlockType.IfBlock:
            case BlockType.ElseIfBlock:
                nextIndex = LineHelper.FindNextCodeLine(lines, lineIndex + 1, false);
                if (nextIndex > -1 && StringHelper.StartsWith(lines[nextIndex].Trim(), Keywords.Else))
                    keepClosing = false;
                break;
            case BlockType.TryBlock:
            case BlockType.CatchBlock:
                nextIndex = LineHelper.FindNextCodeLine(lines, lineIndex + 1, false);
                if (nextIndex > -1 && (StringHelper.StartsWith(lines[nextIndex].Trim(), Keywords.Catch) || StringHelper.StartsWith(lines[nextIndex].Trim(), Keywords.Finally)))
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

    internal static void ConvertGenericParameters(string declaration, out string genericParameters)
    {
        genericParameters = "";
        int openIndex = declaration.IndexOf("<");
        if (openIndex == -1)
            return;
        int closeIndex = StringHelper.FindClosingAngleBracket(declaration, openIndex);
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
        int angleIndex = StringHelper.IndexOfCode(genericParameters, "<", 0);
        if (angleIndex > -1)
        {
            string contents = StringHelper.GetContents(genericParameters, angleIndex, BracketType.Angle);
            int contentsLength = contents.Length;
            string[] names = StringHelper.SplitOutsideBrackets(contents, ',');
            string converted = "";
            for (int index = 0; index < names.Length; index++)
            {
                names[index] = names[index].Trim();
                StringHelper.Replace(ref genericParameters, names[index] + " :", names[index] + ":", false);
                string whereClause = Keywords.Where + " " + names[index] + ":";
                int whereIndex = StringHelper.IndexOfCode(genericParameters, whereClause, 0);
                string item;
                if (whereIndex > -1)
                {
                    int colonIndex = genericParameters.IndexOf(":", whereIndex);
                    string constraints;
                    int nextWhere = StringHelper.IndexOfWord(genericParameters, Keywords.Where + " ", colonIndex);
                    if (nextWhere == -1)
                        constraints = genericParameters.Substring(colonIndex + 1);
                    else
                        constraints = genericParameters.Substring(colonIndex + 1, nextWhere - colonIndex - 1);
                    genericParameters = genericParameters.Remove(whereIndex, whereClause.Length + constraints.Length);
                    if (StringHelper.SplitOutsideBrackets(constraints, ',').Length > 1)
                    {
                        StringHelper.Replace(ref constraints, " , ", " & ", true, false, true);
                        StringHelper.Replace(ref constraints, ", ", " & ", true, false, true);
                        StringHelper.Replace(ref constraints, " ,", " & ", true, false, true);
                        StringHelper.Replace(ref constraints, ",", " & ", true, false, true);
                    }
                    else
                        constraints = constraints.Trim();
                    item = names[index] + " " + Keywords.Extends + " " + constraints.Trim();
                }
                else
                    item = names[index];
                if (index == 0)
                    converted = item;
                else
                    converted = converted + ", " + item;
            }
            StringHelper.ReplaceRange(ref genericParameters, angleIndex + 1, contentsLength, converted);
            genericParameters = genericParameters.TrimEnd();
            if (StringHelper.IndexOfWord(genericParameters, "ref class", 0, false, true) > -1 || StringHelper.IndexOfWord(genericParameters, "value class", 0, false, true) > -1)
            {
                WarningHelper.AddWarning(CommentKind.ToDo, "The C++/CLI 'ref class' and 'value class' generic constraints have no meaning in Java:");
                return;
            }
            if (StringHelper.IndexOfWord(genericParameters, "new()", 0, false, true) > -1)
            {
                StringHelper.ReplaceWord(ref genericParameters, "new()", "gcnew()", true, false, true);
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
                int closeIndex = StringHelper.FindClosingBracket(attribute, parenIndex, BracketType.Round);
                if (closeIndex > -1)
                {
                    string args = StringHelper.GetContents(attribute, parenIndex, closeIndex).Trim();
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

    internal static string RemoveTrailingBrackets(string text)
    {
        text = text.Trim();
        if (text.Length > 0 && text.EndsWith("]"))
        {
            int openIndex = StringHelper.FindOpeningBracket(text, text.Length - 1, BracketType.Square);
            if (openIndex == 0)
                return "";
            return text.Substring(0, openIndex);
        }
        return text;
    }
}
