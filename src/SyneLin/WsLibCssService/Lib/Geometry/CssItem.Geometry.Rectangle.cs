/*
 * Describes a library cross-section for a solid rectangle with width, height and an optional
 * concrete material. Define declares the slots, keyed by Param values, with defaults chosen by the
 * rounding preference. UpdateCrossSection copies an existing cross-section's dimensions and
 * material into those slots. GetCrossSection rebuilds a shape from the slots through the factory.
 * Validate regenerates data.Name and rejects non-positive sizes.
 */
using SyneLin.OpenModel.Geometry2D;
using SyneLin.WsLib;
using System;
using System.Windows.Media.Imaging;
using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;
using CI.DataModel.Common;
using CI.Geometry2D;
using CI.Math;
using CI.ServicesPresentTypes;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using GALVENO.StructModel.Validation;
using SyneLin.WsBasicTypes;
using CI.CssOperations;
using MaterialType = SyneLin.OpenModel.Material.MaterialType;

namespace SyneLin.WsLibCssService.Lib.Geometry
{
	class Rectangle : CssItemBase, ICssItem
	{
		/// <summary>
		/// Member order fixes the integer slot keys shared by Define, the reads and writes, and
		/// Validate.
		/// </summary>
		internal enum Param
		{
			gGeom,
			W,
			H,
			gMater, Mater
		};

		public Rectangle() : base() { }

		public static Guid ID = CssItem_GUID.Rectangle;

		LibItemDefine ICssItem.Define(PreferredRounding preferredRounding)
		{
			var pd = new LibItemDefine(this, Names.Rectangle, "");

			pd.AddObject((int)Param.gGeom, Names.gGeom, "");
			// Metric rounding defaults to 0.5 high by 0.3 wide; any other preference uses 20 and
			// 12 multiples of IN.
			pd.AddObject((int)Param.H, "h", Names.RectangleHeight,
				(preferredRounding == PreferredRounding.Metric) ? 0.5 : 20 * IN,
				SyneLin.Common.TypeUnit.unitLength);
			pd.AddObject((int)Param.W, "w", Names.RectangleWidth,
				(preferredRounding == PreferredRounding.Metric) ? 0.3 : 12 * IN,
				SyneLin.Common.TypeUnit.unitLength);
			pd.AddObject((int)Param.gMater, Names.gMater, "");
			var material = new MaterialMprlData();
			material.MaterialType = MaterialType.Concrete;
			pd.AddObject((int)Param.Mater, Names.Mater, "", material,
				nullable: true, unitType: SyneLin.Common.TypeUnit.unitNone, typeCode: null);

			return pd;
		}
		public override void UpdateCrossSection(LibItemData data, GALVENO.StructModel.Libraries.CrossSection.ICrossSection iCrossSection, int materialId)
		{
			this.UpdateCrossSectionCommon(data, iCrossSection, materialId);

			// Reads through IRectangularShape, so any geometry exposing Width and Height fits;
			// geometry without that interface yields null and throws on the next line.
			var shape = iCrossSection.Components.Items[0].Geometry as IRectangularShape;
			data.WriteObject((int)Param.W, shape.Width);
			data.WriteObject((int)Param.H, shape.Height);

			// Run before the name comparison because it rewrites data.Name from the copied sizes.
			ValidateResult result = this.Validate(data);

			string name = data.Name;
			if (iCrossSection.Name == name)
			{
				data.Name = name;
			}
			else
			{
				string title = iCrossSection.Name;
				// A cross-section name that differs from the generated one is kept in slot -1,
				// while data.Name stays generated.
				if (name != title)
				{
					var stringParam = new StringParam();
					stringParam.Set(title);
					data.WriteObject(-1, stringParam);
				}
				data.Name = name;
			}
			this.UpdateMaterialParam((int)Param.Mater, data, materialId, iCrossSection.Components.Items[0].Material);
        }

		public override GALVENO.StructModel.Libraries.CrossSection.ICrossSection GetCrossSection(LibItemData data,
			GALVENO.StructModel.Libraries.CrossSection.ICssFactory cssFactory, IMaterialContainerConversionTable convTable, int id = 0)
		{
			var material = this.GetMaterial4Css(data, convTable, (int)Param.Mater, MaterialType.Concrete);
			var w = data.ReadObject<double>((int)Param.W);
            var h = data.ReadObject<double>((int)Param.H);
			var cs = cssFactory.CreateRectangle(w, h, material, id);
			this.UpdateName(data, cs, material.Name);
			return cs;
		}

		ValidateResult ICssItem.Validate(LibItemData data)
		{
			ValidateResult valres = ValidateResult.get;

			this.Validate_Material(data, ref valres);
			double w = data.ReadObject<double>((int)Param.W);
			double h = data.ReadObject<double>((int)Param.H);

			// The title lists height before width, each divided by myUnitLength.Multiplier.
			data.Name = Title.Get_("cm", Names.Rectangle, h / myUnitLength.Multiplier, w / myUnitLength.Multiplier);

			string str = "";
			// h is only checked when w passes, so at most one message is produced.
			if (this.CheckPositive(w, ref str))
			{
				this.CheckPositive(h, ref str);
			}

			if (str != "")
			{
				// Unlike the trapezoid-sheet item, the invalid result here still carries the data.
				valres.Valid = false;
				valres.Data = data;
				valres.Message = str;
				return valres;
			}

			valres.Valid = true;
			valres.Data = data;

			return valres;
		}

		public System.Windows.Media.Imaging.BitmapImage HelpPicture()
		{
			return new BitmapImage(
                new Uri(System.IO.Path.Combine(SyneLin.WsBasicTypes.WsBasicTypes.WsLib_AppDirectory.Get(), "CSS_rectangle"), UriKind.Absolute));
		}
	}
}
