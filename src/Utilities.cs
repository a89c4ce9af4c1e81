/*
 * Static helpers for splitting backslash paths, reading and writing text with a chosen encoding,
 * walking directory trees to copy, search, mirror and prune them, and showing the open and save
 * dialogs used to load source and store results. The dialog and message helpers report problems in
 * message boxes and return early rather than throwing.
 */
using System;
using System.Windows.Forms;

internal static class Utilities
{
	/// <summary>
	/// Keeps the text after the last backslash and then drops the last extension, so
	/// "dir\\Module.cs" becomes "Module" and "a.b.cs" becomes "a.b".
	/// </summary>
	internal static string GetClassName(string fqPathName)
	{
		//sample path \\CodeVS08Modulefunctiondef.cs
		string name = null;
		int nSlash = fqPathName.LastIndexOf("\\");
		if (nSlash > -1)
		{
			name = fqPathName.Substring(nSlash + 1).Trim();
		}
		else
		{
			name = fqPathName;
		}

		int nDot = name.LastIndexOf('.');
		if (nDot > -1)
		{
			return name.Substring(0, nDot);
		}
		return name;
	}

	internal static void ReadSourceText(string pathName, out string contents, out System.Text.Encoding enc)
	{
		// Passing true turns on byte order mark detection, so a BOM overrides Encoding.Default;
		// CurrentEncoding is read after ReadToEnd so it reports the encoding actually used.
		using (System.IO.StreamReader sr = new System.IO.StreamReader(pathName, System.Text.Encoding.Default, true))
		{
			contents = sr.ReadToEnd();
			enc = sr.CurrentEncoding;
			sr.Close();
		}
	}

	internal static void ReadSourceText(string pathName, out string contents)
	{
		using (System.IO.StreamReader sr = new System.IO.StreamReader(pathName, System.Text.Encoding.Default, true))
		{
			contents = sr.ReadToEnd();
			sr.Close();
		}
	}

	/// <summary>
	/// An existing read-only file has its flag cleared and is deleted before writing, while a
	/// writable one is simply overwritten because append is false. For a new file, a missing parent
	/// directory is created first.
	/// </summary>
	internal static void WriteTheFile(string pathName, string contents, System.Text.Encoding enc)
	{
		if (System.IO.File.Exists(pathName))
		{
			System.IO.FileInfo fi = new System.IO.FileInfo(pathName);
			if (fi.IsReadOnly)
			{
				fi.IsReadOnly = false;
				System.IO.File.Delete(pathName);
			}
		}
		else
		{
			string de = System.IO.Path.GetDirectoryName(pathName);
			if (!System.IO.Directory.Exists(de))
			{
				System.IO.Directory.CreateDirectory(de);
			}
		}

		using (System.IO.StreamWriter sw = new System.IO.StreamWriter(pathName, false, enc))
		{
			sw.Write(contents);
			sw.Close();
		}

	}

	/// <summary>
	/// The StreamWriter creates the file if it is missing and otherwise adds the text to the end.
	/// </summary>
	internal static void AppendToFile(string pathName, string contents, System.Text.Encoding enc)
	{
		using (System.IO.StreamWriter sw = new System.IO.StreamWriter(pathName, true, enc))
		{
			sw.Write(contents);
			sw.Close();
		}
	}

	internal static void CopyFile(string from, string to)
	{
		// File.Copy with overwrite set throws on a read-only destination, so such a file is
		// unlocked and deleted first.
		if (System.IO.File.Exists(to))
		{
			System.IO.FileInfo fi = new System.IO.FileInfo(to);
			if (fi.IsReadOnly)
			{
				fi.IsReadOnly = false;
				System.IO.File.Delete(to);
			}
		}

		System.IO.File.Copy(from, to, true);
	}

