using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Loading a file into the snippet pane.
/// </summary>
internal static class Lib
{
	internal static void loadControlFromFile(RichTextBox textBox, string fileName, string extension, List<string> omittedLines, string commentPrefix, bool clearFirst)
	{
		string text;
		Utilities.ReadSourceText(fileName, out text);
		if (clearFirst)
		{
			textBox.Clear();
		}
		textBox.AppendText(text);
	}
}

/// <summary>
/// The main window's state and place, kept through TorbeLio.
/// </summary>
internal static class MainFormPositionInformation
{
	private const string WindowStateKey = "Main Form Window State";
	private const string BoundsKey = "Main Form Bounds";

	internal static void SetPosition(Form form)
	{
		// A maximized or minimized form gives its normal-size place through RestoreBounds.
		Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
		// Minimized is saved as Normal, so the next start never opens minimized.
		TorbeLio.SetUserValue(WindowStateKey, form.WindowState == FormWindowState.Minimized ? FormWindowState.Normal.ToString() : form.WindowState.ToString());
		TorbeLio.SetUserValue(BoundsKey, bounds.X + "," + bounds.Y + "," + bounds.Width + "," + bounds.Height);
	}

	internal static void SetSize(Form form)
	{
		// Only a value of exactly four parts, such as "10,20,800,600", is applied; anything else
		// keeps the default placement.
		string[] bounds = TorbeLio.GetUserValue(BoundsKey, "").Split(',');
		if (bounds.Length == 4)
		{
			form.StartPosition = FormStartPosition.Manual;
			form.Bounds = new Rectangle(int.Parse(bounds[0]), int.Parse(bounds[1]), int.Parse(bounds[2]), int.Parse(bounds[3]));
		}
		// Set after the bounds, so a maximized window restores to the saved size.
		form.WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), TorbeLio.GetUserValue(WindowStateKey, FormWindowState.Normal.ToString()));
	}
}

internal static class FileExtensions
{
	internal const string CplusExtension = ".cpp";
	internal const string JavaExtension = ".java";
}

internal static class ConvertTarget
{
	/// <summary>The extension of the whole converted file kept beside the files written one per type.</summary>
	internal const string ExtBackup = ".bak";
}

internal static class ConvertFilesAndWrite
{
	/// <summary>
	/// The path that a source file or folder has under the target root: the same relative path, or the target root
	/// itself when flattened; its folder is created on request.
	/// </summary>
	internal static string GetTargetFilenameForPossiblySubDirectory(string sourcePath, string sourceRoot, string targetRoot, bool flatten, bool createFolder, bool keepExtension)
	{
		// sourcePath must start with sourceRoot. "C:\src\a\b.cpp" under "C:\src" into "D:\out"
		// gives "D:\out\a\b.cpp", or "D:\out\b.cpp" when flattened.
		string relative = sourcePath.Substring(sourceRoot.Length).TrimStart('\\', '/');
		string target = Path.Combine(targetRoot, flatten ? Path.GetFileName(relative) : relative);
		if (!keepExtension)
		{
			target = Path.ChangeExtension(target, null);
		}
		if (createFolder)
		{
			// For a source folder the target itself is created; for a file, only the folder it
			// goes into.
			Directory.CreateDirectory(Directory.Exists(sourcePath) ? target : Path.GetDirectoryName(target));
		}
		return target;
	}
}

internal static class FileNames
{
	/// <summary>Gives the file the Java extension, with a number added when the list already holds the name.</summary>
	internal static void CutExtensionIfAny(ref string fileName, List<string> takenNames)
	{
		string baseName = Path.ChangeExtension(fileName, null);
		fileName = baseName + FileExtensions.JavaExtension;
		// "Foo.cpp" with "Foo.java" taken becomes "Foo2.java". The result is not added to the
		// list; the caller must add it.
		for (int number = 2; takenNames.Contains(fileName); number++)
		{
			fileName = baseName + number + FileExtensions.JavaExtension;
		}
	}
}
