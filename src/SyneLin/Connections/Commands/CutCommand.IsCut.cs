/*
 * Decides whether two polylines each lie along a single segment of a plate's centre line: the ends
 * of rcPolyline are tested against rcPlateCut, the ends of rcCentreLine against sePlate, and both
 * must match.
 */
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using PrideZa.Connections;

namespace SyneLin.Connections.Commands
{
	public partial class CutCommand : ConnectionCommandBase
	{
		private static bool IsCut(
			IPlate rcPlateCut,
			IPolyLine3D rcPolyline,
			IPlate sePlate,
			IPolyLine3D rcCentreLine)
		{
			// The cast throws if the centre line is not a CI.Geometry3D.PolyLine; only the first
			// and last raw points are tested, so interior points are ignored.
			CI.Geometry3D.PolyLine polyRcPlateCut = (CI.Geometry3D.PolyLine)rcPlateCut.CenterLine;
			var pRC1 = rcPolyline.RawPoints.FirstOrDefault();
			var pRC2 = rcPolyline.RawPoints.LastOrDefault();

			CI.Geometry3D.PolyLine polySECPlate = (CI.Geometry3D.PolyLine)sePlate.CenterLine;
			var pSE1 = rcCentreLine.RawPoints.FirstOrDefault();
			var pSE2 = rcCentreLine.RawPoints.LastOrDefault();

			bool isRC = false;
			foreach (CI.Geometry3D.ISegment3D segment3D in polyRcPlateCut.EnumerateSegments())
			{
				// Both ends must pass IsPointOnSegment for the same segment; ends that fall on two
				// different segments do not count.
				bool foundFirstPoint = IsPointOnSegment(pRC1, segment3D);
				bool foundSecondPoint = IsPointOnSegment(pRC2, segment3D);
				if (foundFirstPoint && foundSecondPoint)
				{
					isRC = true;
					break;
				}
			}

			bool isSE = false;
			foreach (CI.Geometry3D.ISegment3D segment3D in polySECPlate.EnumerateSegments())
			{
				bool foundFirstPoint = IsPointOnSegment(pSE1, segment3D);
				bool foundSecondPoint = IsPointOnSegment(pSE2, segment3D);
				if (foundFirstPoint && foundSecondPoint)
				{
					isSE = true;
					break;
				}
			}
			// False unless both plates matched.
			return isRC && isSE;
		}
	}
}
