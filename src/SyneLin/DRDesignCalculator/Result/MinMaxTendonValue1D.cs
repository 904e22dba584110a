/*
 * Records one extreme (min or max) result along a tendon and tags it with the kind of 1D element
 * value it measures. The base class keeps the tendon, position, value, tolerance, element id,
 * section index and increment, and this class adds only the value kind.
 */
using CI.BasicTypes;
using CI.Geometry3D;
using CI.ResultsStorage;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Section;
using SyneLin.OpenModel;
using System;

namespace SyneLin.DRDesignCalculator.Result
{
    [Serializable]
    public partial class MinMaxTendonValue1D : MinMaxValue1DBase
    {
        #region Fields

        private Element1DValue valueType;

        #endregion

        #region Constructor

        public MinMaxTendonValue1D(ITendon2D tendon, MinMax minmax, double position, double value, double tolerance, Element1DValue valueType, int femElementId, int sectionIndex, int increment)
          : base(tendon, minmax, position, value, tolerance,
                femElementId, sectionIndex, increment)
        {
            this.valueType = valueType;
        }

        /// <summary>
        /// MinMaxTendonValue1D constructor.
        /// </summary>
        public MinMaxTendonValue1D(MinMaxTendonValue1D obj)
          : base(obj)
        {
            // The copy takes the source's value kind, so both objects describe the same quantity.
            this.valueType = obj.valueType;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read-only: the value kind is fixed when the object is built.
        /// </summary>
        public Element1DValue ValueType
        {
            get { return valueType; }
        }

        #endregion
    }
}
