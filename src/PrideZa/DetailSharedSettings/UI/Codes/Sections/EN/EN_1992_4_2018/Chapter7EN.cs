/*
 * Holds K11 and two K6 values, one named for fuk up to 500 MPa and one for fuk above it.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.DetailSharedSettings.UI.Codes.Sections.EN.EN_1992_4_2018 {
    [AddPrefix("EN")]
    public class Chapter7EN
    {
        #region Properties

        public double K6FukLessOrEqualTo500MPa { get; set; }

        public double K6FukGreaterThan500Mpa { get; set; }

        public double K11 { get; set; }

        #endregion
    }
}
