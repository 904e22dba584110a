/*
 * Describes a library item for a cross section made of two angle legs: it declares the editable
 * parameters, writes an existing section's values back into parameter data, builds a section from
 * that data through a factory, and validates the data. Parameters live in integer slots, so
 * Define, UpdateCrossSection, GetCrossSection and Validate must agree on them: 0 is the shape, 1
 * the material, 4 the distance, 5 short leg up and 6 the Y mirror. When the shape has no type id,
 * or the factory returns a section without components, GetCrossSection rebuilds the section from
 * raw dimensions and then applies additional plates to both legs.
 */
using System;
using System.Linq;
using GALVENO.StructModel.Codes;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Sync;
using GALVENO.StructModel.Libraries.Material;
using elteRen.Math;
using GALVENO.StructModel.GraphicModelObjects;
using GALVENO.StructModel.BarBasicTypes;
using GALVENO.UI;
using CI.Diagnostics;
using System.Windows.Media;
using GALVENO.StructModel.LoadsStructures.LoadCalculations;
using GALVENO.UI.Windows;
using GALVENO.StructModel.CrossSections;
using System.Web.WebPages;
using GALVENO.StructModel.Libraries.CrossSection.Cartesian;
using GALVENO.StructModel.Libraries.CrossSection.LCrossSection;
using GALVENO.StructModel.Libraries.CrossSection.FlangeCrossSection;
using GALVENO.StructModel.Modules;
using GALVENO.UI.Setups;
using SyneLin.WsLib;
using SyneLin.Common;
using System.Windows.Media.Imaging;

namespace SyneLin.WsLibCssService.Lib.Pair
{
    /// <summary> Class represents a cross section made of a pair of angles.</summary>
	internal class PairCssItem : CssItemBase, ICssItem
	{
        static public Guid ID = CssItem_GUID._2Lu;
        /// <summary> Param indexes </summary>
		internal enum Param : int
		{
			/// <summary> Geometry param Index = 2</summary>
			gGeom = 2,
			/// <summary> Cross Section Shape param Index = 0</summary>
			Shape = 0,
			/// <summary> Distance between flanges </summary>
			Distance = 4,
			/// <summary> Material group param Index = 3</summary>
			gMater = 3,
			/// <summary> Material param Index = 1</summary>
			Mater = 1,
			/// <summary>
			/// Shorter leg length (bi) 
			/// </summary>
			ShortLegUp = 5,
			/// <summary>
			/// Mirror Y-Axis
			/// </summary>
			MirrorY = 6,
        }

		public PairCssItem() : base()
		{
		}
		#region ICssItem Members

		/// <summary>
		/// Builds the parameter layout. Groups 2 and 3 only head the geometry and material
		/// sections. The shape object goes into slot 0, which matches Param.Shape. Both flags start
		/// as false, the distance is declared with 0.01 and the millimetre unit, and the material
		/// is preset to steel.
		/// </summary>
		LibItemDefine ICssItem.Define(CI.ApplicationSettings.PreDesign.PreferredRounding preferredRounding)
		{
			LibItemDefine define = new LibItemDefine(this, CIStrings._2L, "");

			// geometry
			define.AddGroup((int)Param.gGeom, CIStrings.Geometry, "");

			define.AddObject(0, CIStrings.Shape, CIStrings._2L, new CssMprlData(), true);
			define.AddBoolParam((int)Param.ShortLegUp, CIStrings.ShortLegUp, CIStrings.ShortLegUp, false);
			// mirror along Y-axis
			define.AddBoolParam((int)Param.MirrorY, CIStrings.MirrorY, CIStrings.MirrorY, false);
			define.AddDoubleParam((int)Param.Distance, CIStrings.Distance, CIStrings.Distance, 0.01, TypeUnit.mm);

			// material
			define.AddGroup((int)Param.gMater, CIStrings.Material, "");
			define.AddObject((int)Param.Mater, CIStrings.Material, CIStrings.Steel, new MaterialMprlData().Set_(MaterialType.MT_STEEL),
				true);
			return define;
		}
		/// <summary>
		/// Gives the base class its extra options; the only one set is KeepZeroGeometry, which is
		/// false.
		/// </summary>
		protected override CssAddData GetAddData(LibItemData data)
		{
			CssAddData addData = new CssAddData();
			addData.KeepZeroGeometry = false;

			return addData;
        }

		/// <summary>
		/// The base update runs first. The cast below throws InvalidCastException if the section is
		/// not a CrossSection2Lu.
		/// </summary>
		public override void UpdateCrossSection(LibItemData data, ICrossSection iCrossSection, int materialId)
		{
			base.UpdateCrossSection(data, iCrossSection, materialId);
			CssMprlData shape = data.ReadObject<CssMprlData>(0);

			CrossSection2Lu cSec2L = (CrossSection2Lu)iCrossSection;
			
			//Possible issue for updating, when CSS path (ObjectPath) stored in WS is wrong 
			//compare path in single part
			string path = GetPathStringForItem(cSec2L);
			// If the stored item path matches the computed path, that path is written to slot -1
			// once. Otherwise the object path is written first, but only when it differs, and the
			// computed path is written after it.
			if (AreEqualButNotNull(GetPathForItem(iCrossSection), path))
			{
				data.WriteObject(-1, new StringParam { Value = path 
				});
			}
			else
			{
				string pathObject = GetPathForObject(iCrossSection);
				if (!(path == pathObject))
				{
					StringParam stringParam = new StringParam();
					stringParam.Value = pathObject;
					data.WriteObject(-1, stringParam);
				}
				data.WriteObject(-1, new StringParam { Value = path
				});
			}
			// general, 0
			UpdateCssType(shape, cSec2L.GetFirstLeg());
			data.WriteObject(0, shape);
			// Distance, 4
			UpdateDoubleValue(data, 4, cSec2L.DistaceBetweenProfiles);
			// Short leg up, 5
			UpdateBoolValue(data, 5, cSec2L.ShortLegUp);
			// Mirror Y, 6
			UpdateBoolValue(data, 6, cSec2L.MirrorY);

			// material
			UpdateMaterial(1, data, materialId, cSec2L.Material);
		}

