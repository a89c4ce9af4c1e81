/*
 * Static conversion routines that rewrite one C++ source line in place through ref string
 * parameters. The per-container entry points hand the receiver expression to ConvertContainer,
 * which tries an iterator for-loop header, an indexer, an end() comparison and a find/end test,
 * and otherwise falls back to the table-driven ConvertMember. The member tables are flat arrays of
 * alternating key and replacement strings that ConvertMember reads two at a time. The ref start
 * and end indexes bracket the receiver expression in the line and are moved after each rewrite, so
 * the caller can keep tracking it. ConvertStreamAndCFunctions works on a whole statement instead:
 * it may insert lines into the shared list and it sets ref usage flags telling the caller which
 * helper classes and console reader the output needs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using cpptojavaport;

// Converts the uses of the C++ standard library to Java: the member calls on variables of the
// STL containers (std::vector, std::list, std::queue, std::stack, std::map, std::set - named
// ClassicVector etc. while converting), their iterators, std::string and std::exception, the
// iostream statements, and the C library functions that the helper classes simulate.
internal static class StdLibraryConversion
{
    /// <summary>
    /// Example: v.back() becomes v.get(v.size() - 1). The erase and insert entries use {i0}, so
    /// v.erase(v.begin() + 2) becomes v.remove(2); an iterator argument of any other form leaves
    /// the call unconverted.
    /// </summary>
    private static readonly string[] vectorMembers = {
        "push_back(1", "add", "pop_back(0", "{e}.remove({e}.size() - 1)", "size(0", "size", "empty(0", "isEmpty",
        "clear(0", "clear", "at(1", "get", "front(0", "{e}.get(0)", "back(0", "{e}.get({e}.size() - 1)",
        "begin(0", "iterator", "reserve(1", "ensureCapacity", "insert(2", "{e}.add({i0}, {1})", "erase(1", "{e}.remove({i0})" };
    /// <summary>
    /// The sort and reverse entries replace the receiver and the call with a static Collections
    /// call, so the whole expression is rewritten, not just the member name.
    /// </summary>
    private static readonly string[] listMembers = {
        "push_back(1", "add", "push_front(1", "addFirst", "pop_back(0", "removeLast", "pop_front(0", "removeFirst",
        "front(0", "getFirst", "back(0", "getLast", "size(0", "size", "empty(0", "isEmpty", "clear(0", "clear",
        "begin(0", "iterator", "sort(0", "java.util.Collections.sort({e})", "reverse(0", "java.util.Collections.reverse({e})" };
    /// <summary>
    /// A queue maps onto LinkedList methods, so pop becomes remove, which takes the head element,
    /// and back becomes getLast.
    /// </summary>
    private static readonly string[] queueMembers = {
        "push(1", "add", "pop(0", "remove", "front(0", "peek", "back(0", "getLast", "size(0", "size", "empty(0", "isEmpty" };
    private static readonly string[] stackMembers = {
        "push(1", "push", "pop(0", "pop", "top(0", "peek", "size(0", "size", "empty(0", "isEmpty" };
    /// <summary>
    /// C++ count returns a number, so the boolean contains is wrapped in a conditional yielding 1
    /// or 0, which keeps comparisons such as s.count(x) &gt; 0 valid.
    /// </summary>
    private static readonly string[] setMembers = {
        "insert(1", "add", "erase(1", "remove", "count(1", "({e}.contains({0}) ? 1 : 0)", "size(0", "size",
        "empty(0", "isEmpty", "clear(0", "clear", "begin(0", "iterator" };
    /// <summary>
    /// insert uses {p}: m.insert(std::make_pair(k, v)) and m.insert({k, v}) both become m.put(k,
    /// v).
    /// </summary>
    private static readonly string[] mapMembers = {
        "insert(1", "{e}.put({p})", "erase(1", "remove", "count(1", "({e}.containsKey({0}) ? 1 : 0)", "size(0", "size",
        "empty(0", "isEmpty", "clear(0", "clear", "at(1", "get", "begin(0", "entrySet().iterator" };
    /// <summary>
    /// c_str and data map to {e}, so s.c_str() becomes just s. Entries with a leading '=' produce
    /// an assignment and therefore apply only when the call is the whole statement: s.append(t);
    /// becomes s += t; with the original semicolon kept.
    /// </summary>
    private static readonly string[] stringMembers = {
        "c_str(0", "{e}", "data(0", "{e}", "length(0", "length", "size(0", "length", "empty(0", "isEmpty",
        "substr(", "substring", "find(", "indexOf", "rfind(", "lastIndexOf", "at(1", "charAt", "compare(1", "compareTo",
        "=append(1", "{e} += {0}", "=push_back(1", "{e} += {0}", "=clear(0", "{e} = \"\"" };
    /// <summary>
    /// ConvertContainerTypeNames replaces each of these spellings with -1, the value Java's indexOf
    /// returns when nothing is found.
    /// </summary>
    private static readonly string[] nposNames = { "std::string::npos", "string::npos", "String::npos", "String.npos" };

    // C++ iostream and C library statements: cout/cerr, cin, getline(cin, ...), the rand family
    // (RandomNumbers helper) and the C string functions simulated by the StringFunctions helper.
    // A stream statement with several parts is split into one statement per part (inserted after
    // the line, which is then consumed), unless it is the body of a control statement.
    internal static void ConvertStreamAndCFunctions(ref string line, StringBuilder output, List<string> lines, int lineIndex, Stack<HeaderTokenizer> blocks, bool blockMayClose, bool staticMemberDeclared, ref int insertIndex, ref bool usesConsoleIn, ref bool usesStringFunctions, ref bool usesRandomNumbers, out bool lineConsumed)
    {
        // Set to true only on the path that splits the statement into inserted lines.
        lineConsumed = false;
        string random = HelperClasses.RandomNumberClassNamePackageQualified + ".";
        string strings = HelperClasses.StringFunctionsClassNamePackageQualified + ".";
        // The non-short-circuit | makes every ReplaceFunction call run even after one has already
        // matched; with || the remaining functions on the line would be skipped.
        usesRandomNumbers |= ReplaceFunction(ref line, "rand", random + "nextNumber", 0) | ReplaceFunction(ref line, "random", random + "nextNumber", 1)
            | ReplaceFunction(ref line, "srand", random + "seed", 1) | ReplaceFunction(ref line, "randomize", random + "seed", 0);
        usesStringFunctions |= ReplaceFunction(ref line, "strchr", strings + "strChr", 2) | ReplaceFunction(ref line, "wcschr", strings + "strChr", 2)
            | ReplaceFunction(ref line, "strrchr", strings + "strRChr", 2) | ReplaceFunction(ref line, "wcsrchr", strings + "strRChr", 2)
            | ReplaceFunction(ref line, "strstr", strings + "strStr", 2) | ReplaceFunction(ref line, "wcsstr", strings + "strStr", 2)
            | ReplaceFunction(ref line, "strtok", strings + "strTok", 2) | ReplaceFunction(ref line, "wcstok", strings + "strTok", 2)
            | ReplaceFunction(ref line, "isxdigit", strings + "isXDigit", 1) | ReplaceFunction(ref line, "iswxdigit", strings + "isXDigit", 1);

        // The indentation is kept so that every rebuilt or inserted statement lines up with the
        // original.
        string indent = Constants.GetWhitespaceAtStartOfString(line);
        string statement = line.Trim();
        // Only a statement complete on this line is handled; the semicolon is then stripped so the
        // regex anchors below end at the last operand.
        if (!statement.EndsWith(";"))
        {
            return;
        }
        statement = statement.Substring(0, statement.Length - 1).Trim();
        // Group 3 is the target: getline(std::cin, name) becomes name = in.readLine(); and the
        // console reader is flagged as used.
        Match getline = Regex.Match(statement, @"^(std::)?getline\s*\(\s*(std::)?cin\s*,\s*(.+)\)$");
        if (getline.Success)
        {
            line = indent + getline.Groups[3].Value.Trim() + " = in.readLine();";
            usesConsoleIn = true;
            return;
        }
        Match stream = Regex.Match(statement, @"^(std::)?(cout|cerr|cin)\s*(<<|>>)");
        if (!stream.Success)
        {
            return;
        }
        string streamName = stream.Groups[2].Value;
        string op = stream.Groups[3].Value;
        // The text starts at the operator itself, so the split yields an empty first part: "cout
        // << a << endl" gives "<< a << endl" and parts "", "a", "endl".
        List<string> parts = SplitStream(statement.Substring(stream.Length - op.Length), op);
        // Gives up when the split failed on an unterminated literal, nothing follows the operator,
        // or the operator does not fit the stream (cin needs >>, cout and cerr need <<).
        if (parts == null || parts.Count < 2 || parts[0].Length > 0 || (op == ">>") != (streamName == "cin"))
        {
            return;
        }
        // one unit for each output statement: an operand with the endl that follows it, or an input target
        List<string> units = new List<string>();
        for (int i = 1; i < parts.Count; i++)
        {
            // Seeding last with "endl" keeps a leading endl a unit of its own. Trace of cout << a
            // << endl << endl << b: "a" is added, the first endl joins it as "a << endl", the
            // second endl is added alone because the last unit already ends with endl, then "b":
            // three units.
            string last = (units.Count > 0) ? units[units.Count - 1] : "endl";
            if ((parts[i] == "endl" || parts[i] == "std::endl") && last != "endl" && last != "std::endl" && !last.EndsWith(" << endl"))
            {
                units[units.Count - 1] += " << endl";
            }
            else
            {
                units.Add(parts[i]);
            }
        }
        // insertIndex is advanced before each insert, so the units stay in order and the caller's
        // position ends after the last of them. No lines are inserted when a block may close at
        // this line.
        if (units.Count > 1 && !(blockMayClose && blocks.Count > 0) && !LineAnalysis.PreviousLineIsControlStatement(lines, lineIndex, out _))
        {
            foreach (string unit in units)
            {
                insertIndex = insertIndex + 1;
                // stream.Value minus the operator keeps the stream name with any std:: prefix, so
                // each inserted line reads like std::cout << a << endl;.
                lines.Insert(insertIndex, indent + stream.Value.Substring(0, stream.Length - op.Length).Trim() + " " + op + " " + unit + ";");
            }
            lineConsumed = true;
            return;
        }
        List<string> statements = new List<string>();
        foreach (string unit in units)
        {
            if (streamName == "cin")
            {
                // The target is assigned a value parsed from a console line according to its type.
                statements.Add(unit + " = " + ReadExpression(unit) + ";");
                usesConsoleIn = true;
            }
            else
            {
                string printer = (streamName == "cerr") ? "System.err" : "System.out";
                // A lone endl only ends the line; an operand followed by endl uses println so the
                // pair stays one call.
                if (unit == "endl" || unit == "std::endl")
                {
                    statements.Add(printer + ".println();");
                }
                else if (unit.EndsWith(" << endl"))
                {
                    statements.Add(printer + ".println(" + unit.Substring(0, unit.Length - " << endl".Length) + ");");
                }
                else
                {
                    statements.Add(printer + ".print(" + unit + ");");
                }
            }
        }
        // Several statements stay on one line inside braces, so the line is still a single
        // statement, for example as the body of an if without braces: { System.out.print(a);
        // System.out.print(b); }.
        line = indent + (statements.Count == 1 ? statements[0] : "{ " + string.Join(" ", statements) + " }");
    }

    // notes the C++ standard library usage that is left unconverted on the line
    internal static void WarnUnconvertedStdUsage(string line)
    {
        // Any one match triggers the same single warning; the line itself is not changed.
        if (Constants.IndexOfVariant(line, "std::", 0, true, true) > -1 || Constants.IndexOfVariant(line, ".begin()", 0, true, true) > -1 || Constants.IndexOfVariant(line, ".end()", 0, true, true) > -1 || Constants.IndexOfVariant(line, ".rbegin()", 0, true, true) > -1 || Constants.IndexOfVariant(line, ".rend()", 0, true, true) > -1)
        {
            WarningHelper.AddWarning(CommentKind.ToDo, "The following C++ standard library usage was not converted to Java:");
        }
    }

    // std::string members; erase is left for the array pointer substring conversion that follows
    internal static void ConvertStdStringMember(ref string line, string expression, ref int start, ref int end)
    {
        // The expression given by the caller, not the text between start and end, is what {e}
        // becomes.
        ConvertMember(ref line, expression, ref start, ref end, stringMembers);
    }

    // std::queue, converted to java.util.LinkedList
    internal static void ConvertStdQueueMember(ref string line, ref int start, ref int end)
    {
        ConvertMember(ref line, line.Substring(start, end - start), ref start, ref end, queueMembers);
    }

    // std::stack, converted to java.util.Stack
    internal static void ConvertStdStackMember(ref string line, ref int start, ref int end)
    {
        ConvertMember(ref line, line.Substring(start, end - start), ref start, ref end, stackMembers);
    }

    // std::exception, converted to RuntimeException
    internal static void ConvertStdExceptionMember(ref string line, int end)
    {
        // Only the member name is replaced; end is the index just after the receiver expression.
        ReplacementHelper.ReplaceMethodAfter(ref line, end, "what", "getMessage", 0);
    }

    // std::list, converted to java.util.LinkedList
    internal static void ConvertStdListMember(ref string line, ref int start, ref int end)
    {
        // No template arguments are passed, so an iterator loop gets its element type from the
        // iterator declaration; lists get no find test and no indexer conversion.
        ConvertContainer(ref line, line.Substring(start, end - start), "", false, ref start, ref end, listMembers, null, null);
    }

    // std::set, converted to java.util.TreeSet
    internal static void ConvertStdSetMember(ref string line, string expression, string templateArguments, ref int start, ref int end)
    {
        // A find compared with end becomes contains; there is no indexer setter, so s[...] is not
        // converted.
        ConvertContainer(ref line, expression, templateArguments, false, ref start, ref end, setMembers, "contains", null);
    }

    // std::map, converted to java.util.TreeMap
    internal static void ConvertStdMapMember(ref string line, string expression, string templateArguments, ref int start, ref int end)
    {
        // An indexer becomes get or put, a find test becomes containsKey, and an iterator loop
        // runs over Map.Entry elements.
        ConvertContainer(ref line, expression, templateArguments, true, ref start, ref end, mapMembers, "containsKey", "put");
    }

    // std::vector, converted to java.util.ArrayList
    internal static void ConvertStdVectorMember(ref string line, string expression, string templateArguments, ref int start, ref int end)
    {
        // Indexing a vector becomes get when read and set when assigned, through ReplaceIndexer.
        ConvertContainer(ref line, expression, templateArguments, false, ref start, ref end, vectorMembers, null, "set");
    }

    // STL iterators (and template type parameters, which are used as iterators): the iterator loop
    // is converted to a for-each loop over the elements, so '*it' is the element itself and the
    // map iterator's 'first' and 'second' are the entry's key and value
    internal static void ConvertIteratorUse(ref string line, string name, bool isTypeParameter, bool isTemplateArgument, bool isMapIterator, ref int start, ref int end)
    {
        // Walks left over spaces from the name to find a possible dereference star.
        int star = start - 1;
        while (star > 0 && line[star] == ' ')
        {
            star--;
        }
        if (star >= 0 && line[star] == '*')
        {
            char before = Constants.GetPreviousNonWhitespaceChar(line, star - 1);
            // A star after a name, digit, ')' or ']' is multiplication, as in a * it, and is left
            // alone.
            if (!char.IsLetterOrDigit(before) && before != '_' && before != ')' && before != ']')
            {
                line = line.Remove(star, start - star);
                // Removing the star and spaces shifts the name left, so start and end are moved by
                // the same amount to keep bracketing it.
                end -= start - star;
                start = star;
                // (*it).first  ->  it.first
                char beforeParenthesis = (start > 1) ? Constants.GetPreviousNonWhitespaceChar(line, start - 2) : '\0';
                // Trace: "(*it).first" becomes "(it).first" with start 1 and end 3, then
                // "it.first" with start 0 and end 2. The check on the character before '(' keeps a
                // call or cast such as f(*it).x from losing its parentheses.
                if (start > 0 && line[start - 1] == '(' && end + 1 < line.Length && line[end] == ')' && line[end + 1] == '.' && !char.IsLetterOrDigit(beforeParenthesis) && beforeParenthesis != '_' && beforeParenthesis != ')' && beforeParenthesis != ']' && beforeParenthesis != '>')
                {
                    line = line.Remove(end, 1).Remove(start - 1, 1);
                    start--;
                    end--;
                }
            }
        }
        // Non-map iterators and type parameters only lose the dereference; the first/second
        // rewrite applies to map iterators alone.
        if (isTypeParameter || isTemplateArgument || !isMapIterator)
        {
            return;
        }
        // it->first is turned into it.first so both forms reach the same property replacement.
        if (line.Substring(end).StartsWith("->"))
        {
            Constants.ReplaceAt(ref line, end, 2, ".");
        }
        if (Constants.StringStartsWithIgnoringCase(line.Substring(end), ".first", false, true))
        {
            // first gets no setter because a Java Map.Entry key cannot be changed, while second
            // gets setValue.
            ReplacementHelper.ReplaceProperty(ref line, "first", "", "getKey", end + 1);
        }
        else if (Constants.StringStartsWithIgnoringCase(line.Substring(end), ".second", false, true))
        {
            ReplacementHelper.ReplaceProperty(ref line, "second", "setValue", "getValue", end + 1);
        }
    }

    // the container and iterator type names used while converting, to the Java collection types,
    // and std::string::npos (not found), to -1
    internal static void ConvertContainerTypeNames(ref string line)
    {
        // npos spellings are replaced before the type names are touched.
        foreach (string npos in nposNames)
        {
            Constants.ReplaceVariant(ref line, npos, "-1", true, false, true);
        }
        int position = -1;
        // A map iterator needs one more closing bracket: ClassicMapIterator<K, V> becomes
        // java.util.Iterator<java.util.Map.Entry<K, V>>.
        while ((position = Constants.IndexOfVariant(line, "ClassicMapIterator<", position + 1, false, true)) > -1)
        {
            int close = Constants.GetIndexCloseAngleBracket(line, position + "ClassicMapIterator".Length);
            if (close > -1)
            {
                // The '>' is inserted before the prefix is replaced, because close was found in
                // the unchanged text and replacing the prefix first would shift it.
                line = line.Insert(close, ">");
                Constants.ReplaceAt(ref line, position, "ClassicMapIterator<".Length, "java.util.Iterator<java.util.Map.Entry<");
            }
        }
        // These iterators wrap their type argument directly, so renaming the prefix is enough.
        foreach (string iterator in new string[] { "ClassicVectorIterator<", "ClassicLinkedListIterator<", "ClassicSetIterator<", "ClassicQueueIterator<", "ClassicStackIterator<" })
        {
            Constants.ReplaceVariant(ref line, iterator, "java.util.Iterator<", true, false, true);
        }
        Constants.ReplaceVariant(ref line, "ClassicVector<", "java.util.ArrayList<", true, false, true);
        Constants.ReplaceVariant(ref line, "ClassicLinkedList<", "java.util.LinkedList<", true, false, true);
        // Both std::queue and std::list become LinkedList.
        Constants.ReplaceVariant(ref line, "ClassicQueue<", "java.util.LinkedList<", true, false, true);
        Constants.ReplaceVariant(ref line, "ClassicStack<", "java.util.Stack<", true, false, true);
        Constants.ReplaceVariant(ref line, "ClassicMap<", "java.util.TreeMap<", true, false, true);
        Constants.ReplaceVariant(ref line, "ClassicSet<", "java.util.TreeSet<", true, false, true);
    }

    // the Windows message boxes (MessageBox, AfxMessageBox), to Swing's JOptionPane
    internal static void ConvertMessageBoxCalls(ref string line, out bool needsSwing)
    {
        needsSwing = false;
        foreach (string function in new string[] { "MessageBox", "AfxMessageBox" })
        {
            int position = -1;
            while ((position = Constants.IndexOfVariantFromLeftOperand(line, function + "(", position + 1, false, true)) > -1)
            {
                // The search text includes '(', so open is the index of that parenthesis.
                int open = position + function.Length;
                int close = Constants.GetPositionCloseSymbol(line, open, BracketType.Round);
                if (close == -1)
                {
                    // An unbalanced call stops the search for this function name.
                    break;
                }
                string[] arguments = Constants.SplitIgnoringNested(Constants.GetChildOrParentString(line, open, close), ',');
                string call;
                if (function == "MessageBox" && arguments.Length == 4)
                {
                    // For the four-argument form the text and caption arguments are kept and the
                    // first and last are dropped; the dialog is always an information message. Any
                    // other argument count is left unchanged.
                    call = "JOptionPane.showMessageDialog(null, " + arguments[1].Trim() + ", " + arguments[2].Trim() + ", JOptionPane.INFORMATION_MESSAGE)";
                }
                else if (function == "AfxMessageBox")
                {
                    // Only the first argument, the message text, is passed on.
                    call = "JOptionPane.showMessageDialog(null, " + arguments[0].Trim() + ")";
                }
                else
                {
                    continue;
                }
                // Replaces everything from the function name through the closing parenthesis.
                Constants.ReplaceAt(ref line, position, 1 + close - position, call);
                needsSwing = true;
            }
        }
    }

    // Converts the member that follows the expression (line[end] == '.') with the table of
    // pairs (C++ member, Java form). The C++ member is "name" for a property, "name(" for a call
    // with any arguments and "name(N" for a call with N arguments; a leading '=' restricts the
    // entry to a call that is the whole statement. The Java form of a property is "getter" or
    // "getter|setter"; of a call, a plain name renames the member, and otherwise it replaces the
    // expression and the call, with {e} the expression, {a} the arguments, {0}, {1}... each
    // argument, {p} the arguments of a pair argument and {i0} the index of an iterator argument.
    // Shared with DotNetLibraryConversion.
    internal static bool ConvertMember(ref string line, string expression, ref int start, ref int end, string[] table)
    {
        // The member must follow the expression directly with a dot.
        if (end >= line.Length || line[end] != '.')
        {
            return false;
        }
        string member = Constants.GetVariableNameAtStart(line.Substring(end + 1));
        int open = end + 1 + member.Length;
        // Requires the name to begin immediately after the dot.
        if (member.Length == 0 || line.Substring(end + 1, member.Length) != member)
        {
            return false;
        }
        // A call only when '(' immediately follows the name.
        bool isCall = open < line.Length && line[open] == '(';
        int close = isCall ? Constants.GetPositionCloseSymbol(line, open, BracketType.Round) : -1;
        string argumentText = (close > -1) ? Constants.GetChildOrParentString(line, open, close).Trim() : "";
        // Empty argument text gives zero arguments, so size() matches the "size(0" key.
        string[] arguments = (argumentText.Length == 0) ? new string[0] : Constants.SplitIgnoringNested(argumentText, ',');
        // A statement means the expression begins the line and only ';' follows the call's closing
        // parenthesis.
        bool isStatement = start == 0 || line.Substring(0, start).Trim().Length == 0;
        isStatement = isStatement && close > -1 && line.Substring(close + 1).Trim() == ";";
        // Steps over the key/replacement pairs; the first matching entry wins.
        for (int i = 0; i + 1 < table.Length; i += 2)
        {
            string key = table[i];
            if (key.StartsWith("="))
            {
                if (!isStatement)
                {
                    continue;
                }
                key = key.Substring(1);
            }
            // An exact name match is only a property entry; a call never matches one, so the
            // search continues.
            if (key == member)
            {
                if (!isCall)
                {
                    string[] accessors = table[i + 1].Split('|');
                    ReplacementHelper.ReplaceProperty(ref line, member, (accessors.Length > 1) ? accessors[1] : "", accessors[0], end + 1);
                    return true;
                }
                continue;
            }
            // "name(" matches any argument count, and "name(N" only N arguments: "find(" accepts
            // s.find(x, 3), while "at(1" needs exactly one.
            if (close == -1 || !key.StartsWith(member + "(") || (key.Length > member.Length + 1 && key.Substring(member.Length + 1) != arguments.Length.ToString()))
            {
                continue;
            }
            string java = table[i + 1];
            // A plain name only renames the member and leaves the receiver and arguments as
            // written.
            if (java.IndexOf('{') == -1)
            {
                Constants.ReplaceAt(ref line, end + 1, member.Length, java);
                return true;
            }
            if (java.Contains("{i0}"))
            {
                string index = IteratorIndex(expression, arguments[0].Trim());
                if (index == null)
                {
                    // An iterator argument that IteratorIndex cannot read leaves the line
                    // unchanged and reports no conversion.
                    return false;
                }
                java = java.Replace("{i0}", index);
            }
            if (java.Contains("{p}"))
            {
                string pair = arguments[0].Trim();
                int pairOpen = pair.IndexOfAny(new char[] { '(', '{' });
                // The pair argument must be a call or brace list; its inner text is used, so {k,
                // v} gives k, v.
                if (pairOpen == -1 || (pair[pairOpen] == '(' ? !pair.EndsWith(")") : !pair.EndsWith("}")))
                {
                    return false;
                }
                java = java.Replace("{p}", pair.Substring(pairOpen + 1, pair.Length - pairOpen - 2).Trim());
            }
            for (int argument = 0; argument < arguments.Length; argument++)
            {
                java = java.Replace("{" + argument + "}", arguments[argument].Trim());
            }
            java = java.Replace("{a}", argumentText).Replace("{e}", expression);
            // The replacement covers the receiver expression through the call's closing
            // parenthesis.
            Constants.ReplaceAt(ref line, start, 1 + close - start, java);
            // Relocates the receiver inside the replacement so start and end still bracket it: for
            // the set count entry, {e} sits at offset 1 after the opening parenthesis.
            int offset = (expression.Length > 0) ? java.IndexOf(expression) : -1;
            if (offset > -1)
            {
                start += offset;
                end = start + expression.Length;
            }
            else
            {
                // Without the receiver in the replacement, the range collapses to an empty one at
                // start.
                end = start;
            }
            return true;
        }
        return false;
    }

    private static void ConvertContainer(ref string line, string expression, string templateArguments, bool isMap, ref int start, ref int end, string[] members, string findMember, string indexerSetter)
    {
        // The loop header is tried first because it consumes the begin() and end() calls that
        // later steps would otherwise match separately.
        if (ConvertIteratorLoop(ref line, expression, templateArguments, isMap, ref start, ref end))
        {
            return;
        }
        string after = line.Substring(end);
        // Only containers given a setter name (map and vector) get their indexer converted.
        if (indexerSetter != null && after.TrimStart().StartsWith("["))
        {
            ReplacementHelper.ReplaceIndexer(ref line, end, 1, "get", indexerSetter);
            return;
        }
        // it != c.end()  ->  it.hasNext()
        Match comparison = Regex.Match(line.Substring(0, start), @"(\w+)\s*(!=|==)\s*$");
        if (comparison.Success && after.StartsWith(".end()"))
        {
            // "==" gives the negated test; the replaced range runs from the iterator name through
            // ".end()", so "it != v.end()" becomes "it.hasNext()".
            string test = (comparison.Groups[2].Value == "==" ? "!" : "") + comparison.Groups[1].Value + ".hasNext()";
            Constants.ReplaceAt(ref line, comparison.Index, end + ".end()".Length - comparison.Index, test);
            start = comparison.Index;
            end = start;
            return;
        }
        // c.find(x) != c.end()  ->  c.contains(x)
        Match find = Regex.Match(after, @"^\.find\(");
        if (findMember != null && find.Success)
        {
            // find.Length - 1 is the index of the opening parenthesis of the find call.
            int close = Constants.GetPositionCloseSymbol(line, end + find.Length - 1, BracketType.Round);
            // The end() call must be on the same expression; Match.Empty counts as no match when
            // the find call is unbalanced.
            Match endTest = (close > -1) ? Regex.Match(line.Substring(close + 1), @"^\s*(!=|==)\s*" + Regex.Escape(expression) + @"\.end\(\)") : Match.Empty;
            if (endTest.Success)
            {
                string argument = Constants.GetChildOrParentString(line, end + find.Length - 1, close).Trim();
                string test = (endTest.Groups[1].Value == "==" ? "!" : "") + expression + "." + findMember + "(" + argument + ")";
                // "m.find(k) != m.end()" becomes "m.containsKey(k)", and the == form becomes
                // "!m.containsKey(k)".
                Constants.ReplaceAt(ref line, start, close + 1 + endTest.Length - start, test);
                start += test.IndexOf(expression);
                end = start + expression.Length;
                return;
            }
        }
        ConvertMember(ref line, expression, ref start, ref end, members);
    }

    // for (X it = c.begin(); it != c.end(); ++it)  ->  for (T it : c)   (c.entrySet() for a map)
    private static bool ConvertIteratorLoop(ref string line, string expression, string templateArguments, bool isMap, ref int start, ref int end)
    {
        string e = Regex.Escape(expression);
        // Group 1 is the indentation, group 2 the iterator type, group 3 its name; the \3
        // backreferences require the same iterator in the test and the increment, which may be
        // prefix or postfix.
        Match loop = Regex.Match(line, @"^(\s*)for\s*\(\s*(.+?)\s+(\w+)\s*=\s*" + e + @"\.begin\(\)\s*;\s*\3\s*!=\s*" + e + @"\.end\(\)\s*;\s*(\+\+\s*\3|\3\s*\+\+)\s*\)");
        // Rewrites only when the expression being converted lies inside the matched header, not
        // later on the line.
        if (!loop.Success || start >= loop.Length)
        {
            return false;
        }
        // Template arguments may arrive with their angle brackets, as in "<int>", which are
        // stripped.
        string elementType = templateArguments.Trim();
        if (elementType.StartsWith("<") && elementType.EndsWith(">"))
        {
            elementType = elementType.Substring(1, elementType.Length - 2).Trim();
        }
        if (elementType.Length == 0)
        {
            // Falls back to the iterator's declared type: "std::vector<int>::iterator" yields
            // "int".
            string declaration = loop.Groups[2].Value;
            int open = declaration.IndexOf('<');
            int close = (open > -1) ? Constants.GetIndexCloseAngleBracket(declaration, open) : -1;
            if (close == -1)
            {
                return false;
            }
            elementType = declaration.Substring(open + 1, close - open - 1).Trim();
        }
        if (isMap)
        {
            elementType = "java.util.Map.Entry<" + elementType + ">";
        }
        string header = loop.Groups[1].Value + "for (" + elementType + " " + loop.Groups[3].Value + " : ";
        // Example with template arguments "<K, V>": "for (std::map<K, V>::iterator it = m.begin();
        // it != m.end(); ++it)" becomes "for (java.util.Map.Entry<K, V> it : m.entrySet())",
        // keeping any text after the header.
        Constants.ReplaceAt(ref line, 0, loop.Length, header + expression + (isMap ? ".entrySet()" : "") + ")");
        // The expression now starts right after the header, so start and end are moved to it.
        start = header.Length;
        end = start + expression.Length;
        return true;
    }

    // the index of an iterator argument: c.begin() + i  ->  i
    private static string IteratorIndex(string expression, string argument)
    {
        // Spaces are removed only for comparison; returned indexes come from the original
        // argument. "v.begin() + 2" gives "2", "v.end() - 1" gives "v.size() - 1"; other forms
        // give null.
        string compact = argument.Replace(" ", "");
        string begin = expression.Replace(" ", "") + ".begin()";
        string endCall = expression.Replace(" ", "") + ".end()";
        if (compact == begin)
        {
            return "0";
        }
        if (compact.StartsWith(begin + "+"))
        {
            return argument.Substring(argument.IndexOf('+') + 1).Trim();
        }
        if (compact == endCall)
        {
            return expression + ".size()";
        }
        if (compact.StartsWith(endCall + "-"))
        {
            return expression + ".size() - " + argument.Substring(argument.LastIndexOf(".end()") + ".end()".Length).Trim().TrimStart('-').Trim();
        }
        return null;
    }

    // the helper-class forms of C library functions (also with the std:: qualifier)
    private static bool ReplaceFunction(ref string line, string function, string replacement, int argumentCount)
    {
        // Stripping std:: first lets qualified calls match the plain name; the result of
        // ReplaceMethodName is OR-ed into the caller's usage flag.
        Constants.ReplaceVariant(ref line, "std::" + function + "(", function + "(", true, false, true);
        return ReplacementHelper.ReplaceMethodName(ref line, function, replacement, argumentCount);
    }

    // the parts of a stream statement between the top-level << (or >>) operators
    private static List<string> SplitStream(string text, string op)
    {
        List<string> parts = new List<string>();
        int depth = 0;
        int begin = 0;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            // String and char literals are skipped whole, so an operator inside quotes does not
            // split the statement.
            if (c == '"')
            {
                i = Constants.GetIndexConstantStringEnds(text, i);
            }
            else if (c == '\'')
            {
                i = Constants.GetIndexConstantCharEnds(text, i);
            }
            else if (c == '(' || c == '[' || c == '{')
            {
                // Depth tracking keeps an operator inside brackets, as in cout << (x << 2), in one
                // part.
                depth++;
            }
            else if (c == ')' || c == ']' || c == '}')
            {
                depth--;
            }
            else if (depth == 0 && string.CompareOrdinal(text, i, op, 0, op.Length) == 0)
            {
                parts.Add(text.Substring(begin, i - begin).Trim());
                // Moves past the rest of the operator so the next part starts after it.
                i += op.Length - 1;
                begin = i + 1;
            }
            // A negative index from a literal scanner ends the split with null, which the caller
            // treats as not convertible.
            if (i < 0)
            {
                return null;
            }
        }
        // The text after the last operator is the final part.
        parts.Add(text.Substring(begin).Trim());
        return parts;
    }

    // the Java expression that reads a value of the target's type from the console reader 'in'
    private static string ReadExpression(string target)
    {
        // Unsigned types parse with the signed Java type of the same size, char takes the first
        // character of the line, and any unrecognized type gets the line string unparsed.
        switch (DataTypeHelper.GetDataType(DataTypeHelper.GetExpressionTypeName(target)))
        {
            case DataType.Int:
            case DataType.UnsignedInt:
                return "Integer.parseInt(in.readLine())";
            case DataType.Short:
            case DataType.UnsignedShort:
                return "Short.parseShort(in.readLine())";
            case DataType.Long:
            case DataType.UnsignedLong:
                return "Long.parseLong(in.readLine())";
            case DataType.Byte:
            case DataType.SByte:
                return "Byte.parseByte(in.readLine())";
            case DataType.Double:
                return "Double.parseDouble(in.readLine())";
            case DataType.Float:
                return "Float.parseFloat(in.readLine())";
            case DataType.Boolean:
                return "Boolean.parseBoolean(in.readLine())";
            case DataType.Char:
                return "in.readLine().charAt(0)";
            default:
                return "in.readLine()";
        }
    }
}
