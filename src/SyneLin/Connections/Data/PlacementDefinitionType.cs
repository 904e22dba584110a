/*
 * Ways a placement can be defined, from None (0) to Flat (15); the values run without gaps, so
 * each member has its own integer.
 */
namespace SyneLin.Connections.Data
{
    public enum PlacementDefinitionType
    {
        None = 0,

        DirectionVector = 1,

        RotationsOfX = 2,

        Lcs = 3,
        Rotation = 4, Rotations = 5, Local = 6, Fixed = 7, Points = 8, m_pdt_FromPointAndAngle = 9, m_pdt_AxesEnd = 10, FromFree = 11, Aligned = 12, eWorkPoint = 13, Modeler = 14, Flat = 15
    }
}
