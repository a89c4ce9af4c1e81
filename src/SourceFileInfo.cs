/*
 * Holds per-file state for a C++ source during analysis: its path, parse results, include and
 * define lists, status flags, and class definitions and forward declarations grouped by file name.
 * Both Add methods follow one flow: LineAnalysis.GetParameterParts extracts class parts from the
 * code, and the result is appended under the file name.
 */
using System.Collections.Generic;
using CPlusPlusToJavaConverter;
using Cplusplus2Java;

class SourceFileInfo
{
	public string SourcePath;
	public PackageInfo Symbols;
	public TypeKind Document;
	public TypeCategory Classes;
	public bool IsHeaderFile;
	public bool IsParsed;
	public List<string> Includes;
	public bool HasIncludes;
	public List<string> Defines;
	public bool IsConverted;
	public bool IsEmbedded;
	public bool HasErrors;
	public bool IsTemplate;
	public List<TransferOption> IncludeDirectives;
	public bool IsSkipped;
	public List<string> ReferencedFiles = new List<string>();
	public Dictionary<string, List<CFilesWithClassDefs>> ClassDefinitions = new Dictionary<string, List<CFilesWithClassDefs>>();
	public Dictionary<string, List<CFilesWithClassDefs>> ForwardDeclarations = new Dictionary<string, List<CFilesWithClassDefs>>();

	/// <summary>
	/// Only five fields are set here; the bool flags start false, and Symbols and IncludeDirectives
	/// stay null unless assigned.
	/// </summary>
	public SourceFileInfo(string in_path, TypeKind in_document, TypeCategory in_classes, List<string> in_includes, List<string> in_defines)
	{
		this.SourcePath = in_path;
		this.Document = in_document;
		this.Classes = in_classes;
		this.Includes = in_includes;
		this.Defines = in_defines;
	}

	/// <summary>
	/// Each call appends a new entry, so repeated calls for one file name leave several lists under
	/// that key. If GetParameterParts leaves classDefs untouched, the entry holds an empty array;
	/// otherDefs is discarded.
	/// </summary>
	public void AddClassDefinitions(string fileName, string code, bool includeNested)
	{
		string[] classDefs = new string[0];
		string[] otherDefs = null;
		cpptojavaport.LineAnalysis.GetParameterParts(code, includeNested, ref classDefs, ref otherDefs);
		if (! this.ClassDefinitions.ContainsKey(fileName)) {
			this.ClassDefinitions.Add(fileName, new List<CFilesWithClassDefs>());
		}
		this.ClassDefinitions[fileName].Add(new CFilesWithClassDefs(fileName, classDefs));
	}

	public void AddForwardDeclarations(string fileName, string code, bool includeNested)
	{
		string[] classDefs = new string[0];
		string[] otherDefs = null;
		cpptojavaport.LineAnalysis.GetParameterParts(code, includeNested, ref classDefs, ref otherDefs);
		if (! this.ForwardDeclarations.ContainsKey(fileName)) {
			this.ForwardDeclarations.Add(fileName, new List<CFilesWithClassDefs>());
		}
		this.ForwardDeclarations[fileName].Add(new CFilesWithClassDefs(fileName, classDefs));
	}
}
