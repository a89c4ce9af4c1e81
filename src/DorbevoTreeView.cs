using System.Collections.Generic;
using System.Windows.Forms;

internal class DorbevoTreeView
{
	/// <summary>
	/// Every node carries a Tag because Tag.ToString() is called on all of them. Folders get this
	/// marker and files get an empty string.
	/// </summary>
	private const string FOLDERTAG = "DorbevoFolderKey";
	private const int FOLDERIDX = 0;
	private const int FILEIDX = 1;

	/// <summary>
	/// Keyed by folder FullPath, so each key uses the TreeView path separator and begins with the
	/// root name.
	/// </summary>
	private Dictionary<string, TreeNode> pathRefs = new System.Collections.Generic.Dictionary<string, TreeNode>();
	private TreeView Src = null;
	private TreeNode rootNode = null;
	private string rootName = null;

	internal DorbevoTreeView(TreeView tv, string rn, List<string> paths)
	{
		rootName = rn;
		Src = tv;

		if (paths.Count > 0)
		{
			CreateRoot();
			Build(paths);
		}
	}

	private void CreateRoot()
	{
		rootNode = Src.Nodes.Add(rootName, rootName, FOLDERIDX, FOLDERIDX);
		rootNode.Tag = FOLDERTAG;
		pathRefs.Add(rootName, rootNode);
	}

	private void Add(string fullpath)
	{
		// Add the nodes needed for the specified path
		// Folders that are already present are reused; only the missing ones are added
		if (Src.Nodes.Count == 0)
		{
			CreateRoot();
		}

		string dir = Utilities.GetLongName(fullpath);
		string file = Utilities.GetShortName(fullpath);

		if (!pathRefs.ContainsKey(dir))
		{
			// the folder is not present yet, so find the deepest existing folder it belongs in, else the root
			TreeNode folder = FindDeepestFolder(dir, rootNode);

			string p = folder.FullPath;
			// With the folder at "R\a" and dir "R\a\b\c", the remainder "b\c" creates folder b and
			// then c below it.
			string rps = dir.Substring(p.Length);
			string ps = rps.TrimStart('\\');

			// split the rest of the path at each backslash '\\'
			// and create a folder node for each part below the previous one
			TreeNode curr = folder;
			int near;
			while ((near = ps.IndexOf("\\")) > -1)
			{
				string part = ps.Substring(0, near);
				curr = CreateFolderNode(curr, part);

				ps = ps.Substring(near).TrimStart('\\');
			}

			// The last segment has no backslash after it, so the loop leaves it for this call.
			CreateFolderNode(curr, ps);
		}

		// at this point, dir references the folder the file goes into
		CreateFileNode(pathRefs[dir], file);
	}

	private TreeNode CreateFileNode(TreeNode parent, string childfq)
	{
		TreeNode ret = null;

		if (parent.Nodes.Count == 0)
		{
			ret = parent.Nodes.Add(childfq, childfq, FILEIDX, FILEIDX);
		}
		else
		{
			bool foundIt = false;
			// Folders are skipped, so files stay after them in CompareTo order; a file that sorts
			// after all others is appended.
			for (int jdx = 0; jdx < parent.Nodes.Count; jdx++)
			{
				if (parent.Nodes[jdx].Tag.ToString() == FOLDERTAG)
				{
					continue;
				}
				if (parent.Nodes[jdx].Text.CompareTo(childfq) > 0)
				{
					ret = parent.Nodes.Insert(jdx, childfq, childfq, FILEIDX, FILEIDX);
					foundIt = true;
					break;
				}
			}

			if (!foundIt)
			{
				ret = parent.Nodes.Add(childfq, childfq, FILEIDX, FILEIDX);
			}
		}
		ret.Tag = "";
		return ret;
	}

