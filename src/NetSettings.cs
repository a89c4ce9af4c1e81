/*
 * Exposes conversion options as typed static properties, each backed by a TorbeLio option value
 * stored under a fixed display-text key. The boolean options are written as lowercase "true" or
 * "false" and read back with Convert.ToBoolean, so a missing value becomes false. Region handling
 * is kept as a string that defaults to HandlingRegionComment.
 */
using System;

internal static class NetSettings
{
	private const string HandlingRegionOption = "Handling of Region";
	private const string LegacyForEachOption = "Legacy ForEach Conversion";
	private const string BypassAttributeConversionOption = "Bypass Attribute Conversion";
	private const string UseStringEqualsOption = "Use String Equals Helper Method";
	internal const string HandlingRegionComment = "comment";
	internal const string HandlingRegionRemove = "remove";

	internal static bool AttributeConversionBypass
	{
		get
		{
			return Convert.ToBoolean(TorbeLio.GetOptionValue(BypassAttributeConversionOption, "false"));
		}
		set
		{
			TorbeLio.SetOptionValue(BypassAttributeConversionOption, value.ToString().ToLower());
		}
	}

	internal static bool UseStringEqualsHelperMethod
	{
		get
		{
			return Convert.ToBoolean(TorbeLio.GetOptionValue(UseStringEqualsOption, "false"));
		}
		set
		{
			TorbeLio.SetOptionValue(UseStringEqualsOption, value.ToString().ToLower());
		}
	}

	internal static bool UseOldEnumerators
	{
		get
		{
			return Convert.ToBoolean(TorbeLio.GetOptionValue(LegacyForEachOption, "false"));
		}
		set
		{
			TorbeLio.SetOptionValue(LegacyForEachOption, value.ToString().ToLower());
		}
	}

	internal static string HandlingRegions
	{
		get
		{
			return TorbeLio.GetOptionValue(HandlingRegionOption, HandlingRegionComment);
		}
		// The value is stored as given and is not checked against HandlingRegionComment or
		// HandlingRegionRemove.
		set
		{
			TorbeLio.SetOptionValue(HandlingRegionOption, value);
		}
	}
}
