/*
 * Five result kinds numbered 0 to 4; DeflectedShape is the default.
 */
namespace DRDModeler.DRDPlugIn
{
    public enum AuxiliaryResultType
    {
        DeflectedShape,
        TensileStrain,
        ReinforcementRatio,
        TensorConcrete,
        ReinforcementModelTypes
    }
}
