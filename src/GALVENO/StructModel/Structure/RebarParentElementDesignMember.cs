using System.Linq;
using CI.Common.CheckMember;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A rebar parent that is a design member: the rebar follows the members of the design member.
	/// </summary>
	public class RebarParentElementDesignMember : IRebarParentElementDesignMember
	{
		public RebarParentElementDesignMember(IDesignMember designMember)
		{
			DesignMember = designMember;
		}

		public IDesignMember DesignMember { get; }

		public int GetItemCount()
		{
			return DesignMember?.Members.OfType<IMember1D>().Count() ?? 0;
		}

		public double GetItemLength(int index)
		{
			return DesignMember.Members.OfType<IMember1D>().ElementAt(index).Geometry.GetLength();
		}

		public double GetLength()
		{
			double length = 0.0;
			int count = GetItemCount();
			for (int i = 0; i < count; i++)
			{
				length += GetItemLength(i);
			}

			return length;
		}

		public object GetParentObject()
		{
			return DesignMember;
		}

		public void GetRelativePosInSegment(double relativePosition, out IMember1D memberBefore, out double relativePositionBefore,
			out int segmentIndexBefore, out IMember1D memberAfter, out double relativePositionAfter, out int segmentIndexAfter)
		{
			memberBefore = null; relativePositionBefore = 0; segmentIndexBefore = -1;
			memberAfter = null; relativePositionAfter = 0; segmentIndexAfter = -1;
			DesignMember?.GetRelativePosInSegment(relativePosition, ref memberBefore, ref relativePositionBefore, ref segmentIndexBefore,
				ref memberAfter, ref relativePositionAfter, ref segmentIndexAfter);
		}
	}
}
