namespace SyneLin.WsLibCssService.Grcs
{
    /// <summary>Kind of data of the reinforced cross-section editor (the item a record or a page holds).</summary>
    public enum TypeIdent
    {
        Material,
        grEdge,
    }
}
