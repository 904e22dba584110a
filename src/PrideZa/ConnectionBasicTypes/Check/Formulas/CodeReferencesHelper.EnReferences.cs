using ConModeler.Report.HtmlReport.Resources.CodeReferences;

namespace PrideZa.ConnectionBasicTypes.Check.Formulas
{
    public static partial class CodeReferencesHelper
    {
        /// <summary>Clause of the hollow section yield strength reduction (EN prestandard), from the EN code references.</summary>
        public static string GetHollowSectionReductionPRESTANDARD() => EN.HollowSectionReductionPRESTANDARD;

        /// <summary>Clause of the steel temperature of unprotected internal steelwork (EN fire design), from the EN code references.</summary>
        public static string GetUnprotectedInternalSteelwork() => EN.UnprotectedInternalSteelwork;

        /// <summary>Clause of the stiffness classification of a braced system, from the EN code references.</summary>
        public static string GetBracedSystemStiffness() => EN.BracedSystemStiffness;
    }
}
