/*
 * Converts the material diagrams of a design calculation case into the analysis model's elastic
 * materials, stress-strain diagrams and nonlinearity records. It first finds the diagrams that no
 * member part, reinforcement or tendon refers to. Then, if any wall passes the structure check, it
 * clones wall, reinforcement and tendon materials together with their matching ULS diagrams, and
 * appends the cloned diagrams to the case. A final pass over the selected, referenced diagrams
 * builds one isotropic material per diagram. By material kind it then adds a concrete nonlinearity
 * with a tension diagram and an optional design-polygon material, or a stress-strain diagram for
 * reinforcing or prestressing steel. All of this reads and fills state shared with the rest of the
 * class: the replacement, diagram and material maps, the two id providers, the nonconformity list
 * and the analysis model.
 */
using CI;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// The replacement step appends to calcCase.MaterialDiagrams before the final loop
        /// enumerates that collection, so cloned diagrams can be converted in the same call.
        /// Materials are keyed by reference in several maps, and in each of them the first entry
        /// for a material wins.
        /// </summary>
        private void ApplyStructuralAnalysisMaterials(SyneLin.DRDesign.IDRCalcCase2D calcCase)
        {
            // Each of these three receives either an existing replacement from
            // materialReplacements or a fresh clone. Only the wall material is written back to the
            // structure.
            SyneLin.DRDesign.DRMaterial material = null;
            SyneLin.DRDesign.DRMaterial reinforcementMaterial = null;
            SyneLin.DRDesign.DRMaterial tendonMaterial = null;

            // Diagrams collected here are skipped in the final loop, so a diagram that matches
            // nothing yields no analysis material. The set is filled before any clones are added,
            // so no clone can end up in it.
            HashSet<SyneLin.DRDesign.MaterialDiagram> unusedDiagrams = new HashSet<SyneLin.DRDesign.MaterialDiagram>();
            foreach (SyneLin.DRDesign.MaterialDiagram diagram in calcCase.MaterialDiagrams.OfType<SyneLin.DRDesign.MaterialDiagram>().Where(DelegateCache.PointSelectors.HasDiagramMaterial))
            {
                // A fresh context per diagram lets the three Any checks below share the current
                // diagram through their method-group predicates.
                DiagramMatchContext matchContext = new DiagramMatchContext();
                matchContext.Diagram = diagram;
                // A diagram counts as unused only when all three searches fail. One match in any
                // of the three collections keeps it.
                if (!drModel.Structure.MemberParts.Any(matchContext.MatchesMemberPart) && !drModel.Structure.Reinforcements.Any(matchContext.MatchesReinforcement) && !drModel.Structure.Tendons.Any(matchContext.MatchesTendon))
                {
                    unusedDiagrams.Add(matchContext.Diagram);
                }
            }

            // The whole replacement block depends on at least one wall passing
            // IsWallWithStructure. If none does, this method clones nothing and every wall keeps
            // its own material.
            if (drModel.Structure.MemberParts.OfType<SyneLin.DRDesign.Wall2D>().Any(DelegateCache.PointSelectors.IsWallWithStructure))
            {
                foreach (SyneLin.DRDesign.Wall2D wall in drModel.Structure.MemberParts.OfType<SyneLin.DRDesign.Wall2D>())
                {
                    // Inactive walls are left untouched and keep their original material.
                    if (wall.IsActive)
                    {
                        ConcreteWallMatchContext wallContext = new ConcreteWallMatchContext();
                        wallContext.Material2 = wall.Material;
                        // A hit reuses the clone already made for the same material, earlier in
                        // this call or in an earlier one, since the map is a field. Walls that
                        // share a material therefore all receive the same replacement.
                        if (!materialReplacements.TryGetValue(wallContext.Material2, out material))
                        {
                            SyneLin.DRDesign.MaterialDiagramConcreteULS materialDiagramConcreteULS = calcCase.MaterialDiagrams.OfType<SyneLin.DRDesign.MaterialDiagramConcreteULS>().FirstOrDefault(wallContext.MatchesConcreteDiagram);
                            // Without a matching concrete ULS diagram the wall is skipped. It
                            // keeps its original material and nothing is added to the replacement
                            // map.
                            if (materialDiagramConcreteULS == null)
                            {
                                continue;
                            }
                            material = wallContext.Material2.Clone() as SyneLin.DRDesign.DRMaterial;
                            // Offsetting the id by 1000000 keeps the clone distinct from its
                            // source: material id 7 becomes 1000007. The cloned diagram gets the
                            // same offset.
                            material.Id = wallContext.Material2.Id + 1000000;
                            materialReplacements.Add(wallContext.Material2, material);
                            SyneLin.DRDesign.MaterialDiagramConcreteULS wallDiagram = materialDiagramConcreteULS.Clone() as SyneLin.DRDesign.MaterialDiagramConcreteULS;
                            wallDiagram.Id = materialDiagramConcreteULS.Id + 1000000;
                            // The clone's tensile strength is ten times the source's, so Fct 2.9
                            // becomes 29. The clone is also inactive and ignores cracking, which
                            // later makes its concrete nonlinearity inactive.
                            wallDiagram.Fct = materialDiagramConcreteULS.Fct * 10d;
                            wallDiagram.Active = false;
                            wallDiagram.ConsiderCracking = false;
                            wallDiagram.Material = material;
                            // Appended to the case so that the final loop converts it, provided
                            // the IsDiagramSelected selector accepts it.
                            calcCase.MaterialDiagrams.Add(wallDiagram);
                        }
                        // Assigned on both paths: either the cached replacement returned by
                        // TryGetValue or the clone just made.
                        wall.Material = material;
                    }
                }

                // Each reinforcement gets a cloned material and diagram registered in the map, but
                // unlike a wall its Material property is not reassigned here.
                foreach (SyneLin.DRDesign.IReinforcement2D reinforcement in drModel.Structure.Reinforcements)
                {
                    SteelMatchContext steelContext = new SteelMatchContext();
                    steelContext.Material2 = reinforcement.Material;
                    if (!materialReplacements.TryGetValue(steelContext.Material2, out reinforcementMaterial))
                    {
                        // Only a reinforcing-steel ULS diagram that matches the bar's material is
                        // cloned. Without one, the material stays unreplaced, and later bars of
                        // the same material search again.
                        SyneLin.DRDesign.MaterialDiagramReinfSteelULS materialDiagramReinfSteelULS = calcCase.MaterialDiagrams.OfType<SyneLin.DRDesign.MaterialDiagramReinfSteelULS>().FirstOrDefault(steelContext.MatchesSteelDiagram);
                        if (materialDiagramReinfSteelULS != null)
                        {
                            reinforcementMaterial = steelContext.Material2.Clone() as SyneLin.DRDesign.DRMaterial;
                            reinforcementMaterial.Id = steelContext.Material2.Id + 1000000;
                            materialReplacements.Add(steelContext.Material2, reinforcementMaterial);
                            SyneLin.DRDesign.MaterialDiagramReinfSteelULS reinforcementDiagram = materialDiagramReinfSteelULS.Clone() as SyneLin.DRDesign.MaterialDiagramReinfSteelULS;
                            reinforcementDiagram.Id = materialDiagramReinfSteelULS.Id + 1000000;
                            // The cloned steel diagram is made inactive, and unlike the concrete
                            // clone none of its strengths are scaled.
                            reinforcementDiagram.Active = false;
                            reinforcementDiagram.Material = reinforcementMaterial;
                            calcCase.MaterialDiagrams.Add(reinforcementDiagram);
                        }
                    }
                }

                // Tendons follow the same pattern with prestressing-steel diagrams: the clone is
                // registered, but the tendon's own material is left as it is.
                foreach (SyneLin.DRDesign.ITendon2D tendon in drModel.Structure.Tendons)
                {
                    PrestressMatchContext prestressContext = new PrestressMatchContext();
                    prestressContext.Material2 = tendon.Material;
                    if (!materialReplacements.TryGetValue(prestressContext.Material2, out tendonMaterial))
                    {
                        SyneLin.DRDesign.MaterialDiagramPrestressSteelULS materialDiagramPrestressSteelULS = calcCase.MaterialDiagrams.OfType<SyneLin.DRDesign.MaterialDiagramPrestressSteelULS>().FirstOrDefault(prestressContext.MatchesPrestressDiagram);
                        if (materialDiagramPrestressSteelULS != null)
                        {
                            tendonMaterial = prestressContext.Material2.Clone() as SyneLin.DRDesign.DRMaterial;
                            // Same id offset as above, so prestressing material 12 becomes
                            // 1000012.
                            tendonMaterial.Id = prestressContext.Material2.Id + 1000000;
                            materialReplacements.Add(prestressContext.Material2, tendonMaterial);
                            SyneLin.DRDesign.MaterialDiagramPrestressSteelULS materialDiagramPrestressSteelULS2 = materialDiagramPrestressSteelULS.Clone() as SyneLin.DRDesign.MaterialDiagramPrestressSteelULS;
                            materialDiagramPrestressSteelULS2.Id = materialDiagramPrestressSteelULS.Id + 1000000;
                            materialDiagramPrestressSteelULS2.Active = false;
                            materialDiagramPrestressSteelULS2.Material = tendonMaterial;
                            calcCase.MaterialDiagrams.Add(materialDiagramPrestressSteelULS2);
                        }
                    }
                }
            }

            // The flag decides whether each concrete ULS diagram also gets a second elastic
            // material with a design polygon. It can only become true under the IConcSetupECEN
            // setup, and only when some support, member part or tendon passes its selector.
            bool flag = false;
            if (drModel.SetupDesign is GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN)
            {
                flag = drModel.Structure.Supports.Any(DelegateCache.PointSelectors.IsSupportActive);
                flag |= drModel.Structure.MemberParts.Any(DelegateCache.PointSelectors.IsMemberPartActive);
                flag |= drModel.Structure.Tendons.Any(DelegateCache.PointSelectors.IsTendonActive);
            }

            // Enumerates the case's diagrams, including any clones appended above. Every selected
            // diagram not in unusedDiagrams produces a new MaterialIso, so two diagrams of one
            // material give two elastic materials.
            foreach (SyneLin.DRDesign.MaterialDiagram matDiag in calcCase.MaterialDiagrams.OfType<SyneLin.DRDesign.MaterialDiagram>().Where(DelegateCache.PointSelectors.IsDiagramSelected))
            {
                if (!unusedDiagrams.Contains(matDiag))
                {
                    // Nonconformities are collected only for diagrams that actually get converted.
                    matDiag.CheckNonConformities(nonConformities);
                    SyneLin.DRDesign.DRMaterial dRMaterial = matDiag.Material;
                    // The first diagram of a material is the one mapped; later diagrams of that
                    // material are still converted but not mapped. MaterialIdMap and
                    // analysisMaterialMap below follow the same first-wins rule.
                    if (!materialDiagramMap.ContainsKey(dRMaterial))
                    {
                        materialDiagramMap.Add(dRMaterial, matDiag);
                    }
                    AnalysisModel.MaterialIso materialIso = new AnalysisModel.MaterialIso();
                    materialIso.Elasticity = dRMaterial.GetElasticity();
                    materialIso.Density = dRMaterial.GetDensity();
                    materialIso.PoissonRation = dRMaterial.GetSafePoisonRatio();
                    // The id is drawn from the provider and registered against the new object at
                    // the end of this block. Diagram ids follow the same draw-then-register
                    // pattern.
                    materialIso.Id = materialIdProvider.NextId();
                    materialIso.Name = dRMaterial.Name;
                    // Prestressing steel gets a fixed design factor of 1.0. Every other material
                    // takes its factor from GetDesignMaterialFactorExists.
                    if (dRMaterial is GALVENO.StructModel.Libraries.Material.IMatPrestressSteel)
                    {
                        materialIso.DesignMaterialFactor = 1.0;
                    }
                    else
                    {
                        materialIso.DesignMaterialFactor = dRMaterial.GetDesignMaterialFactorExists();
                    }
                    materialIso.GammaM = 0.0;
                    analysisModel.ElasticMaterials.Add(materialIso);
                    if (!analysisModel.MaterialIdMap.ContainsKey(dRMaterial))
                    {
                        analysisModel.MaterialIdMap.Add(dRMaterial, materialIso.Id);
                    }
                    if (!analysisMaterialMap.ContainsKey(dRMaterial))
                    {
                        analysisMaterialMap.Add(dRMaterial, materialIso);
                    }
                    materialIdProvider.Register(materialIso, materialIso.Id);

                    // A MatS7 nonlinearity is added for every concrete diagram, even one that is
                    // not a concrete ULS diagram. In that case only MaterialId is set and the
                    // record stays inactive.
                    if (dRMaterial is GALVENO.StructModel.Libraries.Material.IMatConcrete)
                    {
                        AnalysisModel.MaterialNonlinearityConcreteMatS7 materialNonlinearityConcreteMatS = new AnalysisModel.MaterialNonlinearityConcreteMatS7();
                        materialNonlinearityConcreteMatS.MaterialId = materialIso.Id;
                        SyneLin.DRDesign.MaterialDiagramConcreteULS materialDiagramConcreteULS = matDiag as SyneLin.DRDesign.MaterialDiagramConcreteULS;
                        if (materialDiagramConcreteULS != null)
                        {
                            materialNonlinearityConcreteMatS.Fc = materialDiagramConcreteULS.Fc;
                            // Strains are stored as absolute values, so a diagram strain of
                            // -0.0035 becomes 0.0035.
                            materialNonlinearityConcreteMatS.EpsC2 = Math.Abs(materialDiagramConcreteULS.EpsC2);
                            materialNonlinearityConcreteMatS.EpsCu2 = Math.Abs(materialDiagramConcreteULS.EpsCu2);
                            materialNonlinearityConcreteMatS.EpsCt = Math.Abs(materialDiagramConcreteULS.EpsCt);
                            materialNonlinearityConcreteMatS.Fct = materialDiagramConcreteULS.Fct;
                            materialNonlinearityConcreteMatS.Ecm = materialDiagramConcreteULS.Ecm;
                            materialNonlinearityConcreteMatS.FractureEnergy = materialDiagramConcreteULS.FractureEnergy;
                            // Only Rectangular and User are mapped. Any other diagram type leaves
                            // the nonlinearity's default type in place.
                            switch (materialDiagramConcreteULS.ConcreteDiagramType)
                            {
                                case SyneLin.DRDesign.ConcrDiagramType.Rectangular:
                                    materialNonlinearityConcreteMatS.ConcreteDiagramType = AnalysisModel.ConcreteDiagramType.Rectangle;
                                    break;
                                case SyneLin.DRDesign.ConcrDiagramType.User:
                                    materialNonlinearityConcreteMatS.ConcreteDiagramType = AnalysisModel.ConcreteDiagramType.User;
                                    break;
                            }
                            materialNonlinearityConcreteMatS.UseTension = materialDiagramConcreteULS.UseTension;
                            // With a user tension diagram, points are built only when UseTension
                            // is on and the polygon has points; otherwise no tension diagram id is
                            // set. Without a user diagram, a generated tension diagram is attached
                            // whatever UseTension says.
                            if (materialDiagramConcreteULS.UseUserTensionDiagram)
                            {
                                if (materialDiagramConcreteULS.UseTension)
                                {
                                    CI.Geometry2D.IPolygon2D userPolygon = materialDiagramConcreteULS.UserTensionPolygon;
                                    if (userPolygon != null && userPolygon.Count > 0)
                                    {
                                        AnalysisModel.MaterialDiagram materialDiagram = new AnalysisModel.MaterialDiagram();
                                        materialDiagram.Id = diagramIdProvider.NextId();
                                        IList<System.Windows.Point> list = new List<System.Windows.Point>();
                                        // The scan finds, on each side of X = 0, the polygon point
                                        // closest to zero. Points with X exactly 0 count as
                                        // positive, and because ties use <=, the last of equally
                                        // close points wins. A side with no points keeps the
                                        // default (0, 0).
                                        double distance = double.MaxValue;
                                        double minNegativeDistance = double.MaxValue;
                                        double minPositiveDistance = double.MaxValue;
                                        System.Windows.Point nearestNegative = default(System.Windows.Point);
                                        System.Windows.Point nearestPositive = default(System.Windows.Point);
                                        if (materialDiagramConcreteULS.UserTensionPolygon != null)
                                        {
                                            foreach (System.Windows.Point polygonPoint in materialDiagramConcreteULS.UserTensionPolygon)
                                            {
                                                distance = Math.Abs(polygonPoint.X - 0d);
                                                if (polygonPoint.X < 0d)
                                                {
                                                    if (distance <= minNegativeDistance)
                                                    {
                                                        minNegativeDistance = distance;
                                                        nearestNegative = polygonPoint;
                                                    }
                                                }
                                                else if (distance <= minPositiveDistance)
                                                {
                                                    minPositiveDistance = distance;
                                                    nearestPositive = polygonPoint;
                                                }
                                            }
                                            // If the nearest non-negative point lies at zero
                                            // strain, it starts the list directly. Otherwise the Y
                                            // value at X = 0 is interpolated linearly between the
                                            // two nearest points.
                                            if (nearestPositive.X.EqEps(0d, 1e-08))
                                            {
                                                if (!list.Contains(nearestPositive))
                                                {
                                                    list.Add(nearestPositive);
                                                }
                                            }
                                            else
                                            {
                                                double offset = 0d;
                                                if ((nearestPositive.X - nearestNegative.X).EqEps(1e-09))
                                                {
                                                    offset = 0d;
                                                }
                                                else
                                                {
                                                    // For nearestNegative (-0.001, 2) and
                                                    // nearestPositive (0.001, 4), the offset is 0.001 ×
                                                    // (2 / 0.002) = 1, giving the zero point (0, 3).
                                                    // When the two X values are within 1e-9 of each
                                                    // other, the offset is zero and the negative point's
                                                    // Y is used.
                                                    offset = (0d - nearestNegative.X) * ((nearestPositive.Y - nearestNegative.Y) / (nearestPositive.X - nearestNegative.X));
                                                }
                                                System.Windows.Point zeroPoint = new System.Windows.Point(0d, nearestNegative.Y + offset);
                                                if (!list.Contains(zeroPoint))
                                                {
                                                    list.Add(zeroPoint);
                                                }
                                            }
                                            // Every point with X clearly above zero (tolerance
                                            // 1e-10) is then appended in polygon order, skipping
                                            // exact duplicates. Negative-strain points are
                                            // therefore left out of the tension diagram.
                                            foreach (System.Windows.Point tensionPoint in materialDiagramConcreteULS.UserTensionPolygon)
                                            {
                                                if (tensionPoint.X.IsGreater(0d, 1e-10))
                                                {
                                                    if (!list.Contains(tensionPoint))
                                                    {
                                                        list.Add(tensionPoint);
                                                    }
                                                }
                                            }
                                        }
                                        int pointCount = list.Count;
                                        // When the last two points differ in stress, a flat tail
                                        // is appended at twice the last strain. For example, a
                                        // last point (0.0002, 1.5) following one at stress 2.0
                                        // adds (0.0004, 1.5). If the stress difference passes the
                                        // EqEps check, no point is added.
                                        if (pointCount >= 2 && list != null)
                                        {
                                            double lastY = list[pointCount - 1].Y;
                                            if (!Math.Abs(lastY - list[pointCount - 2].Y).EqEps(1e-09))
                                            {
                                                IList<System.Windows.Point> list2 = list;
                                                double extendedX = list[pointCount - 1].X * 2d;
                                                list2.Add(new System.Windows.Point(extendedX, list[pointCount - 1].Y));
                                            }
                                        }
                                        CalculatorAdapterDRD.ToPolygon2D(list);
                                        // The copy always keeps the first point. After that it
                                        // drops any point whose X is within 1e-12 of the preceding
                                        // list entry, so a vertical step keeps only its first
                                        // point.
                                        for (int j = 0; j < list.Count; j++)
                                        {
                                            if (j == 0)
                                            {
                                                materialDiagram.Points.Add(list[j]);
                                            }
                                            else
                                            {
                                                double geomCoordX = list[j].X;
                                                if (Math.Abs(geomCoordX - list[j - 1].X) > 1e-12)
                                                {
                                                    materialDiagram.Points.Add(list[j]);
                                                }
                                            }
                                        }
                                        analysisModel.MaterialDiagrams.Add(materialDiagram);
                                        diagramIdProvider.Register(materialDiagram, materialDiagram.Id);
                                        // This links the concrete nonlinearity to the user-derived
                                        // tension diagram just registered.
                                        materialNonlinearityConcreteMatS.TensionDiagramId = materialDiagram.Id;
                                    }
                                }
                            }
                            else
                            {
                                AnalysisModel.MaterialDiagram materialDiagram2 = new AnalysisModel.MaterialDiagram();
                                materialDiagram2.Id = diagramIdProvider.NextId();
                                IList<System.Windows.Point> list3 = new List<System.Windows.Point>();
                                // CreateTensionDiagramPoints fills list3 from the tension diagram
                                // type and the maximum tensile stress, and those points are copied
                                // as they are.
                                CreateTensionDiagramPoints(materialDiagramConcreteULS.TensionDiagramType, materialDiagramConcreteULS.MaxTensileStress, ref list3);
                                materialDiagram2.Points.AddRange(list3);
                                analysisModel.MaterialDiagrams.Add(materialDiagram2);
                                diagramIdProvider.Register(materialDiagram2, materialDiagram2.Id);
                                materialNonlinearityConcreteMatS.TensionDiagramId = materialDiagram2.Id;
                            }
                        }
                        // Active only when the source is a concrete ULS diagram that is itself
                        // active and the model setup asks for nonlinear analysis. The cloned wall
                        // diagrams were created inactive, so their records come out inactive.
                        materialNonlinearityConcreteMatS.Active = materialDiagramConcreteULS != null && materialDiagramConcreteULS.Active && modelSetup.NonlinearAnalysis;
                        analysisModel.ConcreteNonlinearities.Add(materialNonlinearityConcreteMatS);
                        // With the flag set, a concrete ULS diagram also gets a second
                        // MaterialIso, stored in materialIsoMap rather than MaterialIdMap. It also
                        // gets a design-polygon diagram and a plain nonlinearity that links the
                        // two. The concrete material therefore ends up with two elastic entries.
                        if (flag && materialDiagramConcreteULS != null)
                        {
                            materialIso = new AnalysisModel.MaterialIso();
                            materialIso.Elasticity = dRMaterial.GetElasticity();
                            materialIso.Density = dRMaterial.GetDensity();
                            materialIso.PoissonRation = dRMaterial.GetSafePoisonRatio();
                            materialIso.Id = materialIdProvider.NextId();
                            materialIso.Name = dRMaterial.Name;
                            materialIso.DesignMaterialFactor = dRMaterial.GetDesignMaterialFactorExists();
                            materialIso.GammaM = 0.0;
                            analysisModel.ElasticMaterials.Add(materialIso);
                            if (!materialIsoMap.ContainsKey(dRMaterial))
                            {
                                materialIsoMap.Add(dRMaterial, materialIso);
                            }
                            materialIdProvider.Register(materialIso, materialIso.Id);
                            AnalysisModel.MaterialDiagram materialDiagram3 = new AnalysisModel.MaterialDiagram();
                            materialDiagram3.Id = diagramIdProvider.NextId();
                            SyneLin.DRDesign.MaterialDiagramConcreteULS materialDiagramConcreteULS2 = matDiag as SyneLin.DRDesign.MaterialDiagramConcreteULS;
                            // GetDesignPolygon supplies the points. Its first point's X becomes
                            // UltimateStrain and its last point's X becomes ExtremeStrain.
                            CI.Geometry2D.IPolygon2D polygon = GetDesignPolygon(materialDiagramConcreteULS2);
                            foreach (System.Windows.Point item in polygon)
                            {
                                materialDiagram3.Points.Add(item);
                            }
                            analysisModel.MaterialDiagrams.Add(materialDiagram3);
                            // MaterialDiagramIdMap is shared by the concrete, reinforcement and
                            // prestressing branches, and the first diagram added for a material
                            // keeps the entry.
                            if (!analysisModel.MaterialDiagramIdMap.ContainsKey(dRMaterial))
                            {
                                analysisModel.MaterialDiagramIdMap.Add(dRMaterial, materialDiagram3.Id);
                            }
                            diagramIdProvider.Register(materialDiagram3, materialDiagram3.Id);
                            AnalysisModel.MaterialNonlinearity materialNonlinearity = new AnalysisModel.MaterialNonlinearity();
                            materialNonlinearity.MaterialId = materialIso.Id;
                            materialNonlinearity.DiagramId = materialDiagram3.Id;
                            // The cast here is the same diagram checked in the enclosing
                            // condition, so it is not null at this point.
                            materialNonlinearity.Active = materialDiagramConcreteULS2.Active && modelSetup.NonlinearAnalysis;
                            materialNonlinearity.ExtremeStrain = polygon.Last().X;
                            materialNonlinearity.UltimateStrain = polygon[0].X;
                            analysisModel.MaterialNonlinearities.Add(materialNonlinearity);
                        }
                    }
                    else if (dRMaterial is GALVENO.StructModel.Libraries.Material.IMatReinforcement)
                    {
                        // The stress-strain points come from the material's own DiagramPoints, not
                        // from the diagram. Nothing is added when the diagram is not a
                        // reinforcing-steel ULS diagram or those points are missing or empty.
                        SyneLin.DRDesign.MaterialDiagramReinfSteelULS materialDiagramReinfSteelULS3 = matDiag as SyneLin.DRDesign.MaterialDiagramReinfSteelULS;
                        if (materialDiagramReinfSteelULS3 != null && materialDiagramReinfSteelULS3.Material != null && materialDiagramReinfSteelULS3.Material.DiagramPoints != null && materialDiagramReinfSteelULS3.Material.DiagramPoints.Count != 0)
                        {
                            AnalysisModel.MaterialDiagram materialDiagram6 = new AnalysisModel.MaterialDiagram();
                            materialDiagram6.Id = diagramIdProvider.NextId();
                            CI.Geometry2D.IPolygon2D polygon3 = CalculatorAdapterDRD.ToPolygon2D(materialDiagramReinfSteelULS3.Material.DiagramPoints);
                            materialDiagram6.Points.AddRange(polygon3);
                            analysisModel.MaterialDiagrams.Add(materialDiagram6);
                            if (!analysisModel.MaterialDiagramIdMap.ContainsKey(dRMaterial))
                            {
                                analysisModel.MaterialDiagramIdMap.Add(dRMaterial, materialDiagram6.Id);
                            }
                            diagramIdProvider.Register(materialDiagram6, materialDiagram6.Id);
                            AnalysisModel.MaterialNonlinearity materialNonlinearity2 = new AnalysisModel.MaterialNonlinearity();
                            // The nonlinearity refers to the single elastic material built for
                            // this diagram at the top of the loop.
                            materialNonlinearity2.MaterialId = materialIso.Id;
                            materialNonlinearity2.DiagramId = materialDiagram6.Id;
                            materialNonlinearity2.Active = materialDiagramReinfSteelULS3.Active && modelSetup.NonlinearAnalysis;
                            // The polygon's last X is taken as the extreme strain and its first X
                            // as the ultimate strain.
                            materialNonlinearity2.ExtremeStrain = polygon3.Last().X;
                            materialNonlinearity2.UltimateStrain = polygon3[0].X;
                            analysisModel.MaterialNonlinearities.Add(materialNonlinearity2);
                        }
                    }
                    else if (dRMaterial is GALVENO.StructModel.Libraries.Material.IMatPrestressSteel)
                    {
                        // Same conditions as for reinforcement, using the prestressing-steel ULS
                        // diagram and its material's DiagramPoints.
                        SyneLin.DRDesign.MaterialDiagramPrestressSteelULS materialDiagramPrestressSteelULS3 = matDiag as SyneLin.DRDesign.MaterialDiagramPrestressSteelULS;
                        if (materialDiagramPrestressSteelULS3 != null && materialDiagramPrestressSteelULS3.Material != null && materialDiagramPrestressSteelULS3.Material.DiagramPoints != null && materialDiagramPrestressSteelULS3.Material.DiagramPoints.Count != 0)
                        {
                            AnalysisModel.MaterialDiagram materialDiagram7 = new AnalysisModel.MaterialDiagram();
                            materialDiagram7.Id = diagramIdProvider.NextId();
                            CI.Geometry2D.IPolygon2D polygon4 = CalculatorAdapterDRD.ToPolygon2D(materialDiagramPrestressSteelULS3.Material.DiagramPoints);
                            materialDiagram7.Points.AddRange(polygon4);
                            analysisModel.MaterialDiagrams.Add(materialDiagram7);
                            if (!analysisModel.MaterialDiagramIdMap.ContainsKey(dRMaterial))
                            {
                                analysisModel.MaterialDiagramIdMap.Add(dRMaterial, materialDiagram7.Id);
                            }
                            diagramIdProvider.Register(materialDiagram7, materialDiagram7.Id);
                            AnalysisModel.MaterialNonlinearity materialNonlinearity3 = new AnalysisModel.MaterialNonlinearity();
                            materialNonlinearity3.MaterialId = materialIso.Id;
                            materialNonlinearity3.DiagramId = materialDiagram7.Id;
                            materialNonlinearity3.Active = materialDiagramPrestressSteelULS3.Active && modelSetup.NonlinearAnalysis;
                            materialNonlinearity3.ExtremeStrain = polygon4.Last().X;
                            // UltimateStrain is clamped to at most -1e-14, so it stays strictly
                            // negative: a first X of 0 gives -1e-14, while -0.02 is kept as it is.
                            materialNonlinearity3.UltimateStrain = Math.Min(polygon4[0].X, -1e-14);
                            analysisModel.MaterialNonlinearities.Add(materialNonlinearity3);
                        }
                    }
                }
            }
        }
    }
}
