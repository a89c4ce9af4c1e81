/*
 * Converts C++ snippets to Java through the shared main window's snippet pane and checks the
 * output for specific constructs: classes, macros, literals, casts, properties and library calls.
 * ConvertSnippet sets the source pane, runs MDriverFuncs.ConvertFile and reads the target pane, so
 * results depend on the window MainWindow builds and on the current options. Tests that could loop
 * forever run on a task with a 30-second wait, and tests that expect message boxes go through
 * MainWindow.ClosingDialogs. The last tests call the text helpers in Constants directly, and one
 * checks that string encryption depends on its password.
 */
using System;
using Xunit;

public class SnippetConversionTests
{
    /// <summary>
    /// Holds a class with private and pointer fields, a constructor and destructor, a loop, a
    /// #define, and a function using std::string and std::vector.
    /// </summary>
    private const string Snippet =
        "#include <string>\n#include <vector>\n#define MAX_COUNT 10\n\n" +
        "class Counter\n{\nprivate:\n    int count;\n    int* data;\npublic:\n" +
        "    Counter() { count = 0; data = new int[MAX_COUNT]; }\n" +
        "    ~Counter() { delete[] data; }\n" +
        "    int sum()\n    {\n        int total = 0;\n        for (int i = 0; i < count; i++)\n            total += data[i];\n        return total;\n    }\n};\n\n" +
        "std::vector<int> lengths(std::string text)\n{\n    std::vector<int> result;\n    result.push_back(text.length());\n    return result;\n}\n";

    /// <summary>
    /// MainWindow.Field creates the shared window if no test has yet; ConvertFile is called with
    /// empty paths and the result is read back from the target pane.
    /// </summary>
    internal static string ConvertSnippet(string cpp)
    {
        ctlSnippetConverter snippet = MainWindow.Field<ctlSnippetConverter>("snippetConvert");
        snippet.SourceCode = cpp;
        MDriverFuncs.ConvertFile("", "", false);
        return snippet.TargetCode;
    }

    [Fact]
    public void ASnippetConvertsThroughTheControllerToJava()
    {
        string java = ConvertSnippet(Snippet);

        Assert.Contains("public class Counter", java);
        Assert.Contains("private int count;", java);
        Assert.Contains("private int[] data;", java);
        Assert.Contains("public Counter()", java);
        Assert.Contains("for (int i = 0; i < count; i++)", java);
        // MAX_COUNT must appear as a constant rather than only inlined.
        Assert.Contains("public static final int MAX_COUNT = 10;", java);
        Assert.Contains("public static java.util.ArrayList<Integer> lengths(String text)", java);
        Assert.Contains("result.add(text.length());", java);
        // No trace of the std namespace may remain once the includes and std types are mapped.
        Assert.DoesNotContain("std", java);

        java = ConvertSnippet("int roll()\n{\n    return rand() % 6;\n}\n");
        // rand() maps to a helper call plus an import of java.util.Random, not to a bare
        // r.nextInt().
        Assert.Contains("RandomNumbers.nextNumber() % 6;", java);
        Assert.Contains("import java.util.Random;", java);
        Assert.DoesNotContain("r.nextInt();", java);
    }

    [Fact]
    public void MacrosExpandWithTheirOwnArgumentsAndKeepTheirParentheses()
    {
        string java = ConvertSnippet("#define SUB(a, b) ((a) - (b))\n#define SUM (1 + 2)\n#define ANSWER(x) 42\n#define FIVE (5)\n" +
            "int f(int a, int b)\n{\n    return SUB(b, a) + SUM * ANSWER(3) + FIVE;\n}\n");
        // SUB(b, a) substitutes its own arguments to give ((b) - (a)), SUM keeps its parentheses,
        // ANSWER(3) drops its unused argument to give 42, and FIVE, a parenthesised literal,
        // becomes DefineConstants.FIVE.
        Assert.Contains("return ((b) - (a)) + (1 + 2) * 42 + DefineConstants.FIVE;", java);
    }

    [Fact]
    public void LiteralsKeepTheirValues()
    {
        string java = ConvertSnippet("enum E { A = 0x10U, B };\n\nString^ f(int i)\n{\n    float v = 0x0;\n    wchar_t c = L'\\n';\n" +
            "    return String::Format(\"{0}% done\", i);\n}\n");
        // A = 0x10U is 16, so B, which follows it, must take 17.
        Assert.Contains("B(17)", java);
        Assert.Contains("float v = 0x0;", java);
        // The wide prefix of L'\n' is dropped but the escape is kept.
        Assert.Contains("char c = '\\n';", java);
        // {0} becomes %1$s, and the literal % is doubled so String.format does not read it as a
        // specifier.
        Assert.Contains("String.format(\"%1$s%% done\", i)", java);
    }

