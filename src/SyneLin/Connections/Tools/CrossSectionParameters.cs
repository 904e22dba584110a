using GALVENO.StructModel.Libraries.CrossSection;
using System;
using System.Linq;
using CrossSectionType = GALVENO.StructModel.Libraries.CrossSection.CrossSectionType;
using CI.Geometry2D.Shapes.Steel;
using CI.Geometry2D;
using GALVENO.StructModel.Steel;

namespace SyneLin.Connections.Tools
{
	public class CrossSectionParameters : ICrossSectionParameters
	{
		/// <summary>
		/// The only data source; CSSType reads through it on every access.
		/// </summary>
		private readonly ICrossSection m_crossSection;

		public CrossSectionParameters(ICrossSection crossSection)
		{
			m_crossSection = crossSection;
			// All parameter properties have private setters and are filled only during this call.
			AssertParameters();
		}

		#region Parameters

		public bool IsWelded { get; private set; }
		public bool HasOneSidedOutstandFlanges { get; private set; }
		public bool HasTwoSidedOutstandFlanges { get; private set; }
		public double TopFlangeThickness { get; private set; }
		public double TopFlangeWidth { get; private set; }
		public double BottomFlangeThickness { get; private set; }
		public double BottomFlangeWidth { get; private set; }
		public double FlangesTaper { get; private set; }
		public double FlangeBevelRadius { get; private set; }
		public double WebThickness { get; private set; }
		public double WebRootRadius { get; private set; }
		public double TotalDepth { get; private set; }
		public double TopFlangeWebWeldLegSize { get; private set; }
		public double BottomFlangeWebWeldLegSize { get; private set; }
		public double TopDistanceToStraightPortionOfWeb { get; private set; }
		public double BottomDistanceToStraightPortionOfWeb { get; private set; }
		public double TopStraightPortionOfFlange { get; private set; }
		public double BottomStraightPortionOfFlange { get; private set; }
		public double TopDistanceFromFlangeEdgeToWebSurface { get; private set; }
		public double BottomDistanceFromFlangeEdgeToWebSurface { get; private set; }

		/// <summary>
		/// Not cached: it queries the cross-section each time it is read.
		/// </summary>
		public CrossSectionType CSSType { get { return m_crossSection.GetCssType(); } }
		#endregion

		private void AssertParameters()
		{
			// Manual and library variants of each shape share one setter.
			switch ( this.GetTypeOfBasicShape() )
			{
				case CrossSectionType.IrecSteelCSS:
				case CrossSectionType.manualIrecSteelCss:
					SetIrecFromCss();
					break;

				case CrossSectionType.WeldedI:
				case CrossSectionType.manualWeldedI:
					SetWeldedI();
					break;

				case CrossSectionType.ChannelSteel:
				case CrossSectionType.manualChannelCss:
					SetChannelFromCss();
					break;

				default:
					// The shape type is fetched a second time just to build the message.
					throw new NotSupportedException(string.Concat("We currently do not support this type of profile. The type of basic shape was: ", this.GetTypeOfBasicShape()));
			}
		}

		private void SetChannelFromCss()
		{
			// The flag is set before the cast, so it stays true even when the first sub-shape is
			// not a CssSteelChannel and every dimension is left at zero.
			HasOneSidedOutstandFlanges = true;
			IBasicShape shape = m_crossSection.BasicShape.SubShapes.First();
			CssSteelChannel css = shape as CssSteelChannel;

			if (css != null)
			{
				TotalDepth = css.Depth;
				TopFlangeWidth = BottomFlangeWidth = css.Width;
				TopFlangeThickness = BottomFlangeThickness = css.Tf;
				WebThickness = css.Tw;
				FlangeBevelRadius = css.R1;
				WebRootRadius = css.Rw;
				FlangesTaper = css.FlangeSlope;

				// Top and bottom share one value; IsWelded is false here, so the fillet term is
				// WebRootRadius.
				TopDistanceToStraightPortionOfWeb = BottomDistanceToStraightPortionOfWeb = GetTopDistanceToStraightPortionOfWeb();

				// A channel flange projects to one side only, so the full width is used rather
				// than half. For example, width 80, web 6 and radius 8 give 66.
				TopStraightPortionOfFlange = BottomStraightPortionOfFlange = TopFlangeWidth - WebThickness - WebRootRadius;

				TopDistanceFromFlangeEdgeToWebSurface = BottomDistanceFromFlangeEdgeToWebSurface = TopFlangeWidth - WebThickness;
			}
		}


