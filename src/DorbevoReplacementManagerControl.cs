/// <summary>
/// Event helpers for a Windows Forms editor of replacement rules. objListView2 lists class keys
/// with a comment column, and objListView3 lists the members of the selected class, each row's Tag
/// holding its DorbevoMemberReplacement. The handlers change the list views and two caller-owned
/// dictionaries, one of rules and one of class comments, but never
/// DorbevoMemberReplacementManager's live rules; they read only its Keys. The bool results report
/// whether the caller's data changed.
/// </summary>
internal static class DorbevoReplacementManagerControl
{
	/// <summary>
	/// Fills the comment column from TypeReplacementTable.GetReplacement, not from the comment
	/// dictionary; rows are appended without clearing the view.
	/// </summary>
	internal static void PopulateClassList(System.Windows.Forms.ListView objListView2)
	{
		System.Collections.Generic.List<string> arrKeys = DorbevoMemberReplacementManager.Keys;
		foreach (string item in arrKeys)
		{
			System.Windows.Forms.ListViewItem lvItem = new System.Windows.Forms.ListViewItem();
			lvItem.Text = item;
			lvItem.SubItems.Add(TypeReplacementTable.GetReplacement(item));
			objListView2.Items.Add(lvItem);
		}
	}
	internal static void ButtonClassNewClicked(System.Windows.Forms.Form frm, System.Windows.Forms.ListView objListView2, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DorbevoMemberReplacement>> objClassMemberReplacements, System.Collections.Generic.Dictionary<string, string> objCommentDictionary)
	{
		bool blnOk;
		string strNewClassName;
		string strCommentInfo;
		// The form's constructor reports its result through out parameters; it is given the
		// manager's saved keys, not the keys of objClassMemberReplacements.
		new frmTypeReplacement(frm, DorbevoMemberReplacementManager.Keys, out blnOk, "", "", out strNewClassName, out strCommentInfo);
		if (blnOk)
		{
			// Removing first lets an existing name take the new comment instead of making Add
			// throw on a duplicate key.
			if (objCommentDictionary.ContainsKey(strNewClassName))
			{
				objCommentDictionary.Remove(strNewClassName);
			}
			objCommentDictionary.Add(strNewClassName, strCommentInfo);
			System.Windows.Forms.ListViewItem lvItem = new System.Windows.Forms.ListViewItem();
			lvItem.Text = strNewClassName;
			lvItem.SubItems.Add(strCommentInfo);
			objListView2.Items.Add(lvItem);
			// A name that already has rules keeps them; only a missing key gets an empty list.
			if (objClassMemberReplacements.ContainsKey(strNewClassName) == false)
			{
				objClassMemberReplacements.Add(strNewClassName, new System.Collections.Generic.List<DorbevoMemberReplacement>());
			}
		}
	}
	internal static bool ButtonClassDeleteClicked(System.Windows.Forms.Form frm, System.Windows.Forms.ListView objListView2, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DorbevoMemberReplacement>> objClassMemberReplacements, System.Collections.Generic.Dictionary<string, string> objCommentDictionary)
	{
		// Acts only on the first selected row; with nothing selected it returns false.
		if (objListView2.SelectedItems.Count > 0)
		{
			string ClassBeingDeleted = objListView2.SelectedItems[0].Text;
			if (objClassMemberReplacements.ContainsKey(ClassBeingDeleted))
			{
				System.Collections.Generic.List<DorbevoMemberReplacement> CurMemberChangeArray = objClassMemberReplacements[ClassBeingDeleted];
				// Asks for confirmation only when the class has rules; answering No returns false
				// and changes nothing.
				if (CurMemberChangeArray.Count > 0)
				{
					if (System.Windows.Forms.MessageBox.Show(frm, "There are replacements specified for this class - are you sure you want to delete it?", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
					{
						return false;
					}
				}
				objClassMemberReplacements.Remove(ClassBeingDeleted);
			}
			if (objCommentDictionary.ContainsKey(ClassBeingDeleted))
			{
				objCommentDictionary.Remove(ClassBeingDeleted);
			}
			// The row and comment are removed even when the class had no rule entry, and the
			// result is still true.
			objListView2.Items.Remove(objListView2.SelectedItems[0]);
			return true;
		}
		return false;
	}
	internal static bool ButtonClassEditClicked(System.Windows.Forms.Form frm, System.Windows.Forms.ListView objListView2, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DorbevoMemberReplacement>> objClassMemberReplacements, System.Collections.Generic.Dictionary<string, string> objCommentDictionary)
	{
		if (objListView2.SelectedItems.Count > 0)
		{
			string OriginalClassName = objListView2.SelectedItems[0].Text;
			string OriginalClassCommentInfo;
			// A class with no comment entry is edited with an empty comment.
			if (objCommentDictionary.ContainsKey(OriginalClassName))
			{
				OriginalClassCommentInfo = objCommentDictionary[OriginalClassName];
			}
			else
			{
				OriginalClassCommentInfo = "";
			}
			bool blnOk;
			string strNewClassName, strCommentInfo;
			new frmTypeReplacement(frm, DorbevoMemberReplacementManager.Keys, out blnOk, OriginalClassName, OriginalClassCommentInfo, out strNewClassName, out strCommentInfo);
			if (blnOk)
			{
				// The comment moves from the old name to the new one; removing both names first
				// keeps Add from throwing.
				if (objCommentDictionary.ContainsKey(OriginalClassName))
				{
					objCommentDictionary.Remove(OriginalClassName);
				}
				if (objCommentDictionary.ContainsKey(strNewClassName))
				{
					objCommentDictionary.Remove(strNewClassName);
				}
				objCommentDictionary.Add(strNewClassName, strCommentInfo);
				// The old row is removed and a new one appended, so the edited class moves to the
				// end of the list.
				objListView2.Items.Remove(objListView2.SelectedItems[0]);
				System.Windows.Forms.ListViewItem lvItem = new System.Windows.Forms.ListViewItem();
				lvItem.Text = strNewClassName;
				lvItem.SubItems.Add(strCommentInfo);
				objListView2.Items.Add(lvItem);
				// Returns true only for a rename; confirming with the same name still updates the
				// comment and row but returns false.
				if (OriginalClassName != strNewClassName)
				{
					// When the new name already has an entry, nothing is moved and both entries
					// stay. Otherwise the same list object moves under the new name; the rules are
					// not copied.
					if (objClassMemberReplacements.ContainsKey(strNewClassName) == false)
					{
						if (objClassMemberReplacements.ContainsKey(OriginalClassName))
						{
							System.Collections.Generic.List<DorbevoMemberReplacement> CurMemberChangeArray = objClassMemberReplacements[OriginalClassName];
							objClassMemberReplacements.Add(strNewClassName, CurMemberChangeArray);
							objClassMemberReplacements.Remove(OriginalClassName);
						}
						else
						{
							objClassMemberReplacements.Add(strNewClassName, new System.Collections.Generic.List<DorbevoMemberReplacement>());
						}
					}
					return true;
				}
			}
		}
		return false;
	}
	internal static void ButtonClassAddMemberClicked(System.Windows.Forms.Form frm, System.Windows.Forms.ListView objListView2, System.Windows.Forms.ListView objListView3, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DorbevoMemberReplacement>> objClassMemberReplacements)
	{
		if (objListView2.SelectedItems.Count > 0)
		{
			string ClassBeingAdded = objListView2.SelectedItems[0].Text;
			frmMemberReplacement objChange = new frmMemberReplacement();
			// The dialog returns null on cancel. The selected class must be a key in
			// objClassMemberReplacements, or the indexer below throws KeyNotFoundException.
			DorbevoMemberReplacement objNew = objChange.AddMemberReplacement(frm, objClassMemberReplacements, ClassBeingAdded);
			if (objNew != null)
			{
				objClassMemberReplacements[ClassBeingAdded].Add(objNew);
				AddMemberListItem(objNew, objListView3);
			}
		}
	}
	internal static bool ButtonClassDeleteMemberClicked(System.Windows.Forms.ListView objListView2, System.Windows.Forms.ListView objListView3, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DorbevoMemberReplacement>> objClassMemberReplacements)
	{
		if (objListView2.SelectedItems.Count > 0)
		{
			string ClassBeingDeleted = objListView2.SelectedItems[0].Text;
			if (objClassMemberReplacements.ContainsKey(ClassBeingDeleted))
			{
				if (objListView3.SelectedItems.Count > 0)
				{
					// The row's Tag holds the rule object itself, so Remove finds it by reference.
					DorbevoMemberReplacement objReplace = (DorbevoMemberReplacement)objListView3.SelectedItems[0].Tag;
					if (objReplace != null)
					{
						objClassMemberReplacements[ClassBeingDeleted].Remove(objReplace);
						// The row stays in objListView3; true tells the caller the member list
						// changed.
						return true;
					}
				}
			}
		}
		return false;
	}
	internal static void RefreshClassMembers(System.Windows.Forms.ListView objListView2, System.Windows.Forms.ListView objListView3, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DorbevoMemberReplacement>> objClassMemberReplacements)
	{
		if (objListView2.SelectedItems.Count > 0)
		{
			string ClassBeingDeleted = objListView2.SelectedItems[0].Text;
			if (objClassMemberReplacements.ContainsKey(ClassBeingDeleted))
			{
				// Rows are appended; objListView3 is not cleared here, so a caller wanting a fresh
				// list must clear it first.
				foreach (DorbevoMemberReplacement objReplace in objClassMemberReplacements[ClassBeingDeleted])
				{
					AddMemberListItem(objReplace, objListView3);
				}
			}
		}
	}
	private static void AddMemberListItem(DorbevoMemberReplacement objReplace, System.Windows.Forms.ListView objListView3)
	{
		System.Windows.Forms.ListViewItem lvItem = new System.Windows.Forms.ListViewItem();
		lvItem.Text = objReplace.ClassMemberName;
		string strComment;
		// The kind column reads, for example, "Static Method" for a rule with IsInstance false and
		// IsMethod true.
		if (objReplace.IsInstance)
		{
			if (objReplace.IsMethod)
			{
				strComment = "Instance Method";
			}
			else
			{
				strComment = "Instance Field";
			}
		}
		else
		{
			if (objReplace.IsMethod)
			{
				strComment = "Static Method";
			}
			else
			{
				strComment = "Static Field";
			}
		}
		lvItem.SubItems.Add(strComment);
		lvItem.SubItems.Add(objReplace.NumberOfArguments.ToString());
		// Delete and edit read the rule back from Tag, so each row must carry its own rule object.
		lvItem.Tag = objReplace;
		objListView3.Items.Add(lvItem);
	}
	internal static bool ButtonClassEditMemberClicked(System.Windows.Forms.Form frm, System.Windows.Forms.ListView objListView2, System.Windows.Forms.ListView objListView3, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DorbevoMemberReplacement>> objClassMemberReplacements)
	{
		if (objListView2.SelectedItems.Count > 0 && objListView3.SelectedItems.Count > 0)
		{
			string ClassBeingChanged = objListView2.SelectedItems[0].Text;
			DorbevoMemberReplacement objReplace = (DorbevoMemberReplacement)objListView3.SelectedItems[0].Tag;
			// The index is taken before the dialog because EditMemberReplacement may hand back a
			// different object through ref, which IndexOf could not then find.
			int I = objClassMemberReplacements[ClassBeingChanged].IndexOf(objReplace);
			frmMemberReplacement objChange = new frmMemberReplacement();
			if (objChange.EditMemberReplacement(frm, ref objReplace, objClassMemberReplacements, ClassBeingChanged))
			{
				objClassMemberReplacements[ClassBeingChanged].RemoveAt(I);
				// Keeps the rule in its old position. Example: with three rules, editing the last
				// (I = 2) leaves two after RemoveAt, so Add puts it back at index 2; for I = 0
				// Insert puts it back first.
				if (I == objClassMemberReplacements[ClassBeingChanged].Count)
				{
					objClassMemberReplacements[ClassBeingChanged].Add(objReplace);
				}
				else
				{
					objClassMemberReplacements[ClassBeingChanged].Insert(I, objReplace);
				}
				objListView2.SelectedItems[0].Tag = objReplace;
				return true;
			}
		}
		return false;
	}
}
