/*
 * Subcode choices numbered 0 to 17 by declaration order, so inserting a member shifts the value of
 * every member after it.
 */
namespace PrideZa.SharedSettings.UI.Models
{
    public enum Subcodes
    {
        AISC_360_22_LRFD,
        AISC_360_16_LRFD,
        AISC_360_10_LRFD,
        AISC_360_22_ASD,
        AISC_360_16_ASD,
        AISC_360_10_ASD,
        CSA_S16_19,
        CSA_S16_14,
        EU,
        Czechia,
        Slovak,
        Austria,
        German,
        Dutch,
        Belgium,
        UnitedKingdom,
        Singapore,
        Poland
    }
}
