/*
 * A two-way choice visible only inside this assembly; New is the default.
 */
namespace DRDModeler.DRDPlugIn
{
    internal enum BearingPlateSelect
    {
        New,
        Existing
    }
}
