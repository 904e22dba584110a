/*
 * Holds one weld's values as a mutable property bag behind IWeldData, with no validation or
 * derived values, so callers must set each property after construction.
 */
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;


namespace SyneLin.ConnectionCalculator
{
    public class WeldData : IWeldData
    {
        /// <summary>
        /// Leaves Weld, MaterialName and ConnectedParts null and the numeric properties zero until
        /// assigned.
        /// </summary>
        public WeldData() { }

        public SyneLin.Connections.Model.IOpenWeld Weld { get; set; }
        public double Size { get; set; }
        public double Length { get; set; }
        public double Fuw { get; set; }
        public string MaterialName { get; set; }
        public double ConnectedMatFu { get; set; }
        public SyneLin.Connections.Model.IWeldable[] ConnectedParts { get; set; }
        public WeldLoadTypeCHN WeldLoadTypeCHN { get; set; }
    }
}
