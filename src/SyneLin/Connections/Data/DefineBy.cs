/*
 * Selects how an item is defined: by member, by single plate or by coordinates.
 */
namespace SyneLin.Connections.Data
{
    public enum DefineBy
    {
        Member = 0,

        SinglePlate = 1,
        Coordinates = 2
    }
}
