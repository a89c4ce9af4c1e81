/*
 * Two line-rewriting delegate shapes: one changes a line in place through ref, and the other
 * returns a new line.
 */
#region Using Directives


#endregion

#region delegates
internal delegate void LineModifier(ref string line);
internal delegate string LineConverter(string line);
#endregion
