/*
 * Generates and checks parameter and load data for a parametric connection model. SetCalcCase
 * builds randomized load cases from the first existing case, scaling each non-bearing beam's
 * forces by its plastic capacities. CheckConnectionProjectValidity and its private helpers collect
 * issues about the source model rather than stopping at the first one. The remaining helpers turn
 * ParameterData into IdeaParameterUpdate or IdeaParameterExtend entries: fixed lists of
 * cross-section names and thicknesses, visible defaults, random values within bounds, and unit
 * scale factors. GetParamLimits and CheckDependency take and compare snapshots of evaluated
 * bounds.
 */
using GALVENO.Services.NonConformity;
using SyneLin.Common.Parameters;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;
using PrideZa.Api.Connection.Model;
using PrideZa.ConnectionBasicTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModelCreatorConnection;
using CI;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Connections.Properties;

namespace PrideZa.ConnectionParamSet;

public static class ParamTools
{
	private const string NumValidVariant = "NumValidVariant";

	private const string SymmetricInteractionDiagram = "SymmetricInteractionDiagram";

	/// <summary>
	/// Most limit values, with a small random element in between
	/// </summary>
	public static Dictionary<int, ConnectionCalcCase> SetCalcCase(IConnectionModel conModel, Dictionary<int, ConnectionCalcCase> calcCases, int numCases)
	{
		// Only the first entry of calcCases is read, and it must exist because its Value is
		// dereferenced. The result has Ids 1 to numCases, and is empty when numCases is 0.
		var dictCalcCaseCreated = new Dictionary<int, ConnectionCalcCase>();
		KeyValuePair<int, ConnectionCalcCase> first = calcCases.FirstOrDefault();
		for (int i = 0; i < numCases; i++)
		{
			var newCalcCase = new ConnectionCalcCase();
			newCalcCase.Id = i + 1;
			newCalcCase.Name = first.Value.Name;
			foreach (InternalForceOnSegmentData force in first.Value.ForcesOnSegments)
			{
				// Segments whose BeamSegmentId has no beam in the model are left out of the new
				// case entirely.
				if (!conModel.Beams.TryGetValue(force.BeamSegmentId, out var beam))
				{
					continue;
				}
				// A non-bearing beam gets random N, Qz and My in (-1, 1). Qy, Mx and Mz start at 0
				// and stay 0, because every later step only multiplies them or zeroes them.
				if (!beam.IsBearingMember)
				{
					var newForceSegmentData = new InternalForceOnSegmentData
					{
						N = GetRandomLoadCoeff(),
						Qy = 0.0,
						Qz = GetRandomLoadCoeff(),
						Mx = 0.0,
						My = GetRandomLoadCoeff(),
						Mz = 0.0,
						BeamSegmentId = force.BeamSegmentId,
						Position = force.Position,
						AbsPosition = force.AbsPosition
					};
					newCalcCase.ForcesOnSegments.Add(newForceSegmentData);
					// Slender members carry no bending here, so My is cleared even when the source
					// case had a moment.
					if ((int)(beam.StaticBehavior & StaticBehavior.SlenderMember) > 0)
					{
						newForceSegmentData.My = 0.0;
					}
					// Each force that is zero in the source case (within 1e-10) stays zero, so the
					// new case keeps the same set of loaded components.
					if (Extension.IsEqual(force.N, 0.0, 1E-10))
					{
						newForceSegmentData.N = 0.0;
					}
					if (Extension.IsEqual(force.Qy, 0.0, 1E-10))
					{
						newForceSegmentData.Qy = 0.0;
					}
					if (Extension.IsEqual(force.Qz, 0.0, 1E-10))
					{
						newForceSegmentData.Qz = 0.0;
					}
					if (Extension.IsEqual(force.My, 0.0, 1E-10))
					{
						newForceSegmentData.My = 0.0;
					}
					if (Extension.IsEqual(force.Mz, 0.0, 1E-10))
					{
						newForceSegmentData.Mz = 0.0;
					}
					// Worked example: a coefficient of 0.5 for N becomes 0.45 after SetMajorLoad,
					// then 0.45 × Npl of the beam. The random part is therefore a fraction of the
					// plastic capacity, at most 90% of it.
					SetMajorLoad(newForceSegmentData);
					var (plN, plQy, plQz, plMy, plMz) = GetPlasticValues(conModel, beam);
					newForceSegmentData.N *= plN;
					newForceSegmentData.Qz *= plQz;
					newForceSegmentData.My *= plMy;
					newForceSegmentData.Qy *= plQy;
					newForceSegmentData.Mz *= plMz;
				}
				else
				{
					// The bearing member gets an all-zero entry at the same position, so every
					// source segment that maps to a beam still appears in the new case.
					var newForceData2 = new InternalForceOnSegmentData
					{
						N = 0.0,
						Qy = 0.0,
						Qz = 0.0,
						Mx = 0.0,
						My = 0.0,
						Mz = 0.0,
						BeamSegmentId = force.BeamSegmentId,
						Position = force.Position,
						AbsPosition = force.AbsPosition
					};
					newCalcCase.ForcesOnSegments.Add(newForceData2);
				}
			}
			dictCalcCaseCreated.Add(newCalcCase.Id, newCalcCase);
		}
		return dictCalcCaseCreated;
	}

