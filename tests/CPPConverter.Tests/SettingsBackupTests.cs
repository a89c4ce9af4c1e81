/*
 * Round-trips settings through a backup file and checks the registration refusal. Values are
 * written with the private SaveSettings, then overwritten, then imported back. Each change reaches
 * ConversionOptions and StringReplacements only after _g19.ApplySettings is called.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xunit;

public class SettingsBackupTests
{
    [Fact]
    public void ABackupImportedBackComesBackAndTakesEffectAtOnce()
    {
        frmMain main = MainWindow.Get();
        string backup = Path.Combine(Path.GetTempPath(), "cppconverter-backup-test.dat");
        TorbeLio.SetOptionValue("Indent Size", "2");
        TorbeLio.StringReplacementsList.Clear();
        // A stored replacement pairs the term with the replacement text and eight flags, joined by
        // '@'.
        TorbeLio.StringReplacementsList.Add(new KeyValuePair<string, string>("count", "total@true@true@true@true@false@false@false"));
        // SaveSettings is private and static, so it is found by reflection through its overload
        // that takes a path string.
        typeof(TorbeLio).GetMethod("SaveSettings", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(string) }, null)
            .Invoke(null, new object[] { backup });
        TorbeLio.SetOptionValue("Indent Size", "4");
        TorbeLio.StringReplacementsList.Clear();
        _g19.ApplySettings(main);
        // Applying the emptied list first proves that the single replacement found later came from
        // the backup.
        Assert.Empty(StringReplacements.Replacements);

        Assert.True(TorbeLio.CommandLineImportFromBackupFile(backup));
        _g19.ApplySettings(main);

        Assert.Equal(2, ConversionOptions.IndentSize);
        Assert.Equal("total", Assert.Single(StringReplacements.Replacements).ReplacementTerm);
        Assert.False(TorbeLio.CommandLineImportFromBackupFile(backup + ".missing"));
        TorbeLio.StringReplacementsList.Clear();
        TorbeLio.SetOptionValue("Indent Size", "4");
        _g19.ApplySettings(main);
    }

    [Fact]
    public void ARegistrationCodeIsRefusedWithTheProgramsMessage()
    {
        MainWindow.Get();
        string name, date;
        _g19.ParseRegCode("ABCD-1234-EFGH-5678", out name, out date);
        // ClosingDialogs returns the texts of the dialogs raised during the call, and the next
        // line searches them for the refusal.
        var dialogs = MainWindow.ClosingDialogs(() => _g19.GetUserRegCode(name, date, true));
        Assert.Contains(dialogs, text => text.Contains("The registration code entered is not the one authorized to use this software"));
        Assert.Equal(ProductEdition.Demo, _g19._g21);
        Assert.True(_g19.BypassRegistration);
    }
}
