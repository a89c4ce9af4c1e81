/*
 * Rewrites one line of C++/CLI source toward Java by editing the string passed by ref. The tables
 * are read-only and mostly in pairs, a .NET name then its Java name or template. The type,
 * exception, Math, Convert and static-member passes loop over the pairs and call ReplaceStatic or
 * Constants.ReplaceVariantFromLeftOperand. The per-type member methods hand one or two tables,
 * tried in turn, to StdLibraryConversion.ConvertMember together with the target expression and its
 * span. The flags converted, usesStringHelper, needsSwing and modified are only ever set here and
 * never cleared, so resetting them is up to the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Helpers;

// Converts the uses of the .NET library types (C++/CLI code) to the Java library: the member
// calls on variables of String, StringBuilder, Object, Thread, Random and the collections (which
// become java.util types), and the static members of String, Console, Math, Convert, the
// primitive types and the System types. The tables are read by StdLibraryConversion.ConvertMember.
internal static class DotNetLibraryConversion
{
    /// <summary>
    /// Pairs of .NET member and Java replacement. A '(' marks a method, and the digit after it
    /// matches how many numbered placeholders the template uses, so Remove(1 and Remove(2 get
    /// different forms. A template with {e} rebuilds the whole call: s.Insert(2, t) becomes
    /// (s.substring(0, 2) + t + s.substring(2)).
    /// </summary>
    private static readonly string[] stringMembers = {
        "Substring(", "substring", "ToUpper(0", "toUpperCase", "ToLower(0", "toLowerCase", "Trim(0", "trim",
        "IndexOf(", "indexOf", "LastIndexOf(", "lastIndexOf", "Contains(1", "contains", "StartsWith(1", "startsWith",
        "EndsWith(1", "endsWith", "Replace(2", "replace", "Equals(1", "equals", "CompareTo(1", "compareTo",
        "ToCharArray(0", "toCharArray", "ToString(0", "{e}", "Insert(2", "({e}.substring(0, {0}) + {1} + {e}.substring({0}))",
        "Remove(1", "{e}.substring(0, {0})", "Remove(2", "({e}.substring(0, {0}) + {e}.substring({0} + {1}))" };
    /// <summary>
    /// A property maps to "getter|setter", as in Length to length|setLength. Clear has no Java
    /// method, so it becomes setLength(0) on the builder.
    /// </summary>
    private static readonly string[] stringBuilderMembers = {
        "Append(1", "append", "AppendLine(0", "{e}.append(System.lineSeparator())", "AppendLine(1", "{e}.append({0}).append(System.lineSeparator())",
        "Insert(2", "insert", "Remove(2", "{e}.delete({0}, {0} + {1})", "ToString(0", "toString", "Clear(0", "{e}.setLength(0)",
        "Length", "length|setLength", "Capacity", "capacity|ensureCapacity", "getItem(1", "charAt", "setItem(2", "setCharAt" };
    private static readonly string[] objectMembers = {
        "ToString(0", "toString", "Equals(1", "equals", "GetHashCode(0", "hashCode", "GetType(0", "getClass" };
    /// <summary>
    /// The thread, Random and enumerator tables have no {e} template, because their converters pass
    /// an empty expression.
    /// </summary>
    private static readonly string[] threadMembers = {
        "Start(0", "start", "Join(", "join", "Abort(0", "interrupt", "Interrupt(0", "interrupt", "IsAlive", "isAlive",
        "Name", "getName|setName", "IsBackground", "isDaemon|setDaemon" };
    private static readonly string[] randomMembers = {
        "Next(0", "nextInt", "Next(1", "nextInt", "NextDouble(0", "nextDouble", "NextBytes(1", "nextBytes" };
    private static readonly string[] collectionMembers = {
        "Add(1", "add", "Remove(1", "remove", "Contains(1", "contains", "Clear(0", "clear", "Count", "size" };
    /// <summary>
    /// IsSubsetOf swaps its operands: a.IsSubsetOf(b) becomes b.containsAll(a), since a is a subset
    /// of b exactly when b contains all of a.
    /// </summary>
    private static readonly string[] setMembers = {
        "UnionWith(1", "addAll", "IntersectWith(1", "retainAll", "ExceptWith(1", "removeAll",
        "IsSubsetOf(1", "{0}.containsAll({e})", "IsSupersetOf(1", "containsAll" };
    private static readonly string[] linkedListMembers = {
        "AddLast(1", "addLast", "AddFirst(1", "addFirst", "RemoveFirst(0", "removeFirst", "RemoveLast(0", "removeLast" };
    private static readonly string[] stackMembers = {
        "Push(1", "push", "Pop(0", "pop", "Peek(0", "peek" };
    private static readonly string[] mapMembers = {
        "Add(2", "put", "ContainsKey(1", "containsKey", "ContainsValue(1", "containsValue", "Remove(1", "remove",
        "Clear(0", "clear", "Count", "size", "Keys", "keySet", "Values", "values", "getItem(1", "get", "setItem(2", "put" };
    /// <summary>
    /// Sort and Reverse have no instance method in Java, so the list becomes the argument of the
    /// java.util.Collections call.
    /// </summary>
    private static readonly string[] listMembers = {
        "Add(1", "add", "AddRange(1", "addAll", "Insert(2", "add", "RemoveAt(1", "remove", "Contains(1", "contains",
        "IndexOf(1", "indexOf", "LastIndexOf(1", "lastIndexOf", "Clear(0", "clear", "Count", "size",
        "Sort(0", "java.util.Collections.sort({e})", "Reverse(0", "java.util.Collections.reverse({e})", "getItem(1", "get", "setItem(2", "set" };
    // .NET type (after System::, System::Collections::, ...) and Java type
    private static readonly string[] libraryTypes = {
        "List<", "java.util.ArrayList<", "ArrayList", "java.util.ArrayList", "Dictionary<", "java.util.HashMap<", "Hashtable", "java.util.HashMap",
        "SortedDictionary<", "java.util.TreeMap<", "SortedList<", "java.util.TreeMap<", "KeyValuePair<", "java.util.Map.Entry<",
        "HashSet<", "java.util.HashSet<", "SortedSet<", "java.util.TreeSet<", "LinkedList<", "java.util.LinkedList<", "Stack<", "java.util.Stack<",
        "Stack", "java.util.Stack", "Queue<", "java.util.LinkedList<", "ICollection<", "java.util.Collection<", "IEnumerator<", "java.util.Iterator<",
        "Random", "java.util.Random", "StringBuilder", "StringBuilder", "Thread", "Thread" };
    /// <summary>
    /// The most qualified prefixes come first and the empty prefix comes last, so a qualified name
    /// is replaced together with its namespace rather than only in its bare tail.
    /// </summary>
    private static readonly string[] libraryNamespaces = { "System::Collections::Generic::", "System::Collections::", "System::Text::", "System::Threading::", "System::", "" };
    /// <summary>
    /// Unsigned types map to the signed Java type of the same width, for example UInt32 to int and
    /// UInt64 to long.
    /// </summary>
    private static readonly string[] systemTypes = {
        "Int32", "int", "Int16", "short", "Int64", "long", "UInt32", "int", "UInt16", "short", "UInt64", "long", "Single", "float",
        "Byte", "byte", "SByte", "byte", "Boolean", "boolean", "Char", "char", "Double", "double", "String", "String", "Object", "Object" };
    // .NET type, Java wrapper type, Java parse method
    private static readonly string[] parseMethods = {
        "Int32", "Integer", "parseInt", "Int16", "Short", "parseShort", "Int64", "Long", "parseLong",
        "UInt32", "UInteger", "parseUInt", "UInt16", "UShort", "parseUShort", "UInt64", "ULong", "parseULong",
        "Double", "Double", "parseDouble", "Single", "Float", "parseFloat", "Boolean", "Boolean", "parseBoolean",
        "Byte", "Byte", "parseByte", "SByte", "SByte", "parseSByte" };
    private static readonly string[] charMethods = {
        "IsDigit", "isDigit", "IsLetter", "isLetter", "IsLetterOrDigit", "isLetterOrDigit", "IsWhiteSpace", "isWhitespace",
        "IsUpper", "isUpperCase", "IsLower", "isLowerCase", "ToUpper", "toUpperCase", "ToLower", "toLowerCase" };
    private static readonly string[] mathMethods = {
        "Abs", "abs", "Max", "max", "Min", "min", "Sqrt", "sqrt", "Pow", "pow", "Floor", "floor", "Ceiling", "ceil",
        "Round", "round", "Sin", "sin", "Cos", "cos", "Tan", "tan", "Asin", "asin", "Acos", "acos", "Atan", "atan",
        "Atan2", "atan2", "Exp", "exp", "Log", "log", "Log10", "log10", "Sign", "signum", "PI", "PI", "E", "E" };
    private static readonly string[] convertMethods = {
        "ToInt32", "Integer.parseInt", "ToInt16", "Short.parseShort", "ToInt64", "Long.parseLong", "ToDouble", "Double.parseDouble",
        "ToSingle", "Float.parseFloat", "ToBoolean", "Boolean.parseBoolean", "ToString", "String.valueOf" };
    private static readonly string[] exceptionTypes = {
        "ArgumentNullException", "IllegalArgumentException", "ArgumentOutOfRangeException", "IllegalArgumentException",
        "ArgumentException", "IllegalArgumentException", "InvalidOperationException", "IllegalStateException",
        "NotImplementedException", "UnsupportedOperationException", "NotSupportedException", "UnsupportedOperationException",
        "IndexOutOfRangeException", "IndexOutOfBoundsException", "NullReferenceException", "NullPointerException",
        "FormatException", "NumberFormatException", "DivideByZeroException", "ArithmeticException", "InvalidCastException", "ClassCastException" };

    // the C++ types: the Windows and size types, std::string, the STL containers and their
    // iterators (which become the Classic* names that VariableTypeInfo and StdLibraryConversion convert) and the native
    // types; then the .NET library type names, to the Java types
    internal static void ConvertLibraryTypeNames(ref string line)
    {
        // The C++ names are replaced first, and only then the .NET library names.
        CppLineConversions.ReplaceWindowsTypeAliases(ref line);
        CppLineConversions.ReplaceStringTypeNames(ref line);
        CppLineConversions.ReplaceStlContainerTypes(ref line);
        CppLineConversions.ReplacePrimitiveTypeNames(ref line);
        for (int i = 0; i + 1 < libraryTypes.Length; i += 2)
        {
            foreach (string prefix in libraryNamespaces)
            {
                // When the .NET and Java names are equal (StringBuilder, Thread), the bare form
                // would be replaced by itself, so only the qualified forms are handled.
                // System::Thread still becomes Thread.
                if (prefix.Length > 0 || libraryTypes[i] != libraryTypes[i + 1])
                {
                    Constants.ReplaceVariantFromLeftOperand(ref line, prefix + libraryTypes[i], libraryTypes[i + 1], true, false, true);
                }
            }
        }
    }

    // Convert::ToX calls
    internal static void ConvertConvertCalls(ref string line)
    {
        // For example, Convert::ToInt32(s) and System.Convert.ToInt32(s) both become
        // Integer.parseInt(s).
        for (int i = 0; i + 1 < convertMethods.Length; i += 2)
        {
            ReplaceStatic(ref line, "Convert", convertMethods[i], convertMethods[i + 1]);
        }
    }

    // System::Threading::Thread members
    internal static void ConvertThreadMember(ref string line, int end)
    {
        // Setting start to end gives an empty span before the member, matching the empty
        // expression passed.
        int start = end;
        StdLibraryConversion.ConvertMember(ref line, "", ref start, ref end, threadMembers);
    }

    // System::Text::StringBuilder members
    internal static void ConvertStringBuilderMember(ref string line, string expression, int start, int end)
    {
        StdLibraryConversion.ConvertMember(ref line, expression, ref start, ref end, stringBuilderMembers);
    }

    // HashSet<T> members (java.util.HashSet)
    internal static void ConvertHashSetMember(ref string line, string expression, int start, int end)
    {
        // The common collection members are tried first, and the set-only table only when none of
        // them matched.
        if (!StdLibraryConversion.ConvertMember(ref line, expression, ref start, ref end, collectionMembers))
        {
            StdLibraryConversion.ConvertMember(ref line, expression, ref start, ref end, setMembers);
        }
    }

    // LinkedList<T> members (java.util.LinkedList)
    internal static void ConvertLinkedListMember(ref string line, string expression, int start, int end)
    {
        if (!StdLibraryConversion.ConvertMember(ref line, expression, ref start, ref end, collectionMembers))
        {
            StdLibraryConversion.ConvertMember(ref line, expression, ref start, ref end, linkedListMembers);
        }
    }

    // SortedSet<T> members (java.util.TreeSet)
    internal static void ConvertSortedSetMember(ref string line, string expression, int start, int end)
    {
        // Min and Max become TreeSet's first() and last(). Anything else goes on to the HashSet
        // tables.
        if (!StdLibraryConversion.ConvertMember(ref line, expression, ref start, ref end, new string[] { "Min", "first", "Max", "last" }))
        {
            ConvertHashSetMember(ref line, expression, start, end);
        }
    }

    // Stack<T> members (java.util.Stack)
    internal static void ConvertStackMember(ref string line, string expression, int start, int end)
    {
        if (!StdLibraryConversion.ConvertMember(ref line, expression, ref start, ref end, collectionMembers))
        {
            StdLibraryConversion.ConvertMember(ref line, expression, ref start, ref end, stackMembers);
        }
    }

    // IEnumerator<T> members (java.util.Iterator)
    internal static void ConvertEnumeratorMember(ref string line, int end)
    {
        int start = end;
        StdLibraryConversion.ConvertMember(ref line, "", ref start, ref end, new string[] { "MoveNext(0", "hasNext", "Current", "next" });
    }

    // KeyValuePair<K, V> members (java.util.Map.Entry)
    internal static void ConvertKeyValuePairMember(ref string line, string expression, int start, int end)
    {
        StdLibraryConversion.ConvertMember(ref line, expression, ref start, ref end, new string[] { "Key", "getKey", "Value", "getValue|setValue" });
    }

    // Dictionary, SortedDictionary and Hashtable members (java.util.HashMap and TreeMap); the
    // non-generic Hashtable also has Contains(key)
    internal static void ConvertDictionaryMember(ref string line, string expression, bool isHashtable, int start, int end)
    {
        // The extra Contains pair applies only to Hashtable and only when no map member matched,
        // so Contains(key) becomes containsKey(key).
        if (!StdLibraryConversion.ConvertMember(ref line, expression, ref start, ref end, mapMembers) && isHashtable)
        {
            StdLibraryConversion.ConvertMember(ref line, expression, ref start, ref end, new string[] { "Contains(1", "containsKey" });
        }
    }

    // System::Object members (not in a header)
    internal static void ConvertObjectMember(ref string line, bool inHeader, ref int start, ref int end)
    {
        if (!inHeader)
        {
            // The expression passed is the text of the line between start and end. Because start
            // and end are ref, the caller sees the positions after the rewrite.
            StdLibraryConversion.ConvertMember(ref line, line.Substring(start, end - start), ref start, ref end, objectMembers);
        }
    }

    // System::Random members (java.util.Random)
    internal static void ConvertRandomMember(ref string line, int end)
    {
        int start = end;
        StdLibraryConversion.ConvertMember(ref line, "", ref start, ref end, randomMembers);
    }

    // List<T> and ArrayList members (java.util.ArrayList); Remove of an int element is cast so that
    // it does not call remove(index), and ToArray creates an array of the element type
    internal static void ConvertListMember(ref string line, string expression, int start, int end, string templateArguments)
    {
        // For example, " <int> " gives "int". An empty argument list gives an empty element type,
        // and then Remove and ToArray keep the plain Java names.
        string elementType = templateArguments.Trim().TrimStart('<').TrimEnd('>').Trim();
        string wrapperType = Statements.GetWrapperType(elementType);
        // For an int list, Remove(x) gets the (Integer) cast so that Java picks remove(Object) and
        // not remove(int index). ToArray gets the wrapper type when GetWrapperType gives one,
        // otherwise the element type itself.
        string[] elementMembers = {
            "Remove(1", (elementType == "int" || elementType == "Integer") ? "{e}.remove((Integer){0})" : "remove",
            "ToArray(0", (elementType.Length > 0) ? "{e}.toArray(new " + (wrapperType.Length > 0 ? wrapperType : elementType) + "[0])" : "toArray" };
        // The element-specific pairs take precedence over the general list table.
        if (!StdLibraryConversion.ConvertMember(ref line, expression, ref start, ref end, elementMembers))
        {
            StdLibraryConversion.ConvertMember(ref line, expression, ref start, ref end, listMembers);
        }
    }

    // .NET exception types, to the Java exceptions
    internal static void ConvertExceptionTypes(ref string line)
    {
        for (int i = 0; i + 1 < exceptionTypes.Length; i += 2)
        {
            // The System::, System. and bare spellings are tried in that order, so a qualified
            // name loses its prefix along with the type name.
            foreach (string prefix in new string[] { "System::", "System.", "" })
            {
                Constants.ReplaceVariantFromLeftOperand(ref line, prefix + exceptionTypes[i], exceptionTypes[i + 1], true, false, true);
            }
        }
    }

    // Environment, GC and Thread static members
    internal static void ConvertEnvironmentMembers(ref string line)
    {
        ReplaceStatic(ref line, "Environment", "Exit", "System.exit");
        ReplaceStatic(ref line, "Environment", "NewLine", "System.lineSeparator()");
        // currentTimeMillis returns a long, so it is cast to keep the int type of TickCount.
        ReplaceStatic(ref line, "Environment", "TickCount", "(int)System.currentTimeMillis()");
        ReplaceStatic(ref line, "GC", "Collect", "System.gc");
        ReplaceStatic(ref line, "Thread", "Sleep", "Thread.sleep");
    }

    // Math members
    internal static void ConvertMathMembers(ref string line)
    {
        for (int i = 0; i + 1 < mathMethods.Length; i += 2)
        {
            // For example, Math::Max(a, b) becomes Math.max(a, b). PI and E map to the same names,
            // so only their separator and prefix change.
            ReplaceStatic(ref line, "Math", mathMethods[i], "Math." + mathMethods[i + 1]);
        }
    }

    // the static members of the primitive types (after int. etc. became Integer. etc.) and of
    // String that the DotNetToJavaStringHelper class simulates
    internal static void ConvertPrimitiveStaticMembers(ref string line, ref bool usesStringHelper, ref bool converted)
    {
        string original = line;
        for (int i = 0; i + 2 < parseMethods.Length; i += 3)
        {
            string parse = parseMethods[i + 1] + "." + parseMethods[i + 2];
            // Both the .NET name and the wrapper spelling are rewritten: Int32::Parse(s) and
            // Integer.Parse(s) both become Integer.parseInt(s).
            ReplaceStatic(ref line, parseMethods[i], "Parse", parse);
            ReplaceStatic(ref line, parseMethods[i + 1], "Parse", parse);
        }
        for (int i = 0; i + 1 < charMethods.Length; i += 2)
        {
            ReplaceStatic(ref line, "Char", charMethods[i], "Character." + charMethods[i + 1]);
            ReplaceStatic(ref line, "Character", charMethods[i], "Character." + charMethods[i + 1]);
        }
        string helper = JavaTargetHelperClasses.DotNetToJavaStringHelperClassNamePackageQualified + ".";
        // The non-short-circuit | makes both replacements run even when the first one already
        // matched.
        if (ReplaceStatic(ref line, "String", "IsNullOrEmpty", helper + "isNullOrEmpty") | ReplaceStatic(ref line, "String", "Join", helper + "join"))
        {
            usesStringHelper = true;
        }
        // This covers every replacement above, not only the helper calls.
        converted |= line != original;
    }

    // Object members called on any expression
    internal static void ConvertObjectMethodCalls(ref string line)
    {
        Constants.ReplaceVariant(ref line, ".ToString()", ".toString()", true, true, true);
        Constants.ReplaceVariant(ref line, ".Equals(", ".equals(", true, true, true);
        Constants.ReplaceVariant(ref line, ".GetHashCode()", ".hashCode()", true, true, true);
        Constants.ReplaceVariant(ref line, ".GetType()", ".getClass()", true, true, true);
    }

    // String members (System::String)
    internal static void ConvertStringMember(ref string line, string expression, StringBuilder output, ref int start, ref int end, ref bool modified, bool isControlStatement)
    {
        if (StdLibraryConversion.ConvertMember(ref line, expression, ref start, ref end, stringMembers))
        {
            modified = true;
        }
    }

    // Trim, TrimStart and TrimEnd with characters to trim, which the DotNetToJavaStringHelper
    // class simulates (Trim() is Java's trim())
    internal static void ConvertTrimCalls(ref string line, StringBuilder output, ref bool usesStringHelper, bool isControlStatement)
    {
        string helper = JavaTargetHelperClasses.DotNetToJavaStringHelperClassNamePackageQualified + ".";
        foreach (string method in new string[] { "Trim", "TrimStart", "TrimEnd" })
        {
            int position = -1;
            // Each search resumes one character after the last hit, or after the inserted call
            // when a rewrite happened.
            while ((position = Constants.IndexOfVariant(line, "." + method + "(", position + 1, false, true)) > -1)
            {
                // This is the index of the '('. For "x = name.TrimEnd(',');", position is 8 and
                // open is 8 + 1 + 7 = 16.
                int open = position + 1 + method.Length;
                int close = Constants.GetPositionCloseSymbol(line, open, BracketType.Round);
                string target = Constants.CPPGetNameBeforeBinarySymbol(line, position, false).Trim();
                // A call with no closing parenthesis or no target before the dot is left as it is,
                // and the search moves on.
                if (close == -1 || target.Length == 0)
                {
                    continue;
                }
                string arguments = Constants.GetChildOrParentString(line, open, close).Trim();
                if (method == "Trim" && arguments.Length == 0)
                {
                    // Trim() with no arguments keeps its shape and only loses the capital T, so
                    // the line's length does not change.
                    Constants.ReplaceAt(ref line, position + 1, method.Length, "trim");
                    continue;
                }
                // The target text is searched for backward from the dot to find where the
                // replacement must start.
                int targetStart = line.LastIndexOf(target, position);
                // In the example, the target "name" starts at 4, and the 17 characters
                // "name.TrimEnd(',')" become the helper's trimEnd(name, ',').
                string call = helper + char.ToLower(method[0]) + method.Substring(1) + "(" + target + (arguments.Length > 0 ? ", " + arguments : "") + ")";
                Constants.ReplaceAt(ref line, targetStart, 1 + close - targetStart, call);
                // This points at the last character of the new call, so the next search starts
                // right after it.
                position = targetStart + call.Length - 1;
                usesStringHelper = true;
            }
        }
    }

    // String::Empty, and String::Format with its {n} placeholders
    internal static void ConvertStringEmptyAndFormat(ref string line)
    {
        ReplaceStatic(ref line, "String", "Empty", "\"\"");
        // Without a String.Format on the line, no format string needs rewriting.
        if (!ReplaceStatic(ref line, "String", "Format", "String.format"))
        {
            return;
        }
        int position = -1;
        while ((position = Constants.IndexOfVariant(line, "String.format(", position + 1, false, true)) > -1)
        {
            // This is the index of the '(' after String.format. The first non-blank character
            // after it must be a quote, so only a literal format string is rewritten.
            int open = position + "String.format".Length;
            int quote = Constants.GetNextNonWhitespaceCharIndex(line, open + 1);
            int close = (quote > -1 && line[quote] == '"') ? Constants.GetIndexConstantStringEnds(line, quote) : -1;
            if (close > -1)
            {
                // Literal % signs are doubled first, and then each {n} becomes %(n+1)$s. For
                // example, "{0} of {1} 50%" becomes "%1$s of %2$s 50%%". In the other order, the %
                // of the new placeholders would be doubled too.
                string format = Regex.Replace(line.Substring(quote, 1 + close - quote).Replace("%", "%%"), @"\{(\d+)\}", m => "%" + (int.Parse(m.Groups[1].Value) + 1) + "$s");
                Constants.ReplaceAt(ref line, quote, 1 + close - quote, format);
            }
        }
    }

    // ICollection<T> members (java.util.Collection)
    internal static void ConvertCollectionMember(ref string line, string expression, int start, int end)
    {
        StdLibraryConversion.ConvertMember(ref line, expression, ref start, ref end, collectionMembers);
    }

    // Console output and input (input reads from the BufferedReader 'in', declared once), and
    // MessageBox::Show (JOptionPane)
    internal static void ConvertConsoleAndMessageBox(ref string line, ref bool converted, ref bool needsSwing, ref bool usesIo, ref bool readerDeclared, StringBuilder output, List<string> lines, int lineIndex, bool isControlStatement)
    {
        string original = line;
        // WriteLine is replaced before Write, and ReadLine before Read, so the longer name is
        // taken first.
        ReplaceStatic(ref line, "Console", "WriteLine", "System.out.println");
        ReplaceStatic(ref line, "Console", "Write", "System.out.print");
        // The | evaluates both calls. The 'in' reader is set up only if either Read form was
        // replaced.
        if (ReplaceStatic(ref line, "Console", "ReadLine", "in.readLine") | ReplaceStatic(ref line, "Console", "Read", "in.read"))
        {
            Statements.UpdateConsoleInReference(ref line, output, lines, lineIndex, ref readerDeclared, ref usesIo);
        }
        foreach (string show in new string[] { "MessageBox::Show(", "MessageBox.Show(" })
        {
            int position = -1;
            while ((position = Constants.IndexOfVariant(line, show, position + 1, false, true)) > -1)
            {
                // This is the index of the '(' that ends the matched text. The arguments are split
                // only at commas that are not nested.
                int open = position + show.Length - 1;
                int close = Constants.GetPositionCloseSymbol(line, open, BracketType.Round);
                if (close == -1)
                {
                    // Without a closing parenthesis, the remaining matches of this spelling are
                    // not looked at.
                    break;
                }
                string[] arguments = Constants.SplitIgnoringNested(Constants.GetChildOrParentString(line, open, close), ',');
                string call = "JOptionPane.showMessageDialog(null, " + arguments[0].Trim();
                // One argument gives showMessageDialog(null, text). Two add the caption and
                // INFORMATION_MESSAGE. A third or later argument is not carried over.
                call += (arguments.Length > 1) ? ", " + arguments[1].Trim() + ", JOptionPane.INFORMATION_MESSAGE)" : ")";
                Constants.ReplaceAt(ref line, position, 1 + close - position, call);
                needsSwing = true;
            }
        }
        converted |= line != original;
    }

    // the System value types, String and Object, to the Java types
    internal static void ConvertSystemTypeNames(ref string line)
    {
        for (int i = 0; i + 1 < systemTypes.Length; i += 2)
        {
            Constants.ReplaceVariantFromLeftOperand(ref line, "System::" + systemTypes[i], systemTypes[i + 1], true, false, true);
            Constants.ReplaceVariantFromLeftOperand(ref line, "System." + systemTypes[i], systemTypes[i + 1], true, false, true);
            // The bare name is replaced only for the Int, UInt and Single families. Bare names
            // such as Double, Boolean, Byte and String are left as written; these are also Java
            // class names.
            if (systemTypes[i].StartsWith("Int") || systemTypes[i].StartsWith("UInt") || systemTypes[i] == "Single")
            {
                Constants.ReplaceVariantFromLeftOperand(ref line, systemTypes[i], systemTypes[i + 1], true, false, true);
            }
        }
    }

    // Type::Member or Type.Member (also System-qualified), to its Java replacement
    private static bool ReplaceStatic(ref string line, string typeName, string member, string replacement)
    {
        string original = line;
        // For each separator, the System-qualified form is replaced before the bare one, so
        // System::Math::Abs becomes Math.abs and not System::Math.abs.
        foreach (string separator in new string[] { "::", "." })
        {
            Constants.ReplaceVariantFromLeftOperand(ref line, "System" + separator + typeName + separator + member, replacement, true, false, true);
            Constants.ReplaceVariantFromLeftOperand(ref line, typeName + separator + member, replacement, true, false, true);
        }
        // The method reports whether any of the four spellings was replaced, by comparing against
        // the line on entry.
        return line != original;
    }
}
