using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// The folder history: the last target folder, the history list's sort order, and filling the list.
/// </summary>
internal static class FolderHistory
{
	private const string LastTargetFolderKey = "Last Target Folder";
	private const string HistorySortColumnKey = "History Sort Column";
	private const string HistorySortDescendingKey = "History Sort Descending";

	/// <summary>The last target folder.</summary>
	internal static string LastTargetFolder
	{
		get { return TorbeLio.GetUserValue(LastTargetFolderKey, ""); }
		set { TorbeLio.SetUserValue(LastTargetFolderKey, value); }
	}

	/// <summary>The column the history list is sorted by.</summary>
	internal static int HistorySortColumn
	{
		// Stored as text; a stored value that is not a whole number makes Convert.ToInt32 throw a
		// FormatException.
		get { return Convert.ToInt32(TorbeLio.GetUserValue(HistorySortColumnKey, "0")); }
		set { TorbeLio.SetUserValue(HistorySortColumnKey, value.ToString()); }
	}

	/// <summary>True when the history list is sorted descending.</summary>
	internal static bool HistorySortDescending
	{
		get { return Convert.ToBoolean(TorbeLio.GetUserValue(HistorySortDescendingKey, "false")); }
		// Written as "true" or "false" in lower case; Convert.ToBoolean ignores case when reading
		// it back.
		set { TorbeLio.SetUserValue(HistorySortDescendingKey, value.ToString().ToLower()); }
	}

	/// <summary>
	/// Fills the history list from the stored history items (source, target, then the date, notes, warnings and tasks
	/// of the stats "notes@warnings@tasks@date"), and sorts it as it was last sorted.
	/// </summary>
	internal static void FillHistoryList(ListView historyList, ListViewColumnSorter sorter)
	{
		// BeginUpdate and EndUpdate bracket the clearing, adding and sorting, so the list repaints
		// once at the end.
		historyList.BeginUpdate();
		historyList.Items.Clear();
		foreach (KeyValuePair<string, List<KeyValuePair<string, string>>> source in TorbeLio.DorbevoStorageHistoryItems)
		{
			foreach (KeyValuePair<string, string> targetAndStats in source.Value)
			{
				// Each stats value needs at least four '@' fields, or the indexing below throws;
				// "3@1@0@d" gives date d, notes 3, warnings 1, tasks 0.
				string[] stats = targetAndStats.Value.Split('@');
				historyList.Items.Add(new ListViewItem(new string[] { source.Key, targetAndStats.Key, stats[3], stats[0], stats[1], stats[2] }));
			}
		}
		historyList.ListViewItemSorter = sorter;
		sorter.SortByColumn(HistorySortColumn, HistorySortDescending, false);
		historyList.EndUpdate();
	}
}
