namespace SyneLin.Connections.Data
{
    /// <summary>How a base plate bears on its concrete block. The callers' other spellings share a value.</summary>
    public enum BasePlateContactType
    {
        None = 0,
        Direct = None,
        NoGap = None,
        Nil = None,
        ConnPartConnPart = None,
        WithEdgeInContact = None,
        Mortar,
        MORTAR = Mortar,
        MortarJoint = Mortar,
        Grout = Mortar,
        Undergrout = Mortar,
        FlexiblePlateMortarConnection = Mortar,
        Gap,
        GAP = Gap,
        GapContact = Gap,
    }
}
