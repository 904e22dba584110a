/*
 * Builds parts of a SyneLin OpenModel from a Tekla selection: cross-section parameters from
 * parametric profile items, a centreline outline for a lipped C-like shape, an empty model with
 * origin settings, and connection points filled with beams, members, bolts, welds, plates and
 * other parts. The Add methods take an OpenModel such as the one CreateIDEAOpenModel returns.
 * AddConnectionToOpenModel makes a single connection point at the selected joint, while
 * AddMemberToOpenModel makes one for each Point3D in the model. Both cross-section builders take
 * their ids from the shared nextParameterId counter.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Geometry2D;
using PrideZa.Plugin;
using PrideZa.Tekla;
using PrideZa.TeklaShared.Descriptors;
using Singletons;
using System.Collections.Generic;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;
using Beam = Tekla.Structures.Model.Beam;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		/// <summary>
		/// Reads the profile's first four parameters by position and scales each by 1e-3, so 200
		/// becomes 0.2. Parameter 0 goes to h and parameter 1 to b, and both are also passed back
		/// to the caller. The profile needs at least four entries, each a ProfileItemParameter;
		/// otherwise the `as` casts yield null and reading Value throws.
		/// </summary>
		private CrossSection CreateCrossSection(LibraryProfileItem profileItem, System.Collections.Hashtable myParams, Material material, ParametricProfileItem profile, ProfileItem.ProfileItemSubTypeEnum subtype, ref double h, ref double b)
		{
			CrossSectionParameter out_crsc = new CrossSectionParameter();
			out_crsc.Id = nextParameterId++;
			out_crsc.Material = new ReferenceElement(material);
			out_crsc.Name = profileItem.ProfileName;

			var webThickness = profile.aProfileItemParameters[0] as ProfileItemParameter;
			ProfileItemParameter fwidth = profile.aProfileItemParameters[1] as ProfileItemParameter;
			ProfileItemParameter height = profile.aProfileItemParameters[2] as ProfileItemParameter;
			ProfileItemParameter flangeThickness = profile.aProfileItemParameters[3] as ProfileItemParameter;

			b = fwidth.Value * 1e-3;
			double h1 = height.Value * 1e-3;
			h = webThickness.Value * 1e-3;
			double ft = flangeThickness.Value * 1e-3;

			out_crsc.FillSYMTOUBPOLY2F(h, b, h1, ft, 1e-05, 0.001, 0, false);

			return out_crsc;
		}

		/// <summary>
		/// Reads the same four positional parameters as CreateCrossSection, but uses the Property
		/// names of the first two to decide whether each one sets h or b. If both choose the same
		/// output, the other ref argument keeps the value the caller passed in.
		/// </summary>
		private CrossSection CreateCrossSectionWithChecks(LibraryProfileItem profileItem, System.Collections.Hashtable myParams, Material material, ParametricProfileItem profile, ProfileItem.ProfileItemSubTypeEnum subtype, ref double h, ref double b)
		{
			CrossSectionParameter out_crsc = new CrossSectionParameter();
			out_crsc.Id = nextParameterId++;
			out_crsc.Material = new ReferenceElement(material);
			out_crsc.Name = profileItem.ProfileName;

			var webThickness = profile.aProfileItemParameters[0] as ProfileItemParameter;
			ProfileItemParameter fwidth = profile.aProfileItemParameters[1] as ProfileItemParameter;
			ProfileItemParameter height = profile.aProfileItemParameters[2] as ProfileItemParameter;
			ProfileItemParameter flangeThickness = profile.aProfileItemParameters[3] as ProfileItemParameter;

			var h1 = height.Value * 1e-3;
			var ft = flangeThickness.Value * 1e-3;

			// When parameter 0 is tagged HeightKey, its value goes to b; otherwise it goes to h.
			if (string.Equals(webThickness.Property, HeightKey))
			{
				b = webThickness.Value * 1e-3;
			}
			else
			{
				h = webThickness.Value * 1e-3;
			}

			// When parameter 1 is tagged GradeAttributeName, it sets h. Otherwise it is a width
			// with both flange thicknesses removed, for example 200 and 10 give 0.2 - 2 * 0.01 =
			// 0.18.
			if (string.Equals(fwidth.Property, GradeAttributeName))
			{
				h = fwidth.Value * 1e-3;
			}
			else
			{
				b = fwidth.Value * 1e-3;
				b = b - ft * 2.0;
			}

			out_crsc.FillPLATE_TITLE(h, b, h1, ft, 1e-05, 1e-05, 1e-05, 1e-05, 1e-05, false);

			return out_crsc;
		}

		/// <summary>
		/// Traces an open five-segment polyline through the middle of the wall: top lip end, top
		/// flange, web, bottom flange, bottom lip end. Corner points are inset by half the
		/// thickness. For example, height 100, widthT 50, thickness 4 and lipT 15 start at (48, 85)
		/// and then go to (48, 98), (2, 98) and (2, 2).
		/// </summary>
		public static Region2D CreateCenterline_CC(double height, double widthT, double widthB, double thickness, double lipT, double lipB)
		{
			Region2D region = new Region2D();
			PolyLine2D c = new PolyLine2D();
			Point2D p1 = new Point2D();
			p1.X = widthT - thickness * 0.5;
			p1.Y = height - lipT;
			c.StartPoint = p1;

			// Each segment sets only its EndPoint and begins where the previous one ended, so the
			// order of the Add calls defines the path.
			LineSegment2D seg1 = new LineSegment2D();
			Point2D p2 = new Point2D();
			p2.X = widthT - thickness * 0.5;
			p2.Y = height - thickness * 0.5;
			seg1.EndPoint = p2;
			c.Segments.Add(seg1);

			LineSegment2D seg2 = new LineSegment2D();
			Point2D p3 = new Point2D();
			p3.X = thickness * 0.5;
			p3.Y = height - thickness * 0.5;
			seg2.EndPoint = p3;
			c.Segments.Add(seg2);

			LineSegment2D seg3 = new LineSegment2D();
			Point2D p4 = new Point2D();
			p4.X = thickness * 0.5;
			p4.Y = thickness * 0.5;
			seg3.EndPoint = p4;
			c.Segments.Add(seg3);

			LineSegment2D seg4 = new LineSegment2D();
			Point2D p5 = new Point2D();
			p5.X = widthB - thickness * 0.5;
			p5.Y = thickness * 0.5;
			seg4.EndPoint = p5;
			c.Segments.Add(seg4);

			LineSegment2D seg5 = new LineSegment2D();
			Point2D p6 = new Point2D();
			p6.X = widthB - thickness * 0.5;
			// The bottom lip end sits at Y = lipB measured from the bottom edge, which mirrors the
			// top lip's height - lipT.
			p6.Y = lipB;
			seg5.EndPoint = p6;
			c.Segments.Add(seg5);

			region.Outline = c;

			return region;
		}

		public ConversionDictionaryString TableCrossSection
		{
			get { return this.crossSectionTable; }
			set { this.crossSectionTable = value; }
		}

		public ConversionDictionaryString TableMaterials
		{
			get { return this.materialIdDictionary; }
			set { this.materialIdDictionary = value; }
		}

		/// <summary>
		/// Also stores the country code on this instance. The returned model does not use a
		/// cross-section conversion table.
		/// </summary>
		public OpenModel CreateIDEAOpenModel(CountryCode countryCode)
		{
			CountryCode = countryCode;
			OpenModel openModel = new OpenModel();
			OriginSettings origSettings = new OriginSettings();
			origSettings.CrossSectionConversionTable = CrossSectionConversionTable.NoUsed;
			origSettings.CountryCode = countryCode;
			openModel.OriginSettings = origSettings;
			return openModel;
		}

		public void AddConnectionToOpenModel(OpenModel openModel, SelectedItemsInTS teklaSelection, ConnectionDescriptor connectionDescriptor)
		{
			var connectionPoint = new ConnectionPoint();
			var point = ConvertPoint(teklaSelection.Joint, openModel);
			connectionPoint.Node = new ReferenceElement(point);

			var beamNameList = new List<string>();
			foreach (Beam beam in teklaSelection.Beams)
			{
				beamNameList.Add(beam.Profile.ProfileString);
			}
			// Sorting makes the id depend only on the set of profile strings, not on selection
			// order. Duplicate profiles stay in the list.
			beamNameList.Sort();

			connectionPoint.Id = ConversionSelectionIdTable.ToPointId(string.Join(ResourceStrings.Get(962), beamNameList));
			connectionPoint.Name = string.Format(ResourceStrings.Get(6797), connectionPoint.Id);
			var cd = new ConnectionData();
			cd.Id = connectionPoint.Id;
			openModel.Connections.Add(cd);

			// ConvertAdditionalParts receives the connection point before it is added to the
			// model. The other conversions run after that.
			ConvertAdditionalParts(openModel, connectionPoint, connectionDescriptor);
			openModel.AddObject(connectionPoint);
			ImportConnectionBeams(openModel, connectionDescriptor);
			ConvertSelectedMembers(openModel, connectionDescriptor);
			ConvertSelectedBolts(openModel, connectionPoint, connectionDescriptor);
			ConvertSelectedWeldFittings(openModel, connectionDescriptor);
			ConvertSelectedPlates(openModel, connectionDescriptor);
			ConvertSelectedLoadBearingAndNonLoadBearingPart(openModel, connectionDescriptor);
		}

		public void AddMemberToOpenModel(OpenModel openModel, SelectedItemsInTS teklaSelection)
		{
			ConnectionDescriptorFactory connectionDescriptorFactory = new ConnectionDescriptorFactory();
			var connectionDescriptor = connectionDescriptorFactory.Create(teklaSelection.Joint, teklaSelection.Beams, teklaSelection.Parts);

			// This first descriptor is built at the joint and used only for additional parts, with
			// no connection point.
			ConvertAdditionalParts(openModel, null, connectionDescriptor);

			// Read after ConvertAdditionalParts, so the list includes any points that call added.
			List<Point3D> nodes = openModel.Point3D;

			foreach (var node in nodes)
			{
				var cogPoint = new Point(node.X, node.Y, node.Z);
				// Rebuilds the descriptor at each node, so every connection point gets the beams
				// and parts found around its own location.
				connectionDescriptor = connectionDescriptorFactory.Create(cogPoint, teklaSelection.Beams, teklaSelection.Parts);

				var connectionPoint = new ConnectionPoint();
				connectionPoint.Node = new ReferenceElement(node);
				connectionPoint.Id = node.Id;
				connectionPoint.Name = string.Format(ResourceStrings.Get(6797), connectionPoint.Id);
				openModel.AddObject(connectionPoint);

				ConvertNodeSetting(openModel, connectionPoint, connectionDescriptor);
				ImportConnectionBeams(openModel, connectionDescriptor);
				ConvertSelectedMembers(openModel, connectionDescriptor);
			}
		}
	}
}
