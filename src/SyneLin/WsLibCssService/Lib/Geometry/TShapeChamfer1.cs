/*
 * Describes a chamfered T-shaped steel cross-section as a library item in the same way as the
 * plain T. Define lays out the slots, Validate checks the lengths and builds a display name,
 * GetCrossSection turns the slots into the factory's T2 shape with six lengths, and
 * UpdateCrossSection copies an existing ShapeTChamfer1 back. The slot numbers, not the Param
 * names, link these methods: slot 3 holds hfh, slot 4 bw, slot 5 hf and slot 6 bwh in Define,
 * UpdateCrossSection and GetCrossSection alike.
 */
using CI.ApplicationSettings.PreDesign;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibCssService.Lib.Geometry;
using System;
using System.Windows.Media.Imaging;

namespace SyneLin.WsLibCssService.Lib.Geometry
{
	/// <summary>
	/// T tvar se zkosením 1
	/// </summary>
	class TShapeChamfer1 : CssItemBase, ICssItem
	{
		public static Guid ID = CssItem_GUID.BeamShapeTChamf1;

		#region Enum

		/// <summary>
		/// Values are slot indices: Height 1 through BottomWebHeight 6, then the material group
		/// header 7 and the material 8.
		/// </summary>
		private enum Param : int
		{
			gGeom = 0,
			Height,
			Width,
			WebWidth, //šířka stojiny
			FlangeHeight,//vyška horní pásnice (šířka)
			FlangeHeightHalf,//šířka spodní pásnice
			BottomWebHeight,//Od spodní pásnice dolů

			gMater,
			Mater
		}

		#endregion

		#region ICssItem

		LibItemDefine ICssItem.Define(PreferredRounding preferredRounding)
		{
			LibItemDefine define = Define(Ws_rs_lib.IconResource, "");
			define.AddObject(0, SR.CssGroup, "");
			define.AddObject(1, "H", " ", preferredRounding == PreferredRounding.mm1 ? 0.6 : 25 * IN, TypeUnit.Length);
			define.AddObject(2, "W", "", preferredRounding == PreferredRounding.mm1 ? 0.45 : 18 * IN, TypeUnit.Length);

			// Slots are added out of numeric order (4, 5, 3, then 6); the readers and writers
			// address them by number, not by the order of these calls.
			define.AddObject(4, "bw", " ", preferredRounding == PreferredRounding.mm1 ? 0.16 : 6 * IN, TypeUnit.Length);

			define.AddObject(5, "hf", " ", preferredRounding == PreferredRounding.mm1 ? 0.03 : IN, TypeUnit.Length);

			define.AddObject(3, "hfh", " ", preferredRounding == PreferredRounding.mm1 ? 0.2 : 8 * IN, TypeUnit.Length);


			define.AddObject(6, "bwh", "", preferredRounding == PreferredRounding.mm1 ? 0.05 : 2 * IN, TypeUnit.Length);

			define.AddObject(7, SR.CssGroupMaterial, "");
			MaterialMprlData materialData = Ws_lib_instance.GetMaterialData();
			materialData.MaterialType = MaterialType.msSteel;
			define.AddObject(8, SR.FormMaterial, "", materialData, true);
			return define;
		}

		public override void UpdateCrossSection(LibItemData data, ICrossSection iCrossSection, int materialId)
		{
			base.UpdateCrossSection(data, iCrossSection, materialId);
			// Expects the first component to hold a ShapeTChamfer1; any other geometry makes the
			// cast yield null and the reads below throw.
			ShapeTChamfer1 crossSection = (iCrossSection.CrossSectionComponents[0] as ComponentCrossSection).ModelGeometry as ShapeTChamfer1;
			data.Write(1, crossSection.H);
			data.Write(2, crossSection.W);
			data.Write(4, crossSection.Bw);
			data.Write(5, crossSection.Hf);
			data.Write(3, crossSection.Hfh);
			data.Write(6, crossSection.Bwh);

			ValidateResult validate = ValidateData(data);
			string name = GetName(data);
			// A matching name is stored alone; otherwise the shape's own name goes to slot -1 as a
			// StringParam object before the generated name.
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
			double W = data.ReadFloat((int)Param.Width);
			double H = data.ReadFloat((int)Param.Height);
			// FlangeHeight is slot 4 (bw), FlangeHeightHalf slot 5 (hf) and WebWidth slot 3 (hfh),
			// so each local takes the value Define labelled with the same name.
			double bw = data.ReadFloat((int)Param.FlangeHeight);
			double hf = data.ReadFloat((int)Param.FlangeHeightHalf);
			double hfh = data.ReadFloat((int)Param.WebWidth);
			double hfb = data.ReadFloat((int)Param.BottomWebHeight);

			// The factory receives the lengths in the order W, H, hf, bw, hfh, bottom.
			ICrossSection s = cssFactory.CreateCrossSection_T2(W, H, hf, bw, hfh, hfb, mat, id);
			AddItemToUserLibrary(data, s, mat.Uid);
			return s;
		}

		ValidateResult ICssItem.Validate(LibItemData data)
		{
			ValidateResult result = ValidateResult.New();
			NameValidate(data, ref result);

			double H = data.ReadFloat((int)Param.Height);
			double W = data.ReadFloat((int)Param.Width);
			// Here WebWidth reads slot 3 (hfh), FlangeHeight slot 4 (bw) and FlangeHeightHalf slot
			// 5 (hf).
			double bw = data.ReadFloat((int)Param.WebWidth);
			double hf = data.ReadFloat((int)Param.FlangeHeight);
			double hfh = data.ReadFloat((int)Param.FlangeHeightHalf);
			double hfb = data.ReadFloat((int)Param.BottomWebHeight);

			// If myUnitLength is 0.001, H 0.6 and W 0.45 give the name "<icon>: 600 × 450".
			data.Write(-1, string.Format("{0}: {1} × {2}", Ws_rs_lib.IconResource, H / myUnitLength, W / myUnitLength));

			string valid = "";
			// Checks run in the order H, W, slot 5, slot 3, slot 4, each only after the earlier
			// ones return true, so valid keeps the first failure's message.
			if (DoubleValidate(H, ref valid))
			{
				if (DoubleValidate(W, ref valid) && DoubleValidate(hfh, ref valid))
				{
					if (DoubleValidate(bw, ref valid))
					{
						DoubleValidate(hf, ref valid);
					}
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



		#endregion on ICssItem

		/// <summary>
		/// Builds a new image from the help picture embedded in this assembly on every call.
		/// </summary>
		public System.Windows.Media.Imaging.BitmapImage HelpPicture()
		{
			return new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/SyneLin.WsLibCssService;component/ImageResource/TShapeChamfer1.png", UriKind.Absolute));
		}
	}
}
