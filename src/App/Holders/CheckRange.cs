/*
 * Holds a lower and an upper double bound together with a CI.Analysis.CheckLimitation value, set
 * only by the constructors and then exposed read-only.
 */
using CI.BasicTypes;

namespace App.Holders
{
    internal struct CheckRange
    {
        #region Constructors and Destructors
        /// <summary>
        /// Values are stored as given, with no check that lowerBound is at most upperBound.
        /// </summary>
        public CheckRange(double lowerBound, double upperBound, CI.Analysis.CheckLimitation limitation)
        {
            __lowerBound = lowerBound;
            __upperBound = upperBound;
            __limitation = limitation;
        }
        /// <summary>
        /// Copies all three fields from another instance, which gives the same result as plain
        /// struct assignment.
        /// </summary>
        public CheckRange(CheckRange sd)
        {
            __lowerBound = sd.__lowerBound;
            __upperBound = sd.__upperBound;
            __limitation = sd.__limitation;

        }

        #endregion Constructors and Destructors
        #region Properties
        internal double LowerBound
        {
            get { return __lowerBound; }
        }
        internal double UpperBound
        {
            get { return __upperBound; }
        }
        internal CI.Analysis.CheckLimitation Limitation
        {
            get { return __limitation; }
        }

        private double __lowerBound;
        private double __upperBound;
        private CI.Analysis.CheckLimitation __limitation;
        #endregion Properties
    }
}
