using System;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The program's globals: the edition, the main form, the command-line flag, and what start-up,
/// the settings import and the Help menu share.
/// </summary>
internal static class _g19
{
	private const string RenamingTokenKey = "Renaming Token";
	private const string RenamingTokenSuffixKey = "Renaming Token Suffix";
	private const string BypassUpgradeNotificationKey = "Bypass Upgrade Notification";

	/// <summary>The edition: Main sets Demo, and nothing sets it otherwise.</summary>
	internal static ProductEdition _g21;

	/// <summary>The password of the keyword table (_g1739).</summary>
	internal const string _g24 = "CPPtoJavaConverter-2.9.0.0";

	/// <summary>True while converting from the command line, without asking.</summary>
	internal static bool _g25;

	/// <summary>The main form.</summary>
	internal static Form _g37;

	/// <summary>The edition details that the splash screen and the About box show.</summary>
	internal static string splashScreenJumpAhead
	{
		get { return _g21 + " Edition"; }
	}

	/// <summary>The Demo edition has no registration.</summary>
	internal static bool BypassRegistration
	{
		get { return _g21 == ProductEdition.Demo; }
	}

	/// <summary>The build date of the running program.</summary>
	internal static string BuildDate
	{
		get { return File.GetLastWriteTime(typeof(_g19).Assembly.Location).ToLongDateString(); }
	}

	/// <summary>The latest build date known: with no update server, the running build.</summary>
	internal static string CompilationDate
	{
		get { return BuildDate; }
	}

	internal static bool BypassUpgradeNotification
	{
		get { return Convert.ToBoolean(TorbeLio.GetOptionValue(BypassUpgradeNotificationKey, "false")); }
		set { TorbeLio.SetOptionValue(BypassUpgradeNotificationKey, value.ToString().ToLower()); }
	}

	internal static string RenamingToken_Token
	{
		get { return TorbeLio.GetOptionValue(RenamingTokenKey, "_Renamed"); }
		set { TorbeLio.SetOptionValue(RenamingTokenKey, value); }
	}

	internal static bool RenamingToken_Suffix
	{
		get { return Convert.ToBoolean(TorbeLio.GetOptionValue(RenamingTokenSuffixKey, "true")); }
		set { TorbeLio.SetOptionValue(RenamingTokenSuffixKey, value.ToString().ToLower()); }
	}

	/// <summary>
	/// No registration code is valid for this build: the code is refused with the program's message and the edition stays.
	/// </summary>
	internal static void GetUserRegCode(string registeredName, string registrationDate, bool showMessages)
	{
		if (showMessages)
		{
			WarningHelper.ShowError(WarningHelper.EncodedMessage1);
		}
	}

	/// <summary>No registration code format is known to this build: nothing is read from the code.</summary>
	internal static void ParseRegCode(string registrationCode, out string registeredName, out string registrationDate)
	{
		registeredName = "";
		registrationDate = "";
	}

	/// <summary>
	/// Applies the settings after they were imported: the replacement lists, the history list, the pane widths and the menus.
	/// </summary>
	internal static void ApplySettings(Form mainForm)
	{
		StringReplacements.Load();
		DorbevoMemberReplacementManager.LoadReplacementsFromSettings();
		Function_Replacements.Set_Function_Replacements();
		((frmMain)mainForm).applySettings();
	}

	/// <summary>Sets the menu and toolbar commands for the tab that is showing.</summary>
	internal static void SetButtonsAndCommandsAvailability()
	{
		((frmMain)_g37).setButtonsAndCommands();
	}

	/// <summary>Help → Updates: the build dates and where to download.</summary>
	internal static void _g45(bool upgrade)
	{
		new frmUpdateAndUpgrade(_g37, Application.ProductName, upgrade, null, "", "", upgrade);
	}
}
