/*
 * Describes a library cross-section made of a rectangle standing on a trapezoidal sheet, stored as
 * six length parameters plus an optional concrete material. Define declares the slots, keyed by
 * Param values. UpdateCrossSection copies the dimensions of an existing cross-section into those
 * slots. GetCrossSection reads the slots back and has the factory build the shape. Validate checks
 * the values and regenerates data.Name, and UpdateCrossSection calls it before comparing names.
 */
using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;
using CI.CssOperations;
using CI.DataModel.Common;
using CI.Geometry2D.PcslShapes;
using CI.Math;
using CI.ServicesPresentTypes;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using GALVENO.StructModel.Validation;
using SyneLin.WsBasicTypes;
using SyneLin.WsLib;
using System;
using System.Windows.Media.Imaging;
using MaterialType = SyneLin.OpenModel.Material.MaterialType;

namespace SyneLin.WsLibCssService.Lib.Geometry
{
    class RectOnTrapezoidSheet : CssItemBase, ICssItem
	{
		/// <summary>
		/// The integer value of each member is the slot key used by every read and write below, so
		/// reordering members changes which slot each dimension maps to.
		/// </summary>
		private enum Param
        {
            gGeom,
            bw, h,
            sh, swA, swB, swBTot,
            gMater, Mater
        }

        public RectOnTrapezoidSheet() : base() { }

        public static Guid ID = CssItem_GUID.RectOnTrapezoidSheet;

        LibItemDefine ICssItem.Define(PreferredRounding preferredRounding)
        {
            var pd = new LibItemDefine(this, Names.RectOnTrapezoidSheet, "");

            pd.AddObject((int)Param.gGeom, Names.gGeom, "");
			// Defaults are plain lengths with no rounding preference applied, e.g. bw 1.035 and h
			// 0.2.
			pd.AddObject((int)Param.bw, "bw", Names.TrapezoidSheetBw, 1.035, SyneLin.Common.TypeUnit.unitLength);
			pd.AddObject((int)Param.h, "h", Names.TrapezoidSheetH, 0.2, SyneLin.Common.TypeUnit.unitLength);
			pd.AddObject((int)Param.sh, "sh", Names.TrapezoidSheetSh, 0.035, SyneLin.Common.TypeUnit.unitLength);
			pd.AddObject((int)Param.swA, "swA", Names.TrapezoidSheetSwA, 0.112, SyneLin.Common.TypeUnit.unitLength);
			pd.AddObject((int)Param.swB, "swB", Names.TrapezoidSheetSwB, 0.035, SyneLin.Common.TypeUnit.unitLength);
			pd.AddObject((int)Param.swBTot, "swBTot", Names.TrapezoidSheetSwBTot, 0.095, SyneLin.Common.TypeUnit.unitLength);

			pd.AddObject((int)Param.gMater, Names.gMater, "");
			var material = new MaterialMprlData();
			material.MaterialType = MaterialType.Concrete;
            // The material slot is nullable and seeded with an empty concrete material, so the
            // default type is concrete.
            pd.AddObject((int)Param.Mater, Names.Mater, "", material,
                nullable: true, unitType: SyneLin.Common.TypeUnit.unitNone, typeCode: null);

            return pd;
        }

        public override void UpdateCrossSection(LibItemData data, GALVENO.StructModel.Libraries.CrossSection.ICrossSection iCrossSection, int materialId)
        {
			this.UpdateCrossSectionCommon(data, iCrossSection, materialId);

			// Requires component 0 to carry this exact geometry type; any other geometry makes the
			// cast yield null and the next line throws.
			var shape = iCrossSection.Components.Items[0].Geometry as CI.Geometry2D.RectOnTrapezoidSheet;
			data.WriteObject((int)Param.bw, shape.bw);
			data.WriteObject((int)Param.h, shape.h);
			data.WriteObject((int)Param.sh, shape.sh);
			data.WriteObject((int)Param.swA, shape.swA);
			data.WriteObject((int)Param.swB, shape.swB);
			data.WriteObject((int)Param.swBTot, shape.swBTot);

			// Called for its side effect of regenerating data.Name from bw and h, which the
			// comparison below relies on.
			ValidateResult valres = this.Validate(data);

			string name = data.Name;
			// The generated name is kept either way; a differing cross-section name is preserved
			// separately in slot -1 as a StringParam.
			if (iCrossSection.Name == name)
			{
				data.Name = name;
			}
			else
			{
				string title = iCrossSection.Name;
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
            // Resolves the material through the conversion table, with concrete as the expected
            // type.
            var material = this.GetMaterial4Css(data, convTable, (int)Param.Mater, MaterialType.Concrete);

			var bw = data.ReadObject<double>((int)Param.bw);
			var h = data.ReadObject<double>((int)Param.h);
            var sh = data.ReadObject<double>((int)Param.sh);
			var swA = data.ReadObject<double>((int)Param.swA);
            var swB = data.ReadObject<double>((int)Param.swB);
            var swBtot = data.ReadObject<double>((int)Param.swBTot);
			var cs = cssFactory.CreateRectOnTrapezoidSheet(bw, h, sh, swA, swB, swBtot, material, id);
			// Naming runs after creation because it uses the resolved material's name.
			this.UpdateName(data, cs, material.Name);
			return cs;
        }

		ValidateResult ICssItem.Validate(LibItemData data)
		{
			ValidateResult valres = ValidateResult.get;

			this.Validate_Material(data, ref valres);

			double bw = data.ReadObject<double>((int)Param.bw);
			double sw = data.ReadObject<double>((int)Param.h);
			double sh = data.ReadObject<double>((int)Param.sh);
			double swA = data.ReadObject<double>((int)Param.swA);
			double swB = data.ReadObject<double>((int)Param.swB);
			double swBTot = data.ReadObject<double>((int)Param.swBTot);

			// Only bw and h feed the title, each divided by myUnitLength.Multiplier before
			// formatting.
			data.Name = Title.Get_("cm", Names.RectOnTrapezoidSheet, bw / myUnitLength.Multiplier, sw / myUnitLength.Multiplier);

			string str = "";
			// Checks are nested so that only the first failing value reports into str. For
			// example, with sh = 0 the sh check fails and swA, swB and swBTot are never examined.
			if (this.CheckPositive(bw, ref str))
            {
				if (this.CheckPositive(sw, ref str))
				{
					if (this.CheckPositive(sh, ref str))
					{
						if (this.CheckPositive(swA, ref str))
						{
							if (this.CheckPositive(swB, ref str))
							{
								// swBTot is checked by CheckRange against swB and bw; with the
								// defaults, 0.095 lies between 0.035 and 1.035.
								this.CheckRange(swBTot, ref str, swB, bw);
							}
						}
					}
				}
			}
			// Any message in str marks the data invalid and returns without attaching the data.
			if (str != "")
			{
				valres.Valid = false;
				valres.Message = str;
				return valres;
			}

			valres.Valid = true;
			valres.Data = data;

			return valres;
		}

		public BitmapImage HelpPicture()
		{
			// The picture path is the library application directory joined with a fixed resource
			// name, used as an absolute URI.
			return new BitmapImage(
				new Uri(System.IO.Path.Combine(SyneLin.WsBasicTypes.WsBasicTypes.WsLib_AppDirectory.Get(),
				"CSS_RectangleOnTrapezoidalSheet"), UriKind.Absolute));
		}
	}
}
