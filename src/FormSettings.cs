/*
 * Persists the most recently used folders for conversion, single-file import, header files and
 * added include folders as per-user values through TorbeLio, each under its own fixed key. A
 * getter yields an empty string when nothing is stored yet, and a setter writes straight through.
 */
using System.Windows.Forms;
using System.IO;

static class FormSettings
{
	/// <summary>
	/// These strings are the stored value names, so changing one stops reading what users already
	/// saved under the old name.
	/// </summary>
	private const string LastConvertKey = "Last Conversion Folder";
	private const string LastImportCPPFileKey = "Last CPP File Dir";
	private const string LastHeaderFileKey = "Last Header File Dir";
	private const string LastAddIncludeFolderKey = "Last Add Include Folder";

	public static string LastConvertFolder
	{
		get
		{
			return TorbeLio.GetUserValue(FormSettings.LastConvertKey, "");
		}

		set
		{
			TorbeLio.SetUserValue(FormSettings.LastConvertKey, value);
		}
	}

	public static string LastImportCPPFileFolder
	{
		get
		{
			return TorbeLio.GetUserValue(FormSettings.LastImportCPPFileKey, "");
		}

		set
		{
			TorbeLio.SetUserValue(FormSettings.LastImportCPPFileKey, value);
		}
	}

	public static string LastHeaderFileFolder
	{
		get
		{
			return TorbeLio.GetUserValue(FormSettings.LastHeaderFileKey, "");
		}

		set
		{
			TorbeLio.SetUserValue(FormSettings.LastHeaderFileKey, value);
		}
	}

	public static string LastAddIncludeFolder
	{
		get
		{
			return TorbeLio.GetUserValue(FormSettings.LastAddIncludeFolderKey, "");
		}

		set
		{
			TorbeLio.SetUserValue(FormSettings.LastAddIncludeFolderKey, value);
		}
	}

}
