namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Cut is 0, so an unset value means the plate is cut.
    /// </summary>
    public enum PlateAdjustmentType : int
    {
        Cut = 0,

        Notch = 1,

        // Only weld is created outside the plate cutting.
        OnlyWeld = 2,
        None = 3
    }
}
