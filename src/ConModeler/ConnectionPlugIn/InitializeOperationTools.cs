/*
 * Selects beams from a connection model for setting up an operation, and derives pre-design
 * values. The beam queries filter model.Beams.Values by continuity, rod and timber status,
 * added-member status and LibCmdTools.CheckBeamOperationId against the current operation id, in
 * differing combinations per method. GetCollinearBeam ranks the beams that lie on a pattern beam's
 * line by how well their cross-section matches. The pre-design part reads rounding precisions from
 * the settings and sizes clean-up welds. The methods keep no state and read only their arguments.
 */
using CI;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn
{
	public static class InitializeOperationTools
	{
		/// <summary>
		/// Returns the first beam in dictionary order that is continuous and is not an added
		/// member, rod or timber section, or null when there is none.
		/// </summary>
		public static IConnectedBeam FirstContinuousBeam(IConnectionModel model, int currentOperationId)
		{
			// Helper function
			IEnumerable<IConnectedBeam> contBeams = model.Beams.Values
				.Where(b => !SyneLin.Connections.Commands.ConnectedBeamTools.IsAddedMember(b)
				&& !b.IsRod()
				&& !b.IsTimberSection()
				&& SyneLin.Connections.Commands.ConnectedBeamTools.IsContinuous(b));

			if (contBeams == null)
				return null;

			return contBeams.FirstOrDefault();
		}

		/// <summary>
		/// Makes up to two passes and returns null when neither finds a non-rod, non-timber,
		/// non-continuous beam that passes the operation-id check.
		/// </summary>
		public static IConnectedBeam FirstEndedBeam(IConnectionModel model, int currentOperationId, bool tryFindNotConnectedFirst = true)
		{
			// The first pass also requires a beam that is missing a cut at its begin or at its
			// end. A beam cut at both ends is skipped here but can still be returned by the second
			// pass.
			if (tryFindNotConnectedFirst)
			{
				// Find not connected member
				IConnectedBeam endedBeam = model.Beams.Values.FirstOrDefault(b => !b.IsRod() &&
					!b.IsTimberSection() &&
					!SyneLin.Connections.Commands.ConnectedBeamTools.IsContinuous(b) &&
					(!b.IsAnyCutBegin ||
					!b.IsAnyCutEnd) &&
					LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId));

				if (endedBeam != null)
					return endedBeam;
			}

			// If not found, find first ended OP0
			return model.Beams.Values.FirstOrDefault(b => !b.IsRod() &&
				!b.IsTimberSection() &&
				!SyneLin.Connections.Commands.ConnectedBeamTools.IsContinuous(b) &&
				LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId));
		}

		/// <summary>
		/// Returns null when no beam other than the pattern is collinear with it.
		/// </summary>
		public static IConnectedBeam GetCollinearBeam(IConnectedBeam pattern, IEnumerable<IConnectedBeam> beams)
		{
			GALVENO.StructModel.Libraries.CrossSection.ICrossSection patternCs = pattern.CrossSection;
			var patternRefLineDir = CI.Geometry3D.GeomOperation.ToMediaVector(CI.Geometry3D.GeomOperation.GetDirection(pattern.ReferenceLine[0]));
			// The point of the to-connection direction is used below to test whether two beams
			// share one line, not merely whether they are parallel.
			var patternBeamDir = pattern.GetToConnectionDir();

			// beam with same cross section
			IConnectedBeam commonCsCollinearBeam = null;
			// beam with same cross section type
			IConnectedBeam collinearBeam = null;

			foreach (IConnectedBeam beam in beams)
			{
				if (beam == pattern)
					continue;

				GALVENO.StructModel.Libraries.CrossSection.ICrossSection beamCs = beam.CrossSection;
				var beamRefLineDir = CI.Geometry3D.GeomOperation.ToMediaVector(CI.Geometry3D.GeomOperation.GetDirection(beam.ReferenceLine[0]));
				var beamBeamDir = beam.GetToConnectionDir();

				// The unit vector from the candidate's point to the pattern's point; it must run
				// along the pattern's reference direction for the beams to lie on one line.
				var distDir = CI.Geometry3D.GeomOperation.Subtract(CI.Geometry3D.GeomOperation.ToIndoPoint3D(patternBeamDir.Point), CI.Geometry3D.GeomOperation.ToIndoPoint3D(beamBeamDir.Point)).Normalize;

				// The absolute value accepts both parallel and antiparallel reference lines; a
				// result of 1 means they are parallel.
				double dotAbsRef = Math.Abs(System.Windows.Media.Media3D.Vector3D.DotProduct(patternRefLineDir, beamRefLineDir));
				double dotAbsDist = Math.Abs(System.Windows.Media.Media3D.Vector3D.DotProduct(CI.Geometry3D.GeomOperation.ToMediaVector(distDir), patternRefLineDir));
				// Both tests must hold within 1e-10. Parallel beams that are offset sideways give
				// dotAbsDist below 1 and are rejected.
				if (CI.Extension.IsEqual(dotAbsRef, 1, 1e-10) && CI.Extension.IsEqual(dotAbsDist, 1, 1e-10))
				{
					// if component contain same section use it
					if (patternCs.Equals(beamCs))
						return beam;

					// The ranking is an exact cross-section match, which returns at once, then the
					// first beam with the same CrossSectionType, then the first collinear beam.
					// With collinear A (other type) then B (same type), B is returned.
					if (collinearBeam == null)
						collinearBeam = beam;

					if (commonCsCollinearBeam == null)
					{
						if (patternCs.CrossSectionType.Equals(beamCs.CrossSectionType))
							commonCsCollinearBeam = beam;
					}
				}
			}

			// sectionType Match else First Collinear
			return commonCsCollinearBeam ?? collinearBeam;
		}

		/// <summary>
		/// Find all beams continuous beams by OperationId
		/// </summary>
		/// <param name="model"></param>
		/// <param name="currentOperationId"></param>
		/// <returns></returns>
		public static IEnumerable<IConnectedBeam> GetContinuousBeams(IConnectionModel model, int currentOperationId)
		{
			// Lazily evaluated, so the filter runs again each time the result is enumerated.
			return model.Beams.Values.Where(b => SyneLin.Connections.Commands.ConnectedBeamTools.IsContinuous(b) &&
				!SyneLin.Connections.Commands.ConnectedBeamTools.IsAddedMember(b) &&
				LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId));
		}

		/// <summary>
		/// Find all beams ended beams by OperationId
		/// </summary>
		/// <param name="model"></param>
		/// <param name="currentOperationId"></param>
		/// <returns></returns>
		public static IEnumerable<IConnectedBeam> GetEndedBeams(IConnectionModel model, int currentOperationId)
		{
			// Same filter as GetContinuousBeams with continuity inverted.
			return model.Beams.Values.Where(b => !SyneLin.Connections.Commands.ConnectedBeamTools.IsContinuous(b) && !SyneLin.Connections.Commands.ConnectedBeamTools.IsAddedMember(b) && LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId));
		}
		#region Pre-design calculation
		/// <summary>
		/// Gets all the PreferredRounding values [m]
		/// </summary>
		/// <param name="pDSettings"></param>
		/// <returns></returns>
		public static (double precRndPlate, double precRndBoltGrid, double precRndPltThickness, double precRndWeld) GetRoundings(CI.ApplicationSettings.PreDesign.IPDSettings pDSettings)
		{
			// The tuple order is plate, bolt grid, plate thickness, weld; callers deconstruct by
			// this position.
			double precRndPlate = pDSettings.PrecisionRoundingPlate;
			double precRndBoltGrid = pDSettings.PrecisionRoundingBoltGrid;
			double precRndPltThickness = pDSettings.PrecisionRoundingPltThickness;
			double precRndWeld = pDSettings.PrecisionRoundingWeld;
			return (precRndPlate, precRndBoltGrid, precRndPltThickness, precRndWeld);
		}

		/// <summary>
		/// Calculates the size of web and flange weld for clean up
		/// </summary>
		/// <param name="pDSettings"></param>
		/// <param name="webWelds"></param>
		/// <param name="flangeWelds"></param>
		/// <returns>web weld Size, flange weld Size</returns>
		public static (double webWeldSize, double flangeWeldSize) CalculateCleanUpWeldSize(IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings, IEnumerable<IWeld> webWelds, IEnumerable<IWeld> flangeWelds)
		{
			// Decides which default size is used below when no weld size is known.
			bool rounding_Imperial = pDSettings.PreferredRounding == CI.ApplicationSettings.PreDesign.PreferredRounding.Imperial;

			IWeld weldWeb = webWelds?.FirstOrDefault();
			IWeld weldFlange = flangeWelds?.FirstOrDefault();

			// Each size falls back to the other group's first weld. For example, with no web welds
			// and a first flange weld of size 0.005, both sizes start at 0.005. With no welds in
			// either group, both start at 0.
			double weldWebSize = weldWeb?.Size ?? weldFlange?.Size ?? 0.0;
			double weldFlangeSize = weldFlange?.Size ?? weldWeb?.Size ?? 0.0;
			// A zero size is replaced by the unit-system default before rounding, so the rounding
			// step never works on zero.
			if (weldWebSize.IsZero())
				weldWebSize = rounding_Imperial ? 0.00635 : 0.004;
			// For the Normal weld size type, the size is scaled by √2, rounded with Mround2 in
			// "up" mode to the weld precision, and scaled back. Otherwise the size itself is
			// rounded.
			if (pDSettings.WeldSizeType == CI.ApplicationSettings.PreDesign.WeldSizeType.Normal)
				weldWebSize = CI.Mathematics.Rounding.Mround2(weldWebSize * Math.Sqrt(2), pDSettings.PrecisionRoundingWeld, "up") / Math.Sqrt(2);
			else
				weldWebSize = CI.Mathematics.Rounding.Mround2(weldWebSize, pDSettings.PrecisionRoundingWeld, "up");

			if (weldFlangeSize.IsZero())
				weldFlangeSize = rounding_Imperial ? 0.00635 : 0.004;
			if (pDSettings.WeldSizeType == CI.ApplicationSettings.PreDesign.WeldSizeType.Normal)
				weldFlangeSize = CI.Mathematics.Rounding.Mround2(weldFlangeSize * Math.Sqrt(2), pDSettings.PrecisionRoundingWeld, "up") / Math.Sqrt(2);
			else
				weldFlangeSize = CI.Mathematics.Rounding.Mround2(weldFlangeSize, pDSettings.PrecisionRoundingWeld, "up");

			return (weldWebSize, weldFlangeSize);
		}
		#endregion Pre-design calculation
	}
}
