using SyneLin.Services.ConcreteSetup;
using System.Collections.Generic;
using System.Linq;
using System;
using CI.ServiceTypes.Concrete;
using GALVENO.Services.Setup.Concrete;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using CI.MathCore;
using GALVENO.Services.Common.ServiceOne;
using CI.Common.CheckMember;
using GALVENO.StructModel;
using GALVENO.Results;
using CI.Logging;
using CI.StructuralMemberServices.MemberData.Concrete;
using CI.SR_Logging.OpenModelChecking;
using GALVENO.Services.MemberData.Concrete;
using SyneLin.OpenModel.Result;

namespace SyneLin.Services.Concrete.ServiceOne
{
	/// <summary>
	///  service used to check deflections and crack widths
	/// </summary>
	public partial class Deflections : IDeflections
	{
		#region Privates

		/// <summary>
		/// Both deflections are updated in place. The min and max results are checked in that
		/// order, and either may be null. A stored value is replaced only when the candidate's magnitude
		/// exceeds its own by more than 1e-10. Both indices must be valid for each non-null
		/// result.
		/// </summary>
		private static void FindExtremeDeflection(int index, int index2, ResultWrapper<float[]> minRes, ResultWrapper<float[]> maxRes, ref double extremeDefl, ref double extremeDefl2)
		{
			if (minRes != null)
			{
				if (Numeric.IsGreater(Math.Abs(minRes.Value[index]), Math.Abs(extremeDefl), 1e-10))
				{
					extremeDefl = minRes.Value[index];
				}

				if (Numeric.IsGreater(Math.Abs(minRes.Value[index2]), Math.Abs(extremeDefl2), 1e-10))
				{
					extremeDefl2 = minRes.Value[index2];
				}
			}
			if (maxRes != null)
			{
				if (Numeric.IsGreater(Math.Abs(maxRes.Value[index]), Math.Abs(extremeDefl), 1e-10))
				{
					extremeDefl = maxRes.Value[index];
				}

				if (Numeric.IsGreater(Math.Abs(maxRes.Value[index2]), Math.Abs(extremeDefl2), 1e-10))
				{
					extremeDefl2 = maxRes.Value[index2];
				}
			}
		}


		/// <summary>
		/// The limit takes the sign of the deflection so the two can be compared directly. Zero
		/// deflection counts as positive: deflection -0.01, limit 0.02 and scale 1 give -0.02.
		/// </summary>
		private static double GetLimitWithSign(double deflection, double limit, double localScale)
		{
			int sign = Math.Sign(deflection);
			if (sign == 0)
				sign = 1;//sign = 1 workaround

			return sign * limit * localScale;
		}

		#endregion

		#region IDeflections Members
		/// <summary>
		/// The limit is the larger of span/limit and contra: span 6 with limit 250 gives 0.024, so
		/// a contra of 0.02 leaves 0.024. Member data, when present, can override this value or
		/// turn the check off.
		/// </summary>
		private double GetLimitDeflection(IInputParamDeflections param, ICompoundCheckMember1D cchm, BucklingDirection direction, ResultDeflectionType deflectionType, int spanIndex, double spanLength)
		{
			double limit, contra;
			stiffnessCalculator.GetLimitDeflection(param.ConcreteParameterDeflection, deflectionType, out limit, out contra);
			double ret = Math.Max(spanLength / limit, contra);

			var memberData = GetConcreteData(cchm);
			if (memberData != null)
			{
				// NaN here means this span, direction and type have no limit, and it takes
				// precedence over the default limit.
				if (!memberData.HasDeflectionLimitations(spanIndex, direction, deflectionType))
					return double.NaN;

				double lim = memberData.GetDeflectionLimitation(spanIndex, direction, deflectionType, spanLength);
				// A NaN from member data keeps the default limit, not NaN.
				if (!Numeric.IsNaN(lim))
					ret = lim;
			}

			return ret;
		}
		private double GetSecondLimDefl(IInputParamDeflections param, ICompoundCheckMember1D cchm, BucklingDirection direction, ResultDeflectionType deflectionType, int spanIndex, double spanLength2)
		{
			// The second limit always uses the other bending direction, with the length of the
			// neighbouring span.
			BucklingDirection compDirection = direction == BucklingDirection.Strong ? BucklingDirection.Weak : BucklingDirection.Strong;
			return GetLimitDeflection(param, cchm, compDirection, deflectionType, spanIndex, spanLength2);
		}