	/// <summary>
	/// conModel is not read. The integer passed to Mpl picks the bending axis as the caller uses
	/// it: 4 for My and 5 for Mz.
	/// </summary>
	private static (double plN, double plQy, double plQz, double plMy, double plMz) GetPlasticValues(IConnectionModel conModel, IConnectedBeam analysedBeam)
	{
		double plN = AnalysisModelCreatorOperations.Npl(analysedBeam);
		double plQz = AnalysisModelCreatorOperations.Vplz(analysedBeam);
		double plMy = AnalysisModelCreatorOperations.Mpl(analysedBeam, 4);
		double plQy = AnalysisModelCreatorOperations.Vply(analysedBeam);
		double plMz = AnalysisModelCreatorOperations.Mpl(analysedBeam, 5);
		return (plN: plN, plQy: plQy, plQz: plQz, plMy: plMy, plMz: plMz);
	}

	internal static int GetRandomInt(int upInt)
	{
		var random = new Random();
		return random.Next(upInt);
	}

	/// <summary>
	/// Loops until the draw is non-zero, so the result lies in (-1, 1) and never equals 0. A zero
	/// here would be indistinguishable from a component that was deliberately switched off.
	/// </summary>
	internal static double GetRandomLoadCoeff()
	{
		var random = new Random();
		double randomNumber = 0.0;
		while (randomNumber == 0.0)
		{
			randomNumber = random.NextDouble() * 2.0 - 1.0;
		}
		return randomNumber;
	}

	internal static double GetRandomNumber()
	{
		var random = new Random();
		return random.NextDouble();
	}

	/// <summary>
	/// Only the components that can be randomized (N, Qz, My) are reduced to 90%. Qy and Mz are
	/// always zero at this point.
	/// </summary>
	private static void SetMajorLoad(InternalForceOnSegmentData intForce)
	{
		double reductionLoadFactor = 0.9;
		intForce.N *= reductionLoadFactor;
		intForce.Qz *= reductionLoadFactor;
		intForce.My *= reductionLoadFactor;
	}

	/// <summary>
	/// String parametrs sets in list tahat comes from css sets
	/// </summary>
	public static void AddCssNames(ParameterData value, List<IdeaParameterExtend> updated, IList<string> cssNames)
	{
		// Each name is wrapped in single quotes so the expression is read as a string literal; abc
		// becomes 'abc'. Expression and Value both carry the quoted text.
		foreach (string cssName in cssNames)
		{
			string insert = cssName.Insert(0, "'");
			insert += "'";
			var parameterExtend = new IdeaParameterExtend
			{
				Key = value.Identifier,
				Expression = insert,
				Value = insert,
				Scale = 1.0
			};
			updated.Add(parameterExtend);
		}
	}

	/// <summary>
	/// List of particular thiknesses , interval is in Lower and Upper bounds
	/// </summary>
	public static void AddThicknesses(ParameterData value, List<IdeaParameterExtend> updated)
	{
		// Candidates start at 0.002 and step by 0.001 up to UpperBoundEvaluatedValue, and only
		// those at or above the lower bound are added. With bounds 0.0035 and 0.0065 the entries
		// are about 0.004, 0.005 and 0.006. If the upper bound is below 0.002, nothing is added.
		double thicknessStep = 0.001;
		double thickness = 0.002;
		while (thickness <= value.UpperBoundEvaluatedValue)
		{
			if (value.LowerBoundEvaluatedValue <= thickness && thickness <= value.UpperBoundEvaluatedValue)
			{
				var parameterExtend = new IdeaParameterExtend
				{
					Key = value.Identifier,
					Expression = thickness.ToString(),
					Value = thickness,
					Scale = 1.0
				};
				updated.Add(parameterExtend);
			}
			thickness += thicknessStep;
		}
	}

