/// <summary>
/// Holds the state of one comment while its characters are processed; the constructor sets all six
/// fields, so callers must supply both space counts as well as the flags.
/// </summary>
class CommentState {
    internal bool IsLineComment;       // Indica si es comentari de línia (true) o tipus /*...*/ (false)
    internal bool IsDocComment;        // Indica si és un comentari d'una docstring (tipus ///)
    internal bool IsBeingCreated;      // Indica si l'estat està en procés de creació en aquest caràcter
    internal bool Simplify;            // Indica si els següents caràcters s'han de simplificar
    internal int IndentSpaces;         // Especifica la quantitat d'espais que cal deixar
    internal int CurrentLineSpaces;    // Especifica la quantitat d'espais de la línia actual

    internal CommentState(bool isLineComment, bool isDocComment, bool isBeingCreated, bool simplify, int indentSpaces, int currentLineSpaces) {
        IsLineComment = isLineComment;
        IsDocComment = isDocComment;
        IsBeingCreated = isBeingCreated;
        Simplify = simplify;
        IndentSpaces = indentSpaces;
        CurrentLineSpaces = currentLineSpaces;
    }
}
