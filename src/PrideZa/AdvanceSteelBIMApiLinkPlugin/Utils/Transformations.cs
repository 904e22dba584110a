using CI.Geometry3D;
using PrideZa.BIM.Common;

namespace PrideZa.AdvanceSteelBIMApiLinkPlugin.Utils
{
	internal static class Transformations
	{
		public static Matrix44 GetOCSMatrixTo(Member member) => new Matrix44(member.Lcs);
	}
}