	private TreeNode CreateFolderNode(TreeNode parent, string childfq)
	{
		TreeNode ret = null;

		if (parent.Nodes.Count > 0)
		{
			bool foundIt = false;
			for (int jdx = 0; jdx < parent.Nodes.Count; jdx++)
			{
				// Inserts before the first later-sorting folder or the first file, which keeps
				// folders sorted and ahead of files.
				if (parent.Nodes[jdx].Text.CompareTo(childfq) > 0 || parent.Nodes[jdx].Tag.ToString() != FOLDERTAG)
				{
					ret = parent.Nodes.Insert(jdx, childfq, childfq, FOLDERIDX, FOLDERIDX);
					foundIt = true;
					break;
				}
			}
			if (!foundIt)
			{
				ret = parent.Nodes.Add(childfq, childfq, FOLDERIDX, FOLDERIDX);
			}
		}
		else
		{
			ret = parent.Nodes.Add(childfq, childfq, FOLDERIDX, FOLDERIDX);
		}
		ret.Tag = FOLDERTAG;

		// Dictionary.Add throws on a duplicate key.
		if (!pathRefs.ContainsKey(ret.FullPath))
		{
			pathRefs.Add(ret.FullPath, ret);
		}

		return ret;
	}

	private TreeNode FindDeepestFolder(string name, TreeNode fromNode)
	{
		TreeNode ret = fromNode;

		bool done = false;
		while (!done)
		{
			bool found = false;

			foreach (TreeNode tn in ret.Nodes)
			{
				// The trailing backslash keeps "R\ab" from matching as if it were under "R\a".
				if (name == tn.FullPath || name.StartsWith(tn.FullPath + "\\"))
				{
					ret = tn;
					found = true;
					break;
				}
			}

			if (!found)
			{
				done = true;
				break;
			}
		}
		return ret;
	}

	internal TreeNode FindNode(string fdpath, TreeNode folderNode)
	{
		foreach (TreeNode tn in folderNode.Nodes)
		{
			// Checked first so FullPath is read only on nodes still attached to a TreeView.
			if (tn.TreeView != null && tn.FullPath == fdpath)
			{
				return tn;
			}
		}

		return null;
	}

	internal void Remove(TreeNode rem)
	{
		if (rem != null)
		{
			// a folder takes the path references of itself and everything below it along
			if (rem.Tag.ToString() == FOLDERTAG)
			{
				string pathKey = rem.FullPath;

				if (pathRefs.ContainsKey(pathKey))
				{
					pathRefs.Remove(pathKey);
				}

				// collect all the path references under this folder path, remove them
				List<string> toRemove = new List<string>();
				foreach (string fpath in pathRefs.Keys)
				{
					if (fpath == pathKey || fpath.StartsWith(pathKey + "\\"))
					{
						toRemove.Add(fpath);
					}
				}

				foreach (string rmth in toRemove)
				{
					pathRefs.Remove(rmth);
				}
			}

			TreeNode par = rem;
			TreeNode next = rem;
			// Climbs while the parent has only this one child, so folders emptied by the removal
			// go with it, up to the root.
			while (par.Parent != null)
			{
				par = par.Parent;

				if (par.Nodes.Count != 1)
				{
					break;
				}
				else
				{
					// a parent folder left with only this node would become empty, so it goes too
					if (pathRefs.ContainsKey(par.FullPath))
					{
						pathRefs.Remove(par.FullPath);
					}
					next = par;
				}
			}

			next.Remove();

			// Add recreates the root once the view is empty.
			if (Src.Nodes.Count == 0)
			{
				rootNode = null;
			}
		}
	}

	internal void Build(List<string> paths)
	{
		// add the nodes for each path
		foreach (string path in paths)
		{
			Add(path);
		}

		Src.ExpandAll();
	}

	internal List<string> Paths
	{
		get
		{
			List<string> temps = new System.Collections.Generic.List<string>();
			if (rootNode != null)
			{
				// Only files are listed, so a folder without files adds nothing.
				GetPathsRecurse(rootNode, temps);
			}
			return temps;
		}
	}

	internal void GetPathsRecurse(TreeNode parent, List<string> paths)
	{
		if (parent.Tag.ToString() == FOLDERTAG)
		{
			if (parent.Nodes != null)
			{
				foreach (TreeNode tn in parent.Nodes)
				{
					if (tn.Tag.ToString() == FOLDERTAG)
					{
						GetPathsRecurse(tn, paths);
					}
					else
					{
						paths.Add(tn.FullPath);
					}
				}
			}
		}
		else
		{
			paths.Add(parent.FullPath);
		}
	}

}
