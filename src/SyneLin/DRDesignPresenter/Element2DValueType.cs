namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// Where a 2D result value is taken: at the element, its nodes, its upper or lower face, or globally.
    /// </summary>
    public enum Element2DValueType
    {
        Element,
        Node,
        Upper,
        Downer,
        Global,
    }
}
