using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using PrideZa.LinkTools;
using PrideZa.Plugin;
using PrideZa.Tekla;
using PrideZa.TeklaShared.Descriptors;
using System;
using System.Collections.Generic;
using Tekla.Structures;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
  /// <summary>
  /// TeklaToLORDEREL
  /// </summary>
  public partial class TeklaToLORDEREL
  {
    /// <summary>
    /// Cross section dictionary
    /// </summary>
    public PrideZa.Plugin.ConversionDictionaryString TableCrossSection
    {
      get { return this.tableCrossSection; }
      set { this.tableCrossSection = value; }
    }

    /// <summary>
    /// Material dictionary
    /// </summary>
    public PrideZa.Plugin.ConversionDictionaryString TableMaterials
    {
      get { return this.tableMaterials; }
      set { this.tableMaterials = value; }
    }

    /// <summary>
    /// CreateIDEAOpenModel
    /// </summary>
    /// <param name="countryCode"></param>
    /// <returns>OpenModel</returns>
    public SyneLin.OpenModel.OpenModel CreateIDEAOpenModel(CountryCode countryCode)
    {
      this.CountryCode = countryCode;

      SyneLin.OpenModel.OpenModel openModel = new SyneLin.OpenModel.OpenModel();

      OriginSettings originSettings = new OriginSettings();
      // Sections are written out from their parameters directly, without going through a
      // conversion table.
      originSettings.CrossSectionConversionTable = CrossSectionConversionTable.NoUsed;
      originSettings.CountryCode = countryCode;
      openModel.OriginSettings = originSettings;

      return openModel;
    }

    /// <summary>
    /// AddConnectionToOpenModel
    /// </summary>
    /// <param name="openModel"></param>
    /// <param name="teklaSelection"></param>
    /// <param name="connectionDescriptor"></param>
    public void AddConnectionToOpenModel(OpenModel openModel, SelectedItemsInTS teklaSelection, ConnectionDescriptor connectionDescriptor)
    {
      // ============== Connection ============
      ConnectionPoint connectionPoint = new ConnectionPoint();

      // Node Max-Min
      Point3D node = GetMaxMinNode(this, teklaSelection.Joints, openModel);
      connectionPoint.Point = new ReferenceElement(node);

      List<string> connectionMembers = new List<string>();
      foreach (global::Tekla.Structures.Model.Beam beam in teklaSelection.Beams)
      {
        connectionMembers.Add(Conversions.ToOpenModel.BeamId(beam.Identifier));
      }

      // Sorting makes the joined id independent of selection order, so the same set of beams
      // always yields the same connection key.
      connectionMembers.Sort();
      // string.Join puts "Connection" between each pair of member ids, so a single beam gives just
      // its id and two beams give "id1Connectionid2".
      connectionPoint.Id = ConversionSelectionIdTable.AddConversion(string.Join("Connection", connectionMembers));
      connectionPoint.Name = string.Format("Connection {0}", (object)connectionPoint.Id);

      openModel.Connections.Add(new ConnectionData
      {
        Id = connectionPoint.Id
      });

      // Parts are added before the connection point is registered, and the checks and cuts below
      // rely on those parts already being in the model.
      ModelGenerator.AddPart(this, openModel, connectionPoint, connectionDescriptor);

      openModel.AddConnectionPoint(connectionPoint);
      // The joint is checked only after the connection point is in the model, and cuts are added
      // only after that check.
      CheckJoint(openModel, connectionDescriptor);

      AddCut_BBR_ByFactory(this, openModel, connectionDescriptor);
      AddCut_PConcrete_BBR_PCHE_ByFactory(this, openModel, connectionPoint, connectionDescriptor);
      AddCut_PConcrete_BBR_BOLLARD_ByFactory(this, openModel, connectionDescriptor);
      AddCut_PConcrete_BBR_PSBTF_ByFactory(this, openModel, connectionDescriptor);
      AddCut_Peikko_PSHEBR_ByFactory(this, openModel, connectionDescriptor);
    }

    /// <summary>
    /// AddMemberToOpenModel
    /// </summary>
    /// <param name="openModel"></param>
    /// <param name="teklaSelection"></param>
    public void AddMemberToOpenModel(OpenModel openModel, SelectedItemsInTS teklaSelection)
    {
      ConnectionDescriptorFactory concDescFactory = new ConnectionDescriptorFactory();

      ConnectionDescriptor connectionDescriptor = concDescFactory.CreateConnectionDescriptor(
        teklaSelection.Joints, teklaSelection.Beams, teklaSelection.ConnectionBuilder);

      ModelGenerator.AddPart(this, openModel, null, connectionDescriptor);

      // Every point already present in the model becomes its own connection, and its id and name
      // are taken from that point.
      foreach (Point3D point in openModel.Point3D)
      {
        global::Tekla.Structures.Geometry3d.Point boltLocation 
          = new global::Tekla.Structures.Geometry3d.Point(point.X, point.Y, point.Z);
 
        // The descriptor is rebuilt for each point so the connection parts, checks and cuts belong
        // to that point only.
        connectionDescriptor = concDescFactory.CreateConnectionDescriptor(boltLocation, teklaSelection.Beams, teklaSelection.ConnectionBuilder);
        ConnectionPoint connectionPoint = new ConnectionPoint();
        connectionPoint.Point = new ReferenceElement(point);
        connectionPoint.Id = point.Id;
        connectionPoint.Name = string.Format("Connection {0}", (object)connectionPoint.Id);

        openModel.AddConnectionPoint(connectionPoint);
        ModelGenerator.AddConnectionPart(this, openModel, connectionPoint, connectionDescriptor);

        CheckJoint(openModel, connectionDescriptor);
        AddCut_BBR_ByFactory(this, openModel, connectionDescriptor);
      }
    }

    /// <summary>
    /// Creates a cross section of a symmetric profile in LORDEREL
    /// </summary>
    /// <param name="profile"> Library profile item </param>
    /// <param name="table"> Table containing the cross section definitions </param>
    /// <param name="material"> Material of the model </param>
    /// <param name="cPa"> ParametricProfileItem</param>
    /// <param name="profileType"> Profile item subtype</param>
    /// <param name="b"> the width of the cross section</param>
    /// <param name="h"> the height of the cross section</param>
    /// <returns>Cross-Section of LORDEREL model</returns>
    private CrossSection CreateSymmetricProfileSection(LibraryProfileItem profile, System.Collections.Hashtable table, Material material, ParametricProfileItem cPa, ProfileItem.ProfileItemSubTypeEnum profileType, ref double b, ref double h)
    {
      CrossSectionParameter cs = new CrossSectionParameter();
      // Each section takes the next value of the shared component counter, so ids stay unique
      // within the model.
      cs.Id = componentCounter++;
      cs.Material = new ReferenceElement(material);

      //// Name of the CrossSection
      cs.Name = profile.ProfileName;

      // parameters
      ProfileItemParameter width = cPa.aProfileItemParameters[0] as ProfileItemParameter;
      ProfileItemParameter height = cPa.aProfileItemParameters[1] as ProfileItemParameter;
      ProfileItemParameter flangeThickness = cPa.aProfileItemParameters[2] as ProfileItemParameter;
      ProfileItemParameter webThickness = cPa.aProfileItemParameters[3] as ProfileItemParameter;

      // Catalogue values are in millimetres and are scaled by 0.001 to metres before the section
      // is recorded.
      h = height.Value * 0.001;
      double a = flangeThickness.Value * 0.001;

      b = width.Value * 0.001;
      double s = webThickness.Value * 0.001;

      // Section parameters are recorded as width, height, flange thickness and web thickness, in
      // that order, followed by fixed tolerances.
      cs.RecodrCss(b, h, a, s, 0.00001, 0.001, 0, false);

      return cs;
    }

    /// <summary>
    /// Creates a cross section of an asymmetric profile in LORDEREL
    /// </summary>
    /// <param name="profile"> Library profile item </param>
    /// <param name="table"> Table containing the cross section definitions </param>
    /// <param name="material"> Material of the model </param>
    /// <param name="cPa"> ParametricProfileItem</param>
    /// <param name="profileType"> Profile item subtype</param>
    /// <param name="b"> the width of the cross section</param>
    /// <param name="h"> the height of the cross section</param>
    /// <returns>Cross-Section of LORDEREL model</returns>
    private CrossSection CreateAsymmetricProfileSection(LibraryProfileItem profile, System.Collections.Hashtable table, Material material, ParametricProfileItem cPa, ProfileItem.ProfileItemSubTypeEnum profileType, ref double b, ref double h)
    {
      CrossSectionParameter cs = new CrossSectionParameter();
      cs.Id = componentCounter++;
      cs.Material = new ReferenceElement(material);

      //// Name of the CrossSection
      cs.Name = profile.ProfileName;

      // parameters
      ProfileItemParameter width = cPa.aProfileItemParameters[0] as ProfileItemParameter;
      ProfileItemParameter height = cPa.aProfileItemParameters[1] as ProfileItemParameter;
      ProfileItemParameter flangeThickness = cPa.aProfileItemParameters[2] as ProfileItemParameter;
      ProfileItemParameter webThickness = cPa.aProfileItemParameters[3] as ProfileItemParameter;

      // These reads assume the parametric item has at least four parameters in the order width,
      // height, flange thickness, web thickness; a shorter list throws.
      double a = flangeThickness.Value * 0.001;
      double s = webThickness.Value * 0.001;

      // When the first parameter carries the ParameterKeyB key, it holds the height rather than
      // the width.
      if (width.Property == ParameterKeyB)
      {
        h = width.Value * 0.001;
      }
      else
      {
        b = width.Value * 0.001;
      }

      // When the second parameter carries the ParameterKeyC key, it holds the width; otherwise it
      // holds the height.
      if (height.Property == ParameterKeyC)
      {
        b = height.Value * 0.001;
      }
      else
      {
        h = height.Value * 0.001;

        // Both web thicknesses are taken off the height here, for example 200 - 2 * 6 = 188 when
        // the web is 6.
        h = h - (s * 2);
      }
      // this accepts a lot of shapes, C, I(H) and also L, T
      cs.RecodrCss(b, h, a, s, 0.00001, 0.00001, 0.00001, 0.00001, 0.00001, false);

      return cs;
    }

    #region openModel

    /// <summary>
    /// Creates the centerline region of a lipped C-Channel in LORDEREL.
    /// </summary>
    /// <param name="height"> the height of the channel</param>
    /// <param name="widthT"> the width of the top flange</param>
    /// <param name="widthB"> the width of the bottom flange</param>
    /// <param name="thickness"> the wall thickness</param>
    /// <param name="lipT"> the length of the top lip</param>
    /// <param name="lipB"> the length of the bottom lip</param>
    /// <returns>Region of LORDEREL model</returns>
    public static SyneLin.OpenModel.Geometry2D.Region2D CreateCenterline_CC(double height, double widthT, double widthB, double thickness, double lipT, double lipB)
    {
      // empty region
      SyneLin.OpenModel.Geometry2D.Region2D region2D = new SyneLin.OpenModel.Geometry2D.Region2D();

      #region center PolyLine

      // The same polyline is reached through polyShape, tempPoly1 and tempPoly2, so every segment
      // below is added to one outline.
      SyneLin.OpenModel.Geometry2D.PolyLine2D polyShape = new SyneLin.OpenModel.Geometry2D.PolyLine2D();
      SyneLin.OpenModel.Geometry2D.PolyLine2D tempPoly1 = polyShape;
      SyneLin.OpenModel.Geometry2D.Point2D point = new SyneLin.OpenModel.Geometry2D.Point2D();

      // The outline runs along the wall centreline, so every corner sits half a thickness in from
      // the outer edge, for example 50 - 2/2 = 49 for a 50 wide flange of thickness 2.
      point.X += widthT - thickness * 0.5;
      // The start is the free end of the top lip; with height 200 and lip 20 this is at Y = 180.
      point.Y += height - lipT;
      tempPoly1.StartPoint = point;


      SyneLin.OpenModel.Geometry2D.PolyLine2D tempPoly2 = polyShape;
      SyneLin.OpenModel.Geometry2D.LineSegment2D l1 = new SyneLin.OpenModel.Geometry2D.LineSegment2D();
      SyneLin.OpenModel.Geometry2D.Point2D p2 = new SyneLin.OpenModel.Geometry2D.Point2D();
      p2.X += widthT - thickness * 0.5;
      p2.Y += height - thickness * 0.5;
      l1.EndPoint = p2;

      tempPoly2.Segments.Add(l1);



      SyneLin.OpenModel.Geometry2D.LineSegment2D l2 = new SyneLin.OpenModel.Geometry2D.LineSegment2D();
      SyneLin.OpenModel.Geometry2D.Point2D p3 = new SyneLin.OpenModel.Geometry2D.Point2D();
      // Web centreline: X = thickness / 2 on both the top and bottom corner.
      p3.X += thickness * 0.5;
      p3.Y += height - thickness * 0.5;
      l2.EndPoint = p3;
      polyShape.Segments.Add(l2);



      SyneLin.OpenModel.Geometry2D.LineSegment2D l3 = new SyneLin.OpenModel.Geometry2D.LineSegment2D();
      SyneLin.OpenModel.Geometry2D.Point2D p4 = new SyneLin.OpenModel.Geometry2D.Point2D();
      p4.X += thickness * 0.5;
      p4.Y += thickness * 0.5;
      l3.EndPoint = p4;

      polyShape.Segments.Add(l3);




      SyneLin.OpenModel.Geometry2D.LineSegment2D l4 = new SyneLin.OpenModel.Geometry2D.LineSegment2D();
      SyneLin.OpenModel.Geometry2D.Point2D p5 = new SyneLin.OpenModel.Geometry2D.Point2D();
      p5.X += widthB - thickness * 0.5;
      p5.Y += thickness * 0.5;
      l4.EndPoint = p5;

      polyShape.Segments.Add(l4);


      SyneLin.OpenModel.Geometry2D.LineSegment2D l5 = new SyneLin.OpenModel.Geometry2D.LineSegment2D();
      SyneLin.OpenModel.Geometry2D.Point2D p6 = new SyneLin.OpenModel.Geometry2D.Point2D();
      p6.X += widthB - thickness * 0.5;
      // The bottom lip ends at Y = lipB measured from the outer bottom edge, mirroring the top lip
      // which ends at height - lipT.
      p6.Y += lipB;
      l5.EndPoint = p6;

      polyShape.Segments.Add(l5);
      #endregion

      #region Region
      // the centerline is the outline of the region
      region2D.Outline = polyShape;
      // The region only has an outline and no openings; the polyline is left open, running from
      // lip tip to lip tip.
      return region2D;
      #endregion
    }
    #endregion
  }
}