		/// <summary> 
		/// finds length of another span for calculating deflection limit
		/// </summary>
		/// <param name="pos">position on span 1 [m]</param>
		/// <param name="span">span on the other side(w.r.t. supp.)</param>
		/// <param name="secondSpans">length of spans on the other side(w.r.t. supp.)</param>
		/// <param name="spanIndex">index of span on the other side(w.r.t. supp.)</param>
		private double FindSecondSpanLength(double pos, ISystemLengthResult span, IList<ISystemLengthResult> secondSpans,
			DesignMemberCheckMemberMapper designMemberCheckMemberMapper, ref int spanIndex)
		{
			List<ISystemLengthResult> possibleSpans = new List<ISystemLengthResult>();
			double supPos = 0;
			double supPosNextVal = 0;
			bool isSecondSpan = false;
			ISystemLengthResult lastSpan = null;
			
			foreach (var currentSpan in secondSpans)
			{
				supPosNextVal = supPos;
				supPos += currentSpan.L;
				double supMemberBegPos = designMemberCheckMemberMapper.DesignMemberPosToCheckMemberPos(supPosNextVal);
				double supMemberEndPos = designMemberCheckMemberMapper.DesignMemberPosToCheckMemberPos(supPos, toStart: false);

				if (!isSecondSpan)
				{
					// The first span starting past pos means pos lies on the previous span, which
					// is taken as a candidate.
					if (supMemberBegPos > pos)
					{
						possibleSpans.Add(lastSpan);
						isSecondSpan = true;
					}
					else // all cases when this the correct span
					{
						// pos exactly on a span start, or anywhere within the last span, begins
						// collecting candidates.
						if (supMemberBegPos == pos || (currentSpan == secondSpans.Last() && pos <= supMemberEndPos))
							isSecondSpan = true;
					}
				}

				if (isSecondSpan)
				{
					// Collection stops at the first span that no longer contains pos, so only
					// adjacent spans around a support are gathered.
					if (!(pos <= supMemberEndPos && pos >= supMemberBegPos))
						break;

					possibleSpans.Add(currentSpan);
				}
				lastSpan = currentSpan;
			}

			if (possibleSpans.Count > 0)
			{
				ISystemLengthResult secondSpan = null;
				if (possibleSpans.Count == 1)
					secondSpan = possibleSpans[0];
				else
				{
					//try to find the shortest span
					var inSpans = possibleSpans.Where(inSpan => inSpan != span).ToArray();
					// Only the span itself was found, so there is no neighbour; spanIndex is left
					// as it was.
					if (inSpans.Length == 0)
					{
						return 0;
					}
					if (inSpans.Length == 1)
					{
						secondSpan = inSpans[0];
					}
					else
					{
						double minX = double.PositiveInfinity;
						foreach (var inSpan in inSpans)
						{
							double supMemberBegPos = designMemberCheckMemberMapper.DesignMemberPosToCheckMemberPos(inSpan.SupPosStart);
							double supMemberEndPos = designMemberCheckMemberMapper.DesignMemberPosToCheckMemberPos(inSpan.SupPosEnd, toStart: false);
							// Of several neighbours, the one with the shortest mapped length is
							// used.
							double x = supMemberEndPos - supMemberBegPos;
							if (x < minX)
							{
								minX = x;
								secondSpan = inSpan;
							}
						}
						spanIndex = secondSpans.IndexOf(secondSpan);
						return minX;
					}
				}


				spanIndex = secondSpans.IndexOf(secondSpan);
				double supMemberBegPos1 = designMemberCheckMemberMapper.DesignMemberPosToCheckMemberPos(secondSpan.SupPosStart);
				double supMemberEndPos1 = designMemberCheckMemberMapper.DesignMemberPosToCheckMemberPos(secondSpan.SupPosEnd, toStart: false);
				return supMemberEndPos1 - supMemberBegPos1; // length of spans are same from both side, it is approximated now.
			}

			// No candidate gives length 0 and index 0.
			spanIndex = 0;
			return 0;
		}

		private double GetLossesReductionCoeff(ICompoundCheckMember1D cchm, ILoadCase loadCase, IDictionary<ILoadCase, double> loadCaseCoeffs)
		{
			double coeff = 1;
			// Only characteristic load cases are reduced; every other case gets 1.
			if (Ls.Loading.LoadCase.IsLoadCaseCharacteristic(loadCase))
			{
				var memberData = GetConcreteData(cchm);
				if (memberData != null)
				{
					// The member's own coefficient wins; the per-load-case table is used only when
					// the member gives none.
					if (!memberData.GetLossReductionCoef(ref coeff))
					{
						if (loadCaseCoeffs == null || !loadCaseCoeffs.TryGetValue(loadCase, out coeff))
							coeff = 1.0;
					}
				}
			}
			return coeff;
		}

		/// <summary>
		/// Creates zones, where on every is defined interval <c>begPos</c>,<c>endPos</c>. For these intervals is the stiffness assumed.
		/// </summary>
		private IList<IConstantStiffnessZoneConcrete> CreateZones(IConcSetup setup, ICompoundCheckMember1D dm, IList<IStiffnessCombiResult> combinations)
		{
			// n section positions give n-1 zones; fewer than two positions give an empty list.
			IList<double> sections = DeflectionsHelper.GetSectionPositionsForStiffness(setup, dm);

			List<IConstantStiffnessZoneConcrete> zones = new List<IConstantStiffnessZoneConcrete>();
			for (int i = 1; i < sections.Count; i++)
			{
				// Each zone gets its own list of combination objects, so filling one zone's
				// results does not change another's.
				zones.Add(CreateConstantStiffnessZone(sections[i - 1], sections[i], CreateSectionCombinations(combinations)));
			}
			return zones;

		}

		/// <summary>
		/// Creates copies of the <c>combinations</c> items.
		/// </summary>
		private static List<IStiffnessCombiResult> CreateSectionCombinations(IList<IStiffnessCombiResult> combinations)
		{
			var newCombinations = new List<IStiffnessCombiResult>(combinations.Count);
			foreach (var c in combinations)
			{
				newCombinations.Add(new StiffnessCombiResult() { Result1 = c.Result1, Result2 = c.Result2 });
			}
			return newCombinations;
		}

		private IConstantStiffnessZoneConcrete CreateConstantStiffnessZone(double begPos, double endPos, IList<IStiffnessCombiResult> combinations)
		{
			return new ConstantStiffnessZoneConcrete() { BegPosition = begPos, EndPosition = endPos, Combinations = combinations };
		}
		#endregion
	}
}
