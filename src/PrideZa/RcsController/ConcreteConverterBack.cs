/*
 * Converts concrete cross-section check results and nonconformity messages from the GALVENO
 * service types into the SyneLin OpenModel types. GetAllSectionResult walks each extreme of a
 * section and fetches that extreme's results from the project. It sends each per-combination
 * result through the GetCheckResult overloads, which fill a new OpenModel object with
 * ConvertResOneBaseData and then a type-specific step. Enum values are translated by explicit
 * switches, each of which either falls back to a fixed value or leaves the target untouched when
 * nothing matches. The class has no fields, so all data moves through arguments, the target
 * objects being filled, and return values.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Concrete.CheckResult;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;
using System;
using System.Collections.Generic;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Setup;
using GALVENO.Concrete.SingleCheckProject;
using CI.Analysis;
using CI.Geometry2D;
using CI.Common;
using GALVENO.Services.NonConformity;
using GALVENO.Results.Checks;

namespace PrideZa.RcsController
{
	internal static class ConcreteConverterBack
	{

		/// <summary>
		/// Builds one SectionConcreteCheckResult per section with one ConcreteCheckResults entry
		/// per section extreme. Inside each entry, every convertible check type gets a
		/// ConcreteCheckResult list with the extreme combination first, plus a matching overall
		/// item that repeats that first entry's value and result. For example, combinations A, B
		/// and C with B as the extreme, all converted, give the list [B, A, C], and the overall
		/// item takes B's CheckValue and Result.
		/// </summary>
		internal static SectionConcreteCheckResult GetAllSectionResult(SingleCheckProject project, ISingleCheckSection section)
		{
			SectionConcreteCheckResult sectionResults = new SectionConcreteCheckResult();
			// The section must also be an IModelItem and an ISectionBase; otherwise the `as` casts
			// yield null and the member access throws a NullReferenceException.
			sectionResults.SectionId = (section as CI.DataModel.IModelItem).Id;
			List<ISectionExtremeBase> extremesMember = (section as ISectionBase).SectionExtremes;
			foreach (ISectionExtremeBase sectionExtB in extremesMember)
			{
				// Each extreme is hard-cast to IModelItem for the lookup, so an extreme that is
				// not one throws InvalidCastException rather than being skipped.
				var resList = project.ProjectResults.GetResultsInSection((CI.DataModel.IModelItem)sectionExtB, false);
				// The overall object is attached before any checks are converted, so the items
				// added to it below land directly in the returned structure.
				var cCheckResults = new ConcreteCheckResults();
				var cCheckOverall = new ConcreteCheckResultOverall();
				cCheckResults.Overall = cCheckOverall;

				// With no results, the extreme still gets an empty ConcreteCheckResults entry, so
				// ExtremeResults stays aligned one-to-one and in order with SectionExtremes.
				if (resList != null)
				{
					foreach (var result in resList)
					{
						// List results, which carry several combinations and a designated
						// ExtremeCombi, take this branch; other results are tried as
						// single-combination results below.
						var resListChecks = result as IResListChecks;
						if (resListChecks != null)
						{
							// A list type that GetCheckResultType does not recognise is skipped
							// entirely, with neither a check list nor an overall item added for
							// it.
							var cCheckType = GetCheckResultType(resListChecks);
							if (cCheckType != null)
							{
								var cListCheck = new ConcreteCheckResult();
								cListCheck.ResultType = cCheckType.Value;
								// Each combination is converted independently, and a combination
								// whose type the dispatcher does not handle yields null and is
								// left out of the list.
								foreach (var r in resListChecks.CombiResults)
								{
									var cr = GetCheckResult(r);
									if (cr != null)
									{
										// Inserting the extreme combination at index 0 makes
										// CheckResults[0] the governing result, which the overall
										// item below relies on. If the extreme itself converts to
										// null, index 0 is simply the first other combination that
										// converted.
										if (r == resListChecks.ExtremeCombi)
										{
											cListCheck.CheckResults.Insert(0, cr);
										}
										else
										{
											cListCheck.CheckResults.Add(cr);
										}

									}
								}

								var cListOverall = new ConcreteCheckResultOverallItem();
								cListOverall.ResultType = cListCheck.ResultType;
								// An empty list, for example when no combination converted, gives
								// a NaN check value and ResNo rather than reading index 0.
								if (cListCheck.CheckResults.Count > 0)
								{
									cListOverall.CheckValue = cListCheck.CheckResults[0].CheckValue;
									cListOverall.Result = cListCheck.CheckResults[0].Result;
								}
								else
								{
									cListOverall.CheckValue = double.NaN;
									cListOverall.Result = SyneLin.OpenModel.Concrete.CheckResult.CheckResult.ResNo;
								}
								// The overall item and the check list are appended together, so
								// Overall.Checks[i] always describes CheckResults[i] for this
								// extreme.
								cCheckOverall.Checks.Add(cListOverall);

								cCheckResults.CheckResults.Add(cListCheck);
							}
						}
						else
						{
							var resOneChecks = result as IResOneCombiBase;
							if (resOneChecks != null)
							{
								var cCheckType = GetCheckResultType(resOneChecks);
								if (cCheckType != null)
								{
									var cListCheck = new ConcreteCheckResult();
									cListCheck.ResultType = cCheckType.Value;

									var cr = GetCheckResult(resOneChecks);
									if (cr != null)
									{
										// first in list is always extreme result
										if (resOneChecks == resListChecks.ExtremeCombi)
										{
											cListCheck.CheckResults.Insert(0, cr);
										}
										else
										{
											cListCheck.CheckResults.Add(cr);
										}
										var cListOverall = new ConcreteCheckResultOverallItem();
										cListOverall.ResultType = cListCheck.ResultType;
										if (cListCheck.CheckResults.Count > 0)
										{
											cListOverall.CheckValue = cListCheck.CheckResults[0].CheckValue;
											cListOverall.Result = cListCheck.CheckResults[0].Result;
										}
										else
										{
											cListOverall.CheckValue = double.NaN;
											cListOverall.Result = SyneLin.OpenModel.Concrete.CheckResult.CheckResult.ResNo;
										}
										cCheckOverall.Checks.Add(cListOverall);

										cCheckResults.CheckResults.Add(cListCheck);
									}
								}
							}
						}
					}
				}

				// Added once per extreme whatever happened above, in the order of SectionExtremes.
				sectionResults.ExtremeResults.Add(cCheckResults);
			}


			return sectionResults;
		}



		/// <summary>
		/// Looks the issue up by Guid in the setup's nonconformity service and returns a new
		/// OpenModel issue. It returns null when the lookup finds nothing.
		/// </summary>
		internal static SyneLin.OpenModel.Message.NonConformityIssue GetNonConformityIssue(Guid guid,
			ICalculationSetup setup)
		{
			var genNonConf = setup.NonConformity.GetNonConformityIssue(guid);
			if (genNonConf == null)
			{
				return null;
			}

			var concreteNonconf = new SyneLin.OpenModel.Message.NonConformityIssue();
			// The `as` cast yields null when the issue is not the GALVENO concrete type, and
			// ConvertNonConformityIssue then returns without copying, leaving Description and
			// Severity at their defaults.
			ConvertNonConformityIssue(genNonConf as GALVENO.Services.NonConformity.NonConformityIssue, concreteNonconf);
			// The Guid comes from the argument rather than the source issue, so it is set even
			// when the copy above did nothing.
			concreteNonconf.Guid = guid;

			return concreteNonconf;
		}
		#region Result 

		/// <summary>
		/// Routes a single-combination result to the overload for its runtime type. The `as` cast
		/// gives each call a more specific static type, so overload resolution picks the typed
		/// overload instead of calling this method again. The tests run top to bottom and the first
		/// match wins. Unhandled types return null, which GetAllSectionResult drops.
		/// </summary>
		private static ConcreteCheckResultBase GetCheckResult(IResOneCombiBase result)
		{
			if (result is ResULSResponseOneCombiEC2)
			{
				return GetCheckResult(result as ResULSResponseOneCombiEC2);
			}
			else if (result is ResULSDiagramCapacityOneCombiEC2)
			{
				return GetCheckResult(result as ResULSDiagramCapacityOneCombiEC2);
			}
			else if (result is ResULSShearOneCombiEC2)
			{
				return GetCheckResult(result as ResULSShearOneCombiEC2);
			}
			else if (result is ResULSTorsionOneCombiEC2)
			{
				return GetCheckResult(result as ResULSTorsionOneCombiEC2);
			}
			else if (result is ResULSInteractionOneCombiEC2)
			{
				return GetCheckResult(result as ResULSInteractionOneCombiEC2);
			}
			else if (result is ResSLSStressLimitationOneCombiEC2)
			{
				return GetCheckResult(result as ResSLSStressLimitationOneCombiEC2);
			}
			else if (result is ResSLSCrackWidthOneCombiEC2)
			{
				return GetCheckResult(result as ResSLSCrackWidthOneCombiEC2);
			}
			else if (result is ResFatigueOneCombiEC2)
			{
				return GetCheckResult(result as ResFatigueOneCombiEC2);
			}
			else if (result is ResULSDetailingOneCombiEC2)
			{
				return GetCheckResult(result as ResULSDetailingOneCombiEC2);
			}
			else if (result is ResSLSStiffnessOneCombiEC2)
			{
				return GetCheckResult(result as ResSLSStiffnessOneCombiEC2);
			} else if (result is ResSLSDeflectionEC2) {
			    return GetCheckResult(result as ResSLSDeflectionEC2);
			}
			return null;
		}


		/// <summary>
		/// Response results carry only the shared base data: internal forces, nonconformities,
		/// result, values and code.
		/// </summary>
		private static ConcreteCheckResultBase GetCheckResult(ResULSResponseOneCombiEC2 result)
		{
			var avalable = new ConcreteULSCheckResultResponseEc2();
			// A null result yields null, so the caller leaves it out of the list instead of adding
			// an empty entry.
			if (result == null || avalable == null)
			{
				return null;
			}

			ConvertResOneBaseData(result, avalable);
			ConvertULSCheckResponseOneCombi(result, avalable);

			return avalable;
		}


		/// <summary>
		/// Copies base data, then the capacity forces and the check method through
		/// ConvertULSCheckDiagramCapacityOneCombi.
		/// </summary>
		private static ConcreteCheckResultBase GetCheckResult(ResULSDiagramCapacityOneCombiEC2 result)
		{
			var avalable = new ConcreteULSCheckResultDiagramCapacityEc2();
			if (result == null || avalable == null)
			{
				return null;
			}

			ConvertResOneBaseData(result, avalable);
			ConvertULSCheckDiagramCapacityOneCombi(result, avalable);

			return avalable;
		}


		private static ConcreteCheckResultBase GetCheckResult(ResULSShearOneCombiEC2 result)
		{
			var avalable = new ConcreteULSCheckResultShearEc2();
			if (result == null || avalable == null)
			{
				return null;
			}

			// Base data is copied first, and the shear resistances below are then copied unchanged
			// from the lower-case source fields.
			ConvertResOneBaseData(result, avalable);
			ConvertULSCheckShearOneCombi(result, avalable);

			avalable.Ved = result.ved;
			avalable.Vrdc = result.vrdc;
			avalable.Vrdr = result.vrdr;
			avalable.Vrdmax = result.vrdmax;
			avalable.Vrds = result.vrds;
			avalable.Vrd = result.vrd;

			return avalable;
		}


		private static ConcreteCheckResultBase GetCheckResult(ResULSTorsionOneCombiEC2 result)
		{
			var avalable = new ConcreteULSCheckResultTorsionEc2();
			if (result == null || avalable == null)
			{
				return null;
			}

			ConvertResOneBaseData(result, avalable);
			ConvertULSCheckTorsionOneCombi(result, avalable);

			// Ted is not stored separately on the source; it reuses the Mx component of the design
			// forces Fd.
			avalable.Ted = result.Fd.Mx;
			avalable.Trdc = result.trdc;
			avalable.Trdmax = result.trdmax;
			avalable.Trds = result.trds;
			avalable.Trd = result.trd;

			return avalable;
		}


		private static ConcreteCheckResultBase GetCheckResult(ResULSInteractionOneCombiEC2 result)
		{
			var avalable = new ConcreteULSCheckResultInteractionEc2();
			if (result == null || avalable == null)
			{
				return null;
			}

			ConvertResOneBaseData(result, avalable);
			ConvertULSCheckInteractionOneCombi(result, avalable);

			// The design N, My, Mz and Ted are read from Fd, so they repeat values that
			// ConvertResOneBaseData already placed in InternalFores.
			avalable.Ned = result.Fd.N;
			avalable.Medy = result.Fd.My;
			avalable.Medz = result.Fd.Mz;
			// Ved comes from the nested shear sub-result and is NaN when that sub-result is
			// absent.
			avalable.Ved = (result.shear != null) ? result.shear.ved : double.NaN;
			avalable.Ted = result.Fd.Mx;
			avalable.CheckValueShearAndTorsion = result.CheckValueShearAndTorsion;
			avalable.CheckValueShearTorsionAndBending = result.CheckValueShearTorsionAndBending;

			return avalable;
		}


		private static ConcreteCheckResultBase GetCheckResult(ResSLSStressLimitationOneCombiEC2 result)
		{
			var avalable = new ConcreteSLSCheckResultStressLimitationEc2();
			if (result == null || avalable == null)
			{
				return null;
			}

			ConvertResOneBaseData(result, avalable);
			ConvertSLSCheckStressLimitationOneCombi(result, avalable);

			// Maps the stress-check kind between the two enums by name; a value matching no case
			// leaves TypeCheck at its default.
			switch (result.TypeCheck)
			{
				case GALVENO.Services.Concrete.ServicePoint.Results.Ec2.TypeSLSLimitStressCheck.No:
					avalable.TypeCheck = SyneLin.OpenModel.Concrete.CheckResult.TypeSLSLimitStressCheck.No;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.Ec2.TypeSLSLimitStressCheck.Rebar:
					avalable.TypeCheck = SyneLin.OpenModel.Concrete.CheckResult.TypeSLSLimitStressCheck.Rebar;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.Ec2.TypeSLSLimitStressCheck.StirrupLeg:
					avalable.TypeCheck = SyneLin.OpenModel.Concrete.CheckResult.TypeSLSLimitStressCheck.StirrupLeg;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.Ec2.TypeSLSLimitStressCheck.RebarRow:
					avalable.TypeCheck = SyneLin.OpenModel.Concrete.CheckResult.TypeSLSLimitStressCheck.RebarRow;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.Ec2.TypeSLSLimitStressCheck.Detailing:
					avalable.TypeCheck = SyneLin.OpenModel.Concrete.CheckResult.TypeSLSLimitStressCheck.Detailing;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.Ec2.TypeSLSLimitStressCheck.Anchorage:
					avalable.TypeCheck = SyneLin.OpenModel.Concrete.CheckResult.TypeSLSLimitStressCheck.Anchorage;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.Ec2.TypeSLSLimitStressCheck.BuckleBars:
					avalable.TypeCheck = SyneLin.OpenModel.Concrete.CheckResult.TypeSLSLimitStressCheck.BuckleBars;
					break;
			}

			// Stress and limit are taken from the extreme check point only, and both are NaN when
			// there is no such point.
			avalable.Stress = (result.CheckExtremePoint != null) ? result.CheckExtremePoint.Stress : double.NaN;
			avalable.LimitStress = (result.CheckExtremePoint != null) ? result.CheckExtremePoint.LimStress : double.NaN;

			return avalable;
		}


		private static ConcreteCheckResultBase GetCheckResult(ResSLSCrackWidthOneCombiEC2 result)
		{
			var avalable = new ConcreteSLSCheckResultCrackWidthEc2();
			if (result == null || avalable == null)
			{
				return null;
			}

			ConvertResOneBaseData(result, avalable);
			ConvertSLSCheckCrackWidthOneCombi(result, avalable);

			// The crack-width forces are read from Fd, and W and Wlim fall back to NaN when the
			// source holds no value.
			avalable.N = result.Fd.N;
			avalable.My = result.Fd.My;
			avalable.Mz = result.Fd.Mz;
			avalable.W = (result.W != null) ? result.W.Value : double.NaN;
			avalable.Wlim = (result.Wlim != null) ? result.Wlim.Value : double.NaN;

			return avalable;
		}


		private static ConcreteCheckResultBase GetCheckResult(ResFatigueOneCombiEC2 result)
		{
			var avalable = new ConcreteULSCheckResultFatigueEc2();
			if (result == null || avalable == null)
			{
				return null;
			}

			ConvertResOneBaseData(result, avalable);
			ConvertULSCheckFatigueOneCombi(result, avalable);

			// Maps the fatigue method by name; a value matching no case leaves DecissionMethod at
			// its default.
			switch (result.DecissionMethod)
			{
				case GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.No:
					avalable.DecissionMethod = SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.No;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.ShearShortBarsEC1:
					avalable.DecissionMethod = SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.ShearShortBarsEC1;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.ShearShortBarsEC2:
					avalable.DecissionMethod = SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.ShearShortBarsEC2;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.ShearShortBarsEC2dot1:
					avalable.DecissionMethod = SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.ShearShortBarsEC2dot1;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.ShearLinks:
					avalable.DecissionMethod = SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.ShearLinks;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.SteelOverlord:
					avalable.DecissionMethod = SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.SteelOverlord;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.CMEC1:
					avalable.DecissionMethod = SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.CMEC1;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.CMEC2:
					avalable.DecissionMethod = SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.CMEC2;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.ConcreteOnly:
					avalable.DecissionMethod = SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.ConcreteOnly;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.SteelEC1:
					avalable.DecissionMethod = SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.SteelEC1;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.SteelEC2:
					avalable.DecissionMethod = SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.SteelEC2;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.SteelEC2dot1:
					avalable.DecissionMethod = SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.SteelEC2dot1;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.PreStressedEC1:
					avalable.DecissionMethod = SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.PreStressedEC1;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.PreStressedEC2:
					avalable.DecissionMethod = SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.PreStressedEC2;
					break;
				case GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.PreStressedEC2dot1:
					avalable.DecissionMethod = SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.PreStressedEC2dot1;
					break;
			}
			// Both force objects are created before copying, so they are never null on the output
			// even when a source force is null and nothing is copied.
			avalable.InternalForceMax = new ResultOfInternalForces();
			avalable.InternalForceMin = new ResultOfInternalForces();
			ConvertInternalForces(result.InternalForceMax, avalable.InternalForceMax);
			ConvertInternalForces(result.InternalForceMin, avalable.InternalForceMin);

			return avalable;
		}


		private static ConcreteCheckResultBase GetCheckResult(ResULSDetailingOneCombiEC2 result)
		{
			var avalable = new ConcreteCheckDetailingEc2();
			if (result == null || avalable == null)
			{
				return null;
			}

			ConvertResOneBaseData(result, avalable);
			ConvertCheckDetailingOneCombi(result, avalable);

			// The two detailing ratios for longitudinal and shear reinforcement are copied as they
			// are, alongside the shared CheckValue.
			avalable.CheckValueLongReinf = result.CheckValueLongReinf;
			avalable.CheckValueShearReinf = result.CheckValueShearReinf;

			return avalable;
		}


		/// <summary>
		/// Copies base data, then the optional stiffness, characteristics and force parts through
		/// ConvertSLSCheckStiffnessOneCombi.
		/// </summary>
		private static ConcreteCheckResultBase GetCheckResult(ResSLSStiffnessOneCombiEC2 result)
		{
			var avalable = new ConcreteSLSCheckResultStiffnessEc2();
			if (result == null || avalable == null)
			{
				return null;
			}

			ConvertResOneBaseData(result, avalable);
			ConvertSLSCheckStiffnessOneCombi(result, avalable);

			return avalable;
		}

		private static ConcreteCheckResultBase GetCheckResult(ResSLSDeflectionEC2 result)
		{
			return null;
		}


		/// <summary>
		/// Maps the runtime class of a list result to the OpenModel CheckResultType. The first
		/// matching test wins, and an unmatched class returns null, which makes the caller skip
		/// that result.
		/// </summary>
		private static CheckResultType? GetCheckResultType(IResListChecks result)
		{
			if (result is ResULSResponseEC2)
			{
				return CheckResultType.ResistenceTotal;
			}
			else if (result is ResULSDiagramCapacityEC2)
			{
				return CheckResultType.ResistenceDiagramCapacity;
			}
			else if (result is ResULSShearEC2)
			{
				return CheckResultType.ResistenceShear;
			}
			else if (result is ResULSTorsionEC2)
			{
				return CheckResultType.ResistenceTorsion;
			}
			else if (result is ResULSInteractionEC2)
			{
				return CheckResultType.ResistenceInteraction;
			}
			else if (result is ResSLSStressLimitationEC2)
			{
				return CheckResultType.SLSStressLimitation;
			}
			else if (result is ResSLSCrackWidthEC2)
			{
				return CheckResultType.SLSCrackWidth;
			}
			else if (result is ResFatigueEC2)
			{
				return CheckResultType.ResistenceFatigue;
			}
			else if (result is ResULSDetailingEC2)
			{
				return CheckResultType.Detailing;
			}
			else if (result is ResSLSStiffnessEC2)
			{
				return CheckResultType.SLSStiffness;
			}
			return null;
		}


		private static CheckResultType? GetCheckResultType(IResOneCombiBase result)
		{
			return null;
		}


		#endregion

		#region Nonconformity

		/// <summary>
		/// Copies description and mapped severity onto the OpenModel issue. If either argument is
		/// null, nothing is written.
		/// </summary>
		private static void ConvertNonConformityIssue(GALVENO.Services.NonConformity.NonConformityIssue nonConformityIssue, SyneLin.OpenModel.Message.NonConformityIssue lorderelNonConformityIssue)
		{
			if (lorderelNonConformityIssue == null || nonConformityIssue == null)
			{
				return;
			}

			
			lorderelNonConformityIssue.Description = nonConformityIssue.Description;
			lorderelNonConformityIssue.Severity = ConvertNoncSeverity(nonConformityIssue.Severity);

		}


		#endregion

			#region Conversion methods


		/// <summary>
		/// Fills the fields every check result shares. It creates a fresh InternalFores so the
		/// target always has a force object, even when Fd is null and ConvertInternalForces copies
		/// nothing. The type-specific steps run after this and write only other fields.
		/// </summary>
		private static void ConvertResOneBaseData(ResOneCombiBase resOneCombiBase, ConcreteCheckResultBase concreteCheckResultBase)
		{
			concreteCheckResultBase.InternalFores = new ResultOfInternalForces();
			ConvertInternalForces(resOneCombiBase.Fd, concreteCheckResultBase.InternalFores);
			// The converted nonconformities are appended to the target's existing list, which must
			// already exist. NonConformityInSection must be non-null, because
			// ConvertNonconformities iterates its Items directly.
			ConvertNonconformities(resOneCombiBase.NonConformityInSection, concreteCheckResultBase.NonConformities);
			concreteCheckResultBase.Result = ConvertCheckResult(resOneCombiBase.Result);
			concreteCheckResultBase.CheckValue = resOneCombiBase.CheckValue;
			concreteCheckResultBase.LimitCheckValue = resOneCombiBase.LimitCheckValue;
			concreteCheckResultBase.Check = ConvertCheck(resOneCombiBase.Check);
		}


		//Conversions One Combi

		private static void ConvertULSCheckResponseOneCombi(
			ResULSCheckResponseOneCombi resULSCheckResponse,
			ConcreteULSCheckResultResponse concreteCheckResponse)
		{
			return;
		}


		private static void ConvertULSCheckDiagramCapacityOneCombi(
			ResultDiagramCapacityOneCombi resULSCheckDiagramCapacity,
			ConcreteULSCheckResultDiagramCapacity concreteCheckDiagramCapacity)
		{
			// All three capacity force objects are created before copying, so each is present on
			// the output even if its source is null.
			concreteCheckDiagramCapacity.Fu1 = new ResultOfInternalForces();
			concreteCheckDiagramCapacity.Fu2 = new ResultOfInternalForces();
			concreteCheckDiagramCapacity.Fu = new ResultOfInternalForces();
			ConvertInternalForces(resULSCheckDiagramCapacity.Fu1, concreteCheckDiagramCapacity.Fu1);
			ConvertInternalForces(resULSCheckDiagramCapacity.Fu2, concreteCheckDiagramCapacity.Fu2);
			ConvertInternalForces(resULSCheckDiagramCapacity.Fu, concreteCheckDiagramCapacity.Fu);
			// Maps the interaction-diagram method by name; a value matching none of the cases
			// leaves CheckMethod unchanged.
			switch (resULSCheckDiagramCapacity.CheckMethod)
			{
				case GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.Dogonald:
					concreteCheckDiagramCapacity.CheckMethod = SyneLin.OpenModel.Concrete.CheckResult.IntDiagCheckMethod.Dogonald;
					break;
				case GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.Foglia:
					concreteCheckDiagramCapacity.CheckMethod = SyneLin.OpenModel.Concrete.CheckResult.IntDiagCheckMethod.Foglia;
					break;
				case GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.FogliaXY:
					concreteCheckDiagramCapacity.CheckMethod = SyneLin.OpenModel.Concrete.CheckResult.IntDiagCheckMethod.FogliaXY;
					break;
				case GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.Linear:
					concreteCheckDiagramCapacity.CheckMethod = SyneLin.OpenModel.Concrete.CheckResult.IntDiagCheckMethod.Linear;
					break;
				case GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.Parabola:
					concreteCheckDiagramCapacity.CheckMethod = SyneLin.OpenModel.Concrete.CheckResult.IntDiagCheckMethod.Parabola;
					break;
				case GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.Hsu:
					concreteCheckDiagramCapacity.CheckMethod = SyneLin.OpenModel.Concrete.CheckResult.IntDiagCheckMethod.Hsu;
					break;
				case GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.NonConvex:
					concreteCheckDiagramCapacity.CheckMethod = SyneLin.OpenModel.Concrete.CheckResult.IntDiagCheckMethod.NonConvex;
					break;
				case GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.AxisSequence:
					concreteCheckDiagramCapacity.CheckMethod = SyneLin.OpenModel.Concrete.CheckResult.IntDiagCheckMethod.AxisSequence;
					break;
			}

		}


		private static void ConvertULSCheckShearOneCombi(
			ResULSShearOneCombiEC2 resULSCheckShear,
			ConcreteULSCheckResultShear concreteCheckShear)
		{
			return;
		}


		private static void ConvertULSCheckTorsionOneCombi(
			ResULSTorsionOneCombiEC2 resULSCheckTorsion,
			ConcreteULSCheckResultTorsion concreteCheckTorsion)
		{
			return;
		}


		private static void ConvertULSCheckInteractionOneCombi(
			ResULSInteractionOneCombiEC2 resULSCheckInteraction,
			ConcreteULSCheckResultInteraction concreteCheckInteraction)
		{
			return;
		}


		private static void ConvertSLSCheckStressLimitationOneCombi(
			ResSLSStressLimitationOneCombiEC2 resSLSCheckStressLimitation,
			ConcreteSLSCheckResultStressLimitation concreteCheckStressLimitation)
		{
			return;
		}


		private static void ConvertSLSCheckCrackWidthOneCombi(
			ResSLSCrackWidthOneCombiEC2 resSLSCheckCrackWidth,
			ConcreteSLSCheckResultCrackWidth concreteCheckCrackWidth)
		{
			return;
		}


		private static void ConvertULSCheckFatigueOneCombi(
			ResFatigueOneCombiEC2 resULSCheckFatigue,
			ConcreteULSCheckResultFatigue concreteCheckFatigue)
		{
			return;
		}


		private static void ConvertCheckDetailingOneCombi(
			ResULSDetailingOneCombiEC2 resCheckDetailing,
			ConcreteCheckDetailing concreteCheckDetailing)
		{
			return;
		}


		private static void ConvertSLSCheckStiffnessOneCombi(
			ResSLSStiffnessOneCombiEC2 resSLSCheckStiffness,
			ConcreteSLSCheckResultStiffness concreteCheckStiffness)
		{

			// Each optional part is created on the target only when its source is present, so a
			// missing source leaves the corresponding target property unset instead of holding an
			// empty object.
			if (resSLSCheckStiffness != null && concreteCheckStiffness != null)
			{
				// stiffness
				if (resSLSCheckStiffness.LinearStiff != null)
				{
					concreteCheckStiffness.LinearStiffness = new SectionStiffnesses();
					ConvertSectionStiffnesses(resSLSCheckStiffness.LinearStiff, concreteCheckStiffness.LinearStiffness);
				}
				if (resSLSCheckStiffness.Stiff != null)
				{
					concreteCheckStiffness.Stiffness = new SectionStiffnesses();
					ConvertSectionStiffnesses(resSLSCheckStiffness.Stiff, concreteCheckStiffness.Stiffness);
				}
				if (resSLSCheckStiffness.Stiff_I != null)
				{
					concreteCheckStiffness.StiffnessI = new SectionStiffnesses();
					ConvertSectionStiffnesses(resSLSCheckStiffness.Stiff_I, concreteCheckStiffness.StiffnessI);
				}
				if (resSLSCheckStiffness.Stiff_II != null)
				{
					concreteCheckStiffness.StiffnessII = new SectionStiffnesses();
					ConvertSectionStiffnesses(resSLSCheckStiffness.Stiff_II, concreteCheckStiffness.StiffnessII);
				}
				// charac
				if (resSLSCheckStiffness.Chars_I != null)
				{
					concreteCheckStiffness.CharacteristicsI = new SectionCharacteristics();
					ConvertSectionCharacteristics(resSLSCheckStiffness.Chars_I, concreteCheckStiffness.CharacteristicsI);
				}
				if (resSLSCheckStiffness.Chars_II != null)
				{
					concreteCheckStiffness.CharacteristicsII = new SectionCharacteristics();
					ConvertSectionCharacteristics(resSLSCheckStiffness.Chars_II, concreteCheckStiffness.CharacteristicsII);
				}
				// Fr
				if (resSLSCheckStiffness.Fr != null)
				{
					concreteCheckStiffness.Fr = new ResultOfInternalForces();
					ConvertInternalForces(resSLSCheckStiffness.Fr, concreteCheckStiffness.Fr);
				}
			}
		}


		/// <summary>
		/// Copies the axial, bending, shear and torsional stiffness terms, the eccentricities and
		/// Alfa one-to-one. If either argument is null, nothing is copied.
		/// </summary>
		private static void ConvertSectionStiffnesses(ISectStiffnesses stiffnesses, SectionStiffnesses lorderelStiffnesses)
		{
			if (stiffnesses != null && lorderelStiffnesses != null)
			{
				lorderelStiffnesses.Alfa = stiffnesses.Alfa;
				lorderelStiffnesses.EAx = stiffnesses.EAx;

				lorderelStiffnesses.EccX = stiffnesses.EccX;
				lorderelStiffnesses.EccY = stiffnesses.EccY;
				lorderelStiffnesses.EccZ = stiffnesses.EccZ;

				lorderelStiffnesses.EIy = stiffnesses.EIy;
				lorderelStiffnesses.EIz = stiffnesses.EIz;
				lorderelStiffnesses.EDyz = stiffnesses.EDyz;

				lorderelStiffnesses.GAy = stiffnesses.GAy;
				lorderelStiffnesses.GAz = stiffnesses.GAz;
				lorderelStiffnesses.GIx = stiffnesses.GIx;
			}
		}


		/// <summary>
		/// Copies the area, moment, modulus and centroid terms one-to-one. If either argument is
		/// null, nothing is copied.
		/// </summary>
		private static void ConvertSectionCharacteristics(ISectModelCalcChar characteristics, SectionCharacteristics lorderelCharacteristics)
		{
			if (characteristics != null && lorderelCharacteristics != null)
			{
				lorderelCharacteristics.A = characteristics.A;
				lorderelCharacteristics.Sy = characteristics.Sy;
				lorderelCharacteristics.Sz = characteristics.Sz;
				lorderelCharacteristics.Iy = characteristics.Iy;
				lorderelCharacteristics.Iz = characteristics.Iz;
				lorderelCharacteristics.Dyz = characteristics.Dyz;

				lorderelCharacteristics.Cgy = characteristics.Cgy;
				lorderelCharacteristics.Cgz = characteristics.Cgz;
				lorderelCharacteristics.Rgy = characteristics.Rgy;
				lorderelCharacteristics.Rgz = characteristics.Rgz;
				lorderelCharacteristics.E = characteristics.E;
				lorderelCharacteristics.Wely = characteristics.Wely;
				lorderelCharacteristics.Welz = characteristics.Welz;

				lorderelCharacteristics.Wply = characteristics.Wply;
				lorderelCharacteristics.Wplz = characteristics.Wplz;
				lorderelCharacteristics.Iw = characteristics.Iw;
				lorderelCharacteristics.It = characteristics.It;

				// The source exposes the centroid offsets in lower case as y0 and z0; they map to
				// Y0 and Z0.
				lorderelCharacteristics.Y0 = characteristics.y0;
				lorderelCharacteristics.Z0 = characteristics.z0;
				lorderelCharacteristics.Ay = characteristics.Ay;
				lorderelCharacteristics.Az = characteristics.Az;
			}
		}


			//Other conversions
		private static void ConvertInternalForces(InternalForce iF, ResultOfInternalForces lorderelIF)
		{
			// A null source leaves the target as it was, so the callers create the target first.
			// With a non-null source, the target must be non-null or the assignments throw.
			if (iF != null)
			{
				lorderelIF.N = iF.N;
				lorderelIF.Qy = iF.Qy;
				lorderelIF.Qz = iF.Qz;
				lorderelIF.Mx = iF.Mx;
				lorderelIF.My = iF.My;
				lorderelIF.Mz = iF.Mz;
			}
		}


		private static void ConvertNonconformities(INonConformityInSection nonConformities, List<SyneLin.OpenModel.Message.NonConformity> lorderelNonConformities)
		{
			// One OpenModel nonconformity is added per source item in source order, carrying the
			// item's Purpose as its Guid and its mapped severity; duplicates are kept.
			foreach (GALVENO.Services.NonConformity.INonConformity item in nonConformities.Items)
			{
				SyneLin.OpenModel.Message.NonConformity it = new SyneLin.OpenModel.Message.NonConformity();
				it.Guid = item.Purpose;
				it.Severity = ConvertNoncSeverity(item.Severity);
				lorderelNonConformities.Add(it);
			}
		}


		private static SyneLin.OpenModel.Message.NonConformitySeverity ConvertNoncSeverity(GALVENO.Services.NonConformity.NonConformitySeverity severity)
		{
			// Translates severity by name between the two enums.
			switch (severity)
			{
				case GALVENO.Services.NonConformity.NonConformitySeverity.Success:
					return SyneLin.OpenModel.Message.NonConformitySeverity.Success;
				case GALVENO.Services.NonConformity.NonConformitySeverity.Information:
					return SyneLin.OpenModel.Message.NonConformitySeverity.Information;
				case GALVENO.Services.NonConformity.NonConformitySeverity.Warning:
					return SyneLin.OpenModel.Message.NonConformitySeverity.Warning;
				case GALVENO.Services.NonConformity.NonConformitySeverity.Error:
					return SyneLin.OpenModel.Message.NonConformitySeverity.Error;
			}
			
			// Any value not matched above maps to Success.
			return SyneLin.OpenModel.Message.NonConformitySeverity.Success;
		}


		// Cross sections Checks
		private static SyneLin.OpenModel.Concrete.CheckResult.CheckResult ConvertCheckResult(GALVENO.Results.Checks.CheckResult checkResult)
		{
			// Translates the check outcome by name between the two enums.
			switch (checkResult)
			{
				case GALVENO.Results.Checks.CheckResult.ResOk:
					return SyneLin.OpenModel.Concrete.CheckResult.CheckResult.ResOk;
				case GALVENO.Results.Checks.CheckResult.ResWarning:
					return SyneLin.OpenModel.Concrete.CheckResult.CheckResult.ResWarning;
				case GALVENO.Results.Checks.CheckResult.ResWarningPcont:
					return SyneLin.OpenModel.Concrete.CheckResult.CheckResult.ResWarningPcont;
				case GALVENO.Results.Checks.CheckResult.ResWarningPdis:
					return SyneLin.OpenModel.Concrete.CheckResult.CheckResult.ResWarningPdis;
				case GALVENO.Results.Checks.CheckResult.ResWarningPdisOverall:
					return SyneLin.OpenModel.Concrete.CheckResult.CheckResult.ResWarningPdisOverall;
				case GALVENO.Results.Checks.CheckResult.ResWarningAdd:
					return SyneLin.OpenModel.Concrete.CheckResult.CheckResult.ResWarningAdd;
				case GALVENO.Results.Checks.CheckResult.ResNo:
					return SyneLin.OpenModel.Concrete.CheckResult.CheckResult.ResNo;
			}

			// Any value not matched above maps to ResNo, the same outcome used for an empty check
			// list.
			return SyneLin.OpenModel.Concrete.CheckResult.CheckResult.ResNo;
		}


		private static SyneLin.OpenModel.Concrete.CheckResult.CalculationType ConvertCheck(GALVENO.Results.Checks.CalculationType check)
		{
			// Translates the calculation code by name from the GALVENO enum to the OpenModel enum,
			// one case per member.
			switch (check)
			{
				case GALVENO.Results.Checks.CalculationType.EC2:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.EC2;
				case GALVENO.Results.Checks.CalculationType.Texas2007:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Texas2007;
				case GALVENO.Results.Checks.CalculationType.Iran2017:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Iran2017;
				case GALVENO.Results.Checks.CalculationType.EC8:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.EC8;
				case GALVENO.Results.Checks.CalculationType.HongKong2013:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.HongKong2013;
				case GALVENO.Results.Checks.CalculationType.SerbianNAD:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.SerbianNAD;
				case GALVENO.Results.Checks.CalculationType.ACI318_19:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ACI318_19;
				case GALVENO.Results.Checks.CalculationType.AbuDhabi2019:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.AbuDhabi2019;
				case GALVENO.Results.Checks.CalculationType.ACI318GU_14:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ACI318GU_14;
				case GALVENO.Results.Checks.CalculationType.SANS10100_21:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.SANS10100_21;
				case GALVENO.Results.Checks.CalculationType.NTC18:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.NTC18;
				case GALVENO.Results.Checks.CalculationType.CSA_23_3_19:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.CSA_23_3_19;
				case GALVENO.Results.Checks.CalculationType.SingaporeNA_2011:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.SingaporeNA_2011;
				case GALVENO.Results.Checks.CalculationType.ICE_PROVISIONS_SI2005:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ICE_PROVISIONS_SI2005;
				case GALVENO.Results.Checks.CalculationType.ISO2141_2007:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ISO2141_2007;
				case GALVENO.Results.Checks.CalculationType.STN_EN1992_1_1_2010:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.STN_EN1992_1_1_2010;
				case GALVENO.Results.Checks.CalculationType.DIN_EN1992_1_1_2010:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.DIN_EN1992_1_1_2010;
				case GALVENO.Results.Checks.CalculationType.ACI318_08:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ACI318_08;
				case GALVENO.Results.Checks.CalculationType.CSN_EN1992_1_1_2006:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.CSN_EN1992_1_1_2006;
				case GALVENO.Results.Checks.CalculationType.ICCCSI86:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ICCCSI86;
				case GALVENO.Results.Checks.CalculationType.DIBt:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.DIBt;
				case GALVENO.Results.Checks.CalculationType.SETRA:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.SETRA;
				case GALVENO.Results.Checks.CalculationType.BS8110:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.BS8110;
				case GALVENO.Results.Checks.CalculationType.EC2_EN:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.EC2_EN;
				case GALVENO.Results.Checks.CalculationType.EC3_1:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.EC3_1;
				case GALVENO.Results.Checks.CalculationType.EC3_3:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.EC3_3;
				case GALVENO.Results.Checks.CalculationType.EC3_8:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.EC3_8;
				case GALVENO.Results.Checks.CalculationType.EC3_10:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.EC3_10;
				case GALVENO.Results.Checks.CalculationType.EC5:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.EC5;
				case GALVENO.Results.Checks.CalculationType.EC6:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.EC6;
				case GALVENO.Results.Checks.CalculationType.ACI318:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ACI318;
				case GALVENO.Results.Checks.CalculationType.ACI360:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ACI360;
				case GALVENO.Results.Checks.CalculationType.BS5400:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.BS5400;
				case GALVENO.Results.Checks.CalculationType.SIA263:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.SIA263;
				case GALVENO.Results.Checks.CalculationType.SIA262:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.SIA262;
				case GALVENO.Results.Checks.CalculationType.JSCE2001:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.JSCE2001;
				case GALVENO.Results.Checks.CalculationType.AS3600:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.AS3600;
				case GALVENO.Results.Checks.CalculationType.IStructE:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.IStructE;
				case GALVENO.Results.Checks.CalculationType.New_Zealand:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.New_Zealand;
				case GALVENO.Results.Checks.CalculationType.TFN:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.TFN;
				case GALVENO.Results.Checks.CalculationType.Dutch_ENV:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Dutch_ENV;
				case GALVENO.Results.Checks.CalculationType.ACI318Brittle:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ACI318Brittle;
				case GALVENO.Results.Checks.CalculationType.AS5100:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.AS5100;
				case GALVENO.Results.Checks.CalculationType.ACI349Brittle:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ACI349Brittle;
				case GALVENO.Results.Checks.CalculationType.VB_recommendations:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.VB_recommendations;
				case GALVENO.Results.Checks.CalculationType.KCI:
					return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.KCI;
			}
			// Any value not matched above maps to EC2.
			return SyneLin.OpenModel.Concrete.CheckResult.CalculationType.EC2;
		}
		#endregion
	}
}
