namespace DRDModeler.DRDPlugIn
{
    /// <summary>What the main scene of the detail design editor shows: the task's drawing, the selected item, or the real 3D model.</summary>
    public enum MainSceneMode
    {
        Task,
        Selected,
        Mode3DReal,
    }
}
