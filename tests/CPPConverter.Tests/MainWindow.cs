/*
 * Gives the tests one shared main form, built lazily, plus reflection helpers that read its
 * private fields and the static fields of MDriverFuncs. ClosingDialogs lets a test run code that
 * opens modal message boxes: a timer closes them and collects their text, which AllText gathers.
 * Test parallelization is switched off for the assembly because every test shares the one window
 * and the converter's static state. MainWindowTests checks that the form and the controller hold
 * the same controls, that Ctrl+F follows the selected tab, and that the error handler reports a
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The main window as Main creates it once the licence agreement is accepted: the Demo edition, the agreement
/// accepted, then frmMain. One window serves all the tests.
/// </summary>
public class MainWindow
{
    private static frmMain window;

    /// <summary>
    /// The edition and the agreement are set before frmMain is constructed, and the new form is
    /// then stored in _g19._g37. The null check makes later calls return the same instance without
    /// repeating those steps.
    /// </summary>
    internal static frmMain Get()
    {
        if (window == null)
        {
            _g19._g21 = ProductEdition.Demo;
            DorbevoRegistry.AcceptEula();
            window = new frmMain();
            _g19._g37 = window;
        }
        return window;
    }

    /// <summary>
    /// A name that does not exist makes GetField return null, so the call fails with a
    /// NullReferenceException rather than returning a default.
    /// </summary>
    internal static T Field<T>(string name)
    {
        return (T)typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Get());
    }

    /// <summary>
    /// Same lookup for a private static field of MDriverFuncs, read with a null target because it
    /// belongs to no instance.
    /// </summary>
    internal static T Controller<T>(string name)
    {
        return (T)typeof(MDriverFuncs).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    /// <summary>Runs the action, closing each dialog it opens; returns the dialogs' texts.</summary>
    internal static List<string> ClosingDialogs(Action action)
    {
        List<string> texts = new List<string>();
        // A Windows Forms timer ticks on the UI thread only while a message loop runs. Its ticks
        // therefore land inside the modal loop of any dialog the action shows, and an action that
        // shows none finishes with no ticks.
        Timer timer = new Timer { Interval = 200 };
        timer.Tick += delegate
        {
            // The open forms are copied first because closing a form removes it from
            // Application.OpenForms while it is being enumerated.
            foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
            {
                // The shared main window is skipped so only dialogs close; each is recorded as its
                // caption, a colon, then all texts AllText finds in it.
                if (form != window && form.Modal)
                {
                    texts.Add(form.Text + ": " + string.Join(" ", AllText(form)));
                    form.Close();
                }
            }
        };
        timer.Start();
        // Stopping in finally keeps the timer from closing later tests' dialogs even when the
        // action throws.
        try { action(); }
        finally { timer.Stop(); }
        return texts;
    }

    /// <summary>
    /// Yields the control's non-public string fields first, which may be null, then each child's
    /// Text followed depth-first by that child's own texts.
    /// </summary>
    internal static IEnumerable<string> AllText(Control control)
    {
        foreach (FieldInfo field in control.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
        {
            if (field.FieldType == typeof(string)) yield return (string)field.GetValue(control);
        }
        foreach (Control child in control.Controls)
        {
            yield return child.Text;
            foreach (string text in AllText(child)) yield return text;
        }
    }
}

internal static class FormCollectionExtensions
{
    internal static IEnumerable<Form> Cast(this FormCollection forms)
    {
        foreach (Form form in forms) yield return form;
    }
}

public class MainWindowTests
{
    [Fact]
    public void TheMainWindowJoinsItsControlsAndTheController()
    {
        frmMain main = MainWindow.Get();
        TabControl tabs = MainWindow.Field<TabControl>("tabConversionScope");
        Assert.Equal("Folder Converter", tabs.TabPages[0].Text);
        Assert.Equal("File && Snippet Converter", tabs.TabPages[1].Text);

        // Assert.Same checks identity: each static field of MDriverFuncs must hold the very
        // control placed on the form.
        Assert.Same(main, MainWindow.Controller<frmMain>("_Form"));
        Assert.Same(MainWindow.Field<ctlMenuAndToolbarControl>("menuAndToolbar"), MainWindow.Controller<ctlMenuAndToolbarControl>("_Options"));
        Assert.Same(MainWindow.Field<ctlBrowseConvertProgress>("browseConvertProgress"), MainWindow.Controller<ctlBrowseConvertProgress>("_FolderConversion"));
        Assert.Same(MainWindow.Field<ctlSnippetConverter>("snippetConvert"), MainWindow.Controller<ctlSnippetConverter>("_SnippetConversion"));
        Assert.Contains(MainWindow.Field<ctlHistoryList>("folderHistoryList"), System.Linq.Enumerable.Cast<Control>(tabs.TabPages[0].Controls));
    }

    [Fact]
    public void CtrlFConvertsTheFolderOnTheFolderTabAndFindsOnTheSnippetTab()
    {
        frmMain main = MainWindow.Get();
        TabControl tabs = MainWindow.Field<TabControl>("tabConversionScope");
        MethodInfo processCmdKey = typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
        // ProcessCmdKey is protected, so it is invoked by reflection with a key-down message
        // (0x100 is WM_KEYDOWN) and Control+F as the key data.
        Action ctrlF = () => processCmdKey.Invoke(main, new object[] { Message.Create(main.Handle, 0x100, (IntPtr)Keys.F, IntPtr.Zero), Keys.Control | Keys.F });

        tabs.SelectedIndex = 0;
        main.setButtonsAndCommands();
        // With the folder path emptied, Ctrl+F on the folder tab is expected to open the folder
        // prompt.
        MainWindow.Field<ctlBrowseConvertProgress>("browseConvertProgress").SourceFolderPath = "";
        Assert.Contains(MainWindow.ClosingDialogs(ctrlF), text => text.Contains("Select a folder for the C++ source files"));

        tabs.SelectedIndex = 1;
        main.setButtonsAndCommands();
        // Both panes are emptied so Ctrl+F on the snippet tab has no code to search in.
        MainWindow.Field<ctlSnippetConverter>("snippetConvert").SourceCode = "";
        MainWindow.Field<ctlSnippetConverter>("snippetConvert").TargetCode = "";
        Assert.Contains(MainWindow.ClosingDialogs(ctrlF), text => text.Contains("code to search"));
        // The shared window is left on the folder tab for the tests that follow.
        tabs.SelectedIndex = 0;
        main.setButtonsAndCommands();
    }

    [Fact]
    public void TheErrorHandlerShowsTheFailureOfOpeningTheTargetFolder()
    {
        MainWindow.Get();
        Exception failure = null;
        // Opening the temp folder is expected to throw here; the exception is then handed to the
        // error handler as an unhandled thread exception.
        try { Utilities.OpenTheDirectory(System.IO.Path.GetTempPath()); }
        catch (Exception e) { failure = e; }
        Assert.NotNull(failure);
        var dialogs = MainWindow.ClosingDialogs(() => new Cplusplus2Java.ApplicationErrorHandler()._OnThreadException(null, new System.Threading.ThreadExceptionEventArgs(failure)));
        Assert.Contains(dialogs, text => text.Contains("Application Error") && text.Contains("Utilities.OpenTheDirectory") && text.Contains(failure.Message));
    }
}
