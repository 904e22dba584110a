/*
 * Inserted (0) or Enclosed (1), numbered the same way as TimberGussetPlateType.
 */
namespace SyneLin.Connections.Data
{
    public enum TimberInsertedPlateType
    {
        Inserted = 0,
        Enclosed = 1
    }
}
