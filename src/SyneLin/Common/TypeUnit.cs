namespace SyneLin.Common
{
    /// <summary>
    /// Kind of unit a library parameter is shown in. Several names stand for one kind; they share its value.
    /// </summary>
    public enum TypeUnit
    {
        None = 0,
        NoUnit = None,
        NO = None,
        unitNone = None,
        dimNone = None,
        Length = 1,
        LENGTH = Length,
        unitLength = Length,
        Dimension = 2,
        Distance = 3,
        Height = 4,
        DimHightSection = Height,
        Shorter = 5,
        shortLength = Shorter,
        mm = 6,
        ResultDim1D = 7,
        Angle = 8,
        Force = 9,
    }
}
