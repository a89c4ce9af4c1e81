using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// TorbeLio -
/// a static embeddable settings class for Windows Forms applications.
/// <para>
/// This class can store any type of serializable name/value pairs.
/// Generic lists and dictionaries are serializable.
/// </para>
/// This class contains methods:
/// <br/> Ping :  Makes settings file available for use
/// <br/> CopyrightYearRange :  Gives a four-digit copyright year range string as of the build date
/// <br/> CommandLineImportFromBackupFile :  Imports contents of a settings file into TorbeLio
/// <br/> SettingsFileFoundOnStartup :  Reveals if settings file was found on startup
/// <br/> GetOptionValue :  Returns a named option value by name
/// <br/> SetOptionValue :  Sets a named option value by name
/// <br/> GetUserValue :  Returns a named user value by name
/// <br/> SetUserValue :  Sets a named user value by name
/// <br/> GetListOfStringsForKey :  Returns a named generic List of strings by a usage key and a direct key
/// <br/> WriteListOfStringsForKey :  Writes a named generic List of strings by a usage key and a direct key
/// <br/> AddResolvedAssembly :  Saves a successfully resolved assembly name and its path
/// <br/> LastResolvedAssemblyPath :  Returns the last successfully resolved path for the specified assembly name
/// <br/> SaveHistoryItem :  Save an item in a dictionary of generic lists of project and target key/value pairs
/// <br/> DeleteHistoryItem :  Deletes an item in the dictionary of generic lists of project and target key/value pairs
/// <br/> ClearAllHistoryItems :  Clears all items in the dictionary of generic lists of project and target key/value pairs
/// <br/> DorbevoStorageHistoryItems :  Returns a dictionary of generic lists of project and target key/value pairs
/// <br/> StringReplacementsList :  Returns a generic list of replacement key/value pairs
/// <br/> FunctionReplacementsList :  Returns a generic list of replacement key/value pairs
/// <br/> MemberReplacementsList :  Returns a dictionary of type and generic lists of its members
/// <br/> TypeReplacementsList :  Returns a dictionary of original types and the types they were converted to
/// <br/> CPlusTargetTypeOverridesList :  Returns a generic list of types considered as value types versus reference types
/// <br/> GroupProjects :  Returns a list of key/value pairs for the specified project group where each key is the path to the project file and each value is the path to store the converted project file
/// <br/> SortedProjectGroups :  Returns a sorted generic list of the saved project group names
/// <br/> SavedProjectGroups :  Returns a dictionary key collection of the saved project group names
/// <br/> RenameProjectGroup :  Renames the project group
/// <br/> DeleteProjectGroup :  Deletes the specified project group including all of its member files
/// <br/> ProjectGroupExists :  Indicates if the specified project group already exists
/// <br/> DeleteProjectFromProjectGroup :  Deletes the specified project's file name from the specified saved project group
/// <br/> ProjectGroupContainsProjectFile :  Indicates whether the named project file path exists in the specified project group
/// <br/> AddProjectGroup :  Adds a project group to storage if it doesn't already exist
/// <br/> AddProjectToGroup :  Adds a project file to the project group
/// </summary> 
internal static class TorbeLio
{
    /// <summary>
    /// Changing this stops existing settings files from being found on startup.
    /// </summary>
    private const string m_cSettingsFileExtension = ".dat";

    /// <summary>
    /// The whole store is serialized as one object, so field names and types form the file format;
    /// renaming or retyping a field stops older files from importing. Field initializers do not run
    /// during BinaryFormatter deserialization, and the import replaces any field left null.
    /// </summary>
    [Serializable]
    private class DorbevoStorage
    {
        internal Dictionary<string, string> OptionSettings = new Dictionary<string, string>();
        internal List<string> CPlusTargetTypeOverrides = new List<string>();
        internal List<KeyValuePair<string, string>> FunctionReplacements = new List<KeyValuePair<string, string>>();
        internal Dictionary<string, string> TypeReplacements = new Dictionary<string, string>();
        internal Dictionary<string, List<string>> MemberReplacements = new Dictionary<string, List<string>>();
        internal List<KeyValuePair<string, string>> StringReplacements = new List<KeyValuePair<string, string>>();
        internal Dictionary<string, string> UserSettings = new Dictionary<string, string>();
        internal Dictionary<string, List<KeyValuePair<string, string>>> ProjectGroups = new Dictionary<string, List<KeyValuePair<string, string>>>();
        internal Dictionary<string, List<KeyValuePair<string, string>>> ResolvedAssemblies = new Dictionary<string, List<KeyValuePair<string, string>>>();
        internal Dictionary<string, Dictionary<string, List<string>>> DictionaryOfDictionariesOfLists = new Dictionary<string, Dictionary<string, List<string>>>();
        internal Dictionary<string, List<KeyValuePair<string, string>>> HistoryItems = new Dictionary<string, List<KeyValuePair<string, string>>>();
        internal Dictionary<string, List<KeyValuePair<string, string>>> HistoryProjectItems = new Dictionary<string, List<KeyValuePair<string, string>>>();
        internal Dictionary<string, string> ProjectHistoryTargetsAndStats = new Dictionary<string, string>();
        internal Dictionary<string, string> FolderHistoryTargetsAndStats = new Dictionary<string, string>();
    }

