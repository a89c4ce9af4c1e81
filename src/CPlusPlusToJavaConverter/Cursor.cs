/*
 * Keeps the wait cursor until every Add has a matching Remove: nested calls count up, Remove
 * floors the count at zero, and Reset forces the default cursor.
 */
using System.Windows.Forms;
using System.Diagnostics;
namespace CPlusPlusToJavaConverter {
	internal static class WaitCursor {
		private static int count = 0; //Counts how many wait cursor requests are active
		[DebuggerHidden]
		internal static void Add() {
			count += 1;
			Cursor.Current = Cursors.WaitCursor;
		}
		[DebuggerHidden]
		internal static void Remove() {
			count -= 1;
			if (count < 0) {
				count = 0;
			}
			if (count == 0) {
				Cursor.Current = Cursors.Default;
			}
		}
		[DebuggerHidden]
		internal static void Reset() {
			count = 0;
			Cursor.Current = Cursors.Default;
		}
	}
}
