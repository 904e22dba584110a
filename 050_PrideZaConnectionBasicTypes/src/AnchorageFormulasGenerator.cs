namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// Base for design-code specific anchorage reports; each code must supply one formula text per
    /// anchorage check, plus the calculation info.
    /// </summary>
    public abstract class AnchorageFormulasGenerator : Check.Formulas.FormulasGenerator
    {

        public abstract string GetAnchorSteelTensionResistanceFormula();

        public abstract string GetConeTensionBreakOutResistanceFormula();

        public abstract string GetConcretePulloutResistanceFormula();

        public abstract string GetConcreteBlowoutResistanceFormula();

        public abstract string GetAnchorSteelShearResistanceFormula();

        public abstract string GetShearBreakoutResistanceFormula();

        public abstract string GetConcretePryoutResistanceFormula();

        /// <summary>
        /// Each Get...Formula method returns report text for one check; GetCalculationInfo returns
        /// the general calculation notes.
        /// </summary>
        public abstract string GetTensionShearInteractionFormula();

        public abstract string GetStandOffAnchorAxialTensileCapacityFormula();

        public abstract string GetStandOffAnchorAxialCompressionCapacityFormula();

        public abstract string GetStandOffAnchorShearCapacityFormula();

        public abstract string GetStandOffAnchorBendingCapacityFormula();

        public abstract string GetStandoffSteelLinearInteractionFormula();

        public abstract string GetStandoffConcreteLinearInteractionFormula();

        public abstract string GetTensionShearSteelInteractionFormula();

        public abstract string GetTensionShearConcreteInteractionFormula();

        public abstract string GetCalculationInfo();
    }
}
