/*
 * Converts Tekla parametric profile catalog items into cross-section objects for hollow, round,
 * plate and angle shapes. Each method reads dimensions in millimetres from
 * pProfile.aProfileItemParameters, scales them to metres and writes the resulting width and
 * thickness back through its ref parameters. Each method builds its section from those values, and
 * every returned section takes its Id from the shared componentCounter field.
 */
using App.Singletons;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using PrideZa.BimApi;
using PrideZa.BimApi.Extensions;
using PrideZa.Plugin;
using System;
using System.Linq;
using Tekla.Structures.Catalogs;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		/// <summary>
		/// The first parameter d becomes the width and the second gives tw; thickness is set equal
		/// to the width. For example, d = 100 and b = 5 give width 0.1, tw 0.005 and
		/// AddPlateFromBox(0.05, 0.005).
		/// </summary>
		private CrossSection GetCrossSectionP(LibraryProfileItem profileCatalogDef, System.Collections.Hashtable pParameters,
		  Material material, ParametricProfileItem pProfile, ref double width, ref double thickness)
		{
			var css = new CrossSectionParameter();
			// The post-increment gives this section the current counter value and advances it, so
			// sections created by the methods here get successive ids.
			css.Id = componentCounter++;

			css.Material = new ReferenceElement(material);
			css.Name = profileCatalogDef.ProfileName;
			// The first two entries must be ProfileItemParameter objects, because a failed as-cast
			// yields null and reading Value on it throws.
			var d = pProfile.aProfileItemParameters[0] as ProfileItemParameter;
			var b = pProfile.aProfileItemParameters[1] as ProfileItemParameter;
			const double mmPerM = 1.0 / 1000.0;
			width = d.Value * mmPerM;
			var tw = b.Value * mmPerM;
			thickness = width;
			css.AddPlateFromBox(0.5 * width, tw);

			return css;
		}

		private CrossSection GetCrossSectionPHollowRect(LibraryProfileItem profileCatalogDef, System.Collections.Hashtable pParameters,
		  Material material, ParametricProfileItem pProfile, ProfileItem.ProfileItemSubTypeEnum subtype, ref double width, ref double thickness)
		{
			var css = new CrossSectionParameter();
			css.Id = componentCounter++;

			css.Material = new ReferenceElement(material);
			css.Name = profileCatalogDef.ProfileName;
			double h = 0.0, b = 0.0;
			const double mmPerM = 1.0 / 1000.0; // mm -> m
			// The rectangular subtype needs four parameters: h1 gives thickness, h2 gives width,
			// and rw and rf become b and h.
			if (subtype == ProfileItem.ProfileItemSubTypeEnum.PROFILE_P_RECTANGULAR)
			{
				var h1 = pProfile.aProfileItemParameters[0] as ProfileItemParameter;
				var h2 = pProfile.aProfileItemParameters[1] as ProfileItemParameter;
				var rw = pProfile.aProfileItemParameters[2] as ProfileItemParameter;
				var rf = pProfile.aProfileItemParameters[3] as ProfileItemParameter;
				width = h2.Value * mmPerM;
				thickness = h1.Value * mmPerM;
				b = rw.Value * mmPerM;
				h = rf.Value * mmPerM;
			}
			else
			{
				// The other subtypes read only two parameters: height fills both width and
				// thickness, and h is twice the flange value. For example, height 200 and flange
				// 10 give width = thickness = 0.2, b = 0.01 and h = 0.02.
				var hra = 0.0;
				var height = pProfile.aProfileItemParameters[0] as ProfileItemParameter;
				var flange = pProfile.aProfileItemParameters[1] as ProfileItemParameter;
				hra = height.Value * mmPerM;
				b = flange.Value * mmPerM;
				h = 2.0 * b;
				width = hra;
				thickness = hra;
			}
			// h is passed twice, so both of those arguments carry the same value in either branch.
			css.AddPlateFromCornerCurvedZArea(thickness, width, b, h, h, 0.0);
			return css;
		}

		private CrossSection GetCrossSectionPRound(LibraryProfileItem profileCatalogDef, System.Collections.Hashtable pParameters,
		  Material material, ParametricProfileItem pProfile, ProfileItem.ProfileItemSubTypeEnum subtype, ref double width, ref double thickness)
		{
			var css = new CrossSectionParameter();
			css.Id = componentCounter++;

			css.Material = new ReferenceElement(material);
			css.Name = profileCatalogDef.ProfileName;

			var d = pProfile.aProfileItemParameters[0] as ProfileItemParameter;
			// all dimensions as defined by Tekla
			width = d.Value * 0.001;
			thickness = width;

			// Only the width, already in metres, is passed here.
			css.AddPlateFromRectangleCenteredArea(width);

			return css;
		}

		private CrossSection GetCrossSectionPPlate(LibraryProfileItem profileCatalogDef, System.Collections.Hashtable pParameters,
		  Material material, ParametricProfileItem pProfile, ProfileItem.ProfileItemSubTypeEnum subtype, ref double width, ref double thickness)
		{
			var d = pProfile.aProfileItemParameters[0] as ProfileItemParameter;
			var tw = pProfile.aProfileItemParameters[1] as ProfileItemParameter;

			// Parameter order is not fixed, so each property key decides which output it fills. A
			// ref output that neither parameter targets keeps the caller's incoming value. For
			// example, if d is not ParameterKeyB and tw is ParameterKeyC, tw overwrites the width
			// taken from d and thickness is left unchanged.
			if (d.Property == ParameterKeyB)
			{
				thickness = d.Value * 0.001; // mm -> m
			}
			else
			{
				width = d.Value * 0.001; // mm -> m
			}

			if (tw.Property == ParameterKeyC)
			{
				width = tw.Value * 0.001; // mm -> m
			}
			else
			{
				thickness = tw.Value * 0.001; // mm -> m
			}

			// The outline is a width by thickness rectangle centred on the origin. It starts at
			// the bottom-left corner, goes up the left edge, across the top and down the right
			// edge.
			Region2D emptyMargins = new Region2D();
			PolyLine2D outline = new PolyLine2D();
			emptyMargins.Outline = outline;

			var width_2 = width * 0.5;
			var thickness_2 = thickness * 0.5;

			var p0m = new Point2D();
			p0m.X = -width_2;
			p0m.Y = -thickness_2;
			outline.StartPoint = p0m;

			var segments = outline.Segments;
			var p1m = new Point2D();
			p1m.X = -width_2;
			p1m.Y = thickness_2; // top

			segments.Add(new LineSegment2D { EndPoint = p1m });

			var p0p = new Point2D();
			p0p.X = width_2;
			p0p.Y = thickness_2; // top

			segments.Add(new LineSegment2D { EndPoint = p0p });

			var p1p = new Point2D();
			p1p.X = width_2;
			p1p.Y = -thickness_2; // bottom

			segments.Add(new LineSegment2D { EndPoint = p1p });

			if (outline.Segments.Count > 0)
			{
				// ReferenceEquals compares object identity, and the last end point p1p is a
				// different object from the start point. The closing segment back to the start is
				// therefore appended here.
				if (!ReferenceEquals(outline.StartPoint, outline.Segments[outline.Segments.Count - 1].EndPoint))
				{
					outline.Segments.Add(new LineSegment2D { EndPoint = outline.StartPoint });
				}
			}
			//  create plate from outline for Tekla profiles
			CssComponent cssComponent = new CssComponent();
			cssComponent.Material = new ReferenceElement(material);
			cssComponent.Id = 0;
			cssComponent.Geometry = emptyMargins;
			cssComponent.Phase = 1;

			CrossSectionComponent css = new CrossSectionComponent();
			css.Components.Add(cssComponent);
			css.Id = componentCounter++;
			css.Name = profileCatalogDef.ProfileName;

			return css;
		}


		/// <summary>	Creates a cross section. </summary>
		///
		/// <param name="profileCatalogDef">	The profile catalog definition. </param>
		/// <param name="pParameters">			Options for controlling the operation. </param>
		/// <param name="material">				The material. </param>
		/// <param name="pProfile">				The profile. </param>
		/// <param name="subtype">				The subtype. </param>
		/// <param name="width">				[in,out] The width. </param>
		/// <param name="thickness">			[in,out] The thickness. </param>
		///
		/// <returns>	The new cross section. </returns>
		private CrossSection GetCrossSectionPSectionAngle(LibraryProfileItem profileCatalogDef, System.Collections.Hashtable pParameters, Material material, ParametricProfileItem pProfile,
		  ProfileItem.ProfileItemSubTypeEnum subtype, ref double width, ref double thickness)
		{
			CrossSectionParameter css = new CrossSectionParameter();
			css.Id = componentCounter++;

			css.Material = new ReferenceElement(material);
			css.Name = profileCatalogDef.ProfileName;

			double dimensionB = 0.0;
			double dimensionA = 0.0;
			thickness = 0.0;
			width = 0.0;

			// Outputs were reset to zero above, so any dimension whose key never matches stays 0.
			// A later matching parameter overwrites an earlier one, and a non-ProfileItemParameter
			// entry throws InvalidCastException on the typed foreach cast.
			foreach (ProfileItemParameter param in pProfile.aProfileItemParameters)
			{
				if (param.Property == ResourceStrings.Get(7357))
				{
					thickness = param.Value * 0.001;
				}
				else if (param.Property == ResourceStrings.Get(7380))
				{
					width = param.Value * 0.001;
				}
				else if (param.Property == ResourceStrings.Get(7401))
				{
					dimensionA = param.Value * 0.001;
				}
				else if (param.Property == ResourceStrings.Get(7424))
				{
					dimensionB = param.Value * 0.001;
				}
			}

			// The section is turned by half a revolution, π radians.
			css.CrossSectionRotation = Math.PI;
			css.AddPlateFromAngle(width, thickness, dimensionA, dimensionB);

			return css;
		}

	}
}
