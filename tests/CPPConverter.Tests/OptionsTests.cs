/*
 * Checks that option settings reach the converter: the brace page, string replacements, function
 * replacements and the options dialog. Tests that change shared settings put them back, because
 * the converter and the main window are shared by every test. Conversions go through
 * SnippetConversionTests.ConvertSnippet, and the options dialog is driven by two timers while its
 * constructor runs.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class OptionsTests
{
    /// <summary>
    /// The if block has its own braces, so the brace option decides whether '{' follows 'if (b)' on
    /// the same line.
    /// </summary>
    private const string Method = "void f(bool b)\n{\n    if (b)\n    {\n        f(false);\n    }\n}\n";

    [Fact]
    public void TheBracePageSavesAndTheNextConversionFollowsIt()
    {
        ctlBraces braces = new ctlBraces();
        braces.optOpeningBracesOnSameLine.Checked = true;
        // Saving makes the choice global, so the next conversion through the shared window follows
        // it.
        braces.SaveBraceOptions();
        try
        {
            Assert.Contains("if (b) {", SnippetConversionTests.ConvertSnippet(Method));
        }
        finally
        {
            // Restored in finally so a failed assertion still leaves separate-line braces for
            // later tests; the last assertion confirms the restore took effect.
            braces.optOpeningBracesOnSeparateLine.Checked = true;
            braces.SaveBraceOptions();
        }
        Assert.DoesNotContain("if (b) {", SnippetConversionTests.ConvertSnippet(Method));
    }

    [Fact]
    public void StringReplacementsMatchWholeWordsAndLeaveStringLiteralsUnlessAsked()
    {
        StringReplacements.Replacements.Clear();
        // The two replacements differ only in their fourth and sixth flags. With this one, counter
        // is left alone as a different word and the "count" inside the literal is kept.
        StringReplacements.Add(new StringReplacement("count", "total", true, true, true, true, false, false, false));
        string code = "count = counter + 1; s = \"count\";";
        string other = "";
        StringReplacements.ApplyPostConversion(ref code, ref other);
        Assert.Equal("total = counter + 1; s = \"count\";", code);

        StringReplacements.Replacements.Clear();
        // With these flags word boundaries and literals are ignored: counter becomes totaler and
        // the literal becomes "total".
        StringReplacements.Add(new StringReplacement("count", "total", true, true, true, false, false, true, false));
        code = "count = counter; s = \"count\";";
        StringReplacements.ApplyPostConversion(ref code, ref other);
        Assert.Equal("total = totaler; s = \"total\";", code);
        StringReplacements.Load();
    }

    [Fact]
    public void AFunctionReplacementTurnsACallIntoAMethodOfItsArgument()
    {
        // The current list is kept so finally can put it back whatever the outcome.
        List<CFunctionReplacement> saved = Function_Replacements.GetList;
        // The single entry is expected to rewrite strlen(text) as text.length().
        Function_Replacements.Replace(new List<CFunctionReplacement> { new CFunctionReplacement("strlen", 1, true, true, "length", "", 1) });
        try
        {
            string java = SnippetConversionTests.ConvertSnippet("int n(const char* text)\n{\n    int k = strlen(text);\n    return k;\n}\n");
            Assert.Contains("int k = text.length();", java);
        }
        finally
        {
            Function_Replacements.Replace(saved);
        }
    }

    [Fact]
    public void AStaticFunctionReplacementKeepingTheNameIsAppliedOnce()
    {
        List<CFunctionReplacement> saved = Function_Replacements.GetList;
        // The replacement keeps the name abs, so its own output still contains abs(. Running on a
        // task with a 30-second wait turns a replacement that matches its own output again into a
        // failed assertion rather than a hung run.
        Function_Replacements.Replace(new List<CFunctionReplacement> { new CFunctionReplacement("abs", 1, false, true, "abs", "Math", 0) });
        try
        {
            var run = System.Threading.Tasks.Task.Run(() => SnippetConversionTests.ConvertSnippet("int distance(int a, int b)\n{\n    return abs(a - b);\n}\n"));
            Assert.True(run.Wait(30000), "the replacement loops forever");
            Assert.Contains("return Math.abs(a - b);", run.Result);
        }
        finally
        {
            Function_Replacements.Replace(saved);
        }
    }

    [Fact]
    public void OKWithAMissingGlobalDefinesFileSavesNothing()
    {
        MainWindow.Get();
        // Kept to prove afterwards that OK did not save the flipped checkbox.
        bool expandMacros = Settings.ExpandMacros;
        List<string> messages = new List<string>();
        Timer closeMessages = new Timer { Interval = 200 };
        // Closes each modal form other than the options dialog, such as the missing-file message,
        // recording its text.
        closeMessages.Tick += delegate
        {
            foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
            {
                if (form.Modal && !(form is frmOptions))
                {
                    messages.Add(form.Text + ": " + string.Join(" ", MainWindow.AllText(form)));
                    form.Close();
                }
            }
        };
        Timer pressOK = new Timer { Interval = 200 };
        pressOK.Tick += delegate
        {
            // Stopped first so it fires once; cmdOK_Click may show a message box whose loop would
            // otherwise tick this timer again.
            pressOK.Stop();
            Form options = Application.OpenForms["frmOptions"];
            // Flips the macro option and names a defines file that does not exist, then presses OK
            // through the private click handler.
            Field<CheckBox>(options, "chkExpandMacrosInline").Checked = !expandMacros;
            Field<TextBox>(options, "txtGlobalDefinesFile").Text = "missing.h";
            typeof(frmOptions).GetMethod("cmdOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(options, new object[] { null, null });
            options.Close();
        };
        closeMessages.Start();
        pressOK.Start();
        bool ok;
        // The timers act while this constructor runs; ok reports whether the options were
        // accepted.
        new frmOptions(out ok);
        closeMessages.Stop();
        Assert.False(ok);
        Assert.Contains(messages, text => text.Contains("missing.h could not be found"));
        Assert.Equal(expandMacros, Settings.ExpandMacros);
    }

    /// <summary>
    /// The field is looked up on frmOptions because the form arrives typed as Form.
    /// </summary>
    private static T Field<T>(Form form, string name)
    {
        return (T)typeof(frmOptions).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }
}
