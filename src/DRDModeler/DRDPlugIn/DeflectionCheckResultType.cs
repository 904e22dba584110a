/*
 * Three check result kinds; CheckValue is 0 and so the default.
 */
namespace DRDModeler.DRDPlugIn
{
    public enum DeflectionCheckResultType
    {
        CheckValue,
        Deformation,        
        DeltaUCheck        
    }
}
