/*
 * Subclasses of FormulasGenerator supply report text for anchorage checks, one method per check,
 * each reading the same BoltCheckResData. Every abstract method must be implemented. The two split
 * tension-shear interactions and the calculation info are optional overrides.
 */
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// Base for design-code specific anchorage reports; each code must supply one formula text per
    /// anchorage check, plus the calculation info.
    /// </summary>
    public abstract class AnchorageFormulasGenerator : PrideZa.Connections.PresentationLogic.Formulas.FormulasGenerator
    {

        /// <summary>
        /// The four tension checks come first, steel then concrete failure modes, followed by the
        /// three shear checks.
        /// </summary>
        public abstract string GetAnchorSteelTensionResistanceFormula(BoltCheckResData ctx);

        public abstract string GetConeTensionBreakOutResistanceFormula(BoltCheckResData ctx);

        public abstract string GetConcretePulloutResistanceFormula(BoltCheckResData ctx);

        public abstract string GetConcreteBlowoutResistanceFormula(BoltCheckResData ctx);

        public abstract string GetAnchorSteelShearResistanceFormula(BoltCheckResData ctx);

        public abstract string GetShearBreakoutResistanceFormula(BoltCheckResData ctx);

        public abstract string GetConcretePryoutResistanceFormula(BoltCheckResData ctx);

        /// <summary>
        /// Each Get...Formula method returns report text for one check; GetCalculationInfo returns
        /// the general calculation notes.
        /// </summary>
        public abstract string GetTensionShearInteractionFormula(BoltCheckResData ctx);

        /// <summary>
        /// Stand-off anchor checks, each returning its own text, separate from the embedded-anchor
        /// checks above.
        /// </summary>
        public abstract string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx);

        public abstract string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx);

        public abstract string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx);

        public abstract string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx);

        public abstract string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx);

        public abstract string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx);

        /// <summary>
        /// Returns an empty string unless overridden, so a code without separate steel and concrete
        /// interaction checks can leave this and the next method alone.
        /// </summary>
        public virtual string GetTensionShearSteelInteractionFormula(BoltCheckResData ctx) => string.Empty;

        public virtual string GetTensionShearConcreteInteractionFormula(BoltCheckResData ctx) => string.Empty;

        public virtual string GetCalculationInfo() => string.Empty;
    }
}
