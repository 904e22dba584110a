/*
 * Names the three line grid layouts: free line, rectangular and circular.
 */
namespace GALVENO.GADrawingEntities
{
    public enum LineGridType
    {
        FreeLine,
        Rectangular,
        Circular

    }
}
