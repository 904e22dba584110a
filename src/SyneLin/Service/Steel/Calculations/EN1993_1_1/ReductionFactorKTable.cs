/*
 * Looks up the three steel reduction factors for a temperature by linear interpolation in a fixed
 * ascending table. Sentinel rows far below and far above the real range make every finite input
 * fall between two rows, so values below the first real row stay at 1 and values above the last
 * real row stay at 0.
 */
using CI;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
    internal static class ReductionFactorKTable
    {
        /// <summary>
        /// One table row: a temperature and the factors Kyfi, Kpfi and KEfi at it; interpolated
        /// results reuse this type.
        /// </summary>
        public struct TableItem
        {
            public double Temperature;
            public double Kyfi;
            public double Kpfi;
            public double KEfi;

            public TableItem(double temp, double ky, double kp, double ke)
            {
                Temperature = temp;
                Kyfi = ky;
                Kpfi = kp;
                KEfi = ke;
            }
        }

        /// <summary>
        /// Rows must stay sorted by Temperature, because the lookup stops at the first row at or
        /// above the input.
        /// </summary>
        private static TableItem[] table = new TableItem[]
        {
            new TableItem(-1e+90, 1.00, 1.00, 1.00),
            new TableItem(293.15, 1.00, 1.00, 1.00 ),
            new TableItem(373.15, 1.00, 1.00, 1.00),
            new TableItem(473.15, 1.00, 0.807, 0.90),
            new TableItem(573.15, 1.00, 0.613, 0.80),
            new TableItem(673.15, 1.00, 0.42, 0.70),
            new TableItem(773.15, 0.78, 0.36, 0.60),
            new TableItem(873.15, 0.47, 0.18, 0.31),
            new TableItem(973.15, 0.23, 0.075, 0.13),
            new TableItem(1073.15, 0.11, 0.05, 0.09),
            new TableItem(1173.15, 0.06, 0.0375, 0.0675),
            new TableItem(1273.15, 0.04, 0.025, 0.045),
            new TableItem(1373.15, 0.02, 0.0125, 0.0225),
            new TableItem(1473.15, 0, 0, 0),
            new TableItem(9.9e+99, 0, 0, 0)
        };

        public static TableItem GetReductionCoefficient(double fiat)
        {
            TableItem Item1 = table[0];
            TableItem Item2 = table[0];

            // Item1 ends as the last row at or below fiat and Item2 as the first row at or above
            // it; the break keeps Item1 from moving past the bracket.
            foreach (TableItem item in table)
            {
                if (item.Temperature <= fiat)
                    Item1 = item;

                if (item.Temperature >= fiat)
                {
                    Item2 = item;
                    break;
                }
            }

            // An exact row match makes both bounds the same row, so the factor would divide by
            // zero; the row is returned as is.
            if (Extension.IsEqual(Item1.Temperature, Item2.Temperature, 1e-06))
                return Item1;

            // fiat 523.15 lies between 473.15 and 573.15, so factor 0.5 gives Kyfi 1.00, Kpfi 0.71
            // and KEfi 0.85, and the Temperature field comes back as fiat itself.
            double factor = (fiat - Item1.Temperature) / (Item2.Temperature - Item1.Temperature);
            return new TableItem((Item2.Temperature - Item1.Temperature) * factor + Item1.Temperature,
                (Item2.Kyfi - Item1.Kyfi) * factor + Item1.Kyfi,
                (Item2.Kpfi - Item1.Kpfi) * factor + Item1.Kpfi,
                (Item2.KEfi - Item1.KEfi) * factor + Item1.KEfi);
        }

    }
}
