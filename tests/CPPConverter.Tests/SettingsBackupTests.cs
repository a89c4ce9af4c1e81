using System.IO;
using System.Reflection;
using Xunit;

public class SettingsBackupTests
{
    [Fact]
    public void ABackupImportedFromTheCommandLineBringsTheSavedValuesBack()
    {
        string backup = Path.Combine(Path.GetTempPath(), "cppconverter-backup-test.dat");
        TorbeLio.SetOptionValue("Test Option", "before export");
        typeof(TorbeLio).GetMethod("SaveSettings", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(string) }, null)
            .Invoke(null, new object[] { backup });
        TorbeLio.SetOptionValue("Test Option", "changed after export");

        Assert.True(TorbeLio.CommandLineImportFromBackupFile(backup));
        Assert.Equal("before export", TorbeLio.GetOptionValue("Test Option", ""));
        Assert.False(TorbeLio.CommandLineImportFromBackupFile(backup + ".missing"));
    }
}
