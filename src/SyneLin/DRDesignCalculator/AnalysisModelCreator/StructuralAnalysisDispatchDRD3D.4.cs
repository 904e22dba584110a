/*
 * Supports building the 3D analysis model. It measures the edges of the live triangle mesh,
 * derives element sizes from the bounding box of the solids, and collects each solid member's FEM
 * elements and node locations into memberPointMap. It also turns supports into single-point
 * constraints for each calculation case. CreateConstraints registers the load cases first and then
 * calls CreateNodeConstraints, which numbers constraints through the shared constraintCounter.
 * CreateFemElements refreshes FemElementGroups before reading them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Singletons;
using AnalysisModel;
using CI;
using CI.Geometry3D;
using WelmeVan;
using SyneLin.DRDesign;
using GALVENO.StructModel.Structure;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD3D
	{
		/// <summary>
		/// Returns the shortest and longest edge over the first three node indices of each
		/// non-deleted cell; with no live cells it returns (MaxValue, MinValue) unchanged.
		/// </summary>
		private Tuple<double, double> CalculateMeshExtent()
		{
			double val = double.MaxValue;
			double val2 = double.MinValue;
			foreach (Cell cell in cells)
			{
				if (cell.IsDeleted)
				{
					continue;
				}
				AnalysisModel.Node node = nodes[cell.Indices[0]];
				AnalysisModel.Node node2 = nodes[cell.Indices[1]];
				AnalysisModel.Node node3 = nodes[cell.Indices[2]];
				double[] array = new double[]
				{
					(node.Location - node2.Location).Modulus(),
					(node.Location - node3.Location).Modulus(),
					(node2.Location - node3.Location).Modulus()
				};
				val = Math.Min(val, array.Min());
				val2 = Math.Max(val2, array.Max());
			}
			return new Tuple<double, double>(val, val2);
		}

		/// <summary>
		/// Derives a (min, max) element size from the bounding box of all solid contour points and
		/// from maxSize; for example sizes 100, 5 and 20 with maxSize 2 give (0.45, 1.5).
		/// </summary>
		[Obsolete]
		private Tuple<double, double> CalculateSolidExtent(double maxSize)
		{
			BoundingBox3D boundingBox3D = new BoundingBox3D();
			foreach (MemberPart memberPart in model.GetMemberParts())
			{
				if (memberPart is Solid3D solid3D)
				{
					foreach (ISurfaceMesh surfaceMesh in solid3D.GetContourParts2D())
					{
						foreach (IPoint3D point in surfaceMesh.Points)
						{
							boundingBox3D.Inflate(point);
						}
					}
				}
			}
			List<double> source = new List<double>
			{
				boundingBox3D.SizeX(),
				boundingBox3D.SizeY(),
				boundingBox3D.SizeZ()
			};
			double val = source.Min();
			double val2 = source.Max();
			double val3 = double.MaxValue;
			double val4 = double.MinValue;
			bool flag = false;
			// For a slender box, the longest side times 0.1 exceeds the shortest: in the example
			// 10 > 5, so the max becomes min(10, 1.5) = 1.5 and the min becomes 0.45. Otherwise
			// the min is 0.3 times the chosen max, e.g. 0.6 for a max of 2.
			if (val2 * 0.1 > val)
			{
				val2 *= 0.1;
				val2 = Math.Min(val2, val * 0.3);
				val = val2 * 0.3;
				flag = true;
			}
			if (maxSize > val2)
			{
				val4 = val2;
			}
			else
			{
				val4 = maxSize;
			}
			if (!flag)
			{
				val3 = val4 * 0.3;
			}
			else
			{
				val3 = val;
			}
			return new Tuple<double, double>(val3, val4);
		}

		/// <summary>
		/// Sorting makes the key independent of vertex order, so (7,3,5) and (5,7,3) both give
		/// (3,5,7).
		/// </summary>
		private Tuple<int, int, int> GetSortedTriangleKey(IIndexTriangle triangle)
		{
			int[] array = new int[]
			{
				triangle.T1,
				triangle.T2,
				triangle.T3
			};
			Array.Sort<int>(array);
			return new Tuple<int, int, int>(array[0], array[1], array[2]);
		}

		private void CreateFemElements(IDRModel3D model)
		{
			analysisModel.UpdateFemElementGroups();
			foreach (MemberPart memberPart in model.GetMemberParts())
			{
				MeshInput3D meshInput = new MeshInput3D();
				meshInput.Elements = new List<IFemElement3D>();
				meshInput.Points = new List<IPoint3D>();
				// Collects the node locations of every element of this member; the set drops
				// locations it treats as equal.
				HashSet<IPoint3D> hashSet2 = new HashSet<IPoint3D>();
				if (analysisModel.FemElementGroups.ContainsKey(memberPart.Id) && memberPart is Solid3D solid3D)
				{
					foreach (IFemElement3D femElement in analysisModel.FemElementGroups[solid3D.Id])
					{
						meshInput.Elements.Add(femElement);
						foreach (int nodeId in femElement.FemNodeIds())
						{
							IPoint3D value2 = analysisModel.Nodes[nodeId].Location.ToCI();
							hashSet2.Add(value2);
						}
					}
					meshInput.Points.AddRange(hashSet2);
					memberPointMap.Add(memberPart, meshInput);
				}
			}
		}

		private void CreateConstraints(IList<IDRCalcCase3D> calcCases, IDictionary<Support, IList<AnalysisModel.Node>> supportNodes)
		{
			foreach (int num in (from o in calcCases
			select o.IdCalcCase).ToList<int>())
			{
				// Each case id is registered once, named after the first case carrying that id.
				if (!analysisModel.LoadCases.ContainsKey(num))
				{
					analysisModel.LoadCases.Add(num, calcCases.FirstOrDefault((IDRCalcCase3D o) => o.IdCalcCase == num).Name);
				}
			}
			foreach (IDRCalcCase3D item in calcCases)
			{
				(item as ModelBase).Validate(nonConformities);
				CreateNodeConstraints(item.IdCalcCase, supportNodes, 0);
			}
		}

		private void CreateNodeConstraints(int caseId, IDictionary<Support, IList<AnalysisModel.Node>> supportNodes, int groupIndex)
		{
			foreach (KeyValuePair<Support, IList<AnalysisModel.Node>> item in supportNodes)
			{
				Support support = item.Key;
				IList<AnalysisModel.Node> value = item.Value;
				Support support2 = model.GetSupports().FirstOrDefault((Support o) => o.Id == support.Id);
				foreach (AnalysisModel.Node item2 in value)
				{
					SinglePointConstraint singlePointConstraint = new SinglePointConstraint();
					singlePointConstraint.Initialize();
					singlePointConstraint.LoadCaseId = caseId;
					// Increments the shared counter before use, so ids continue from the last
					// constraint created.
					int num = this.constraintCounter + 1;
					this.constraintCounter = num;
					singlePointConstraint.Id = num;
					singlePointConstraint.NodeId = item2.Id;
					int num2 = -1;
					if (support2.Id > 0)
					{
						// Packs groupIndex above bit 20 into the group key; support id 5 with
						// groupIndex 2 gives 2097157, and groupIndex 0 leaves the id unchanged.
						num2 = support2.Id + (groupIndex << 20);
					}
					foreach (SupportDirrection supportDirrection in Enum.GetValues(typeof(SupportDirrection)))
					{
						// Each direction receives the negation of the support's flag for that
						// direction.
						singlePointConstraint.SetDofConstraint((int)supportDirrection, !support2.GetSupportFlag(supportDirrection));
					}
					// A caseId below zero keeps the constraint out of the model; it is only
					// recorded with its support when supportConstraints exists.
					if (caseId > -1)
					{
						analysisModel.SinglePointConstraints.Add(singlePointConstraint);
						// Only point and line supports with a positive key are grouped, by case
						// and then by key, with the nested containers created on first use.
						if (num2 > 0 && (support2 is PointSupport3D || support2 is LineSupport3D))
						{
							if (!analysisModel.GroupsOfSpringsContraints.TryGetValue(caseId, out IDictionary<int, IList<ISinglePointConstraint>> dictionary))
							{
								dictionary = new Dictionary<int, IList<ISinglePointConstraint>>();
								analysisModel.GroupsOfSpringsContraints.Add(caseId, dictionary);
							}
							if (!dictionary.TryGetValue(num2, out IList<ISinglePointConstraint> value3))
							{
								value3 = new List<ISinglePointConstraint>();
								dictionary.Add(num2, value3);
							}
							value3.Add(singlePointConstraint);
						}
					}
					else if (supportConstraints != null)
					{
						supportConstraints.Add(Tuple.Create(support2, singlePointConstraint));
					}
				}
			}
		}
	}
}
