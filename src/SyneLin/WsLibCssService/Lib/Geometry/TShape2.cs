/*
 * Describes a T-shaped steel cross-section as a library item. Define lays out the editable slots
 * (group header, five lengths, material), Validate checks the lengths and writes a display name,
 * GetCrossSection reads the slots into the factory's T2 shape, and UpdateCrossSection copies an
 * existing shape back into the slots. All these methods share one slot numbering, given by Param,
 * so Define, the readers and the writers must change together. Slot -1 holds the name.
 */
using System;
using System.Windows.Media.Imaging;
using SyneLin.WsLib;
using SyneLin.WsLibCssService.Lib.Geometry;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using CI.Geometry2D;
using SyneLin.Common;
using GALVENO.StructModel.Sync;
using CI.ApplicationSettings.PreDesign;

namespace SyneLin.WsLibCssService.Lib.Geometry
{
	/// <summary>
	/// T tvar 2
	/// </summary>
	class TShape2 : CssItemBase, ICssItem
	{
		public static Guid ID = CssItem_GUID.TShape2;

		#region Enum

		/// <summary>
		/// Each member's value is a slot index for AddObject, ReadFloat and Write, so the order
		/// must match Define: slot 6 is the material group header and slot 7 the material itself.
		/// </summary>
		private enum Param : int
		{
			gGeom = 0,
			Height,
			Width,
			FlangeThickness,
			WebThickness,
			BottomFlangeThickness, //H - th - bf
			gMater,
			Mater
		}

		#endregion

		#region ICssItem

		LibItemDefine ICssItem.Define(PreferredRounding preferredRounding)
		{
			LibItemDefine define = Define(Ws_rs_lib.IconResource, "");
			define.AddObject(0, SR.CssGroup, "");

			// With mm1 rounding the defaults are plain numbers (H 0.6, W 0.45); otherwise they are
			// multiples of IN, here 25 * IN.
			define.AddObject(1, "H", " ", preferredRounding == PreferredRounding.mm1 ? 0.6 : 25 * IN, TypeUnit.Length);
			define.AddObject(2, "W", "", preferredRounding == PreferredRounding.mm1 ? 0.45 : 18 * IN, TypeUnit.Length);
			define.AddObject(3, "sh", "", preferredRounding == PreferredRounding.mm1 ? 0.2 : 8 * IN, TypeUnit.Length);
			define.AddObject(4, "th", "", preferredRounding == PreferredRounding.mm1 ? 0.16 : 6 * IN, TypeUnit.Length);
			define.AddObject(5, "bwh", " ", preferredRounding == PreferredRounding.mm1 ? 0.05 : 1.5 * IN, TypeUnit.Length);

			define.AddObject(6, SR.CssGroupMaterial, "");
			MaterialMprlData materialData = Ws_lib_instance.GetMaterialData();
			materialData.MaterialType = MaterialType.msSteel;
			define.AddObject(7, SR.FormMaterial, "", materialData, true);
			return define;
		}

		public override void UpdateCrossSection(LibItemData data, ICrossSection iCrossSection, int materialId)
		{
			base.UpdateCrossSection(data, iCrossSection, materialId);
			// Expects the first component to hold a ShapeT2; any other geometry makes the cast
			// yield null and the property reads below throw.
			ShapeT2 crossSection = (iCrossSection.CrossSectionComponents[0] as ComponentCrossSection).ModelGeometry as ShapeT2;
			data.Write(2, crossSection.Ws);
			data.Write(1, crossSection.H);
			data.Write(3, crossSection.Wf);
			data.Write(4, crossSection.W_TH);
			data.Write(5, crossSection.W_BW);

			ValidateResult validate = ValidateData(data);
			string name = GetName(data);
			// When the shape's own name equals the generated one, only that name is stored;
			// otherwise the shape's name is first written to slot -1 as a StringParam object, and
			// then the generated name is written.
			if (Equals(iCrossSection.Name, name))
			{
				data.Write(-1, name);
			}
			else
			{
				string _name_ = iCrossSection.Name;
				if (name != _name_)
				{
					StringParam st = StringParam.New();
					st.Value = _name_;
					data.WriteObject(-1, st);
				}
				data.Write(-1, name);
			}
			WriteMaterialParam((int)Param.Mater, data, materialId, (iCrossSection.CrossSectionComponents[0] as ComponentCrossSection).Material);
		}

		public override ICrossSection GetCrossSection(LibItemData data, ICssFactory cssFactory, IMaterialContainerConversionTable convTable, int id = 0)
		{
			IMaterial mat = GetMaterial(data, convTable, (int)Param.Mater, MaterialType.msSteel);
			double H = data.ReadFloat((int)Param.Height);
			double W = data.ReadFloat((int)Param.Width);
			double sh = data.ReadFloat((int)Param.FlangeThickness);
			double th = data.ReadFloat((int)Param.WebThickness);
			double bwh = data.ReadFloat((int)Param.BottomFlangeThickness);
			ICrossSection s = cssFactory.CreateCrossSection_T2(W, H, sh, th, bwh, mat, id);
			AddItemToUserLibrary(data, s, mat.Uid);
			return s;
		}

		ValidateResult ICssItem.Validate(LibItemData data)
		{
			ValidateResult result = ValidateResult.New();
			NameValidate(data, ref result);

			double H = data.ReadFloat((int)Param.Height);
			double W = data.ReadFloat((int)Param.Width);
			double sh = data.ReadFloat((int)Param.FlangeThickness);
			double th = data.ReadFloat((int)Param.WebThickness);
			double bwh = data.ReadFloat((int)Param.BottomFlangeThickness);

			// The name is built from the icon name and the height and width in the user length unit.
			data.Write(-1, string.Format("{0}: {1} × {2}", Ws_rs_lib.IconResource, H / myUnitLength, W / myUnitLength));

			string valid = "";
			// Each later check runs only when the earlier ones returned true, so valid carries the
			// message from the first failing length.
			if (DoubleValidate(H, ref valid))
			{
				if (DoubleValidate(W, ref valid) &&
					DoubleValidate(sh, ref valid) &&
					DoubleValidate(th, ref valid))
				{
					// Only the bottom value gets explicit bounds, 0 to double.MaxValue.
					DoubleValidate(bwh, ref valid, 0, double.MaxValue);
				}
			}


			if (valid != "")
			{
				result.IsValid = false;
				result.Message = valid;
				return result;
			}
			result.IsValid = true;
			result.WriteLine(data);
			return result;
		}
		#endregion

		/// <summary>
		/// Builds a new image from the help picture embedded in this assembly on every call.
		/// </summary>
		public System.Windows.Media.Imaging.BitmapImage HelpPicture()
		{
			return new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/SyneLin.WsLibCssService;component/ImageResource/TShape2.png", UriKind.Absolute));
		}
	}
}