	/// <summary>
	/// Random material name from the list
	/// </summary>
	public static string GetMaterialRandomSet(IList<string> matNames)
	{
		// An empty list makes Next return 0, and the indexer then throws.
		var random = new Random();
		int randomMatInd = random.Next(0, matNames.Count);
		return matNames[randomMatInd];
	}

	/// <summary>
	/// Sets of parameters (one of meaning values options) for parameters that are visible for simple joint
	/// </summary>
	public static List<IdeaParameterUpdate> SelectParametersDefault(Dictionary<int, ParameterData> parameters)
	{
		var updatedParameters = new List<IdeaParameterUpdate>();
		foreach (KeyValuePair<int, ParameterData> keyValue in parameters)
		{
			// Hidden parameters are skipped. Each visible one keeps its current value, as text
			// from ValueToString.
			if (keyValue.Value.IsVisibleForSimpleConnection)
			{
				var updatedParameter = new IdeaParameterUpdate
				{
					Key = keyValue.Value.Identifier,
					Expression = keyValue.Value.ValueToString()
				};
				updatedParameters.Add(updatedParameter);
			}
		}
		return updatedParameters;
	}

	/// <summary>
	/// Upper and lower bound for each parameter
	/// </summary>
	public static void SetParamToLimits(IdeaParameterUpdate parameterUpdate, IDictionary<string, ParameterData> parametrs)
	{
		// The key must exist in parametrs, otherwise the indexer throws. Types not listed in the
		// branches below leave Expression unchanged.
		ParameterData parData = parametrs[parameterUpdate.Key];
		if (parData.ValueType == ParamValueType.boolean)
		{
			// Booleans take true or false with equal chance.
			if (GetRandomInt(2) == 0)
			{
				parameterUpdate.Expression = true.ToString();
				return;
			}
			parameterUpdate.Expression = false.ToString();
		}
		else if (parData.ValueType == ParamValueType.integer)
		{
			double randCoef = GetRandomNumber();
			double upEvalValue = parData.UpperBoundEvaluatedValue;
			double lowEvalValue = parData.LowerBoundEvaluatedValue;
			// An empty UpperBound text means no upper limit, so a span of 20 above the lower bound
			// is used instead. Example: lower 3, random 0.5 gives 3 + 20 × 0.5 = 13, floored to
			// 13. Math.Max then keeps the result from falling below the rounded lower bound.
			if (string.IsNullOrEmpty(parData.UpperBound))
			{
				upEvalValue = lowEvalValue + 20.0;
			}
			double range = upEvalValue - lowEvalValue;
			double value = lowEvalValue + range * randCoef;
			int roundNum = (int)double.Round(lowEvalValue);
			int num = (int)double.Floor(value);
			num = Math.Max(num, roundNum);
			parameterUpdate.Expression = num.ToString();
		}
		else if (parData.ValueType == ParamValueType.length || parData.ValueType == ParamValueType.force || parData.ValueType == ParamValueType.length || parData.ValueType == ParamValueType.area || parData.ValueType == ParamValueType.areabymodulus || parData.ValueType == ParamValueType.decimalnumber)
		{
			double randCoef2 = GetRandomNumber();
			double upEvalValue2 = parData.UpperBoundEvaluatedValue;
			double lowEvalValue2 = parData.LowerBoundEvaluatedValue;
			// Without an upper bound the span is 1 unit above the lower bound. The value is not
			// rounded, so any point in [lower, lower + span) can result.
			if (string.IsNullOrEmpty(parData.UpperBound))
			{
				upEvalValue2 = lowEvalValue2 + 1.0;
			}
			double range2 = upEvalValue2 - lowEvalValue2;
			double value2 = lowEvalValue2 + range2 * randCoef2;
			parameterUpdate.Expression = value2.ToString();
		}
	}

