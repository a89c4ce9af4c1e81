using System.Collections.Generic;

class SourceFileInfo
{
	public string SourcePath;
	public SymbolTable Symbols;
	public CodeDocument Document;
	public ClassCollection Classes;
	public bool IsHeaderFile;
	public bool IsParsed;
	public List<string> Includes;
	public bool HasIncludes;
	public List<string> Defines;
	public bool IsConverted;
	public bool IsEmbedded;
	public bool HasErrors;
	public bool IsTemplate;
	public List<IncludeDirective> IncludeDirectives;
	public bool IsSkipped;
	public List<string> ReferencedFiles = new List<string>();
	public Dictionary<string, List<CFilesWithClassDefs>> ClassDefinitions = new Dictionary<string, List<CFilesWithClassDefs>>();
	public Dictionary<string, List<CFilesWithClassDefs>> ForwardDeclarations = new Dictionary<string, List<CFilesWithClassDefs>>();

	public SourceFileInfo(string in_path, CodeDocument in_document, ClassCollection in_classes, List<string> in_includes, List<string> in_defines)
	{
		this.SourcePath = in_path;
		this.Document = in_document;
		this.Classes = in_classes;
		this.Includes = in_includes;
		this.Defines = in_defines;
	}

	public void AddClassDefinitions(string fileName, string code, bool includeNested)
	{
		string[] classDefs = new string[0];
		string[] otherDefs = null;
		ClassDefinitionParser.GetClassDefinitions(code, includeNested, ref classDefs, ref otherDefs);
		if (! this.ClassDefinitions.ContainsKey(fileName)) {
			this.ClassDefinitions.Add(fileName, new List<CFilesWithClassDefs>());
		}
		this.ClassDefinitions[fileName].Add(new CFilesWithClassDefs(fileName, classDefs));
	}

	public void AddForwardDeclarations(string fileName, string code, bool includeNested)
	{
		string[] classDefs = new string[0];
		string[] otherDefs = null;
		ClassDefinitionParser.GetClassDefinitions(code, includeNested, ref classDefs, ref otherDefs);
		if (! this.ForwardDeclarations.ContainsKey(fileName)) {
			this.ForwardDeclarations.Add(fileName, new List<CFilesWithClassDefs>());
		}
		this.ForwardDeclarations[fileName].Add(new CFilesWithClassDefs(fileName, classDefs));
	}
}
