/*
 * Helpers for the 3D analysis dispatcher that turn design-case data into solver input. They build
 * a four-point diagram whose abscissae come from inverting a line, build a stress-strain polygon
 * from a concrete ULS diagram, and route impulse loads into the ULS and SLS solver load cases. Two
 * small checks classify calculation cases and sub-case types. The methods keep no state of their
 * own: the impulse and dynamic-case checks read the calculation case, and the dynamic check also
 * reads the model.
 */
using AnalysisModel;
using CI.Geometry2D;
using SyneLin.DRDesign;
using Singletons;

using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD3D
	{
		/// <summary>
		/// Solves y1 = x0 + x1 * x for x; an x1 of zero gives an infinity or NaN rather than an
		/// exception.
		/// </summary>
		private double ComputeInverseLinear(double x0, double x1, double y1)
		{
			return (y1 - x0) / x1;
		}

		private void BuildStrainDiagramPoints(double concreteNd, double concreteEpsLimit, ref IList<System.Windows.Point> points)
		{
			// The caller's list is replaced by a new one, so any points it passed in are dropped.
			points = PointListFactory.InvokeStatic();
			// num is where the line with intercept concreteNd and slope concreteEpsLimit reaches
			// 1; the first branch recomputes this same value as num2.
			double num = (1.0 - concreteNd) / concreteEpsLimit;
			LooseProbe.Invoke(points, new System.Windows.Point(0.0, 1.0));
			// Which branch runs depends on how num compares with 0.0001 at tolerance 1e-10.
			if (DoubleComparer.InvokeStatic(num, 0.0001, 1e-10))
			{
				double num2 = ComputeInverseLinear(concreteNd, concreteEpsLimit, 1.0);
				LooseProbe.Invoke(points, new System.Windows.Point(num2, 1.0));
				double num3 = ComputeInverseLinear(concreteNd, concreteEpsLimit, 10.0 / 3.0);
				LooseProbe.Invoke(points, new System.Windows.Point(num3, 10.0 / 3.0));
			}
			else
			{
				// Shifts the intercept so the line reaches 1 at exactly 0.0001: with
				// concreteEpsLimit 2, num4 is 0.9998, num5 is 0.0001 and num6 is about 1.1668.
				double num4 = 1.0 - concreteEpsLimit * 0.0001;
				double num5 = ComputeInverseLinear(num4, concreteEpsLimit, 1.0);
				LooseProbe.Invoke(points, new System.Windows.Point(num5, 1.0));
				double num6 = ComputeInverseLinear(num4, concreteEpsLimit, 10.0 / 3.0);
				LooseProbe.Invoke(points, new System.Windows.Point(num6, 10.0 / 3.0));
			}
			LooseProbe.Invoke(points, new System.Windows.Point(0.1, 10.0 / 3.0));
		}

		private void AddImpulseLoadCases(IDRCalcCase3D drCalcCase, IDictionary<SubCaseType, SolverLoadCase> loadCaseSubCaseTypes)
		{
			bool includeSelfWeight = SlotHolder134.Invoke(drCalcCase as ModelBase, nonConformities);
			// Each impulse set is applied only when it has entries, to the solver load case keyed
			// by its sub-case type, with line impulses before point impulses.
			if (UlsImpulseHolder.Invoke(drCalcCase).Any())
			{
				SolverLoadCase solverLoadCase = InstanceHolder344.Invoke(loadCaseSubCaseTypes, SubCaseType.ULS);
				ApplyLineLoadImpulses(solverLoadCase, UlsImpulseHolder.Invoke(drCalcCase));
				ApplyPointLoadImpulses(solverLoadCase, UlsImpulseHolder.Invoke(drCalcCase), false, false);
			}
			if (InstanceHolder195.Invoke(drCalcCase).Any())
			{
				SolverLoadCase solverLoadCase2 = InstanceHolder344.Invoke(loadCaseSubCaseTypes, SubCaseType.SLSCharacteristic);
				ApplyLineLoadImpulses(solverLoadCase2, InstanceHolder195.Invoke(drCalcCase));
				ApplyPointLoadImpulses(solverLoadCase2, InstanceHolder195.Invoke(drCalcCase), false, false);
			}
			if (InstanceHolder1299.Invoke(drCalcCase).Any())
			{
				SolverLoadCase solverLoadCase3 = InstanceHolder344.Invoke(loadCaseSubCaseTypes, SubCaseType.SLSQuasiPermanent);
				ApplyLineLoadImpulses(solverLoadCase3, InstanceHolder1299.Invoke(drCalcCase));
				ApplyPointLoadImpulses(solverLoadCase3, InstanceHolder1299.Invoke(drCalcCase), false, false);
			}
		}

		private IPolygon2D BuildConcreteUlsPolygon(MaterialDiagramConcreteULS diagram)
		{
			double strength = InstanceHolder09011.Invoke(diagram);
			double num = SlotHolder100.InvokeStatic(InstanceHolder1266.Invoke(diagram));
			double num2 = SlotHolder100.InvokeStatic(InstanceHolder0685.Invoke(diagram));
			double num3 = SlotHolder100.InvokeStatic(InstanceHolder0123.Invoke(diagram));
			double num4 = InstanceHolder552.Invoke(diagram);
			double num5 = SelfInstanceHolder106.Invoke(diagram);
			double num6 = InstanceHolder10812.Invoke(diagram);
			IPolygon2D polygon2D = InstanceHolder13713.InvokeStatic();
			switch (InstanceHolder0498.Invoke(diagram))
			{
				case ConcrDiagramType.Compression:
					{
						// num7 is the parabola's slope at the origin, chosen so the curve reaches
						// the peak stress at strain num.
						double num7 = 2.0 * strength / (num * (1.0 + num4));
						double num8 = num5 * num7;
						double num9 = num4 * num7;
						double num10 = num6 * strength;
						// Beyond -num the curve continues linearly with slope num9 = num4 * num7
						// out to -num2.
						LooseProbe.Invoke(polygon2D, new System.Windows.Point(0.0 - num2, 0.0 - strength - num9 * (num2 - num)));
						LooseProbe.Invoke(polygon2D, new System.Windows.Point(0.0 - num, 0.0 - strength));
						// At x = -num, num11 * num² + num7 * num = strength * ((num4 - 1) + 2) /
						// (1 + num4) = strength, so the parabola joins the peak point.
						double num11 = strength / (num * num) / (1.0 + num4) * (0.0 - 1.0 + num4);
						double num12 = num / 10.0;
						// i from 10 down to 2 gives num13 = 1 to 9, so x runs from -0.9 num to
						// -0.1 num in nine equal steps.
						for (int i = 10; i > 1; i--)
						{
							int num13 = 10 - i + 1;
							double x = 0.0 - (num - num12 * (double)num13);
							double num14 = num11 * x * x - num7 * x;
							LooseProbe.Invoke(polygon2D, new System.Windows.Point(x, 0.0 - num14));
						}
						LooseProbe.Invoke(polygon2D, new System.Windows.Point(0.0, 0.0));
						// The tensile side uses five fine steps up to num3 / 10, then five steps
						// of (num3 - num15) / 5. With k = 5 that second run ends exactly at num3.
						double num15 = num3 / 10.0;
						num12 = num15 / 5.0;
						for (int j = 1; j < 6; j++)
						{
							double num16 = num12 * (double)j;
							// Tensile stress is a linear part of slope num8 plus num10 times
							// InstanceHolder892 of the strain scaled by (num7 - num8) / num10.
							double num17 = num10 * InstanceHolder892.InvokeStatic((num7 - num8) / num10 * num16) + num8 * num16;
							LooseProbe.Invoke(polygon2D, new System.Windows.Point(num16, num17));
						}
						num12 = (num3 - num15) / 5.0;
						for (int k = 1; k < 6; k++)
						{
							double num18 = num15 + num12 * (double)k;
							double num19 = num10 * InstanceHolder892.InvokeStatic((num7 - num8) / num10 * num18) + num8 * num18;
							LooseProbe.Invoke(polygon2D, new System.Windows.Point(num18, num19));
						}
						break;
					}
				case ConcrDiagramType.Tension_Compression:
				{
					// Bilinear diagram: slope num20 up to stress num23 at strain num24, then slope
					// num21 out to num3. For example, strength 30, num 0.002 and num6 0.1 give
					// num20 = 15000, num23 = 3 and num24 = 0.0002.
					double num20 = strength / num;
					double num21 = num5 * num20;
					double num22 = num4 * num20;
					double num23 = num6 * strength;
					double num24 = num23 / num20;
					LooseProbe.Invoke(polygon2D, new System.Windows.Point(0.0 - num2, 0.0 - strength - num22 * (num2 - num)));
					LooseProbe.Invoke(polygon2D, new System.Windows.Point(0.0 - num, 0.0 - strength));
					LooseProbe.Invoke(polygon2D, new System.Windows.Point(0.0, 0.0));
					LooseProbe.Invoke(polygon2D, new System.Windows.Point(num24, num23));
					LooseProbe.Invoke(polygon2D, new System.Windows.Point(num3, num23 + (num3 - num24) * num21));
					break;
				}
			}
			// For any other diagram type no points are added before the polygon is returned.
			return polygon2D;
		}

		private bool HasDynamicLoadCase(IDRCalcCase3D drCalcCase)
		{
			// True only for ElasticAnalysisMemberSLS cases that have ULS impulses or, failing
			// that, a positive count read from the model.
			if (CalcCaseTypeReader.Invoke(drCalcCase) == CalcCaseType.ElasticAnalysisMemberSLS)
			{
				if (!UlsImpulseHolder.Invoke(drCalcCase).Any())
				{
					return CountHolder.Invoke(InstanceHolder0145.Invoke(InstanceHolder0332.Invoke(model))) > 0;
				}
				return true;
			}
			return false;
		}

		private static int MapSubCaseToIndex(SubCaseType subCaseType)
		{
			switch (subCaseType)
			{
				case SubCaseType.SLSQuasiPermanent:
					return 3;
				case SubCaseType.SLSCharacteristic:
					return 2;
				case SubCaseType.ULS:
					return 1;
				default:
					// Any other sub-case type throws an exception whose message comes from the
					// resource table.
					throw SelfInstanceHolder017.InvokeStatic(ResourceStringTable.ReadString(1660));
			}
		}
	}
}