		/// <summary>
		/// Reads every slot before choosing how to build. This keeps the read order independent of
		/// which branch is taken.
		/// </summary>
		public override ICrossSection GetCrossSection(LibItemData data, ICssFactory cssFactory, IMaterialContainerConversionTable convTable, int id = 0)
		{
			IMaterial material = GetMaterial(data, convTable, 1, MaterialType.MT_STEEL);
			double dist = data.ReadDouble(4);
			var skt = data.ReadObject<CssMprlData>(0);
			bool mirrorY = data.ReadBool(6);
			bool shortLegUp = data.ReadBool(5);
			ICrossSection cs;

			var iplate = skt.Items.FirstOrDefault();
            // With no type id, the section is built from five raw values of the first nested item.
            // The value at index 1 is passed before the value at index 0.
            if (skt.TypeID.Equals(Guid.Empty))
            {
                if (skt.Items.FirstOrDefault()?.Items.FirstOrDefault() != null)
                {
                    cs = cssFactory.GetPair(material, (skt.Items.FirstOrDefault()?.Items.FirstOrDefault())
                        .AsDouble(1), (skt.Items.FirstOrDefault()?.Items.FirstOrDefault()).AsDouble(0), (skt.Items.FirstOrDefault()?.Items.FirstOrDefault()).AsDouble(2), (skt.Items.FirstOrDefault()?.Items.FirstOrDefault()).AsDouble(3),
                        (skt.Items.FirstOrDefault()?.Items.FirstOrDefault()).AsDouble(4), dist, mirrorY, shortLegUp, id);
                    UpdateMaterialContainerConversionTable(data, cs, material.Id);
                    // Plates are applied only when the shape has at least one item. The same shape
                    // data updates both legs before SetAdditionalPlates runs.
                    if (iplate != null)
                    {
                        var plate = cs as PairCrossSection;
                        UpdateCssGeometryFromAdditionalPlate(skt, plate.GetFirstLeg());
                        UpdateCssGeometryFromAdditionalPlate(skt, plate.GetSecondLeg());
                        plate.SetAdditionalPlates();
                    }
                    return cs;
                }
            }

            // This is the normal path, which lets the factory resolve the shape by its type id.
            cs = cssFactory.GetPair(material, skt, dist, mirrorY, 
                shortLegUp, skt.TypeID, id);
			UpdateMaterialContainerConversionTable(data, cs, material.Id);
			// An empty result triggers a rebuild from raw dimensions. If no nested item exists,
			// the empty section is kept, and plates are still applied when the shape has an item.
			if (cs.Components.Items.Count == 0)
			{
				if (skt.Items.FirstOrDefault()?.Items.FirstOrDefault() != null)
				{
					cs = cssFactory.GetPair(material, (skt.Items.FirstOrDefault()?.Items.FirstOrDefault())
						.AsDouble(1), (skt.Items.FirstOrDefault()?.Items.FirstOrDefault()).AsDouble(0), (skt.Items.FirstOrDefault()?.Items.FirstOrDefault()).AsDouble(2), (skt.Items.FirstOrDefault()?.Items.FirstOrDefault()).AsDouble(3),
						(skt.Items.FirstOrDefault()?.Items.FirstOrDefault()).AsDouble(4), dist, mirrorY, shortLegUp, id);
				}
				if (iplate != null)
				{
					var plate = cs as PairCrossSection;
					UpdateCssGeometryFromAdditionalPlate(skt, plate.GetFirstLeg());
					UpdateCssGeometryFromAdditionalPlate(skt, plate.GetSecondLeg());
					plate.SetAdditionalPlates();
				}
			}
			return cs;
        }

		/// <summary>
		/// Material is validated first. The text written to slot -1 is "2L-" followed by the
		/// shape's string form.
		/// </summary>
		ValidateResult ICssItem.Validate(LibItemData data)
		{
			ValidateResult result = new ValidateResult();
			ValidateMaterial(data, ref result);
			var skt = data.ReadObject<CssMprlData>(0);
			double dist = data.ReadDouble(4);

			// short description
			data.WriteObject(-1, CIStrings._2L + "-" + skt);

			// checks
			string msg = "";

			// Only a negative distance is rejected, so zero passes. For example, -0.5 sets IsValid
			// to false and returns CIStrings._2L_001 without setting Data.
			if (dist < 0)
			{
				msg = CIStrings._2L_001;
			}
			if (msg != "")
			{
				result.IsValid = false;
				result.Msg = msg;
				return result;
			}

			result.IsValid = true;
			result.Data = data;

			return result;
        }

		/// <summary>
		/// Accepts any value above -1e-10, so zero and tiny rounding negatives pass. For example,
		/// -1e-12 is accepted, while -0.001 fails with a message built from 0.0 and the length
		/// unit.
		/// </summary>
		protected override bool TestCssDimension(double value, ref string message)
		{
			if (value > -1e-10)
			{
				return true;
			}
			message = String.Format(CIStrings._2L_012, 0.0, myUnitLength);
			return false;
		}

		public System.Windows.Media.Imaging.BitmapImage HelpPicture()
		{			
			return null;
		}

		#endregion
	}
}