	/// <summary>
	/// Scale parameter for units in parameter data
	/// </summary>
	public static IList<IdeaParameterExtend> CreateParameterSets(List<IdeaParameterUpdate> updatedParameters, Dictionary<string, ParameterData> dictParameters)
	{
		IList<IdeaParameterExtend> paramForList = new List<IdeaParameterExtend>();
		foreach (IdeaParameterUpdate updatedParameter in updatedParameters)
		{
			// Updates whose key has no ParameterData are dropped from the result. Value is set to
			// the same text as Expression, not to a parsed number.
			if (dictParameters.TryGetValue(updatedParameter.Key, out var parData))
			{
				double scalefactor = GetScaleFactor(parData);
				var data = new IdeaParameterExtend
				{
					Key = updatedParameter.Key,
					Expression = updatedParameter.Expression,
					Value = updatedParameter.Expression,
					Scale = scalefactor
				};
				paramForList.Add(data);
			}
		}
		return paramForList;
	}

	private static double GetScaleFactor(ParameterData parData)
	{
		// Maps each value type to a numeric scale code. Any type not listed throws, with the
		// parameter's identifier, id and description in the message so the bad parameter can be
		// found.
		double result = parData.ValueType switch
		{
			ParamValueType.integer => 0.0, 
			ParamValueType.stringVal => 0.0, 
			ParamValueType.boolean => 0.0, 
			ParamValueType.cssList => 0.0, 
			ParamValueType.decimalnumber => 1.0, 
			ParamValueType.length => 1.0, 
			ParamValueType.force => 1.0, 
			ParamValueType.area => 1.0, 
			ParamValueType.areabymodulus => 1.0, 
			ParamValueType.inertia => 1.0, 
			ParamValueType.angle => 1.0, 
			ParamValueType.celsius => 1.0, 
			ParamValueType.stress => 2.0, 
			ParamValueType.prestress => 2.0, 
			ParamValueType.forcebyarea => 3.0, 
			ParamValueType.datetime => 3.0, 
			ParamValueType.stringList => 0.0, 
			ParamValueType.cssListonlyiprofile => 0.0, 
			ParamValueType.section => 0.0, 
			ParamValueType.userStringArray => 0.0, 
			_ => throw new Exception($"Unknown ValueType '{parData.ValueType}' in visible parameter '{parData.Identifier}' (Id={parData.Id}, Description='{parData.Description}')"), 
		};
		return result;
	}

