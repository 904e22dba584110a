namespace SyneLin.DRDesign
{
    /// <summary>
    /// Where a model item comes from.
    /// </summary>
    public enum ItemOrigin
    {
        Input,
        UserInput,
        Generated,
        Calculated,
        Parametric,
        Start,
        End,
    }
}
