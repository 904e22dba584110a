namespace SyneLin.OpenModel.Concrete
{
    public enum TwoWaySlabType
    {
        TwoWaySlabCCCC,
        TwoWaySlabSSCC,
        TwoWaySlabCCSS,
        TwoWaySlabSSSC,
        TwoWaySlabSSSS,
    }
}