    [Fact]
    public void TypesCastsAndMembersBecomeValidJava()
    {
        string java = ConvertSnippet("#include <string>\nclass Foo\n{\nprivate:\n    int m_count;\npublic:\n    __property int Count = { read=m_count, write=m_count };\n};\n\n" +
            "char f(A* a, B* b, int i, int j)\n{\n    intptr_t p = 100000;\n    std::string names[3];\n" +
            "    int x = dynamic_cast<B*>(a)->g() + static_cast<C*>(b)->h();\n    return names[i][j];\n}\n");
        Assert.Contains("public final void setCount(int value)", java);
        Assert.Contains("long p = 100000;", java);
        // dynamic_cast gives null when the type does not match, hence the instanceof test;
        // static_cast becomes a plain cast.
        Assert.Contains("int x = ((B)((a instanceof B) ? a : null)).g() + ((C)(b)).h();", java);
        // The second index reads a character of a string element, so it becomes charAt.
        Assert.Contains("return names[i].charAt(j);", java);
    }

    [Fact]
    public void ACppCliLineWithATypeNamedArrayConvertsWithoutHanging()
    {
        // The struct named array sits next to a gcnew line; the task lets a hang fail after 30
        // seconds instead of stopping the run.
        var run = System.Threading.Tasks.Task.Run(() => ConvertSnippet(
            "struct array { int n; };\nvoid f()\n{\n    System::String^ s = gcnew System::String(\"x\");\n    array* p = new array;\n}\n"));
        Assert.True(run.Wait(30000), "the conversion hangs");
        Assert.Contains("array p = new array();", run.Result);
    }

    [Fact]
    public void AnEmptyPaneIsNotConvertedAndTheCodeSaysSo()
    {
        ctlSnippetConverter snippet = MainWindow.Field<ctlSnippetConverter>("snippetConvert");
        snippet.TargetCode = "previous result";
        // Whitespace only counts as empty: the message appears and the previous target text stays.
        var dialogs = MainWindow.ClosingDialogs(() => { snippet.SourceCode = "  "; MDriverFuncs.ConvertFile("", "", true); });
        Assert.Contains(dialogs, text => text.Contains("Enter some C++ code to convert."));
        Assert.Equal("previous result", snippet.TargetCode);
    }

    [Fact]
    public void TheDemoRefusesASnippetPastItsLineLimitWithTheDemoNotice()
    {
        // MaxLines + 1 call lines plus the signature and both braces give MaxLines + 4 lines, past
        // the limit.
        string overLimit = "int f()\n{\n" + string.Concat(System.Linq.Enumerable.Repeat("    f();\n", License.MaxLines + 1)) + "}\n";
        string java = null;
        var dialogs = MainWindow.ClosingDialogs(() => java = ConvertSnippet(overLimit));
        Assert.Equal("", java);
        Assert.Contains(dialogs, text => text.Contains(WarningHelper.DemoEditionMessage));
        // The limit itself is still allowed, so the check is inclusive.
        Assert.True(License.AllowsLines(License.MaxLines));
    }

    [Fact]
    public void TheKeywordTableDecryptsUnderTheProgramsPasswordOnly()
    {
        Assert.Equal("abstract", _g1739._g1740);
        Assert.Equal("void", _g1739._g1811);
        Assert.Equal("while", _g1739._g1813);

        // A value encrypted under _g19._g24 must not decrypt to a five-letter word under a
        // different password; either a CryptographicException, mapped to an empty string, or text
        // of another length passes.
        StringEncryption.Initialize(_g19._g24);
        string stored = StringEncryption.Encrypt("while");
        StringEncryption.Initialize("another password");
        string tampered;
        try { tampered = StringEncryption.Decrypt(stored); }
        catch (System.Security.Cryptography.CryptographicException) { tampered = ""; }
        Assert.NotEqual(5, tampered.Length);
    }

    [Fact]
    public void TextSearchesSkipStringAndCharLiterals()
    {
        string line = "s = \"count\" + 'c' + count;";
        // The occurrence in double quotes is skipped, so the result equals the last index of
        // count, the plain identifier.
        Assert.Equal(line.LastIndexOf("count"), Constants.IndexOfVariant(line, "count", 0, false, true));
        Assert.Equal(-1, Constants.IndexOfVariant("x = \"count\";", "count", 0, false, true));
        // countdown starts with count but is a different word, so nothing is found.
        Assert.Equal(-1, Constants.IndexOfVariant("countdown = 1;", "count", 0, false, true));
    }

    [Fact]
    public void BracketMatchingSkipsNestingAndLiterals()
    {
        string line = "f(a, g(b), \")\", ')') + 1";
        // From the '(' at index 1, the nested g(b) and the ')' inside the string and char literals
        // are passed over, leaving the last ')'.
        Assert.Equal(line.LastIndexOf(')'), Constants.GetPositionCloseSymbol(line, 1, BracketType.Round));
        // An unclosed bracket gives -1.
        Assert.Equal(-1, Constants.GetPositionCloseSymbol("f(a, g(b)", 1, BracketType.Round));
        // From index 0 the inner {} at indices 2 and 3 is passed over, so the outer close is at 5.
        Assert.Equal(5, Constants.GetPositionCloseSymbol("{ {} }", 0, BracketType.Curly));
    }
}
