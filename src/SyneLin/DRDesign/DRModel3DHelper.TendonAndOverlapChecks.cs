/*
 * Checks a design model for tendon stress and solid overlap problems and records each one as an
 * issue in the model's nonconformity model. Tendon checks compare each tendon's increased force
 * and post-tension value against a reference force and raise a stress issue when they match. The
 * overlap check clips the contours of swept-solid sheets against each other and raises an
 * intersection issue when the clip yields any region.
 */
namespace SyneLin.DRDesign
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using CI.BasicTypes;
    using CI.BasicTypes.Items;
    using CI.Geometry2D;
    using CI.Geometry2D.Characteristics;
    using CI.Geometry3D;
    using CI.GraphicModel;
    using CI.GraphicModel.Document3D;
    using CI.StructuralElements;
    using CI.StructuralElements.StructuralFramework;
    using ClipperLib;
    using SyneLin.DRDesign.GraphicModel.Analytical.MF;
    using SyneLin.DRDesign.Nonconformity;
    using SyneLin.DRDesign.Nonconformity.Issues;
    using SyneLin.DRDesign.Wrapper;
    using SyneLin.DRDesignDRModel2DClearSript;

    public static partial class DRModel3DHelper
    {
        /// <summary>
        /// Tendons without control stress points are skipped, which also keeps the Max calls below
        /// from running on an empty collection.
        /// </summary>
        public static void VerifyTendon(IScriptExecutionContext context, IDRModel2D model)
        {
            foreach (var c in model.Model3D.Members.OfType<Tendon2D>())
            {
                if (c.ControlStressPoints.Count > 0)
                {
                    if (!c.IncreasedForce.IsZero())
                    {
                        var details = true;
                        // Takes the first group whose first PrestressingTendonDataWrp item has the
                        // tendon's IsInitial flag; a group without such an item never matches,
                        // since its null flag compares unequal.
                        var prestressGroup = model.Model3D.Groups.OfType<Model2DGroup>().FirstOrDefault(p => p.Items.OfType<PrestressingTendonDataWrp>().FirstOrDefault()?.IsInitial == c.IsInitial);
                        var prestressTendonData = prestressGroup?.GetAttribute<PrestressingTendonDataWrp>();

                        if (prestressTendonData != null && prestressTendonData.IsInitialized)
                        {
                            // Starts at zero, so the switch yields the larger configured force:
                            // beginning 1200 and end 1350 under both-ends stressing give 1350, and
                            // an unlisted PrestressFrom leaves zero.
                            var externalInitialStress = 0d;

                            switch (prestressTendonData.PrestressFrom)
                            {
                                case PrestressingFromType.Beginning:
                                    externalInitialStress = Math.Max(externalInitialStress, prestressTendonData.PrestressingForceWhenBeginning);
                                    break;

                                case PrestressingFromType.End:
                                    externalInitialStress = Math.Max(externalInitialStress, prestressTendonData.PrestressingForceWhenEnd);
                                    break;

                                case PrestressingFromType.BothEndsFirstAnchoringFromBeginning:
                                case PrestressingFromType.BothEndsFirstAnchoringFromEnd:
                                    externalInitialStress = Math.Max(externalInitialStress, prestressTendonData.PrestressingForceWhenBeginning);
                                    externalInitialStress = Math.Max(externalInitialStress, prestressTendonData.PrestressingForceWhenEnd);
                                    break;

                                default:
                                    break;
                            }

                            // Clearing details on a match stops the fallback below from adding a
                            // second IssueTendonMaxStress for the same tendon.
                            if (externalInitialStress.ApproxEqual(c.IncreasedForce, 0.1))
                            {
                                c.CreateIssueForMember(model.NonConformityModel, typeof(IssueTendonMaxStress));
                                details = false;
                            }
                        }

                        // Reached when the group data is missing or uninitialized or did not
                        // match; the highest control-point stress then becomes the reference.
                        if (details)
                        {
                            if (c.ControlStressPoints.Max(p => p.Value).ApproxEqual(c.IncreasedForce, 0.1))
                            {
                                c.CreateIssueForMember(model.NonConformityModel, typeof(IssueTendonMaxStress));
                            }
                        }
                    }

                    // Runs independently of the increased-force branch, so one tendon can get both
                    // IssueTendonMaxStress and IssueTendonMaxStress2.
                    if (!c.PostTensionP0.IsZero())
                    {
                        if (c.ControlStressPoints.Max(p => p.Value).ApproxEqual(c.PostTensionP0, 0.1))
                        {
                            c.CreateIssueForMember(model.NonConformityModel, typeof(IssueTendonMaxStress2));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The filter is deferred, so it reflects the nonconformities present when enumerated.
        /// </summary>
        public static IEnumerable<DRModelNonConformity> GetCriticalModelNonconformities(IDRModel2D model)
        {
            return model.NonConformityModel.NonConformities.Where(p => p.IsCritical);
        }

        /// <summary>
        /// Returns true on every path; overlaps are reported only as issues in the nonconformity
        /// model.
        /// </summary>
        private static bool CheckSweptSolidOverlaps(IScriptExecutionContext context, IDRModel3D model)
        {
            var sweptSolid3Ds = model.StructuralModel.StructuralSolidMembers.OfType<SweptSolid3DConstant>();

            if (sweptSolid3Ds == null || sweptSolid3Ds.Count() <= 1)
            {
                return true;
            }

            // Lazy query, re-evaluated by each Count and SkipWhile below.
            var sheet = sweptSolid3Ds.Select(p => p.SheetID);

            // Решение есть только если профилей больше одного
            while (sheet.Count() > 1)
            {
                int first = sheet.FirstOrDefault();

                // SkipWhile drops only the leading run equal to first, so a later repeat of an ID
                // stays in the sequence; IDs 3,5,3 compare 3 with 5 in the first pass and 5 with 3
                // in the second.
                sheet = sheet.SkipWhile(p => p == first);

                IRegion2D segment = model.StructuralModel.GetSheetContour3D(first);

                if (segment != null)
                {
                    // One clipper per base sheet, reused for every candidate compared against it.
                    ClipperController sc_clipper = new ClipperController(5, 10000000, true);
                    sc_clipper.SubjectFillType = PolyFillType.pftNonZero;
                    sc_clipper.ClipFillType = PolyFillType.pftNonZero;

                    var sc = sc_clipper;
                    var lastSheets = sheet.ToList();

                    while (lastSheets.Count > 0)
                    {
                        var sheetNumber = lastSheets.FirstOrDefault();
                        // The same run-skipping lets first reappear in this list, which the check
                        // below filters out.
                        lastSheets = lastSheets.SkipWhile(p => p == sheetNumber).ToList();
                        if (first != sheetNumber)
                        {
                            IRegion2D lastSheetContour3D = model.StructuralModel.GetSheetContour3D(sheetNumber);
                            if (lastSheetContour3D != null)
                            {
                                // The base and candidate contours go in as one pair; any region in
                                // the result counts as an overlap.
                                sc.AddPath(segment, lastSheetContour3D);
                                var result = sc.GetResult();
                                if (result.Any())
                                {
                                    var all = false;
                                    Region2DCharacteristics ch = Region2DCharacteristics.Zero;
                                    foreach (var r in result)
                                    {
                                        var c = ch + r.GetCharacteristics();
                                        all = all || !c.A.ApproxEqual(0.000001);
                                    }

                                    // Paths are cleared only here, after a non-empty result,
                                    // before the next candidate is added.
                                    model.NonConformityModel.CreateIssue(typeof(IssueMembersIntersection));
                                    sc.ClearPaths();
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }
    }
}
