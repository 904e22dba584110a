/*
 * Collects the 1D element results of each reinforcement for the current increment, keeping only
 * solutions whose index map value is 0. For each element it builds a (min, max) bound and passes
 * it, together with a list of value criteria, to FillMinMaxValues, whose result it returns. The
 * first routine turns stress extremes into force bounds for nonlinear results and leaves the
 * bounds empty otherwise. The second runs only for nonlinear results and derives a symmetric
 * strain bound from bond data. Both read the shared calculationResult and increment fields.
 */
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using Math = System.Math;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>Result of minimal and maximal values over selected elements and solutions</summary>
	internal partial class ResultMinMaxValuesElement1D
	{
		#region Private Methods

		/// <summary>Computes minimal and maximal values of elements</summary>
		private bool CalculateMinMaxValues(IEnumerable<IReinforcement> reinforcements)
		{
			List<ResultElement1D> resultElements = new List<ResultElement1D>();

			var dicResults = new Dictionary<IReinforcement, ValueSelector>();

			bool computePlasticStrain = (calculationResult is IDRDResultNonLinear);

			// Materialized once so the per-element Contains checks below do not query the index
			// map again.
			IEnumerable<int> solutionIndexes = calculationResult.GetResultIndices1DElements().Where(p => p.Value == 0).Select(p => p.Key).ToList();

			foreach (var reinforcement in reinforcements)
			{
				IEnumerable<ResultElement1D> results = calculationResult.GetResultElements1D(reinforcement, increment);
				// A reinforcement whose results are null gets no ValueSelector entry in
				// dicResults.
				if (results != null)
				{
					resultElements.AddRange(results.Where(p => solutionIndexes.Contains(p.SolutionIndex)));

					// Starts empty so that, for linear results, the TryGetValue further down finds
					// no limit.
					IDictionary<int, Tuple<double, double>> forceLimitDict = new Dictionary<int, Tuple<double, double>>();
					if (calculationResult is IDRDResultNonLinear)
					{
						forceLimitDict = (calculationResult as IDRDResultNonLinear).GetElement1DForceLimits( reinforcement, increment);
					}

					IDictionary<ResultElement1DBase, Tuple<double, double>> dictionary = new Dictionary<ResultElement1DBase, Tuple<double, double>>();

					// compute force ranges from stress limits, capped by force limits
					if (computePlasticStrain)
					{
						GetMinMaxStrainStress(reinforcement, calculationResult as IDRDResultNonLinear, out IDictionary<int, MinMaxStrainStress> strainStressDict);

						// Bounds are added for every result whose Index has a strain/stress entry;
						// the ContainsKey check skips repeated elements so Add cannot throw.
						foreach (var current in results)
						{
							if (strainStressDict.TryGetValue((int) current.Index, out MinMaxStrainStress strainStress) && !dictionary.ContainsKey(current))
							{
								// Example: area 0.0002 with stresses -300 and 500 gives -0.06 and
								// 0.1, and a force limit of (-0.05, 0.08) narrows this to (-0.05,
								// 0.08), the intersection of both ranges.
								double minForce = reinforcement.Area * strainStress.MinStress;
								double maxForce = reinforcement.Area * strainStress.MaxStress;

								if (forceLimitDict.TryGetValue((int) current.Index, out Tuple<double, double> forceLimit))
								{
									minForce = Math.Max(minForce, forceLimit.Item1);
									maxForce = Math.Min(maxForce, forceLimit.Item2);
								}

								dictionary.Add(current, new Tuple<double, double>(minForce, maxForce));
							}
						}
					}

					// Min and max start at 0, and Details carries the per-element bounds built
					// above.
					dicResults.Add(reinforcement, new ValueSelector()
					{
						MaxValue = 0, MinValue = 0, Details = dictionary
					});
				}
			}

			// Each criterion names the value kind, the selector that reads it from a result and
			// the tolerance used with it; the bare braces only scope each addition.
			List<Criterion> listOfMinMaxDescriptions = new List<Criterion>();
			{
				listOfMinMaxDescriptions.Add(new Criterion()
				{
					Kind = Element1DValue.IDR,
					Selector = (position, results, minMax) => results.IDR,
					Tolerance = 1E-3
				});
			}

			{
				listOfMinMaxDescriptions.Add(new Criterion()
				{
					Kind = Element1DValue.FuForce,
					Selector = (position, results, minMax) => results.FuForce,
					Tolerance = 1E-5
				});
			}

			{
				listOfMinMaxDescriptions.Add(new Criterion()
				{
					Kind = Element1DValue.MxTorsion,
					Selector = (position, results, minMax) => results.MxTorsion,
					Tolerance = 1E-3
				});
			}			

			return FillMinMaxValues(reinforcements, resultElements.Cast<ResultElement1DBase>().ToList(), listOfMinMaxDescriptions, dicResults);
		}

		/// <summary> Computes minimal and maximal values of strains at longitudinal rebars</summary>
		private bool CalculateBondMinMaxValues(IEnumerable<IReinforcement> reinforcements)
		{
			var currentResult1D = (calculationResult as IDRDResultNonLinear);
			// Bond strains need nonlinear data, so any other result type ends here with false and
			// no work.
			if (currentResult1D == null)
			{
				return false;
			}

			List<ResultElement1D> resultElements = new List<ResultElement1D>();

			IDictionary<IReinforcement, ValueSelector> dicResults = new Dictionary<IReinforcement, ValueSelector>();

			IEnumerable<int> solutionIndexes = calculationResult.GetResultIndices1DElements().Where(p => p.Value == 0).Select(p => p.Key).ToList();

			foreach (var reinforcement in reinforcements)
			{
				IEnumerable<ResultElement1D> results = currentResult1D.GetResultElements1D(reinforcement, increment);
				IEnumerable<ResultElement1D> onlyIndex0element = null;
				if (results != null)
				{
					onlyIndex0element = results.Where(p => solutionIndexes.Contains( p.SolutionIndex)).ToList();
				}

				if (onlyIndex0element != null)
				{
					resultElements.AddRange(onlyIndex0element);

					// The diameter is scaled by 0.001 before Ssr is divided by it.
					double diameter = reinforcement.Diameter * 0.001;

					IDictionary<ResultElement1DBase, Tuple<double, double>> dictionary = new Dictionary<ResultElement1DBase, Tuple<double, double>>();
					var data1DElements = currentResult1D.GetData1D(reinforcement);
					if (data1DElements != null)
					{
						foreach (var dataElement1D in data1DElements)
						{
							// Data elements with no matching filtered result are skipped.
							var resultElement1D = onlyIndex0element.FirstOrDefault(p => p.Index == dataElement1D.Index);// get element result

							if (resultElement1D != null)
							{
								var dataBondElement1D = dataElement1D as DataBondElement1D;

								// Example: StrainE 0.001, StrainEsm 0.002, BetS 0.5, Ssr 0.1 and
								// Diameter 10 (0.01 after scaling) give 0.001 + 0.002·0.5·10 − 0.5
								// = −0.489, stored as (−0.489, 0.489).
								double strain = Math.Abs(dataBondElement1D.StrainE + dataBondElement1D.StrainEsm * dataBondElement1D.BetS * (dataBondElement1D.Ssr / diameter) - dataBondElement1D.BetS);

								dictionary.Add(resultElement1D, new Tuple<double, double>(-strain, strain));
							}
						}
					}

					dicResults.Add(reinforcement, new ValueSelector()
					{
						MaxValue = 0, MinValue = 0, Details = dictionary
					});
				}
			}

			List<Criterion> listOfMinMaxDescription = new List<Criterion>();

			{
				listOfMinMaxDescription.Add(new Criterion()
				{
					Kind = Element1DValue.StrainCs,
					Selector = (position, results, minMax) => results.StrainCs,
					Tolerance = 1E-3
				});
			}

			{
				listOfMinMaxDescription.Add(new Criterion()
				{
					Kind = Element1DValue.StrainEs,
					Selector = (position, results, minMax) => results.StrainEs,
					Tolerance = 1E-5
				});
			}

			// Returns the outcome of filling the values for both strain criteria.
			return FillMinMaxValues(reinforcements, resultElements.Cast<ResultElement1DBase>().ToList(), listOfMinMaxDescription, dicResults);
		}
		#endregion
	}
}
