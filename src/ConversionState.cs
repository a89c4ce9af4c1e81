/*
 * Holds the mutable state of one conversion: thirteen flags, nine text fields and three stacks,
 * with the top of TypeStack read as the current type. Clone builds new stacks in the same order,
 * so pushing or popping on a copy leaves the original's stacks unchanged. The Current properties
 * only peek at TypeStack and return an empty string or null when it is empty.
 */
#region Using Directives

using System.Collections.Generic;

#endregion

internal class ConversionState
{
	internal bool Flag1 = false;
	internal bool Flag2 = false;
	internal bool Flag3 = false;
	internal bool Flag4 = false;
	internal bool Flag5 = false;
	internal bool Flag6 = false;
	internal bool Flag7 = false;
	internal bool Flag8 = false;
	internal bool Flag9 = false;
	internal bool Flag10 = false;
	internal bool Flag11 = false;
	internal bool Flag12 = false;
	internal bool Flag13 = false;
	/// <summary>
	/// Every Current property reads only the top entry of this stack, and an empty stack makes it
	/// return a default instead of throwing.
	/// </summary>
	internal System.Collections.Generic.Stack<IfTokenMethodsMap> TypeStack = new System.Collections.Generic.Stack<IfTokenMethodsMap>();
	internal System.Collections.Generic.Stack<string> NameStack = new System.Collections.Generic.Stack<string>();
	internal System.Collections.Generic.Stack<HeaderTokenizer> BlockStack = new System.Collections.Generic.Stack<HeaderTokenizer>();
	internal string Text1 = "";
	internal string Text2 = "";
	internal string Text3 = "";
	internal string Text4 = "";
	internal string Text5 = "";
	internal string Text6 = "";
	internal string Text7 = "";
	internal string Text8 = "";
	internal string Text9 = "";

	// constructors
	internal ConversionState()
	{
	}

	// methods/properties
	internal ConversionState Clone
	{
		get {
			ConversionState copy = new ConversionState();
			if (this.TypeStack.Count > 0) {
				IfTokenMethodsMap[] types = this.TypeStack.ToArray();
				// ToArray lists a stack from top to bottom, so walking it backwards pushes the
				// bottom first: pushing A then B gives [B, A], which is pushed back as A then B
				// and keeps B on top.
				for (int typeIndex = types.Length - 1; typeIndex >= 0; typeIndex--) {
					// Each entry is replaced by the value of its own Clone property. Block entries
					// below are handled the same way.
					copy.TypeStack.Push(types[typeIndex].Clone);
				}
			}
			if (this.NameStack.Count > 0) {
				string[] names = this.NameStack.ToArray();
				for (int nameIndex = names.Length - 1; nameIndex >= 0; nameIndex--) {
					copy.NameStack.Push(names[nameIndex]);
				}
			}
			if (this.BlockStack.Count > 0) {
				HeaderTokenizer[] blocks = this.BlockStack.ToArray();
				for (int blockIndex = blocks.Length - 1; blockIndex >= 0; blockIndex--) {
					copy.BlockStack.Push(blocks[blockIndex].Clone);
				}
			}
			// Every flag and text field has to be copied here. A field left out would keep its
			// default value in the copy.
			copy.Text1 = this.Text1;
			copy.Flag1 = this.Flag1;
			copy.Flag2 = this.Flag2;
			copy.Flag3 = this.Flag3;
			copy.Flag4 = this.Flag4;
			copy.Flag5 = this.Flag5;
			copy.Flag6 = this.Flag6;
			copy.Flag7 = this.Flag7;
			copy.Text2 = this.Text2;
			copy.Text3 = this.Text3;
			copy.Text4 = this.Text4;
			copy.Text5 = this.Text5;
			copy.Flag8 = this.Flag8;
			copy.Flag9 = this.Flag9;
			copy.Text6 = this.Text6;
			copy.Text7 = this.Text7;
			copy.Flag10 = this.Flag10;
			copy.Flag11 = this.Flag11;
			copy.Flag12 = this.Flag12;
			copy.Flag13 = this.Flag13;
			copy.Text8 = this.Text8;
			copy.Text9 = this.Text9;
			return copy;
		}
	}
	internal string CurrentTypeName
	{
		get {
			return this.TypeStack.Count > 0 ? this.TypeStack.Peek().CcsMethodData : "";
		}
	}
	internal string CurrentFirstName
	{
		get {
			// Gives the first template name of the top entry. It gives an empty string when the
			// stack is empty, or when that list is null or has no items.
			return this.TypeStack.Count > 0 ? (this.TypeStack.Peek().TargetTemplateParams != null && this.TypeStack.Peek().TargetTemplateParams.Count > 0 ? this.TypeStack.Peek().TargetTemplateParams[0] : "") : "";
		}
	}
	internal IfTokenMethodsMap CurrentType
	{
		get {
			return this.TypeStack.Count > 0 ? this.TypeStack.Peek() : null;
		}
	}
	internal System.Collections.Generic.List<string> CurrentNames
	{
		get {
			// Returns the top entry's TargetTemplateParams as it stands, which may itself be null.
			// It returns null when the stack is empty.
			return this.TypeStack.Count > 0 ? this.TypeStack.Peek().TargetTemplateParams : null;
		}
	}
}
