/*
 * Lists what a connection part can attach to; no member has the value 4, because the numbering
 * jumps from 3 to 5.
 */
namespace SyneLin.Connections.Data
{
    public enum ConnectedToType
    {
        NewPlate = 0,
        ExistingPlate = 1,
        Flange = 2,
        NewPlate2x = 3,
        OtherPlates = 5, Beams = 6, ConnectedMember = 7, Plates = 8, NoEndPlate = 9
    }
}
