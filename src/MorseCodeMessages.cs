/// <summary>
/// Holds const strings, which are compiled into each caller; changing a value means recompiling
/// every assembly using it.
/// </summary>
static class MorseCodeMessages
{
    // The marker that pads both ends of a scrambled message; MorseCodeStringToASCIIString strips its length from each end.
    internal const string MessageSOS = "SOS";
}
