/*
 * States whether a timber gusset plate is Inserted (0) or Enclosed (1).
 */
namespace SyneLin.Connections.Data
{
    public enum TimberGussetPlateType
    {
        Inserted = 0,
        Enclosed = 1
    }
}
