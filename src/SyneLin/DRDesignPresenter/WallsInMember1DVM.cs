/*
 * Gives WallsInMember1DVM_Base a concrete type, passing the wall parts, member data source,
 * polyline length and member name through unchanged.
 */
using SyneLin.DRDesign;
using System.Collections.Generic;

namespace SyneLin.DRDesignPresenter
{
    public class WallsInMember1DVM : WallsInMember1DVM_Base
    {
        public WallsInMember1DVM(IEnumerable<MemberPart2D> wallList, Member1DAttr3D dataSource, double polylineLength, string memName) 
            : base(wallList, dataSource, polylineLength, memName)
        {
        }
    }
}
