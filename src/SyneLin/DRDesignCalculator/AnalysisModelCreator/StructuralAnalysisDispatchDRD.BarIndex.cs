/*
 * Resolves an integer spring id for one reinforcement object of a member in the given main
 * direction. It sets up a material checker, swapping the material through materialReplacements for
 * some walls, and takes the first matching steel and concrete diagrams of the calc case. It then
 * builds a spring: a single one from CreateAnalysisModel for a bar, or, for a stirrup with 3D
 * shape data, one combined spring whose values are sums or ratios of sums over per-segment
 * springs. When the lookup in bushIndexMap fails, the spring gets a new id from beamPropertyIds
 * and is added to the analysis model and to bushIndexMap. Otherwise the id found by the lookup is
 * returned.
 */
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// Returns -100 for a bar whose end in this direction is ActiveSupport, and -1 when reinf
		/// is neither an IBar2D nor a Stirrup2D; in both cases no spring is built.
		/// </summary>
		private int ResolveBarIndex(SyneLin.DRDesign.IDRCalcCase calcCase, SyneLin.DRDesign.MemberPart2D member, double eccentricity, bool isPositiveMainDirection, SyneLin.DRDesign.IReinforcement2D reinf)
		{
			// The checker's Member and Material filter the diagram lists below, so both are set
			// before any query.
			MaterialDiagramChecker materialChecker = new MaterialDiagramChecker();
			materialChecker.Member = member;
			materialChecker.Material = Singletons.InstanceHolder61.Invoke(reinf);
			if (materialChecker.Member is SyneLin.DRDesign.Wall2D)
			{
				// The replacement lookup runs only for walls that pass the first predicate; the
				// material stays unchanged when the predicate is false.
				if (Singletons.InstanceHolder485.Invoke(materialChecker.Member as SyneLin.DRDesign.Wall2D) && !Singletons.SingletonHolder096.Invoke(materialReplacements, Singletons.InstanceHolder61.Invoke(reinf), out materialChecker.Material))
				{
					// The out argument is always written by the lookup, even when it fails, so the
					// original material is assigned again here.
					materialChecker.Material = Singletons.InstanceHolder61.Invoke(reinf);
				}
			}
			// FirstOrDefault yields null when no steel diagram matches; that null is passed on to
			// CreateAnalysisModel and the AnalysisKey unchecked.
			SyneLin.DRDesign.IMaterialDiagramReinfSteel certMRS = (from md in Singletons.InstanceHolder1259.Invoke(calcCase).OfType<SyneLin.DRDesign.IMaterialDiagramReinfSteel>()
				where materialChecker.IsSteelOfCheck(md)
				select md).FirstOrDefault();
			SyneLin.DRDesign.IMaterialDiagramConcrete certMC = (from md in Singletons.InstanceHolder1259.Invoke(calcCase).OfType<SyneLin.DRDesign.IMaterialDiagramConcrete>()
				where materialChecker.IsConcreteOfCheck(md)
				select md).FirstOrDefault();
			double coverCalc;
			double coverCalcNeg;
			bool serviceClassHigherThanCNom;
			bool serviceClassHigherThanCNomNeg;
			// Cover and service-class flag are read for both faces at once;
			// isPositiveMainDirection then picks one pair.
			bool requirementsMetForCNomMethod = TryGetBarData(reinf, out coverCalc, out coverCalcNeg, out serviceClassHigherThanCNom, out serviceClassHigherThanCNomNeg);
			double calcCover = 0.0;
			bool calcServiceClassHigherThanCNom = false;
			if (isPositiveMainDirection)
			{
				calcCover = coverCalc;
				calcServiceClassHigherThanCNom = serviceClassHigherThanCNom;
			}
			else
			{
				calcCover = coverCalcNeg;
				calcServiceClassHigherThanCNom = serviceClassHigherThanCNomNeg;
			}
			// Stays -1 if neither reinforcement branch below is taken.
			int springId = -1;
			if (reinf is SyneLin.DRDesign.IBar2D)
			{
				SyneLin.DRDesign.IBar2D certBar = reinf as SyneLin.DRDesign.IBar2D;
				// The end type is read from one of two accessors, chosen by direction, so each
				// face of the bar is judged separately.
				SyneLin.DRDesign.LongReinfEndType certBarEndType = (isPositiveMainDirection ? Singletons.Sentinel382.Invoke(certBar) : Singletons.SharedHolder047.Invoke(certBar));
				if (certBarEndType == SyneLin.DRDesign.LongReinfEndType.ActiveSupport)
				{
					springId = -100;
				}
				else
				{
					Singletons.AnalysisKey certBarPositionInPlane;
					AnalysisModel.IPBush20 certBarSpring = CreateAnalysisModel(certMRS, certMC, calcCover, calcServiceClassHigherThanCNom, Singletons.InstanceHolder0139.Invoke(reinf), Singletons.SingletonHolder0072.Invoke(reinf), eccentricity, out certBarPositionInPlane);
					// On a hit, springId already holds the existing id and nothing is added, so
					// equal springs share one id.
					if (!Singletons.SingletonHolder1162.Invoke(bushIndexMap, certBarSpring, out springId))
					{
						// The id is assigned first because the next three steps read it back from
						// the spring.
						Singletons.InstanceHolder11813.Invoke(certBarSpring, beamPropertyIds.NextId());
						Singletons.SingletonHolder0972.Invoke(Singletons.SingletonHolder1036.Invoke(analysisModel), certBarSpring);
						bool andAddToGeometryItemSprings = beamPropertyIds.TryAddElement(certBarSpring as AnalysisModel.AnalysisElemBase, Singletons.InstanceHolder803.ReadId(certBarSpring));
						Singletons.Sentinel057.Invoke(bushIndexMap, certBarSpring, Singletons.InstanceHolder803.ReadId(certBarSpring));
						springId = Singletons.InstanceHolder803.ReadId(certBarSpring);
					}
				}
			}
			else if (reinf is SyneLin.DRDesign.Stirrup2D)
			{
				Singletons.AnalysisKey certStirrupPositionInPlane = null;
				AnalysisModel.IPBush20 certStirrupSpring = null;
				// A stirrup without a Reinforcement3DAttr falls back to the single-spring path at
				// the else branch, like a bar.
				SyneLin.DRDesign.Reinforcement3DAttr certReinfShape = (reinf as SyneLin.DRDesign.Stirrup2D).GetAttribute<SyneLin.DRDesign.Reinforcement3DAttr>();
				if (certReinfShape != null)
				{
					// Collects one (key, spring) pair per shape segment; only the springs feed the
					// combined values.
					System.Collections.Generic.IList<System.Tuple<Singletons.AnalysisKey, AnalysisModel.IPBush20>> pairsOfPositionInPlaneAndSprings = Singletons.Sentinel11.Create();
					using (System.Collections.Generic.IEnumerator<SyneLin.DRDesign.ReinforcementShapeData3D> enumerator2 = Singletons.Holder30.Invoke(Singletons.BlankBeacon.Invoke(certReinfShape)))
					{
						while (Singletons.InstanceHolder0594.MoveNext(enumerator2))
						{
							SyneLin.DRDesign.ReinforcementShapeData3D shapeData = Singletons.SingletonHolder1013.Invoke(enumerator2);
							SyneLin.DRDesign.StirrupShapeData3D stirrupShape = shapeData as SyneLin.DRDesign.StirrupShapeData3D;
							if (isPositiveMainDirection)
							{
								// The cover is recomputed for each segment, so after the loop
								// calcCover holds the last segment's value, which is what the
								// AnalysisKey below receives.
								calcCover = Singletons.InstanceHolder12413.Invoke(modelSetup, Singletons.Sentinel018.Invoke(stirrupShape));
							}
							else
							{
								calcCover = Singletons.InstanceHolder12413.Invoke(modelSetup, Singletons.SingletonHolder1197.Invoke(stirrupShape));
							}
							Singletons.AnalysisKey certStirrupSegmentPositionInPlane;
							// Passes 1.0 where the bar path passes a value read from the
							// reinforcement.
							AnalysisModel.IPBush20 certStirrupSegmentSpring = CreateAnalysisModel(certMRS, certMC, calcCover, calcServiceClassHigherThanCNom, Singletons.InstanceHolder102.Invoke(stirrupShape), 1.0, eccentricity, out certStirrupSegmentPositionInPlane);
							Singletons.InstanceHolder0073.Invoke(pairsOfPositionInPlaneAndSprings, System.Tuple.Create(certStirrupSegmentPositionInPlane, certStirrupSegmentSpring));
						}
					}
					certStirrupSpring = Singletons.InstanceHolder782.Create();
					// Ratio of two sums of per-segment triple products, e.g. numerator products 2
					// and 6 over denominator products 1 and 1 gives 8 / 2 = 4; an empty segment
					// list gives 0 / 0 = NaN.
					Singletons.SingletonHolder0335.Invoke(certStirrupSpring, pairsOfPositionInPlaneAndSprings.Sum((System.Tuple<Singletons.AnalysisKey, AnalysisModel.IPBush20> c) => Singletons.SpringValue01.Invoke(c.Item2) * Singletons.SpringValue02.Invoke(c.Item2) * Singletons.SpringValue03.Invoke(c.Item2)) / pairsOfPositionInPlaneAndSprings.Sum((System.Tuple<Singletons.AnalysisKey, AnalysisModel.IPBush20> c) => Singletons.SpringValue04.Invoke(c.Item2) * Singletons.SpringValue05.Read(c.Item2) * Singletons.SpringValue06.Invoke(c.Item2)));
					// Set to positive infinity regardless of the segments.
					Singletons.SharedHolder075.Invoke(certStirrupSpring, double.PositiveInfinity);
					// computeStiffness chooses between segment-summed values and the fixed 1E-05
					// and NaN placeholders in the else branch.
					if (computeStiffness)
					{
						Singletons.InstanceHolder0124.Invoke(certStirrupSpring, pairsOfPositionInPlaneAndSprings.Sum((System.Tuple<Singletons.AnalysisKey, AnalysisModel.IPBush20> c) => Singletons.SpringValue07.Invoke(c.Item2) * Singletons.SpringValue08.Invoke(c.Item2) * Singletons.SpringValue09.Invoke(c.Item2)));
						Singletons.BlankStub.Invoke(certStirrupSpring, pairsOfPositionInPlaneAndSprings.Sum((System.Tuple<Singletons.AnalysisKey, AnalysisModel.IPBush20> c) => Singletons.SpringValue10.Invoke(c.Item2) * Singletons.SpringValue11.Read(c.Item2) * Singletons.SpringValue12.Invoke(c.Item2)));
						// Same ratio-of-sums pattern as the value above, over a different set of
						// per-segment properties.
						Singletons.InstanceHolder183.Invoke(certStirrupSpring, pairsOfPositionInPlaneAndSprings.Sum((System.Tuple<Singletons.AnalysisKey, AnalysisModel.IPBush20> c) => Singletons.SpringValue13.Invoke(c.Item2) * Singletons.SpringValue14.Invoke(c.Item2) * Singletons.SpringValue15.Invoke(c.Item2)) / pairsOfPositionInPlaneAndSprings.Sum((System.Tuple<Singletons.AnalysisKey, AnalysisModel.IPBush20> c) => Singletons.SpringValue16.Invoke(c.Item2) * Singletons.SpringValue17.Read(c.Item2) * Singletons.SpringValue18.Invoke(c.Item2)));
						Singletons.InstanceHolder1356.Invoke(certStirrupSpring, pairsOfPositionInPlaneAndSprings.Sum((System.Tuple<Singletons.AnalysisKey, AnalysisModel.IPBush20> c) => Singletons.SpringValue19.Invoke(c.Item2) * Singletons.SpringValue20.Invoke(c.Item2) * Singletons.SpringValue21.Invoke(c.Item2)));
						Singletons.StaticHolder59.Invoke(certStirrupSpring, pairsOfPositionInPlaneAndSprings.Sum((System.Tuple<Singletons.AnalysisKey, AnalysisModel.IPBush20> c) => Singletons.SpringValue22.Invoke(c.Item2) * Singletons.SpringValue23.Invoke(c.Item2) * Singletons.SpringValue24.Invoke(c.Item2)));
						// True only when both the steel-diagram predicate and the modelSetup
						// predicate hold.
						Singletons.InstanceHolder0948.Invoke(certStirrupSpring, Singletons.InstanceHolder0226.Invoke(certMRS) && Singletons.NarrowBeacon.Invoke(modelSetup));
					}
					else
					{
						// Without stiffness computation only this value gets a number; the four
						// related values are NaN and the flag is false.
						Singletons.InstanceHolder0124.Invoke(certStirrupSpring, 1E-05);
						Singletons.BlankStub.Invoke(certStirrupSpring, double.NaN);
						Singletons.InstanceHolder183.Invoke(certStirrupSpring, double.NaN);
						Singletons.InstanceHolder1356.Invoke(certStirrupSpring, double.NaN);
						Singletons.StaticHolder59.Invoke(certStirrupSpring, double.NaN);
						Singletons.InstanceHolder0948.Invoke(certStirrupSpring, false);
					}
					Singletons.SelfHolder035.Invoke(certStirrupSpring, false);
					// This property is copied from another property of the same combined spring,
					// so it must follow the sums above.
					Singletons.Sentinel1262.Invoke(certStirrupSpring, Singletons.Holder128.Invoke(certStirrupSpring));
					Singletons.InstanceHolder124.Invoke(certStirrupSpring, double.NaN);
					Singletons.UltimateLimitSetter.Invoke(certStirrupSpring, double.NaN);
					Singletons.Holder32.Invoke(certStirrupSpring, 0.0);
					// The key mixes stirrup-level data (reinf accessors, the diagrams) with the
					// last segment's cover.
					certStirrupPositionInPlane = new Singletons.AnalysisKey(certMC, certMRS, Singletons.InstanceHolder0139.Invoke(reinf), eccentricity, calcCover, calcServiceClassHigherThanCNom, Singletons.SingletonHolder0072.Invoke(reinf), Singletons.InstanceHolder0226.Invoke(certMRS));
				}
				else
				{
					certStirrupSpring = CreateAnalysisModel(certMRS, certMC, calcCover, calcServiceClassHigherThanCNom, Singletons.InstanceHolder0139.Invoke(reinf), Singletons.SingletonHolder0072.Invoke(reinf), eccentricity, out certStirrupPositionInPlane);
				}
				// Same registration as in the bar branch: reuse the id on a map hit, otherwise
				// assign a new id, add to the model, and record it in the map.
				if (!Singletons.SingletonHolder1162.Invoke(bushIndexMap, certStirrupSpring, out springId))
				{
					Singletons.InstanceHolder11813.Invoke(certStirrupSpring, beamPropertyIds.NextId());
					Singletons.SingletonHolder0972.Invoke(Singletons.SingletonHolder1036.Invoke(analysisModel), certStirrupSpring);
					bool andAddToGeometryItemSprings2 = beamPropertyIds.TryAddElement(certStirrupSpring as AnalysisModel.AnalysisElemBase, Singletons.InstanceHolder803.ReadId(certStirrupSpring));
					Singletons.Sentinel057.Invoke(bushIndexMap, certStirrupSpring, Singletons.InstanceHolder803.ReadId(certStirrupSpring));
					springId = Singletons.InstanceHolder803.ReadId(certStirrupSpring);
				}
			}
			// A registered spring's id, -100 for an active-support bar end, or -1 for other
			// reinforcement types.
			return springId;
		}
	}
}
