namespace SyneLin.DRDesign
{
    /// <summary>
    /// The end of a member part edge a placement distance is measured from.
    /// </summary>
    public enum DrReBarTypPlacement
    {
        FromBotToTop,
        FromTopToBot
    }
}
