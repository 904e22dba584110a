namespace SyneLin.DRDesignPresenter
{
    /// <summary>Which topology optimisation result is drawn: the compression, the tension, their envelope or their difference.</summary>
    public enum TypeOfTopoResult
    {
        Envelope,
        Compression,
        Tension,
        Difference,
    }
}
