/*
 * Rewrites single lines of C++ and C++/CLI source into Java-form text, in place through ref
 * strings. It covers field and local declarations, method headers, properties, indexers, casts,
 * for headers, preprocessor lines and enum members. ConvertFieldDeclaration and
 * ConvertLocalDeclaration parse modifiers, pass the line to the shared ConvertDeclarationCore,
 * then add modifiers back and record the variable in SymbolTable; ConvertForHeader reuses
 * ConvertLocalDeclaration for range loops. Several methods also edit the shared `lines` list,
 * inserting or removing lines, so the indexes they receive by ref move with those edits. Warnings
 * go through WarningHelper, whose statement quote decides whether ConvertDeclarationCore ends the
 * rebuilt line with a semicolon.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using JavaConverter;
using cpptojavaport;
using Helpers;
using LangTrans;

/// <summary>
/// Holds no state of its own: everything shared lives in SymbolTable, WarningHelper, the settings
/// classes, and the lists, builders and ConversionState objects passed in.
/// </summary>
internal static class DeclarationConverter {

    /// <summary>
    /// Converts one field declaration line. PrepareFieldDeclaration splits off the name, type,
    /// suffix and modifier flags. The core rebuild follows, then modifiers are prepended one after
    /// another, so the last one prepended ends up first. Pointer or reference symbols are then
    /// removed, or a default construction is appended. The field is registered in SymbolTable
    /// during the symbol pass or when registerField asks for it.
    /// </summary>
    internal static void ConvertFieldDeclaration(ref string line, List<string> lines, int lineIndex, ref int insertIndex,
            string className, string baseClassName, out string variableName, string accessModifier,
            bool isSymbolPass, bool registerField, out string declarationSuffix) {
        string typeName;
        bool isStatic, isConst, isReadOnly, skip, isVolatile;
        DorbevoConvertUtil.PrepareFieldDeclaration(ref line, className, baseClassName, lines, lineIndex, out variableName, out typeName,
                      out declarationSuffix, out isStatic, out isConst, out isReadOnly, out skip, out isVolatile);
        // When the preparation step says to skip, the method returns with the line and the out
        // values exactly as PrepareFieldDeclaration left them: no modifiers are added and nothing
        // is registered.
        if (skip) {
            return;
        }
        bool isPointer, isReference, isArray, isMultiDimArray, isCharArrayString, isCharArrayStringArray;
        bool hasDimensionsAfterType, hadHandle;
        int arrayRank;
        string genericArgs, arraySuffix;
        // The category comes from the type name parsed here. ConvertDeclarationCore receives
        // typeName by value, so a type it infers for an implicit declaration does not reach the
        // registration below; the field is registered under this name.
        TypeCategory typeKind = ParseTree.GetTypeCategory(typeName);
        // The final true marks this as a field, which ConvertDeclarationCore passes on to
        // LineAnalysis.IsArrayVariable when deciding whether a pointer declarator should become an
        // array.
        ConvertDeclarationCore(ref line, variableName, typeName, lines, ref insertIndex, out isPointer, out isReference,
            out isArray, out isMultiDimArray, out isCharArrayString, out isCharArrayStringArray, typeKind, out genericArgs,
            isConst, isReadOnly, isStatic, isVolatile, out hasDimensionsAfterType, out arrayRank, out hadHandle,
            out arraySuffix, true);
        if (isVolatile) {
            // Each modifier is prepended after the existing leading whitespace, so indentation
            // survives however many modifiers are added.
            line = Constants.GetWhitespaceAtStartOfString(line) + "volatile " + line.Trim();
        }
        if (isConst) {
            // A const field without an '=' gets only `_g1739._g1765`, even when it is static. With
            // an initializer it gets `_g1739._g1797` followed by `_g1739._g1765`.
            if (Constants.IndexOfVariant(line, "=", 0) == -1) {
                line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1765 + " " + line.Trim();
            }
            else {
                line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1797 + " " + _g1739._g1765 + " " + line.Trim();
            }
        }
        if (isReadOnly) {
            line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1765 + " " + line.Trim();
        }
        // Static is added here only for non-const fields, because the const branch with an
        // initializer already wrote `_g1739._g1797`. Combined with the order above, a static
        // readonly field comes out as `_g1797 _g1765 ...`.
        if (isStatic && !isConst) {
            line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1797 + " " + line.Trim();
        }
        // This check runs after the modifiers were added, so an unnamed or untyped declaration
        // keeps its modifiers but gets no pointer cleanup, default construction or registration.
        if (variableName.Length == 0 || typeName.Length == 0) {
            return;
        }
        // Pointers and references go to RemovePointerOrReferenceSymbols. Otherwise, outside the
        // symbol pass, RequiresDefaultConstruction decides whether to add an initializer: `Foo f;`
        // becomes `Foo f = _g1782 Foo();`, and a generic type keeps its arguments, as in
        // `Foo<int>()`.
        if (isReference || isPointer) {
            DorbevoConvertUtil.RemovePointerOrReferenceSymbols(ref line, variableName, typeName, isReference, isPointer, isCharArrayString, isCharArrayStringArray);
        }
        else if (!isSymbolPass && DorbevoConvertUtil.RequiresDefaultConstruction(line, typeName, isArray, hasDimensionsAfterType, isReference, isPointer, hadHandle, false)) {
            line = line.TrimEnd(';', ' ') + " = " + _g1739._g1782 + " " + typeName + genericArgs + "();";
        }
        // The symbol pass registers every field. Later passes register only when registerField is
        // set, and then the flag given as `!isSymbolPass` is true.
        if (isSymbolPass || registerField) {
            // Only exact matches with `_g1739._g1787` or `_g1739._g1789` set these flags. Any
            // other modifier string, including an empty one, leaves both false.
            bool isPrivate = accessModifier == _g1739._g1787;
            bool isProtected = accessModifier == _g1739._g1789;
            SymbolTable.RegisterVariable(variableName, false, isPrivate, isProtected, !isSymbolPass, className, NspaceObjects.ExistUses, typeName,
                false, 0, isStatic, isPointer, hadHandle, typeKind, hasDimensionsAfterType, arrayRank, isArray,
                isMultiDimArray, isCharArrayString, false, genericArgs, arraySuffix, isConst, NspaceObjects.HaveUidx(typeName),
                false, false);
        }
    }

    /// <summary>
    /// Shared rebuild of a declaration whose trimmed line starts with typeName. Generic arguments
    /// and handle symbols are removed, and dimensions written right after the type are lifted out.
    /// The declarators are split on commas, and every declarator after the first is inserted as its
    /// own new line. The first declarator is sorted by its leading `*`, `&amp;` or `%`, then either
    /// rewritten as a constructor call or appended as plain or array text. The out values report
    /// the shape found, for registration by the caller.
    /// </summary>
    private static void ConvertDeclarationCore(ref string line, string variableName, string typeName, List<string> lines,
            ref int insertIndex, out bool isPointer, out bool isReference, out bool isArray, out bool isMultiDimArray,
            out bool isCharArrayString, out bool isCharArrayStringArray, TypeCategory typeKind, out string genericArgs,
            bool isConst, bool isReadOnly, bool isStatic, bool isVolatile, out bool hasDimensionsAfterType,
            out int arrayRank, out bool hadHandle, out string arraySuffix, bool isField) {
        // Only the non-constructor branch further down can set these two flags, so they start out
        // false.
        isCharArrayString = false;
        isCharArrayStringArray = false;
        // The trimmed line must begin with typeName; if it were shorter than the type name,
        // Substring would throw. Generic arguments are removed only when a '<' follows the type
        // name directly.
        if (line.TrimStart().Substring(typeName.Length).StartsWith("<")) {
            LineBlockUtilities.RemoveGenericArguments(ref line, out genericArgs);
            // Pointer, handle and reference marks are removed from the captured arguments, so
            // `<Foo^>` becomes `<Foo>` wherever genericArgs is appended later.
            genericArgs = genericArgs.Replace("^", "").Replace("*", "").Replace("&", "");
        }
        else {
            genericArgs = "";
        }
        // hadHandle records whether any handle symbol was removed. It is passed on to registration
        // and to RequiresDefaultConstruction.
        hadHandle = DorbevoConvertUtil.RemoveHandleSymbols(ref line, true, false);

        string typeDimensions = "";
        int typeIndex = line.IndexOf(typeName);
        // Dimensions written right after the type are cut out and kept for reuse. For `int [2][3]
        // a;`, typeDimensions is `[2][3]` and arrayRank is 1 plus one "][" pair, which is 2.
        // Without such dimensions, the rank stays 0.
        if (Constants.GetNextNonWhitespaceChar(line, typeIndex + typeName.Length) == '[') {
            int open = line.IndexOf("[");
            int close = Constants.GetIndexCloseSymbol(line, open, BracketType.Square);
            int length = 1 + close - open;
            typeDimensions = line.Substring(open, length);
            line = line.Remove(open, length);
            arrayRank = 1 + Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(typeDimensions, "][", false);
            hasDimensionsAfterType = true;
        }
        else {
            arrayRank = 0;
            hasDimensionsAfterType = false;
        }
        // The indent is taken after the removals above, and every rebuilt or inserted line starts
        // with it.
        string indent = Constants.GetWhitespaceAtStartOfString(line);
        // A pin_ptr declaration only gets a to-do warning; the rest of the conversion runs on it
        // as on any other type.
        if (typeName == "pin_ptr") {
            WarningHelper.AddWarning(CommentKind.ToDo, "C++/CLI pin_ptr variables are not converted:");
        }

        // Further declarators on the same line become separate declarations.
        string[] declarators = Constants.SplitIgnoringNested(line.Trim().TrimEnd(';').Substring(typeName.Length), ',');
        // For `int a = 1, *b, c[4];`, the first declarator is " a = 1" and is handled below; `*b`
        // and `c[4]` each become a line such as `int *b;`. insertIndex moves up before each
        // insert, so the new lines keep their source order and the caller's index ends on the last
        // one.
        if (declarators.Length > 1) {
            // The split-off lines get their own modifier tokens, which differ from the field path:
            // `_g1739._g1775` for readonly and `_g1739._g1749` for const, in the order static,
            // readonly, const, volatile.
            string modifiers = "";
            if (isStatic) {
                modifiers = _g1739._g1797 + " ";
            }
            if (isReadOnly) {
                modifiers += _g1739._g1775 + " ";
            }
            if (isConst) {
                modifiers += _g1739._g1749 + " ";
            }
            if (isVolatile) {
                modifiers += "volatile ";
            }
            for (int k = 1; k < declarators.Length; k++) {
                insertIndex++;
                string declarator = declarators[k].Trim();
                string newLine = indent + modifiers + typeName + genericArgs + typeDimensions + " " + declarator + ";";
                // For a const declarator that starts with '^' or holds `_g1739._g1749` as an
                // operand, that token is removed again from the new line.
                if (isConst && (declarator.StartsWith("^") || Constants.IndexOfVariantFromLeftOperand(declarator, _g1739._g1749, 0, false, true) > -1)) {
                    Constants.ReplaceVariantFromLeftOperand(ref newLine, _g1739._g1749 + " ", "", false, false, true);
                }
                // The inserted lines are added as written here; this method does not convert their
                // declarators any further.
                lines.Insert(insertIndex, newLine);
            }
        }

        // From here on, only the first declarator is rebuilt; text is whatever followed the type
        // name.
        string text = declarators[0].TrimEnd();
        // A pointer-to-pointer declarator is turned into array form before the single-pointer test
        // below. That test also rejects "**" once spaces are removed, so `* *p` is not treated as
        // a single pointer.
        if (text.TrimStart().StartsWith("**")) {
            text = DorbevoConvertUtil.ConvertPointerToPointerToArray(text);
        }
        bool pointerBecomesArray = false;
        string pointerPrefix;
        if (text.TrimStart().StartsWith("*") && !text.TrimStart().Replace(" ", "").StartsWith("**")) {
            int equals = text.IndexOf('=');
            // Only brackets before the '=' count, so `*p = a[0]` has no brackets: LastIndexOf
            // searches backward from the '=' and finds none.
            bool hasBrackets = equals == -1 ? text.Contains("[") : text.LastIndexOf('[', equals) > -1;
            // A single pointer becomes an array when it has no brackets, its type does not contain
            // "string", and LineAnalysis.IsArrayVariable says it is used like an array. The star
            // is dropped here, and "[]" is added once the initializer is known.
            if (!hasBrackets && Constants.IndexOfVariant(typeName, "string", 0) == -1 && LineAnalysis.IsArrayVariable(variableName, lines, insertIndex, typeName, line, isField)) {
                pointerPrefix = "";
                isPointer = false;
                text = text.TrimStart('*', ' ');
                pointerBecomesArray = true;
            }
            else if (LineAnalysis.IsIncrementedOrDecremented(variableName, lines, insertIndex)) {
                pointerPrefix = "";
                isPointer = false;
                WarningHelper.AddWarning(CommentKind.ToDo, "Pointer arithmetic is detected on this variable, so pointers on this variable are left unchanged.");
            }
            else {
                // Otherwise the stars and spaces are split off: for "* p = q", pointerPrefix is "*
                // " and text is "p = q". The prefix goes back in between the type and the name
                // when the line is rebuilt.
                string stripped = text.TrimStart('*', ' ');
                pointerPrefix = text.Substring(0, text.Length - stripped.Length);
                isPointer = true;
                text = stripped;
            }
            // The three pointer outcomes above all clear isReference; only the '&' branch sets it.
            isReference = false;
        }
        else if (text.TrimStart().StartsWith("&")) {
            text = text.TrimStart('&', ' ');
            pointerPrefix = "";
            isPointer = false;
            isReference = true;
        }
        else if (text.TrimStart().StartsWith("%")) {
            // A '%' tracking reference is removed without setting the pointer or reference flag,
            // so the declarator is treated like a plain value.
            text = text.TrimStart('%', ' ');
            pointerPrefix = "";
            isPointer = false;
            isReference = false;
        }
        else {
            pointerPrefix = "";
            isPointer = false;
            isReference = false;
            text = text.TrimStart();
        }

        // An initializer ending in exactly "= null" (with the space) becomes "= 0" for integral
        // types other than SByte, and for Double, Float and Decimal. For example, `int x = null`
        // turns into `int x = 0`, while SByte and non-numeric types keep null.
        if (text.EndsWith("= null")) {
            DataType valueType = DataTypeHelper.GetDataType(typeName);
            bool useZero;
            if (!DataTypeHelper.IsIntegralType(valueType) || valueType == DataType.SByte) {
                useZero = valueType == DataType.Double || valueType == DataType.Float || valueType == DataType.Decimal;
            }
            else {
                useZero = true;
            }
            if (useZero) {
                text = text.Substring(0, text.Length - "= null".Length) + "= 0";
            }
        }

        // equalsIndex is measured in text after the prefix removal, and every later Substring
        // around the '=' depends on it.
        int equalsIndex = Constants.IndexOfVariant(text, "=", 0);
        // The array mark for a former pointer goes before the initializer: "p = q" becomes "p [] =
        // q" and the '=' is found again. Without an initializer, "p" becomes "p[]".
        if (pointerBecomesArray) {
            if (equalsIndex > -1) {
                text = text.Insert(equalsIndex, "[] ");
                equalsIndex = Constants.IndexOfVariant(text, "=", 0);
            }
            else {
                text += "[]";
            }
        }
        // Copy detection applies only to a non-pointer ClassicType declaration with an
        // initializer. With the setting on, if the initializer is a name whose expression type
        // maps to typeName, `Foo a = b;` becomes `a = new Foo(b)`, using the literal "new", and a
        // copy-constructor warning with the statement quote is recorded.
        if (!isPointer && equalsIndex > -1 && typeKind == TypeCategory.ClassicType) {
            string initializer = text.Substring(equalsIndex + 1).TrimStart().TrimEnd(';', ' ');
            if (Settings.DetectAssignmentAndCopyConstruction && DorbevoCommonForConvertCPlusToJava.IsPotentiallyManyIdentifiersValidName(initializer) && Constants.GetNamespaceFromParentChildString(DataTypeHelper.GetExpressionTypeName(initializer)) == typeName) {
                text = text.Substring(0, equalsIndex).TrimEnd() + " = new " + typeName + "(" + initializer + ")";
                WarningHelper.AddWarning(CommentKind.Warning, DorbevoConvertUtil.CopyConstructorCallWarning);
                WarningHelper.AddStatementQuote();
            }
        }
        // A brace list right after the '=' is handed to ConvertBraceInitializer together with the
        // type, generic arguments and lifted dimensions, so that it can build the array or object
        // form.
        if (equalsIndex > -1 && Constants.GetNextNonWhitespaceChar(text, equalsIndex + 1) == '{') {
            CppLineConversions.ConvertBraceInitializer(ref text, equalsIndex, typeName, genericArgs, typeDimensions);
        }

        bool isImplicitType;
        // An implicit type, named `_g1739._g1744`, is inferred from `= expr` or from a
        // parenthesised argument after the name. The first word is found with ' ', '*' and '&'
        // trimmed, but the expression is still taken from the untrimmed text.
        if (typeName == _g1739._g1744) {
            isImplicitType = true;
            bool typeInferred = false;
            string nameText = text.TrimStart(' ', '*', '&');
            string firstWord = Constants.GetNamespaceAtStart(nameText);
            int afterName = nameText.IndexOf(firstWord) + firstWord.Length;
            char next = Constants.GetNextNonWhitespaceChar(nameText, afterName);
            if (next == '=' || next == '(') {
                string initExpression;
                if (next == '=') {
                    initExpression = text.Substring(equalsIndex + 1).Trim();
                }
                else {
                    initExpression = Constants.GetChildOrParentString(text, text.IndexOf('(', afterName), BracketType.Round).Trim();
                }
                string inferredType, inferredGenerics, inferredRest;
                DorbevoConvertUtil.InferTypeFromInitializer(initExpression, out inferredType, out inferredGenerics, out inferredRest);
                // When inference succeeds, the local typeName and genericArgs are replaced and the
                // line restarts from the inferred type plus whatever InferTypeFromInitializer
                // returned after it. Lifted dimensions are not added in this case.
                if (inferredType.Length > 0) {
                    typeInferred = true;
                    typeName = inferredType;
                    genericArgs = inferredGenerics;
                    line = indent + typeName + genericArgs + inferredRest;
                }
            }
            // Without an inferred type, the implicit type name is kept as written and a to-do
            // warning is recorded.
            if (!typeInferred) {
                line = indent + typeName + genericArgs + typeDimensions;
                WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent to implicit typing in Java:");
            }
        }
        else {
            isImplicitType = false;
            // Every other declaration restarts the line as indent, type, generic arguments and
            // lifted dimensions. The name and initializer are appended by the branches below.
            line = indent + typeName + genericArgs + typeDimensions;
        }

        string arraySizes = "";
        string arrayBrackets = "";
        // initializerIsType is true when the first name after the '=' is the declared type itself,
        // as in `Foo x = Foo(1)`.
        bool initializerIsType = equalsIndex > -1 && Constants.GetNamespaceAtStart(text.Substring(equalsIndex + 1)).Trim() == typeName;
        // `x = Foo<int>` becomes `x = Foo<int>()` only when the text between the '=' and the final
        // '<' is exactly the type name. That routes it through the constructor-call path below.
        if (initializerIsType && text.EndsWith(">")) {
            int angle = Constants.GetPositionOpenSymbol(text, text.Length - 1, BracketType.Angle);
            if (angle > -1 && text.Substring(equalsIndex + 1, angle - equalsIndex - 1).Trim() == typeName) {
                text += "()";
            }
        }

        // Text ending in ')' is either a direct construction such as `x(1, 2)` or an initializer
        // that ends in a call.
        if (text.EndsWith(")")) {
            int openParen = text.IndexOf('(');
            // A constructor call needs the first '(' to close at the very end: `x(a, f(b))`
            // qualifies, but `x = f(a) + g(b)` does not, because its first '(' closes after `a`.
            bool isConstructorCall = openParen > -1 && Constants.GetPositionCloseSymbol(text, openParen, BracketType.Round) == text.Length - 1;
            // The array specifier is taken out first, so the parenthesis is searched for again in
            // the shortened text.
            DorbevoConvertUtil.ExtractArraySpecifier(ref text, out arraySizes, out arrayBrackets);
            bool converted = false;
            // Rewriting happens only for direct construction with no '=', or when the initializer
            // names the declared type, as in `T x = T(args)`. Every other call-ending initializer
            // falls through to the plain append at the bottom.
            if (isConstructorCall && (equalsIndex == -1 || initializerIsType)) {
                openParen = text.IndexOf("(");
                if (openParen > -1) {
                    converted = true;
                    string arguments = Constants.GetChildOrParentString(text, openParen, BracketType.Round).Trim();
                    // The separator between type and name follows the same priority as the plain
                    // paths: array brackets first, then the pointer prefix (given a space if it
                    // has none), then " &", then a single space.
                    if (arrayBrackets.Length > 0) {
                        line += pointerPrefix + arrayBrackets + " ";
                    }
                    else if (isPointer) {
                        line += pointerPrefix.IndexOf(" ") > -1 ? pointerPrefix : pointerPrefix + " ";
                    }
                    else if (isReference) {
                        line += " &";
                    }
                    else {
                        line += " ";
                    }
                    string[] argumentList = Constants.SplitIgnoringNested(arguments, ',');
                    // A basic type with a single argument becomes an assignment. `int x(5)` gives
                    // `x = 5`, an empty argument list gives `x = 0`, and a braced argument goes
                    // through ConvertBraceInitializer. Each uses the caller's variableName, not
                    // the name found in the text.
                    if (arraySizes.Length == 0 && DataTypeHelper.IsBasicType(typeName) && argumentList.Length == 1) {
                        if (arguments.Length == 0) {
                            line += variableName + " = 0";
                        }
                        else if (arguments.StartsWith("{")) {
                            string assignment = variableName + " = " + arguments;
                            CppLineConversions.ConvertBraceInitializer(ref assignment, assignment.IndexOf('='), typeName, genericArgs, typeDimensions);
                            line += assignment;
                        }
                        else {
                            line += variableName + " = " + arguments;
                        }
                    }
                    else {
                        bool done = false;
                        // A String with three arguments is built from a char array: `String s(buf,
                        // 0, n)` becomes `s = _g1782 String(buf.toCharArray(), 0, n)`. This
                        // applies when the first argument's type is unknown, String, or the SByte
                        // type name.
                        if (typeName == "String" && argumentList.Length == 3) {
                            string firstType = DataTypeHelper.GetExpressionTypeName(argumentList[0].Trim());
                            if (firstType.Length == 0 || firstType == "String" || firstType == DorbevoConvertUtil.SByteTypeName) {
                                done = true;
                                string charArguments = argumentList[0].Trim() + ".toCharArray(), " + argumentList[1].Trim() + ", " + argumentList[2].Trim();
                                line += variableName + " = " + _g1739._g1782 + " " + typeName + arraySizes + "(" + charArguments + ")";
                            }
                        }
                        else if (isImplicitType && argumentList.Length == 1) {
                            done = true;
                            line += variableName + " = " + arguments;
                        }
                        if (!done) {
                            // Every remaining call becomes `x = _g1782 T<gen>[sizes](args)`,
                            // keeping the generic arguments and any extracted sizes.
                            line += variableName + " = " + _g1739._g1782 + " " + typeName + genericArgs + arraySizes + "(" + arguments + ")";
                        }
                    }
                }
            }
            // When no rewrite applied, the declarator text is appended unchanged after the chosen
            // separator.
            if (!converted) {
                if (arrayBrackets.Length > 0) {
                    line += pointerPrefix + arrayBrackets + " " + text.Trim();
                }
                else if (isPointer) {
                    line += (pointerPrefix.IndexOf(" ") > -1 ? pointerPrefix : pointerPrefix + " ") + text.Trim();
                }
                else if (isReference) {
                    line += " &" + text.Trim();
                }
                else {
                    line += " " + text.Trim();
                }
            }
        }
        else {
            bool becomesString = false;
            bool pointerToString = false;
            DorbevoConvertUtil.ExtractArraySpecifier(ref text, out arraySizes, out arrayBrackets);
            // A pointer with empty brackets, such as `*p[]`, loses its pointer prefix. If it has
            // an initializer, spacing variants of "T *[" are compacted, and then `_g1782 T*[`
            // becomes `_g1782 T[`.
            if (isPointer && arraySizes.Length == 0 && arrayBrackets.Length > 0) {
                pointerPrefix = "";
                if (equalsIndex > -1) {
                    Constants.ReplaceVariant(ref text, typeName + " *[", typeName + "*[", false);
                    Constants.ReplaceVariant(ref text, typeName + " * [", typeName + "*[", false);
                    Constants.ReplaceVariant(ref text, typeName + "* [", typeName + "*[", false);
                    Constants.ReplaceVariant(ref text, _g1739._g1782 + " " + typeName + "*[", _g1739._g1782 + " " + typeName + "[", false);
                }
            }
            bool hasInitializer = equalsIndex > -1;
            string stringArraySuffix = "";
            string charArraySizes = "";
            // The SByte type name marks a C char type. Without brackets, a char pointer becomes a
            // String. With brackets, the initializer form decides between a String, a String
            // array, or keeping a multi-dimensional char array.
            if (typeName == DorbevoConvertUtil.SByteTypeName) {
                if (arrayBrackets.Length == 0) {
                    if (isPointer) {
                        pointerToString = true;
                    }
                }
                else {
                    string compact = text.Replace(" ", "");
                    // A brace list of string literals, such as `names[] = {"a", "b"}`, becomes a
                    // String array with one "[]" suffix.
                    if (compact.IndexOf("={\"") > -1) {
                        isCharArrayStringArray = true;
                        stringArraySuffix = "[]";
                    }
                    else if (compact.IndexOf("={'") > -1) {
                        equalsIndex = Constants.IndexOfVariant(text, "=", 0);
                        int braceOpen = text.IndexOf("{", equalsIndex);
                        int braceClose = Constants.GetPositionCloseSymbol(text, braceOpen, BracketType.Curly);
                        string characters = Constants.GetChildOrParentString(text, braceOpen, BracketType.Curly);
                        int separator = -1;
                        int quoteCount = 0;
                        int lastSeparator = 0;
                        // Where a "','" sequence follows an odd count of quotes, its comma is a
                        // separator, so a space is inserted after it. For example, 'a','b' becomes
                        // 'a', 'b', and the split below sees two items.
                        while ((separator = characters.IndexOf("','", separator + 1)) > -1) {
                            quoteCount += Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(characters.Substring(lastSeparator, separator - lastSeparator), "'", false);
                            if (quoteCount % 2 != 0) {
                                characters = characters.Insert(separator + 2, " ");
                            }
                            lastSeparator = separator;
                        }
                        string[] items = Constants.SplitIgnoringNested(characters, ',');
                        string literal = "\"";
                        for (int k = 0; k < items.Length; k++) {
                            string item = items[k].Trim();
                            if (k != items.Length - 1 || item != "'\\0'") {
                                literal += item.Substring(1, item.Length - 2);
                            }
                        }
                        literal += "\"";
                        Constants.ReplaceAt(ref text, braceOpen, 1 + braceClose - braceOpen, literal);
                        becomesString = true;
                    }
                    else if (compact.IndexOf("=\"") > -1) {
                        // A char array initialized from a string literal just becomes a String
                        // declaration, keeping the literal.
                        becomesString = true;
                    }
                    else if (isPointer) {
                        isCharArrayStringArray = true;
                        int rank = 1 + Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(arrayBrackets, "][", false);
                        if (rank == 1) {
                            stringArraySuffix = "[]";
                        }
                        else {
                            stringArraySuffix = "[" + Constants.RepeatString(rank - 1, "][") + "]";
                        }
                    }
                    else {
                        // A one-dimensional char array becomes a String. For `char buf[80];` with
                        // no initializer, the sizes are kept in charArraySizes, so the line later
                        // gets `= new String(new char[80])`. Multi-dimensional char arrays stay
                        // arrays.
                        int rank = 1 + Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(arrayBrackets, "][", false);
                        if (rank <= 1) {
                            becomesString = true;
                            if (text.IndexOf("=") == -1 && arraySizes.Length > 0) {
                                charArraySizes = arraySizes;
                            }
                        }
                    }
                    // Clearing both strings keeps a char array that became a String out of the
                    // array paths below and out of isArray.
                    if (becomesString) {
                        arrayBrackets = "";
                        arraySizes = "";
                    }
                }
            }
            isCharArrayString = becomesString || pointerToString;
            if (isCharArrayString) {
                // The type at the start of the line is renamed to String.
                // ReplaceZeroInitializerWithEmptyString then rewrites the initializer in the
                // declarator text.
                Constants.ReplaceVariantFromLeftOperand(ref line, DorbevoConvertUtil.SByteTypeName, "String", false, false, true);
                CppLineConversions.ReplaceZeroInitializerWithEmptyString(ref text);
                line += " " + text.Trim();
            }
            else if (isCharArrayStringArray) {
                Constants.ReplaceVariantFromLeftOperand(ref line, DorbevoConvertUtil.SByteTypeName, "String" + stringArraySuffix, false, false, true);
                line += " " + text.Trim();
            }
            else if (arrayBrackets.Length > 0) {
                // A brace initializer for an array is nested to match the sizes, with a default
                // value chosen by type: "0" for integral types, "false" for "boolean", and
                // `_g1739._g1783` for anything else.
                if (text.Replace(" ", "").IndexOf("={") > -1) {
                    string defaultValue;
                    if (DataTypeHelper.IsIntegralType(typeName)) {
                        defaultValue = "0";
                    }
                    else if (typeName == "boolean") {
                        defaultValue = "false";
                    }
                    else {
                        defaultValue = _g1739._g1783;
                    }
                    DorbevoConvertUtil.NestArrayInitializer(ref text, arraySizes, defaultValue, typeName);
                }
                // The bracket text goes right after the type and before the name.
                line += arrayBrackets + " " + text.Trim();
            }
            else if (isPointer) {
                line += (pointerPrefix.IndexOf(" ") > -1 ? pointerPrefix : pointerPrefix + " ") + text.Trim();
            }
            else if (isReference) {
                line += " &" + text.Trim();
            }
            else {
                line += " " + text.Trim();
            }
            // Declarations without an initializer get an allocation when sizes are known. For
            // example, `int a[5]` gains `= _g1782 int[5]`, and char arrays use String as the
            // element type instead.
            if (!hasInitializer) {
                if (charArraySizes.Length > 0) {
                    line += " = new String(new char" + charArraySizes + ")";
                }
                else if (arraySizes.Length > 0) {
                    if (isCharArrayString || isCharArrayStringArray) {
                        line += " = " + _g1739._g1782 + " String" + arraySizes;
                    }
                    else {
                        line += " = " + _g1739._g1782 + " " + typeName + arraySizes;
                    }
                }
            }
        }

        // The flags come from arrayBrackets as it stands at the end. A char array turned into a
        // String therefore reports no array, and a ',' in the brackets marks a multi-dimensional
        // array.
        isArray = arrayBrackets.Length > 0;
        isMultiDimArray = arrayBrackets.Contains(",");
        // arraySuffix is left empty when the dimensions followed the type. Otherwise it holds the
        // declarator's brackets, which is what gets registered as the array suffix.
        if (typeDimensions.Length > 0) {
            string dimensions = typeDimensions;
            DorbevoCommonForConvertCPlusToJava.ConvertArrayInitializerArityNotationIfApplicable(ref dimensions);
            arraySuffix = "";
        }
        else {
            arraySuffix = arrayBrackets;
        }
        // The rebuilt line has no semicolon, because the declarator text was taken with ';'
        // trimmed. One is added only when the current statement quote ends with ';'.
        if (WarningHelper.StatementQuote.EndsWith(";")) {
            line += ";";
        }
    }

    /// <summary>
    /// Converts a local declaration. Locals are never static or readonly, volatile only produces a
    /// warning, and const becomes a `_g1739._g1765` prefix except on arrays. The variable is
    /// registered as a local at scopeDepth.
    /// </summary>
    internal static void ConvertLocalDeclaration(ref string line, List<string> lines, ref int insertIndex,
            bool addDefaultConstruction, int scopeDepth, out string variableName) {
        bool isConst, isVolatile;
        DorbevoConvertUtil.PrepareLocalDeclaration(ref line, out isConst, out isVolatile);
        bool isMapped;
        string declaredType = LineAnalysis.GetDeclarationType(line, out isMapped);
        // When no declaration type is recognised, variableName is set to empty and the line stays
        // as PrepareLocalDeclaration left it; nothing is registered.
        if (declaredType.Length == 0) {
            variableName = "";
            return;
        }
        string unused;
        variableName = LineAnalysis.GetNameAfter(line, declaredType, out unused);
        // A mapped type is used exactly as returned. Otherwise, trailing brackets are removed from
        // the type, so the core can lift them as dimensions.
        string typeName = isMapped ? declaredType : LineAnalysis.RemoveTrailingBrackets(declaredType);
        bool isPointer, isReference, isArray, isMultiDimArray, isCharArrayString, isCharArrayStringArray;
        bool hasDimensionsAfterType, hadHandle;
        int arrayRank;
        string genericArgs, arraySuffix;
        TypeCategory typeKind = ParseTree.GetTypeCategory(typeName);
        ConvertDeclarationCore(ref line, variableName, typeName, lines, ref insertIndex, out isPointer, out isReference,
            out isArray, out isMultiDimArray, out isCharArrayString, out isCharArrayStringArray, typeKind, out genericArgs,
            isConst, false, false, isVolatile, out hasDimensionsAfterType, out arrayRank, out hadHandle,
            out arraySuffix, false);
        if (variableName.Length != 0 && typeName.Length != 0) {
            if (isReference || isPointer) {
                DorbevoConvertUtil.RemovePointerOrReferenceSymbols(ref line, variableName, typeName, isReference, isPointer, isCharArrayString, isCharArrayStringArray);
            }
            else if (addDefaultConstruction && DorbevoConvertUtil.RequiresDefaultConstruction(line, typeName, isArray, hasDimensionsAfterType, isReference, isPointer, hadHandle, false)) {
                line = line.TrimEnd(';', ' ') + " = " + _g1739._g1782 + " " + typeName + genericArgs + "();";
            }
            // Registered as a local, with an empty class name and the given scope depth. The type
            // is the name parsed here, not one inferred inside the core.
            SymbolTable.RegisterVariable(variableName, true, false, false, false, "", false, typeName, false, scopeDepth, false,
                isPointer, hadHandle, typeKind, hasDimensionsAfterType, arrayRank, isArray, isMultiDimArray,
                isCharArrayString, false, genericArgs, arraySuffix, isConst, NspaceObjects.HaveUidx(typeName), false, false);
        }
        // The volatile modifier is not written back for locals; only the warning and statement
        // quote record it.
        if (isVolatile) {
            WarningHelper.AddWarning(CommentKind.Warning, "'volatile' cannot be used on local variables in Java:");
            WarningHelper.AddStatementQuote();
        }
        // The prefix is added after registration, so the registered text never includes it. A
        // const array gets no prefix.
        if (isConst && !isArray) {
            line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1765 + " " + line.Trim();
        }
    }

    /// <summary>
    /// Expands a one-line property into Java accessors and writes them to output. An interface gets
    /// two abstract declarations. A class gets a backing field named "_" plus the property name,
    /// together with a getter and a setter that use that field. The property is registered with
    /// SymbolTable.RegisterMethod as a parameterless member with the property flag set.
    /// </summary>
    internal static void ConvertTrivialProperty(string line, string accessModifier, StringBuilder output,
            bool isInterface, string className, string genericArgs) {
        bool isStatic;
        // A leading `_g1739._g1797` marks the property as static and is removed before the
        // declaration is parsed.
        if (line.TrimStart().StartsWith(_g1739._g1797 + " ")) {
            isStatic = true;
            Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1797 + " ", "", false, false, true);
        }
        else {
            isStatic = false;
        }
        // The trimmed line must start with `_g1739._g1788`. Its length is cut off blindly, and the
        // trailing ';' is dropped.
        string declaration = line.Trim().Substring(_g1739._g1788.Length).TrimEnd(';');
        string propertyName = Constants.GetVariableNameAtEnd(declaration);
        // The name is the last identifier. The type is everything before it, with trailing '*',
        // '&', '^', '%' and spaces removed.
        string propertyType = declaration.Substring(0, declaration.Length - propertyName.Length).Trim().TrimEnd('*', '&', '^', '%', ' ');
        bool isArray;
        int arrayRank;
        string arrayBrackets, elementType;
        // An array type such as `int[]` is split into the element type "int", the brackets "[]"
        // and rank 1; the rank is one more than the number of "][" pairs.
        if (propertyType.EndsWith("]")) {
            isArray = true;
            int bracket = Constants.GetPositionOpenSymbol(propertyType, propertyType.Length - 1, BracketType.Square);
            arrayBrackets = propertyType.Substring(bracket);
            arrayRank = 1 + Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(arrayBrackets, "][", false);
            elementType = propertyType.Substring(0, bracket);
        }
        else {
            isArray = false;
            arrayRank = 0;
            arrayBrackets = "";
            elementType = propertyType;
        }
        string indent = Constants.GetWhitespaceAtStartOfString(line);
        string newLine = Constants.NewLineString;
        string code;
        if (isInterface) {
            // The interface form is `T _g1769Name();` followed by `_g1811 _g1796Name(T _g1809);`,
            // with no bodies and no access modifier.
            code = indent + propertyType + " " + _g1739._g1769 + propertyName + "();";
            code += newLine + indent + _g1739._g1811 + " " + _g1739._g1796 + propertyName + "(" + propertyType + " " + _g1739._g1809 + ");";
        }
        else {
            string backingField = "_" + propertyName;
            // Accessors take the given access modifier, followed by `_g1739._g1797` when static. A
            // non-static accessor that is not literally "private" gets `_g1739._g1765` instead.
            string accessorModifiers = accessModifier.Length > 0 ? accessModifier + " " : "";
            if (isStatic) {
                accessorModifiers += _g1739._g1797 + " ";
            }
            else if (accessModifier != "private") {
                accessorModifiers += _g1739._g1765 + " ";
            }
            // The backing field always uses `_g1739._g1787` and takes `_g1739._g1797` only for a
            // static property. For Count of type int, the field is `_g1787 int _Count;`, and the
            // getter returns `_Count`.
            code = indent + _g1739._g1787 + " " + (isStatic ? _g1739._g1797 + " " : "") + propertyType + " " + backingField + ";";
            code += newLine + indent + accessorModifiers + propertyType + " " + _g1739._g1769 + propertyName + "()";
            code += newLine + indent + "{";
            code += newLine + DorbevoCommonForConvertCPlusToJava.Tab + indent + _g1739._g1794 + " " + backingField + ";";
            code += newLine + indent + "}";
            code += newLine + indent + accessorModifiers + _g1739._g1811 + " " + _g1739._g1796 + propertyName + "(" + propertyType + " " + _g1739._g1809 + ")";
            code += newLine + indent + "{";
            code += newLine + DorbevoCommonForConvertCPlusToJava.Tab + indent + backingField + " = " + _g1739._g1809 + ";";
            code += newLine + indent + "}";
        }
        // The generated block starts on a new line, so it follows whatever output already holds.
        output.Append(newLine + code);
        TypeCategory typeKind = ParseTree.GetTypeCategory(elementType);
        bool isPrivate = accessModifier == _g1739._g1787;
        bool isProtected = accessModifier == _g1739._g1789;
        // The argument order matches the registration in ConvertMethodHeader: zero parameters, no
        // parameter info, element type plus the brackets as the return suffix, no return value,
        // and the property flag true.
        SymbolTable.RegisterMethod(propertyName, className, NspaceObjects.ExistUses, isPrivate, isProtected, isStatic, 0, 0, null, false,
            elementType, genericArgs, arrayBrackets, false, true, false, false, typeKind, isArray, arrayRank, false,
            NspaceObjects.HaveUidx(elementType), false, false);
    }

    /// <summary>
    /// Converts a method, constructor, operator or indexer header in place. It strips C++
    /// specifiers, turns an exception specification into a throws clause, and rewrites each
    /// parameter. An alias definition becomes a forwarding method, and a constructor initializer
    /// list becomes statements inserted after the body's opening brace. It then works out the
    /// return type, and in the symbol pass registers the method. Inserting lines can shift
    /// lineIndex, which is passed by ref for that reason.
    /// </summary>
    internal static void ConvertMethodHeader(ref string line, List<string> lines, ref int lineIndex, ref int insertIndex,
            StringBuilder aliasOutput, string methodName, bool isIndexer, out bool usesLegacyVarArgs,
            List<string> defaultArguments, string className, List<string> baseClassNames, bool isPrototype,
            bool isStatic, string typeParameters, out bool returnsPointer, out bool unsupported, bool isConstructor,
            List<string> byRefParameterNames, bool isSymbolPass, LineCategory headerKind, string accessModifier) {
        usesLegacyVarArgs = false;
        returnsPointer = false;
        unsupported = false;
        // The caller's list is emptied, so afterwards it holds only the by-ref parameter names of
        // this header.
        if (byRefParameterNames != null) {
            byRefParameterNames.Clear();
        }
        DorbevoConvertUtil.RemoveDefaultOrDeleteSpecifier(ref line);
        DorbevoConvertUtil.RemoveNoexcept(ref line);
        DorbevoConvertUtil.RemoveTypeKeywordPrefix(ref line);
        DorbevoConvertUtil.RemoveConstVolatileMethodQualifiers(ref line, isPrototype, isSymbolPass);
        // Linkage prefixes `_g1761 "C"` and `_g1761 "C++"` are removed before anything else
        // inspects the line.
        Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1761 + " \"C\" ", "", false);
        Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1761 + " \"C++\" ", "", false);

        string throwsClause = "";
        // A specification such as `throw(A, B)` is cut out, and throwsClause becomes `_g1803 A,
        // B`, which is appended at the very end. An empty list or "..." is removed without
        // producing a clause.
        int exceptionSpec = LineAnalysis.GetThrowSpecificationIndex(line);
        if (exceptionSpec > -1) {
            int open = line.IndexOf("(", exceptionSpec);
            int close = Constants.GetPositionCloseSymbol(line, open, BracketType.Round);
            // If the closing parenthesis is not found, the specification is left in the line
            // untouched.
            if (close > -1) {
                string exceptions = Constants.GetChildOrParentString(line, open, BracketType.Round).Trim();
                if (exceptions.Length > 0 && exceptions != "...") {
                    throwsClause = _g1739._g1803 + " " + exceptions;
                }
                Constants.ReplaceAt(ref line, exceptionSpec, close - exceptionSpec + 1, "");
                line = line.TrimEnd();
            }
        }

        int paramOpen;
        string paramText = "";
        if (isIndexer) {
            // For an indexer, the parameters are the contents of the square brackets, and
            // paramOpen points at the '['.
            paramOpen = line.IndexOf("[");
            paramText = Constants.GetChildOrParentString(line, paramOpen, BracketType.Square);
        }
        else if (line.Replace(" ", "").IndexOf(_g1739._g1785 + "()") > -1) {
            int lastClose = line.LastIndexOf(")");
            if (lastClose > -1) {
                paramOpen = Constants.GetPositionOpenSymbol(line, lastClose, BracketType.Round);
                paramText = Constants.GetChildOrParentString(line, paramOpen, BracketType.Round);
            }
            else {
                paramOpen = -1;
            }
        }
        else {
            paramOpen = line.IndexOf("(");
            if (paramOpen > -1) {
                paramText = Constants.GetChildOrParentString(line, paramOpen, BracketType.Round);
                // Generic arguments before the '(' are removed, so the position is searched for
                // again. paramText was taken earlier, and the text inside the parentheses is
                // unchanged, so its length stays valid for the replacement later.
                if (DorbevoConvertUtil.RemoveGenericArgumentsBefore(ref line, paramOpen)) {
                    paramOpen = line.IndexOf("(");
                }
            }
        }

        string[] parameters = null;
        MethodParameterInfo[] parameterInfo = null;
        if (paramText.Length > 0) {
            bool changed = false;
            string originalParamText = paramText;
            // A trailing C varargs marker without its comma is given one: `const char* fmt...`
            // becomes `const char* fmt, ...`. The "..." then splits off as its own parameter.
            if (paramText.TrimEnd().EndsWith("...") && paramText.Trim() != "...") {
                int ellipsis = paramText.LastIndexOf("...");
                if (Constants.GetPreviousNonWhitespaceChar(paramText, ellipsis - 1) != ',') {
                    paramText = paramText.Insert(ellipsis, ",");
                }
            }
            // parameterInfo, parameterNames, isFinalParameter and attributes are indexed in step
            // with parameters and read together when the list is rebuilt.
            parameters = Constants.SplitIgnoringNested(paramText, ',');
            parameterInfo = new MethodParameterInfo[parameters.Length];
            string[] parameterNames = new string[parameters.Length];
            bool[] isFinalParameter = new bool[parameters.Length];
            string[] attributes = new string[parameters.Length];
            int unnamedCount = 0;
            for (int k = 0; k < parameters.Length; k++) {
                parameterInfo[k] = new MethodParameterInfo();
                parameters[k] = parameters[k].Trim();
                // A parameter that defines a struct is only trimmed. It gets no name, no
                // registration and no rewrite beyond being copied back.
                if (DorbevoConvertUtil.IsStructDefinedInParameter(parameters[k])) {
                    continue;
                }
                string dimensions = "";
                bool isArrayParam = false;
                bool isMultiDimParam = false;
                bool hasDimensionsAfterType = false;
                int rank = 0;
                bool isStringParam = false;
                // Only a parameter containing "args" in a method named "Main" counts. This keeps
                // the entry-point array from being wrapped as a by-ref parameter below.
                bool isMainArgs = methodName == "Main" && parameters[k].Contains("args");
                // A function-pointer parameter stops the whole conversion: unsupported is set and
                // the method returns at once. The line keeps the earlier removals, and no throws
                // clause or registration is added.
                if (LineAnalysis.IsFunctionPointerDeclaration(parameters[k])) {
                    unsupported = true;
                    return;
                }
                bool hadHandle = DorbevoConvertUtil.RemoveHandleSymbols(ref parameters[k], false, true);
                if (parameters[k].StartsWith("[")) {
                    int attributeEnd = Constants.GetPositionCloseSymbol(parameters[k], 0, BracketType.Square);
                    if (attributeEnd > -1) {
                        string compact = parameters[k].Replace(" ", "");
                        // Param-array attributes become Java varargs: an Object pointer becomes
                        // `Object... name`, and `array<T>` becomes `T... name`. Any other
                        // attribute is saved in attributes and removed from the parameter, and a
                        // warning is raised when the list is rebuilt.
                        if (compact.StartsWith("[ParamArray]Object*") || compact.StartsWith("[ParamArrayAttribute]Object*") || compact.StartsWith("[System::ParamArrayAttribute]Object*")) {
                            parameters[k] = "Object... " + Constants.GetVariableNameAtEnd(parameters[k].TrimEnd(']', '['));
                            changed = true;
                        }
                        else if (compact.StartsWith("[ParamArray]array<") || compact.StartsWith("[ParamArrayAttribute]array<") || compact.StartsWith("[System::ParamArrayAttribute]array<")) {
                            string name = Constants.GetVariableNameAtEnd(parameters[k].TrimEnd(']', '['));
                            string elementType = Constants.GetChildOrParentString(parameters[k], parameters[k].IndexOf("<"), BracketType.Angle);
                            parameters[k] = elementType + "... " + name;
                            changed = true;
                        }
                        else {
                            attributes[k] = parameters[k].Substring(0, attributeEnd + 1);
                            parameters[k] = parameters[k].Substring(attributeEnd + 1).TrimStart();
                            changed = true;
                        }
                    }
                }
                Constants.ReplaceVariantFromLeftOperand(ref parameters[k], "volatile ", "", false, false, true);
                // A const parameter becomes final through RemoveConstQualifiers, and being const
                // keeps it from being marked as passed by ref.
                bool isConstParam = Constants.IndexOfVariantFromLeftOperand(parameters[k], _g1739._g1749, 0) > -1;
                if (isConstParam) {
                    CppLineConversions.RemoveConstQualifiers(ref parameters[k], out isFinalParameter[k]);
                    changed = true;
                }
                bool isByRef = false;
                // A '%' marks a non-const parameter as passed by ref. Removing it can join two
                // tokens, so a space goes back where it was: `Foo%x` becomes `Foox`, and then `Foo
                // x`.
                int trackingRef = parameters[k].IndexOf("%");
                if (trackingRef > -1) {
                    if (!isConstParam) {
                        parameterInfo[k].IsPassedByRef = true;
                    }
                    Constants.ReplaceVariant(ref parameters[k], " % ", " ", false);
                    Constants.ReplaceVariant(ref parameters[k], "%", "", false);
                    if (trackingRef < parameters[k].Length && parameters[k][trackingRef] != ' ' && parameters[k][trackingRef - 1] != ' ') {
                        parameters[k] = parameters[k].Insert(trackingRef, " ");
                    }
                    Constants.RemoveExtraWhitespace(ref parameters[k]);
                    changed = true;
                }
                else {
                    // '&' is handled the same way, and also sets IsReferenceParameter and the
                    // local isByRef. No space is inserted after a '*', so `int*&p` becomes
                    // `int*p`.
                    int reference = parameters[k].IndexOf('&');
                    parameterInfo[k].IsReferenceParameter = reference > -1;
                    if (parameterInfo[k].IsReferenceParameter) {
                        if (!isConstParam) {
                            isByRef = true;
                            parameterInfo[k].IsPassedByRef = true;
                        }
                        Constants.ReplaceVariant(ref parameters[k], " & ", " ", false);
                        Constants.ReplaceVariant(ref parameters[k], "&", "", false);
                        if (reference < parameters[k].Length && parameters[k][reference] != ' ' && parameters[k][reference - 1] != ' ' && parameters[k][reference - 1] != '*') {
                            parameters[k] = parameters[k].Insert(reference, " ");
                        }
                        Constants.RemoveExtraWhitespace(ref parameters[k]);
                        changed = true;
                    }
                }
                // In a prototype, a parameter that is a bare type gets a name: "NamelessParameter"
                // plus its 1-based position when there are several parameters. So `f(int, double)`
                // becomes `int NamelessParameter1, double NamelessParameter2`.
                if (isPrototype) {
                    string bare = parameters[k].TrimEnd('*', '&', ' ');
                    if (!isIndexer && bare.IndexOf(" ") == -1 && bare != "...") {
                        parameters[k] = parameters[k].TrimEnd() + " NamelessParameter" + (parameters.Length > 1 ? Convert.ToString(k + 1) : "");
                        changed = true;
                    }
                }
                // A default value is moved to the caller's list in parameter order: `int x = 5`
                // adds "5" and leaves `int x`. A "..." after defaults adds "" so the list stays
                // aligned. The required count later subtracts the list's size, so the list must
                // hold only this header's defaults.
                int defaultIndex = Constants.IndexOfVariant(parameters[k], "=", 0, false, true);
                if (defaultIndex > -1) {
                    defaultArguments.Add(parameters[k].Substring(defaultIndex + 1).Trim());
                    parameters[k] = parameters[k].Substring(0, defaultIndex).Trim();
                    changed = true;
                }
                else if (parameters[k].Trim() == "..." && defaultArguments.Count > 0) {
                    defaultArguments.Add("");
                    changed = true;
                }
                bool isPointerToPointer = false;
                // A C++/CLI param array `...array<T> name` becomes `T... name`.
                if (parameters[k].Replace(" ", "").StartsWith("...array<")) {
                    string name = Constants.GetVariableNameAtEnd(parameters[k].TrimEnd(']', '['));
                    string elementType = Constants.GetChildOrParentString(parameters[k], parameters[k].IndexOf("<"), BracketType.Angle);
                    parameters[k] = elementType + "... " + name;
                    changed = true;
                }
                else if (parameters[k] == "...") {
                    usesLegacyVarArgs = true;
                    parameters[k] = "Object... LegacyParamArray";
                    changed = true;
                }
                else {
                    int doubleStar = parameters[k].IndexOf("**");
                    if (doubleStar > -1) {
                        isPointerToPointer = true;
                        string stars = DorbevoConvertUtil.ConvertPointerToPointerToArray(parameters[k].Substring(doubleStar));
                        parameters[k] = parameters[k].Substring(0, doubleStar) + stars;
                    }
                    // A bracketed parameter with no name, such as `int[10]`, gets a name from the
                    // shared counter and becomes `int UnnamedParameter1[10]`.
                    if (parameters[k].EndsWith("]")) {
                        int bracket = parameters[k].IndexOf('[');
                        if (bracket > -1) {
                            string beforeBracket = parameters[k].Substring(0, bracket).TrimEnd();
                            if (beforeBracket.TrimEnd('*', ' ') == Constants.GetNamespaceAtStart(parameters[k])) {
                                int lastBracket = parameters[k].LastIndexOf(']');
                                string brackets = parameters[k].Substring(bracket, 1 + lastBracket - bracket);
                                unnamedCount++;
                                parameters[k] = beforeBracket + " UnnamedParameter" + unnamedCount.ToString() + brackets;
                                changed = true;
                            }
                        }
                    }
                    int closingBracket = parameters[k].LastIndexOf(']');
                    // Brackets that are not at the end follow the type, as in `int[3] a`. They are
                    // recorded as dimensions after the type, with a rank of one more than the
                    // number of "][" pairs; the parameter text itself stays as written.
                    if (closingBracket > -1 && closingBracket < parameters[k].Length - 1) {
                        hasDimensionsAfterType = true;
                        int open = parameters[k].IndexOf("[");
                        int close = Constants.GetIndexCloseSymbol(parameters[k], open, BracketType.Square);
                        string typeDimensions = parameters[k].Substring(open, 1 + close - open);
                        DorbevoCommonForConvertCPlusToJava.ConvertArrayInitializerArityNotationIfApplicable(ref typeDimensions);
                        dimensions = typeDimensions;
                        rank = 1 + Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(dimensions, "][", false);
                    }
                    else if (parameters[k].EndsWith("]")) {
                        isArrayParam = true;
                        string sizes, brackets;
                        DorbevoConvertUtil.ExtractArraySpecifier(ref parameters[k], out sizes, out brackets);
                        isMultiDimParam = brackets.Contains("][");
                        dimensions = brackets;
                        parameters[k] = parameters[k].Replace(" *", " * ");
                        if (Constants.IndexOfVariantFromLeftOperand(parameters[k], DorbevoConvertUtil.SByteTypeName, 0) > -1) {
                            // A char array is treated like this: with a '*' it becomes a String
                            // array with the full brackets. A multi-dimensional array drops one
                            // dimension, so `[4][16]` gives "String[]". A single-dimension array
                            // becomes a plain String. All of them are passed by ref, except Main's
                            // args.
                            if (parameters[k].IndexOf("*") > -1) {
                                Constants.ReplaceVariantFromLeftOperand(ref parameters[k], DorbevoConvertUtil.SByteTypeName, "String" + brackets, false, false, true);
                            }
                            else if (brackets.IndexOf("][") > -1) {
                                int dimensionCount = 1 + Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(brackets, "][", false);
                                string stringDimensions = dimensionCount == 2 ? "[]" : "[" + Constants.RepeatString(dimensionCount - 2, "][") + "]";
                                Constants.ReplaceVariantFromLeftOperand(ref parameters[k], DorbevoConvertUtil.SByteTypeName, "String" + stringDimensions, false, false, true);
                            }
                            else {
                                Constants.ReplaceVariantFromLeftOperand(ref parameters[k], DorbevoConvertUtil.SByteTypeName, "String", false, false, true);
                                isStringParam = true;
                            }
                            if (!isMainArgs) {
                                parameterInfo[k].IsPassedByRef = true;
                            }
                        }
                        else {
                            // A parenthesised declarator such as `(*rows)[4]` is unwrapped, and
                            // the pointer form adds one more "[]". Such a parameter is never
                            // passed by ref.
                            if (parameters[k].EndsWith(")")) {
                                int open = Constants.GetPositionOpenSymbol(parameters[k], parameters[k].Length - 1, BracketType.Round);
                                if (open > -1) {
                                    parameterInfo[k].IsPassedByRef = false;
                                    if (parameters[k].Contains("(*")) {
                                        brackets = "[]" + brackets;
                                    }
                                    parameters[k] = parameters[k].Replace("(*", "(* ").Replace("(&", "(& ");
                                    parameters[k] = parameters[k].Remove(parameters[k].Length - 1, 1);
                                    parameters[k] = parameters[k].Remove(open, 1);
                                }
                            }
                            string name = Constants.GetVariableNameAtEnd(parameters[k]);
                            // The brackets go right before the name, and every '*' is removed:
                            // "int values" with "[]" becomes "int[] values".
                            parameters[k] = parameters[k].Insert(parameters[k].Length - name.Length - 1, brackets);
                            parameters[k] = parameters[k].Replace("*", "").Replace("  [", "[").Replace(" [", "[");
                            Constants.RemoveExtraWhitespace(ref parameters[k]);
                        }
                        changed = true;
                    }
                }
                string normalized = parameters[k];
                DorbevoConvertUtil.RemoveTypeKeywordPrefix(ref normalized);
                if (normalized != parameters[k]) {
                    changed = true;
                }
                parameters[k] = normalized;
                // An unnamed pointer keeps its whole text, minus trailing symbols, as the type.
                // Otherwise the type is the first name in the parameter.
                string paramType = parameters[k].EndsWith("*") ? parameters[k].TrimEnd('*', '&', '^', ' ') : Constants.GetNamespaceAtStart(parameters[k]);
                string paramGenerics = "";
                int angle = parameters[k].IndexOf('<');
                if (angle > -1) {
                    int angleClose = Constants.GetIndexCloseAngleBracket(parameters[k], angle);
                    if (angleClose > -1) {
                        string originalGenerics = parameters[k].Substring(angle, 1 + angleClose - angle);
                        paramGenerics = originalGenerics.Replace("^", "").Replace("*", "").Replace("&", "");
                        parameters[k] = parameters[k].Replace(originalGenerics, paramGenerics);
                        // An initializer-list parameter is renamed to ClassicVector, and its
                        // element type is recorded: `std::initializer_list<int> xs` becomes
                        // `ClassicVector<int> xs` with element type "int".
                        if (paramType == "std::initializer_list" || paramType == "initializer_list") {
                            parameterInfo[k].IsInitializerList = true;
                            parameterInfo[k].InitializerListElementType = Constants.GetChildOrParentString(paramGenerics, 0, BracketType.Angle).Trim();
                            string replacement = "ClassicVector";
                            parameters[k] = parameters[k].Replace(paramType == "std::initializer_list" ? "std::initializer_list" : "initializer_list", replacement);
                            paramType = replacement;
                            changed = true;
                        }
                    }
                }
                string paramName;
                // A parameter that is only a type keeps an empty name in a prototype. A definition
                // gets the next UnnamedParameter name from the same counter as the bracket case
                // above.
                if (parameters[k].TrimEnd('*', '&', '^', ' ') == paramType) {
                    if (isPrototype) {
                        paramName = "";
                    }
                    else {
                        unnamedCount++;
                        paramName = "UnnamedParameter" + unnamedCount.ToString();
                        parameters[k] = parameters[k] + " " + paramName;
                        changed = true;
                    }
                }
                else {
                    paramName = Constants.GetVariableNameAtEnd(parameters[k]);
                }
                parameterNames[k] = paramName;
                if ((paramName.Length != 0 || isPrototype) && paramType.Length != 0) {
                    TypeCategory paramKind = ParseTree.GetTypeCategory(paramType);
                    bool isValueType = DataTypeHelper.IsPrimitiveTypeKeyword(paramType);
                    // A non-const '&' stays by-ref only for primitive types: `int& n` is wrapped
                    // later, while `Foo& f` is passed as a plain reference.
                    if (isByRef && parameterInfo[k].IsPassedByRef && !isValueType) {
                        parameterInfo[k].IsPassedByRef = false;
                    }
                    int star = parameters[k].IndexOf("*");
                    // A '*' inside angle brackets belongs to a generic argument and does not make
                    // the parameter a pointer.
                    bool isPointerParam = star > -1 && !Constants.CharIsWithinParenthesesType(parameters[k], star, BracketType.Angle);
                    if (isPointerParam) {
                        // An unnamed prototype pointer simply loses its stars. A non-const
                        // primitive one is marked as passed by ref, matching what the definition's
                        // parameter would get.
                        if (isPrototype && paramName.Length == 0) {
                            parameters[k] = parameters[k].TrimEnd('*', ' ');
                            changed = true;
                            if (!isConstParam && isValueType) {
                                parameterInfo[k].IsPassedByRef = true;
                            }
                        }
                        else if (DorbevoConvertUtil.RemovePointerDereference(ref parameters[k], paramName)) {
                            if (Constants.IndexOfVariantFromLeftOperand(parameters[k], DorbevoConvertUtil.SByteTypeName, 0, false, true) > -1) {
                                Constants.ReplaceVariantFromLeftOperand(ref parameters[k], DorbevoConvertUtil.SByteTypeName, "String", false, false, true);
                                isStringParam = true;
                            }
                            changed = true;
                            // A dereferenced pointer that LineAnalysis.IsArrayVariable sees used
                            // as an array becomes `T[] name`. This does not apply to String
                            // parameters or types containing "string". Otherwise, a non-const
                            // primitive pointer, such as `int* count`, is passed by ref.
                            if (!isStringParam && !parameters[k].Contains("[") && Constants.IndexOfVariant(paramType, "string", 0) == -1 && LineAnalysis.IsArrayVariable(paramName, lines, lineIndex, paramType, "", false)) {
                                isPointerParam = false;
                                isArrayParam = true;
                                string name = Constants.GetVariableNameAtEnd(parameters[k]);
                                parameters[k] = parameters[k].Insert(parameters[k].Length - name.Length - 1, "[] ");
                                parameters[k] = parameters[k].Replace("  [", "[").Replace(" [", "[");
                                Constants.RemoveExtraWhitespace(ref parameters[k]);
                            }
                            else if (!isConstParam && !isMainArgs && isValueType) {
                                parameterInfo[k].IsPassedByRef = true;
                            }
                        }
                    }
                    // Parameters are registered as locals only when a body is being converted:
                    // never for prototypes or during the symbol pass.
                    if (!isPrototype && !isSymbolPass) {
                        SymbolTable.RegisterVariable(paramName, true, false, false, false, "", false, paramType, true, 0, false,
                            isPointerParam || isPointerToPointer, hadHandle, paramKind, hasDimensionsAfterType, rank,
                            isArrayParam, isMultiDimParam, isStringParam, false, paramGenerics,
                            isArrayParam ? dimensions : "", false, NspaceObjects.HaveUidx(paramType), false, false);
                    }
                }
                // A parameter named with a Java keyword is renamed with
                // ConversionOptions.RenameIfJavaKeyword.
                if (GlobalDictionary.IsJavaKeyword(paramName)) {
                    Constants.ReplaceVariantFromLeftOperand(ref parameters[k], paramName, ConversionOptions.RenameIfJavaKeyword(paramName), false, false, true);
                    changed = true;
                }
            }
            // The list is rebuilt only when some parameter changed. A by-ref parameter becomes the
            // wrapper class from JavaTargetHelperClasses with the text before its name as the type
            // argument, and its name goes to byRefParameterNames. A final parameter gets a
            // `_g1739._g1765` prefix instead.
            if (changed) {
                string rebuilt = "";
                for (int k = 0; k < parameters.Length; k++) {
                    if (k > 0) {
                        rebuilt += ", ";
                    }
                    if (parameterInfo[k].IsPassedByRef) {
                        if (parameterNames[k].Length > 0 && parameters[k].EndsWith(parameterNames[k])) {
                            parameterInfo[k].RefObjectTypeName = parameters[k].Substring(0, parameters[k].Length - parameterNames[k].Length).Trim();
                            parameters[k] = JavaTargetHelperClasses.RefObjectClassNamePackageQualified + "<" + parameterInfo[k].RefObjectTypeName + "> " + parameterNames[k];
                            if (byRefParameterNames != null) {
                                byRefParameterNames.Add(parameterNames[k]);
                            }
                        }
                    }
                    else if (isFinalParameter[k]) {
                        rebuilt += _g1739._g1765 + " ";
                    }
                    if (attributes[k] != null && attributes[k].Length > 0 && !isSymbolPass) {
                        WarningHelper.AddWarning(CommentKind.ToDo, _g1739._g1819);
                        WarningHelper.AddStatementQuote();
                    }
                    rebuilt += parameters[k];
                }
                // The rebuilt text replaces exactly the original parameter text, starting one
                // character after paramOpen. This relies on paramOpen still pointing at the
                // opening '(' or '['.
                Constants.ReplaceAt(ref line, paramOpen + 1, originalParamText.Length, rebuilt);
            }
        }

        int lengthBefore = line.Length;
        bool returnHadHandle;
        // Handles outside the parameter list are removed too. paramOpen moves left by the number
        // of characters removed, which keeps it on the '(' when the handles come before it.
        if (DorbevoConvertUtil.RemoveHandleSymbols(ref line, false, true)) {
            returnHadHandle = true;
            if (line.Length < lengthBefore) {
                paramOpen -= lengthBefore - line.Length;
            }
        }
        else {
            returnHadHandle = false;
        }

        // Alias definitions ('= Other::Name') become forwarding methods.
        int scope = line.IndexOf("::");
        // A '::' inside parentheses belongs to a parameter type and does not mark an alias.
        if (scope > -1 && Constants.CharIsWithinParenthesesType(line, scope, BracketType.Round)) {
            scope = -1;
        }
        if (scope > -1) {
            // LastIndexOf searches backward from the '::', so it finds the '=' that introduces `=
            // Other::Name`. The alias text is cut from the header, keeping its ';'.
            int equals = line.LastIndexOf("=", scope);
            if (equals > -1) {
                bool endsWithSemicolon = line.EndsWith(";");
                if (endsWithSemicolon) {
                    line = line.TrimEnd(';');
                }
                string aliases = line.Substring(equals + 1).Trim();
                line = line.Substring(0, equals).TrimEnd();
                if (endsWithSemicolon) {
                    line += ";";
                }
                foreach (string alias in Constants.SplitIgnoringNested(aliases, ',')) {
                    string aliasName = Constants.GetVariableNameAtEnd(alias);
                    // Each alias name other than the method's own name, `_g1739._g1769` or
                    // `_g1739._g1796` gets a forwarding method. It has the same header with the
                    // alias name and `_g1790` access, and its body calls methodName with the
                    // header's parameter names.
                    if (aliasName != methodName && aliasName != _g1739._g1769 && aliasName != _g1739._g1796) {
                        string arguments = string.Join(", ", LineAnalysis.GetParameterNames(line));
                        string header = line.TrimEnd(';', ' ');
                        if (Constants.IndexOfVariant(header, _g1739._g1740, 0) > -1) {
                            Constants.ReplaceVariant(ref header, _g1739._g1740, "", false);
                            header = header.TrimEnd();
                        }
                        CppLineConversions.EnsureAccessModifier(ref header, _g1739._g1790, true, false);
                        Constants.ReplaceVariantFromLeftOperand(ref header, _g1739._g1810 + " ", "", false);
                        Constants.ReplaceVariantFromLeftOperand(ref header, _g1739._g1795 + " ", "", false);
                        Constants.ReplaceVariant(ref header, methodName, aliasName, false);
                        string indent = Constants.GetWhitespaceAtStartOfString(line);
                        if (aliasOutput != null) {
                            // The call is returned with `_g1794` unless the header holds `_g1811`
                            // as an operand. The forwarding method goes to aliasOutput only when
                            // one is supplied.
                            string returnKeyword = Constants.IndexOfVariantFromLeftOperand(header, _g1739._g1811, 0, false, true) > -1 ? "" : _g1739._g1794 + " ";
                            aliasOutput.Append(Constants.NewLineString + header + Constants.NewLineString + indent + "{" + Constants.NewLineString + indent +
                                DorbevoCommonForConvertCPlusToJava.Tab + returnKeyword + methodName + "(" + arguments + ");" + Constants.NewLineString + indent + "}");
                        }
                    }
                }
            }
        }

        // Constructor initializer lists become statements at the start of the body.
        if (paramOpen > -1) {
            // Const is removed from the header, with paramOpen kept in step, before the matching
            // ')' is looked for.
            DorbevoConvertUtil.RemoveConstFromConstructorHeader(ref line, ref paramOpen);
            int paramClose = Constants.GetPositionCloseSymbol(line, paramOpen, BracketType.Round);
            int colon;
            if (paramClose > -1) {
                colon = Constants.IndexOfVariant(line, ":", paramClose, false, true);
                // The ':' must come after the parameter list and must not be half of a '::'.
                // Otherwise there is no initializer list.
                if (colon > -1 && line.Length > colon + 1 && line[colon + 1] == ':') {
                    colon = -1;
                }
            }
            else {
                colon = -1;
            }
            // Initializer lists are moved only for headers that are not `MethodHeaderDeclaration`.
            // braceLine is the line of the body's opening brace.
            if (colon > -1 && headerKind != LineCategory.MethodHeaderDeclaration) {
                int braceLine;
                LineBlockUtilities.FindLineInBlock(lines, "{", lineIndex + 1, true, false, out braceLine, "", false);
                int endifLine;
                // When an "#endif" sits between the header and the brace, the initializer list is
                // split across preprocessor branches. The brace line is marked "ignore", and a
                // copy of it is inserted before the "#endif".
                if (braceLine > lineIndex + 1 && DorbevoCommonForConvertCPlusToJava.FindLineIndex(lines, "#endif", lineIndex + 1, braceLine - lineIndex, true, false, out endifLine)) {
                    string braceText = lines[braceLine];
                    lines[braceLine] = "ignore";
                    lines.Insert(endifLine, braceText);
                    int nesting = 0;
                    bool hasElse = false;
                    // Walking back at the same nesting level, a copy of the brace goes before each
                    // "#elif" and "#else". Without an "#else", one is added before the "#endif"
                    // with only a brace under it. So `#if X / :a(1) / #endif / {` becomes `#if X /
                    // :a(1) / { / #else / { / #endif`.
                    for (int k = endifLine - 1; k >= 0; k--) {
                        string trimmed = lines[k].TrimStart();
                        if (trimmed.StartsWith("#endif")) {
                            nesting++;
                        }
                        else if (trimmed.StartsWith("#elif") && nesting == 0) {
                            lines.Insert(k, braceText);
                            endifLine++;
                            // lineIndex moves forward only for inserts at or before it, so the
                            // caller's index keeps pointing at the header.
                            if (lineIndex >= k) {
                                lineIndex++;
                            }
                        }
                        else if (trimmed.StartsWith("#else") && nesting == 0) {
                            hasElse = true;
                            lines.Insert(k, braceText);
                            endifLine++;
                            if (lineIndex >= k) {
                                lineIndex++;
                            }
                        }
                        else if (trimmed.StartsWith("#if")) {
                            if (nesting == 0) {
                                if (hasElse) {
                                    break;
                                }
                                lines.Insert(endifLine, "#else");
                                lines.Insert(endifLine, braceText);
                                hasElse = true;
                                break;
                            }
                            nesting--;
                        }
                    }
                    // The brace is searched for again after the inserts, so the statements below
                    // go into the body that follows.
                    LineBlockUtilities.FindLineInBlock(lines, "{", lineIndex + 1, true, false, out braceLine, "", false);
                }
                string initializers = line.Substring(colon + 1);
                line = line.Substring(0, colon);
                string bodyIndent = Constants.GetWhitespaceAtStartOfString(line) + DorbevoCommonForConvertCPlusToJava.Tab;
                string[] items = Constants.SplitIgnoringNested(initializers, ',');
                int baseCallCount = 0;
                int superCallIndex = -1;
                bool[] isBaseCall = new bool[items.Length];
                int thisCallIndex = -1;
                // An item calling className is a this-call, and one calling a listed base class is
                // a super-call. Outside the symbol pass, a second base-class call raises a
                // warning, clears the super index and stops this scan.
                if (className.Length > 0 || baseClassNames != null && baseClassNames.Count > 0) {
                    for (int k = 0; k < items.Length; k++) {
                        int open = items[k].IndexOf("(");
                        if (open > -1) {
                            string target = items[k].Substring(0, open).Trim();
                            if (target == className) {
                                thisCallIndex = k;
                            }
                            else if (baseClassNames != null) {
                                foreach (string baseName in baseClassNames) {
                                    if (target == baseName.Trim()) {
                                        baseCallCount++;
                                        isBaseCall[k] = true;
                                        superCallIndex = k;
                                        break;
                                    }
                                }
                                if (baseCallCount > 1 && !isSymbolPass) {
                                    WarningHelper.AddWarning(CommentKind.ToDo, "The original C++ constructor header had calls to multiple base class constructors.");
                                    WarningHelper.AddStatementQuote();
                                    superCallIndex = -1;
                                    break;
                                }
                            }
                        }
                    }
                }
                int inserted = 0;
                // Statements are inserted one after another right after the brace, in source
                // order. Items without a '(', such as `a{1}`, produce nothing. Base-class calls
                // other than the chosen super-call are dropped.
                for (int k = 0; k < items.Length; k++) {
                    int open = items[k].IndexOf("(");
                    if (open <= -1) {
                        continue;
                    }
                    if (k == thisCallIndex) {
                        // A this-call and a super-call become `_g1801(args);` and `_g1799(args);`
                        // respectively, with the argument parentheses copied as written.
                        lines.Insert(braceLine + 1 + inserted, bodyIndent + _g1739._g1801 + items[k].Substring(open).Trim() + ";");
                        inserted++;
                    }
                    else if (k == superCallIndex) {
                        lines.Insert(braceLine + 1 + inserted, bodyIndent + _g1739._g1799 + items[k].Substring(open).Trim() + ";");
                        inserted++;
                    }
                    else if (!isBaseCall[k]) {
                        string member = items[k].Substring(0, open).Trim();
                        string value = Constants.GetChildOrParentString(items[k], open, BracketType.Round).Trim();
                        bool isBraced = value.StartsWith("{");
                        string[] values = isBraced ? Constants.SplitIgnoringNested(Constants.GetChildOrParentString(value, 0, BracketType.Curly), ',') : Constants.SplitIgnoringNested(value, ',');
                        string memberType, memberGenerics, memberDimensions;
                        SymbolTable.GetClassVariableType(member, out memberType, out memberGenerics, out memberDimensions);
                        // A braced value for an array member becomes element assignments: `m{1,
                        // 2}` written as `m({1, 2})` gives `m[0] = 1;` and `m[1] = 2;`.
                        if (isBraced && memberDimensions.Length > 0) {
                            for (int v = 0; v < values.Length; v++) {
                                lines.Insert(braceLine + 1 + inserted, bodyIndent + member + "[" + v.ToString() + "] = " + values[v] + ";");
                                inserted++;
                            }
                        }
                        else {
                            // Non-static members are written as `this.`-prefixed assignments. A
                            // single value is assigned directly to pointers and handles, and to
                            // types not known to ParseTree. A known type gets `_g1782
                            // T<gen>(value)`.
                            if (!isStatic) {
                                member = "this." + member;
                            }
                            string assignment;
                            if (values.Length == 1 && value.Length > 0) {
                                if (SymbolTable.IsPointerOrHandleVariable(member)) {
                                    assignment = member + " = " + value + ";";
                                }
                                else if (memberType.Length > 0 && ParseTree.IsKnownType(memberType)) {
                                    assignment = member + " = " + _g1739._g1782 + " " + memberType + memberGenerics + "(" + value + ");";
                                }
                                else {
                                    assignment = member + " = " + value + ";";
                                }
                            }
                            else if (memberType.Length > 0) {
                                assignment = member + " = " + _g1739._g1782 + " " + memberType + memberGenerics + "(" + value + ");";
                            }
                            else {
                                assignment = member + " = " + _g1739._g1782 + " <type missing>(" + value + ");";
                            }
                            lines.Insert(braceLine + 1 + inserted, bodyIndent + assignment);
                            inserted++;
                        }
                    }
                }
            }
        }

        // Return type.
        string returnType = "";
        string returnGenerics = "";
        string returnArraySuffix = "";
        bool returnsCharPointer = false;
        bool returnsArray = false;
        int returnRank = 0;
        // The return type is worked out only for named, non-constructor headers. The name is
        // looked up before the parameter list, or else from the start of the word that contains
        // it.
        if (methodName.Length > 0 && !isConstructor) {
            int namePos = paramOpen > -1
                ? Constants.LastIndexOfVariantFromLeftOperand(line, methodName, paramOpen, false, true)
                : Constants.LastIndexOfVariantFromLeftOperand(line, methodName, line.Length - 1, false, true);
            if (namePos == -1) {
                namePos = Constants.IndexOfVariant(line, methodName, 0, false, true);
                if (namePos > -1) {
                    int space = line.LastIndexOf(' ', namePos);
                    if (space > -1) {
                        namePos = space + 1;
                    }
                }
            }
            if (namePos > -1 && line.Length > namePos - 1) {
                char before = Constants.GetPreviousNonWhitespaceChar(line, namePos - 1);
                // Stars before the name are counted and removed, and returnsPointer is set. For
                // `int *f()`, the star goes, and because the method returns an array variable,
                // "[]" is inserted at the space after the type, giving `int[] f()`.
                if (before == '*') {
                    int starCount = 1;
                    int star = line.LastIndexOf('*', namePos);
                    while (Constants.GetPreviousNonWhitespaceChar(line, star - 1) == '*') {
                        starCount++;
                        star = line.LastIndexOf('*', star - 1);
                    }
                    returnType = Constants.CPPGetNameBeforeBinarySymbol(line, star, false).Trim();
                    if (returnType.Length > 0) {
                        line = line.Remove(star, starCount);
                        DorbevoCommonForConvertCPlusToJava.EnsureSpaceAt(ref line, star);
                        Constants.RemoveExtraWhitespace(ref line);
                        returnsPointer = true;
                        if (starCount == 1) {
                            if (returnType != DorbevoConvertUtil.SByteTypeName && LineAnalysis.ReturnsArrayVariable(lines, lineIndex)) {
                                returnArraySuffix = "[]";
                                line = line.Insert(line.IndexOf(' ', star - 2), returnArraySuffix);
                            }
                        }
                        else if (starCount > 1) {
                            // Two or more stars give the suffix from
                            // GetArraySuffixForPointerLevel, inserted the same way right after the
                            // type.
                            returnArraySuffix = DorbevoConvertUtil.GetArraySuffixForPointerLevel(starCount);
                            line = line.Insert(line.IndexOf(' ', star - 2), returnArraySuffix);
                        }
                        // A char pointer return becomes String and sets returnsCharPointer. A
                        // pointer to a type with value semantics only gets a warning.
                        if (returnType == DorbevoConvertUtil.SByteTypeName) {
                            Constants.ReplaceVariantFromLeftOperand(ref line, DorbevoConvertUtil.SByteTypeName, "String", false);
                            returnsCharPointer = true;
                        }
                        else if (SettingsLanguagesAndKeywords.HasValueSemantics(returnType)) {
                            WarningHelper.AddWarning(CommentKind.Warning, "Java has no equivalent to methods returning pointers to value types:");
                            WarningHelper.AddStatementQuote();
                        }
                    }
                }
                else if (before == '&') {
                    int ampersand = line.LastIndexOf('&', namePos);
                    returnType = Constants.CPPGetNameBeforeBinarySymbol(line, ampersand, false).Trim();
                    line = line.Remove(ampersand, 1);
                    DorbevoCommonForConvertCPlusToJava.EnsureSpaceAt(ref line, ampersand);
                    Constants.RemoveExtraWhitespace(ref line);
                }
                else if (before == '%') {
                    int percent = line.LastIndexOf('%', namePos);
                    returnType = Constants.CPPGetNameBeforeBinarySymbol(line, percent, false).Trim();
                    line = line.Remove(percent, 1);
                    DorbevoCommonForConvertCPlusToJava.EnsureSpaceAt(ref line, percent);
                    Constants.RemoveExtraWhitespace(ref line);
                    WarningHelper.AddWarning(CommentKind.Warning, SettingsLanguagesAndKeywords.LanguageName + " does not allow returning a 'tracking reference':");
                    WarningHelper.AddStatementQuote();
                }
                else if (before == ']') {
                    returnsArray = true;
                    int close = line.LastIndexOf("]", namePos);
                    int open = Constants.GetIndexStartSymbol(line, close, BracketType.Square);
                    if (open > -1) {
                        returnType = Constants.CPPGetNameBeforeBinarySymbol(line, open, false).Trim();
                        returnArraySuffix = line.Substring(open, 1 + close - open);
                        returnRank = 1 + Constants.CSharpGetNumIgnoringOccurrenceWithinQuoteOrCommentLine(returnArraySuffix, "][", false);
                    }
                }
                else {
                    returnType = Constants.CPPGetNameBeforeBinarySymbol(line, namePos, false).Trim();
                }
                // A generic return loses any '*' in its arguments in the line too: `List<int*>
                // f()` becomes `List<int> f()`, with returnType "List" and returnGenerics "<int>".
                if (returnType.EndsWith(">")) {
                    int angle = Constants.GetPositionOpenSymbol(returnType, returnType.Length - 1, BracketType.Angle);
                    if (angle > -1) {
                        returnGenerics = returnType.Substring(angle);
                        if (returnGenerics.Contains("*")) {
                            string originalGenerics = returnGenerics;
                            returnGenerics = returnGenerics.Replace("*", "");
                            Constants.RemoveExtraWhitespace(ref returnGenerics);
                            line = line.Replace(originalGenerics, returnGenerics);
                        }
                        returnType = returnType.Substring(0, angle).TrimEnd();
                    }
                }
            }
        }
        // Type parameters go directly before the return type: with "<T>", `T f(T x)` becomes `<T>
        // T f(T x)`.
        if (returnType.Length > 0 && typeParameters.Length > 0) {
            int typePos = Constants.IndexOfVariantFromLeftOperand(line, returnType, 0);
            if (typePos > -1) {
                line = line.Insert(typePos, typeParameters + " ");
            }
        }
        // A `_g1739._g1811` return counts as no return type, so hasReturnValue below is false.
        if (returnType == _g1739._g1811) {
            returnType = "";
        }
        // A header ending in ']' (not an indexer, C++/CLI method or Property2005) loses the star
        // before the name. Its trailing brackets move onto the return type, so `int *f()[3]` ends
        // up with `int[3]` as its type.
        if (line.EndsWith("]") && !isIndexer && headerKind != LineCategory.CPlusCLIMethod && headerKind != LineCategory.Property2005) {
            Constants.ReplaceVariant(ref line, " * " + methodName, " " + methodName, false);
            Constants.ReplaceVariant(ref line, " *" + methodName, " " + methodName, false);
            Constants.ReplaceVariant(ref line, "* " + methodName, " " + methodName, false);
            Constants.ReplaceVariant(ref line, "*" + methodName, " " + methodName, false);
            int open = Constants.GetPositionOpenSymbol(line, line.Length - 1, BracketType.Square);
            returnArraySuffix = line.Substring(open);
            line = Constants.GetWhitespaceAtStartOfString(line) + line.Substring(0, open).Trim();
            Constants.ReplaceVariantFromLeftOperand(ref line, returnType, returnType + returnArraySuffix, false, false, true);
        }
        // Registration happens only in the symbol pass. The required count is the parameter count
        // minus the defaults: three parameters with one default give 2. Property kinds are
        // registered without a return value.
        if (methodName.Length > 0 && isSymbolPass) {
            int parameterCount = parameters == null ? 0 : parameters.Length;
            int requiredCount = parameterCount - defaultArguments.Count;
            bool isProperty = headerKind == LineCategory.Property2003 || headerKind == LineCategory.Property2005;
            bool hasReturnValue = returnType.Length > 0 && !isProperty;
            TypeCategory returnKind = returnType.Length > 0 ? ParseTree.GetTypeCategory(returnType) : TypeCategory.None;
            bool isPrivate = accessModifier == _g1739._g1787;
            bool isProtected = accessModifier == _g1739._g1789;
            SymbolTable.RegisterMethod(methodName, className, NspaceObjects.ExistUses, isPrivate, isProtected, isStatic, parameterCount,
                requiredCount, parameterInfo, returnsCharPointer, returnType, returnGenerics, returnArraySuffix,
                hasReturnValue, isProperty, returnsPointer, returnHadHandle, returnKind, returnsArray, returnRank,
                headerKind == LineCategory.AbstractMethodHeader, NspaceObjects.HaveUidx(returnType), false, false);
        }
        // For an API declaration, `_g1739._g1781` is added after `_g1739._g1797`.
        if (headerKind == LineCategory.APIDeclaration) {
            Constants.ReplaceVariantFromLeftOperand(ref line, _g1739._g1797, _g1739._g1797 + " " + _g1739._g1781, false);
        }
        // A method named with a Java keyword is renamed at its call-style occurrence, except when
        // it is `_g1739._g1751`.
        if (methodName.Length > 0 && GlobalDictionary.IsJavaKeyword(methodName) && methodName != _g1739._g1751) {
            Constants.ReplaceVariantFromLeftOperand(ref line, methodName + "(", ConversionOptions.RenameIfJavaKeyword(methodName) + "(", false);
        }
        // The throws clause goes last, after every other edit to the header.
        if (throwsClause.Length > 0) {
            line = line + " " + throwsClause;
        }
    }

    /// <summary>
    /// Turns the `_g1739._g1785[]` operator name into `_g1769` plus ParseTree.DefaultIndexerName.
    /// The spacing is normalized first, so every spacing variant matches the exact patterns.
    /// </summary>
    internal static void ConvertSubscriptOperator(ref string line, bool warnAboutSetter) {
        string op = _g1739._g1785;
        line = line.Replace("& " + op, "&" + op);
        line = line.Replace(op + " [", op + "[");
        line = line.Replace(op + "[ ", op + "[");
        // The form with '&' is replaced before the plain one; the other order would match the
        // plain form inside it and leave a stray '&'.
        Constants.ReplaceVariant(ref line, "&" + op + "[]", _g1739._g1769 + ParseTree.DefaultIndexerName, false);
        Constants.ReplaceVariant(ref line, op + "[]", _g1739._g1769 + ParseTree.DefaultIndexerName, false);
        // Application.ProductName is the Windows Forms application name, used only to word the
        // warning.
        if (warnAboutSetter) {
            WarningHelper.AddWarning(CommentKind.ToDo, Application.ProductName + " cannot determine the 'set' logic for this indexer:");
        }
    }

    /// <summary>
    /// Turns an abstract or interface property block into getter and setter declarations without
    /// bodies. It consumes the property's body lines from `lines` and replaces the header line with
    /// one or two declarations.
    /// </summary>
    internal static void ConvertAbstractProperty(ref string line, string propertyName, List<string> lines, int lineIndex,
            bool isInterface, bool isIndexed, string accessModifier, bool isVirtual, bool isOverride) {
        int depth = 0;
        bool hasGetter = false;
        bool hasSetter = false;
        int namePos = Constants.IndexOfVariantFromLeftOperand(line, propertyName, 0, false, true);
        // A '^' right before the property name is removed, and the name is found again, so
        // GetReturnTypeBefore reads a clean type.
        if (Constants.GetPreviousNonWhitespaceChar(line, namePos - 1) == '^') {
            int caret = line.Substring(0, namePos).LastIndexOf('^');
            if (caret > -1) {
                line = line.Remove(caret, 1);
                Constants.RemoveExtraWhitespace(ref line);
                namePos = line.IndexOf(propertyName);
            }
        }
        string propertyType = LineAnalysis.GetReturnTypeBefore(line, namePos);
        string indexParameters = "";
        // Every line after the header is removed as it is read, comments included, up to and
        // including the brace that brings depth back to zero.
        for (int k = lineIndex + 1; k < lines.Count; k++) {
            string current = lines[k];
            string comment;
            DorbevoCommonForConvertCPlusToJava.ExtractComment(ref current, out comment);
            lines.RemoveAt(k);
            k--;
            if (current.Trim() == "{") {
                depth++;
            }
            else if (LineBlockUtilities.StartsWithClosingBrace(current.Trim())) {
                depth--;
                if (depth == 0) {
                    break;
                }
            }
            else if (Constants.IndexOfVariant(current, _g1739._g1811 + " " + _g1739._g1796, 0) > -1) {
                hasSetter = true;
            }
            else if (Constants.IndexOfVariant(current, " " + _g1739._g1769, 0) > -1 || Constants.IndexOfVariant(current, "^" + _g1739._g1769, 0) > -1) {
                hasGetter = true;
                if (isIndexed) {
                    int open = Constants.IndexOfVariant(current, "(", 0);
                    if (open > -1) {
                        string getterParameters = Constants.GetChildOrParentString(current, open, BracketType.Round).Trim();
                        int close = line.LastIndexOf(']');
                        if (close > -1 && Constants.GetPositionOpenSymbol(line, close, BracketType.Square) > -1) {
                            indexParameters = getterParameters;
                            Constants.ReplaceVariant(ref indexParameters, "^", " ", true);
                            Constants.RemoveExtraWhitespace(ref indexParameters);
                        }
                    }
                }
            }
        }
        // When no usable index parameters were found (empty, or no space, so no name), the
        // header's bracket contents get a name added: `[int]` gives "int index".
        if (isIndexed && (indexParameters.Length == 0 || indexParameters.IndexOf(" ") == -1)) {
            int close = line.LastIndexOf(']');
            if (close > -1) {
                int open = Constants.GetPositionOpenSymbol(line, close, BracketType.Square);
                if (open > -1) {
                    indexParameters = line.Substring(open + 1, close - open - 1) + " index";
                }
            }
        }
        // A property named `_g1739._g1751` takes `_g1739._g1778` with its words capitalized as its
        // accessor name.
        string accessorName = propertyName == _g1739._g1751 ? Constants.CapitalizeWords(_g1739._g1778) : propertyName;
        string indent = Constants.GetWhitespaceAtStartOfString(line);
        // Class members are marked with `_g1739._g1740` and given an access modifier through
        // EnsureAccessModifier; interface members get neither.
        string abstractPrefix = isInterface ? "" : _g1739._g1740 + " ";
        string getter = "";
        if (hasGetter) {
            getter = indent + abstractPrefix + propertyType + " " + _g1739._g1769 + accessorName;
            getter += isIndexed ? "(" + indexParameters + ")" : "()";
            getter += ";";
            if (!isInterface) {
                CppLineConversions.EnsureAccessModifier(ref getter, accessModifier, isVirtual, isOverride);
            }
        }
        string setter = "";
        if (hasSetter) {
            setter = indent + abstractPrefix + _g1739._g1811 + " " + _g1739._g1796 + accessorName;
            setter += "(" + (isIndexed ? indexParameters + ", " : "") + propertyType + " " + _g1739._g1809 + ")";
            setter += ";";
            if (!isInterface) {
                CppLineConversions.EnsureAccessModifier(ref setter, accessModifier, isVirtual, isOverride);
            }
        }
        // The result holds the getter, the setter, or both on separate lines. With neither found,
        // the line becomes empty.
        line = getter + (hasGetter && hasSetter ? Constants.NewLineString : "") + setter;
    }

    /// <summary>
    /// Rewrites a property's accessor block where it stands in `lines`. Access-specifier-only lines
    /// are removed, and their access is remembered for later accessors. The outer braces become
    /// "ignore". Each accessor header gets the property name before its '(' and its modifiers and
    /// access sorted out. The extra indentation is removed from the following lines.
    /// </summary>
    internal static void ConvertPropertyAccessors(string line, string propertyName, List<string> lines, int lineIndex,
            string getterAccess, string setterAccess, bool isStaticProperty, string accessModifier,
            bool isVirtual, bool isOverride) {
        int depth = 0;
        string propertyType = LineAnalysis.GetReturnTypeBefore(line, line.IndexOf(propertyName));
        string declaredAccess = "";
        string indent = Constants.GetWhitespaceAtStartOfString(line);
        string removableText = "";
        string accessorName = propertyName == _g1739._g1751 ? Constants.CapitalizeWords(_g1739._g1778) : propertyName;
        bool hasModifier = Constants.IndexOfVariantFromLeftOperand(line, _g1739._g1810, 0) > -1;
        for (int k = lineIndex + 1; k < lines.Count; k++) {
            string current = lines[k];
            string comment;
            DorbevoCommonForConvertCPlusToJava.ExtractComment(ref current, out comment);
            string parsedAccess;
            // A line that only holds an access specifier is removed, and its access applies to the
            // accessors that follow. An inline label is removed from the line in the same way.
            if (DorbevoConvertUtil.IsAccessSpecifierLine(current, out parsedAccess)) {
                declaredAccess = parsedAccess;
                lines.RemoveAt(k);
                k--;
                continue;
            }
            if (DorbevoConvertUtil.RemoveAccessSpecifierLabel(ref current, out parsedAccess)) {
                declaredAccess = parsedAccess;
            }
            // For a String property, a char-pointer return in the getter becomes "String ".
            if (propertyType == "String" && Constants.IndexOfVariantFromLeftOperand(current, _g1739._g1769, 0, false, true) > -1) {
                Constants.ReplaceVariantFromLeftOperand(ref current, DorbevoConvertUtil.SByteTypeName + "*", "String ", false, false, true);
                Constants.ReplaceVariantFromLeftOperand(ref current, DorbevoConvertUtil.SByteTypeName + " *", "String ", false, false, true);
                Constants.RemoveExtraWhitespace(ref current);
            }
            // Only the outer braces, at depth 1 and back to 0, become "ignore". Inner braces stay,
            // and the method returns at the matching close; with no close brace, it runs to the
            // end of the list.
            if (current.Trim() == "{") {
                depth++;
                if (depth == 1) {
                    lines[k] = "ignore";
                    continue;
                }
            }
            else if (LineBlockUtilities.StartsWithClosingBrace(current.Trim())) {
                depth--;
                if (depth == 0) {
                    lines[k] = "ignore";
                    return;
                }
            }
            else {
                // A setter is recognised by `_g1811 _g1796`. A getter is a line with `_g1769`
                // after a space or '^' that is not a setter.
                bool isSetter = Constants.IndexOfVariant(current, _g1739._g1811 + " " + _g1739._g1796, 0) > -1;
                bool isGetter = !isSetter && (Constants.IndexOfVariant(current, " " + _g1739._g1769, 0) > -1 || Constants.IndexOfVariant(current, "^" + _g1739._g1769, 0) > -1);
                if (isSetter || isGetter) {
                    removableText = DorbevoCommonForConvertCPlusToJava.ExtraIndentation(indent, current);
                    // Access priority: the accessor's own parameter, then the last access
                    // specifier seen, then the property's accessModifier.
                    string accessorAccess = isSetter ? setterAccess : getterAccess;
                    if (accessorAccess.Length == 0) {
                        accessorAccess = declaredAccess.Length > 0 ? declaredAccess : accessModifier;
                    }
                    // `_g1739._g1786` is moved to the front of the accessor header.
                    // `_g1739._g1810` is added when the property header had it.
                    if (Constants.IndexOfVariantFromLeftOperand(current, _g1739._g1786, 0) > -1) {
                        Constants.ReplaceVariantFromLeftOperand(ref current, _g1739._g1786, "", false, false, true);
                        current = Constants.GetWhitespaceAtStartOfString(current) + _g1739._g1786 + " " + current.TrimStart();
                    }
                    if (Constants.IndexOfVariantFromLeftOperand(current, _g1739._g1810, 0) <= -1 && hasModifier) {
                        current = Constants.GetWhitespaceAtStartOfString(current) + _g1739._g1810 + " " + current.TrimStart();
                    }
                    // `_g1739._g1795` is removed, and `_g1739._g1765` is prefixed unless the
                    // accessor's access is "private".
                    if (Constants.IndexOfVariantFromLeftOperand(current, _g1739._g1795, 0) > -1) {
                        Constants.ReplaceVariantFromLeftOperand(ref current, _g1739._g1795, "", false, false, true);
                        if (accessorAccess != "private") {
                            current = Constants.GetWhitespaceAtStartOfString(current) + _g1739._g1765 + " " + current.TrimStart();
                        }
                    }
                    Constants.RemoveExtraWhitespace(ref current);
                    int open = current.IndexOf("(");
                    if (open > -1) {
                        // The accessor name goes right before the '(': `int _g1769()` becomes `int
                        // _g1769Count()`.
                        current = current.Insert(open, accessorName);
                    }
                    CppLineConversions.EnsureAccessModifier(ref current, accessorAccess, isVirtual, isOverride);
                }
            }
            // Once an accessor header has been seen, every later line, the header included, loses
            // the extra indentation it has relative to the property. The stripped comment is
            // appended back after " //".
            if (current != "ignore" && removableText.Length > 0) {
                Constants.ReplaceVariant(ref current, removableText, "", false);
            }
            lines[k] = comment.Length > 0 ? current + " //" + comment : current;
        }
    }

    /// <summary>
    /// Turns an indexer into a getter method on the header line plus a setter method inserted after
    /// the block. The header's brackets become parentheses, and the getter's own parameters replace
    /// their contents. The accessor headers and their braces are removed. The setter's body lines
    /// are moved out of the block into the new setter.
    /// </summary>
    internal static void ConvertIndexer(ref string line, string indexerName, List<string> lines, int lineIndex,
            string getterAccess, string setterAccess, bool isPrototype) {
        int depth = 0;
        bool inSetter = false;
        string setterParameters = "";
        string declaredAccess = "";
        int lastLine = lineIndex + 1;
        string indent = Constants.GetWhitespaceAtStartOfString(line);
        string removableText = "";
        string accessorName = indexerName == _g1739._g1751 ? Constants.CapitalizeWords(_g1739._g1778) : indexerName;
        // `T _g1788 Item[int]` becomes `T _g1769Item(int)`. The bracket positions are kept,
        // because the parentheses occupy the same characters.
        Constants.ReplaceVariant(ref line, _g1739._g1788 + " ", "", false);
        Constants.ReplaceVariant(ref line, indexerName, _g1739._g1769 + accessorName, false);
        int closeBracket = line.LastIndexOf("]");
        int openBracket = Constants.GetPositionOpenSymbol(line, closeBracket, BracketType.Square);
        Constants.ReplaceAt(ref line, closeBracket, 1, ")");
        Constants.ReplaceAt(ref line, openBracket, 1, "(");
        // A prototype needs only the header, so the body is not touched.
        if (isPrototype) {
            return;
        }
        List<string> setterBody = new List<string>();
        for (int k = lineIndex + 1; k < lines.Count; k++) {
            string current = lines[k];
            string comment;
            DorbevoCommonForConvertCPlusToJava.ExtractComment(ref current, out comment);
            string parsedAccess;
            if (DorbevoConvertUtil.IsAccessSpecifierLine(current, out parsedAccess)) {
                declaredAccess = parsedAccess;
                lines.RemoveAt(k);
                k--;
                continue;
            }
            if (DorbevoConvertUtil.RemoveAccessSpecifierLabel(ref current, out parsedAccess)) {
                declaredAccess = parsedAccess;
            }
            // Braces at depth 2 belong to an accessor and are removed; the outer braces stay as
            // the body of the rewritten header. Closing to depth 1 ends the setter, and closing to
            // depth 0 marks lastLine.
            if (current.Trim() == "{") {
                depth++;
                if (depth == 2) {
                    lines.RemoveAt(k);
                    k--;
                }
            }
            else if (LineBlockUtilities.StartsWithClosingBrace(current.Trim())) {
                depth--;
                if (depth == 0) {
                    lastLine = k;
                    break;
                }
                if (depth == 1) {
                    inSetter = false;
                    lines.RemoveAt(k);
                    k--;
                }
            }
            else if (current.TrimStart().StartsWith(_g1739._g1811 + " " + _g1739._g1796)) {
                inSetter = true;
                removableText = DorbevoCommonForConvertCPlusToJava.ExtraIndentation(indent, current);
                int open = current.IndexOf("(");
                if (open > -1) {
                    setterParameters = Constants.GetChildOrParentString(current, open, BracketType.Round);
                }
                lines.RemoveAt(k);
                k--;
            }
            else if (Constants.IndexOfVariant(current, " " + _g1739._g1769, 0) > -1 || Constants.IndexOfVariant(current, "^" + _g1739._g1769, 0) > -1) {
                inSetter = false;
                removableText = DorbevoCommonForConvertCPlusToJava.ExtraIndentation(indent, current);
                int open = current.IndexOf("(");
                if (open > -1) {
                    string getterParameters = Constants.GetChildOrParentString(current, open, BracketType.Round);
                    Constants.ReplaceVariant(ref getterParameters, "^", " ", true);
                    Constants.RemoveExtraWhitespace(ref getterParameters);
                    Constants.ReplaceAt(ref line, openBracket + 1, closeBracket - openBracket - 1, getterParameters);
                    if (getterAccess.Length > 0) {
                        line = indent + getterAccess + " " + line.Trim();
                    }
                    else if (declaredAccess.Length > 0) {
                        line = indent + declaredAccess + " " + line.Trim();
                    }
                }
                lines.RemoveAt(k);
                k--;
            }
            else {
                if (current != "ignore" && removableText.Length > 0) {
                    Constants.ReplaceVariant(ref current, removableText, "", false);
                }
                string restored = comment.Length > 0 ? current + " //" + comment : current;
                if (inSetter) {
                    setterBody.Add(restored);
                    lines.RemoveAt(k);
                    k--;
                }
                else {
                    lines[k] = restored;
                }
            }
        }
        // The setter is inserted right after the block's closing line, using setterAccess or else
        // the last access specifier seen. Its header, braces and body lines are inserted in order
        // through the pre-incremented lastLine.
        if (setterBody.Count > 0) {
            string access = setterAccess.Length > 0 ? setterAccess : declaredAccess;
            string setterHeader = indent + (access.Length > 0 ? access + " " : "") + _g1739._g1811 + " " +
                                  _g1739._g1796 + accessorName + "(" + setterParameters + ")";
            lines.Insert(++lastLine, setterHeader);
            lines.Insert(++lastLine, indent + "{");
            foreach (string bodyLine in setterBody) {
                lines.Insert(++lastLine, bodyLine);
            }
            lines.Insert(++lastLine, indent + "}");
        }
    }

    /// <summary>
    /// Rewrites each dynamic_cast as a conditional cast: `dynamic_cast&lt;Foo*&gt;(p)` becomes
    /// `(Foo)((p instanceof Foo) ? p : null)`. When the result is compared with `!= _g1783` or `!=
    /// 0`, the whole expression becomes `p instanceof Foo`.
    /// </summary>
    internal static void ConvertDynamicCasts(ref string line) {
        int castIndex = -1;
        while ((castIndex = Constants.IndexOfVariant(line, "dynamic_cast", castIndex + 1, false, true)) > -1) {
            int angleOpen = line.IndexOf("<", castIndex);
            // A cast missing any bracket is skipped, and the search resumes one character later.
            if (angleOpen == -1) {
                continue;
            }
            int angleClose = Constants.GetIndexCloseAngleBracket(line, angleOpen);
            if (angleClose == -1) {
                continue;
            }
            string targetType = Constants.GetChildOrParentString(line, angleOpen, BracketType.Angle).Trim();
            bool isPointerCast = targetType.EndsWith("*");
            targetType = targetType.TrimEnd('^', ' ', '*');
            int parenOpen = line.IndexOf("(", angleClose);
            if (parenOpen == -1) {
                continue;
            }
            int parenClose = Constants.GetPositionCloseSymbol(line, parenOpen, BracketType.Round);
            if (parenClose == -1) {
                continue;
            }
            string operand = Constants.GetChildOrParentString(line, parenOpen, BracketType.Round).Trim();
            // For a pointer target type, a leading '&' is removed from the operand, so `&obj`
            // tests `obj` itself.
            if (isPointerCast) {
                operand = operand.TrimStart('&', ' ');
            }
            string replacement = "(" + targetType + ")((" + operand + " instanceof " + targetType + ") ? " + operand + " : null)";
            Constants.ReplaceAt(ref line, castIndex, parenClose - castIndex + 1, replacement);
            // The spacing around "!=" is normalized first, so the comparison that follows the
            // replacement matches the exact text searched for.
            Constants.ReplaceVariant(ref line, " !=" + _g1739._g1783, " != " + _g1739._g1783, true);
            Constants.ReplaceVariant(ref line, "!=" + _g1739._g1783, " != " + _g1739._g1783, true);
            Constants.ReplaceVariant(ref line, replacement + " != " + _g1739._g1783, operand + " instanceof " + targetType, false);
            Constants.ReplaceVariant(ref line, " !=0", " != 0", true);
            Constants.ReplaceVariant(ref line, "!=0", " != 0", true);
            Constants.ReplaceVariant(ref line, replacement + " != 0", operand + " instanceof " + targetType, false);
        }
    }

    /// <summary>
    /// Runs the same ConvertNamedCasts conversion for the three named cast keywords, then
    /// ConvertPointerCasts, in that order.
    /// </summary>
    internal static void ConvertStaticCasts(ref string line) {
        CppLineConversions.ConvertNamedCasts(ref line, "static_cast");
        CppLineConversions.ConvertNamedCasts(ref line, "__try_cast");
        CppLineConversions.ConvertNamedCasts(ref line, "safe_cast");
        CppLineConversions.ConvertPointerCasts(ref line);
    }

    internal static void ConvertExpression(ref string line) {
        DotNetLibraryConversion.ConvertConvertCalls(ref line);
    }

    internal static void ConvertVoidAndTypes(ref string line) {
        // System::Void becomes void before the general type-name conversions run.
        Constants.ReplaceVariantFromLeftOperand(ref line, "System::Void", "void", true, false, true);
        DotNetLibraryConversion.ConvertSystemTypeNames(ref line);
        DotNetLibraryConversion.ConvertLibraryTypeNames(ref line);
    }

    internal static void ConvertAtPrefixedIdentifiers(ref string line) {
        int atIndex = -1;
        while ((atIndex = Constants.IndexOfVariant(line, "@", atIndex + 1, true, true)) >= 0) {
            if (atIndex + 1 == line.Length) {
                return;
            }
            string identifier = Constants.GetVariableNameAtStart(line.Substring(atIndex + 1));
            if (identifier.Length > 0) {
                if (GlobalDictionary.IsJavaKeyword(identifier)) {
                    Constants.ReplaceAt(ref line, atIndex, 1 + identifier.Length, ConversionOptions.RenameIfJavaKeyword(identifier));
                }
                else {
                    line = line.Remove(atIndex, 1);
                }
            }
        }
    }

    /// <summary>
    /// Classifies a line, with trailing ';' and spaces removed, by exact matches. It sets at most
    /// one flag and returns at once. isClassified stays true only when some flag was set.
    /// </summary>
    internal static void ClassifyLine(string line, out bool isClassified, out bool isControlKeyword,
            out bool isFirstKeyword, out bool isSecondKeyword, out bool isThirdKeyword, out bool isGetter,
            out bool isSetter, out bool isFourthKeyword, out bool isFifthKeyword, out bool isOpenBrace,
            out bool isCloseBrace) {
        string text = line.TrimEnd(';', ' ').Trim();
        isClassified = true;
        isControlKeyword = false;
        isOpenBrace = false;
        isCloseBrace = false;
        isFirstKeyword = false;
        isSecondKeyword = false;
        isThirdKeyword = false;
        isGetter = false;
        isSetter = false;
        isFourthKeyword = false;
        isFifthKeyword = false;
        if (text == "{") {
            isOpenBrace = true;
            return;
        }
        if (text == "}") {
            isCloseBrace = true;
            return;
        }
        if (text == _g1739._g1755) {
            isFourthKeyword = true;
            return;
        }
        if (text == _g1739._g1794) {
            isControlKeyword = true;
            return;
        }
        if (text == _g1739._g1769) {
            isGetter = true;
            return;
        }
        // If `_g1769` appears anywhere in the line, the setter and keyword tests are skipped. Only
        // an access-qualified getter can then match.
        if (Constants.IndexOfVariant(text, _g1739._g1769, 0) > -1) {
            Constants.ReplaceVariant(ref line, " ^" + _g1739._g1769, " " + _g1739._g1769, false, false, true);
            Constants.ReplaceVariant(ref line, "^ " + _g1739._g1769, " " + _g1739._g1769, false, false, true);
            if (IsAccessQualified(text, _g1739._g1769)) {
                isGetter = true;
                return;
            }
        }
        else {
            if (text == _g1739._g1796) {
                isSetter = true;
                return;
            }
            // A setter matches only when it is bare or preceded by one of the access prefixes; any
            // other line containing `_g1796` stays unclassified.
            if (Constants.IndexOfVariant(text, _g1739._g1796, 0) > -1) {
                if (IsAccessQualified(text, _g1739._g1796)) {
                    isSetter = true;
                    return;
                }
            }
            else {
                if (text == _g1739._g1805) {
                    isFirstKeyword = true;
                    return;
                }
                if (text == _g1739._g1747) {
                    isSecondKeyword = true;
                    return;
                }
                if (text == _g1739._g1764) {
                    isThirdKeyword = true;
                    return;
                }
                if (text == _g1739._g1753) {
                    isFifthKeyword = true;
                    return;
                }
                if (text == _g1739._g1802 || text == _g1739._g1745 || text == _g1739._g1750) {
                    isControlKeyword = true;
                    return;
                }
            }
        }
        isClassified = false;
    }

    /// <summary>
    /// True only for an exact match with one of five prefixes followed by a space and the keyword,
    /// such as `_g1787 _g1769` or `_g1789 _g1777 _g1769`.
    /// </summary>
    private static bool IsAccessQualified(string text, string keyword) {
        string[] accessPrefixes = {
            _g1739._g1787, _g1739._g1790, _g1739._g1777, _g1739._g1789, _g1739._g1789 + " " + _g1739._g1777
        };
        foreach (string prefix in accessPrefixes) {
            if (text == prefix + " " + keyword) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Converts a for-loop header in three ways. A range-based loop becomes Java's for-each, with
    /// its variable declared through ConvertLocalDeclaration. A string iterator loop over begin/end
    /// becomes a loop over chars. An ordinary loop has its declared variables registered at
    /// scopeDepth + 1, and its initializer rebuilt when ParseLoopInitializer asks for it.
    /// </summary>
    internal static void ConvertForHeader(ref string line, int scopeDepth, List<string> lines, ref int insertIndex,
            out string loopVariableName) {
        loopVariableName = "";
        string header = Constants.GetChildOrParentString(line, line.IndexOf("("), BracketType.Round);
        // An empty header, such as one with no parentheses, leaves the line unchanged.
        if (header.Length == 0) {
            return;
        }
        if (header.StartsWith("const ")) {
            header = header.Substring("const ".Length);
        }
        string[] sections = Constants.SplitIgnoringNested(header, ';');

        // Range-based for loop.
        if (sections.Length == 1) {
            // A single section with a ':' is a range loop. References are turned into spaces, so
            // `auto& x` is handled like `auto x`.
            int colon = header.IndexOf(':');
            if (colon > -1) {
                string variable = header.Substring(0, colon).Trim().Replace("&", " ");
                Constants.RemoveExtraWhitespace(ref variable);
                bool isAuto = variable.StartsWith("auto ");
                string range = header.Substring(colon + 1).Trim();
                string firstElement = "";
                // An auto variable over a brace list takes its type from the first element. The
                // range becomes a java.util.ArrayList built from java.util.Arrays.asList, with a
                // plain element type replaced by its wrapper from Statements.GetWrapperType.
                if (range.StartsWith("{") && isAuto) {
                    string elements = Constants.GetChildOrParentString(range, 0, BracketType.Curly).Trim();
                    if (elements.Length > 0) {
                        firstElement = Constants.SplitIgnoringNested(elements, ',')[0].Trim();
                        string elementType, elementGenerics, elementRest;
                        DorbevoConvertUtil.InferTypeFromInitializer(firstElement, out elementType, out elementGenerics, out elementRest);
                        if (elementType.Length > 0) {
                            string fullType = elementType + elementGenerics + elementRest;
                            string listType = fullType;
                            if (elementGenerics.Length == 0 && elementRest.Length == 0) {
                                string wrapperType = Statements.GetWrapperType(elementType);
                                if (wrapperType.Length > 0) {
                                    listType = wrapperType;
                                }
                            }
                            range = "new java.util.ArrayList<" + listType + ">(java.util.Arrays.asList(new " + fullType + "[] " + range + "))";
                        }
                    }
                }
                string declaration;
                if (isAuto) {
                    // An auto declaration is given an initializer (the first element, or `foo()`)
                    // so that ConvertLocalDeclaration has an expression to type from. The text
                    // after the last '=' is cut off afterwards, so only the declaration reaches
                    // the header.
                    declaration = variable + " = " + (firstElement.Length > 0 ? firstElement : "foo()") + ";";
                }
                else {
                    declaration = variable + ";";
                }
                // The range variable is registered at scopeDepth, unlike the other loop forms,
                // which use scopeDepth + 1. Default construction is off.
                ConvertLocalDeclaration(ref declaration, lines, ref insertIndex, false, scopeDepth, out loopVariableName);
                if (isAuto) {
                    declaration = declaration.Substring(0, declaration.LastIndexOf('=')).TrimEnd();
                }
                else {
                    declaration = declaration.TrimEnd(';');
                }
                line = Constants.GetWhitespaceAtStartOfString(line) + "for (" + declaration + " : " + range + ")";
                return;
            }
        }

        // String iterator loops become loops over characters.
        Constants.ReplaceVariant(ref line, "std::string::iterator", "String::iterator", false, false, true);
        Constants.ReplaceVariant(ref line, "std::string::const_iterator", "String::const_iterator", false, false, true);
        bool declaresIterator = false;
        string iteratorType = "";
        bool isStringIterator = false;
        // The iterator is either declared in the first section or a variable already registered
        // with a string iterator type.
        if (sections[0].TrimStart().StartsWith("String::iterator ")) {
            declaresIterator = true;
            iteratorType = "String::iterator";
        }
        else if (sections[0].TrimStart().StartsWith("String::const_iterator ")) {
            declaresIterator = true;
            iteratorType = "String::const_iterator";
        }
        else if (sections[0].Trim().Length > 0) {
            iteratorType = SymbolTable.GetVariableTypeName(Constants.GetNamespaceAtStart(sections[0].Trim()));
            isStringIterator = iteratorType == "String::iterator" || iteratorType == "String::const_iterator";
        }
        if (sections.Length == 3 && (declaresIterator || isStringIterator)
                && sections[0].TrimEnd().EndsWith(".begin()") && sections[1].TrimEnd().EndsWith(".end()")
                && (sections[2].TrimEnd().EndsWith("++") || sections[2].TrimEnd().StartsWith("++"))) {
            string iterator = declaresIterator
                ? Constants.GetVariableNameAtStart(sections[0].TrimStart().Substring(iteratorType.Length))
                : Constants.GetNamespaceAtStart(sections[0].Trim());
            string container = Constants.GetNamespaceAtEnd(sections[0].Substring(0, sections[0].LastIndexOf(".begin()")));
            sections[2] = sections[2].Replace(iterator + " ++", iterator + "++");
            // Only `it = s.begin(); it != s.end(); it++` on the same iterator and container is
            // rewritten, after "it ++" is closed up. It becomes `for (char it : s)`, and the
            // iterator is registered at scopeDepth + 1.
            if (iterator.Length > 0 && container.Length > 0 && sections[1].TrimEnd().EndsWith(container + ".end()") && sections[2].TrimEnd().EndsWith(iterator + "++")) {
                line = Constants.GetWhitespaceAtStartOfString(line) + "for (char " + iterator + " : " + container + ")";
                SymbolTable.RegisterVariable(iterator, true, false, false, false, "", false, iteratorType, false, scopeDepth + 1,
                    false, false, false, TypeCategory.None, false, 0, false, false, false, true, "", "", false, -1, false, false);
                return;
            }
        }

        // Ordinary for loop: record the declared variables and rewrite the initializer if needed.
        bool needsRewrite = false;
        string rewrittenInit = "";
        bool cannotRewrite = false;
        if (sections[0].Trim().Length > 0) {
            string[] declarations = Constants.SplitIgnoringNested(sections[0], ',');
            string firstType = "";
            for (int k = 0; k < declarations.Length; k++) {
                string name, type, initValue;
                bool isPointerVariable, rewrite;
                // Each comma-separated initializer is parsed. Later declarators are told whether
                // the first one had a type, since they usually do not repeat it.
                LineBlockUtilities.ParseLoopInitializer(declarations[k].Trim(), k == 0, k > 0 && firstType.Length > 0, out name, out type,
                            out initValue, out isPointerVariable, out rewrite);
                if (name.Length == 0) {
                    continue;
                }
                if (type == _g1739._g1744) {
                    WarningHelper.AddWarning(CommentKind.ToDo, "There is no equivalent to implicit typing in Java:");
                }
                if (rewrite) {
                    needsRewrite = true;
                }
                // The rewritten initializer is built as `type [*|^]name = value`, joined by ", ".
                // A declarator with no name or no value makes the rewrite impossible for the whole
                // header.
                if (!cannotRewrite) {
                    if (name.Length > 0 && initValue.Length > 0) {
                        if (rewrittenInit.Length > 0) {
                            rewrittenInit += ", ";
                        }
                        if (type.Length > 0) {
                            rewrittenInit += type + " ";
                        }
                        if (isPointerVariable) {
                            if (declarations[k].Contains("*")) {
                                rewrittenInit += "*";
                            }
                            else if (declarations[k].Contains("^")) {
                                rewrittenInit += "^";
                            }
                        }
                        rewrittenInit += name + " = " + initValue;
                    }
                    else {
                        cannotRewrite = true;
                    }
                }
                string typeGenerics = "";
                string baseType = type;
                // '*' and '^' are removed from a generic type's arguments in the line too:
                // `vector<int*>` becomes `vector<int>`.
                if (type.EndsWith(">")) {
                    int angle = Constants.GetPositionOpenSymbol(type, type.Length - 1, BracketType.Angle);
                    if (angle > -1) {
                        typeGenerics = "<" + Constants.GetChildOrParentString(type, angle, BracketType.Angle).Trim() + ">";
                        typeGenerics = typeGenerics.Replace("*", "").Replace("^", "");
                        Constants.RemoveExtraWhitespace(ref typeGenerics);
                        baseType = type.Substring(0, angle);
                        string cleanedType = baseType + typeGenerics;
                        if (cleanedType != type) {
                            line = line.Replace(type, cleanedType);
                            type = cleanedType;
                        }
                    }
                }
                if (k == 0 && type.Length > 0) {
                    firstType = baseType;
                }
                // A handle after the type is removed from the line. Every declarator is registered
                // with the first declarator's base type, at scopeDepth + 1.
                if (type.Length > 0) {
                    bool hadHandle = line.Replace(" ", "").Contains(type + "^");
                    if (hadHandle) {
                        Constants.ReplaceVariant(ref line, type + "^ ", type + " ", false, false, true);
                        Constants.ReplaceVariant(ref line, type + " ^", type + " ", false, false, true);
                        Constants.ReplaceVariant(ref line, type + "^", type + " ", false, false, true);
                    }
                    SymbolTable.RegisterVariable(name, true, false, false, false, "", false, firstType, false, scopeDepth + 1, false,
                        isPointerVariable, hadHandle, TypeCategory.None, false, 0, false, false, false, false, typeGenerics, "",
                        false, NspaceObjects.HaveUidx(firstType), false, false);
                }
            }
        }
        // The rebuilt header keeps the condition and step sections as written. It indexes parts[1]
        // and parts[2], so it relies on the header having at least three ';'-separated sections.
        if (needsRewrite && !cannotRewrite && rewrittenInit.Length > 0) {
            string[] parts = Constants.SplitIgnoringNested(header, ';');
            line = Constants.GetWhitespaceAtStartOfString(line) + _g1739._g1767 + " (" + rewrittenInit + "; " + parts[1].Trim() + "; " + parts[2].Trim() + ")";
        }
    }

    /// <summary>
    /// Rewrites a preprocessor line into the conditional-compilation form used downstream. It maps
    /// "#else if" to "#elif" and removes every `defined`. "#ifdef" becomes "#if", "#ifndef" becomes
    /// "#if !", and a literal 0 condition becomes false.
    /// </summary>
    internal static void ConvertPreprocessorLine(ref string line) {
        Constants.ReplaceVariant(ref line, "#else if", "#elif", true, false, true);
        if (SettingsPreprocessorAndConstants.NetBeansExplicitPreprocessor) {
            Constants.ReplaceVariant(ref line, "#undef", "#undefine", true, false, true);
        }
        int definedIndex;
        // Each pass removes one `defined`, together with its parentheses when they follow it. So
        // `#if defined(A)` becomes `#if A`, and `defined (B)` becomes ` B`, whose spacing is
        // collapsed below.
        while ((definedIndex = Constants.IndexOfVariantFromLeftOperand(line, "defined", 0)) > -1) {
            if (Constants.GetNextNonWhitespaceChar(line, definedIndex + "defined".Length) == '(') {
                int open = line.IndexOf("(", definedIndex);
                if (open > -1) {
                    int close = Constants.GetPositionCloseSymbol(line, open, BracketType.Round);
                    if (close > -1) {
                        line = line.Remove(close, 1);
                        line = line.Remove(open, 1);
                    }
                }
            }
            line = line.Remove(definedIndex, "defined".Length);
        }
        Constants.RemoveExtraWhitespace(ref line);
        Constants.ReplaceVariant(ref line, "#ifdef ", "#if ", true, false, true);
        Constants.ReplaceVariant(ref line, "#ifndef", "#if !", true, false, true);
        // Only a line that is exactly "#if 0" or "#elif 0" has its 0 replaced; longer conditions
        // are left alone.
        if (line.TrimStart().StartsWith("#if") || line.TrimStart().StartsWith("#elif")) {
            if (line.Trim() == "#if 0") {
                Constants.ReplaceVariant(ref line, "#if 0", "#if false", false, false, true);
            }
            else if (line.Trim() == "#elif 0") {
                Constants.ReplaceVariant(ref line, "#elif 0", "#elif false", false, false, true);
            }
        }
    }

    /// <summary>
    /// Writes one line of a C++ enum body to output as Java enum constants with constructor-style
    /// values. enumState carries the last value (Text9) and the explicit-values flag (Flag13) from
    /// line to line. handled stays false only for blank lines, "{" and "};".
    /// </summary>
    internal static void ConvertEnumMemberLine(string line, ConversionState enumState, List<string> lines, int lineIndex,
            StringBuilder output, bool hasAttribute, string attributeText, bool keepAttribute,
            ref string pendingComment, out bool handled) {
        handled = false;
        string trimmedLine = line.Trim();
        if (trimmedLine.Length == 0 || trimmedLine == "{" || trimmedLine == "};") {
            return;
        }
        string indent = Constants.GetWhitespaceAtStartOfString(line);
        // Values are written only when the enum uses '=' somewhere. For a line ending in ',',
        // later lines up to the first one containing '}' are checked.
        bool hasExplicitValues = line.Contains("=");
        if (!hasExplicitValues && line.EndsWith(",")) {
            for (int k = lineIndex + 1; k < lines.Count; k++) {
                if (lines[k].TrimStart().Contains("}")) {
                    break;
                }
                if (lines[k].Contains("=")) {
                    hasExplicitValues = true;
                    break;
                }
            }
        }
        // A kept attribute is copied as is. Otherwise, the pending warnings are written, followed
        // by the attribute commented out.
        if (hasAttribute) {
            if (keepAttribute) {
                output.Append(Constants.NewLineString + indent + attributeText);
            }
            else {
                WarningHelper.AddWarning(CommentKind.ToDo, _g1739._g1819);
                WarningHelper.AppendPendingWarnings(output);
                output.Append(Constants.NewLineString + indent + "//" + attributeText);
            }
        }
        bool isLastLine = false;
        // A line with a trailing comma is the last member line when the next code line starts with
        // '}'; its comma is then dropped. A line without a trailing comma is always treated as
        // last.
        if (line.EndsWith(",")) {
            int nextLine = DorbevoCommonForConvertCPlusToJava.NextCodeLineIndexSkippingDirectives(lines, lineIndex + 1, true);
            if (nextLine > -1 && lines[nextLine].Trim().StartsWith("}")) {
                line = line.TrimEnd(',');
                isLastLine = true;
            }
        }
        else {
            isLastLine = true;
        }
        string[] members = Constants.SplitIgnoringNested(line, ',');
        for (int k = 0; k < members.Length; k++) {
            string member = members[k].Trim();
            if (member.Length == 0) {
                continue;
            }
            string memberAttribute;
            bool attributeSupported;
            // An attribute on a single member is converted separately, and written commented out
            // when ConvertAttribute reports it as unsupported.
            if (member.StartsWith("[")) {
                BlockHelper.ConvertAttribute(ref member, out memberAttribute, out attributeSupported);
            }
            else {
                memberAttribute = "";
                attributeSupported = false;
            }
            int equals = member.IndexOf('=');
            if (equals > -1) {
                // Explicit values go through the static-cast conversion and enum-member
                // qualification first. The member is rebuilt only when the value changed, and its
                // '=' is then found again.
                ConvertStaticCasts(ref member);
                string value = member.Substring(equals + 1);
                string convertedValue = value;
                CppLineConversions.QualifyEnumMembers(ref convertedValue, DorbevoPointerCleanupUtility.DangerousMethods, false, enumState.TypeStack, enumState.Text6, enumState.Text8);
                if (convertedValue != value) {
                    member = member.Substring(0, equals).TrimEnd() + " = " + convertedValue.TrimStart();
                }
                equals = member.IndexOf("=");
            }
            if (memberAttribute.Length > 0) {
                output.Append(Constants.NewLineString + indent + (attributeSupported ? "" : "//") + memberAttribute);
            }
            string converted;
            // For `Red, Green = 5, Blue` with explicit values: Red becomes `Red(0)`, Green becomes
            // `Green(5)`, and Blue becomes `Blue(...)`, with its value from NumberNPlus1 applied
            // to the stored "5". An enum with no '=' anywhere keeps plain names.
            if (equals > -1) {
                enumState.Text9 = member.Substring(equals + 1).TrimStart();
                converted = member.Substring(0, equals).TrimEnd() + "(" + enumState.Text9 + ")";
                enumState.Flag13 = true;
            }
            else if (hasExplicitValues && !enumState.Flag13) {
                enumState.Text9 = "0";
                converted = member + "(0)";
                enumState.Flag13 = true;
            }
            else if (enumState.Text9.Length > 0) {
                string nextValue = ConvertLiteral.NumberNPlus1(enumState.Text9);
                converted = member + "(" + nextValue + ")";
                enumState.Text9 = nextValue;
            }
            else {
                converted = member;
            }
            // A comma follows every member except the last one split from this line. The ';' that
            // ends the constant list is added only after the last member line.
            output.Append(Constants.NewLineString + indent + converted + (k < members.Length - 1 ? "," : ""));
        }
        if (isLastLine) {
            output.Append(";");
        }
        // A pending comment is attached to the end of this line's output and cleared, so it
        // appears only once.
        if (pendingComment.Length > 0) {
            output.Append(" //" + pendingComment);
            pendingComment = "";
        }
        handled = true;
    }
}