	/// <summary>
	/// An empty calcCases passes; the count itself is checked by the caller. Each non-bearing
	/// segment must have exactly one or two of N, Qy, Qz, My, Mz non-zero within 1e-4. Both
	/// all-zero and three or more loaded components fail.
	/// </summary>
	private static bool LoadValidity(IConnectionModel connectionModel, Dictionary<int, ConnectionCalcCase> calcCases)
	{
		if (calcCases.Any())
		{
			KeyValuePair<int, ConnectionCalcCase> first = calcCases.FirstOrDefault();
			foreach (InternalForceOnSegmentData intForce in first.Value.ForcesOnSegments)
			{
				if (connectionModel.Beams.TryGetValue(intForce.BeamSegmentId, out var beam) && !beam.IsBearingMember)
				{
					int countLoadNotZero = 0;
					if (!Extension.IsEqual(intForce.N, 0.0, 0.0001))
					{
						countLoadNotZero++;
					}
					if (!Extension.IsEqual(intForce.Qy, 0.0, 0.0001))
					{
						countLoadNotZero++;
					}
					if (!Extension.IsEqual(intForce.Qz, 0.0, 0.0001))
					{
						countLoadNotZero++;
					}
					if (!Extension.IsEqual(intForce.My, 0.0, 0.0001))
					{
						countLoadNotZero++;
					}
					if (!Extension.IsEqual(intForce.Mz, 0.0, 0.0001))
					{
						countLoadNotZero++;
					}
					if (countLoadNotZero != 1 && countLoadNotZero != 2)
					{
						return false;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Fails as soon as any non-bearing segment of the first case has a torsion Mx beyond 1e-4.
	/// </summary>
	private static bool LoadValidityMx(IConnectionModel connectionModel, Dictionary<int, ConnectionCalcCase> calcCases)
	{
		if (calcCases.Any())
		{
			KeyValuePair<int, ConnectionCalcCase> first = calcCases.FirstOrDefault();
			foreach (InternalForceOnSegmentData intForce in first.Value.ForcesOnSegments)
			{
				if (connectionModel.Beams.TryGetValue(intForce.BeamSegmentId, out var beam) && !beam.IsBearingMember && !Extension.IsEqual(intForce.Mx, 0.0, 0.0001))
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Project data validation before applying parameters
	/// </summary>
	public static INonConformityIssues CheckConnectionProjectValidity(IConnectionModel connectionModel, Dictionary<int, ConnectionCalcCase> calcCases)
	{
		// Every check runs and adds its own issue, so the caller gets all problems at once. An
		// empty result means none were found.
		INonConformityIssues nonConformityIssues = new NonConformityIssues();
		if (calcCases.Count != 1)
		{
			nonConformityIssues.AddNonConformityIssue(new GenParamError(Resources.ParamErrOneLC));
		}
		if (!LoadValidity(connectionModel, calcCases))
		{
			nonConformityIssues.AddNonConformityIssue(new GenParamError(Resources.ParamErrTwoLoadItem));
		}
		if (!LoadValidityMx(connectionModel, calcCases))
		{
			nonConformityIssues.AddNonConformityIssue(new GenParamError(Resources.ParamErrMx));
		}
		// One butt or partial-penetration butt weld is enough; the loop stops after adding a
		// single issue.
		foreach (IWeld weld in connectionModel.Welds.Values)
		{
			if (weld.WeldType.HasFlag(WeldTypeCode.ButtWeld) || weld.WeldType.HasFlag(WeldTypeCode.PartialPenetrationButtWeld))
			{
				nonConformityIssues.AddNonConformityIssue(new GenParamError(Resources.ParamErrAllBewel));
				break;
			}
		}
		if (IsLoadEquilibrium(connectionModel))
		{
			nonConformityIssues.AddNonConformityIssue(new GenParamError(Resources.ParamErrLoadEquilibrium));
		}
		return nonConformityIssues;
	}

	/// <summary>
	/// Returns true, which leads to an issue being reported, only when the bearing member sits at
	/// the midpoint of the reference line (0.5) and either end edge, at position 0 or 1, lacks
	/// LoadNegatedFullyByParts. In every other case it returns false.
	/// </summary>
	private static bool IsLoadEquilibrium(IConnectionModel connectionModel)
	{
		IConnectedBeam bearingMemberBeam = connectionModel.Beams.Values.First((IConnectedBeam b) => b.IsBearingMember);
		if (bearingMemberBeam != null && Extension.IsEqual(bearingMemberBeam.PositionOnRefLine, 0.5, 1E-10))
		{
			bool foundZero = false;
			bool foundOne = false;
			foreach (SupportedEdge edge in bearingMemberBeam.SupportedEdges)
			{
				if (Extension.IsEqual(edge.Position, 0.0, 1E-10) && edge.Flags.HasFlag(BeamSegmentEndFlags.LoadNegatedFullyByParts))
				{
					foundZero = true;
				}
				if (Extension.IsEqual(edge.Position, 1.0, 1E-10) && edge.Flags.HasFlag(BeamSegmentEndFlags.LoadNegatedFullyByParts))
				{
					foundOne = true;
				}
			}
			if (!foundZero || !foundOne)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Css - cross section types from the service. Ad hoc css are ignored as they cannot be replaced by service random set
	/// </summary>
	public static IDictionary<int, CrossSectionType> CssTypes(IDictionary<int, IConnectedBeam> beams)
	{
		// Keyed by cross-section id, so beams sharing a section add it only once, with the first
		// beam's type.
		IDictionary<int, CrossSectionType> dict = new Dictionary<int, CrossSectionType>();
		foreach (KeyValuePair<int, IConnectedBeam> beam in beams)
		{
			if (!beam.Value.BeamType.HasFlag(BeamType.Classified) && !dict.ContainsKey(beam.Value.CrossSection.Id))
			{
				dict.Add(beam.Value.CrossSection.Id, beam.Value.CrossSection.CrossSectionType);
			}
		}
		return dict;
	}

	/// <summary>
	/// Ahdoc css sections - they cannot be replaced by random set, we must use particulat section according to CrossSectionType
	/// </summary>
	public static IDictionary<int, CrossSectionType> CssTypesAd(IDictionary<int, IConnectedBeam> beams)
	{
		// Mirror of CssTypes: collects only beams whose BeamType has the Classified flag,
		// deduplicated by cross-section id.
		IDictionary<int, CrossSectionType> dict = new Dictionary<int, CrossSectionType>();
		foreach (KeyValuePair<int, IConnectedBeam> beam in beams)
		{
			if (beam.Value.BeamType.HasFlag(BeamType.Classified) && !dict.ContainsKey(beam.Value.CrossSection.Id))
			{
				dict.Add(beam.Value.CrossSection.Id, beam.Value.CrossSection.CrossSectionType);
			}
		}
		return dict;
	}

	/// <summary>
	/// Unlike of materials random service, we do not have to use of service to create css set, using simpler non-random
	/// generator
	/// </summary>
	public static void SetCrossSetionParam(List<IdeaParameterUpdate> updatedParameters, Dictionary<string, ParameterData> dictParametersCss, IDictionary<int, string> randCssNames)
	{
		// A single name, the first value, is applied to every cssList parameter. An empty
		// dictionary gives a null name, which concatenates to ''.
		string randCssName = randCssNames.Values.FirstOrDefault();
		foreach (IdeaParameterUpdate updatedParameter in updatedParameters)
		{
			if (dictParametersCss.TryGetValue(updatedParameter.Key, out var parData) && parData.ValueType == ParamValueType.cssList)
			{
				updatedParameter.Expression = "'" + randCssName + "'";
			}
		}
	}

	public static int? GetnumValidVar(Dictionary<int, ParameterData> parameters)
	{
		// Returns null when no parameter has this identifier. A value that is not an integer makes
		// int.Parse throw.
		ParameterData parDataValidVar = parameters.Values.FirstOrDefault((ParameterData b) => b.Identifier.Equals(NumValidVariant));
		if (parDataValidVar != null)
		{
			string value = parDataValidVar.Value.ToString();
			if (value != null)
			{
				return int.Parse(value);
			}
		}
		return null;
	}

	public static bool? GetSymmetricInteractionDiagram(Dictionary<int, ParameterData> parameters)
	{
		// As GetnumValidVar, but the value is parsed with bool.Parse, so text other than true or
		// false throws.
		ParameterData parDataValidVar = parameters.Values.FirstOrDefault((ParameterData b) => b.Identifier.Equals(SymmetricInteractionDiagram));
		if (parDataValidVar != null)
		{
			string value = parDataValidVar.Value.ToString();
			if (value != null)
			{
				return bool.Parse(value);
			}
		}
		return null;
	}

	public static IDictionary<string, ParameterData> GetParamLimits(Dictionary<string, ParameterData> dictParameters)
	{
		IDictionary<string, ParameterData> spuerDictLimit = new Dictionary<string, ParameterData>();
		foreach (KeyValuePair<string, ParameterData> keyValue in dictParameters)
		{
			// Only visible parameters with a LowerBound are kept, each stored as its Clone() under
			// the same key. The result serves as a before or after snapshot for CheckDependency.
			if (keyValue.Value.IsVisibleForSimpleConnection && keyValue.Value.LowerBound != null)
			{
				ParameterData parLimit = keyValue.Value.Clone();
				spuerDictLimit.Add(keyValue.Key, parLimit);
			}
		}
		return spuerDictLimit;
	}

	public static string CheckDependency(IDictionary<string, ParameterData> beforeLimits, IDictionary<string, ParameterData> afterLimits)
	{
		foreach (KeyValuePair<string, ParameterData> item in beforeLimits)
		{
			string str = item.Key;
			ParameterData parBefor = item.Value;
			// Every key in beforeLimits must also be in afterLimits, otherwise the indexer throws.
			double lowerBoundEvaluatedValue = afterLimits[str].LowerBoundEvaluatedValue;
			double upperBoundEvaluatedValue = afterLimits[str].UpperBoundEvaluatedValue;
			// The first parameter whose evaluated lower or upper bound moved by more than 1e-4 is
			// reported by identifier. null means all bounds are unchanged.
			if (!Extension.IsEqual(parBefor.LowerBoundEvaluatedValue, lowerBoundEvaluatedValue, 0.0001) || !Extension.IsEqual(parBefor.UpperBoundEvaluatedValue, upperBoundEvaluatedValue, 0.0001))
			{
				return parBefor.Identifier;
			}
		}
		return null;
	}
}