	/// <summary>
	/// Copies recursively, files before subdirectories. File.Copy is called without overwrite, so a
	/// file that already exists in the destination makes the copy throw.
	/// </summary>
	internal static void CopyDirectory(string sourceDir, string destDir)
	{
		if (!System.IO.Directory.Exists(destDir))
		{
			System.IO.Directory.CreateDirectory(destDir);
		}

		// Get the files in the directory and copy them to the new location.
		string tempPath;
		foreach (string file in System.IO.Directory.GetFiles(sourceDir))
		{
			tempPath = System.IO.Path.Combine(destDir, System.IO.Path.GetFileName(file));
			System.IO.File.Copy(file, tempPath);
		}

		// Copy subdirectories and their contents to new location.
		string tempPath2;
		foreach (string subdir in System.IO.Directory.GetDirectories(sourceDir))
		{
			tempPath2 = System.IO.Path.Combine(destDir, System.IO.Path.GetFileName(subdir));
			Utilities.CopyDirectory(subdir, tempPath2);
		}
	}

	/// <summary>
	/// Adds matches to the caller's list rather than replacing it: a directory's own files first,
	/// then each subdirectory depth-first.
	/// </summary>
	internal static void GetAllFilesMatchingThePattern(string sourceDir, string pattern, System.Collections.Generic.List<string> fList)
	{
		// Get the matching files in the directory.
		string[] ff = System.IO.Directory.GetFiles(sourceDir, pattern);
		fList.AddRange(ff);

		// Search subdirectories and their contents for matching files
		foreach (string subdir in System.IO.Directory.GetDirectories(sourceDir))
		{
			Utilities.GetAllFilesMatchingThePattern(subdir, pattern, fList);
		}
	}

	/// <summary>
	/// Returns "" when nothing matches. The current directory is checked before its subdirectories,
	/// and the loop stops at the first subdirectory call that sets a name.
	/// </summary>
	internal static void GetFirstFileMatchingThePattern(string sourceDir, string pattern, out string filename)
	{
		// Get the matching files in the directory.
		string[] ff = System.IO.Directory.GetFiles(sourceDir, pattern);
		filename = "";

		if (ff.Length > 0)
		{
			filename = ff[0];
		}

		// Search subdirectories and their contents to find the file we want
		foreach (string subdir in System.IO.Directory.GetDirectories(sourceDir))
		{
			if (filename.Length > 0)
			{
				break;
			}
			Utilities.GetFirstFileMatchingThePattern(subdir, pattern, out filename);
		}
	}

	/// <summary>
	/// Each child's target comes from replacing sComp with rComp in the child's full source path,
	/// not from appending to targetDir. Every occurrence is replaced; for example, "C:\\src\\A"
	/// with "src" to "out" gives "C:\\out\\A".
	/// </summary>
	internal static void CreateTheDirectoryStructure(string sourceDir, string targetDir, string sComp, string rComp)
	{
		if (!System.IO.Directory.Exists(targetDir))
		{
			System.IO.Directory.CreateDirectory(targetDir);
		}

		string[] dirs = System.IO.Directory.GetDirectories(sourceDir);
		for (int i = 0; i < dirs.Length; i++)
		{
			string newdir = dirs[i].Replace(sComp, rComp);
			CreateTheDirectoryStructure(dirs[i], newdir, sComp, rComp);
		}
	}

	/// <summary>
	/// Only directories that did not exist and were created here are added to createdDirs, so a
	/// later cleanup can limit deletion to them.
	/// </summary>
	internal static void CreateTheDirectoryStructure(string sourceDir, string targetDir, string sComp, string rComp, System.Collections.Generic.List<string> createdDirs)
	{
		if (!System.IO.Directory.Exists(targetDir))
		{
			System.IO.Directory.CreateDirectory(targetDir);
			createdDirs.Add(targetDir);
		}

		string[] dirs = System.IO.Directory.GetDirectories(sourceDir);
		for (int i = 0; i < dirs.Length; i++)
		{
			string newdir = dirs[i].Replace(sComp, rComp);
			CreateTheDirectoryStructure(dirs[i], newdir, sComp, rComp, createdDirs);
		}
	}

	/// <summary>
	/// When no file exists anywhere below dir, the whole subtree is deleted and any failure is
	/// ignored; otherwise each child directory is checked the same way.
	/// </summary>
	internal static void CleanupEmptyDirs(string dir)
	{
		string[] files = System.IO.Directory.GetFiles(dir, "*.*", System.IO.SearchOption.AllDirectories);
		if (files.Length == 0)
		{
			try
			{
				System.IO.Directory.Delete(dir, true);
			}
			catch
			{
			}
		}
		else
		{
			string[] dirs = System.IO.Directory.GetDirectories(dir);
			foreach (string dr in dirs)
			{
				CleanupEmptyDirs(dr);
			}
		}
	}

