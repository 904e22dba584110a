namespace SyneLin.DRDesign
{
    /// <summary>
    /// The design data of the member a script works on: the settings bars laid in it take when a
    /// command leaves them open.
    /// </summary>
    public interface IDRDesignMemberData
    {
        /// <summary>Concrete cover of the member's bars [m].</summary>
        double ConcreteCover { get; }

        /// <summary>End type of longitudinal bars at the member's right end.</summary>
        LongReinfEndType RightLongReinfEndType { get; }
    }
}
