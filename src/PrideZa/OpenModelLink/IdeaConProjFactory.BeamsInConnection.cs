/*
 * Converts the beams of one connection into conModeler data. Ordinary beams become segment entries
 * in connectionData.Beams, added members become AddedMember operations in
 * connectionData.OpCommands, and every cut of a beam becomes a work-plane operation followed by a
 * cut-beam operation. All methods share the instance counters OperationId, CurrentBeamId and
 * BeamShorteningInx. These counters act as dictionary keys and as the ids through which cut
 * commands reference their work plane and beam. The methods also fill conDescriptor.BeamIdMap and
 * AllBeamOperationIdMap. CurrentBeamId is reset to 1 at the start of the added-member and solid
 * methods, but OperationId only ever grows, so operation ids continue across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Sync;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Properties;
using SyneLin.OpenModel.Connection;
using BeamData = ConModeler.ConnectionPlugIn.BeamData;
using SyneLin.WsLib;
using SyneLin.MPRL;
using CutOrientation = SyneLin.OpenModel.Connection.CutOrientation;
using Plane3D = CI.Geometry3D.Plane3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
using WorkPlaneData = SyneLin.Connections.Data.WorkPlaneData;
using WorkPlaneInputMethod = SyneLin.Connections.Data.WorkPlaneInputMethod;
using CutBeamData = SyneLin.Connections.Data.CutBeamData;
using PlacementDefinitionType = SyneLin.Connections.Data.PlacementDefinitionType;
using MaterialType = SyneLin.WsLibCssService.MaterialType;
using PrideZa.Services;

namespace PrideZa.OpenModelLink
{
  internal partial class IdeaConProjFactory : System.IDisposable
  {
    /// <summary>
    /// Method adds beams and their cuts to IDEA project <see cref="ConDataContract"/>.
    /// </summary>
    /// <param name="conDescriptor">Descriptor of connection and all required objects</param>
    /// <param name="project">IDEA conModeler project</param>
    /// <param name="connectionData">Connection data</param>
    /// <param name="contextProvider">Context provider for commands.</param>
    private void AddBeamsInConnection(
      ConnectionDescriptor conDescriptor,
      ConDataContract project,
      ConnData connectionData,
      IConnectionEditorContextProvider contextProvider = null)
    {
      // The connection point is used only to turn each cut's plane point into a vector relative to
      // the connection.
      Point3D cPoint = conDescriptor.GetConnectionPoint();
      foreach (BeamDescriptor beam in conDescriptor.Beams)
      {
        // Added members and negative objects are skipped here; added members are handled by
        // AddAddedBeamsInConnection instead.
        if (beam.BeamOM.IsAdded || beam.BeamOM.IsNegativeObject) continue;

        // Only the first member and its first element are read; material and cross-section both
        // come from that element's begin cross-section.
        IMember1D member = beam.Beam.Members[0] as IMember1D;
        IElement1D element = member.Elements1D[0];

        // For OM version 1 the running CurrentBeamId counter is kept, so segment ids continue from
        // whatever value the counter already holds.
        if (conDescriptor.OpenModel.Version > 1)
        {
          // In the OM version 2 the id of the beam has to be used.
          CurrentBeamId = beam.Beam.Id;
        }

        // Beams whose first component is concrete produce nothing: no segment, no cuts, and no
        // counter is advanced.
        if (element.CrossSectionBegin.Components.Items[0].Material is IMatConcrete)
        {
          continue;
        }

        // The table pairs each component material with its own Id and is passed to GetCrossSection
        // together with the descriptor of the first component.
        MaterialContainerConversionTable table = new MaterialContainerConversionTable();
        table.AddMaterialPair(element.CrossSectionBegin.Components.Items[0].Material, element.CrossSectionBegin.Components.Items[0].Material.Id);

        MaterialDescriptor desc = this.MatProvider.GetSteelMaterial(element.CrossSectionBegin.Components.Items[0].Material, MaterialType.eIsotropic);
        // Materials of further components are requested from MatProvider and added to the table,
        // but only desc of the first component is passed on.
        if (element.CrossSectionBegin.Components.Items.Count > 1)
        {
          for (int i = 1; i < element.CrossSectionBegin.Components.Items.Count; i++)
          {
            this.MatProvider.GetSteelMaterial(element.CrossSectionBegin.Components.Items[i].Material, MaterialType.eIsotropic);
            table.AddMaterialPair(element.CrossSectionBegin.Components.Items[i].Material, element.CrossSectionBegin.Components.Items[i].Material.Id);
          }
        }

        ICrossSection temporaryElementCs=null;
        List<string> cssMappedOriginalIds=null;

        BeamData beamCData;
        // GetCrossSection fills temporaryElementCs by ref; that value is checked below for a
        // part-of-section type.
        CssDescriptor cssDescriptor = GetCrossSection(
          project, 
          this.CrossSections,
          beam.Beam,
          desc, 
          table,
          ref temporaryElementCs);

        // When no cross-section descriptor is found the beam is skipped without consuming any id.
        if (cssDescriptor != null) 
        {
          beamCData = BeamData.Default;
          
          beamCData.Name = string.Format("{0} ({1})", beam.Beam.Name, CurrentBeamId);
          beamCData.Id = this.CurrentBeamId;
          beamCData.IsBearing = beam.BeamOM.IsBearingMember;
          beamCData.CommandId = ConnectionCmdTypes.CreateSegmentCommandGuid;

          SegmentLibCmd cmd = new SegmentLibCmd(contextProvider);
          
          // OriginalModelId falls back to the beam id as text when the OM value is blank; the
          // segment length is fixed at 5.
          var createSegData = new CreateSegmentCommandData()
          {
            OriginalModelId = !string.IsNullOrWhiteSpace(beam.BeamOM.OriginalModelId)
            ? beam.BeamOM.OriginalModelId
            : beam.Beam.Id.ToString(),
            Length = 5,
            Imported = true,
            CrossSectionType = string.Concat("#", cssDescriptor.IdeaId)
          };

          // InsertPointOnRefLine is a fraction along the reference line: end gives 1, mid 0.5,
          // start 0; any other end value leaves the default.
          switch (beam.ConnectedEnd)
          {
            case BeamEnd.eEnd:
              createSegData.InsertPointOnRefLine = 1;
              break;
            case BeamEnd.eMid:
              createSegData.InsertPointOnRefLine = 0.5;
              break;
            case BeamEnd.eStart:
              createSegData.InsertPointOnRefLine = 0;
              break;
          }

          createSegData.PlacementDefinition = PlacementDefinitionType.eWorkPoint;
          
          // SetLCS fills the orientation of the segment from the beam descriptor before the
          // eccentricities are computed.
          this.SetLCS(
            beam, 
            createSegData);

          if (temporaryElementCs != null && temporaryElementCs.CrossSectionType == CrossSectionType.ePartOfSection)
          {
            createSegData.SegmentEndBehavior = BeamSegmentEndFlags.eUsePartFlag;
          }

          createSegData.MirrorY = beam.BeamOM.MirrorY;
          createSegData.MirrorZ = false;
          createSegData.EccentricityEndX = createSegData.EccentricityBeginX = beam.EccentricityX;
          // Local centre-of-gravity offset: Y comes from CoG.X and Z from CoG.Y, each negated
          // unless its mirror flag is set. MirrorZ is false here, so with CoG (10, 20) and no
          // MirrorY the offset is (0, -10, -20).
          var cogInGCS = new Vector3D(0, ((createSegData.MirrorZ) ? 1 : -1) * cssDescriptor.CenterOfGravity.X, ((createSegData.MirrorY) ? 1 : -1) * cssDescriptor.CenterOfGravity.Y);
          // When the reference line is not at the centre of gravity, both ends are shifted by the
          // offset, e.g. EccentricityY 5 plus -10 gives -5.
          if (!beam.BeamOM.RefLineInCenterOfGravity)
          {
            createSegData.EccentricityEndY = createSegData.EccentricityBeginY = beam.EccentricityY + cogInGCS.Y;
            createSegData.EccentricityEndZ = createSegData.EccentricityBeginZ = beam.EccentricityZ + cogInGCS.Z;
          }
          else
          {
            createSegData.EccentricityEndY = createSegData.EccentricityBeginY = beam.EccentricityY;
            createSegData.EccentricityEndZ = createSegData.EccentricityBeginZ = beam.EccentricityZ;
            // With the reference line in the centre of gravity and MirrorY set, each Y
            // eccentricity gets half the offset, e.g. CoG.X 10 adds -5.
            if (createSegData.MirrorY)
            {
              createSegData.EccentricityEndY     += cogInGCS.Y / 2.0;
              createSegData.EccentricityBeginY   += cogInGCS.Y / 2.0;
            }
          }

          // The offset is transformed by the beam's original LCS and stored on the descriptor for
          // later use.
          Vector3D centerOfGravity = beam.LcsOriginalMatrix.TransformToGCS(cogInGCS);
          beam.CentOfGravityOffsetGCS = centerOfGravity;

          if (!beam.IsContinuous)
          {
            Vector3D localPosition = new Vector3D(createSegData.EccentricityEndX, createSegData.EccentricityEndY, createSegData.EccentricityEndZ);
            Vector3D globPosition = beam.LcsOriginalMatrix.TransformToGCS(localPosition);
            globPosition = globPosition / 0.001;
          }
           

          // AddData carries CurrentBeamId as a binary IntParam; FromCM then writes the segment
          // data into the same item.
          LibItemData itemData = cmd.GetDefaultLibData();

          IntParam intParam = new IntParam() { Value = CurrentBeamId };
          itemData.AddData = DataSerializer<IntParam>.WriteBIN(intParam);

          cmd.FromCM(itemData, createSegData);

          beamCData.Data = itemData;
          beamCData.Id = this.CurrentBeamId;
          // The final name is the beam's own name, or the resource label followed by the id when
          // that name is blank.
          if (string.IsNullOrWhiteSpace(beam.Name))
          {
            beamCData.Name = string.Format("{0} {1}", Resources.BeamSegment, this.CurrentBeamId);
          }
          else 
          {
            beamCData.Name = beam.Name;
          }
          
          // Segments are keyed by CurrentBeamId in connectionData.Beams, not in OpCommands.
          connectionData.Beams.Add(this.CurrentBeamId, beamCData);

          ideaLogger.LogDebug("Added " + beamCData.Name);

          // Only the first beam with a given OriginalModelId is mapped; later beams sharing it
          // keep the earlier id. The key is the raw OM value, not the fallback used for the
          // segment.
          if (!conDescriptor.BeamIdMap.ContainsKey(beam.BeamOM.OriginalModelId))
          {
            conDescriptor.BeamIdMap.Add(beam.BeamOM.OriginalModelId, this.CurrentBeamId);
          }

          conDescriptor.AllBeamOperationIdMap.Add(CurrentBeamId, beam);

          if (cssMappedOriginalIds != null)
          {
            foreach (string originalId in cssMappedOriginalIds)
            {
              if (!conDescriptor.BeamIdMap.ContainsKey(originalId))
              {
                conDescriptor.BeamIdMap.Add(originalId, this.CurrentBeamId);
              }
            }
          }
          
          // A segment consumes one OperationId as well as one beam id, even though it is not
          // stored as an operation.
          this.OperationId = this.OperationId + 1;
          this.CurrentBeamId = this.CurrentBeamId + 1;
          
          // Mid-connected beams get no cuts; beams connected at the start or the end get one work
          // plane and one cut per cut entry.
          if (beam.ConnectedEnd != BeamEnd.eMid)
          {
            var cuts = beam.BeamOM.Cuts;
            foreach (var cutData in cuts.EnsureNotNull())
            {
              var workPlaneCmd = new WorkPlaneCmd(contextProvider);

              WorkPlaneData workPlaneData = new WorkPlaneData()
              {
                Method = WorkPlaneInputMethod.ePlane3Points
              };

              Vector3D planeNormalVector = new Vector3D(cutData.NormalVector.X, cutData.NormalVector.Y,
                cutData.NormalVector.Z);
              Point3D planePoint = new Point3D(cutData.PlanePoint.X, cutData.PlanePoint.Y, cutData.PlanePoint.Z);
              // The plane point is stored relative to the connection point, e.g. plane point (2,
              // 1, 0) and connection point (1, 1, 0) give (1, 0, 0).
              Vector3D globPlaneVector = planePoint - cPoint;

              workPlaneData.Plane = new Plane3D() { PointOnPlane = (Point3D)globPlaneVector, NormalVector = planeNormalVector };
              // Param1 to Param3 carry the components of the plane normal.
              workPlaneData.Param1 = planeNormalVector.X;
              workPlaneData.Param2 = planeNormalVector.Y;
              workPlaneData.Param3 = planeNormalVector.Z;
              workPlaneData.OperationId = this.OperationId;
              workPlaneData.Method = WorkPlaneInputMethod.ePlane3Points;
              workPlaneData.Imported = true;

              LibItemData workPlaneItemData = workPlaneCmd.GetDefaultLibData();

              workPlaneCmd.FromCM(workPlaneItemData, workPlaneData);

              OpCommandData opData = OpCommandData.Default;
              opData.Data = workPlaneItemData;
              opData.CommandId = ConnectionCmdTypes.WorkPlaneCommandGuid;
              opData.Id = this.OperationId;
              // The work plane and its cut share BeamShorteningInx in their names, so "Work plane
              // 3" pairs with "Cut 3".
              opData.Name = string.Format("Work plane {0}", this.BeamShorteningInx);
              opData.Imported = true;
              // Each cut uses two consecutive operation ids: N for the work plane and N + 1 for
              // the cut.
              connectionData.OpCommands.Add(this.OperationId, opData);

              this.OperationId = this.OperationId + 1;

              CutBeamLibCmd cmdCut = new CutBeamLibCmd(contextProvider);

              // ExtendToPlane is true only while BeamShorteningInx equals 1, so only the first
              // shortening extends the beam to the plane. The paths address the work plane by its
              // operation id and the beam by beamCData.Id, which still holds this beam's id after
              // the counter was advanced.
              var cutData2 = new CutBeamData
              {
                ExtendToPlane = (BeamShorteningInx == 1) ? true : false,
                IsWeld = false,
                CuttingObjectPath = string.Format("WorkPlaneByOperationId({0})", opData.Id),
                ModifiedObjectPath = string.Format("BeamByOperationId({0})", beamCData.Id),
                Imported = true,
                Offset = cutData.Offset,
                Orientation = cutData.Direction == CutOrientation.eCoordinateSystem
                  ? SyneLin.Connections.Data.CutOrientation.eCoordinateSystem
                  : SyneLin.Connections.Data.CutOrientation.Perpendicular
                
              };

              LibItemData itemDataCutBeams = cmdCut.GetDefaultLibData();
              cmdCut.FromCM(itemDataCutBeams, cutData2);
             
              OpCommandData opDataCutBeam = OpCommandData.Default;
              opDataCutBeam.Data = itemDataCutBeams;
              opDataCutBeam.CommandId = ConnectionCmdTypes.CutBeamCommandGuid;
              opDataCutBeam.Id = this.OperationId;
              opDataCutBeam.Name = string.Format("Cut {0}", this.BeamShorteningInx);
              opDataCutBeam.Imported = true;
              connectionData.OpCommands.Add(this.OperationId, opDataCutBeam);
              
              ideaLogger.LogDebug("Added " + opDataCutBeam.Name);

              this.OperationId = this.OperationId + 1;
              this.BeamShorteningInx = this.BeamShorteningInx + 1;
            }
          }
          
        }
      }
    }

    /// <summary>
    /// Method adds parts of added beams to IDEA project <see cref="ConDataContract"/>.
    /// </summary>
    /// <param name="conDescriptor">Descriptor of connection and additional objects which are not in IDEA structural<see cref="ConDataContract"/> and needed to create connection.</param>
    /// <param name="project">IDEA structural project</param>
    private void AddAddedBeamsInConnection(ConnectionDescriptor conDescriptor, ConDataContract project, ConnData connectionData, SyneLin.MPRL.IMprlManager mprl, IConnectionEditorContextProvider contextProvider = null)
    {
      // Added-member names are numbered from 1, while OperationId keeps running from previous
      // calls.
      this.CurrentBeamId = 1;

      Point3D cPoint = conDescriptor.GetConnectionPoint();

      foreach (BeamDescriptor beam in conDescriptor.AddedBeams)
      {

        // Only added, non-negative members are processed; ordinary beams are left to
        // AddBeamsInConnection.
        if (!beam.BeamOM.IsAdded || beam.BeamOM.IsNegativeObject) continue;

        // Added members are identified by the operation id of their add command, which is also the
        // id used in BeamIdMap and AllBeamOperationIdMap;
        // the cut below addresses the member by this id, not by CurrentBeamId.
        int operationBeamId = this.OperationId;

        // The material is resolved through the MPRL manager, and unlike the segment path no
        // concrete check is made.
        MaterialDescriptor desc = this.MatProvider.GetSteelMaterial(beam.Material, mprl, MaterialType.eIsotropic);
        ICrossSection temporaryElementCs = null;
        CssDescriptor cssDescriptor = GetCrossSection(
          project,
          this.CrossSections,
          beam.CrossSection,
          desc,
          ref temporaryElementCs
        );

        // A member with no cross-section descriptor is skipped without consuming any id.
        if (cssDescriptor != null) {
          // A line-type added member: the whole length goes to AddedMemberLen1 and AddedMemberLen2
          // is 0.
          var addMemData = new AddedMemberCmd(contextProvider, AddedMemberType.eLine);
          var dataAddMember = new AddedMemberData()
          {
            Imported = true,
            CrossSectionType = string.Concat("#", cssDescriptor.IdeaId),
            Length = beam.Length,
            AddedMemberLen1 = beam.Length,
            AddedMemberLen2 = 0,
            RotationRx = beam.RotationX,
          };

          switch (beam.ConnectedEnd)
          {
            case BeamEnd.eEnd:
              dataAddMember.InsertPointOnRefLine = 1;
              break;
            case BeamEnd.eMid:
              dataAddMember.InsertPointOnRefLine = 0.5;
              break;
            case BeamEnd.eStart:
              dataAddMember.InsertPointOnRefLine = 0;
              break;
          }

          dataAddMember.PlacementDefinition = PlacementDefinitionType.eWorkPoint;

          this.SetLCS(
            beam,
            dataAddMember);

          dataAddMember.MirrorY = false;
          dataAddMember.MirrorZ = false;

          // MirrorY is copied from the OM; MirrorZ starts false and is toggled, so it is true
          // exactly when IsOpositeOrient is set.
          if (beam.BeamOM.MirrorY)
            dataAddMember.MirrorY = true;

          if (beam.IsOpositeOrient)
            dataAddMember.MirrorZ = !dataAddMember.MirrorZ;

          // Same offset rule as for segments, but MirrorZ can be true here. CoG (10, 20) with
          // IsOpositeOrient and no MirrorY gives (0, 10, -20).
          var cogInGCS = new Vector3D(0, ((dataAddMember.MirrorZ) ? 1 : -1) * cssDescriptor.CenterOfGravity.X, ((dataAddMember.MirrorY) ? 1 : -1) * cssDescriptor.CenterOfGravity.Y);
           
          // Only begin eccentricities are set, and the reference-line branch applies no
          // half-offset mirror correction as segments do.
          dataAddMember.EccentricityBeginX = beam.EccentricityX;
          dataAddMember.EccentricityBeginY = beam.EccentricityY;
          dataAddMember.EccentricityBeginZ = beam.EccentricityZ;

          if (!beam.BeamOM.RefLineInCenterOfGravity)
          {
            dataAddMember.EccentricityBeginY = beam.EccentricityY + cogInGCS.Y;
            dataAddMember.EccentricityBeginZ = beam.EccentricityZ + cogInGCS.Z;
          }
          else
          {
            dataAddMember.EccentricityBeginY = beam.EccentricityY;
            dataAddMember.EccentricityBeginZ = beam.EccentricityZ;
          }

          Vector3D centerOfGravity = beam.LcsOriginalMatrix.TransformToGCS(cogInGCS);
          beam.CentOfGravityOffsetGCS = centerOfGravity;

          // The insert point is copied from the descriptor as given.
          dataAddMember.InsertPtX = beam.InsertPoint.X;
          dataAddMember.InsertPtY = beam.InsertPoint.Y;
          dataAddMember.InsertPtZ = beam.InsertPoint.Z;

          LibItemData itemData = addMemData.GetDefaultLibData();

          addMemData.FromCM(itemData, dataAddMember);

          var opData = OpCommandData.Default;
          opData.Imported = true;
          opData.Data = itemData;
          opData.Id = this.OperationId;
          opData.Name = string.Format("{0} {1}", Resources.CmdName_AddedMemberHeader, this.CurrentBeamId);
          opData.CommandId = ConnectionCmdTypes.AddedMemberCommandGuid;
          // Added members are stored as operations keyed by OperationId, and their name uses
          // CurrentBeamId.
          connectionData.OpCommands.Add(this.OperationId, opData);

          // This Add is not guarded by ContainsKey, unlike the mapping for ordinary beams.
          conDescriptor.BeamIdMap.Add(beam.BeamOM.OriginalModelId, operationBeamId);

          conDescriptor.AllBeamOperationIdMap.Add(operationBeamId, beam);

          ideaLogger.LogDebug("Added " + opData.Name);

          this.OperationId = this.OperationId + 1;
          this.CurrentBeamId = this.CurrentBeamId + 1;

          // Cuts are added for every added member, whatever its connected end.
          var cuts = beam.BeamOM.Cuts;
          foreach (var cutData in cuts.EnsureNotNull())
          {
            var workPlaneCmd = new WorkPlaneCmd(contextProvider);

            WorkPlaneData workPlaneData = new WorkPlaneData() { Method = WorkPlaneInputMethod.ePlane3Points };

            Vector3D planeNormalVector = new Vector3D(cutData.NormalVector.X, cutData.NormalVector.Y,
              cutData.NormalVector.Z);
            Point3D planePoint = new Point3D(cutData.PlanePoint.X, cutData.PlanePoint.Y, cutData.PlanePoint.Z);
            // As for segments, the work plane stores the plane point relative to the connection
            // point.
            Vector3D globPlaneVector = planePoint - cPoint;

            workPlaneData.Plane = new Plane3D() { PointOnPlane = (Point3D)globPlaneVector, NormalVector = planeNormalVector };
            workPlaneData.Param1 = planeNormalVector.X;
            workPlaneData.Param2 = planeNormalVector.Y;
            workPlaneData.Param3 = planeNormalVector.Z;
            workPlaneData.OperationId = this.OperationId;
            workPlaneData.Method = WorkPlaneInputMethod.ePlane3Points;
            workPlaneData.Imported = true;

            LibItemData itemData2 = workPlaneCmd.GetDefaultLibData();

            workPlaneCmd.FromCM(itemData2, workPlaneData);
            
            OpCommandData opData2 = OpCommandData.Default;

            opData2.Imported = true;
            opData2.Data = itemData2;
            opData2.CommandId = ConnectionCmdTypes.WorkPlaneCommandGuid;
            opData2.Id = this.OperationId;
            opData2.Name = string.Format("Work plane {0}", this.BeamShorteningInx);
            connectionData.OpCommands.Add(this.OperationId, opData2);

            ideaLogger.LogDebug("Added " + opData2.Name);

            this.OperationId = this.OperationId + 1;

            CutBeamLibCmd cmdCut = new CutBeamLibCmd(contextProvider);

            var lineStart = beam.StartPoint;
            var lineEnd = beam.EndPoint;
            // The intersection uses the absolute plane point, not the relative one, together with
            // the member's own start and end points.
            var plane = new Plane3D() { PointOnPlane = planePoint, NormalVector = planeNormalVector };

            // The line passes through the end point with direction start minus end, so the
            // intersection may lie beyond either end.
            Point3D intersection = plane.GetIntersection(lineEnd.ToMediaPoint(), (lineStart - lineEnd).ToMediaVector());

            var dist = ((GeomOperation.ToIndoPoint3D(intersection) as CI.Geometry3D.Point3D) - lineStart).ToMediaVector().Length;
            var dist2 = ((GeomOperation.ToIndoPoint3D(intersection) as CI.Geometry3D.Point3D) - lineEnd).ToMediaVector().Length;

            // The end nearer to the intersection decides the part. Start (0,0,0), end (10,0,0) and
            // intersection at x = 8 give distances 8 and 2, so Begin is chosen.
            var cutPartOnAdded1 = dist > dist2 ? CutPart.Begin : CutPart.End;

            // Added members are never extended to the plane; the cut addresses the member by
            // operationBeamId, captured before OperationId was advanced.
            var cutData2 = new CutBeamData
            {
              ExtendToPlane = false,
              IsWeld = false,
              CuttingObjectPath = string.Format("WorkPlaneByOperationId({0})", opData2.Id),
              ModifiedObjectPath = string.Format("BeamByOperationId({0})", operationBeamId),
              CutPartOnMem1 = cutPartOnAdded1,
              Imported = true
            };

            LibItemData itemDataCutBeams = cmdCut.GetDefaultLibData();
            cmdCut.FromCM(itemDataCutBeams, cutData2);
            OpCommandData opDataCutBeam = OpCommandData.Default;

            opDataCutBeam.Data = itemDataCutBeams;
            opDataCutBeam.CommandId = ConnectionCmdTypes.CutBeamCommandGuid;
            opDataCutBeam.Id = this.OperationId;
            opDataCutBeam.Name = string.Format("Cut {0}", this.BeamShorteningInx);
            opDataCutBeam.Imported = true;
            connectionData.OpCommands.Add(this.OperationId, opDataCutBeam);

            ideaLogger.LogDebug("Added " + opDataCutBeam.Name);

            // Each cut again uses two operation ids and one shortening index.
            this.OperationId = this.OperationId + 1;
            this.BeamShorteningInx = this.BeamShorteningInx + 1;

          }
        }

      }
    }

    /// <summary>
    /// Method adds solid members contained in conDescriptor to IDEA project <see cref="ConDataContract"/>.
    /// </summary>
    /// <param name="conDescriptor">Descriptor of cross-sections and materials</param>
    /// <param name="project">IDEA structural project</param>
    private void AddSolidInConnection(ConnectionDescriptor conDescriptor, ConDataContract project, ConnData connectionData, SyneLin.MPRL.IMprlManager mprl, IConnectionEditorContextProvider contextProvider = null)
    {
      // The connection point is passed only to AddSolidMember.
      Point3D cPoint = conDescriptor.GetConnectionPoint();

      // Solid members are numbered from 1 and added before plates; OperationId continues from the
      // earlier steps.
      this.CurrentBeamId = 1;
      AddSolidMember(conDescriptor, project, connectionData, mprl, contextProvider, cPoint);

      AddSolidPlate(conDescriptor, project, connectionData, mprl, contextProvider);
    }
  }
}
