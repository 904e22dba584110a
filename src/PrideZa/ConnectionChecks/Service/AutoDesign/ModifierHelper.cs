using System.Collections.Generic;
using SyneLin.OpenModel.Parameters;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    /// <summary>
    /// Static class for methods called in ConnectionModifiers.
    /// </summary>
    internal static class ModifierHelper
    {
        /// <summary>
        /// Gets the position x and y of bolts in a bolt row to be in the center, for both ends.
        /// </summary>
        /// <param name="numberOfElements">The total number of elements in a bolt row.</param>
        /// <param name="spacing">The spacing</param>
        /// <returns> the position of bolts in a bolt row as a list of ValueCount.</returns>
        internal static List<SyneLin.OpenModel.Parameters.ValueCount> GetBoltsPositionsForCenterLine(int numberOfElements, double spacing)
        {
            List<SyneLin.OpenModel.Parameters.ValueCount> result = new List<ValueCount>();

            // The list describes one half of the row, measured from the centre, and applies to
            // both ends.
            int iterator = numberOfElements - 1;
            // For an even count the centre falls between two bolts. With 4 bolts and spacing 60,
            // the result is 30, then 60 once, giving bolts at 30 and 90 on each side.
            if(numberOfElements % 2 == 0)
            {
                result.Add(ValueCount.Create(spacing / 2));
                result.Add(ValueCount.Create(spacing, (iterator - 1) / 2));
            }
            else
            {
                // For an odd count one bolt sits on the centre. With 5 bolts and spacing 60, the
                // result is 0, then 60 twice, giving bolts at 0, 60 and 120.
                result.Add(ValueCount.Create(0));
                result.Add(ValueCount.Create(spacing, iterator / 2));
            }
            
            return result;
        }
    }
}
