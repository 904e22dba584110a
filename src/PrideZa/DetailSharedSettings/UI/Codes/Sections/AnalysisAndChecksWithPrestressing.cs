/*
 * Extends AnalysisAndChecks with two prestressing increment settings, a string and a count.
 */
using PrideZa.SharedSettings.Attributes;
using PrideZa.SharedSettings.Models.Codes.Detail;

namespace PrideZa.DetailSharedSettings.UI.Codes.Sections
{
    [AddPrefix("Shared")]
    public class AnalysisAndChecksWithPrestressing : AnalysisAndChecks
    {
        /// <summary>
        /// Null until assigned, since no initializer is given; this class does not tie it to
        /// NumberOfPrestressingIncrements.
        /// </summary>
        public string IrregularLoadPrestressingIncrements { get; set; }
        public int NumberOfPrestressingIncrements { get; set; }
    }
}
