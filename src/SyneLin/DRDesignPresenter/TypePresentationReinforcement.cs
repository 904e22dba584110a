namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// How reinforcement results are presented: smooth colours, the maximum value in each part, or a graph.
    /// </summary>
    public enum TypePresentationReinforcement
    {
        SmoothColor,
        MaxValueInPart,
        Graph,
    }
}
