/*
 * Turns the calculation case's material diagrams into analysis-model materials, diagrams and
 * nonlinearities. First, concrete diagrams whose cross-section is used by no MemberPart,
 * IReinforcement3D or Tendon2D are collected so the final loop can skip them. If
 * reinforcement-type solids exist, the materials of those solids, 3D reinforcements and tendons
 * are cloned, and an edited copy of each matching ULS diagram is appended to the case's diagram
 * list. Bearing plates get the same treatment from their steel diagram. The final loop builds an
 * isotropic material for each non-ULS diagram plus a concrete, reinforcement or prestress
 * nonlinearity, taking ids from the two id providers and filling the shared lookup dictionaries;
 * it only sees clone diagrams that were appended before it runs.
 */
using CI.Common;
using CI.Geometry2D;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ConcreteDiagramType = AnalysisModel.ConcreteDiagramType;
using FeMaterialDiagram = AnalysisModel.MaterialDiagram;
using MaterialIso = AnalysisModel.MaterialIso;
using MaterialNonlinearity = AnalysisModel.MaterialNonlinearity;
using MaterialNonlinearityConcreteMatS7 = AnalysisModel.MaterialNonlinearityConcreteMatS7;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator {
  public partial class StructuralAnalysisDispatchDRD3D {
    /// <summary>
    /// Creates the materials, material diagrams and material nonlinearities of the analysis model
    /// for the concrete, reinforcement, tendon and bearing plate materials of the calculation case.
    /// </summary>
    /// <param name="calcCase3d"></param>
    private void
      BuildMaterialAnalysisModel(IDRCalcCase3D calcCase3d) {
      // Out targets for the TryGetValue calls below; each one ends up holding the clone that
      // belongs to the material of the current item.
      DRMaterial material1;
      DRMaterial material2;
      DRMaterial material3;
      DRMaterial material4;
      // Concrete diagrams collected here get no analysis material, because the final loop skips
      // every diagram in this set.
      HashSet<MaterialDiagram> materialDiagramSet = new HashSet<MaterialDiagram>();
      foreach (MaterialDiagram materialDiagram in
        calcCase3d.MaterialDiagrams.OfType<MaterialDiagram>()
          .Where<MaterialDiagram>((Func<MaterialDiagram, bool>) (md => md.GetMaterialType() == DRMaterialType.Concrete))) {
        MaterialDiagram matDiag = materialDiagram;
        // A diagram is set aside only when none of the three reinforcement item kinds shares its
        // cross-section; a single match keeps it in play.
        if (!this.model.Reinforcement.GetItemsByType<MemberPart>().Any<MemberPart>((Func<MemberPart, bool>) (mp => mp.CrossSection.Equals(matDiag.CrossSection)))
          && !this.model.Reinforcement.GetItemsByType<IReinforcement3D>().Any<IReinforcement3D>((Func<IReinforcement3D, bool>) (r => r.CrossSection.Equals(matDiag.CrossSection)))
          && !this.model.Reinforcement.GetItemsByType<Tendon2D>().Any<Tendon2D>((Func<Tendon2D, bool>) (p => p.CrossSection.Equals(matDiag.CrossSection))))
          materialDiagramSet.Add(matDiag);
      }
      // Cloning runs only if at least one solid is of reinforcement type. Inside, active
      // reinforcement-type solids are cloned, and so are all 3D reinforcements and tendons. clonedMaterials maps each
      // original material to a single clone, so a material shared by several items is cloned once
      // and reused.
      if (this.model.Reinforcement.GetItemsByType<MemberPart>().OfType<Solid3D>().Any<Solid3D>((Func<Solid3D, bool>) (s3d => s3d.GetSolidType() == DRMemberPartType.Reinforcement)))
      {
        foreach (Solid3D solid3d in this.model.Reinforcement.GetItemsByType<MemberPart>().OfType<Solid3D>())
        {
          if (solid3d.IsActive && solid3d.GetSolidType() == DRMemberPartType.Reinforcement)
          {
            Solid3D solid3D = solid3d;
            if (!this.clonedMaterials.TryGetValue(solid3D.Material, out material1))
            {
              // Without a concrete ULS diagram for this material, the solid keeps its original
              // material and no map entry is made, so the next solid with that material searches
              // again.
              MaterialDiagramConcreteULS materialDiagramConcreteWithMaterial = calcCase3d.MaterialDiagrams.OfType<MaterialDiagramConcreteULS>().FirstOrDefault<MaterialDiagramConcreteULS>((Func<MaterialDiagramConcreteULS, bool>) (dc => dc.DRMaterial.Equals(solid3D.Material)));
              if (materialDiagramConcreteWithMaterial == null)
                continue;
              material1 = solid3D.Material.Clone() as DRMaterial;
              // The clone gets a name derived from the original name and 1000000, and its diagram
              // below is named the same way.
              material1.Name = solid3D.Material.Name + 1000000;
              this.clonedMaterials.Add(solid3D.Material, material1);
              MaterialDiagramConcreteULS materialDiagramConcreteUlS = materialDiagramConcreteWithMaterial.Clone() as MaterialDiagramConcreteULS;
              materialDiagramConcreteUlS.Name = materialDiagramConcreteWithMaterial.Name + 1000000;
              // The cloned diagram's Fck is ten times the original's, so 30 becomes 300, and both
              // the EC1 ULS flag and stress reduction are switched off.
              materialDiagramConcreteUlS.Fck = materialDiagramConcreteWithMaterial.Fck * 10.0;
              materialDiagramConcreteUlS.IsEc1UlsDiagram = false;
              materialDiagramConcreteUlS.ReduceStress = false;
              materialDiagramConcreteUlS.DRMaterial = material1;
              // Appending to the case's diagram list lets the final loop build the clone's
              // analysis material, provided the copy's DiagramType is not ULS.
              calcCase3d.MaterialDiagrams.Add(materialDiagramConcreteUlS);
            }
            // The solid is pointed at the clone whether the clone was just made or was already in
            // the map.
            solid3d.Material = material1;
          }
        }
        // Here the reinforcement's own Material is left unchanged; only the map and the case's
        // diagram list gain the clone.
        foreach (IReinforcement3D reinforcement3D in (IEnumerable<IReinforcement3D>) this.model.Reinforcement.Reinforcements3D)
        {
          // With no matching reinforcing-steel ULS diagram nothing is stored, so later items with
          // the same material repeat the lookup.
          if (!this.clonedMaterials.TryGetValue(reinforcement3D.Material, out material2))
          {
            MaterialDiagramReinfSteelULS materialDiagramReinfSteelWithMaterial = calcCase3d.MaterialDiagrams.OfType<MaterialDiagramReinfSteelULS>().FirstOrDefault<MaterialDiagramReinfSteelULS>((Func<MaterialDiagramReinfSteelULS, bool>) (dc => dc.DRMaterial.Equals(reinforcement3D.Material)));
            if (materialDiagramReinfSteelWithMaterial != null) {
              material2 = reinforcement3D.Material.Clone() as DRMaterial;
              material2.Name = reinforcement3D.Material.Name + 1000000;
              this.clonedMaterials.Add(reinforcement3D.Material, material2);
              MaterialDiagramReinfSteelULS reinfSteelUlS = materialDiagramReinfSteelWithMaterial.Clone() as MaterialDiagramReinfSteelULS;
              reinfSteelUlS.Name = materialDiagramReinfSteelWithMaterial.Name + 1000000;
              reinfSteelUlS.IsEc1UlsDiagram = false;
              reinfSteelUlS.DRMaterial = material2;
              calcCase3d.MaterialDiagrams.Add(reinfSteelUlS);
            }
          }
        }
        // Tendons follow the same pattern with prestressing-steel ULS diagrams, and a tendon's own
        // Material is also left unchanged.
        foreach (ITendon2D itendon2D in (IEnumerable<ITendon2D>) this.model.Reinforcement.Tendons)
        {
          ITendon2D tendon2d = itendon2D;
          if (!this.clonedMaterials.TryGetValue(tendon2d.Material, out material3))
          {
            MaterialDiagramPrestressSteelULS diagramPrestressSteelWithMaterial = calcCase3d.MaterialDiagrams.OfType<MaterialDiagramPrestressSteelULS>().FirstOrDefault<MaterialDiagramPrestressSteelULS>((Func<MaterialDiagramPrestressSteelULS, bool>) (dc => dc.DRMaterial.Equals(tendon2d.Material)));
            if (diagramPrestressSteelWithMaterial != null) {
              material3 = tendon2d.Material.Clone() as DRMaterial;
              material3.Name = tendon2d.Material.Name + 1000000;
              this.clonedMaterials.Add(tendon2d.Material, material3);
              MaterialDiagramPrestressSteelULS prestressSteelUlS = diagramPrestressSteelWithMaterial.Clone() as MaterialDiagramPrestressSteelULS;
              prestressSteelUlS.Name = diagramPrestressSteelWithMaterial.Name + 1000000;
              prestressSteelUlS.IsEc1UlsDiagram = false;
              prestressSteelUlS.DRMaterial = material3;
              calcCase3d.MaterialDiagrams.Add(prestressSteelUlS);
            }
          }
        }
      }
      // Bearing plates are processed whether or not reinforcement solids exist, and they share
      // clonedMaterials, so a material cloned earlier is not cloned again.
      if (this.model.Reinforcement.GetItemsByType<MemberPart>().OfType<BearingPlate3D>().Any<BearingPlate3D>())
      {
        foreach (BearingPlate3D bearingPlate3d in this.model.Reinforcement.GetItemsByType<MemberPart>().OfType<BearingPlate3D>())
        {
          BearingPlate3D bp = bearingPlate3d;
          if (!this.clonedMaterials.TryGetValue(bp.Material, out material4))
          {
            MaterialDiagramSteel materialDiagramSteel = calcCase3d.MaterialDiagrams.OfType<MaterialDiagramSteel>().FirstOrDefault<MaterialDiagramSteel>((Func<MaterialDiagramSteel, bool>) (mg => mg.DRMaterial.Equals(bp.Material)));
            if (materialDiagramSteel != null) {
              material4 = bp.Material.Clone() as DRMaterial;
              material4.Name = bp.Material.Name + 1000000;
              this.clonedMaterials.Add(bp.Material, material4);
              MaterialDiagramSteel m = materialDiagramSteel.Clone() as MaterialDiagramSteel;
              m.Name = materialDiagramSteel.Name + 1000000;
              m.IsEc1UlsDiagram = false;
              m.DRMaterial = material4;
              calcCase3d.MaterialDiagrams.Add(m);
            }
          }
        }
      }
      // The extra ULS concrete material is built only under an IConcSetupECEN concrete setup and
      // only if at least one support is of type RotationY.
      bool addUlsConcreteMaterial = false;
      if (this.model.ConcreteSetup is IConcSetupECEN)
        addUlsConcreteMaterial = this.model.Reinforcement.Supports.Any<Support>((Func<Support, bool>) (s => s.SupportType == SupportType.RotationY));
      // This list also holds the clone diagrams appended above.
      foreach (
        MaterialDiagram materialDiagram in
        calcCase3d.MaterialDiagrams.OfType<MaterialDiagram>().Where<MaterialDiagram>((Func<MaterialDiagram, bool>) (md => md.DiagramType != MaterialDiagramType.ULS)))
      {
        MaterialDiagram matDiag = materialDiagram;
        if (!materialDiagramSet.Contains(matDiag))
        {
          // Every processed diagram is validated, and its findings are collected in
          // nonConformities.
          matDiag.Validate(this.nonConformities);
          DRMaterial key = matDiag.DRMaterial;
          // When several diagrams share a material, only the first one is kept in
          // diagramsByMaterial.
          if (!this.diagramsByMaterial.ContainsKey(key))
            this.diagramsByMaterial.Add(key, matDiag);
          // One MaterialIso is made per diagram, not per material, so a material with two diagrams
          // gets two materials; MaterialIds and materialIsos keep the first id.
          MaterialIso materialIso1 = new MaterialIso();
          materialIso1.Name = key.Name;
          materialIso1.Density = key.Density;
          materialIso1.Nu = key.Nu;
          materialIso1.Id = this.materialIdProvider.GetNextId();
          materialIso1.XeqT = key.XeqT;
          // Prestressing steel gets E = 1.0 here, and the prestress nonlinearity below is attached
          // to this material.
          if (key is IMatPrestressSteel)
            materialIso1.E = 1.0;
          else
            materialIso1.E = key.E;
          materialIso1.Sigma0 = 0.0;
          this.analysisModel.Materials.Add(materialIso1);
          if (!this.analysisModel.MaterialIds.ContainsKey(key))
            this.analysisModel.MaterialIds.Add(key, materialIso1.Id);
          if (!this.materialIsos.ContainsKey(key))
            this.materialIsos.Add(key, materialIso1);
          // Each id taken from GetNextId is registered with its object straight away, and diagrams
          // follow the same take-then-register order.
          this.materialIdProvider.Register(materialIso1, materialIso1.Id);
          if (key is IMatConcrete) {
            // The concrete nonlinearity is added even when the diagram is not a
            // MaterialDiagramConcreteULS. In that case its fields stay at their defaults, and
            // IsDressed is set to false.
            MaterialNonlinearityConcreteMatS7 nonlinearityConcreteMatS7 = new MaterialNonlinearityConcreteMatS7();
            nonlinearityConcreteMatS7.Material = materialIso1.Id;
            MaterialDiagramConcreteULS concreteUlS = matDiag as MaterialDiagramConcreteULS;
            if (concreteUlS != null) {
              nonlinearityConcreteMatS7.Fc = concreteUlS.Fcm;
              // Strains are stored as magnitudes, so an EpsC1 of -0.002 becomes 0.002.
              nonlinearityConcreteMatS7.EpsC1 = Math.Abs(concreteUlS.EpsC1);
              nonlinearityConcreteMatS7.EpsCu1 = Math.Abs(concreteUlS.EpsCu1);
              nonlinearityConcreteMatS7.EpsCt = Math.Abs(concreteUlS.EpsCt);
              nonlinearityConcreteMatS7.FcCr = concreteUlS.Fck;
              nonlinearityConcreteMatS7.Eci = concreteUlS.Ec;
              nonlinearityConcreteMatS7.Et = concreteUlS.EccFactor;
              // Diagram types other than UserDefined and Rectangle leave the nonlinearity's
              // DiagramType at its default.
              switch (concreteUlS.DiagramType) {
                case ConcrDiagramType.UserDefined:
                  nonlinearityConcreteMatS7.DiagramType = ConcreteDiagramType.Tct;
                  break;
                case ConcrDiagramType.Rectangle:
                  nonlinearityConcreteMatS7.DiagramType = ConcreteDiagramType.Rectangular;
                  break;
              }
              nonlinearityConcreteMatS7.TensionStiffening = concreteUlS.TensionStiffening;
              // A user-defined tension curve is used only when tension stiffening is on and the
              // Tct polygon has points; otherwise DiagramTct stays unset. A diagram that is not
              // user-defined always gets a generated curve.
              if (concreteUlS.IsTctUserDefined) {
                if (concreteUlS.TensionStiffening) {
                  IPolygon2D tct = concreteUlS.Tct;
                  bool flag;
                  if (tct == null) {
                    flag = false;
                  } else {
                    flag = tct.Count > 0;
                  }
                  if (flag) {
                    FeMaterialDiagram diagram = new FeMaterialDiagram();
                    diagram.Id = this.diagramIdProvider.GetNextId();
                    IList<Point> pointList1 = new List<Point>();
                    // Starting the distances at MaxValue lets the first point on each side of X =
                    // 0 win; with <=, a later point at equal distance replaces it.
                    double a = double.MaxValue;
                    double b = double.MaxValue;
                    double num = double.MaxValue;
                    Point point1 = new Point();
                    Point point3 = new Point();
                    if (concreteUlS.Tct != null) {
                      // point1 becomes the negative-X point nearest the origin, and point3 the
                      // non-negative-X point nearest it. A side with no points keeps the default
                      // (0,0).
                      foreach (Point point2 in concreteUlS.Tct) {
                        a = Math.Abs(point2.X - 0.0);
                        if (point2.X < 0.0)
                        {
                          if (a <= b)
                          {
                            b = a;
                            point1 = point2;
                          }
                        }
                        else if (a <= num)
                        {
                          num = a;
                          point3 = point2;
                        }
                      }
                      // If the nearest non-negative point lies on X = 0, it starts the curve. This
                      // includes the case where every Tct point is negative, in which point3 stays
                      // at (0,0).
                      if (CommonTools.IsEqual(point3.X, 0.0, 1E-08))
                      {
                        if (!pointList1.Contains(point3))
                          pointList1.Add(point3);
                      }
                      else
                      {
                        // Linear interpolation to X = 0: for point1 (-1,2) and point3 (1,4) the
                        // slope is 1, num3 is 1, and the curve starts at (0,3). Equal X values
                        // give an offset of 0.
                        double num3 = !CommonTools.IsZero(point3.X - point1.X, 1E-09) ? (0.0 - point1.X) * ((point3.Y - point1.Y) / (point3.X - point1.X)) : 0.0;
                        Point point4 = new Point(0.0, point1.Y + num3);
                        if (!pointList1.Contains(point4))
                          pointList1.Add(point4);
                      }
                      // All remaining points with X >= 0, within 1e-10, follow in Tct order, with
                      // exact duplicates dropped.
                      foreach (Point current in concreteUlS.Tct) {
                        if (CommonTools.IsGreaterOrEqual(current.X, 0.0, 1E-10) && !pointList1.Contains(current))
                          pointList1.Add(current);
                      }
                    }
                    int count = pointList1.Count;
                    // If the last two points differ in Y, a flat tail is added at twice the last
                    // X: (0.001,2) then (0.002,1) gains (0.004,1).
                    if (count >= 2) {
                      Point point2 = pointList1[count - 1];
                      double num1 = point2.Y;
                      point2 = pointList1[count - 2];
                      if (!CommonTools.IsZero(Math.Abs(num1 - point2.Y), 1E-09)) {
                        point2 = pointList1[count - 1];
                        double x = point2.X * 2.0;
                        double y = point2.Y;
                        pointList1.Add(new Point(x, y));
                      }
                    }
                    // Each point is kept unless its X is within 1e-12 of the previous point in the
                    // list; the first point is always kept.
                    for (int index = 0; index < pointList1.Count; ++index) {
                      if (index == 0) {
                        diagram.Points.Add(pointList1[index]);
                      } else if (Math.Abs(pointList1[index].X - pointList1[index - 1].X) > 1e-12) {
                        diagram.Points.Add(pointList1[index]);
                      }
                    }
                    this.analysisModel.Diagrams.Add(diagram);
                    this.diagramIdProvider.Register(diagram, diagram.Id);
                    nonlinearityConcreteMatS7.DiagramTct = diagram.Id;
                  }
                }
              } else {
                // Without a user-defined Tct, the tension curve is built by
                // BuildStrainDiagramPoints from Fctm and EpsCtu, whatever the TensionStiffening
                // setting.
                FeMaterialDiagram diagram = new FeMaterialDiagram();
                diagram.Id = this.diagramIdProvider.GetNextId();
                IList<Point> pointList1 = new List<Point>();
                this.BuildStrainDiagramPoints(concreteUlS.Fctm, concreteUlS.EpsCtu, ref pointList1);
                diagram.Points.AddRange(pointList1);
                this.analysisModel.Diagrams.Add(diagram);
                this.diagramIdProvider.Register(diagram, diagram.Id);
                nonlinearityConcreteMatS7.DiagramTct = diagram.Id;
              }
            }
            // Dressing needs a concrete ULS diagram with VcUltimate set and dressing active in the
            // setup; otherwise it is false.
            nonlinearityConcreteMatS7.IsDressed = concreteUlS != null && concreteUlS.VcUltimate && this.setup.IsDressingActive;
            this.analysisModel.ConcreteNonlinearities.Add(nonlinearityConcreteMatS7);
            // The second material repeats the first but keeps the real E. Its id is stored only in
            // ulsMaterialIsos, and its plain nonlinearity uses the ULS polygon.
            if (addUlsConcreteMaterial && concreteUlS != null) {
              MaterialIso materialIso2 = new MaterialIso();
              materialIso2.Name = key.Name;
              materialIso2.Density = key.Density;
              materialIso2.Nu = key.Nu;
              materialIso2.Id = this.materialIdProvider.GetNextId();
              materialIso2.XeqT = key.XeqT;
              materialIso2.E = key.E;
              materialIso2.Sigma0 = 0.0;
              this.analysisModel.Materials.Add(materialIso2);
              if (!this.ulsMaterialIsos.ContainsKey(key))
                this.ulsMaterialIsos.Add(key, materialIso2);
              this.materialIdProvider.Register(materialIso2, materialIso2.Id);
              FeMaterialDiagram diagram = new FeMaterialDiagram();
              diagram.Id = this.diagramIdProvider.GetNextId();
              MaterialDiagramConcreteULS concreteUlsDiagram = matDiag as MaterialDiagramConcreteULS;
              IPolygon2D polygon = this.BuildConcreteUlsPolygon(concreteUlsDiagram);
              foreach (Point point in polygon)
                diagram.Points.Add(point);
              this.analysisModel.Diagrams.Add(diagram);
              // DiagramIds is keyed by material, so only the first diagram id stored for a
              // material is kept there.
              if (!this.analysisModel.DiagramIds.ContainsKey(key))
                this.analysisModel.DiagramIds.Add(key, diagram.Id);
              this.diagramIdProvider.Register(diagram, diagram.Id);
              MaterialNonlinearity materialNonlinearity1 = new MaterialNonlinearity();
              materialNonlinearity1.Material = materialIso2.Id;
              materialNonlinearity1.Diagram = diagram.Id;
              materialNonlinearity1.IsDressed = concreteUlsDiagram.VcUltimate && this.setup.IsDressingActive;
              // The limits are read by position, with FMax taken from the last polygon point's X
              // and FMin from the first point's X.
              materialNonlinearity1.FMax = polygon.Last<Point>().X;
              materialNonlinearity1.FMin = polygon[0].X;
              this.analysisModel.MaterialNonlinearities.Add(materialNonlinearity1);
            }
          } else if (key is IMatReinforcement) {
            MaterialDiagramReinfSteelULS reinfSteelUlS = matDiag as MaterialDiagramReinfSteelULS;
            // A reinforcing-steel nonlinearity is made only when the diagram has at least one
            // point; otherwise the material stays linear with its own E.
            if (reinfSteelUlS != null && reinfSteelUlS.Diagram != null && reinfSteelUlS.Diagram.Points != null && reinfSteelUlS.Diagram.Points.Count != 0) {
              FeMaterialDiagram diagram = new FeMaterialDiagram();
              diagram.Id = this.diagramIdProvider.GetNextId();
              // The points are copied into a Polygon2D first, and both the FE diagram and the
              // FMax/FMin limits are read from that copy.
              IPolygon2D polygon = new Polygon2D(reinfSteelUlS.Diagram.Points);
              diagram.Points.AddRange(polygon);
              this.analysisModel.Diagrams.Add(diagram);
              if (!this.analysisModel.DiagramIds.ContainsKey(key))
                this.analysisModel.DiagramIds.Add(key, diagram.Id);
              this.diagramIdProvider.Register(diagram, diagram.Id);
              MaterialNonlinearity materialNonlinearity1 = new MaterialNonlinearity();
              // The nonlinearity is attached to the first MaterialIso made for this diagram.
              materialNonlinearity1.Material = materialIso1.Id;
              materialNonlinearity1.Diagram = diagram.Id;
              materialNonlinearity1.IsDressed = reinfSteelUlS.VcUltimate && this.setup.IsDressingActive;
              materialNonlinearity1.FMax = polygon.Last<Point>().X;
              materialNonlinearity1.FMin = polygon[0].X;
              this.analysisModel.MaterialNonlinearities.Add(materialNonlinearity1);
            }
          } else if (key is IMatPrestressSteel) {
            MaterialDiagramPrestressSteelULS diagramPrestressSteelUlS = matDiag as MaterialDiagramPrestressSteelULS;
            // The same point-count guard as for reinforcing steel applies to prestressing steel.
            if (diagramPrestressSteelUlS != null && diagramPrestressSteelUlS.Diagram != null && diagramPrestressSteelUlS.Diagram.Points != null && diagramPrestressSteelUlS.Diagram.Points.Count != 0) {
              FeMaterialDiagram diagram = new FeMaterialDiagram();
              diagram.Id = this.diagramIdProvider.GetNextId();
              IPolygon2D polygon = new Polygon2D(diagramPrestressSteelUlS.Diagram.Points);
              diagram.Points.AddRange(polygon);
              this.analysisModel.Diagrams.Add(diagram);
              if (!this.analysisModel.DiagramIds.ContainsKey(key))
                this.analysisModel.DiagramIds.Add(key, diagram.Id);
              this.diagramIdProvider.Register(diagram, diagram.Id);
              MaterialNonlinearity materialNonlinearity1 = new MaterialNonlinearity();
              materialNonlinearity1.Material = materialIso1.Id;
              materialNonlinearity1.Diagram = diagram.Id;
              materialNonlinearity1.IsDressed = diagramPrestressSteelUlS.VcUltimate && this.setup.IsDressingActive;
              materialNonlinearity1.FMax = polygon.Last<Point>().X;
              // FMin never falls below -1E-14, so a first X of -0.01 gives FMin = -1E-14, while a
              // positive first X is kept as it is.
              materialNonlinearity1.FMin = Math.Max(polygon[0].X, -1E-14);
              this.analysisModel.MaterialNonlinearities.Add(materialNonlinearity1);
            }
          }
        }
      }
    }
  }
}
