/*
 * Enumerations for weld design: how a weld is loaded, which approach sizes it, and how the welded
 * plates relate.
 */
namespace PrideZa.ConnectionChecks.Service.PDesign
{
    public enum WeldLoadType
    {
        Shear,
        Normal,
        Inhereted,
        StressLd
    }

    public enum WeldDesignApproach
    {
        Thickness,
        Resistance,
        ResistanceRatio,
        MinThroatToPlate
    }

    public enum WeldPlatesRelation
    {
        Rib,
        Doubler,
        Cross
    }
}
