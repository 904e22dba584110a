namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// Strain value of a 2D result drawn: components, principal and equivalent strains, and the crack and reinforcement values.
    /// </summary>
    public enum TypeValueStrains2D
    {
        Epsx,
        Epsy,
        Epsxy,
        Eps1,
        Eps2,
        EpsEq,
        Eps2Eq,
        Kc,
        Rfe,
        Rft,
    }
}
