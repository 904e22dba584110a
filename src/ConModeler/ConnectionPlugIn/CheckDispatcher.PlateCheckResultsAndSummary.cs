/*
 * Fills per-plate check records with material strengths and code-specific safety factors, tracks
 * the governing load case for each plate, groups plates by equal material data, and rebuilds the
 * connection summary list. SetPlateCheckResDataCommonProperties runs once per plate before
 * SetPlateCheckResData is called once per load case, so the material values exist before strains
 * are compared. SetCheckResultSummary clears checkData.Summary and refills it in a fixed order:
 * timber pre-check, analysis, plates, deformation, then the fire or general branch. Inside each
 * summary builder, Id takes a running counter before it is incremented and the dictionary key
 * takes it after, so the first entry gets Id 0 and key 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using AnalysisModelCreator;
using AnalysisModelCreatorConnection;
using AnalysisModelCreatorConnection.Calculation;
using CI;
using CI.Common;
using CI.ConnectionCheck.DataProcessing;
using CI.Diagnostics;
using static CI.Extension;
using CI.Extension.ConnectionModelUtilities;
using CI.Library;
using CI.Library.Basics;
using CI.Library.Geometry;
using CI.Library.StructModel;
using GALVENO.Results;
using GALVENO.Services;
using GALVENO.Services.DoubleRebarOutShear;
using GALVENO.Services.DoubleRebarRightAngled;
using GALVENO.Services.RectangledHaunchedBeam;
using GALVENO.Services.Setup.Steel.Json;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Section;
using GALVENO.StructModel.Libraries.Section.SteelSection;
using ConModeler.Properties;
using SyneLin.Connections.Model;
using SyneLin.Connections.Services.ResultsFromOpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck;
using PrideZa.Diagnostics;
using K2Solver;

namespace ConModeler.ConnectionPlugIn
{
	public partial class CheckDispatcher
	{
		/// <summary>
		/// Sets the fields shared by every design code first, then lets the code-specific helpers
		/// and the analysis type override some of them.
		/// </summary>
		private void SetPlateCheckResDataCommonProperties(IPlate plateData, IConnectionSetup connectionSetup, PlateCheckResData plateCheckResData)
		{
			plateCheckResData.LimitPlasticStrain = connectionSetup.LimitPlasticStrain;
			plateCheckResData.Id = plateData.UniqueId;
			plateCheckResData.Thickness = plateData.Thickness;
			plateCheckResData.MaterialName = plateData.Material.Name;
			// The design code is chosen by the runtime type of SteelSetup, and an unrecognised
			// setup throws NotImplementedException here.
			double materialSafetyFactor = GetMaterialSafetyFactor(connectionSetup, plateData);
			double designYieldStrength = CodeBridge.GetDesignYieldStrength((IMatSteel)plateData.Material, plateData.Thickness);
			plateCheckResData.MaterialSafetyFactor = materialSafetyFactor;
			// This reads MaterialFyWithoutReduction, which this method never sets, so the caller
			// must fill it before this call.
			plateCheckResData.MaterialFy = plateCheckResData.MaterialFyWithoutReduction;
			plateCheckResData.MaterialDesignFy = designYieldStrength;
			// The capacity-design yield strength starts equal to the design value, and the HKG
			// helper later replaces it with NaN.
			plateCheckResData.MaterialFyForCapacityDesign = designYieldStrength;
			plateCheckResData.MaterialModulusOfElasticity = plateData.Material.E;
			if (connectionSetup.SteelSetup is GALVENO.Services.Setup.Steel.RUS.ISteelSetupRUS steelSetupRUS)
			{
				// The cast to IMatSteelRUS throws InvalidCastException if a Russian setup is
				// paired with a material of another type.
				ModifyPlateCheckResDataPropertiesForSNIP(plateCheckResData, steelSetupRUS, (GALVENO.StructModel.Libraries.Material.RUS.IMatSteelRUS)plateData.Material);
			}
			else
			{
				GALVENO.Services.Setup.Steel.HKG.ISteelSetupHKG steelSetupHKG = connectionSetup.SteelSetup as GALVENO.Services.Setup.Steel.HKG.ISteelSetupHKG;
				if (steelSetupHKG != null)
				{
					ModifyPlateCheckResDataPropertiesForHKG(plateCheckResData, steelSetupHKG);
				}
			}
			// The fire and horizontal-tying branches exclude each other, and each one only adds
			// factors on top of the values set above.
			if (AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eFireResistance)
			{
				plateCheckResData.IsAnalysisTypeFIR = true;
				if (connectionSetup.SteelSetup is GALVENO.Services.Setup.Steel.ECEN.ISteelSetupECEN steelSetupECEN)
				{
					plateCheckResData.GammaMfi = steelSetupECEN.GammaMfi;
				}
				else if (connectionSetup.SteelSetup is GALVENO.Services.Setup.Steel.HKG.ISteelSetupHKG || connectionSetup.SteelSetup is GALVENO.Services.Setup.Steel.CHN.ISteelSetupCHN)
				{
					// Under fire analysis, HKG and CHN setups get a fixed factor of 1.0, ECEN
					// takes GammaMfi from its setup, and every other code leaves the field
					// untouched.
					plateCheckResData.MaterialSafetyFactorForFire = 1.0;
				}
			}
			else if (AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eHorizontalTying)
			{
				plateCheckResData.IsAnalysisTypeHT = true;
				if (connectionSetup.SteelSetup is GALVENO.Services.Setup.Steel.ECEN.ISteelSetupECEN steelSetupECEN2)
				{
					plateCheckResData.MaterialSafetyFactorHT = steelSetupECEN2.GammaMu;
					// This overwrites the design yield set above with ultimate strength over
					// GammaMu; for example Fu 360 with GammaMu 1.1 gives 327.27.
					plateCheckResData.MaterialDesignFy = plateCheckResData.MaterialFuWithoutReduction / steelSetupECEN2.GammaMu;
				}
			}
		}

		private static void ModifyPlateCheckResDataPropertiesForSNIP(PlateCheckResData plateCheckResData, GALVENO.Services.Setup.Steel.RUS.ISteelSetupRUS steelSetupRUS, GALVENO.StructModel.Libraries.Material.RUS.IMatSteelRUS materialRUS)
		{
			plateCheckResData.MaterialServiceFactorGammaC_RUS = steelSetupRUS.GammaC;
			plateCheckResData.MaterialSafetyFactorGammaM_RUS = materialRUS.GammaM;
			// The reduced value is Fy over GammaM, for example 245 / 1.025 = 239.02.
			plateCheckResData.MaterialFyReducedByGammaM_RUS = plateCheckResData.MaterialFyWithoutReduction / materialRUS.GammaM;
		}

		private static void ModifyPlateCheckResDataPropertiesForHKG(PlateCheckResData plateCheckResData, GALVENO.Services.Setup.Steel.HKG.ISteelSetupHKG steelSetupHKG)
		{
			plateCheckResData.MaterialSafetyFactorGammaM1_HKG = steelSetupHKG.GammaM1;
			plateCheckResData.MaterialSafetyFactorGammaM2_HKG = steelSetupHKG.GammaM2;
			// NaN marks the capacity-design strength as not applicable for this code, and it
			// reaches MaterialFyFEM for dissipative AISC items only.
			plateCheckResData.MaterialFyForCapacityDesign = double.NaN;
		}

		/// <summary>
		/// The type tests run in sequence and the first match wins; RUS, CHN and HKG return NaN
		/// because their factors are stored elsewhere, and any other setup throws.
		/// </summary>
		private double GetMaterialSafetyFactor(IConnectionSetup connectionSetup, IPlate plateData)
		{
			if (connectionSetup.SteelSetup is GALVENO.Services.Setup.Steel.ECEN.ISteelSetupECEN steelSetupECEN)
			{
				return steelSetupECEN.GammaM0;
			}
			if (connectionSetup.SteelSetup is GALVENO.Services.Setup.Steel.American.ISteelSetupAISC steelSetupAISC)
			{
				// AISC depends on the instance field connectionWsData: an LRFD subcode returns the
				// phi factor, ASD returns omega, and any other subcode gives NaN.
				if (connectionWsData.HeaderData.GetAISCData().DesignSubcode.IsLRFD())
				{
					return steelSetupAISC.MaterialFy_Phi;
				}
				if (connectionWsData.HeaderData.GetAISCData().DesignSubcode.IsASD())
				{
					return steelSetupAISC.MaterialFy_Omega;
				}
				return double.NaN;
			}
			if (connectionSetup.SteelSetup is GALVENO.Services.Setup.Steel.IND.ISteelSetupIND steelSetupIND)
			{
				return steelSetupIND.GammaM0;
			}
			if (connectionSetup.SteelSetup is GALVENO.Services.Setup.Steel.AUS.ISteelSetupAUS steelSetupAUS)
			{
				return steelSetupAUS.Structural_Fi;
			}
			if (connectionSetup.SteelSetup is GALVENO.Services.Setup.Steel.Canada.ISteelSetupCanada steelSetupCanada)
			{
				return steelSetupCanada.Structural_Fi;
			}
			if (connectionSetup.SteelSetup is GALVENO.Services.Setup.Steel.RUS.ISteelSetupRUS)
			{
				return double.NaN;
			}
			if (connectionSetup.SteelSetup is GALVENO.Services.Setup.Steel.CHN.ISteelSetupCHN)
			{
				return double.NaN;
			}
			if (connectionSetup.SteelSetup is GALVENO.Services.Setup.Steel.HKG.ISteelSetupHKG)
			{
				return double.NaN;
			}
			throw new NotImplementedException();
		}

		/// <summary>
		/// The flange thickness is used only under EuroCode_AUS and only when it exceeds 0.0001, so
		/// a zero or unset flange value falls back to the plate thickness.
		/// </summary>
		private double MaterialThickness(double thickness, double flangeThickness)
		{
			if (DesignCode == CodeType.EuroCode_AUS && flangeThickness > 0.0001)
			{
				return flangeThickness;
			}
			return thickness;
		}

		/// <summary>
		/// Called per load case, it keeps the case with the largest plastic strain; because the
		/// comparison is strict, a later case with equal non-zero strain does not replace the
		/// stored one.
		/// </summary>
		private void SetPlateCheckResData(string loadCaseName, int loadCaseId, double maxStrain, double maxStress, PlateCheckResData plateCheckResData, double limitStrain)
		{
			if (plateCheckResData.MaxStrain < maxStrain)
			{
				plateCheckResData.MaxStrain = maxStrain;
				plateCheckResData.MaxStress = maxStress;
				plateCheckResData.LoadCase = loadCaseName;
				plateCheckResData.LoadCaseId = loadCaseId;
				plateCheckResData.CheckStatus = true;
				// The strain status is re-evaluated only when a new maximum is stored, so it
				// always reflects the stored governing case.
				if (plateCheckResData.MaxStrain > limitStrain)
				{
					plateCheckResData.CheckStatus = false;
				}
			}
			else if (plateCheckResData.MaxStrain.IsEqual(0.0, 1E-10) && maxStrain.IsEqual(0.0, 1E-10) && plateCheckResData.MaxStress <= maxStress)
			{
				plateCheckResData.MaxStrain = maxStrain;
				plateCheckResData.MaxStress = maxStress;
				plateCheckResData.LoadCase = loadCaseName;
				plateCheckResData.LoadCaseId = loadCaseId;
				plateCheckResData.CheckStatus = true;
			}
			// This is recomputed on every call from the stored maxima: the status fails only when
			// stress reaches 99.9% of MaterialFy and strain is at least 0.0001; for example, Fy
			// 235 gives a threshold of 234.765.
			double num = plateCheckResData.MaterialFy * 0.999;
			plateCheckResData.LimitCheckStatus = !(plateCheckResData.MaxStress >= num) || !(plateCheckResData.MaxStrain >= 0.0001);
		}

		/// <summary>
		/// Builds one info record per distinct material record; plates whose info equals an
		/// existing entry adopt that entry's name instead of adding a new one.
		/// </summary>
		public void SetCheckResultsStrainInfo(Dictionary<int, PlateCheckResData> plateCheckDatas, Dictionary<int, PlateCheckResDataInfo> plateCheckInfoDatas, double limitPlasticStrain)
		{
			// The suffix counter is shared across the whole call, so successive renamed plates get
			// " - 1", " - 2" and so on, even if they have different base names.
			int num = 1;
			foreach (KeyValuePair<int, PlateCheckResData> plateCheckData in plateCheckDatas)
			{
				PlateCheckResDataInfo plateCheckResDataInfo = new PlateCheckResDataInfo();
				plateCheckResDataInfo.OriginName = plateCheckData.Value.MaterialName;
				plateCheckResDataInfo.Name = plateCheckData.Value.MaterialName;
				plateCheckResDataInfo.MaterialFy = plateCheckData.Value.MaterialFy;
				plateCheckResDataInfo.MaterialFu = plateCheckData.Value.MaterialFuWithoutReduction;
				plateCheckResDataInfo.LimitPlasticStrain = limitPlasticStrain;
				plateCheckResDataInfo.Gammaov = plateCheckData.Value.OverstrengthFactor;
				plateCheckResDataInfo.Gammash = plateCheckData.Value.StrainHardeningFactor;
				plateCheckResDataInfo.Cf = plateCheckData.Value.Cf;
				// Only AISC setups fill the resistance factor and the FEM yield strength;
				// dissipative items use the capacity-design value, and the others use the design
				// value.
				if (connectionSetup.SteelSetup is GALVENO.Services.Setup.Steel.American.ISteelSetupAISC)
				{
					plateCheckResDataInfo.ResSafetyFactor = plateCheckData.Value.MaterialSafetyFactor;
					if (plateCheckData.Value.IsDissipativeItem)
					{
						plateCheckResDataInfo.MaterialFyFEM = plateCheckData.Value.MaterialFyForCapacityDesign;
					}
					else
					{
						plateCheckResDataInfo.MaterialFyFEM = plateCheckData.Value.MaterialDesignFy;
					}
				}
				if (connectionSetup.SteelSetup is GALVENO.Services.Setup.Steel.RUS.ISteelSetupRUS)
				{
					plateCheckResDataInfo.MaterialFyReducedByGammaM_RUS = plateCheckData.Value.MaterialFyReducedByGammaM_RUS;
				}
				// On an empty target dictionary the first plate is added without any name check.
				if (plateCheckInfoDatas.Any())
				{
					if (!Contains(plateCheckInfoDatas, plateCheckResDataInfo))
					{
						// A new, unequal record whose name is already taken gets a suffix; for
						// example a second, different "S235" plate becomes "S235 - 1".
						if (plateCheckInfoDatas.Any((KeyValuePair<int, PlateCheckResDataInfo> p) => p.Value.Name.Equals(plateCheckData.Value.MaterialName)))
						{
							// This renames the plate result itself as well, so later readers of
							// the plate data see the suffixed name.
							plateCheckData.Value.MaterialName += string.Format(" - {0}", num++);
						}
						plateCheckResDataInfo.Name = plateCheckData.Value.MaterialName;
						// Dictionary.Add throws if plateCheckInfoDatas already holds this plate's
						// key.
						plateCheckInfoDatas.Add(plateCheckData.Key, plateCheckResDataInfo);
					}
					else
					{
						// First uses the same Equals test as Contains, so a match is guaranteed to
						// exist here.
						plateCheckData.Value.MaterialName = plateCheckInfoDatas.First((KeyValuePair<int, PlateCheckResDataInfo> p) => p.Value.Equals(plateCheckResDataInfo)).Value.Name;
					}
				}
				else
				{
					plateCheckInfoDatas.Add(plateCheckData.Key, plateCheckResDataInfo);
				}
			}
		}

		/// <summary>
		/// A linear scan that uses PlateCheckResDataInfo.Equals, so whatever fields that Equals
		/// compares decide which plates share a material entry.
		/// </summary>
		private bool Contains(Dictionary<int, PlateCheckResDataInfo> plateCheckInfoDatas, PlateCheckResDataInfo plateCheckResDataInfo)
		{
			foreach (KeyValuePair<int, PlateCheckResDataInfo> plateCheckInfoData in plateCheckInfoDatas)
			{
				if (plateCheckInfoData.Value.Equals(plateCheckResDataInfo))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The reaction files are opened, read into vecr and closed in that order; the same
		/// SolverK2Files instance carries the open state between the three calls.
		/// </summary>
		public static void ReactionResultant(IAnalysisModel analysisModel, ref float[] vecr)
		{
			SolverK2Files solverK2Files = new SolverK2Files();
			solverK2Files.OpenReactionFiles(analysisModel);
			solverK2Files.AllReactions(ref vecr, analysisModel);
			solverK2Files.CloseReactionFiles();
		}

		/// <summary>
		/// Any timber-bolt failure returns early, so the summary then contains only that single
		/// failing entry.
		/// </summary>
		public static void SetCheckResultSummary(CheckResultsData checkData, IConnectionSetup connectionSetup, ConnectionHeaderData connectionHeaderData, SyneLin.Connections.Model.IConnectionModel connectionModel, IAnalysisModel analysisModel)
		{
			int num = 0;
			checkData.Summary.Clear();
			if (checkData.BoltCheckResDataTimbers.Any())
			{
				double num2 = 0.0;
				foreach (BoltCheckResDataTimber value in checkData.BoltCheckResDataTimbers.Values)
				{
					// Tension and the largest shear are both rounded to 0.1 before comparison, and
					// DefaultIfEmpty makes an empty shear list count as 0; for example, tension
					// 2.04 against shear 1.96 rounds to 2.0 on both sides and passes.
					if (Math.Round(Math.Abs(value.BoltTensionForce), 1) > Math.Round(value.BoltShearForces.DefaultIfEmpty().Max(), 1))
					{
						SummaryCheckResData item = new SummaryCheckResData
						{
							CheckStatus = false,
							TxtMessage = Resources.TimberLoadOnlyShear,
							Id = num++
						};
						checkData.Summary.Add(num, item);
						return;
					}
					// This test uses unrounded values, so in the 2.04 and 1.96 example that shear
					// is not added to the total.
					if (Math.Abs(value.BoltTensionForce) < value.BoltShearForces.DefaultIfEmpty().Max())
					{
						num2 += value.BoltShearForces.DefaultIfEmpty().Max();
					}
				}
				// If the summed shear of the shear-governed timber bolts is below 1.0, including
				// the case where none qualify, the check fails as not carrying shear.
				if (num2 < 1.0)
				{
					SummaryCheckResData item2 = new SummaryCheckResData
					{
						CheckStatus = false,
						TxtMessage = Resources.TimberLoadOnlyShear,
						Id = num++
					};
					checkData.Summary.Add(num, item2);
					return;
				}
			}
			// The analysis entry is skipped for total-capacity and fatigue checks, and a detected
			// singularity switches its message context.
			if (GetSummaryData(checkData.Analysis.Values, out var allChecked, out var Singularity) && connectionHeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.eTotalCapacity && connectionHeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.eFatigue)
			{
				SummaryCheckResData summaryCheckResData = new SummaryCheckResData
				{
					Name = Resources.Analysis,
					CheckStatus = allChecked,
					CheckValue = GetUnityCheck(checkData.Analysis),
					Id = num++
				};
				summaryCheckResData.MsgContext = ((!Singularity) ? SummaryCheckResData.MessageContext.CheckValue : SummaryCheckResData.MessageContext.Singularity);
				checkData.Summary.Add(num, summaryCheckResData);
			}
			if (GetSummaryData(checkData.Plates.Values, out allChecked))
			{
				// The flag passed to DisspativeParts is true only for a maximum-capacity check.
				IDictionary<int, Tuple<IPlate, DissipativeZoneSetting>> dissipativeItems = AnalysisModelCreatorOperations.DisspativeParts(connectionModel, connectionHeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eMaxCapacity);
				// Seeds the load case from the first plate; GetUnityCheck may replace both values
				// through ref with those of the governing plate.
				int loadCaseId = checkData.Plates.Values.FirstOrDefault().LoadCaseId;
				string loadCase = checkData.Plates.Values.FirstOrDefault().LoadCase;
				SummaryCheckResData summaryCheckResData2 = new SummaryCheckResData
				{
					Name = Resources.Plates,
					CheckStatus = allChecked,
					CheckValue = GetUnityCheck(checkData.Plates, connectionSetup, dissipativeItems, ref loadCaseId, ref loadCase),
					Limit = connectionSetup.LimitPlasticStrain,
					MsgContext = SummaryCheckResData.MessageContext.Strain,
					LoadCaseId = loadCaseId,
					LoadCase = loadCase,
					CheckContext = SummaryCheckResData.Context.Plate,
					Id = num++
				};
				checkData.Summary.Add(num, summaryCheckResData2);
			}
			if (GetSummaryData(checkData.PlatesDeformation.Values, out allChecked))
			{
				// The critical deformation entry supplies the ratio and the load case shown in
				// this row.
				PlateCheckLocalDeformation plateCheckLocalDeformation = CriticalDeformation(checkData.PlatesDeformation, connectionSetup);
				SummaryCheckResData summaryCheckResData3 = new SummaryCheckResData
				{
					Name = Resources.LocDeformation,
					CheckStatus = allChecked,
					CheckValue = plateCheckLocalDeformation.MaxDeformationRatio,
					Limit = connectionSetup.LimitDeformation,
					MsgContext = SummaryCheckResData.MessageContext.Checked,
					LoadCaseId = plateCheckLocalDeformation.LoadCaseId,
					LoadCase = plateCheckLocalDeformation.LoadCase,
					CheckContext = SummaryCheckResData.Context.PlateDeformation,
					Id = num++
				};
				checkData.Summary.Add(num, summaryCheckResData3);
			}
			// The counter is passed by value, so ids continue from the plates and deformation
			// entries but do not return here.
			if (connectionHeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eFireResistance)
			{
				SetCheckResultSummaryFire(checkData, connectionSetup, connectionHeaderData, connectionModel, num);
			}
			else
			{
				SetCheckResultSummaryGeneral(checkData, connectionSetup, connectionHeaderData, connectionModel, analysisModel, num);
			}
		}

		/// <summary>
		/// In fire analysis only bolts, welds and buckling get real values; timber bolts, anchors,
		/// concrete block and base-plate shear are listed as not calculated.
		/// </summary>
		private static void SetCheckResultSummaryFire(CheckResultsData checkData, IConnectionSetup connectionSetup, ConnectionHeaderData connectionHeaderData, SyneLin.Connections.Model.IConnectionModel connectionModel, int idsumm)
		{
			if (GetSummaryData(checkData.Bolts.Values, connectionHeaderData.AnalysisCheck, out var allChecked))
			{
				SummaryCheckResData summaryCheckResData = new SummaryCheckResData
				{
					Name = Resources.Bolts,
					CheckStatus = allChecked,
					CheckValue = GetUnityCheck(checkData.Bolts, out var loadCaseId),
					Limit = 1.0,
					MsgContext = SummaryCheckResData.MessageContext.Checked,
					CheckContext = SummaryCheckResData.Context.Bolt,
					Id = idsumm++,
					LoadCaseId = loadCaseId
				};
				// The entry is handed to AdaptSummaryCheckResDataByDetailing before it is stored,
				// so any changes made there appear in the summary.
				AdaptSummaryCheckResDataByDetailing(summaryCheckResData, checkData.Bolts.Values, connectionSetup);
				checkData.Summary.Add(idsumm, summaryCheckResData);
			}
			if (checkData.BoltCheckResDataTimbers.Any())
			{
				SummaryCheckResData summaryCheckResData2 = new SummaryCheckResData
				{
					Name = Resources.BoltsTimber,
					CheckValue = -1.0,
					MsgContext = SummaryCheckResData.MessageContext.NotCalculated,
					Id = idsumm++,
					CheckContext = SummaryCheckResData.Context.BoltTimber
				};
				checkData.Summary.Add(idsumm, summaryCheckResData2);
			}
			if (checkData.BoltsAnchor.Values.Any() || checkData.BoltsAnchorCompression.Values.Any())
			{
				SummaryCheckResData summaryCheckResData3 = new SummaryCheckResData
				{
					Name = Resources.AnchorsCaption,
					CheckStatus = true,
					CheckValue = 0.0,
					MsgContext = SummaryCheckResData.MessageContext.NotCalculated,
					Id = idsumm++,
					CheckContext = SummaryCheckResData.Context.AnchorageNotCalculated
				};
				checkData.Summary.Add(idsumm, summaryCheckResData3);
			}
			if (checkData.ConcreteBlocks != null && checkData.ConcreteBlocks.Values.Any())
			{
				// Concrete block and shear rows are marked not passing (CheckStatus false) while
				// they are not calculated.
				SummaryCheckResData summaryCheckResData4 = new SummaryCheckResData
				{
					Name = Resources.ConcreteBlock,
					CheckStatus = false,
					CheckValue = 0.0,
					Limit = 1.0,
					MsgContext = SummaryCheckResData.MessageContext.NotCalculated,
					CheckContext = SummaryCheckResData.Context.CrtBlock,
					Id = idsumm++
				};
				checkData.Summary.Add(idsumm, summaryCheckResData4);
			}
			if (checkData.BasePlateShear != null && checkData.BasePlateShear.Values.Any())
			{
				SummaryCheckResData summaryCheckResData5 = new SummaryCheckResData
				{
					Name = Resources.Shear,
					CheckStatus = false,
					CheckValue = 0.0,
					Limit = 1.0,
					MsgContext = SummaryCheckResData.MessageContext.NotCalculated,
					CheckContext = SummaryCheckResData.Context.CrtBlock,
					Id = idsumm++
				};
				checkData.Summary.Add(idsumm, summaryCheckResData5);
			}
			// Welds are summarised only when WeldCalculated holds and GetSummaryData reports data.
			if (WeldCalculated(checkData.Welds) && GetSummaryData(checkData.Welds.Values, out allChecked))
			{
				SummaryCheckResData summaryCheckResData6 = new SummaryCheckResData
				{
					Name = Resources.Welds,
					CheckStatus = allChecked,
					CheckValue = GetUnityCheck(checkData.Welds, out var loadCaseId2),
					LoadCaseId = loadCaseId2,
					Limit = 1.0,
					MsgContext = SummaryCheckResData.MessageContext.Checked,
					Id = idsumm++
				};
				AdaptSummaryCheckResDataByDetailing(summaryCheckResData6, checkData.Welds.Values, connectionSetup);
				checkData.Summary.Add(idsumm, summaryCheckResData6);
			}
			// idsumm is passed by ref so the buckling rows continue the same numbering.
			SetCheckResultSummaryBuckling(checkData, ref idsumm);
		}

		/// <summary>
		/// With buckling results, the critical case is shown with its load coefficient in Limit and
		/// CheckValue 0; without them, a not-calculated row is added only if analysis results
		/// exist.
		/// </summary>
		private static void SetCheckResultSummaryBuckling(CheckResultsData checkData, ref int idsumm)
		{
			if (checkData.Bucklings != null && checkData.Bucklings.Any())
			{
				BucklingCheckData bucklingCheckData = CriticalBuckling(checkData.Bucklings);
				if (bucklingCheckData != null)
				{
					SummaryCheckResData summaryCheckResData = new SummaryCheckResData
					{
						Name = Resources.Buckling,
						CheckStatus = true,
						CheckValue = 0.0,
						Limit = bucklingCheckData.BuckligLoadCoefficient,
						MsgContext = SummaryCheckResData.MessageContext.Buckling,
						Id = idsumm++,
						CheckContext = SummaryCheckResData.Context.Buckling,
						LoadCaseId = bucklingCheckData.LoadCaseId
					};
					// If the next key is already taken, numbering jumps to the largest key plus
					// one and a warning is logged, so Add does not throw on a duplicate key.
					if (checkData.Summary.ContainsKey(idsumm))
					{
						idsumm = checkData.Summary.Keys.Max() + 1;
						ideaLogger.LogWarning("SetCheckResultSummaryBuckling Idsumm key invalid", (Action<IIdeaAttachmentAppender>)null);
					}
					checkData.Summary.Add(idsumm, summaryCheckResData);
				}
			}
			else
			{
				bool flag = checkData.Analysis.Count > 0;
				// A single analysis whose applied load percentage is at most 1e-5 counts as no
				// analysis, so no buckling row is added.
				if (checkData.Analysis.Count == 1 && checkData.Analysis.Values.FirstOrDefault().AppliedLoadPercentage <= 1E-05)
				{
					flag = false;
				}
				if (flag)
				{
					SummaryCheckResData summaryCheckResData2 = new SummaryCheckResData
					{
						Name = Resources.Buckling,
						CheckStatus = true,
						CheckValue = -1.0,
						MsgContext = SummaryCheckResData.MessageContext.NotCalculated,
						Id = idsumm++,
						CheckContext = SummaryCheckResData.Context.Buckling
					};
					if (checkData.Summary.ContainsKey(idsumm))
					{
						idsumm = checkData.Summary.Keys.Max() + 1;
						ideaLogger.LogWarning("SetCheckResultSummaryBuckling Idsumm key invalid - buckling not calculated", (Action<IIdeaAttachmentAppender>)null);
					}
					checkData.Summary.Add(idsumm, summaryCheckResData2);
				}
			}
		}
	}
}
