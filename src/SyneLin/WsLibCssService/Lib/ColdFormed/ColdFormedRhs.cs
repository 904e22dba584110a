/*
 * Maps a cold-formed rectangular hollow section between the library's parameter slots and a model
 * cross-section. Define declares the editable inputs, and Validate checks a filled slot set and
 * builds its name. GetCrossSection turns the slots into a cross-section through the factory, and
 * UpdateCrossSection reads an existing cross-section back into the slots. All of them share slot
 * indices from Param, with 0 and 1 holding the material group and the material. The ID field
 * switches the group names, fabrication type and section type between the default group and a
 * second one.
 */
using System.Windows.Media.Imaging;
using CI.ApplicationSettings.PreDesign;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using SyneLin.Common;
using SyneLin.WsLib;

namespace SyneLin.WsLibCssService.Lib.ColdFormed
{
	internal class ColdFormedRhs : CssItemBase, ICssItem
	{
		/// <summary>
		/// Slot indices shared by every method: Width is 3, Height 4, Thickness 5 and InnRadius 6.
		/// GetCrossSection and Validate use these numbers directly instead of the enum.
		/// </summary>
		private enum Param
		{
			gMater,
			Mater,
			gGeom,
			Width,
			Height,
			Thickness,
			InnRadius
		}

		/// <summary>
		/// Starts as CssItem_GUID.CFRhs. Any other value selects the square-section names in Define
		/// and the ColdFormed and RHSCFMaterialN types in GetCrossSection.
		/// </summary>
		public System.Guid ID;

		public ColdFormedRhs()
		{
			ID = CssItem_GUID.CFRhs;
		}

		LibItemDefine ICssItem.Define(PreferredRounding preferredRounding)
		{
			string groupGuiName;
			string groupIdeaName;
			if (ID == CssItem_GUID.CFRhs)
			{
				groupGuiName = CssItemR.ColdFormedRhsName;
				groupIdeaName = CssItemR.ColdFormedRhsIdeaName;
			}
			else
			{
				groupGuiName = CssItemR.SquareSectionName;
				groupIdeaName = CssItemR.SquareSectionSecondaryName;
			}
			LibItemDefine inputsDefine = new LibItemDefine(this, groupGuiName, groupIdeaName);
			inputsDefine.Add((int)Param.Height, CssItemR.Height, CssItemR.Height, 0.1, TypeUnit.Length);
			inputsDefine.Add((int)Param.Width, CssItemR.Width, CssItemR.Width, 0.1, TypeUnit.Length);
			inputsDefine.Add((int)Param.Thickness, CssItemR.Thickness, CssItemR.Thickness, 0.003, TypeUnit.Length);
			inputsDefine.Add((int)Param.InnRadius, CssItemR.InnerRadius, CssItemR.InnerRadius, MinCssDimension, TypeUnit.Length);
			// Slots 0 and 1 are the material group and a material object of type msC. The other
			// methods read the material back through slot 1.
			inputsDefine.Add(0, CssItemR.MaterialGroup, "");
			MaterialMprlData material = new MaterialMprlData();
			material.MaterialType = MaterialType.msC;
			inputsDefine.AddObject(1, CssItemR.Material, CssItemR.MaterialDescription, material);
			return inputsDefine;
		}

		public override void UpdateCrossSection(LibItemData data, GALVENO.StructModel.Libraries.CrossSection.ICrossSection iCrossSection, int materialId)
		{
			GALVENO.StructModel.Libraries.CrossSection.CrossSection crossSection = iCrossSection as GALVENO.StructModel.Libraries.CrossSection.CrossSection;
			// Requires a CrossSection whose first shape is a CssSteelRectangularHollow; otherwise
			// the as casts yield null and the member access throws.
			CI.Geometry2D.Shapes.Steel.CssSteelRectangularHollow hr = (crossSection.Shape.Geometry.Shape(0).CssShape as CI.Geometry2D.Shapes.Steel.CssSteelRectangularHollow);
			// The shape's Depth goes to the Width slot and its Width to the Height slot. This
			// mirrors GetCrossSection, which passes slot 4 before slot 3 to the factory.
			data.Set((int)Param.Width, hr.Depth);
			data.Set((int)Param.Height, hr.Width);
			data.Set((int)Param.Thickness, hr.Thickness);
			data.Set((int)Param.InnRadius, hr.R1);
			string sProfileName = crossSection.ProfileName;
			// data.Name ends up as the profile name either way. When the cross-section's own name
			// differs, that name is kept as a string object in slot -1.
			if (string.Equals(iCrossSection.Name, sProfileName))
			{
				data.Name = sProfileName;
			}
			else
			{
				string stdName = iCrossSection.Name;
				if (!string.Equals(sProfileName, stdName))
				{
					StringParam stringParam = new StringParam();
					stringParam.Value = stdName;
					StringParam p = stringParam;
					data.WriteObject(-1, p);
				}
				data.Name = sProfileName;
			}
			SetMaterialCssItem(1, in data, materialId, crossSection.Shape.Geometry.Shape(0).DesignRules);
		}

