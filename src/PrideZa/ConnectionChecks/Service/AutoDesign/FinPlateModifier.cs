/*
 * Base for fin plate modifiers: the constructor stores the input, validates it, then has the
 * subclass prepare plate data followed by bolt data, all before any subclass constructor body
 * runs. Subclasses implement GetModifiedFinPlateData and can use the protected properties filled
 * in during that preparation.
 */
using SyneLin.Connections.Data;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Parameters;
using PrideZa.ConnectionChecks.Service.AutoDesign.Boltsmanagers;
using PrideZa.ConnectionChecks.Service.AutoDesign.Commons;
using PrideZa.ConnectionChecks.Service.AutoDesign.Enums;
using System.Collections.Generic;
using ConBase = SyneLin.Connections.Base;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    ///<summary>
    ///Base class for modifier of fin plate.
    /// </summary>
    internal abstract class FinPlateModifier
    {
        #region Public Methods

        public abstract FinPlateData GetModifiedFinPlateData(FinPlateData finPlateData);

        #endregion
        #region Protected Method
        protected abstract void PrepareDataForPlate();
        protected abstract void PrepareDataForBolts();
        protected abstract void CheckModifierInputs();

        /// <summary>
        /// Both edge distance lists start empty, so subclass preparation code can add to them
        /// without null checks.
        /// </summary>
        protected IList<double> TransverseEdgeDistance { get; set; } = new List<double>();
        protected IList<double> LongitudinalEdgeDistance { get; set; } = new List<double>();
        #endregion

        public FinPlateModifier(IModifierInput input)
        {
            // Assigned first because the validation and preparation calls below are overrides that
            // read it.
            this.input = input;
            CheckModifierInputs();
            PrepareModificationsData();
        }

        #region Protected members
        protected NumberGroups Rows { get; set; }
        protected NumberGroups Cols { get; set; }
        protected double OffsetTop { get; set; }
        protected double OffsetBottom { get; set; }
        protected double Overlap { get; set; }
        protected double Thickness { get; set; }
        #endregion
        #region Protected fields
        protected readonly IModifierInput input;

        #endregion

        /// <summary>
        /// Plate data is prepared before bolt data, so bolt preparation can rely on plate values
        /// such as Thickness or the offsets.
        /// </summary>
        private void PrepareModificationsData()
        {
            PrepareDataForPlate();
            PrepareDataForBolts();
        }
    }
}
