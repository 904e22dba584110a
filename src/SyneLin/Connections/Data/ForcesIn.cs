namespace SyneLin.Connections.Data
{
    /// <summary>Where the internal forces of a connected member are given.</summary>
    public enum ForcesIn
    {
        Node = 0,
        Position,
        MemberFace,
        SelectedMemberFace,
        EndOfMember,
        OOP,
    }
}
