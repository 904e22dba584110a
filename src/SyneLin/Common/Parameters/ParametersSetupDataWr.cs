/*
 * Gives the complex client base for ParametersSetupData a parameterless constructor that fixes its
 * client type as full-result.
 */
using SyneLin.Common.Parameters;
using SyneLin.Common;
using CI.Geometry.Polylines;
using CI.Geometry2D;

namespace SyneLin.Common.Parameters
{
    public class ParametersSetupDataWr : UrClientComplex<ParametersSetupData>
    {
        public ParametersSetupDataWr()
            : base(UrClientType.FullResultClient)
        {
        }
    }
}
