/// <summary>
/// class HeaderTokenizer
/// 
/// description	: Simple string tokenizer to strip the filename from an #include statement.
/// </summary>
internal class HeaderTokenizer
{
	internal BlockType _Text;
	internal ParseState _CurState;
	internal string CurrentString = "";

	internal HeaderTokenizer(BlockType initText)
	{
		_Text = initText;
		_CurState = ParseState.HeaderState;
	}

	internal HeaderTokenizer(BlockType initText, string orig)
	{
		_Text = initText;
		_CurState = ParseState.HeaderState;
		CurrentString = orig;
	}

	/// <summary>
	/// Leaves CurrentString empty, unlike the overload that takes a string.
	/// </summary>
	internal HeaderTokenizer(BlockType initText, ParseState initState)
	{
		_Text = initText;
		_CurState = initState;
	}

	private HeaderTokenizer()
	{
	}

	/// <summary>
	/// Clone will create a clone of itself, this allows us to pass a new tokenizer
	/// to procedures.
	/// </summary>
	internal HeaderTokenizer Clone
	{
		// Each get builds a new instance with the same state, so reassigning the copy's fields
		// leaves this one untouched.
		get
		{
			HeaderTokenizer htcl = new HeaderTokenizer();

			htcl._CurState = _CurState;
			htcl._Text = _Text;
			htcl.CurrentString = CurrentString;
			return htcl;

		}
	}
}
