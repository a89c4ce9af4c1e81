using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

/// <summary>Shows a code file in a compare pane.</summary>
internal static class Conversion
{
	internal static void FormatCode(RichTextBox textBox, string code, Dictionary<string, string> variables, List<string> strippedLines, string fileName, bool option)
	{
		textBox.Text = code;
	}
}

/// <summary>Reading code files under the invariant culture, and back.</summary>
internal static class MainForm
{
	private static CultureInfo savedCulture;

	internal static void SetThreadCulture()
	{
		// Only one saved culture is kept, so calls must not nest. A second call before the reset
		// would save the invariant culture itself.
		savedCulture = Thread.CurrentThread.CurrentCulture;
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
	}

	internal static void ResetThreadCulture()
	{
		// Restores what the last SetThreadCulture saved, so call it afterwards on the same thread.
		Thread.CurrentThread.CurrentCulture = savedCulture;
	}
}