    /// <summary>
    /// Restricts deserialization to the types that make up the settings storage.
    /// </summary>
    private sealed class DorbevoStorageBinder : SerializationBinder
    {
        /// <summary>
        /// Every type named in the file comes through here. Anything refused throws
        /// SerializationException, which the import catches; it then returns false and keeps the
        /// current store.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            // DorbevoStorage is matched by full type name alone, ignoring the assembly name, so a
            // file written under a different assembly name still binds to this type.
            if (typeName == typeof(DorbevoStorage).FullName)
                return typeof(DorbevoStorage);
            Type oType = null;
            // Only core library types are looked up. GetType with throwOnError false yields null
            // for an unknown name, which then reaches the exception below.
            if (assemblyName != null && assemblyName.StartsWith("mscorlib,", StringComparison.Ordinal))
                oType = typeof(string).Assembly.GetType(typeName, false);
            if (oType == null || !IsAllowedType(oType))
                throw new SerializationException("Unexpected type in settings file: " + typeName);
            return oType;
        }

        /// <summary>
        /// Recursive allow-list: string, DorbevoStorage, arrays whose element type is allowed, and
        /// generic types from System.Collections.Generic in the core library whose every type
        /// argument is allowed. For example Dictionary&lt;string, List&lt;KeyValuePair&lt;string,
        /// string&gt;&gt;&gt; passes, while Dictionary&lt;string, int&gt; fails because int is not
        /// listed.
        /// </summary>
        private static bool IsAllowedType(Type oType)
        {
            // Arrays must pass because List<T> keeps its items in an array field, which is
            // serialized along with the list.
            if (oType.IsArray)
                return IsAllowedType(oType.GetElementType());
            if (oType == typeof(string) || oType == typeof(DorbevoStorage))
                return true;
            // A generic type from another namespace or assembly is refused even when all its type
            // arguments are allowed.
            if (!oType.IsGenericType || oType.Namespace != "System.Collections.Generic" || oType.Assembly != typeof(string).Assembly)
                return false;
            foreach (Type oArgument in oType.GetGenericArguments())
            {
                if (!IsAllowedType(oArgument))
                    return false;
            }
            return true;
        }
    }

    #region Constructor and Ping - Deal with the settings file

    /// <summary>
    /// Static field initializers run before the static constructor body. This empty store therefore
    /// exists first, and getters work when no file is found or the import fails; a successful
    /// import replaces the whole object.
    /// </summary>
    private static DorbevoStorage m_oDorbevoStorage = new DorbevoStorage();

    private static readonly string m_sSettingsFile;
    private static bool m_bSettingsFileFoundOnStartup;
    private static bool m_bImportedForCommandLineConversion;
    /// <summary>
    /// Key under ResolvedAssemblies that LastResolvedAssemblyPath falls back to; changing its value
    /// hides entries already saved under the old key.
    /// </summary>
    internal static string g_cLastUsed = "lastused";

    /// <summary>
    /// Static class constructor.
    /// </summary>
    static TorbeLio()
    {
        //Get the data storage folder
        string sLocalFolder = ApplicationDataFolder;
        // The file sits in the folder from ApplicationDataFolder and is named after the product,
        // e.g. folder "...\App" and product "App" give "...\App\App.dat".
        m_sSettingsFile = sLocalFolder + "\\" + Application.ProductName + m_cSettingsFileExtension;
        if (m_bImportedForCommandLineConversion)
            return;
        // Migration runs only when the current settings file is missing, so it never overwrites an
        // existing file.
        if (!File.Exists(m_sSettingsFile))
        {
            if (Application.ProductName == "Java to C# Converter" || Application.ProductName == "Java to VB Converter")
            {
                //Import from Java combined converter settings file then rename the converter in the settings file
                //This is needed because "Java to VB & C# Converter" may have been upgraded to "Java to VB Converter" and/or "Java to C# Converter"
                string sCombinedConverterSettingsFile;
                // The combined converter's folder is found by replacing this product's name in the
                // path, which needs the folder path to contain that name literally.
                if (Application.ProductName == "Java to C# Converter")
                    sCombinedConverterSettingsFile = sLocalFolder.Replace("Java to C# Converter", "Java to VB & C# Converter");
                else //Java to VB Converter
                    sCombinedConverterSettingsFile = sLocalFolder.Replace("Java to VB Converter", "Java to VB & C# Converter");

                // The source file name is fixed here and does not follow ProductName.
                string sSettingsPathAndFile = sCombinedConverterSettingsFile + "\\" + "Java to VB & C# Converter" + ".dat";
                if (File.Exists(sSettingsPathAndFile))
                {
                    // File.Copy without overwrite; the target was just checked to be absent.
                    File.Copy(sSettingsPathAndFile, m_sSettingsFile);

                    using (StreamReader oStreamReaderCpp = new StreamReader(m_sSettingsFile, Encoding.GetEncoding(28591), false))
                    {
                        string sFileContents = oStreamReaderCpp.ReadToEnd();
                        // With byte-order-mark detection off, CurrentEncoding is the encoding
                        // passed in, so the file is written back with the same one.
                        Encoding encodingCpp = oStreamReaderCpp.CurrentEncoding;
                        oStreamReaderCpp.Close();
                        // Rewrites the writing assembly's name stored in the serialized data; each
                        // search and replacement text also covers the single character just before
                        // the name.
                        if (Application.ProductName == "Java to C# Converter")
                            sFileContents = sFileContents.Replace("PJava to VB & C# Converter, Version", "KJava to C# Converter, Version");
                        else //Java to VB Converter
                            sFileContents = sFileContents.Replace("PJava to VB & C# Converter, Version", "KJava to VB Converter, Version");

                        using (StreamWriter oStreamWriterCpp = new StreamWriter(m_sSettingsFile, false, encodingCpp))
                        {
                            oStreamWriterCpp.Write(sFileContents);
                            oStreamWriterCpp.Close();
                        }
                    }
                }
            }
            else
            {
                //Try to locate and migrate the old settings file name to the new settings file name location:
                //The old files were named the same as the .exe file.
                string sCompleteSpecOfOldFile = Application.ExecutablePath;
                // The old file name is the executable path with its last extension swapped, e.g.
                // "C:\Tools\App.exe" becomes "C:\Tools\App.dat"; with no dot, ".dat" is appended.
                int dotPosition = sCompleteSpecOfOldFile.LastIndexOf('.');
                string sOldFile;
                if (dotPosition > -1)
                    sOldFile = sCompleteSpecOfOldFile.Substring(0, dotPosition) + m_cSettingsFileExtension;
                else
                    sOldFile = sCompleteSpecOfOldFile + m_cSettingsFileExtension;
                // Equal paths mean there is nothing to move.
                if (m_sSettingsFile != sOldFile && File.Exists(sOldFile))
                {
                    // Copying before deleting keeps the old file when the copy fails. Any error is
                    // ignored so startup goes on. If only the delete fails, both files remain and
                    // the new one is used.
                    try //old file could be locked down?
                    {
                        File.Copy(sOldFile, m_sSettingsFile);
                        File.Delete(sOldFile);
                    }
                    catch
                    {
                    }
                }
            }
        }
        // A file that fails to import counts as not found; it is left on disk, and the next save
        // to this path overwrites it.
        if (File.Exists(m_sSettingsFile))
        {
            if (ImportSettingsFromSerializedFile(m_sSettingsFile))
                m_bSettingsFileFoundOnStartup = true;
            else
                m_bSettingsFileFoundOnStartup = false;
        }
        else
        {
            m_bSettingsFileFoundOnStartup = false;
        }
    }
    /// <summary>
    /// Does nothing but make the settings file available for use.
    /// <para>
    /// Not critically important, but useful to avoid confusion: The constructor
    /// runs the first time a class attribute is accessed, or the first time this
    /// Ping method is invoked.
    /// </para>
    /// </summary>
    internal static void Ping() { }

    #endregion Constructor and Ping - Deal with the settings file

    #region Deal with first years in copyright dates

    private static string AppFirstYear
    {
        // Each assembly using TorbeLio must be listed here with the correct first year.
        get
        {
            switch (Application.ProductName)
            {
                case "Instant C#":
                case "Instant VB":
                    return "2003";
                case "C# to C++ Converter":
                    return "2004";
                case "VB to C++ Converter":
                    return "2005";
                case "C++ to C# Converter":
                case "C++ to VB Converter":
                case "C++ to Java Converter":
                    return "2006";
                case "Java to C++ Converter":
                case "Java to C# Converter":
                case "Java to VB Converter":
                case "C# to Java Converter":
                case "VB to Java Converter":
                    return "2007";
                default: return "";
            }
        }
    }

    /// <summary>
    /// A fixed string, not read from the clock; it changes only when edited here.
    /// </summary>
    private static string YearOfBuild
    {
        // Returns year 4 digit at the time of coding (Year of build)
        get
        {
            return "2012";
        }
    }

    /// <summary>
    /// Returns a four-digit copyright year range string as of the build date.
    /// </summary>
    internal static string CopyrightYearRange
    {
        get
        {
            // Equal years give a single year; otherwise the result is "first - build".
            if (AppFirstYear == YearOfBuild)
                return YearOfBuild;
            else
                return AppFirstYear + " - " + YearOfBuild;
        }
    }

    #endregion Deal with first years in copyright dates

    #region Import settings or export settings

    /// <summary>
    /// Imports contents of a serialized settings file into TorbeLio.
    /// <para>
    /// The settings file is the Application Data folder + \\ + ProductName + ".dat".
    /// </para>
    /// </summary>
    /// <param name="sSettingsFile">The file to read data from.</param>
    /// <returns>True on success, otherwise false.</returns>
    private static bool ImportSettingsFromSerializedFile(string sSettingsFile)
    {
        StreamReader oStreamReader = null;
        try
        {
            // The reader is used only for its underlying stream; the formatter reads raw bytes, so
            // the encoding given here plays no part.
            oStreamReader = new StreamReader(sSettingsFile, Encoding.Default, true);
            BinaryFormatter binForm = new BinaryFormatter();
            // The binder must be set before Deserialize so that every type named in the file is
            // checked by DorbevoStorageBinder.
            binForm.Binder = new DorbevoStorageBinder();
            Stream stream = oStreamReader.BaseStream;
            // Rewinding makes the formatter start at the first byte of the file.
            stream.Seek(0, SeekOrigin.Begin);
            // The store is replaced only after Deserialize returns, so on any failure the previous
            // contents stay and false is returned.
            m_oDorbevoStorage = (DorbevoStorage)(binForm.Deserialize(stream));

            //variable version issues
            if (m_oDorbevoStorage.OptionSettings == null)
                m_oDorbevoStorage.OptionSettings = new Dictionary<string, string>();
            if (m_oDorbevoStorage.CPlusTargetTypeOverrides == null)
                m_oDorbevoStorage.CPlusTargetTypeOverrides = new List<string>();
            if (m_oDorbevoStorage.FunctionReplacements == null)
                m_oDorbevoStorage.FunctionReplacements = new List<KeyValuePair<string, string>>();
            if (m_oDorbevoStorage.TypeReplacements == null)
                m_oDorbevoStorage.TypeReplacements = new Dictionary<string, string>();
            if (m_oDorbevoStorage.MemberReplacements == null)
                m_oDorbevoStorage.MemberReplacements = new Dictionary<string, List<string>>();
            if (m_oDorbevoStorage.StringReplacements == null)
                m_oDorbevoStorage.StringReplacements = new List<KeyValuePair<string, string>>();
            if (m_oDorbevoStorage.UserSettings == null)
                m_oDorbevoStorage.UserSettings = new Dictionary<string, string>();
            //new field to store groups of projects
            if (m_oDorbevoStorage.ProjectGroups == null)
                m_oDorbevoStorage.ProjectGroups = new Dictionary<string, List<KeyValuePair<string, string>>>();
            //new field to store resolved assemblies
            if (m_oDorbevoStorage.ResolvedAssemblies == null)
                m_oDorbevoStorage.ResolvedAssemblies = new Dictionary<string, List<KeyValuePair<string, string>>>();
            //new dictionary of dictionaries of lists
            if (m_oDorbevoStorage.DictionaryOfDictionariesOfLists == null)
                m_oDorbevoStorage.DictionaryOfDictionariesOfLists = new Dictionary<string, Dictionary<string, List<string>>>();
            //new files and folders history fields
            if (m_oDorbevoStorage.HistoryItems == null)
                m_oDorbevoStorage.HistoryItems = new Dictionary<string, List<KeyValuePair<string, string>>>();
            if (m_oDorbevoStorage.HistoryProjectItems == null)
                m_oDorbevoStorage.HistoryProjectItems = new Dictionary<string, List<KeyValuePair<string, string>>>();
            //new projects and folders stats fields
            if (m_oDorbevoStorage.ProjectHistoryTargetsAndStats == null)
                m_oDorbevoStorage.ProjectHistoryTargetsAndStats = new Dictionary<string, string>();
            if (m_oDorbevoStorage.FolderHistoryTargetsAndStats == null)
                m_oDorbevoStorage.FolderHistoryTargetsAndStats = new Dictionary<string, string>();

            // Reached only after every field is non-null, so callers never see a null collection
            // after a successful import.
            return true;
        }
        catch (System.Exception)
        {
            return false;
        }
        finally
        {
            // Closing here releases the file on both success and failure.
            if (oStreamReader != null)
                oStreamReader.Close();
        }
    }

    /// <summary>
    /// Backup import (can be triggered manually by user).
    /// </summary>
    internal static void ImportFromBackupFile()
    {
        //Present an OpenFileDialog
        OpenFileDialog openFileDialog1 = new OpenFileDialog();

        //Prepare the OpenFileDialog
        openFileDialog1.DefaultExt = m_cSettingsFileExtension;
        openFileDialog1.Title = "Import from " + Application.ProductName + " Settings Backup File";
        openFileDialog1.RestoreDirectory = true;
        openFileDialog1.CheckFileExists = true;
        openFileDialog1.CheckPathExists = true;
        openFileDialog1.AddExtension = true;

        if (openFileDialog1.ShowDialog() == DialogResult.OK)//invoke
        {
            // On failure nothing changes and no message is shown. On success the imported settings
            // live only in memory until SaveSettings writes them.
            if (ImportSettingsFromSerializedFile(openFileDialog1.FileName))
                m_bSettingsFileFoundOnStartup = true;
        }
    }

    /// <summary>
    /// This static version of the ImportFromBackupFile method supports
    /// importing the last backup settings before command line conversion.
    /// </summary>
    /// <param name="sBackupSettingsPathAndFile">Complete path and filename of backup settings file.</param>
    /// <returns>False if the backup settings file does not exist.  Otherwise true.</returns>
    internal static bool CommandLineImportFromBackupFile(string sBackupSettingsPathAndFile)
    {
        //If the backup file exists then import unconditionally.
        if (File.Exists(sBackupSettingsPathAndFile))
        {
            // Both flags are set before the import, whatever its result. True is returned whenever
            // the file exists, even when its contents fail to import and the current store is
            // kept.
            m_bImportedForCommandLineConversion = true;
            m_bSettingsFileFoundOnStartup = true;
            ImportSettingsFromSerializedFile(sBackupSettingsPathAndFile);
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Export to backup file (can be triggered manually by user).
    /// </summary>
    internal static void ExportToBackupFile()
    {
        SaveFileDialog saveBackupFileDialog = new SaveFileDialog();
        saveBackupFileDialog.Title = "Backup " + Application.ProductName + " Settings File";
        saveBackupFileDialog.AddExtension = true;
        saveBackupFileDialog.RestoreDirectory = true;
        saveBackupFileDialog.OverwritePrompt = true;
        // The suggested name matches the main settings file's name.
        saveBackupFileDialog.FileName = Application.ProductName + m_cSettingsFileExtension;

        // Writes the whole in-memory store to the chosen file; the main settings file is not
        // touched.
        if (saveBackupFileDialog.ShowDialog() == DialogResult.OK)
            SaveSettings(saveBackupFileDialog.FileName);
    }

    /// <summary>
    /// Plain old save to serialized settings file...
    /// </summary>
    internal static void SaveSettings()
    {
        // Nothing in this class saves by itself; changes stay in memory until this is called.
        SaveSettings(m_sSettingsFile);
    }

    private static void SaveSettings(string sSettingsFile)
    {
        StreamWriter oStreamWriter = null;

        try
        {
            oStreamWriter = new StreamWriter(sSettingsFile, false, Encoding.Default);
            BinaryFormatter binForm = new BinaryFormatter();
            // The formatter writes raw bytes to the underlying stream, so the writer's encoding
            // never applies to the content.
            binForm.Serialize(oStreamWriter.BaseStream, m_oDorbevoStorage);
        }
        catch
        {
            // Failures are reported in a message box and never reach the caller.
            MessageBox.Show("The application settings could not be saved to " + sSettingsFile, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        finally
        {
            if (oStreamWriter != null)
                oStreamWriter.Close();
        }
    }

    #endregion Import settings or export settings

    #region Option values

    /// <summary>
    /// Revealed if settings file was found on startup
    /// </summary>
    internal static bool SettingsFileFoundOnStartup
    {
        get
        {
            return m_bSettingsFileFoundOnStartup;
        }
    }

    /// <summary>
    /// Get an option value by name.
    /// </summary>
    /// <param name="sOptionKey">Option name</param>
    /// <param name="sOptionDefault">Option default value</param>
    /// <returns>Option value</returns>
    internal static string GetOptionValue(string sOptionKey, string sOptionDefault)
    {
        // A key found only in UserSettings is moved to OptionSettings on first read, and after
        // that GetUserValue no longer returns it. The move stays in memory until the next save. A
        // null key throws ArgumentNullException from the dictionary.
        if (m_oDorbevoStorage.OptionSettings.ContainsKey(sOptionKey))
            return m_oDorbevoStorage.OptionSettings[sOptionKey];
        else if (m_oDorbevoStorage.UserSettings.ContainsKey(sOptionKey))
        {
            string sOptionValue = m_oDorbevoStorage.UserSettings[sOptionKey];
            m_oDorbevoStorage.UserSettings.Remove(sOptionKey);
            m_oDorbevoStorage.OptionSettings.Add(sOptionKey, sOptionValue);
            return sOptionValue;
        }
        else
            return sOptionDefault;
    }

    /// <summary>
    /// Set an option value by name.
    /// </summary>
    /// <param name="sOptionKey">Option name</param>
    /// <param name="sOptionValue">Option value</param>
    internal static void SetOptionValue(string sOptionKey, string sOptionValue)
    {
        // Writes OptionSettings only. A same-named key still in UserSettings is left there and is
        // no longer read by GetOptionValue, which checks OptionSettings first.
        if (m_oDorbevoStorage.OptionSettings.ContainsKey(sOptionKey))
            m_oDorbevoStorage.OptionSettings[sOptionKey] = sOptionValue;
        else
            m_oDorbevoStorage.OptionSettings.Add(sOptionKey, sOptionValue);
    }

    #endregion Option values

    #region User values

    /// <summary>
    /// Get a user value by name.
    /// </summary>
    /// <param name="sKey">User name</param>
    /// <param name="sDefault">User default value</param>
    /// <returns>User value</returns>
    internal static string GetUserValue(string sKey, string sDefault)
    {
        if (m_oDorbevoStorage.UserSettings.ContainsKey(sKey))
            return m_oDorbevoStorage.UserSettings[sKey];
        else
            return sDefault;
    }

    /// <summary>
    /// Set a user value by name.
    /// </summary>
    /// <param name="sKey">User name</param>
    /// <param name="sValue">User value</param>
    internal static void SetUserValue(string sKey, string sValue)
    {
        // Writes UserSettings only. GetOptionValue prefers OptionSettings, so a key already moved
        // there is not affected by this.
        if (m_oDorbevoStorage.UserSettings.ContainsKey(sKey))
            m_oDorbevoStorage.UserSettings[sKey] = sValue;
        else
            m_oDorbevoStorage.UserSettings.Add(sKey, sValue);
    }

    #endregion User values

    #region Dictionary of dictionaries of lists

    /// <summary>
    /// Retrieve a list of strings from the Dictionary of Dictionaries Of Lists
    /// </summary>
    /// <param name="sUsageKey">Usage Key</param>
    /// <param name="sDirectKey">Direct Key</param>
    /// <returns>List</returns>
    internal static List<string> GetListOfStringsForKey(string sUsageKey, string sDirectKey)
    {
        // A found list is the stored one, so caller changes alter the store. A missing entry
        // yields a new list that is not stored, and changes to it are lost unless passed to
        // WriteListOfStringsForKey.
        if (m_oDorbevoStorage.DictionaryOfDictionariesOfLists != null && m_oDorbevoStorage.DictionaryOfDictionariesOfLists.ContainsKey(sUsageKey) && m_oDorbevoStorage.DictionaryOfDictionariesOfLists[sUsageKey].ContainsKey(sDirectKey))
            return m_oDorbevoStorage.DictionaryOfDictionariesOfLists[sUsageKey][sDirectKey];
        else
            return new List<string>();
    }

    /// <summary>
    /// Save a list of strings to the Dictionary of Dictionaries Of Lists
    /// </summary>
    /// <param name="sUsageKey">usage key</param>
    /// <param name="sDirectKey">direct key</param>
    /// <param name="oList">list value</param>
    internal static void WriteListOfStringsForKey(string sUsageKey, string sDirectKey, List<string> oList)
    {
        if (m_oDorbevoStorage.DictionaryOfDictionariesOfLists != null)
        {
            if (!m_oDorbevoStorage.DictionaryOfDictionariesOfLists.ContainsKey(sUsageKey))
            {
                m_oDorbevoStorage.DictionaryOfDictionariesOfLists.Add(sUsageKey, new Dictionary<string, List<string>>());
            }

            // The caller's list is stored by reference, replacing any earlier list for the same
            // keys; a null list is stored too and later returned by GetListOfStringsForKey.
            if (m_oDorbevoStorage.DictionaryOfDictionariesOfLists[sUsageKey].ContainsKey(sDirectKey))
                m_oDorbevoStorage.DictionaryOfDictionariesOfLists[sUsageKey][sDirectKey] = oList;
            else
                m_oDorbevoStorage.DictionaryOfDictionariesOfLists[sUsageKey].Add(sDirectKey, oList);
        }
    }

    #endregion Dictionary of dictionaries of lists

    #region Resolved assemblies

    /// <summary>
    /// Save a successfully resolved assembly
    /// </summary>
    /// <param name="sSourcePath">string source path</param>
    /// <param name="sAssembly">string assembly name</param>
    /// <param name="sAssemblyPath">string assembly path</param>
    internal static void AddResolvedAssembly(string sSourcePath, string sAssembly, string sAssemblyPath)
    {
        // Keeps at most one entry per assembly name for each source path; the newest path replaces
        // the old entry and moves it to the end. For example [(A,p1),(B,p2)] plus (A,p3) gives
        // [(B,p2),(A,p3)].
        if (!m_oDorbevoStorage.ResolvedAssemblies.ContainsKey(sSourcePath))
        {
            m_oDorbevoStorage.ResolvedAssemblies.Add(sSourcePath, new List<KeyValuePair<string, string>>());
        }

        KeyValuePair<string, string> newResolvedAssembly = new KeyValuePair<string, string>(sAssembly, sAssemblyPath);
        // KeyValuePair equality compares key and value, so an identical pair leaves the list
        // untouched, order included.
        if (!m_oDorbevoStorage.ResolvedAssemblies[sSourcePath].Contains(newResolvedAssembly))
        {
            KeyValuePair<string, string> oFoundKV = new KeyValuePair<string, string>();
            bool bFound = false;
            foreach (KeyValuePair<string, string> item in m_oDorbevoStorage.ResolvedAssemblies[sSourcePath])
            {
                if (item.Key == sAssembly)
                {
                    oFoundKV = item;
                    bFound = true;
                    break;
                }
            }
            if (bFound)
                m_oDorbevoStorage.ResolvedAssemblies[sSourcePath].Remove(oFoundKV);
            // Entries under g_cLastUsed are written only when a caller passes it as the source
            // path.
            m_oDorbevoStorage.ResolvedAssemblies[sSourcePath].Add(newResolvedAssembly);
        }
    }

    /// <summary>
    /// Return the last successfully resolved assembly path
    /// </summary>
    /// <param name="sSourcePath">string source path</param>
    /// <param name="sAssembly">string assembly name</param>
    /// <returns>string assembly path</returns>
    internal static string LastResolvedAssemblyPath(string sSourcePath, string sAssembly)
    {
        KeyValuePair<string, string> oKV;
        // The source path's own entry wins and the g_cLastUsed entry is the fallback. An empty
        // string means neither has the assembly.
        if (m_oDorbevoStorage.ResolvedAssemblies.ContainsKey(sSourcePath) && KeyInListOfKeyValues(sAssembly, m_oDorbevoStorage.ResolvedAssemblies[sSourcePath], out oKV))
            return oKV.Value;
        else if (m_oDorbevoStorage.ResolvedAssemblies.ContainsKey(g_cLastUsed) && KeyInListOfKeyValues(sAssembly, m_oDorbevoStorage.ResolvedAssemblies[g_cLastUsed], out oKV))
            return oKV.Value;
        else
            return "";
    }

    #endregion Resolved assemblies

    #region Methods that support history dictionary list

    /// <summary>
    /// Save an item in the dictionary of generic lists of project key/value pairs
    /// </summary>
    /// <param name="sSource">source string</param>
    /// <param name="sTarget">target string</param>
    /// <param name="iNumberOfNotes">number of notes</param>
    /// <param name="iNumberOfWarnings">number of warnings</param>
    /// <param name="iNumberOfToDoTasks">number of to-do tasks</param>
    internal static void SaveHistoryItem(string sSource, string sTarget, int iNumberOfNotes, int iNumberOfWarnings, int iNumberOfToDoTasks)
    {
        // Stats text is notes@warnings@to-dos@date; e.g. 3, 1 and 0 give "3@1@0@" followed by the
        // current culture's short date.
        string sStats = iNumberOfNotes.ToString() + "@" + iNumberOfWarnings.ToString() + "@" + iNumberOfToDoTasks.ToString() + "@" + System.DateTime.Now.ToShortDateString();
        if (!m_oDorbevoStorage.HistoryItems.ContainsKey(sSource))
        {
            m_oDorbevoStorage.HistoryItems.Add(sSource, new List<KeyValuePair<string, string>>());
        }
        KeyValuePair<string, string> oFoundKV;
        // At most one entry per target. Saving again removes the old one and appends the new, so
        // the list runs from least to most recently saved.
        if (KeyInListOfKeyValues(sTarget, m_oDorbevoStorage.HistoryItems[sSource], out oFoundKV))
        {
            m_oDorbevoStorage.HistoryItems[sSource].Remove(oFoundKV);
        }
        KeyValuePair<string, string> oTargetAndStats = new KeyValuePair<string, string>(sTarget, sStats);
        m_oDorbevoStorage.HistoryItems[sSource].Add(oTargetAndStats);
    }

    /// <summary>
    /// Deletes an item in the dictionary of generic lists of project key/value pairs
    /// </summary>
    /// <param name="sSource">source project folder string</param>
    internal static void DeleteHistoryItem(string sSource)
    {
        // Removes every target recorded for the source.
        if (m_oDorbevoStorage.HistoryItems.ContainsKey(sSource))
            m_oDorbevoStorage.HistoryItems.Remove(sSource);
    }

    /// <summary>
    /// Clears all items in the dictionary of generic lists of project key/value pairs
    /// </summary>
    internal static void ClearAllHistoryItems()
    {
        m_oDorbevoStorage.HistoryItems.Clear();
    }

    /// <summary>
    /// Returns dictionary of generic lists of Files or Folder key/value pairs
    /// </summary>
    internal static Dictionary<string, List<KeyValuePair<string, string>>> DorbevoStorageHistoryItems
    {
        // Returns the live dictionary, so callers' changes are what the next save writes.
        get { return m_oDorbevoStorage.HistoryItems; }
    }

    #endregion Methods that support history dictionary list

    #region Methods that support the lists used by other classes

    /// <summary>
    /// Returns an list of replacement key/value pairs
    /// </summary>
    internal static List<KeyValuePair<string, string>> StringReplacementsList
    {
        // These properties return the stored collections themselves; callers edit them in place,
        // and the next save writes the edits.
        get { return m_oDorbevoStorage.StringReplacements; }
    }

    internal static List<KeyValuePair<string, string>> FunctionReplacementsList
    {
        get { return m_oDorbevoStorage.FunctionReplacements; }
    }

    /// <summary>
    /// Returns a dictionary of Types and list of its Members
    /// </summary>
    internal static Dictionary<string, List<string>> MemberReplacementsList
    {
        get { return m_oDorbevoStorage.MemberReplacements; }
    }

    /// <summary>
    /// Returns a dictionary of original types and the types they were converted to
    /// </summary>
    internal static Dictionary<string, string> TypeReplacementsList
    {
        get { return m_oDorbevoStorage.TypeReplacements; }
    }

    /// <summary>
    /// Returns a list of types that should be treated as value types
    /// </summary>
    internal static List<string> CPlusTargetTypeOverridesList
    {
        get { return m_oDorbevoStorage.CPlusTargetTypeOverrides; }
    }

    #endregion Methods that support the lists used by other classes

    #region Methods that support the project groups dictionary of lists

    /// <summary>
    /// Returns a list of key/value pairs for the specified project group
    /// </summary>
    /// <param name="sProjectGroup">string group name</param>
    /// <returns>a list of key/value pairs for the specified project group.  Each key is the path to the project file and each value is the path to store the converted project file.</returns>
    internal static List<KeyValuePair<string, string>> GroupProjects(string sProjectGroup)
    {
        // Unknown groups give null, unlike GetListOfStringsForKey, which gives an empty list; a
        // known group gives the stored list itself.
        if (m_oDorbevoStorage.ProjectGroups.ContainsKey(sProjectGroup))
            return m_oDorbevoStorage.ProjectGroups[sProjectGroup];
        else
            return null;
    }

    /// <summary>
    /// Returns a sorted list of the saved project group names
    /// </summary>
    internal static List<string> SortedProjectGroups
    {
        get
        {
            // Copying the keys lets sorting leave the dictionary alone. Sort uses the default
            // string comparer, which is culture-sensitive.
            List<string> sortedProjectGroups = new List<string>();
            foreach (string projGroup in m_oDorbevoStorage.ProjectGroups.Keys)
            {
                sortedProjectGroups.Add(projGroup);
            }
            if (sortedProjectGroups.Count > 0)
                sortedProjectGroups.Sort();
            return sortedProjectGroups;
        }
    }

    /// <summary>
    /// Returns a dictionary key collection of the saved project group names
    /// </summary>
    internal static Dictionary<string, List<KeyValuePair<string, string>>>.KeyCollection SavedProjectGroups
    {
        get
        {
            // The key collection is live, so adding or removing groups while it is being
            // enumerated throws InvalidOperationException.
            return m_oDorbevoStorage.ProjectGroups.Keys;
        }
    }

    /// <summary>
    /// Renames the project group.
    /// </summary>
    /// <param name="sOldName">string the old value of the project group</param>
    /// <param name="sNewName">string the new value of the project group</param>
    internal static void RenameProjectGroup(string sOldName, string sNewName)
    {
        // Does nothing when the old name is missing or the new name is already taken, which
        // includes renaming to the same name. The member list moves unchanged.
        if (m_oDorbevoStorage.ProjectGroups.ContainsKey(sOldName) && !m_oDorbevoStorage.ProjectGroups.ContainsKey(sNewName))
        {
            List<KeyValuePair<string, string>> oTemp = m_oDorbevoStorage.ProjectGroups[sOldName];
            m_oDorbevoStorage.ProjectGroups.Remove(sOldName);
            m_oDorbevoStorage.ProjectGroups.Add(sNewName, oTemp);
        }
    }

    /// <summary>
    /// Deletes the specified project group including all of its member files.
    /// </summary>
    /// <param name="sProjectGroup">string group to delete</param>
    internal static void DeleteProjectGroup(string sProjectGroup)
    {
        if (m_oDorbevoStorage.ProjectGroups.ContainsKey(sProjectGroup))
            m_oDorbevoStorage.ProjectGroups.Remove(sProjectGroup);
    }

    /// <summary>
    /// Indicates if the specified project group already exists
    /// </summary>
    /// <param name="sProjectGroup">string project group name</param>
    /// <returns>true if group exists; otherwise false</returns>
    internal static bool ProjectGroupExists(string sProjectGroup)
    {
        return m_oDorbevoStorage.ProjectGroups.ContainsKey(sProjectGroup);
    }

    /// <summary>
    /// Deletes the specified project's file name from the specified saved project group
    /// </summary>
    /// <param name="sProjectGroup">group from which to remove the project file</param>
    /// <param name="sSourceProjectFile">string complete project path and file name</param>
    internal static void DeleteProjectFromProjectGroup(string sProjectGroup, string sSourceProjectFile)
    {
        KeyValuePair<string, string> oFoundKV;
        // Only the first entry with this key is removed; AddProjectToGroup never adds a second
        // one.
        if (m_oDorbevoStorage.ProjectGroups.ContainsKey(sProjectGroup) && KeyInListOfKeyValues(sSourceProjectFile, m_oDorbevoStorage.ProjectGroups[sProjectGroup], out oFoundKV))
        {
            m_oDorbevoStorage.ProjectGroups[sProjectGroup].Remove(oFoundKV);
        }
    }

    /// <summary>
    /// Indicates whether the named project file path exists in the specified project group
    /// </summary>
    /// <param name="sProjectGroup">project group name</param>
    /// <param name="sSourceProjectFile">string complete path and file name of project file</param>
    /// <returns>true if the project file name already exists in the specified project group; otherwise false.</returns>
    internal static bool ProjectGroupContainsProjectFile(string sProjectGroup, string sSourceProjectFile)
    {
        if (m_oDorbevoStorage.ProjectGroups.ContainsKey(sProjectGroup) && KeyInListOfKeyValues(sSourceProjectFile, m_oDorbevoStorage.ProjectGroups[sProjectGroup]))
            return true;
        else
            return false;
    }

    /// <summary>
    /// Adds a project group to storage if it doesn't already exist
    /// </summary>
    /// <param name="sProjectGroup">string project group name to be added</param>
    internal static void AddProjectGroup(string sProjectGroup)
    {
        if (!m_oDorbevoStorage.ProjectGroups.ContainsKey(sProjectGroup))
            m_oDorbevoStorage.ProjectGroups.Add(sProjectGroup, new List<KeyValuePair<string, string>>());
    }

    /// <summary>
    /// Adds a project file to the project group
    /// </summary>
    /// <param name="sProjectGroup">string project group name</param>
    /// <param name="sSourceProjectFile">string complete path and filename to source project file being added to project group</param>
    /// <param name="sTargetPath">string complete path and filename of converted project file to be stored in project group</param>
    internal static void AddProjectToGroup(string sProjectGroup, string sSourceProjectFile, string sTargetPath)
    {
        // The group is created on demand, so callers need not call AddProjectGroup first.
        if (!m_oDorbevoStorage.ProjectGroups.ContainsKey(sProjectGroup))
            m_oDorbevoStorage.ProjectGroups.Add(sProjectGroup, new List<KeyValuePair<string, string>>());
        // A source file already in the group keeps its original target path; the new one is
        // ignored.
        if (KeyInListOfKeyValues(sSourceProjectFile, m_oDorbevoStorage.ProjectGroups[sProjectGroup]))
            return;//because it's already in there and doesn't need to be added again
        m_oDorbevoStorage.ProjectGroups[sProjectGroup].Add(new KeyValuePair<string, string>(sSourceProjectFile, sTargetPath));
    }

    #endregion Methods that support the project groups dictionary of lists

    #region Internal helper methods (Application Data Folder and Is Key In List Of KeyValue Pairs)

    /// <summary>
    /// Linear scan with ordinal, case-sensitive string equality, so paths that differ only in case
    /// count as different keys.
    /// </summary>
    private static bool KeyInListOfKeyValues(string sKey, List<KeyValuePair<string, string>> oListOfKeyValues)
    {
        foreach (KeyValuePair<string, string> oKV in oListOfKeyValues)
        {
            if (oKV.Key == sKey)
                return true;
        }
        return false;
    }

    private static bool KeyInListOfKeyValues(string sKey, List<KeyValuePair<string, string>> oListOfKeyValues, out KeyValuePair<string, string> oFoundKeyValuePair)
    {
        foreach (KeyValuePair<string, string> oKV in oListOfKeyValues)
        {
            if (oKV.Key == sKey)
            {
                oFoundKeyValuePair = oKV;
                return true;
            }
        }
        // When nothing matches, the out pair has a null key and a null value.
        oFoundKeyValuePair = new KeyValuePair<string, string>();
        return false;
    }

    /// <summary>
    /// Tries the roaming user path, then the local user path, then the common path, and returns the
    /// parent of the first one obtained.
    /// </summary>
    private static string ApplicationDataFolder
    {
        get
        {
            // Get the application data folder path
            string sFullFolderPath = "";

            //check UserAppDataPath
            bool bProblem = false;
            try
            {
                sFullFolderPath = Application.UserAppDataPath;
                if (string.IsNullOrEmpty(sFullFolderPath))
                    bProblem = true;
            }
            catch
            {
                //if there's a problem with UserAppDataPath then check LocalUserAppDataPath
                bProblem = true;
            }

            if (bProblem)
            {
                //check LocalUserAppDataPath
                bool bProblem2 = false;
                try
                {
                    sFullFolderPath = Application.LocalUserAppDataPath;
                    if (string.IsNullOrEmpty(sFullFolderPath))
                        bProblem2 = true;
                }
                catch
                {
                    //if there's a problem with LocalUserAppDataPath then check CommonAppDataPath
                    bProblem2 = true;
                }

                if (bProblem2)
                {
                    try
                    {
                        sFullFolderPath = Application.CommonAppDataPath;
                    }
                    catch
                    {
                        //do nothing - just continue with whatever sFullFolderPath already holds.
                    }
                }
            }

            //strip off last folder
            string sFullFolderPathConvertedJavaToVB;
            // UserAppDataPath ends in a version folder; taking its parent gives one folder shared
            // by all versions, so settings carry over between them.
            if (sFullFolderPath.Length > 0)
                sFullFolderPathConvertedJavaToVB = Directory.GetParent(sFullFolderPath).FullName;
            else
            {
                //old way:
                string sExePath = Application.ExecutablePath;
                // Fallback when no application data path was obtained: the folder holding the
                // executable.
                sFullFolderPathConvertedJavaToVB = Directory.GetParent(sExePath).FullName;
            }
            return sFullFolderPathConvertedJavaToVB;
        }
    }

    #endregion Internal helper methods (Application Data Folder and Is Key In List Of KeyValue Pairs)
}
