using System;
using System.Collections.Generic;
using System.Windows;

using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Check
{
    /// <summary>
    /// This class represents min-max value of 2D member part for check
    /// </summary>
	[Serializable]
    public class CheckMinMaxValue2D : Result.MinMaxValue2DBase
    {
        #region Fields

        /// <summary>
        /// Name of the checked quantity, set once in the constructor.
        /// </summary>
        private String valueName;

        // Name of values and it's value
        private IDictionary<string, double> values;

        #endregion Fields


        #region Constructor and destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckMinMaxValue2D"/> class.
        /// </summary>
        /// <param name="part">Member part.</param>
        /// <param name="minmax">Min or max value.</param>
        /// <param name="point">Point on member part.</param>
        /// <param name="value">Real value on in member part.</param>
        /// <param name="tolerance">Tolerance for better representation of min-max value.</param>
        /// <param name="valueName">Value name.</param>
        /// <param name="values">Values.</param>
        /// <param name="femElementId">Fem element id.</param>
        /// <param name="nodeId">Node id.</param>
        /// <param name="isNode">Is min max in node? True if in node.</param>
        /// <param name="index">Index value in array.</param>
        public CheckMinMaxValue2D(MemberPart2D part, DRDesignCalculator.Result.MinMax minmax, Point point, double value, double tolerance, 
            String valueName, IDictionary<string, double> values, int femElementId, int nodeId, bool isNode, int index) 
			: base(part, minmax, point, value, tolerance, femElementId, nodeId, isNode, index)
        {
            this.valueName = valueName;
            // Copies the caller's dictionary, so later changes on either side do not affect the
            // other. A null values argument throws ArgumentNullException here.
            this.values = new Dictionary<string, double>(values);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="obj">Object to be copied.</param>
        public CheckMinMaxValue2D(CheckMinMaxValue2D obj) : base(obj)
        {
            valueName = obj.valueName;
            // Gives the copy its own dictionary, so SetValue on the copy leaves the source
            // object's values unchanged.
            values = new Dictionary<string, double>(obj.values);
        }

        #endregion Constructor and destructor

        #region Properties

        public String ValueName
        {
            get { return valueName; }
        }

        #endregion Properties

        public double GetValue(String name)
        {
            if (values != null)
                if (values.ContainsKey(name) == true)
                    return values[name];

            // An unknown name or a missing dictionary yields NaN instead of throwing, so callers
            // must test with double.IsNaN.
            return Double.NaN;
        }

        public void SetValue(String name, double value)
        {
            // Recreates the dictionary if it is null, so a value can always be stored.
            if (values == null)
                values = new Dictionary<string, double>();
            // The indexer adds a new name or overwrites an existing one, so repeated names keep
            // only the last value.
            values[name] = value;
        }
    }
}
