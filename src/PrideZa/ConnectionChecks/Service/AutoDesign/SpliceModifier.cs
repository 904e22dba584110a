/*
 * Base class for splice modifiers. The constructor stores the input, then calls the subclass's
 * input check, plate preparation and bolt preparation, in that order. As a result the protected
 * grid, offset, overlap and thickness properties can be set before GetModifiedSpliceData is
 * called.
 */
using SyneLin.Connections.Data;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Parameters;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    internal abstract class SpliceModifier
    {
        protected readonly IModifierInput input;

        protected NumberGroups Rows {get;set;}
        protected NumberGroups Cols {get;set;}
        protected double OffsetTop { get; set; }
        protected double OffsetBottom { get; set; }
        protected double Overlap { get; set; }
        protected double Thickness { get; set; }

        public SpliceModifier(IModifierInput input)
        {
            this.input = input;

            // These overrides run before any derived constructor body, so they can rely only on
            // input and base-class state.
            CheckModifierInputs();

            PrepareModificationsData();
        }

        private void PrepareModificationsData()
        {
            // prepare parameters
            PrepareDataForPlate();
            PrepareDataForBolts();
        }       

        public abstract SpliceData GetModifiedSpliceData(SpliceData spliceData);

        protected abstract void PrepareDataForPlate();

        protected abstract void PrepareDataForBolts();

        protected abstract void CheckModifierInputs();
    }
}
