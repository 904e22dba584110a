namespace SyneLin.Connections.Data.PlateEditor
{
    /// <summary>Source a plate is opened from in the plate editor.</summary>
    public class PlateEditorSource
    {
    }
}
