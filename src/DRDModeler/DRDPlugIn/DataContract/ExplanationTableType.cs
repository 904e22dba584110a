/*
 * Two values: Separated is 0 and so the default, Summary 1.
 */
namespace DRDModeler.DRDPlugIn.DataContract
{
    public enum ExplanationTableType
    {
        Separated,
        Summary
    }
}
