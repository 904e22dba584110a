/*
 * Converts project data and resolves references while open-model objects are turned into
 * structural-model objects, and checks the converted material properties. ConvertProjectData
 * copies header fields and, when present, the Eurocode settings, mapping the national annex
 * through GetAnnexCode. GetSmReferenceObject turns a reference into its structural-model object,
 * using refMap first and converting on demand. Each material checker runs the thermal diagram
 * checks, then a user polygon check, then the elastic constant checks, adding every problem to
 * messages instead of stopping.
 */
using GALVENO.StructModel.Libraries.Reinf;
using CI.StructuralElements;
using CI.StructuralElements.SectionDefinition;
using SyneLin.OpenModel.Connection;
using StructuralModelTools.Creator.CheckData;
using System;
using CI.BasicTypes;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material.ECEN;
using StructuralModelTools.Creator.Manager;
using GALVENO.StructModel.Libraries.XsHelpers;
using StructuralModelTools.Converters;
using CI.Geometry3D;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Loads;
using CI.DataStorage.SelectionItem;
using CI.ReinforcedSection.ReinfModel;
using CI.ReinforcedSection;
using SyneLin.OpenModel;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.OpenModel.Material;
using CI.Common;
using StructuralModelTools.Creator.Reinf;
using SyneLin.OpenModel.Geometry2D;
using CI.CrossSection;
using GALVENO.StructModel.Design.LabelLink;
using StructuralModelTools.Creator.LabelLink;
using GALVENO.StructModel.Libraries.XsReport;
using Newtonsoft.Json;
using StructuralModelTools.Creator.CheckData.Eurocode;
using GALVENO.StructModel.Libraries.Check;
using Newtonsoft.Json.Bson;
using CI.StructuralElements.ExternalProvider;
using GALVENO.StructModel.Libraries.Structure.Helpers;
using StructuralModelTools.Creator.XsParameters;
using AnalysisModel = GALVENO.StructModel.Libraries.Loads.AnalysisModel;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using static PrideZa.StructuralModelTools.StructuralModelCreator;
using Material = GALVENO.StructModel.Libraries.Material.Material;
using NestedCSSection = GALVENO.StructModel.Libraries.XsHelpers.NestedCSSection;
using Plane = CI.Geometry3D.Plane;
using SequentialCSSection = GALVENO.StructModel.Libraries.XsHelpers.SequentialCSSection;
using Vector = CI.Geometry3D.Vector;
using CI.DataModel.Properties;
using SourceProp = PrideZa.StructuralModelTools.PropertySource;
using PrideZa.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// Always returns true. Nothing is written unless smObj is a structural ProjectData and
		/// openObj is an open ProjectData.
		/// </summary>
		private bool ConvertProjectData(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			CI.ProjectData.ProjectData cI_PData_ = smObj as CI.ProjectData.ProjectData;
			if (cI_PData_ != null)
			{
				SyneLin.OpenModel.ProjectData openProjData_ = openObj as SyneLin.OpenModel.ProjectData;
				if (openProjData_ != null)
				{
					cI_PData_.FileName = PrideZa.StructuralModelTools.PropertySource.GetFileName(openProjData_);
					cI_PData_.Status = PrideZa.StructuralModelTools.PropertySource.GetStatus(openProjData_);
					cI_PData_.Description = PrideZa.StructuralModelTools.PropertySource.GetDescription(openProjData_);
					cI_PData_.Author = PrideZa.StructuralModelTools.PropertySource.GetAuthor(openProjData_);
					cI_PData_.DateTime = PrideZa.StructuralModelTools.PropertySource.GetDateTime(openProjData_);
					// With Eurocode data, the preference object from PreferrenceDataManager is
					// filled with the annex, buckling and diagram flags and stored back on the
					// project data. Without it, the Eurocode settings are set to null.
					if (RepresentingInformation.GetEc(openProjData_) is SyneLin.OpenModel.ProjectDataEc openProjecDataEc)
					{
						CI.ProjectData.ProjectData arg = cI_PData_;
						CI.ProjectData.ProjectDataEc projDataEc = PreferrenceDataManager.GetEcPreference();
						projDataEc.NationalAnnex = GetAnnexCode(PrideZa.StructuralModelTools.PropertySource.GetNationalAnnex(openProjecDataEc));
						projDataEc.BucklingReduced = PrideZa.StructuralModelTools.PropertySource.GetBucklingReduced(openProjecDataEc);
						projDataEc.PreferredStandardCSDiagrams = PrideZa.StructuralModelTools.PropertySource.IsPreferredStandardCSDiagrams(openProjecDataEc);
						PreferrenceDataManager.SetEc(arg, projDataEc);
					}
					else
					{
						PreferrenceDataManager.SetEc(cI_PData_, null);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Maps the ten named annex codes one to one. Any other value is logged at debug level and
		/// falls back to General, so the method never throws on a value it does not know.
		/// </summary>
		private GALVENO.Services.Setup.NationalAnnexCode GetAnnexCode(SyneLin.OpenModel.Concrete.NationalAnnexCode lorderelAnnex)
		{
			switch (lorderelAnnex)
			{
				case SyneLin.OpenModel.Concrete.NationalAnnexCode.Croatia:
					return GALVENO.Services.Setup.NationalAnnexCode.Croatia;
				case SyneLin.OpenModel.Concrete.NationalAnnexCode.Czechia:
					return GALVENO.Services.Setup.NationalAnnexCode.Czechia;
				case SyneLin.OpenModel.Concrete.NationalAnnexCode.Finland:
					return GALVENO.Services.Setup.NationalAnnexCode.Finland;
				case SyneLin.OpenModel.Concrete.NationalAnnexCode.Hungary:
					return GALVENO.Services.Setup.NationalAnnexCode.Hungary;
				case SyneLin.OpenModel.Concrete.NationalAnnexCode.Norway:
					return GALVENO.Services.Setup.NationalAnnexCode.Norway;
				case SyneLin.OpenModel.Concrete.NationalAnnexCode.Poland:
					return GALVENO.Services.Setup.NationalAnnexCode.Poland;
				case SyneLin.OpenModel.Concrete.NationalAnnexCode.Romania:
					return GALVENO.Services.Setup.NationalAnnexCode.Romania;
				case SyneLin.OpenModel.Concrete.NationalAnnexCode.Sweden:
					return GALVENO.Services.Setup.NationalAnnexCode.Sweden;
				case SyneLin.OpenModel.Concrete.NationalAnnexCode.Ukraine:
					return GALVENO.Services.Setup.NationalAnnexCode.Ukraine;
				case SyneLin.OpenModel.Concrete.NationalAnnexCode.General:
					return GALVENO.Services.Setup.NationalAnnexCode.General;
				default:
					ideaLogger.LogDebug("GetAnnexCode: unsupported national annex code, the general annex is used");
					return GALVENO.Services.Setup.NationalAnnexCode.General;
			}
		}

		/// <summary>
		/// This hook and the two below it return true without touching any object, so a derived
		/// factory can override them to add conversion.
		/// </summary>
		protected virtual bool ConvertConcreteStandardCheckSectionBase(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			return true;
		}

		protected virtual bool ConvertConcreteStagedCheckSectionBase(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			return true;
		}

		protected virtual bool ConvertConcreteMemberDataEc2Base(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			return true;
		}

		/// <summary>
		/// Returns null when there is nothing to resolve, when the element is missing from the
		/// model, or when converting it yields nothing. Callers must handle null.
		/// </summary>
		protected object GetSmReferenceObject(StructuralModelCreator creator, SyneLin.OpenModel.OpenObject openObject, string propertyName, SyneLin.OpenModel.ReferenceElement re, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			if (re == null)
			{
				return null;
			}
			SyneLin.OpenModel.OpenElementId openElementId_ = openModel.FindElementById(re);
			CI.DataModel.IModelItem value;
			// The missing element is reported as an InvalidReference message on the referencing
			// object and property, with a ReferencedObjectNotFound message nested inside it. This
			// points the user both to the broken link and to the missing target.
			if (openElementId_ == null)
			{
				ideaLogger.LogDebug(string.Format("GetSmReferenceObject: no reference element or inserted not found. Referencing object: {0} {1}", re.GetObjectType(), (object)re.Id));
				SyneLin.OpenModel.Message.OpenMessage item = new SyneLin.OpenModel.Message.OpenMessage(SyneLin.OpenModel.Message.MessageNumber.ReferencedObjectNotFound, re.Element, PrideZa.StructuralModelTools.StructuralModelTextConstant.OmErrorMessageObjectInModelNotFoundCreator(), string.Empty);
				messages.Add(new SyneLin.OpenModel.Message.OpenMessage(SyneLin.OpenModel.Message.MessageNumber.InvalidReference, openObject, propertyName, string.Empty, item));
				return null;
			}
			// The return value of TryGetValue is ignored. A missing key and a key mapped to null
			// both leave value null and lead to the recursive conversion below.
			refMap.TryGetValue(openElementId_, out value);
			if (value == null)
			{
				// Converts the referenced element recursively with the same map and messages, so
				// references nested inside it are resolved in the same pass.
				object obj = creator.ConvertObject(openElementId_, openModel, bRecursive: true, refMap, messages);
				if (obj == null)
				{
					ideaLogger.LogDebug(string.Format("GetSmReferenceObject: reference element converter return null, this is probably because memeber (beam or memebr) has an empty geometry."));
					return null;
				}
				return obj;
			}
			return value;
		}

		/// <summary>
		/// Returns false when the object types do not match, leaving the objects untouched. When
		/// they match, all checks run and it returns true whether or not problems were found.
		/// </summary>
		private bool CheckDataMatConcreteEc2(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			if (smObj is IMatConcreteECEN iMatConcreteECEN && openObj is SyneLin.OpenModel.Material.MatConcreteEc2)
			{
				CheckMaterialThermalBase(iMatConcreteECEN, openObj as SyneLin.OpenModel.OpenObject, messages);
				// The user diagram is only checked when the concrete diagram type is Polygon.
				// Other diagram types are not checked here.
				if (CheckUserDataDiagramImportant(iMatConcreteECEN) == GALVENO.StructModel.Libraries.Material.ConcDiagramType.Polygon)
				{
					CI.Geometry2D.IPolygon2D data = GetUserDataDiagram(iMatConcreteECEN);
					CheckDataPolygon2D(data, openObj as SyneLin.OpenModel.OpenObject, messages, PrideZa.StructuralModelTools.StructuralModelTextConstant.OmConcretePolygonDiagramName(), null);
				}
				CheckMaterialBase(iMatConcreteECEN, openObj as SyneLin.OpenModel.OpenObject, messages);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same order as the concrete check: thermal diagrams first, then the user polygon when the
		/// reinforcement diagram type is Polygon, then the base properties.
		/// </summary>
		private bool CheckDataMatReinforcementEc2(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			if (smObj is IMatReinforcementECEN iMatReinforcementECEN && openObj is SyneLin.OpenModel.Material.MatReinforcementEc2)
			{
				CheckMaterialThermalBase(iMatReinforcementECEN, openObj as SyneLin.OpenModel.OpenObject, messages);
				if (CheckUserDataDiagramImportant(iMatReinforcementECEN) == GALVENO.StructModel.Libraries.Material.ReinfDiagramType.Polygon)
				{
					CI.Geometry2D.IPolygon2D data = GetUserDataDiagram(iMatReinforcementECEN);
					CheckDataPolygon2D(data, openObj as SyneLin.OpenModel.OpenObject, messages, PrideZa.StructuralModelTools.StructuralModelTextConstant.OmConcretePolygonDiagramName(), null);
				}
				CheckMaterialBase(iMatReinforcementECEN, openObj as SyneLin.OpenModel.OpenObject, messages);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same order as the concrete check, but applied to steel and gated on the steel diagram
		/// type being Polygon.
		/// </summary>
		private bool CheckDataMatSteelEc2(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			if (smObj is IMatSteelECEN iMatSteelECEN && openObj is SyneLin.OpenModel.Material.MatSteelEc2)
			{
				CheckMaterialThermalBase(iMatSteelECEN, openObj as SyneLin.OpenModel.OpenObject, messages);
				if (CheckUserDataDiagramImportant(iMatSteelECEN) == GALVENO.StructModel.Libraries.Material.SteelDiagramType.Polygon)
				{
					CI.Geometry2D.IPolygon2D data = GetUserDataDiagram(iMatSteelECEN);
					CheckDataPolygon2D(data, openObj as SyneLin.OpenModel.OpenObject, messages, PrideZa.StructuralModelTools.StructuralModelTextConstant.OmConcretePolygonDiagramName(), null);
				}
				CheckMaterialBase(iMatSteelECEN, openObj as SyneLin.OpenModel.OpenObject, messages);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Each thermal property is checked only when its state is UserPolygon, since only then
		/// does it carry user diagram data. Always returns true; any problems go into messages.
		/// </summary>
		private bool CheckMaterialThermalBase(GALVENO.StructModel.Libraries.Material.IMaterial material, SyneLin.OpenModel.OpenObject openObj, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			if (material.ThermalConductivity.State == GALVENO.StructModel.Libraries.Material.ThermalConductivityState.UserPolygon)
			{
				// Conductivity is checked against 0.1 to 1000 with tolerance 0.001. Expansion uses
				// 1e-6 to 1e-4 with tolerance 1e-8, and specific heat uses 100 to 20000 with
				// tolerance 0.1.
				CheckDataDiagram(material.ThermalConductivity.UserDataDiagram, openObj, messages, StructuralModelTextConstant.OmDiagramDiagramName, new Tuple<double, double>(0.1, 1000.0), 0.001, false, "ThermalConductivity");
			}
			if (material.ThermalExpansion.State == GALVENO.StructModel.Libraries.Material.ThermalExpansionState.UserPolygon)
			{
				CheckDataDiagram(material.ThermalExpansion.UserDataDiagram, openObj, messages, StructuralModelTextConstant.OmDiagramDiagramName, new Tuple<double, double>(1.0E-06, 0.0001), 1E-08, false, "ThermalExpansion");
			}
			if (material.ThermalSpecificHeat.State == GALVENO.StructModel.Libraries.Material.ThermalSpecificHeatState.UserPolygon)
			{
				CheckDataDiagram(material.ThermalSpecificHeat.UserDataDiagram, openObj, messages, StructuralModelTextConstant.OmDiagramDiagramName, new Tuple<double, double>(100.0, 20000.0), 0.1, false, "ThermalSpecificHeat");
			}
			if (material.ThermalStrain.State == GALVENO.StructModel.Libraries.Material.ThermalStrainState.UserPolygon)
			{
				// Thermal strain is the only diagram check here that passes true for the flag
				// argument, with range 0 to 0.1.
				CheckDataDiagram(material.ThermalStrain.UserDataDiagram, openObj, messages, StructuralModelTextConstant.OmDiagramDiagramName, new Tuple<double, double>(0.0, 0.1), 0.001, true, "ThermalStrain");
			}
			if (material.ThermalStressStrain.State == GALVENO.StructModel.Libraries.Material.ThermalStressStrainState.UserPolygon)
			{
				// The thermal stress-strain data is a 2D polygon rather than a diagram, so it goes
				// through the polygon check with no range.
				CheckDataPolygon2D(material.ThermalStressStrain.UserData, openObj, messages, StructuralModelTextConstant.OmUserPolygonThermalName);
			}
			return true;
		}

		/// <summary>
		/// Reports messages without changing the material and always returns true, so all three
		/// checks run even when an earlier one fails.
		/// </summary>
		private bool CheckMaterialBase(GALVENO.StructModel.Libraries.Material.IMaterial material, SyneLin.OpenModel.OpenObject openObj, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			// E is accepted only strictly between 1e9 and 1e12, with values within 1e6 of either
			// bound counted as out of range.
			if (SafetyComparison.LessOrEqual(material.E, 1E+09, 1E+06) || SafetyComparison.GreaterOrEqual(material.E, 1E+12, 1E+06))
			{
				messages.Add(new SyneLin.OpenModel.Message.OpenMessage(SyneLin.OpenModel.Message.MessageNumber.InvalidValue, openObj, StructuralModelTextConstant.OmERangeCheckDataMessageGroupCreator(), StructuralModelTextConstant.OmErangeInvalidMaterialPropEValue()));
			}
			// Nu is accepted only strictly between 0 and 0.5, with tolerance 0.001 at each end.
			if (SafetyComparison.LessOrEqual(material.Nu, 0.0, 0.001) || SafetyComparison.GreaterOrEqual(material.Nu, 0.5, 0.001))
			{
				messages.Add(new SyneLin.OpenModel.Message.OpenMessage(SyneLin.OpenModel.Message.MessageNumber.InvalidValue, openObj, StructuralModelTextConstant.OmErrorMaterialLibraryMessageGroupCreator(), StructuralModelTextConstant.OmErrorInvalidMaterialPropDensity()));
			}
			// For an isotropic material E = 2(1+Nu)G. Take E=210e9, Nu=0.3 and G=81e9: this gives
			// num=210.6e9 and a deviation of about 0.003, so no message is added. With G=70e9,
			// num=182e9 and the deviation is 0.154, which is at least 0.1, so a message is added.
			// With G=0, num is 0 and E/num is infinite for positive E, which also adds a message.
			double num = 2.0 * (1.0 + material.Nu) * material.G;
			if (SafetyComparison.GreaterOrEqual(Math.Abs(1.0 - material.E / num), 0.1, 0.001))
			{
				messages.Add(new SyneLin.OpenModel.Message.OpenMessage(SyneLin.OpenModel.Message.MessageNumber.InvalidValue, openObj, StructuralModelTextConstant.OmErrorMaterialLibraryMessageGroupCreator(), StructuralModelTextConstant.OmErrorInvalidMaterialPropPoissionRatio()));
			}
			return true;
		}
	}
}
