/*
 * Holds the shear strength reduction factor for anchors, zero until assigned.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.DetailSharedSettings.UI.Codes.Sections.ACI
{
    [AddPrefix("ACI")]
    public class ChapterGAISC
    {

        public double StrengthReductionFactorForAnchorsInShear { get; set; }

    }
}
