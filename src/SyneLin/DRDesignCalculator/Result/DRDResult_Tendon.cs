/*
 * Builds the value table for one tendon min/max entry. It reads the member's stress, strain and
 * force results at the entry's load index. When the result is nonlinear, it pairs many of those
 * values with limits taken from stress and strain extremes, deflections, bond data or
 * tension-stiffening data. Each block reads its own reader and stores entries keyed by
 * Element1DValue. A block whose result or data is not found adds nothing, so the returned table
 * may hold any subset of keys.
 */
using System.Collections.Generic;
using System.Linq;

using PrideZa.ResultsStorage;
using PrideZa.ResultsStorage.Results.Element1D;
using PrideZa.ResultsStorage.Results.Element2D;

using SyneLin.DRDesign;

using PrideZa.ResultsStorage.DataResults;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Partial result class.
	/// </summary>
	public abstract partial class DRDResult
	{
		#region Tendon extension

		/// <summary>
		/// Gets 1D element values.
		/// </summary>
		/// <param name="minMaxValue">Type of minimal or maximal value.</param>
		/// <returns>The 1D element values.</returns>
		protected Element1DTendonValues GetElement1DValues(MinMaxTendonValue1D minMaxValue)
		{
			IDictionary<Element1DValue, double> values = new Dictionary<Element1DValue, double>();
			ResultElement1DPosition position = null;
			ResultElement1DBase r = GetResultElements(minMaxValue.MemberIndex, this.StressReader1D, this.StressReader2D, minMaxValue.LoadIndex).FirstOrDefault();
			if (r != null)
			{
				// Prefers the position at the member start (X == 0) and otherwise falls back to
				// the first stored position.
				position = r.GetResultPositions().FirstOrDefault(c_ => c_.X == 0) ?? r.GetResultPositions().FirstOrDefault();
				values[Element1DValue.S] = position.GetValue(0);
				// Limits are computed only for nonlinear results; a linear result keeps just the
				// raw values read from the readers.
				if (this is DRDResultNonLinear)
				{
					DRDResultNonLinear dr = this as DRDResultNonLinear;
					IDictionary<int, MinMaxStrainStress> minMaxStrainStress = null;
					// GetStresses fills a map keyed by member index; a member missing from that
					// map gets no N entry, and the value stored under S stays unlimited.
					GetStresses(minMaxValue.Load, dr, out minMaxStrainStress);
					MinMaxStrainStress value;
					if (minMaxStrainStress.TryGetValue(minMaxValue.MemberIndex, out value))
					{
						values[Element1DValue.N] = GetLimitValue(position.GetValue(0), value.MinStress, value.MaxStress);
					}
					// The same out variable is refilled, this time by GetStrains, before the
					// lookup for the Mx limit.
					GetStrains(minMaxValue.Load, dr, out minMaxStrainStress);
					if (minMaxStrainStress.TryGetValue(minMaxValue.MemberIndex, out value))
					{
						values[Element1DValue.Mx] = GetLimitValue(position.GetValue(0), value.MinStress, value.MaxStress);
					}
				}
			}
			r = GetResultElements(minMaxValue.MemberIndex, this.StrainReader1D, this.StrainReader2D, minMaxValue.LoadIndex).FirstOrDefault();
			if (r != null)
			{
				position = r.GetResultPositions().FirstOrDefault(c_ => c_.X == 0) ?? r.GetResultPositions().FirstOrDefault();
				values[Element1DValue.EpsM] = position.GetValue(0);
				if (this is DRDResultNonLinear)
				{
					DRDResultNonLinear dr = this as DRDResultNonLinear;
					IDictionary<int, MinMaxStrainStress> minMaxStrainStress = null;
					GetStresses(minMaxValue.Load, dr, out minMaxStrainStress);
					MinMaxStrainStress value;
					if (minMaxStrainStress.TryGetValue(minMaxValue.MemberIndex, out value))
					{
						values[Element1DValue.EpsU] = GetLimitValue(position.GetValue(0), value.MinStrain, value.MaxStrain);
					}
				}
			}
			// The 1D force reader is paired with the 2D stress reader for this lookup.
			r = GetResultElements(minMaxValue.MemberIndex, this.ForceReader1D, this.StressReader2D, minMaxValue.LoadIndex).FirstOrDefault();
			if (r != null)
			{
				position = r.GetResultPositions().FirstOrDefault(c_ => c_.X == 0) ?? r.GetResultPositions().FirstOrDefault();
				values[Element1DValue.D] = position.GetValue(0);
				if (this is DRDResultNonLinear)
				{
					DRDResultNonLinear dr = this as DRDResultNonLinear;
					IDictionary<int, System.Tuple<double, double>> deflection = dr.GetMemberResultsDeflections(minMaxValue.Load, minMaxValue.LoadIndex);
					IDictionary<int, MinMaxStrainStress> minMaxStrainStress = null;
					GetStresses(minMaxValue.Load, dr, out minMaxStrainStress);
					MinMaxStrainStress value;
					if (minMaxStrainStress.TryGetValue(minMaxValue.MemberIndex, out value))
					{
						// Both bounds are scaled by the load coefficient and then widened by the
						// member's deflection pair. For example, with coefficient 1.5, MinStress
						// -10 and MaxStress 20, the bounds are -15 and 30. A deflection pair of
						// (-20, 25) then widens them to -20 and 30.
						double min = minMaxValue.Load.Coefficient * value.MinStress;
						double max = minMaxValue.Load.Coefficient * value.MaxStress;
						if (deflection != null)
						{
							if (deflection.ContainsKey(minMaxValue.MemberIndex))
							{
								System.Tuple<double, double> tuple = deflection[minMaxValue.MemberIndex];
								min = System.Math.Min(min, tuple.Item1);
								max = System.Math.Max(max, tuple.Item2);
							}
						}
						values[Element1DValue.E2z] = GetLimitValue(position.GetValue(0), min, max);
						// Picks the lower bound for a negative value and the upper bound
						// otherwise, so a value of exactly zero takes max.
						values[Element1DValue.E2ap] = position.GetValue(0) < 0 ? min : max;
					}
				}
			}

			List<System.Tuple<int, int>> localizations = new List<System.Tuple<int, int>>();
			localizations.Add(new System.Tuple<int, int>(0, 0));
			// Only one localization is passed, and only the first built element is used.
			r = BuildElementResults(minMaxValue.MemberIndex, this.StressReader2D, ResultElement1DReader.ResultType.Stresses, localizations, minMaxValue.LoadIndex).FirstOrDefault();
			if (r != null)
			{
				position = r.GetResultPositions().FirstOrDefault(c_ => c_.X == 0) ?? r.GetResultPositions().FirstOrDefault();
				values[Element1DValue.S_pre] = position.GetValue(0);
				if (this is DRDResultNonLinear)
				{
					double loaded = (this as DRDResultNonLinear).Parameters.Loads.Ratio;
					DataElement1D d = GetDataElements(minMaxValue.MemberIndex, this.BondData1DReader).FirstOrDefault();
					if (d != null)
					{
						DataBondElement1D db = d as DataBondElement1D;
						// Builds a symmetric band from the bond data. For example, with FPeakRel
						// 2, SigMax 3, TendonPitch 1, tendonArea 4 and a load ratio of 2, the
						// result is |2 + 3·1·(4/2) − 1| = 7, giving limits of −7 and 7.
						double ds = System.Math.Abs(db.FPeakRel + db.SigMax * db.TendonPitch * (db.tendonArea / loaded) - db.TendonPitch);
						values[Element1DValue.ds] = GetLimitValue(position.GetValue(0), -ds, ds);
					}
				}
				
			}

			localizations = new List<System.Tuple<int, int>>();
			localizations.Add(new System.Tuple<int, int>(5, 0));
			// Uses a different localization than the stress block above, so a different component
			// is built.
			r = BuildElementResults(minMaxValue.MemberIndex, this.StrainReader2D, ResultElement1DReader.ResultType.Strains, localizations, minMaxValue.LoadIndex).FirstOrDefault();
			if (r != null)
			{
				position = r.GetResultPositions().FirstOrDefault(c_ => c_.X == 0) ?? r.GetResultPositions().FirstOrDefault();
				values[Element1DValue.EpsUpre] = position.GetValue(0);
				if (this is DRDResultNonLinear)
				{
					DataElement1D d = GetDataElements(minMaxValue.MemberIndex, this.BondData1DReader).FirstOrDefault();
					if (d != null)
					{
						// The band here is simply plus or minus the absolute tendon area taken
						// from the bond data.
						float ds = System.Math.Abs((d as DataBondElement1D).tendonArea);
						values[Element1DValue.epsuds] = GetLimitValue(position.GetValue(0), -ds, ds);
					}
				}
			}

			localizations = new List<System.Tuple<int, int>>();
			localizations.Add(new System.Tuple<int, int>(0, 0));
			// Works on element pairs; Q comes from the first element's start position, or else the
			// second element's start position. Unlike the blocks above, there is no fall back to
			// any other position, so Q is omitted when neither element has a position at X == 0.
			IList<System.Tuple<ResultElement1DBase, ResultElement1DBase>> re = BuildElementPairs(minMaxValue.MemberIndex, this.ForceReader1D, ResultElement1DReader.ResultType.InternalForces, localizations, minMaxValue.LoadIndex);
			if (re != null)
			{
				System.Tuple<ResultElement1DBase, ResultElement1DBase> tuple = re.FirstOrDefault();
				if (tuple != null)
				{
					ResultElement1DPosition position1 = null;
					if (tuple.Item1 != null)
					{
						position1 = tuple.Item1.GetResultPositions().FirstOrDefault(c_ => c_.X == 0);
					}
					if (position1 == null)
					{
						if (tuple.Item2 != null)
						{
							position1 = tuple.Item2.GetResultPositions().FirstOrDefault(c_ => c_.X == 0);
						}
					}
					if (position1 != null)
					{
						values[Element1DValue.Q] = position1.GetValue(0);
					}
				}
			}

			if (this is DRDResultNonLinear)
			{
				DataElement1D d = GetDataElements(minMaxValue.MemberIndex, this.TensionStiffeningData1DReader).FirstOrDefault();
				if (d != null)
				{
					DataTensionStiffeningElement1D db = d as DataTensionStiffeningElement1D;
					// Wk is copied straight from the tension-stiffening data, with no limit
					// applied.
					values[Element1DValue.Wk] = db.Wk;
				}
			}
			
			// The source entry travels with the collected values, so callers can tell which member
			// and load produced them.
			return new Element1DTendonValues(minMaxValue, values);
		}
		#endregion
	}
}
