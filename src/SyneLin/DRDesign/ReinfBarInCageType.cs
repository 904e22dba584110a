namespace SyneLin.DRDesign
{
    /// <summary>
    /// Role of a bar in the reinforcement cage around an opening: a main bar along the opening's
    /// edge or a diagonal bar at its corner.
    /// </summary>
    public enum ReinfBarInCageType
    {
        Main,
        Diagonal,
    }
}
