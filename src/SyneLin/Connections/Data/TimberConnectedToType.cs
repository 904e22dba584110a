/*
 * Timber counterpart of ConnectedToType: its first four values match that enum, and NotConnected
 * takes the value 4.
 */
namespace SyneLin.Connections.Data
{
    public enum TimberConnectedToType
    {
        NewPlate = 0,
        ExistingPlate = 1,
        Flange = 2,
        NewPlate2x = 3,
        NotConnected = 4
    }
}
