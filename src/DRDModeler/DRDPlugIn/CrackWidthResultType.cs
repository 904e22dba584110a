/*
 * Four result kinds; CheckValue is 0 and so the default.
 */
namespace DRDModeler.DRDPlugIn
{
    public enum CrackWidthResultType
    {
        CheckValue,
        W,        
        Sr,
        UnrenforcedZone        
    }
}
