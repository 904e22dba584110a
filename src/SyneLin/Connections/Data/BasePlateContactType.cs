namespace SyneLin.Connections.Data
{
    /// <summary>How a base plate bears on its concrete block. The callers' other spellings share a value; the EN, AUS and IS
    /// report formulas name the mortar layer (the lever-arm case of their tables) NoGap, Nil and WithEdgeInContact.</summary>
    public enum BasePlateContactType
    {
        None = 0,
        Direct = None,
        ConnPartConnPart = None,
        Mortar,
        NoGap = Mortar,
        Nil = Mortar,
        WithEdgeInContact = Mortar,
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
