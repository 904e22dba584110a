using System.Windows;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A bearing plate of a 2D design model: a part under a support.
    /// </summary>
    public class BearingPlate2D : MemberPart2D
    {
        /// <summary>Direction the plate transfers its load in, in the model plane.</summary>
        public Vector Direction { get; set; }
    }
}
