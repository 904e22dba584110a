using System.Collections.Generic;
using CI.DataModel;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// The walls of a 1D member in a scene: the wall parts, the member's attribute, the length of its
	/// polyline and its name.
	/// </summary>
	public class WallsInMember1DVM_Base : ElementBase
	{
		public WallsInMember1DVM_Base(IEnumerable<MemberPart2D> wallList, Member1DAttr3D dataSource, double polylineLength, string memName)
		{
			this.WallList = wallList;
			this.DataSource = dataSource;
			this.PolylineLength = polylineLength;
			this.MemberName = memName;
		}

		public IEnumerable<MemberPart2D> WallList { get; }

		public Member1DAttr3D DataSource { get; }

		public double PolylineLength { get; }

		public string MemberName { get; }
	}
}
