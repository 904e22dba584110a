namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// How result values are coloured: the colour model of a result drawing (none, multiplied,
    /// flat, limit, boolean, posterised, rainbow, cube, by check values or limit formula) and the
    /// palette of tensor drawings (standard, blue-red, average, progressive, symmetric, 3D model).
    /// </summary>
    public enum TenzorPallete
    {
        None,
        Standard,
        Multiply,
        Flat,
        Limit,
        Boolean,
        Posterization,
        Rainbow,
        Cube,
        ByCheckValues,
        ByLimitFormula,
        BlueRed,
        Average,
        Progressive,
        Symmetric,
        M3D,
    }
}
