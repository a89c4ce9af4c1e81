/// <summary>
/// Two plain holders: one pairs a file name with a method's name and start position, the other
/// pairs a file name with its class definition strings.
/// </summary>
class CMethodEmbeddedInFileExists
{
	public string FileName;
	public int MethodStart;
	public string MethodName;

	public CMethodEmbeddedInFileExists(string in_file, int in_start, string in_title)
	{
		this.FileName = in_file;
		this.MethodStart = in_start;
		this.MethodName = in_title;
	}
}

class CFilesWithClassDefs {
    public string FileName;
    public string[] ClassDefinitions;

    public CFilesWithClassDefs(string in_file, string[] in_classDefs) {
        this.FileName = in_file;
        this.ClassDefinitions = in_classDefs;
    }
}
