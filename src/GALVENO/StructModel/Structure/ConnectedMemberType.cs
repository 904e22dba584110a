namespace GALVENO.StructModel.Structure
{
    /// <summary>Role of a member in a connection. <see cref="None"/> shares the value of <see cref="Unknown"/>.</summary>
    public enum ConnectedMemberType
    {
        Unknown = 0,
        None = Unknown,
        Bearing,
        Connected,
        Beam,
        Analyzed,
    }
}
