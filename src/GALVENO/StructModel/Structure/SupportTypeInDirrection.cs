namespace GALVENO.StructModel.Structure
{
    /// <summary>Support (restraint) in one direction. <see cref="Elastic"/> shares the value of <see cref="Flexible"/>.</summary>
    public enum SupportTypeInDirrection
    {
        Free = 0,
        Rigid,
        Flexible,
        Elastic = Flexible,
    }
}
