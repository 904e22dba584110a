/*
 * Builds the label/value rows that describe a connection project's analysis settings from its
 * header data. GetResponse reads data.DataWs.HeaderData and turns the design code and analysis
 * type into display text through the private helpers. It adds the load-effects row only for
 * stress/strain analysis. All labels come from resource strings.
 */
using ConModeler.Properties;
using SyneLin.WsBasicTypes;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
	public class GetProjectInfoHandler
	{
		/// <summary>
		/// Rows come in a fixed order: design code, then analysis type, then the optional
		/// load-effects row. data, DataWs and HeaderData must all be non-null.
		/// </summary>
		public System.Collections.Generic.List<System.Tuple<string, string>> GetResponse(IConnItemPersitence data)
		{
			List<Tuple<string, string>> result = new List<Tuple<string, string>>()
			{
				new Tuple<string,string>(Resources.DesignCode, GetCodeName(data.DataWs.HeaderData)),
				new Tuple<string,string>(Resources.Analysis, GetAnalysisType(data.DataWs.HeaderData.AnalysisCheck))
			};

			// Only eStress adds the third row, so an eStiffness header yields exactly two rows.
			if (data.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eStress)
			{
				// The row's value reflects the CheckEquilibrium flag.
				result.Add(new Tuple<string, string>(Resources.LoadEffects, data.DataWs.HeaderData.CheckEquilibrium ? Resources.EquilibriumYes : Resources.EquilibriumNO));
			}

			return result;
		}

		private string GetAnalysisType(ConnectionHeaderData.AnalysisCheckType analysisType)
		{
			// Any enum value not listed here falls through to an empty string instead of throwing.
			switch (analysisType)
			{
				case ConnectionHeaderData.AnalysisCheckType.eStiffness:
					return Resources.AnalysisType_Stiffness;
				case ConnectionHeaderData.AnalysisCheckType.eStress:
					return Resources.AnalysisType_StresStrain;
				case ConnectionHeaderData.AnalysisCheckType.eMaxCapacity:
					return Resources.AnalysisType_MaxCapacity;
				case ConnectionHeaderData.AnalysisCheckType.eTotalCapacity:
					return Resources.AnalysisType_TotalCapacity;
				case ConnectionHeaderData.AnalysisCheckType.eFatigue:
					// The fatigue label comes from a different resource set than the other cases.
					return PrideZa.Translation.Resources.ProjectData_EC2_CodeENDescriptionControl_fatigue;
				case ConnectionHeaderData.AnalysisCheckType.eFireResistance:
					return Resources.AnalysisType_FireResistance;
				case ConnectionHeaderData.AnalysisCheckType.eHorizontalTying:
					return Resources.AnalysisType_HorizontalTying;
			}
			return string.Empty;
		}

		[Obsolete()]
		private string GetWeldEvaluation(WeldEvaluation weldEvaluation)
		{
			switch (weldEvaluation)
			{
				case WeldEvaluation.ePlasticRedistribution:
					return Resources.ApplyPlasticWeldElements;
				case WeldEvaluation.eMaxElementForce:
					return $"{Resources.MaxForceElement}\n({ Resources.ApplyPlasticWeldElements}\n{ Resources.PlasticRecommended})";
				case WeldEvaluation.eMinElementForce:
					return $"{Resources.ForceResultant}\n({ Resources.ApplyPlasticWeldElements}\n{ Resources.PlasticRecommended})";
			}
			return string.Empty;
		}


		private string GetCodeName(ConnectionHeaderData headerData)
		{
			// The edition name is appended directly, with no separator, when CodeDependentData is
			// present. Otherwise the value is the bare code name.
			string message = headerData.DesignCode.GetCodeName();

			// add code edition, since standard name doesn't always reflect additional parameters
			if (headerData.CodeDependentData != null)
				message += headerData.CodeDependentData.GetCodeEditionName();

			return message;
		}
	}
}
