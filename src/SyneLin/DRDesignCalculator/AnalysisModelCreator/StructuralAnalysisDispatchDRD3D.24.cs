/*
 * Nested helper classes hold a value to match against and expose predicates that compare parts,
 * surfaces, supports, reinforcement, tendons or material diagrams with it. Each predicate reads
 * its field on every call, so the field must be assigned before the predicate is passed to a
 * search. Comparisons use ==, which for reference types means identity unless the type overloads
 * the operator. DispatchContext gathers the shared state, locks and caches for one dispatch run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AnalysisModel;
using MaterialDiagram = SyneLin.DRDesign.MaterialDiagram;
using CI.Geometry3D;
using SyneLin.DRDesign;
using SC = SyneLin.EmbedmentProcessor.AnalysisModelCreator;
using BC = CI.Geometry3D;
using CIG = CI.Geometry2D;
using CI.Geometry3D.Factories;
using static SyneLin.DRDesign.DRModel3DHelper;
using SyneLin.DRDesignCalculator.Mesh;
using PrideZa.DocGen;
using PrideZa.Spreadsheets.Abstractions;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD3D
	{
		private sealed partial class LoadTransformContext
		{
			/// <summary>
			/// Tests each axis separately with a strict 0.01 tolerance, so the match region is a
			/// cube rather than a sphere. For Point (1, 2, 3), a node at (1.005, 2, 3) matches, but
			/// one at (1.01, 2, 3) does not, because the difference is not strictly less than 0.01.
			/// </summary>
			internal bool IsNearPoint(KeyValuePair<int, Node> entry)
			{
				if (Math.Abs(entry.Value.X - Point.X) < 0.01)
				{
					if (Math.Abs(entry.Value.Y - Point.Y) < 0.01)
					{
						return Math.Abs(entry.Value.Z - Point.Z) < 0.01;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Parts are matched by PartId and surfaces by SurfaceId from the same descriptor, so both
		/// predicates describe one part/surface pairing.
		/// </summary>
		private sealed class PartSurfaceFilter
		{
			public PartVsSurfaceDescriptor Descriptor;

			internal bool MatchesPart(MemberPart part)
			{
				return part.Id == Descriptor.PartId;
			}

			internal bool MatchesSurface(ISurfaceMesh surface)
			{
				return surface.Id == Descriptor.SurfaceId;
			}
		}

		private sealed class BearingPlateContext2
		{
			public int PlateTypeCode;

			/// <summary>
			/// A part whose Id equals PlateTypeCode still returns false unless it is a
			/// BearingPlate3D.
			/// </summary>
			internal bool MatchesBearingPlate(MemberPart part)
			{
				if (part is BearingPlate3D bearingPlate)
				{
					return bearingPlate.Id == PlateTypeCode;
				}

				return false;
			}
		}

		private sealed class LineSupportContext
		{
			public LineSupport3D Support;

			/// <summary>
			/// Compares the part's own Id with the id of the part the support refers to, not with
			/// the support's Id.
			/// </summary>
			internal bool MatchesSupport(MemberPart part)
			{
				return part.Id == Support.MemberPartId;
			}

			internal bool GroupContainsSupport(Model3DGroup group)
			{
				// Relies on the collection's Contains, so the match follows its equality rule for
				// LineSupport3D.
				return group.LineSupports.Contains(Support);
			}
		}

		/// <summary>
		/// All three predicates use the same Diagram.Material, so a part, a bar and a tendon match
		/// only when they share the diagram's material.
		/// </summary>
		private sealed class MaterialDiagramMatcher
		{
			public MaterialDiagram Diagram;

			internal bool MatchesDiagramPart(MemberPart part)
			{
				return part.Material == Diagram.Material;
			}

			internal bool MatchesReinforcement(IReinforcement3D reinforcement)
			{
				return reinforcement.Material == Diagram.Material;
			}

			internal bool MatchesTendon(Tendon2D tendon)
			{
				return tendon.Material == Diagram.Material;
			}
		}

		private sealed class ConcreteUlsMatcher
		{
			public DRMaterial Material;

			internal bool MatchesConcreteUls(MaterialDiagramConcreteULS diagram)
			{
				return diagram.Material == Material;
			}
		}

		private sealed class ReinfSteelUlsMatcher
		{
			public DRMaterialReinforcement Material;

			internal bool MatchesReinfSteelUls(MaterialDiagramReinfSteelULS diagram)
			{
				return diagram.Material == Material;
			}
		}

		private sealed class PrestressSteelUlsMatcher
		{
			public DRMaterialPrestressSteel Material;

			internal bool MatchesPrestressSteelUls(MaterialDiagramPrestressSteelULS diagram)
			{
				return diagram.Material == Material;
			}
		}

		private sealed class SteelDiagramMatcher
		{
			public DRMaterial Material;

			internal bool MatchesSteelDiagram(MaterialDiagramSteel diagram)
			{
				return diagram.Material == Material;
			}
		}

		/// <summary>
		/// Steel diagrams are matched against Material, but concrete diagrams are matched against
		/// Part.Material. Part must be set before MatchesConcreteDiagram is called.
		/// </summary>
		private sealed class ReinforcementDiagramMatcher
		{
			public DRMaterial Material;
			public MemberPart3D Part;

			internal bool MatchesReinfSteelDiagram(IMaterialDiagramReinfSteel diagram)
			{
				return diagram.Material == Material;
			}

			internal bool MatchesConcreteDiagram(IMaterialDiagramConcrete diagram)
			{
				return diagram.Material == Part.Material;
			}
		}

		/// <summary>
		/// Same two-material rule as ReinforcementDiagramMatcher. Part must be non-null for the
		/// concrete predicate.
		/// </summary>
		private sealed class BarStressContext
		{
			public DRMaterial Material;
			public MemberPart3D Part;

			internal bool MatchesReinfSteelDiagramPart(IMaterialDiagramReinfSteel diagram)
			{
				return diagram.Material == Material;
			}

			internal bool MatchesConcreteDiagramPart(IMaterialDiagramConcrete diagram)
			{
				return diagram.Material == Part.Material;
			}
		}

		private sealed partial class DispatchContext
		{
			public StructuralAnalysisDispatchDRD3D Owner;
			public double Scale;
			/// <summary>
			/// SpinLock is a struct, so these fields must be used in place through this context. A
			/// copied lock would not share its state.
			/// </summary>
			public SpinLock NodeLock;
			public SpinLock ElementLock;
			/// <summary>
			/// Cache keyed by an int and double pair, so equal pairs reuse one
			/// PhysicalType1DGeneral.
			/// </summary>
			public IDictionary<Tuple<int, double>, PhysicalType1DGeneral> PhysicalTypeCache;
			public bool IsFlagged;
			public double MinBound;
			public double MaxBound;
			public IDRCalcCase CalcCase;
			public IDictionary<int, SC.RealReinforcementElement> ReinforcementElements;
			public global::Singletons.ConcretingDistanceCalculator ModelHelper;
			public DirectionOfConcreting ConcretingDirection;
			public IList<ISurfaceMesh> SurfaceMeshes;
			public IList<int> ItemIds;
			public IDictionary<int, Tuple<MemberPart3D, IMaterialDiagramReinfSteel, IReinforcement3D>> MemberMaterialMap;
			public global::Singletons.FreeLoadForceCalculator ResultSink;
			public double Offset;
		}
	}
}
