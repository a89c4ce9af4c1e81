// a member that is qualified with its owner type when converted (see DorbevoPointerCleanupUtility.AddDangerousMethod):
// if you change the owner, then also change the outer (namespace) name
internal class MemberOwner
{
    internal string OwnerName;
    internal string OuterName;

    /// <summary>
    /// The first argument becomes OwnerName and the second OuterName; neither is checked.
    /// </summary>
    internal MemberOwner(string ifYouChange, string thenAlsoChange)
    {
        OwnerName = ifYouChange;
        OuterName = thenAlsoChange;
    }
}
