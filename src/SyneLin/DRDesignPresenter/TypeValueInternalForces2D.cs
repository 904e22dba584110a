namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// Internal force of a 2D result drawn: membrane forces and principal forces.
    /// </summary>
    public enum TypeValueInternalForces2D
    {
        Nx,
        Ny,
        Nxy,
        N1,
        N2,
    }
}
