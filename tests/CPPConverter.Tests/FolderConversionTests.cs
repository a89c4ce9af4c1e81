/*
 * Exercises folder conversion end to end through the shared main window and MDriverFuncs, plus the
 * helpers for target file names, the extension list and the history list. Inputs go under fresh
 * temporary folders and paths are set directly on the window's folder control, so these tests rely
 * on MainWindow's single frmMain and on global settings and history.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class FolderConversionTests
{
    private static string NewFolder(string name)
    {
        // Deleted and recreated on each call, so every test starts from an empty folder; distinct
        // names keep tests apart.
        string folder = Path.Combine(Path.GetTempPath(), "cppconverter-tests", name);
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
        Directory.CreateDirectory(folder);
        return folder;
    }

    [Fact]
    public void AFolderConvertsThroughTheControllerIntoTheSameTree()
    {
        string source = NewFolder("source");
        string target = NewFolder("target");
        Directory.CreateDirectory(Path.Combine(source, "shapes"));
        Directory.CreateDirectory(Path.Combine(source, "util"));
        File.WriteAllText(Path.Combine(source, "shapes", "Circle.h"), "class Circle\n{\npublic:\n    Circle(double radius);\n    double area();\nprivate:\n    double m_radius;\n};\n");
        File.WriteAllText(Path.Combine(source, "shapes", "Circle.cpp"), "#include \"Circle.h\"\n\nCircle::Circle(double radius)\n{\n    m_radius = radius;\n}\n\ndouble Circle::area()\n{\n    return 3.14 * m_radius * m_radius;\n}\n");
        File.WriteAllText(Path.Combine(source, "util", "mathutil.cpp"), "int square(int x)\n{\n    return x * x;\n}\n");

        // The conversion reads its folders from the window's own control, so the paths are set
        // there rather than passed to ConvertSolution.
        ctlBrowseConvertProgress folders = MainWindow.Field<ctlBrowseConvertProgress>("browseConvertProgress");
        folders.SourceFolderPath = source;
        folders.TargetFolderPath = target;
        List<string> sourceFiles = new List<string>(), convertedFiles = new List<string>();
        string outputFolder = "";
        MDriverFuncs.ConvertSolution(true, sourceFiles, convertedFiles, ref outputFolder);

        // The source layout is kept: shapes/Circle.h and Circle.cpp give shapes/Circle.java, and
        // the free function in util/mathutil.cpp becomes a static method in
        // util/GlobalMembersMathutil.java.
        string circle = File.ReadAllText(Path.Combine(target, "shapes", "Circle.java"));
        Assert.Contains("public class Circle", circle);
        Assert.Contains("public final double area()", circle);
        Assert.Contains("public static int square(int x)", File.ReadAllText(Path.Combine(target, "util", "GlobalMembersMathutil.java")));
        // A successful run reports the target through outputFolder, records the source in the
        // history and enables the target-folder link.
        Assert.Equal(target, outputFolder);
        Assert.True(TorbeLio.DorbevoStorageHistoryItems.ContainsKey(source));
        Assert.True(MainWindow.Field<LinkLabel>("linkViewTargetFolder").Enabled);
    }

    [Fact]
    public void AMissingSourceFolderOrATargetInsideItGetsTheCodesMessage()
    {
        ctlBrowseConvertProgress folders = MainWindow.Field<ctlBrowseConvertProgress>("browseConvertProgress");
        folders.SourceFolderPath = Path.Combine(Path.GetTempPath(), "cppconverter-tests", "no such folder");
        List<string> sourceFiles = new List<string>(), convertedFiles = new List<string>();
        string outputFolder = "";
        var dialogs = MainWindow.ClosingDialogs(() => MDriverFuncs.ConvertSolution(false, sourceFiles, convertedFiles, ref outputFolder));
        Assert.Contains(dialogs, text => text.Contains("The C++ source directory specified could not be found"));

        string source = NewFolder("inside");
        File.WriteAllText(Path.Combine(source, "m.cpp"), "int square(int x)\n{\n    return x * x;\n}\n");
        folders.SourceFolderPath = source;
        folders.TargetFolderPath = Path.Combine(source, "java");
        dialogs = MainWindow.ClosingDialogs(() => MDriverFuncs.ConvertSolution(false, sourceFiles, convertedFiles, ref outputFolder));
        Assert.Contains(dialogs, text => text.Contains("The target folder cannot be within the"));
        // The target inside the source is refused before it is created.
        Assert.False(Directory.Exists(folders.TargetFolderPath));
    }

    [Fact]
    public void TargetFilesKeepTheirSubfolderAndTakeTheJavaExtensionOnce()
    {
        string target = NewFolder("names");
        // Example: /src/a/b.cpp under /src maps to target/a/b.cpp, and the call creates target/a
        // on the way.
        string path = ConvertFilesAndWrite.GetTargetFilenameForPossiblySubDirectory(Path.Combine("/src", "a", "b.cpp"), "/src", target, false, true, true);
        Assert.Equal(Path.Combine(target, "a", "b.cpp"), path);
        Assert.True(Directory.Exists(Path.Combine(target, "a")));

        List<string> taken = new List<string>();
        FileNames.CutExtensionIfAny(ref path, taken);
        Assert.Equal(Path.Combine(target, "a", "b.java"), path);
        taken.Add(path);
        string header = Path.Combine(target, "a", "b.h");
        // b.java is already taken, so the header becomes b2.java instead of overwriting the
        // converted source.
        FileNames.CutExtensionIfAny(ref header, taken);
        Assert.Equal(Path.Combine(target, "a", "b2.java"), header);
    }

    [Fact]
    public void TheFileExtensionListAlwaysHoldsTheCAndHeaderExtensions()
    {
        Settings.FileExtensions = "*.cc; cxx";
        // The four defaults come first; user entries follow with any star removed and a dot added,
        // so cxx becomes .cxx.
        Assert.Equal(new[] { ".cpp", ".c", ".hpp", ".h", ".cc", ".cxx" }, Settings.FileExtensionsList);
        // The global setting is left empty for later tests.
        Settings.FileExtensions = "";
        Assert.Contains(".inl", Settings.FileExtensionsList);
    }

    [Fact]
    public void TheHistoryListShowsNotesWarningsAndTasksInTheirColumns()
    {
        // History is global, so it is cleared first to make the saved item the only row.
        TorbeLio.ClearAllHistoryItems();
        TorbeLio.SaveHistoryItem("/src", "/java", 3, 2, 1);
        ListView list = new ListView();
        list.Columns.AddRange(new[] { new ColumnHeader(), new ColumnHeader(), new ColumnHeader(), new ColumnHeader(), new ColumnHeader(), new ColumnHeader() });
        FolderHistory.FillHistoryList(list, new ListViewColumnSorter(list));
        ListViewItem row = list.Items[0];
        // The six columns must exist before filling; subitem 2 is not checked, and the counts 3,
        // 2, 1 land in subitems 3 to 5 in argument order.
        Assert.Equal(new[] { "/src", "/java", "3", "2", "1" }, new[] { row.SubItems[0].Text, row.SubItems[1].Text, row.SubItems[3].Text, row.SubItems[4].Text, row.SubItems[5].Text });
    }
}
