namespace SyneLin.Connections.Data
{
    /// <summary>How the shear force of a base plate passes into the concrete block. The callers' other spellings share a value.</summary>
    public enum ShearForceTransferMethods
    {
        Friction = 0,
        FrictionBasePlateFoundation = Friction,
        Anchors,
        ShearIron,
        ShearLug = ShearIron,
        Shearcheck = ShearIron,
        WeldedDirectlyToPlate = ShearIron,
        Both,
        Sliding,
    }
}