		public override GALVENO.StructModel.Libraries.CrossSection.ICrossSection GetCrossSection(LibItemData data, GALVENO.StructModel.Libraries.CrossSection.ICssFactory cssFactory, GALVENO.StructModel.Sync.IMaterialContainerConversionTable convTable, int id = 0)
		{
			GALVENO.StructModel.Libraries.Material.IMaterial material = GetMaterialCssItem(in data, convTable, 1, MaterialType.msC);
			double dWidth = data.GetDouble(3);
			double dHeight = data.GetDouble(4);
			double dTickness = data.GetDouble(5);
			double dRadius = data.GetDouble(6);
			// The outer radius is derived as inner radius plus thickness, e.g. 0.003 + 0.003 =
			// 0.006.
			GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection = cssFactory.CrossSection_CFRhs(dHeight, dWidth, dTickness, dRadius, dRadius + dTickness, 0.0, material, id);
			(crossSection as GALVENO.StructModel.Libraries.CrossSection.CrossSection).ProfileName = data.Name;
			GALVENO.StructModel.Libraries.CrossSection.ICrossSection ret = crossSection;
			ret.ManufacturingType = ((!(ID == CssItem_GUID.CFRhs)) ? GALVENO.StructModel.Libraries.CrossSection.FabricationType.ColdFormed : GALVENO.StructModel.Libraries.CrossSection.FabricationType.HollowFormedCold);
			crossSection.CrossSectionType = ((ID == CssItem_GUID.CFRhs) ? GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.RHSCF : GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.RHSCFMaterialN);
			return crossSection;
		}

		ValidateResult ICssItem.Validate(LibItemData data)
		{
			ValidateResult ret = new ValidateResult();
			ValidateCssItem(in data, ref ret);
			double dHeigth = data.GetDouble(3);
			double dWidth = data.GetDouble(4);
			double dTickness = data.GetDouble(5);
			double dRadius = data.GetDouble(6);
			// Each dimension is multiplied by 1000 and truncated to an int. The added 0.1 makes a
			// product just under a whole number, such as 99.9999, give 100 instead of 99.
			data.Name = string.Format(LibNameUtilityResMan.Get(91713), (int)(dWidth * 1000.0 + 0.1), (int)(dHeigth * 1000.0 + 0.1));
			string resultText = "";
			// IsOk appends any message to resultText; an empty string afterwards means all four
			// values passed.
			IsOk(dHeigth, ref resultText);
			IsOk(dWidth, ref resultText);
			IsOk(dTickness, ref resultText);
			IsOk(dRadius, ref resultText);
			if (!string.Equals(resultText, ""))
			{
				ret.IsValid = false;
				ret.ErrorMessage = resultText;
			}
			else if (dHeigth - 2.0 * (dRadius + dTickness) < 0.001)
			{
				// Reached when slot 3 minus twice (radius + thickness) is under 0.001. With side
				// 0.012, t 0.003 and r 0.003 the flat part is 0, so it fails; a side of 0.1 leaves
				// 0.088 and passes.
				ret.IsValid = false;
				ret.ErrorMessage = ErrorR.TitleHeightResHR80ToSmall();
			}
			else if (dWidth - 2.0 * (dRadius + dTickness) < 0.001)
			{
				ret.IsValid = false;
				ret.ErrorMessage = ErrorR.TitleWidthResHR80ToSmall();
			}
			else
			{
				// Material is checked only after every dimension check has succeeded.
				ret.IsValid = true;
				ValidateMaterialCssItem(ret, data);
			}
			return ret;
		}

		public BitmapImage HelpPicture()
		{
			// No help picture is supplied for this section.
			return null;
		}
	}
}
