namespace GALVENO.HandlerBase
{
    /// <summary>
    /// DragHandlerState.
    /// </summary>
    public enum DragHandlerState
    {
        /// <summary>
        /// None.
        /// </summary>
        None,

        /// <summary>
        /// Initialized.
        /// </summary>
        Initialized,

        /// <summary>
        /// MouseDownOnObject.
        /// </summary>
        MouseDownOnObject,

        /// <summary>
        /// Dragged.
        /// </summary>
        Dragged
    }
}