	/// <summary>
	/// A file-free subtree is deleted only if its exact path string is in dirs. If it is not
	/// listed, it is left in place and its children are not visited.
	/// </summary>
	internal static void CleanupEmptyDirs(string dir, System.Collections.Generic.List<string> dirs)
	{
		string[] files = System.IO.Directory.GetFiles(dir, "*.*", System.IO.SearchOption.AllDirectories);
		if (files.Length == 0)
		{
			if (dirs.Contains(dir))
			{
				try
				{
					System.IO.Directory.Delete(dir, true);
				}
				catch
				{
				}
			}
		}
		else
		{
			string[] temps = System.IO.Directory.GetDirectories(dir);
			foreach (string tem in temps)
			{
				CleanupEmptyDirs(tem, dirs);
			}
		}
	}

	internal static void SaveResults(string fq, string contents)
	{
		SaveResults(fq, contents, false);
	}

	/// <summary>
	/// Empty or whitespace-only contents stop with a message. An empty fq opens a save dialog, and
	/// cancelling it saves nothing.
	/// </summary>
	internal static void SaveResults(string fq, string contents, bool noLanguageCF)
	{
		if (contents.Trim().Length == 0)
		{
			MessageBox.Show(_g19._g37, "There are no conversion results to save at this time", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			return;
		}

		if (fq.Length == 0)
		{
			SaveFileDialog DialogSave = new SaveFileDialog();
			if (noLanguageCF)
			{
				DialogSave.Title = "Save ASP.NET Results";
				string ext = ".aspx";
				DialogSave.Filter = "ASP.NET Code Files (*" + ext + ")|*." + ext + "|All Files (*.*)|*.*";
			}
			else
			{
				DialogSave.Title = "Save " + SettingsLanguagesAndKeywords.LanguageName + " Results";
				string ext = SettingsLanguagesAndKeywords.LanguageSourceExtension;
				DialogSave.DefaultExt = ext;
				DialogSave.Filter = SettingsLanguagesAndKeywords.LanguageName + " Code Files (*" + ext + ")|*." + ext + "|All Files (*.*)|*.*";
				DialogSave.AddExtension = true;
			}

			DialogSave.RestoreDirectory = true;
			DialogSave.OverwritePrompt = true;

			if (FilePaths.LastFilePath.Length > 0 && (System.IO.Directory.Exists(FilePaths.LastFilePath)))
			{
				DialogSave.InitialDirectory = FilePaths.LastFilePath;
			}
			if (DialogSave.ShowDialog(_g19._g37) == DialogResult.OK)
			{
				fq = DialogSave.FileName;
			}
			else
			{
				return;
			}
		}

		// An existing file is renamed rather than overwritten: first to fq.bak, or, if that
		// exists, to the first free fq.bakN.
		if (System.IO.File.Exists(fq))
		{
			if (!System.IO.File.Exists(fq + ".bak"))
			{
				System.IO.File.Move(fq, fq + ".bak");
			}
			else
			{
				// With fq.bak and fq.bak1 already present, ctr climbs from 1 to 2 and the file
				// moves to fq.bak2.
				int ctr = 1;
				while (System.IO.File.Exists(fq + ".bak" + ctr.ToString()))
				{
					++ctr;
				}
				System.IO.File.Move(fq, fq + ".bak" + ctr.ToString());
			}
		}

		FilePaths.LastFilePath = System.IO.Path.GetDirectoryName(fq);

		// Each "\n" in the trimmed contents is replaced with Constants.NewLineString before
		// writing in the default encoding.
		Utilities.WriteTheFile(fq, contents.Trim().Replace("\n", Constants.NewLineString), System.Text.Encoding.Default);

		// After a successful save, the application exits when _g19._g25 is set.
		if (_g19._g25)
		{
			Application.Exit();
		}
	}

	/// <summary>
	/// Each pass strips a leading "..\\" (3 characters) from fl and climbs one directory, starting
	/// from rel's parent. For example, rel "C:\\a\\b\\c" and fl "..\\..\\x.cs" give "C:\\a\\b",
	/// then "C:\\a", and return "C:\\a\\x.cs".
	/// </summary>
	internal static string CheckForRelativePath(string rel, string fl)
	{
		string ret = "";
		while (fl.IndexOf("..", 0) > -1)
		{
			if (fl == "..")
			{
				fl = "";
			}
			else
			{
				fl = fl.Substring(3);
			}
			System.IO.DirectoryInfo di = null;
			if (ret.Length == 0)
			{
				di = System.IO.Directory.GetParent(rel);
			}
			else
			{
				di = System.IO.Directory.GetParent(ret);
			}

			// At a drive root GetParent returns null and ret stays where it is.
			if (di != null)
			{
				ret = di.FullName;
			}
		}
		// If fl held no "..", ret is still empty and the result is a backslash followed by fl.
		if (fl.Length == 0)
		{
			return ret;
		}
		else
		{
			return ret + "\\" + fl;
		}
	}

	/// <summary>
	/// Returns the text after the last backslash, or the whole string when there is none, so
	/// "a\\b\\c.cs" gives "c.cs".
	/// </summary>
	internal static string GetShortName(string n)
	{
		int ls = n.LastIndexOf("\\");
		if (ls == -1)
		{
			return n;
		}
		return n.Substring(ls + 1);
	}

	/// <summary>
	/// Returns the text before the last backslash; with no backslash it returns the whole string,
	/// the same result GetShortName gives.
	/// </summary>
	internal static string GetLongName(string n)
	{
		int ls = n.LastIndexOf("\\");
		if (ls == -1)
		{
			return n;
		}
		return n.Substring(0, ls);
	}

	internal static void OpenTheDirectory(string fullPath)
	{
		if (System.IO.Directory.Exists(fullPath))
		{
			System.Diagnostics.Process op = new System.Diagnostics.Process();
			op.StartInfo = new System.Diagnostics.ProcessStartInfo(fullPath);
			op.Start();
		}
		else
		{
			MessageBox.Show(_g19._g37, "The path " + fullPath + " could not be found.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
	}

	/// <summary>
	/// Starts the file's containing directory, not the file itself.
	/// </summary>
	internal static void OpenTheFile(string fullPath)
	{
		if (System.IO.File.Exists(fullPath))
		{
			string lp = System.IO.Path.GetDirectoryName(fullPath);

			if (System.IO.Directory.Exists(lp))
			{
				System.Diagnostics.Process op = new System.Diagnostics.Process();
				op.StartInfo = new System.Diagnostics.ProcessStartInfo(lp);
				op.Start();
			}
			else
			{
				MessageBox.Show(_g19._g37, "The path " + lp + " could not be found.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		else
		{
			MessageBox.Show(_g19._g37, "The file " + fullPath + " could not be found.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
	}

	/// <summary>
	/// Writes only in diagnostics mode, appending one line to the file named by fNum.
	/// </summary>
	internal static void RetainExpressions(string fNum, string toWrite)
	{
		if (ConversionOptions.DiagnosticsMode)
		{
			Utilities.AppendToFile(fNum, toWrite + Constants.NewLineString, System.Text.Encoding.Default);
		}
	}

	internal static bool LoadSource(string SourceFileFilter, string SourceFileFilterRange, RichTextBox rtbTarget, string startingDir, out string fName, out string fDir)
	{
		// The outputs are cleared first, so a cancelled dialog returns false with empty names.
		fName = "";
		fDir = "";
		OpenFileDialog DialogOpen = new OpenFileDialog();
		if (System.IO.Directory.Exists(startingDir))
		{
			DialogOpen.InitialDirectory = startingDir;
		}
		DialogOpen.DefaultExt = SourceFileFilter;
		DialogOpen.Filter = "Source Code Files (" + SourceFileFilterRange + ")|" + SourceFileFilterRange + "|All Files (*.*)|*.*";
		DialogOpen.Title = "Select a Code File to Convert";
		DialogOpen.RestoreDirectory = true;
		DialogOpen.CheckFileExists = true;
		DialogOpen.CheckPathExists = true;
		DialogOpen.AddExtension = true;
		if (DialogOpen.ShowDialog(_g19._g37) == DialogResult.OK)
		{
			string fname = DialogOpen.FileName;
			if (!System.IO.File.Exists(fname))
			{
				MessageBox.Show(_g19._g37, "The source code file selected does not exist.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			fDir = System.IO.Path.GetDirectoryName(fname);
			fName = System.IO.Path.GetFileName(fname);
			string contents = "";

			// Uses the BOM-detecting reader, then shows the text in rtbTarget; the directory and
			// file name are returned separately.
			Utilities.ReadSourceText(fname, out contents);

			rtbTarget.Text = contents;

			return true;
		}
		return false;
	}

	/// <summary>
	/// The checks run in order: empty target, target equal to sNS, target inside sNS, then creation
	/// if missing. A creation failure is swallowed and caught by the existence check that follows.
	/// </summary>
	internal static bool ValidateTargetDir(string targetDir, string sNS)
	{
		if (targetDir.Length == 0)
		{
			MessageBox.Show(_g19._g37, "Select a folder for the converted files.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			return false;
		}

		if (targetDir == sNS)
		{
			MessageBox.Show(_g19._g37, "The target folder cannot be the same as the " + SettingsLanguagesAndKeywords.ProjectName + " folder.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			return false;
		}

		// The separator is appended so that a sibling such as "C:\\proj2" is not taken as lying
		// inside "C:\\proj".
		if (Constants.IndexOfVariant(targetDir, sNS + System.IO.Path.DirectorySeparatorChar, 0, true, false) == 0)
		{
			MessageBox.Show(_g19._g37, "The target folder cannot be within the " + SettingsLanguagesAndKeywords.ProjectName + " folder.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			return false;
		}

		if (!System.IO.Directory.Exists(targetDir))
		{
			try
			{
				System.IO.Directory.CreateDirectory(targetDir);
			}
			catch
			{

			}

			if (!System.IO.Directory.Exists(targetDir))
			{
				MessageBox.Show(_g19._g37, "The target folder specified could not be created.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
		}
		return true;
	}

	#region Relative Paths
	/// <summary>
	/// Splits both paths on the separator found in root (backslash first, then '/') and walks them
	/// to the first component that differs. Root components from that point go to commPath, and
	/// full components go to relPath, each wrapped in backslashes. Paths equal ignoring case, or a
	/// root with no separator, leave both outputs empty; the component comparison itself is
	/// case-sensitive.
	/// </summary>
	internal static void GetRelativePaths(string root, string full, out string commPath, out string relPath)
	{
		commPath = "";
		relPath = "";
		if (root.ToUpper() == full.ToUpper())
		{
			return;
		}

		char dirComp = '\0';

		if (root.IndexOf("\\") > -1)
		{
			dirComp = '\\';
		}
		else if (root.IndexOf('/') > -1)
		{
			dirComp = '/';
		}

		if (dirComp != '\0')
		{
			string[] rComps = Constants.SplitIgnoringNested(root, dirComp);
			string[] fComps = Constants.SplitIgnoringNested(full, dirComp);

			commPath = "\\";
			relPath = "\\";

			int idx = 0;
			for (; idx < rComps.Length; idx++)
			{
				// When full runs out first, the remaining root components go to commPath and
				// relPath stays "\\".
				if (idx == fComps.Length)
				{
					for (int jdx = idx; jdx < rComps.Length; jdx++)
					{
						commPath += rComps[jdx] + "\\";
					}
					break;
				}

				// For components [C:, a, b] and [C:, a, c, d], the paths differ at idx 2, giving
				// commPath "\\b\\" and relPath "\\c\\d\\".
				if (rComps[idx] != fComps[idx])
				{
					for (int jdx = idx; jdx < rComps.Length; jdx++)
					{
						commPath += rComps[jdx] + "\\";
					}
					for (int jdx = idx; jdx < fComps.Length; jdx++)
					{
						relPath += fComps[jdx] + "\\";
					}
					break;
				}

				// When root ends while full goes on, for example [C:, a] against [C:, a, b, c],
				// relPath becomes "\\b\\c\\" and commPath stays "\\".
				if ((idx == (rComps.Length - 1)) && idx < (fComps.Length - 1))
				{
					for (int jdx = idx + 1; jdx < fComps.Length; jdx++)
					{
						relPath += fComps[jdx] + "\\";
					}
					break;
				}
			}
		}
	}
	#endregion
}
