/*
 * Holds a range's Min and Max and a list of (start, end) parts, and finds the part that contains a
 * given value.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Singletons
{
    public class RangeSet
    {
        public double Max
        {
            get;
            set;
        }
        public double Min
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the first part whose ends contain x within 0.0001, or null when none does, which
        /// includes a newly built set.
        /// </summary>
        public Tuple<double,double> FindPart(double x)
        {
            foreach (var w in items)
            {
                if (DoubleEx.IsGreaterOrEqual(x, w.Item1, 0.0001))
                    if (DoubleEx.IsLessOrEqual(x, w.Item2, 0.0001))
                    {
                        return w;
                    }
            }
            return null;
        }

        public RangeSet(double min, double max)
        {
            Min = min;
            Max = max;
            items = new List<Tuple<double, double>>();
        }

        public List<Tuple<double, double>> items {get;set;}
    }
}
