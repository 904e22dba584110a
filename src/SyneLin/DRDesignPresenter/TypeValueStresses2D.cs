namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// Stress value of a 2D result drawn: components, principal and equivalent stresses, and the crack and reinforcement values.
    /// </summary>
    public enum TypeValueStresses2D
    {
        Sigx,
        Sigy,
        Sigxy,
        Sig1,
        Sig2,
        SigEq,
        Kc,
        Rfs,
    }
}
