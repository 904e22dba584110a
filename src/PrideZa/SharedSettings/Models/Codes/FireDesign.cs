/*
 * Neither class has AddPrefix, so the only key parts are property names, such as FireDesignShared,
 * Value, then a version.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.SharedSettings.Models.Codes
{
    public class FireDesign
    {
        public FireDesignShared FireDesignShared { get; set; }
    }

    public class FireDesignShared
    {
        public int Value { get; set; }
    }
}
