using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using System.Collections.Generic;
using GALVENO.StructModel.Libraries;
using System.Linq;
using SyneLin.Connections.Model.Data;
using System.Windows.Media.Media3D;
using System.Security.Policy;
using System;
using SyneLin.Connections.Model.Data.Metadata;
using SyneLin.Connections.Data;
using PrideZa.Diagnostics;
using SyneLin.Connections.Data.Log;
using CI.Math;
using SyneLin.Connections.Data.Topology;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Material and connector libraries available to a connection model; steel and concrete materials
  /// are listed separately.
  /// </summary>
  public interface IConnModelMaterialInfo
  {
    IList<IMaterial> MaterialSteel { get; }

    IList<IMaterial> MaterialConcete { get; }

    IList<IConnectorProperties> ConnectorProperties { get; }
  }
  /// <summary>
  /// Member entering the connection; it is both a single part and a compound part that owns cuts,
  /// solids and a stub.
  /// </summary>
  public interface IConnectedBeam : ICompoundConnectionPart, IConnectionPart
  {
    GALVENO.StructModel.Libraries.CrossSection.ICrossSection CrossSection
    {
      get;
      set;
    }

    GALVENO.StructModel.Libraries.Material.IMaterial Material { get; }

    /// <summary>
    /// Connection Point of original beam (e.g. redundant to closest connection point)
    /// </summary>
    CI.Geometry3D.IPoint3D ConnectionPoint
    {
      get;
      set;
    }

    /// <summary>
    /// Usable beam geometry (e.g. un-curved)
    /// </summary>
    CI.Geometry3D.IPolyLine3D ReferenceLine { get; set; }

    /// <summary>
    /// Position on Reference line
    /// </summary>
    double PositionOnRefLine { get; }
    /// <summary>
    /// Pin position computed for the beam, kept apart from PositionOnRefLine, which is read-only.
    /// </summary>
    double CalculatedPinPosition { get; set; }

    /// <summary>
    /// Assigned cuts model integrity (in the form of beam's direction).
    /// </summary>
    IList<ICut> Cuts { get; }

    /// <summary>
    /// Stub geometry for the purpose of beam cutting and stiffener cutting
    /// </summary>
    IBeamSegmentStub Stub { get; }
    /// <summary>
    /// Edges of the beam that are treated as supported; replaced as a whole list through the
    /// setter.
    /// </summary>
    IList<SupportedEdge> SupportedEdges { get; set; }

    /// <summary>
    /// Bounding box expressed in the beam's local coordinate system, not in the connection's
    /// coordinate system.
    /// </summary>
    ICircumscribedBox BoundingBoxInLcs { get; set; }

    /// <summary>
    /// Virtual property for API. If the info is not to be set explicitly, it will be assigned automatically otherwise.
    /// </summary>
    BeamSegmentEndFlags StaticBehavior { get; }

    /// <summary>
    /// Marks the member that carries the others; topology keeps a matching flag on
    /// IConnectedBeamPosition.
    /// </summary>
    bool IsBearingMember { get; set; }

    /// <summary>
    /// Line giving the beam's direction towards the connection point.
    /// </summary>
    CI.Geometry3D.StraightLine GetToConnectionDir();

    IBeamProperties GetBeamProperties();

    /// <summary>
    /// Replaces the stub that Stub returns; the stub is made by
    /// IConnectionFactory.CreateBeamSegmentStub for this beam.
    /// </summary>
    void SetStub(IBeamSegmentStub stub);

    /// <summary>
    /// Identifier of the member in the source model, kept as a string.
    /// </summary>
    string OriginalModelId { get; set; }

    /// <summary>
    /// The direction is updated during cuts assignment. Sometimes this may be required separately.
    /// </summary>
    void ResetDirection();

    /// <summary>
    /// Define beam as "column" or "beam". Used for automatic cuts and in checkers
    /// </summary>
    BeamType BeamType { get; set; }

    /// <summary>
    /// Define how the member will be created
    /// </summary>
    ForcesIn ForcesIn { get; set; }

    /// <summary>
    /// Gets or sets the position on beam for the forces from the substructure
    /// </summary>
    double ForcesAbsPosition { get; set; }

    /// <summary>
    /// Automatically modify the cutting planes to correspond the beam crossection heights
    /// </summary>
    bool IsAutomaticLength { get; set; }

    /// <summary>
    /// Solid blocks assigned to the part
    /// </summary>
    IList<ISolidBlock> Solids { get; set; }

    /// <summary>
    /// The sequence of conversion applied to the beam.
    /// </summary>
    IList<SolidModification> ModificationSequence { get; set; }
  }

  /// <summary>
  /// One load case applied to a connection model, with the internal forces on its segments.
  /// </summary>
  public interface IConnectionCalcCase
  {
    CalcCaseLoadType CalcCaseType { get; set; }
    IConnectionModel Model { get; set; }
    IList<InternalForceOnSegmentData> ForcesOnSegments { get; set; }
  }

  /// <summary>
  /// Creates connection items inside a script execution context, drawing identifiers from
  /// Repository.
  /// </summary>
  public interface IConnectionFactory
  {
    IModelItemsRepository Repository { get; }

    /// <summary>
    /// Identifier of the dissipative zone created most recently.
    /// </summary>
    int LastDissipativeZoneId { get; }

    IConnectedBeam CreateConnectedBeam(IScriptExecutionContext context);

    IPlate CreatePlate(IScriptExecutionContext context);

    /// <summary>
    /// Creates a plate that starts from an existing plate.
    /// </summary>
    IPlate CreatePlate(IScriptExecutionContext context, IPlate source);

    IWeld CreateWeld(IScriptExecutionContext context, IWeldable part1, IWeldable part2, IWeldDataParam weldParameters);

    /// <summary>
    /// Builds a weld from user-edited weld data instead of from two weldable parts.
    /// </summary>
    IWeld CreateAdaptedWeld(IScriptExecutionContext context, WeldUpdateParam newWeldParam);

    IBeamSegmentStub CreateBeamSegmentStub(IScriptExecutionContext context, IConnectedBeam beam);

    /// <summary>
    /// mainPlate is optional; when it is null the grid is built from the region alone.
    /// </summary>
    IFastenerGrid CreateBoltsGrid(IScriptExecutionContext context, IConnectorGridParam connectorGridParam, IRegion2D region, IPlate mainPlate = null);

    IFastenerGrid CreateAnchorsGrid(IScriptExecutionContext context, IConnectorGridParam connectorGridParam, IRegion2D region);

    /// <summary>
    /// isSymetrical and type decide how the connectors are laid out around the anchoring coordinate
    /// system.
    /// </summary>
    IFastenerGrid CreateConnectorsAroundPoint(IScriptExecutionContext context, IPlate mainPlate, IConnectorGridParam connectorGridParam, IMatrix44 anchoringLcs, bool isSymetrical, Fastener type);

    IContact CreateContact(IScriptExecutionContext context, IConnectorGridParam connectorGridParam, IMatrix44 lcs);

    /// <summary>
    /// Create fastenergrid. 
    /// Shift Rect contains parameters of shifting the grid and indicates which line and distance hsould be shifted.
    /// E.g. Rec(0, 0, 0, 10) means x=0, y=0, width=0, height=10, which means that the distance between vertical grid lines will be 10.
    /// </summary>
    IFastenerGrid CreateFastenersGrid(IScriptExecutionContext context, IConnectorGridParam connectorGridParam, IMatrix44 lcs, Fastener type, System.Windows.Rect shift);

    /// <summary>
    /// param is optional; when it is null the grid is adapted from editorData alone.
    /// </summary>
    void AdaptConnectorGrid(IFastenerGrid connectorGrid, SyneLin.Connections.Data.PlateEditor.BoltGridEditorData editorData, IConnectorGridParam param = null);

    IWorkPlane CreateWorkPlane(IScriptExecutionContext context);

    IConcreteBlock CreateConcreteBlock(IScriptExecutionContext context);

    IDissipativeZone CreateDissipativeZone(IScriptExecutionContext context);

    ITemperatureComponent CreateTemperatureComponent(IScriptExecutionContext context);

    ILateralTorsionalRestraintArea CreateLateralTorsionalRestraintArea();

    /// <summary>
    /// Registers a plate-weld clash built from source; nothing is returned.
    /// </summary>
    void CreatePlateWeldClash(IPlateWeldClash source);
  }

  /// <summary>
  /// Hands out unique identifiers, one sequence each for plates, welds, concrete blocks and
  /// connectors.
  /// </summary>
  public interface IConnectionIdRepository
  {
    int LastUniquePlateId { get; }
    int LastUniqueWeldId { get; }
    int LastConcreteBlockId { get; }
    int LastUniqueConnectorId { get; }

    int GetUniquePlateId();
    int GetUniqueWeldId();
    int GetUniqueConcreteBlockId();
    int GetUniqueConnectorId();

  }
  /// <summary>
  /// One connection: its items sit in dictionaries keyed by integer identifiers, and Factory
  /// creates new ones.
  /// </summary>
  public interface IConnectionModel
  {
    IConnectionFactory Factory { get; }

    /// <summary>
    /// Script that describes the operations building this connection.
    /// </summary>
    string ActionScript { get; }

    /// <summary>
    /// Parameters keyed by integer; BeamParameters holds the ones for beams.
    /// </summary>
    IDictionary<int, Object> BeamParameters { get; }
    IDictionary<int, Object> Parameters { get; }


    string Name { get; set; }

    /// <summary>
    /// OperationId
    /// </summary>
    int NodeId { get; }

    /// <summary>
    /// All beams in model
    /// </summary>
    IDictionary<int, IConnectedBeam> Beams { get; }

    /// <summary>
    /// All parts in model
    /// </summary>
    IDictionary<int, IConnectionPart> Parts { get; }

    /// <summary>
    /// All welds in model
    /// </summary>
    IDictionary<int, IWeld> Welds { get; }

    /// <summary>
    /// All connector grids
    /// </summary>
    IDictionary<int, IFastenerGrid> ConnectorGrids { get; }

    /// <summary>
    /// All work planes
    /// </summary>
    IDictionary<int, IWorkPlane> WorkPlanes { get; }

    /// <summary>
    /// All concrete blocks
    /// </summary>
    IDictionary<int, IConcreteBlock> ConcreteBlocks { get; }

    /// <summary>
    /// All plates
    /// </summary>
    IDictionary<int, IPlate> AllPlates { get; }

    /// <summary>
    /// All connectors: anchors and bolts, includes anchors which are not welded
    /// </summary>
    IDictionary<int, IConnector> AllConnectors { get; }

    /// <summary>
    /// Dissipative zones, keyed by identifier.
    /// </summary>
    IDictionary<int, IDissipativeZone> DissipativeZones { get; }

    IDictionary<int, ITemperatureComponent> TemperatureComponents { get; }

    IDictionary<int, ILateralTorsionalRestraintArea> LateralTorsionalRestraintAreas { get; }

    /// <summary>
    /// Plate-weld clashes, keyed by identifier.
    /// </summary>
    IDictionary<int, IPlateWeldClash> PlateWeldClashes { get; }

    /// <summary>
    /// Registers a part under id in Parts.
    /// </summary>
    void AddPart(int id, IConnectionPart part);

    /// <summary>
    /// Registers a beam under id; the Add methods below register other kinds of item the same way.
    /// </summary>
    void AddBeamSegment(int id, IConnectedBeam beam);
    void AddWorkPlane(int id, IWorkPlane workPlane);
    void AddConcreteBlock(int id, IConcreteBlock block);
    void AddDissipativeZone(int id, IDissipativeZone zone);
    void AddTemperatureComponent(int id, ITemperatureComponent temperatureCompont);


    // Get model items by various parameters. For more flexibility, we can search them elsewhere.

    IPlate GetPlate(int plateId);

    /// <summary>
    /// Looks a beam up by its identifier, which differs from an operation id.
    /// </summary>
    IConnectedBeam GetBeam(int beamId);

    /// <summary>
    /// Looks a beam up by the id of the operation that created it.
    /// </summary>
    IConnectedBeam BeamByOperationId(int operationId);

    IConnectedBeam GetBeamByName(string name);


    /// <summary>
    /// One operation can produce several parts, so this returns all of them.
    /// </summary>
    IEnumerable<IConnectionPart> PartsByOperationId(int operationId);

    /// <summary>
    /// Returns a single part for an operation id given as an int.
    /// </summary>
    IConnectionPart PartByOperationId(int id);

    /// <summary>
    /// Picks out one part of an operation by its partCode; both arguments are unsigned.
    /// </summary>
    IConnectionPart PartByOperationId(uint operationId, uint partCode);

    /// <summary>
    /// Looks a part up by name, narrowed by partCode.
    /// </summary>
    IConnectionPart GetPartByName(string name, uint partCode);

    /// <summary>
    /// Box that encloses every part of the connection.
    /// </summary>
    BoundingBox3D GetAllPartsBoundingBox();

    /// <summary>
    /// Returns the beam segment treated as the main one in this connection.
    /// </summary>
    IConnectedBeam GetMainBeamSegment();

    IWorkPlane WorkPlaneByOperationId(int operationId);

    IConcreteBlock ConcreteBlockByOperationId(int operationId);
  }

  /// <summary>
  /// Plate joined by a connector grid or a contact.
  /// </summary>
  public interface IConnectorGridPart
  {
    /// <summary>
    /// The plate to be connected.
    /// </summary>
    IPlate Plate { get; set; }

    /// <summary>
    /// The origin of this object's LCS in the Connection's LCS.
    /// </summary>
    /// <remarks>
    /// <para>At present, having this information in the setter is redundant:
    /// as the logic stands, this must be set to (0,0); the Plate parameter Geometry2D can be offset in the Connection LCS, thus a non zero
    /// origin can then be set directly in the Plate object.
    /// However, in future this dependency may be relaxed to repeat this step for the particular anchor grid being added,
    /// which may extend that anchor grid's functionality to use multiple base plates, each potentially location arbitrarily within the
    /// Connection's LCS.</para>
    /// </remarks>
    System.Windows.Point InsertionPoint { get; set; }
  }

  /// <summary>
  /// Represents transmission of forces between different connected objects in the connection
  /// </summary>
  public interface IContact : IConnectionPart
  {
    /// <summary>
    /// Plates joined by this contact, each with its insertion point.
    /// </summary>
    IList<IConnectorGridPart> ConnectedParts { get; set; }

    /// <summary>
    /// Local coordinate system of the contact; it can only be read.
    /// </summary>
    IMatrix44 LCS { get; }
  }

  public interface ICut
  {
    /// <summary>
    /// Cutting plane. For part clash.
    /// </summary>
    Plane3D CuttingPlane { get; set; }

    /// <summary>
    /// Used by GUI.
    /// Defined in real values, e.g. Length 300, Width 800.
    /// </summary>
    ICutBeamByBeamParam Parameter { get; set; }
  }

  /// <summary>
  /// Contains info about distribution of internal forces in the connection model.
  /// </summary>
  public interface IDissipativeZone
  {
    /// <summary>
    /// Parts taking part in the dissipative zone.
    /// </summary>
    IList<IConnectionPart> DissipativeParts { get; }

    /// <summary>
    /// Design values for the zone; can be replaced through the setter.
    /// </summary>
    IDissipativeZoneDesignValues Setting { get; set; }
  }

  /// <summary>
  /// Anchor grids and bolt grids are created around some line or point.
  /// The origin of the underlying LCS (the XY plane in which are placed the fasteners) is defined as follows:
  /// The lines of fasteners are parallel to LCS X axis
  /// The fastener groups are ordered on a specific line. The first group is at the origin of the LCS.
  /// The groups and rows which are ordered on the line (which is an axis of the LCS too) are ordered so that any additional fasterners
  /// are added to the left of the origin when viewing the underlying LCS with X axis right, Y axis up (and thus Z axis as the calculated normal of the plane) 
  /// </summary>
  public interface IFastenerGrid : IContact
  {
    /// <summary>
    /// Direction of the connector axes.
    /// </summary>
    System.Windows.Media.Media3D.Vector3D ConnectorDirection { get; }

    IConnectorProperties FastenerProperties { get; }

    /// <summary>
    /// Fasteners generated from the grid parameters.
    /// </summary>
    IList<IConnector> Fasteners { get; }

    /// <summary>
    /// Length of shank between the connected plates.
    /// </summary>
    double InnerLengthOfShank { get; }

    /// <summary>
    /// Used for the update operation.
    /// Update will be done only if the original fasteners are identical with the actual fasteners.
    /// </summary>
    IList<IConnector> OriginalFasteners { get; }

    /// <summary>
    /// Indicates whether the thread can enter shear plane
    /// </summary>
    bool ShearPlaneThread { get; set; }
  }

  /// <summary>
  /// Area on a plate where lateral and torsional restraints are applied.
  /// </summary>
  public partial interface ILateralTorsionalRestraintArea : IConnectionPart
  {
    IPlate SupportedPlate { get; set; }

    /// <summary>
    /// Should be located on the supported plate in general but the exception may appear (due to scripting).
    /// </summary>
    IPolyLine3D SupportedLine { get; set; }

    RestraintType RestraintType { get; set; }

    /// <summary>
    /// Spacing of restraints along SupportedLine; its meaning depends on RestraintType.
    /// </summary>
    double DiscreteSpacing { get; set; }


    /// <summary>
    /// Created by script.
    /// </summary>
    GALVENO.StructModel.Structure.ISupportGeneral TorsionalRestraint { get; set; }

    /// <summary>
    ///  Created by script.
    /// </summary>
    GALVENO.StructModel.Structure.ISupportGeneral LateralRestraint { get; set; }
  }


  /// <summary>
  /// Stores plates, welds, concrete blocks and fasteners under unique identifiers, and creates them
  /// from ids supplied by the caller.
  /// </summary>
  public interface IModelItemsRepository
  {
    int LastUniquePlateId { get; }

    int LastUniqueWeldId { get; }

    int LastConcreteBlockId { get; }

    int LastUniqueConnectorId { get; }

    IDictionary<int, IConnector> Fasteners { get; }
    IDictionary<int, IPlate> Plates { get; }
    IDictionary<int, IWeld> Welds { get; }
    IDictionary<int, IConcreteBlock> ConcreteBlocks { get; }

    int GetUniquePlateId();

    int GetUniqueWeldId();

    int GetUniqueConcreteBlockId();

    int GetUniqueConnectorId();

    /// <summary>
    /// Identifier of the supported area created most recently.
    /// </summary>
    int GetLastUniqueSupportedAreaId();


    IPlate CreatePlate(int pltId);

    IPlate CreatePlate(int pltId, IPlate source);

    IWeld CreateWeld(int weldId, IWeldable part1, IWeldable part2);

    /// <summary>
    /// Not used (15.4.2022) and WeldLength is set to 0.
    /// </summary>
    IWeld CreateIntermittedWeld(int weldId, IWeldable part1, IWeldable part2);

    /// <summary>
    /// Create adapted weld from user data.
    /// </summary>
    IWeld CreateAdaptedWeld(int weldId, WeldUpdateParam newWeldParam);

    /// <summary>
    /// Returns a concrete block for a block id and the id of the operation that made it.
    /// </summary>
    IConcreteBlock ConcreteBlock(int blockId, int operationId);

    IAnchor CreateAnchor(int id, IConnectorProperties connectorProperties, double x, double y);
    /// <summary>
    /// Places the anchor where two grid lines cross, instead of at x, y.
    /// </summary>
    IAnchor CreateAnchor(int id, IConnectorProperties connectorProperties, IConnectorGridLine line1, IConnectorGridLine line2);

    IBolt CreateBolt(int id, IConnectorProperties connectorProperties, double x, double y);
    /// <summary>
    /// Places the bolt where two grid lines cross, instead of at x, y.
    /// </summary>
    IBolt CreateBolt(int id, IConnectorProperties connectorProperties, IConnectorGridLine line1, IConnectorGridLine line2);

    ILateralTorsionalRestraintArea CreateLateralTorsionalRestraintArea(int supId);

    /// <summary>
    /// Creates a clash with identifier pwcId, built from source.
    /// </summary>
    IPlateWeldClash CreatePlateWeldClash(int pwcId, IPlateWeldClash source);
  }

  /// <summary>
  /// Defines element of the original model, duplicated to connection.
  /// This item can not be modified in the connection.
  /// </summary>
  public partial interface IPlate : IWeldable, IConnectionPart
  {
    /// <summary>
    /// Compound part that owns the plate.
    /// </summary>
    ICompoundConnectionPart Assembly { get; }
    /// <summary>
    /// Plate geometry in PlateLocal coordinate system.
    /// </summary>
    IRegion3D Geometry { get; }

    /// <summary>
    /// Geometry before changes; ResetGeometry and SetModifiedGeometry update Geometry.
    /// </summary>
    IRegion3D OriginalGeometry { get; }
    IRegion3D Region { get; set; }
    Plane3D Plane { get; }

    /// <summary>
    /// Plate-local coordinate system in which Geometry is defined.
    /// </summary>
    IMatrix44 LCS { get; set; }
    /// <summary>
    /// Part type defined according to BIM information
    /// </summary>
    ConnectionPartType PartType { get; set; }

    /// <summary>
    /// Mid, top and bottom surfaces of the plate; PlatePlaneType chooses among them when placing
    /// fasteners.
    /// </summary>
    PlateSurface CenterPlane { get; }

    PlateSurface UpperPlane { get; }

    PlateSurface LowerPlane { get; }

    /// <summary>
    /// Box that encloses the plate.
    /// </summary>
    BoundingBox3D GetBoundingBox();

    /// <summary>
    /// Other plates linked to this one.
    /// </summary>
    IList<IPlate> RelatedPlates { get; set; }

    /// <summary>
    /// pltGeometry is optional and may be null.
    /// </summary>
    void ResetGeometry(IRegion3D pltGeometry = null);

    void SetModifiedGeometry(IRegion3D modifiedGeometry);
    SyneLin.Connections.Data.PlateEditor.PlateEditorSource GetPlateEditorSource();

    /// <summary>
    /// edgeConversionTable maps old edge indices to new ones; supportedEdges lists the edges of
    /// newGeometry that are supported.
    /// </summary>
    void AdaptPlateGeometry(IScriptExecutionContext context, IConnectionModel model, IRegion2D newGeometry, IDictionary<int, int> edgeConversionTable, IList<int> supportedEdges);

    /// <summary>
    /// In Connections it is 1 for the main plate, 2 for a second plate
    /// </summary>
    int PartTypeSequenceNum { get; set; }

    /// <summary>
    /// Identifier of the plate in the source model.
    /// </summary>
    string OriginalModelId { get; set; }
  }

  /// <summary>
  /// Clash between parts, such as a plate and a weld.
  /// </summary>
  public interface IPlateWeldClash
  {
    int Id { get; set; }
    ClashType ClashType { get; set; }

    IEnumerable<IConnectionPart> ClashedParts { get; set; }

    IClash Clash { get; set; }
  }

  /// <summary>
  /// Defines element of the original model (in Checkers of the results). 
  /// This item can not be modified in the connection.
  /// </summary>
  public interface IRebar : IConnectionPart
  {
    /// <summary>
    /// Compound part that owns the rebar.
    /// </summary>
    ICompoundConnectionPart Assembly { get; }
    // Material Properties

    /// <summary>
    /// Diameter in millimeters
    /// </summary>
    double Diameter { get; set; }

    /// <summary>
    /// Material of the rebar.
    /// </summary>
    IMaterial Material { get; set; }

    /// <summary>
    /// Local coordinate system.
    /// </summary>
    IMatrix44 LCS { get; set; }

    /// <summary>
    /// Part type defined according to BIM information
    /// </summary>
    ConnectionPartType PartType { get; set; }

    BoundingBox3D GetBoundingBox();

    /// <summary>
    /// Order of this part among parts of the same type.
    /// </summary>
    int PartTypeSequenceNum { get; set; }

    string OriginalModelId { get; set; }
  }

  /// <summary>
  /// Defines element of the original model, duplicated to connection.
  /// This item can not be modified in the connection (in Checkers of the results). 
  /// </summary>
  public interface IRebarBase : IRebar
  {
    /// <summary>
    /// Elementary geometry parts of the rebar.
    /// REMARK: This means, this is some kind of 3D polygon (chain), that can be *curved* in their corner points and theirs continuation can be therefore *curved*.
    /// </summary>
    IList<IRebarGeometry> Geometry { get; }

    /// <summary>
    /// Hook at the start of the bar; may be replaced through the setter.
    /// </summary>
    GALVENO.StructModel.Structure.IRebarHookBase StartHook { get; set; }

    GALVENO.StructModel.Structure.IRebarHookBase EndHook { get; set; }
  }

  /// <summary>
  /// Defines element of the original model, duplicated to connection.
  /// This item can not be modified in the connection. But can be used for geometry
  /// calculation (coordinates of internal points).
  /// </summary>
  public interface IRebarGroup : IRebar
  {
    /// <summary>
    /// Single bars that make up the group.
    /// </summary>
    IList<IRebarSingle> Rebars { get; }
  }

  /// <summary>
  /// Solid defined by plate geometry and plate depth.
  /// </summary>
  public interface ISolidBlock : IConnectionPart
  {
    /// <summary>
    /// Compound part that owns the solid.
    /// </summary>
    ICompoundConnectionPart Assembly { get; }

    /// <summary>
    /// Defines solid in the LCS of the plate.
    /// </summary>
    ISurfaceMesh OriginalGeometry { get; }

    /// <summary>
    /// Defines solid in the LCS of the plate.
    /// </summary>
    ISurfaceMesh Geometry { get; }

    /// <summary>
    /// Sets the current geometry back to the one given.
    /// </summary>
    void ResetGeometry(ISurfaceMesh geometry);

    void SetModifiedGeometry(ISurfaceMesh modifiedGeometry);
  }

  /// <summary>
  /// Gives a temperature to a list of parts.
  /// </summary>
  public interface ITemperatureComponent : CI.DataModel.IModelItem
  {
    double Temperature { get; set; }

    IList<IConnectionPart> TemperatureParts { get; set; }
  }

  /// <summary>
  /// Interface to be used for coiling surfaces.
  /// </summary>
  public interface IUncoiledSegment
  {
    /// <summary>
    /// Edges that bound the segment; Width is the distance over which coiling takes effect.
    /// </summary>
    ILineSegment3D FrontEdge { get; set; }

    ILineSegment3D BackEdge { get; set; }

    IPlate SegmentOwner { get; set; }

    /// <summary>
    /// The length on which is effect of the coiling.
    /// </summary>
    double Width { get; }

    /// <summary>
    /// Local coordinate system of the segment.
    /// </summary>
    IMatrix44 GetLCS();

    /// <summary>
    /// Position of the segment in the order of segments.
    /// </summary>
    int Index { get; }
  }

  /// <summary>
  /// Defined by the point in space, normal vector and list of associated plates (surfaces)
  /// </summary>
  public interface IVirtualSurface
  {
    /// <summary>
    /// Plates whose surfaces lie on this plane.
    /// </summary>
    IPlate[] AssociatedPlates { get; }

    System.Windows.Media.Media3D.Point3D PointOnPlane { get; set; }

    System.Windows.Media.Media3D.Vector3D NormalVector { get; }

    /// <summary>
    /// Plane made from PointOnPlane and NormalVector.
    /// </summary>
    Plane3D GetPlane();
  }

  /// <summary>
  /// Plane used as a construction reference in the connection.
  /// </summary>
  public interface IWorkPlane : IConnectionPart
  {
    /// <summary>
    /// How the work plane was created (e.g. by 3 points, by point and normal, by moving, etc...)
    /// </summary>
    WorkPlaneInputMethod Method { get; set; }

    /// <summary>
    /// Geometry of this work plane
    /// </summary>
    Plane3D Plane { get; set; }
  }

  /// <summary>
  /// Determines on which plate are placed the fstenters: lower, middle, or upper.
  /// </summary>
  public enum PlatePlaneType
  {
    /// <summary>
    /// Values start at 1, so 0 is not a valid plane.
    /// </summary>
    LowerPlane = 1,
    MiddlePlane = 2,
    UpperPlane = 3,
  }
}
