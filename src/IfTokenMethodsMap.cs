/*
 * Records how one method maps for conversion: its name, its parameter list text, its template
 * arguments, the import list the parse tree gives for that name, and flags for checked exceptions
 * and coalescing. Clone returns a copy with its own lists, so they can change without touching the
 * original's.
 */
using System.Collections.Generic;

/// <summary>
/// class IfTokenMethodsMap : this class holds all the information about the CCC mapping for
/// other methods
/// </summary>
internal class IfTokenMethodsMap
{
	internal string CcsMethodData;
	internal string ParametersListAsString;
	internal List<CMethodEmbeddedInFileExists> NamespaceImportList;
	internal bool HasCheckedExceptions;
	internal bool IsCoalesced;

	internal List<string> TargetTemplateParams = new List<string>();

	internal IfTokenMethodsMap(string methodName, List<string> templateArguments, string parametersListAsString, bool TCEForMCS)
	{
		CcsMethodData = methodName;
		// Keeps the caller's list itself in place of the initialized empty list, so a null
		// argument leaves this field null.
		TargetTemplateParams = templateArguments;
		ParametersListAsString = parametersListAsString;
		// Looked up once, from the method name given here.
		NamespaceImportList = ParseTree.GetIndexers(CcsMethodData);
		HasCheckedExceptions = TCEForMCS;
	}

	private IfTokenMethodsMap()
	{
	}

	internal IfTokenMethodsMap Clone
	{
		get
		{
			IfTokenMethodsMap newMap = new IfTokenMethodsMap();

			// A null or empty source list leaves the clone's NamespaceImportList null, while its
			// TargetTemplateParams still starts as an empty list.
			if (NamespaceImportList != null && NamespaceImportList.Count > 0)
			{
				CMethodEmbeddedInFileExists[] nid = new CMethodEmbeddedInFileExists[NamespaceImportList.Count];

				NamespaceImportList.CopyTo(nid, 0);
				newMap.NamespaceImportList = new List<CMethodEmbeddedInFileExists>();
				newMap.NamespaceImportList.AddRange(nid);
			}
			if (TargetTemplateParams != null && TargetTemplateParams.Count > 0)
			{
				string[] temp_string = new string[TargetTemplateParams.Count];

				TargetTemplateParams.CopyTo(temp_string, 0);
				newMap.TargetTemplateParams.AddRange(temp_string);
			}
			newMap.CcsMethodData = CcsMethodData;
			newMap.ParametersListAsString = ParametersListAsString;
			newMap.HasCheckedExceptions = HasCheckedExceptions;
			newMap.IsCoalesced = IsCoalesced;
			return newMap;
		}

	}
}
