/*
 * Exposes the editor context that is currently in effect through one read-only property.
 */
namespace DRDModeler.DRDPlugIn
{
    public interface IDRDEditorContextProvider
    {
        IDRDEditorContext ActualContext { get; }
    }
}