		private void SetWeldedI()
		{
			// IsWelded must be set before the derived helpers run, because it makes them use the
			// weld leg instead of the root radius.
			IsWelded = true;
			HasTwoSidedOutstandFlanges = true;
			var css = m_crossSection as CrossSectionWeldedI;

			if (css != null)
			{
				// Depth adds two flange thicknesses to h; for example, h 300 and tf 10 give 320.
				TotalDepth = css.h + 2 * css.tf;
				TopFlangeWidth = BottomFlangeWidth = css.b;
				TopFlangeThickness = BottomFlangeThickness = css.tf;
				WebThickness = css.tw;

				// Welds 0 and 1 feed the top and bottom flanges, so the array needs at least two
				// entries or indexing throws.
				TopFlangeWebWeldLegSize = ArraySizeWeldUnderFlange(css.ArrayOfWelds[0]);
				BottomFlangeWebWeldLegSize = ArraySizeWeldUnderFlange(css.ArrayOfWelds[1]);

				// FlangesTaper is never set for welded sections, so it stays 0 and the taper
				// increment is zero.
				TopDistanceToStraightPortionOfWeb = GetTopDistanceToStraightPortionOfWeb();
				BottomDistanceToStraightPortionOfWeb = GetBottomDistanceToStraightPortionOfWeb();

				TopStraightPortionOfFlange = GetTopStraightPortionOfFlange();
				BottomStraightPortionOfFlange = GetBottomStraightPortionOfFlange();

				// Half the outstand on each side of the web; for example, (200 - 10) / 2 = 95.
				TopDistanceFromFlangeEdgeToWebSurface = (TopFlangeWidth - WebThickness) / 2;
				BottomDistanceFromFlangeEdgeToWebSurface = (BottomFlangeWidth - WebThickness) / 2;

				return;
			}

			// Reached only when the symmetric cast fails; if neither cast matches, only the two
			// flags are set.
			var cssAssym = m_crossSection as CrossSectionWeldedIAsym;
			if (cssAssym != null)
			{
				TotalDepth = cssAssym.h + cssAssym.tf + cssAssym.tfb;
				TopFlangeWidth = cssAssym.b;
				BottomFlangeWidth = cssAssym.bb;
				TopFlangeThickness = cssAssym.tf;
				BottomFlangeThickness = cssAssym.tfb;
				WebThickness = cssAssym.tw;

				TopFlangeWebWeldLegSize = ArraySizeWeldUnderFlange(cssAssym.ArrayOfWelds[0]);
				BottomFlangeWebWeldLegSize = ArraySizeWeldUnderFlange(cssAssym.ArrayOfWelds[1]);

				TopDistanceToStraightPortionOfWeb = GetTopDistanceToStraightPortionOfWeb();
				BottomDistanceToStraightPortionOfWeb = GetBottomDistanceToStraightPortionOfWeb();

				TopStraightPortionOfFlange = GetTopStraightPortionOfFlange();
				BottomStraightPortionOfFlange = GetBottomStraightPortionOfFlange();

				TopDistanceFromFlangeEdgeToWebSurface = (TopFlangeWidth - WebThickness) / 2;
				BottomDistanceFromFlangeEdgeToWebSurface = (BottomFlangeWidth - WebThickness) / 2;
			}

		}

		/// <summary>
		/// Returns 0 unless the weld reports IsHidden. Otherwise it scales SizeColdLength by √2, so
		/// 5 becomes about 7.07.
		/// </summary>
		private static double ArraySizeWeldUnderFlange(IComponentWeld weld)
		{
			if (!weld.IsHidden())
			{
				return 0;
			}
			return weld.SizeColdLength() * Math.Sqrt(2);
		}

		private void SetIrecFromCss()
		{
			HasTwoSidedOutstandFlanges = true;
			// Only the first sub-shape is examined, and a failed cast leaves dimensions at zero.
			CssSteelShapeIrec css = m_crossSection.BasicShape.SubShapes.First() as CssSteelShapeIrec;

			if (css != null)
			{
				TotalDepth = css.Height;
				TopFlangeWidth = BottomFlangeWidth = css.Width;
				TopFlangeThickness = BottomFlangeThickness = css.FlangeThickness;
				WebThickness = css.WebThickness;
				WebRootRadius = css.Arc;
				FlangeBevelRadius = css.R2;

				FlangesTaper = css.FlangeSlope;

				// One value serves both flanges because top and bottom dimensions were assigned
				// equal just above.
				TopDistanceToStraightPortionOfWeb = BottomDistanceToStraightPortionOfWeb = GetTopDistanceToStraightPortionOfWeb();

				TopStraightPortionOfFlange = BottomStraightPortionOfFlange = GetTopStraightPortionOfFlange();

				TopDistanceFromFlangeEdgeToWebSurface = (TopFlangeWidth - WebThickness) / 2;
				BottomDistanceFromFlangeEdgeToWebSurface = (BottomFlangeWidth - WebThickness) / 2;
			}
		}

		private double GetTopDistanceToStraightPortionOfWeb()
		{
			// Welded sections use the weld leg as the fillet and rolled sections use the root
			// radius.
			double filletSize = IsWelded ? TopFlangeWebWeldLegSize : WebRootRadius;
			return TopFlangeThickness + GetFlangeTaperIncrement() + filletSize;
		}

		private double GetBottomDistanceToStraightPortionOfWeb()
		{
			double filletSize = IsWelded ? BottomFlangeWebWeldLegSize : WebRootRadius;
			return BottomFlangeThickness + GetFlangeTaperIncrement() + filletSize;
		}

		private double GetFlangeTaperIncrement()
		{
			if (m_crossSection.IsIShape())
			{
				return (TopFlangeWidth / 4 - WebThickness / 2 - WebRootRadius) * Math.Tan(FlangesTaper);
			}
			if (m_crossSection.IsUShape())
			{
				return (TopFlangeWidth / 2 - WebThickness - WebRootRadius) * Math.Tan(FlangesTaper);
			}
			return 0;
		}

		/// <summary>
		/// For example, width 200, web 10 and fillet 12 give 95 - 12 = 83.
		/// </summary>
		private double GetTopStraightPortionOfFlange()
		{
			double filletSize = IsWelded ? TopFlangeWebWeldLegSize : WebRootRadius;
			return (TopFlangeWidth - WebThickness) / 2 - filletSize;
		}

		private double GetBottomStraightPortionOfFlange()
		{
			double filletSize = IsWelded ? BottomFlangeWebWeldLegSize : WebRootRadius;
			return (BottomFlangeWidth - WebThickness) / 2 - filletSize;
		}
	}
}
