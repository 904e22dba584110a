/*
 * Wrapper for CheckSetupData built on UrClientComplex; it adds no members and passes the default
 * UrClientType value to the base constructor.
 */
using SyneLin.Common;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Result;
using ConModeler.ConnectionPlugIn;

namespace DRDModeler.DRDPlugIn
{
    public class CheckSetupDataWr : UrClientComplex<CheckSetupData>
    {
        public CheckSetupDataWr() : base(default(UrClientType))
        {
        }
    }
}
