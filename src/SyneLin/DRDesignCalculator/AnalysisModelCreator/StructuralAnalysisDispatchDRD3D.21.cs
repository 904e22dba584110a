/*
 * Builds analysis elements for reinforcement. A cached bush element is made for each parameter
 * set, with its properties chosen by whether the setup is nonlinear. The setup is queried for each
 * of the two values read from a 3D bar. Weighted distribution elements are made for a chain of
 * nodes, each spread over neighbouring lengths that are clipped where they meet a surface mesh.
 * CreateBushElement reads and fills the shared bushCache, so a cache hit skips all construction.
 * CreateRbe3Elements passes point and segment weights to the nodal solver, registers each element
 * it builds with Assembler and adds it to analysisModel.
 */
using AnalysisModel;
using MaterialDiagram = SyneLin.DRDesign.MaterialDiagram;
using CI;
using CI.Geometry3D;
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD3D
	{
		private IPBush20 CreateBushElement(IMaterialDiagramReinfSteel steelDiagram, IMaterialDiagramConcrete concreteDiagram, double length, bool symmetric, double diameter, double factor, double bondParameter, out AnalysisKey key)
		{
			// The key holds every input plus InstanceHolder0226 of the steel diagram, which also
			// feeds the flag set further down, so inputs that differ in any of these get separate
			// cache entries.
			key = new AnalysisKey(concreteDiagram, steelDiagram, diameter, bondParameter, length, symmetric, factor, InstanceHolder0226.Invoke(steelDiagram));
			IPBush20 bush = null;
			if (!InstanceHolder1429.Invoke(bushCache, key, ref bush))
			{
				// The length is reassigned only after the key is built, so the key keeps the
				// caller's length rather than the adjusted one.
				length = SingletonHolder0457.InvokeStatic(0.001, length);
				double strength = InstanceHolder12215.Invoke(concreteDiagram, InstanceHolder03711.Invoke(steelDiagram) as DRMaterialReinforcement, diameter, bondParameter, steelDiagram);
				double coefficient = InstanceHolder09811.Invoke(steelDiagram, diameter, strength, concreteDiagram as MaterialDiagram, bondParameter);
				bush = InstanceHolder782.InvokeStatic();
				SingletonHolder0335.Invoke(bush, OpenTag.Invoke(steelDiagram, SectionHeightProvider.Invoke(setup), diameter, strength, concreteDiagram));
				// The ratio is read after the setup-dependent call above has run on bush, and it
				// is used later when BlankStub is invoked a second time.
				double ratio = Sentinel021.Invoke(bush) / SectionHeightProvider.Invoke(setup);
				SharedHolder075.Invoke(bush, double.PositiveInfinity);
				if (isNonLinear)
				{
					InstanceHolder0124.Invoke(bush, length * diameter * coefficient * SingletonHolder1245.Invoke(concreteDiagram, SingletonHolder1122.Invoke(setup), diameter) * factor);
					// This value is length times InstanceHolder0108 times the bar cross-section
					// area times factor; for a diameter of 0.02 the area is π·0.0004/4 ≈
					// 3.1416e-4.
					BlankStub.Invoke(bush, length * SingletonHolder0108.Invoke(steelDiagram) * diameter * diameter * Math.PI / 4.0 * factor);
					// This reads values back from bush, so it must follow the setters above.
					InstanceHolder183.Invoke(bush, InstanceHolder785.Invoke(setup) * InstanceHolder0049.Invoke(bush) / Sentinel021.Invoke(bush));
					InstanceHolder1356.Invoke(bush, 0.0);
					StaticHolder59.Invoke(bush, 0.0);
					// In the symmetric case InstanceHolder1356 becomes the negative of
					// InstanceHolder0049 and StaticHolder59 takes Holder128, replacing the zeros
					// just set.
					if (symmetric)
					{
						InstanceHolder1356.Invoke(bush, -InstanceHolder0049.Invoke(bush));
						StaticHolder59.Invoke(bush, Holder128.Invoke(bush));
					}
					InstanceHolder0948.Invoke(bush, InstanceHolder0226.Invoke(steelDiagram) && NarrowBeacon.Invoke(setup));
					// BlankStub is invoked again with a value rebuilt from quantities read back
					// from bush and from ratio; in the symmetric case InstanceHolder1356 is then
					// recomputed from the current InstanceHolder0049.
					BlankStub.Invoke(bush, (InstanceHolder0049.Invoke(bush) - InstanceHolder0394.Invoke(bush) * ratio) / (Holder128.Invoke(bush) - InstanceHolder0394.Invoke(bush)) * Holder128.Invoke(bush));
					if (symmetric)
					{
						InstanceHolder1356.Invoke(bush, -InstanceHolder0049.Invoke(bush));
					}
				}
				else
				{
					// The linear branch uses a fixed 1E-05, fills the other properties with NaN
					// and clears the flag.
					InstanceHolder0124.Invoke(bush, 1E-05);
					BlankStub.Invoke(bush, double.NaN);
					InstanceHolder183.Invoke(bush, double.NaN);
					InstanceHolder1356.Invoke(bush, double.NaN);
					StaticHolder59.Invoke(bush, double.NaN);
					InstanceHolder0948.Invoke(bush, false);
				}
				SelfHolder035.Invoke(bush, false);
				Sentinel1262.Invoke(bush, 0.0);
				InstanceHolder124.Invoke(bush, double.NaN);
				UltimateLimitSetter.Invoke(bush, double.NaN);
				Holder32.Invoke(bush, 0.0);
				// The bush is stored only on a cache miss, after both branches and the common
				// settings have run.
				InstanceHolder1237.Invoke(bushCache, key, bush);
			}
			return bush;
		}

		/// <summary>
		/// Outputs default to zero and false; any reinforcement that is not an IBar3D returns false
		/// with those defaults.
		/// </summary>
		private bool TryGetBarProperties(IReinforcement3D reinforcement, out double firstAngle, out double secondAngle, out bool firstFlag, out bool secondFlag)
		{
			firstAngle = 0.0;
			secondAngle = 0.0;
			firstFlag = false;
			secondFlag = false;
			if (reinforcement is IBar3D bar3D)
			{
				firstAngle = SelfHolder015.Invoke(setup, BlankSlot.Invoke(bar3D));
				secondAngle = SelfHolder015.Invoke(setup, InstanceHolder534.Invoke(bar3D));
				firstFlag = SingletonHolder0504.Invoke(setup, BlankSlot.Invoke(bar3D));
				secondFlag = SingletonHolder0504.Invoke(setup, InstanceHolder534.Invoke(bar3D));
			}
			else
			{
				return false;
			}
			return true;
		}

		private IList<IRbe3> CreateRbe3Elements(FreeLoadForceCalculator nodalSolver, IList<Tuple<Node, Vector3D>> nodes, IEnumerable<ISurfaceMesh> surfaceMeshes, double distance)
		{
			double step = distance;
			double weightBefore = 1.0;
			double weightAfter = 1.0;
			Vector3D direction = default(Vector3D);
			IList<IRbe3> result = SelfHolder005.InvokeStatic();
			// The loop walks a separate list built by ToList, so calls made on nodes inside the
			// loop do not change the indexing of items.
			List<Tuple<Node, Vector3D>> items = (from x in nodes
			select x).ToList<Tuple<Node, Vector3D>>();
			IPoint3D hitPoint = null;
			int index = 0;
			while (index < InstanceHolder854.Invoke(items))
			{
				Tuple<Node, Vector3D> current = SelfInstanceHolder102.Invoke(items, index);
				Tuple<Node, Vector3D> next = null;
				// Next is set only for interior nodes; the first and last nodes use their own
				// vector alone.
				if (index != 0)
				{
					if (index != InstanceHolder854.Invoke(items) - 1)
					{
						next = SelfInstanceHolder102.Invoke(items, index + 1);
					}
				}
				// By default each side spans half the step with weight 1/step, for example 0.05
				// and 10 when the step is 0.1.
				double lengthBefore = step / 2.0;
				double lengthAfter = step / 2.0;
				weightBefore = (weightAfter = 1.0 / step);
				IList<FreeLoadForceCalculator.PointPairValue> pairValues = Sentinel1052.InvokeStatic();
				IList<FreeLoadForceCalculator.PointValue> pointValues = Sentinel502.InvokeStatic();
				Vector3D temp;
				if (index == 0)
				{
					temp = InstanceHolder10213.Invoke(current);
					direction = Sentinel1232.InvokeStatic(ref temp);
				}
				else
				{
					if (index == InstanceHolder854.Invoke(items) - 1)
					{
						temp = InstanceHolder10213.Invoke(current);
						direction = Sentinel1232.InvokeStatic(ref temp);
					}
					else
					{
						temp = InstanceHolder10213.Invoke(current);
						Vector3D currentDirection = Sentinel1232.InvokeStatic(ref temp);
						temp = InstanceHolder10213.Invoke(next);
						Vector3D nextDirection = Sentinel1232.InvokeStatic(ref temp);
						temp = InstanceHolder0504.InvokeStatic(currentDirection, nextDirection);
						direction = Sentinel1232.InvokeStatic(ref temp);
					}
				}
				// Start and end points lie lengthBefore behind and lengthAfter ahead of the node
				// along direction.
				IPoint3D startPoint = InstanceHolder01410.InvokeStatic(InstanceHolder1033.Invoke(current), InstanceHolder10312.InvokeStatic(SelfHolder103.InvokeStatic(direction), lengthBefore));
				IPoint3D endPoint = InstanceHolder01410.InvokeStatic(InstanceHolder1033.Invoke(current), InstanceHolder10312.InvokeStatic(direction, lengthAfter));
				// A mesh hit whose distance differs from the default length by more than 1E-05
				// replaces that length and its end point.
				Sentinel032.InvokeStatic(surfaceMeshes, InstanceHolder1033.Invoke(current), SelfHolder103.InvokeStatic(direction), true, ref hitPoint, 1E-05);
				temp = InstanceHolder1145.InvokeStatic(hitPoint, InstanceHolder1033.Invoke(current));
				double hitDistance = SingletonHolder070.InvokeStatic(ref temp);
				if (!InstanceHolder0737.InvokeStatic(hitDistance, lengthBefore, 1E-05))
				{
					lengthBefore = hitDistance;
					startPoint = hitPoint;
				}
				Sentinel032.InvokeStatic(surfaceMeshes, InstanceHolder1033.Invoke(current), direction, true, ref hitPoint, 1E-05);
				temp = InstanceHolder1145.InvokeStatic(hitPoint, InstanceHolder1033.Invoke(current));
				hitDistance = SingletonHolder070.InvokeStatic(ref temp);
				if (!InstanceHolder0737.InvokeStatic(hitDistance, lengthAfter, 1E-05))
				{
					lengthAfter = hitDistance;
					endPoint = hitPoint;
				}
				// If either end point coincides with the node, the node gets a single point value
				// of weight 1.0 and no segments.
				if (SlotHolder016.InvokeStatic(startPoint, InstanceHolder1033.Invoke(current), 1E-05) || SlotHolder016.InvokeStatic(endPoint, InstanceHolder1033.Invoke(current), 1E-05))
				{
					Sentinel95.Invoke(pointValues, new FreeLoadForceCalculator.PointValue(InstanceHolder1033.Invoke(current), 1.0));
				}
				else
				{
					// With equal lengths both weights become 1/(lengthBefore + lengthAfter), for
					// example 10 for 0.05 and 0.05.
					if (InstanceHolder0543.InvokeStatic(lengthBefore, lengthAfter, 1E-06))
					{
						weightBefore = (weightAfter = 1.0 / (lengthBefore + lengthAfter));
					}
					else
					{
						if (DoubleComparer.InvokeStatic(lengthBefore, lengthAfter, 1E-06))
						{
							// When this check passes, lengthBefore is set to exactly 2·lengthAfter
							// and all weight moves to the after side; for lengthAfter 0.04 that
							// gives 2/0.12 ≈ 16.67.
							if (DoubleComparer.InvokeStatic(lengthBefore, 2.0 * lengthAfter, 1E-06))
							{
								lengthBefore = lengthAfter * 2.0;
								weightBefore = 0.0;
								weightAfter = 2.0 / (lengthBefore + lengthAfter);
							}
							else
							{
								// Example with step 0.1, lengthBefore 0.06 and lengthAfter 0.04:
								// deviation 0.01, sixth ≈ 0.01667, scale 0.6, so weightBefore is 6
								// and weightAfter ≈ 16.67.
								double deviation = lengthBefore - (lengthBefore + lengthAfter) / 2.0;
								double sixth = (lengthBefore + lengthAfter) / 6.0;
								double scale = deviation / sixth;
								weightBefore *= scale;
								weightAfter /= scale;
							}
						}
						else
						{
							if (DoubleComparer.InvokeStatic(lengthAfter, 2.0 * lengthBefore, 1E-06))
							{
								lengthAfter = lengthBefore * 2.0;
								weightAfter = 0.0;
								weightBefore = 2.0 / (lengthBefore + lengthAfter);
							}
							else
							{
								double deviation = lengthAfter - (lengthBefore + lengthAfter) / 2.0;
								double sixth = (lengthBefore + lengthAfter) / 6.0;
								double scale = deviation / sixth;
								weightAfter *= scale;
								weightBefore /= scale;
							}
						}
					}
					// Each segment carries the same weight at both of its ends.
					SingletonHolder93.Invoke(pairValues, new FreeLoadForceCalculator.PointPairValue(startPoint, InstanceHolder1033.Invoke(current), weightBefore, weightBefore));
					SingletonHolder93.Invoke(pairValues, new FreeLoadForceCalculator.PointPairValue(InstanceHolder1033.Invoke(current), endPoint, weightAfter, weightAfter));
				}
				// Only one of the two lists has entries, depending on the branch taken above.
				IList<ForceInNode> forces = nodalSolver.GetForces(pointValues, pairValues, 2, 1E-05);
				if (forces != null)
				{
					if (HolderNectar.Invoke(forces) > 0)
					{
						ForceAccumulator accumulator = new ForceAccumulator();
						// The forces are scaled by their summed value only when that sum passes
						// both checks, the second of which uses a 1E-09 tolerance.
						accumulator.Divisor = forces.Sum(DelegateCache.Lambdas.GetForceValue);
						if (!InstanceHolder0423.InvokeStatic(accumulator.Divisor))
						{
							if (!SingletonHolder0615.InvokeStatic(accumulator.Divisor, 1E-09))
							{
								forces.ForEach(accumulator.ScaleForceA);
								IRbe3Advanced rbe3 = DefaultHolder1122.InvokeStatic();
								SingletonHolder0835.Invoke(rbe3, InstanceHolder0277.Invoke(InstanceHolder1033.Invoke(current)));
								HolderWisp.Invoke(rbe3, ResourceStringTable.ReadString(12390));
								// The element gets a fresh id before it is registered with
								// Assembler.
								InstanceHolder11813.Invoke(rbe3, Assembler.NewId());
								Assembler.Register(rbe3 as AnalysisElemBase, InstanceHolder803.Invoke(rbe3));
								foreach (ForceInNode force in forces)
								{
									// Only forces that pass the 1E-05 check become terms of the
									// element.
									if (InstanceHolder0506.Invoke(force, 1E-05))
									{
										InstanceHolder313.Invoke(rbe3, InstanceHolder0936.Invoke(force), ForceValue.Invoke(force), ResourceStringTable.ReadString(12390));
									}
								}
								InstanceHolder1032.Invoke(Sentinel542.Invoke(analysisModel), rbe3);
								// This call is made on the caller's nodes list, not on the items
								// copy being iterated.
								InstanceHolder545.Invoke(nodes, current);
							}
						}
					}
				}
				index++;
			}
			return result;
		}
	}
}
