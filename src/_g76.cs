// a member that is qualified with its owner type when converted (see DorbevoPointerCleanupUtility.AddDangerousMethod):
// if you change the owner, then also change the outer (namespace) name
internal class _g76
{
    internal string _g77;
    internal string _g78;

    internal _g76(string ifYouChange, string thenAlsoChange)
    {
        _g77 = ifYouChange;
        _g78 = thenAlsoChange;
    }
}
