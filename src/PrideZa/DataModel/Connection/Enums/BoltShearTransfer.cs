namespace PrideZa.DataModel.Connection.Enums
{
    /// <summary> Matrix type of shear transfer </summary>
    public enum BoltShearTransfer
    {
        /// <summary> Tension shear interaction </summary>
        TensionShearInteraction,

        /// <summary> Friction </summary>
        Friction
    }
}
