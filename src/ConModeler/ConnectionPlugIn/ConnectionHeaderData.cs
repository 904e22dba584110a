using System;
using System.Runtime.Serialization;
using SyneLin.WsLibCssService;
using CI.ApplicationSettings.FireDesign;
using GALVENO.StructModel.CodeEditions;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Header of one connection: its identity, design code and the kind of analysis it is checked by.
	/// </summary>
	[DataContractAttribute()]
	public class ConnectionHeaderData
	{
		/// <summary>
		/// Kind of analysis the connection is checked by. The report spells the kinds without the
		/// prefix or shortened; each such spelling is an alias of its kind.
		/// </summary>
		public enum AnalysisCheckType
		{
			eStress,
			eStiffness,
			eMaxCapacity,
			eTotalCapacity,
			eFatigue,
			eFireResistance,
			eHorizontalTying,
			Stability,
			Reference,
			// Kinds the buckling chapter tells apart: the normative and analytical checks of the
			// connection and of its frame, design data only and ductility.
			AllNormative,
			FrameAnalytical,
			CompleteAnalytical,
			DesignDataOnly,
			Ductility,
			FrameNormativeAll,
			FrameNormativePlates,

			// Capacity design is the max capacity analysis (the report passes Resistance as its
			// isCapacityDesign, read as IsMaxCapacity).
			CapacityDesign = eMaxCapacity,
			Resistance = eMaxCapacity,
			CD = CapacityDesign,
			// The stress-strain kind is the one checked for equilibrium (the project info states
			// the equilibrium only for it); the stiffness results exist only for the stiffness kind.
			DesignForces = eStress,
			EquilibriumCheck = eStress,
			NonlinearAnalysis = eStiffness,
			Stress = eStress,
			Stiffness = eStiffness,
			MaxCapacity = eMaxCapacity,
			TotalCapacity = eTotalCapacity,
			Fatigue = eFatigue,
			FAT = eFatigue,
			FatigueCheck = eFatigue,
			FatigueAssessment = eFatigue,
			FireResistance = eFireResistance,
			Fire = eFireResistance,
			FIR = eFireResistance,
			FireCheck = eFireResistance,
			FireDesign = eFireResistance,
			HorizontalTying = eHorizontalTying,
			HT = eHorizontalTying,
			// The stress-strain kind the report captions with the equilibrium suffix.
			Capacity = eStress,
			// The kinds whose results are the total capacity (applied load percentage).
			ULS = eTotalCapacity,
			Total = eTotalCapacity,
			// The fire kind: the fire chapter and the fire factor gamma M,fi.
			FireDesignPrimaryBeam = eFireResistance,
			SfemParralelLimitFactor = eFireResistance,
		}

		[DataMemberAttribute()]
		public Guid ConnectionID { get; set; }
		[DataMemberAttribute()]
		public string Name { get; set; }
		[DataMemberAttribute()]
		public string Description { get; set; }
		[DataMemberAttribute()]
		public int NodeId { get; set; }
		[DataMemberAttribute()]
		public CodeType DesignCode { get; set; }
		[DataMemberAttribute()]
		public AnalysisCheckType AnalysisCheck { get; set; }
		[DataMemberAttribute()]
		public bool CheckEquilibrium { get; set; }
		[DataMemberAttribute()]
		public bool PercentageLoad { get; set; }
		[DataMemberAttribute()]
		public bool IsReportON { get; set; }

		/// <summary>
		/// Editions of the steel and concrete codes the connection is checked by.
		/// </summary>
		[DataMemberAttribute()]
		public CodeEditionData CodeEditionData { get; set; }
		/// <summary>
		/// The code-dependent part of the header, over <see cref="CodeEditionData"/>; null without editions.
		/// </summary>
		public ConnectionHeaderDataCodeBase CodeDependentData => CodeEditionData == null ? null : new ConnectionHeaderDataCodeBase(CodeEditionData);

		/// <summary>
		/// Sets the code-dependent part of a new header from the given editions.
		/// </summary>
		public void CreateCodeDependentDataDefault(CodeEditionData codeEditionData)
		{
			CodeEditionData = codeEditionData;
		}

		/// <summary>
		/// The AISC part of the header: the subcode of the steel edition the connection is checked by,
		/// read from the edition's name ("AISC 360-16 LRFD") and its design method.
		/// </summary>
		public ConnectionHeaderDataAISC GetAISCData()
		{
			SteelCodeEdition edition = CodeEditionData?.SteelEdition;
			string name = edition?.Name ?? string.Empty;
			bool asd = edition != null && edition.IsASD();
			AmericanSubcode subcode;
			if (name.Contains("360-10"))
			{
				subcode = asd ? AmericanSubcode.Aisc10360AsdAisc3122 : AmericanSubcode.Aisc10360LrfdAisc3132;
			}
			else if (name.Contains("360-16"))
			{
				subcode = asd ? AmericanSubcode.Aisc16360AsdAisc3142 : AmericanSubcode.Aisc16360LrfdAisc3142;
			}
			else if (name.Contains("360-22"))
			{
				subcode = asd ? AmericanSubcode.Aisc22360AsdAisc36022 : AmericanSubcode.Aisc22360LrfdAisc36022;
			}
			else
			{
				throw new InvalidOperationException("The connection's steel edition names no AISC 360 edition: '" + name + "'.");
			}

			return new ConnectionHeaderDataAISC(subcode);
		}

		[DataMemberAttribute()]
		public FireDesignCalculationMode FdCalcMode { get; set; }
		/// <summary>
		/// User's note printed in the report of the connection.
		/// </summary>
		[DataMemberAttribute()]
		public string ReportCommentary { get; set; }

		/// <summary>
		/// A new header on every read: a fresh identity, stress analysis, in the report.
		/// </summary>
		public static ConnectionHeaderData Default
		{
			get
			{
				return new ConnectionHeaderData
				{
					ConnectionID = Guid.NewGuid(),
					Name = string.Empty,
					Description = string.Empty,
					AnalysisCheck = AnalysisCheckType.eStress,
					IsReportON = true,
				};
			}
		}

		/// <summary>
		/// Copies every value of <paramref name="from"/> into <paramref name="to"/>.
		/// </summary>
		public static void Copy(ConnectionHeaderData from, ConnectionHeaderData to)
		{
			to.ConnectionID = from.ConnectionID;
			to.Name = from.Name;
			to.Description = from.Description;
			to.NodeId = from.NodeId;
			to.DesignCode = from.DesignCode;
			to.AnalysisCheck = from.AnalysisCheck;
			to.CheckEquilibrium = from.CheckEquilibrium;
			to.PercentageLoad = from.PercentageLoad;
			to.IsReportON = from.IsReportON;
			to.CodeEditionData = from.CodeEditionData;
			to.FdCalcMode = from.FdCalcMode;
			to.ReportCommentary = from.ReportCommentary;
		}
	}
}
