/*
 * Records and checks acceptance of the license agreement, keeping demo and standard acceptance
 * under separate TorbeLio user values. AcceptEula stores "true" under the key for the current
 * edition, and AcceptedEula reads that key back.
 */
using System;

internal static class DorbevoRegistry
{
	private const string AcceptedDemoText = "Accepted Demo";
	private const string AcceptedStandardText = "Accepted Standard";

	internal static bool AcceptedEula()
	{
		if (_g19._g21 == ProductEdition.Demo)
		{
			if (Convert.ToBoolean(TorbeLio.GetUserValue(AcceptedDemoText, "false")))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else if (TorbeLio.SettingsFileFoundOnStartup)
		{
			if (Convert.ToBoolean(TorbeLio.GetUserValue(AcceptedStandardText, "false")))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}

	}

	internal static void AcceptEula()
	{
		if (_g19._g21 == ProductEdition.Demo)
		{
			TorbeLio.SetUserValue(AcceptedDemoText, "true");
		}
		else
		{
			TorbeLio.SetUserValue(AcceptedStandardText, "true");
		}
	}
}
