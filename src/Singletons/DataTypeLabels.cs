/*
 * Maps four DataType values to display names read from ResourceStringTable. It builds primary and
 * secondary labels by passing a further table string, together with that name, to SlotHolder017.
 * Names are fetched from the table on each call rather than stored.
 */
using SyneLin.DRDesignCalculator.Result;

namespace Singletons
{
    internal static class DataTypeLabels
    {
        /// <summary>
        /// Each name property reads the table on every access; nothing is cached here.
        /// </summary>
        private static string BondName
        {
            get
            {
                return ResourceStringTable.ReadString(1374);
            }
        }

        private static string BondLimitName
        {
            get
            {
                return ResourceStringTable.ReadString(1379);
            }
        }

        private static string TensionStiffeningName
        {
            get
            {
                return ResourceStringTable.ReadString(1384);
            }
        }

        private static string StirrupsGroupName
        {
            get
            {
                return ResourceStringTable.ReadString(1389);
            }
        }

        /// <summary>
        /// Both label methods depend on GetDataTypeName, so an unhandled DataType throws before
        /// SlotHolder017 is called.
        /// </summary>
        internal static string GetPrimaryLabel(DataType dataType)
        {
            return SlotHolder017.c949c1f9717b25ab294829b24496140f0(ResourceStringTable.ReadString(1394), GetDataTypeName(dataType));
        }

        internal static string GetSecondaryLabel(DataType dataType)
        {
            return SlotHolder017.c949c1f9717b25ab294829b24496140f0(ResourceStringTable.ReadString(1397), GetDataTypeName(dataType));
        }

        internal static string GetDataTypeName(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.Bond:
                    return BondName;
                case DataType.BondLimit:
                    return BondLimitName;
                case DataType.TensionStiffening:
                    return TensionStiffeningName;
                case DataType.StirrupsGroup:
                    return StirrupsGroupName;
                // Any DataType outside the four cases throws the exception returned by
                // SingletonHolder0593.
                default:
                    throw SingletonHolder0593.c949c1f9717b25ab294829b24496140f0();
            }
        }
    }
}
