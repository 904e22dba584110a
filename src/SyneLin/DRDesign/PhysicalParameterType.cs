namespace SyneLin.DRDesign
{
    /// <summary>
    /// Kind of a physical parameter of a design model: which member kind (beam, column) a
    /// reinforcement steel diagram is for and whether it is the design (ULS) or the mechanical
    /// (mean-value ULS) diagram.
    /// </summary>
    public enum PhysicalParameterType
    {
        BeamReinfSteelLauULS,
        ColumnReinfSteelLauULS,
        BeamReinfSteelMechULS,
        ColumnReinfSteelMechULS,
    }
}
