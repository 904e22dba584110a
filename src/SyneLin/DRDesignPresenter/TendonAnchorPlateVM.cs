/*
 * Anchor plates reuse PlannarVM as is: every argument goes straight to its constructor, and
 * thickness is zero when the caller omits it.
 */
using CI.Geometry3D;
using SyneLin.DRDesign;
using System.Collections.Generic;

namespace SyneLin.DRDesignPresenter
{
    public class TendonAnchorPlateVM : PlannarVM
    {
        public TendonAnchorPlateVM(IList<IPolyLine3D> polylineList, bool selected, string name, IPoint3D labelPoint, double thickness = 0)
            : base(polylineList, selected, name, labelPoint, thickness)
        {
        }
    }
}
