/*
 * Three drawing states; Normal is 0, so unset fields read as Normal.
 */
namespace DRDModeler.DRDPlugIn
{
    public enum ActualItemDrawingType
    {
        Normal,
        Selected,
        NotDraw            
    }
}
