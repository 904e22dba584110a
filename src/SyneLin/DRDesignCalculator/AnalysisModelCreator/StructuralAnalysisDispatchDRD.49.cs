/*
 * Holds small private helper objects that keep a few values in public fields and expose instance
 * methods shaped as predicates or per-item actions over segments, tendons, nodes, points, material
 * diagrams and walls. Callers set the fields first and then invoke or pass a method, so each
 * answer depends on the field values at call time. Material tests cast both sides to object, which
 * makes them reference comparisons: a diagram matches only the very same material instance, never
 * an equal copy. Segment layer tests look for two adjacent layer indices in a segment's index
 * list.
 */
using AnalysisModel;
using MaterialDiagram = SyneLin.DRDesign.MaterialDiagram;
using AnalysisModelCreator.WallDiscretization;
using I2d = CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using SyneLin.DRDesign;
using MathNet.Numerics.LinearAlgebra.Storage;
using ModelUtils2D;
using NetTopologySuite.Operation.Union;
using NetTopologySuite.Operation.Valid;
using Sentry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using ManualMesher = AnalysisModelMesher.ManualMesher;
using AnalysisModelUtils;
using CI.Geometry2D;		

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		#region Internals

		private sealed partial class TupleMaterialFilter
		{
			/// <summary>
			/// True only when the segment's index list holds both Index and Index - 1; for Index 3,
			/// {2, 3} gives true and {3, 4} gives false, and the order of items in the list does
			/// not matter.
			/// </summary>
			internal bool IsSegmentInLayer(KeyValuePair<ISegment2D, IList<int>> entry)
			{
				if (entry.Value.Contains(Index))
				{
					return entry.Value.Contains(Index - 1);
				}

				return false;
			}

			/// <summary>
			/// Applies the same test as IsSegmentInLayer, requiring both Index and Index - 1 in the
			/// list.
			/// </summary>
			internal bool IsSegmentInLayerBelow(KeyValuePair<ISegment2D, IList<int>> entry)
			{
				if (entry.Value.Contains(Index))
				{
					return entry.Value.Contains(Index - 1);
				}

				return false;
			}

			internal bool MatchesConcreteMaterial(IMaterialDiagramConcrete diagram)
			{
				// The object casts bypass any overloaded == on the material type, so identity
				// decides the match.
				return (object)diagram.Material == (object)Member.Material;
			}

			internal bool MatchesSteelMaterial(IMaterialDiagramReinfSteel diagram)
			{
				// Compares against this filter's own Material field, not the member's material as
				// the concrete test does.
				return (object)diagram.Material == (object)Material;
			}
		}

		/// <summary>
		/// Both match methods compare by reference against Material, one for SLS concrete diagrams
		/// and one for walls.
		/// </summary>
		private sealed class MaterialPairFilter
		{
			public DRMaterial Material;
			public Func<Wall2D, bool> WallPredicate;

			internal bool MatchesSlsConcrete(MaterialDiagramConcreteSLS diagram)
			{
				return (object)diagram.Material == (object)Material;
			}

			internal bool MatchesWallMaterial(Wall2D wall)
			{
				return (object)wall.Material == (object)Material;
			}
		}

		private sealed class TendonState
		{
			public ITendon2D Tendon;

			/// <summary>
			/// Returns the segment's position within the stored tendon's segment collection, found
			/// by an IndexOf lookup.
			/// </summary>
			internal int GetTendonSegmentIndex(ISegment2D segment)
			{
				return Tendon.Geometry.Segments.IndexOf(segment);
			}

			internal bool IsTendonEntry(Tuple<ITendon2D, double> entry)
			{
				// Matches an entry by tendon instance alone; the double in Item2 is ignored.
				return (object)entry.Item1 == (object)Tendon;
			}

			internal bool IsTendonEntryDuplicate(Tuple<ITendon2D, double> entry)
			{
				return (object)entry.Item1 == (object)Tendon;
			}
		}

		private sealed class TendonGeometry
		{
			/// <summary>
			/// GetSegmentOffset needs every queried segment to be a key here, otherwise the
			/// dictionary indexer throws.
			/// </summary>
			public IDictionary<ISegment2D, int> SegmentIndexMap;
			public IPolygon2D Polygon;
			public Node StartNode;
			public Node EndNode;

			internal double GetSegmentOffset(SegmentInfo segmentInfo)
			{
				// Merges segment index and position along that segment into one coordinate: index
				// 2 with relative position 0.25 gives 2.25.
				return SegmentIndexMap[segmentInfo.Segment] + segmentInfo.RelativePosition;
			}

			internal bool IsNodeAtStart(Tuple<Node, Vector3D> entry)
			{
				// Nodes are matched by Id rather than by reference, so two node objects with the
				// same Id count as the same node.
				return entry.Item1.Id == StartNode.Id;
			}

			internal bool IsNodeAtEnd(Tuple<Node, Vector3D> entry)
			{
				return entry.Item1.Id == EndNode.Id;
			}
		}

		private sealed class PointSamplingState
		{
			/// <summary>
			/// Selects which vertex of Segments.Polygon SampleStep compares points against.
			/// </summary>
			public int PointIndex;
			public TendonGeometry Segments;
		}

		private sealed class SampleStep
		{
			public bool Found;
			public PointSamplingState PointContext;

			internal bool IsPointAtDistance(KeyValuePair<System.Windows.Point, double> entry)
			{
				// Points within 1e-09 of the selected vertex count as equal; the assignment sets
				// Found and returns true in one step, and nothing here resets Found, so it stays
				// true after the first hit.
				if (entry.Key.IsEqual(PointContext.Segments.Polygon[PointContext.PointIndex], 1e-09))
				{
					return Found = true;
				}

				return false;
			}
		}

		private sealed class NodeWalkState
		{
			public int LayerIndex;

			/// <summary>
			/// Same adjacent-layer test keyed on LayerIndex; with LayerIndex 0 the list must also
			/// contain -1.
			/// </summary>
			internal bool IsSegmentInLayerRange(KeyValuePair<ISegment2D, IList<int>> entry)
			{
				if (entry.Value.Contains(LayerIndex))
				{
					return entry.Value.Contains(LayerIndex - 1);
				}

				return false;
			}

			internal bool IsSegmentAtLayerBoundary(KeyValuePair<ISegment2D, IList<int>> entry)
			{
				if (entry.Value.Contains(LayerIndex))
				{
					return entry.Value.Contains(LayerIndex - 1);
				}

				return false;
			}
		}

		private sealed class ElementLinkState
		{
			public int MinimumIndex;
			public MemberPart2D Member;

			/// <summary>
			/// True when the pair of the first two items spans MinimumIndex: for MinimumIndex 5,
			/// (3, 7) gives true, while (3, 4) and (5, 9) give false; Item3 is not read.
			/// </summary>
			internal bool IsTripleBelowMinimum(Tuple<int, int, int> triple)
			{
				if (triple.Item1 < MinimumIndex)
				{
					return triple.Item2 >= MinimumIndex;
				}

				return false;
			}

			internal bool MatchesMemberConcrete(IMaterialDiagramConcrete diagram)
			{
				return (object)diagram.Material == (object)Member.Material;
			}
		}

		private sealed class FemElementContext
		{
			public MemberPart2D Member;

			internal bool MatchesMemberDiagram(IMaterialDiagramConcrete diagram)
			{
				return (object)diagram.Material == (object)Member.Material;
			}
		}

		private sealed class BondElementContext
		{
			public MemberPart2D Member;
			public Node StartNode;
			/// <summary>
			/// Shared by both force methods, which each divide a force's Value by it.
			/// </summary>
			public double ForceDivisor;
			public Node EndNode;

			internal bool MatchesMemberConcreteDiagram(IMaterialDiagramConcrete diagram)
			{
				return (object)diagram.Material == (object)Member.Material;
			}

			internal bool IsNodeAtStart(Tuple<Node, Vector3D> entry)
			{
				return entry.Item1.Id == StartNode.Id;
			}

			internal void DistributeForceToNode(ForceInNode force)
			{
				// Rewrites the force's Value in place, so calling this or SpreadForceToNode twice
				// on the same force divides it twice; a divisor of 2 turns 10 into 5.
				force.Value = force.Value / ForceDivisor;
			}

			internal bool IsNodeAtEnd(Tuple<Node, Vector3D> entry)
			{
				return entry.Item1.Id == EndNode.Id;
			}

			internal void SpreadForceToNode(ForceInNode force)
			{
				force.Value = force.Value / ForceDivisor;
			}
		}

		private sealed class BondContext
		{
			/// <summary>
			/// Prestress diagrams match against this material, concrete diagrams against the
			/// member's material.
			/// </summary>
			public DRMaterial PrestressMaterial;
			public MemberPart2D Member;

			internal bool MatchesPrestressDiagram(IMaterialDiagramPrestressSteel diagram)
			{
				return (object)diagram.Material == (object)PrestressMaterial;
			}

			internal bool MatchesMemberConcreteSection(IMaterialDiagramConcrete diagram)
			{
				return (object)diagram.Material == (object)Member.Material;
			}
		}

		private sealed class BushContext
		{
			public DRMaterial PrestressMaterial;
			public MemberPart2D Member;

			internal bool MatchesPrestressSteelDiagram(IMaterialDiagramPrestressSteel diagram)
			{
				return (object)diagram.Material == (object)PrestressMaterial;
			}

			internal bool MatchesMemberConcreteLayer(IMaterialDiagramConcrete diagram)
			{
				return (object)diagram.Material == (object)Member.Material;
			}
		}

		private sealed class TendonFilter
		{
			public Tuple<ITendon2D, double> TendonEntry;
			public Func<Tuple<ITendon2D, double>, bool> TendonEntryPredicate;

			internal bool HasTendonEntry(IDRCalcCase2D calcCase)
			{
				// The predicate delegate is created on the first call and cached in
				// TendonEntryPredicate, so later calls reuse it.
				return calcCase.Tendons.Any(TendonEntryPredicate ?? (TendonEntryPredicate = IsTendonEntryMatch));
			}

			internal bool IsTendonEntryMatch(Tuple<ITendon2D, double> entry)
			{
				// TendonEntry must be set before this runs, since its Item1 is read on every call.
				return (object)entry.Item1 == (object)TendonEntry.Item1;
			}
		}

		private sealed class UlsWallMaterialFilter
		{
			public DRMaterial Material;
			public Func<Wall2D, bool> WallPredicate;

			internal bool MatchesUlsConcrete(MaterialDiagramConcreteULS diagram)
			{
				return (object)diagram.Material == (object)Material;
			}

			internal bool MatchesWallConcrete(Wall2D wall)
			{
				return (object)wall.Material == (object)Material;
			}
		}

		private sealed class SlsWallMaterialFilter
		{
			public DRMaterial Material;
			public Func<Wall2D, bool> WallPredicate;

			internal bool MatchesSlsDiagram(MaterialDiagramConcreteSLS diagram)
			{
				return (object)diagram.Material == (object)Material;
			}

			internal bool MatchesWallMaterialSls(Wall2D wall)
			{
				return (object)wall.Material == (object)Material;
			}
		}

		private sealed class DiagramMatchContext
		{
			/// <summary>
			/// All three tests compare the candidate's material with this diagram's material by
			/// reference.
			/// </summary>
			public MaterialDiagram Diagram2;

			internal bool IsDiagramMember(MemberPart memberPart)
			{
				return (object)memberPart.Material == (object)Diagram2.Material;
			}

			internal bool IsReinforcementOfDiagram(IReinforcement2D reinforcement)
			{
				return (object)reinforcement.Material == (object)Diagram2.Material;
			}

			internal bool IsTendonOfDiagram(ITendon2D tendon)
			{
				return (object)tendon.Material == (object)Diagram2.Material;
			}
		}

		private sealed class ConcreteWallMatchContext
		{
			public DRMaterial Material;

			internal bool MatchesUlsMaterial(MaterialDiagramConcreteULS diagram)
			{
				return (object)diagram.Material == (object)Material;
			}
		}

		private sealed class SteelMatchContext
		{
			/// <summary>
			/// Matches ULS reinforcing steel diagrams whose material is this exact instance.
			/// </summary>
			public DRMaterialReinforcement ReinforcementMaterial;

			internal bool MatchesReinfSteelUls(MaterialDiagramReinfSteelULS diagram)
			{
				return (object)diagram.Material == (object)ReinforcementMaterial;
			}
		}

		private sealed class PrestressMatchContext
		{
			/// <summary>
			/// Matches ULS prestressing steel diagrams whose material is this exact instance.
			/// </summary>
			public DRMaterialPrestressSteel PrestressMaterial;

			internal bool MatchesPrestressUls(MaterialDiagramPrestressSteelULS diagram)
			{
				return (object)diagram.Material == (object)PrestressMaterial;
			}
		}

		#endregion

	}
}
