/*
 * Checks whether a set of 2D members can be treated as one detail and collects the findings as
 * severity-tagged messages in a shared list. ValidateMembers runs the geometric and property
 * checks in a fixed order, and each check appends to ValidationMessages without stopping the
 * others. ValidateEqualElemsLoading and ValidateSumForces add load-related warnings in separate
 * calls; ValidateSumForces reads the sums gathered earlier through AddForceForSumValidation.
 * Messages and sums accumulate across calls until ClearValidationMessages empties both, and both
 * IsThereAny methods read the same list.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Common;
using PrideZa.Translation;
using PrideZa.Diagnostics;
using PrideZa.DRDStructuralModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PrideZa.Services.Detail
{
    /// <summary>
    /// Validates members that should form a single detail
    /// </summary>
    public class DetailMembersValidator : IDetailMembersValidator
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("checkbot.detail.members.validator", PrideZa.Diagnostics.LoggerCreationOptions.None);

        /// <summary>
        /// Per-wall, per-load-case force values fed by AddForceForSumValidation and read by
        /// ValidateSumForces; ClearValidationMessages empties it together with the message list.
        /// </summary>
        private readonly SumResults sumResults;
        private readonly IUnitsProvider unitsProvider;

        /// <summary>
        /// Gets validation messages for the members.
        /// </summary>
        public List<DetailValidationMessage> ValidationMessages { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DetailMembersValidator"/> class.
        /// </summary>
        /// <param name="unitsProvider">The unit provider.</param>
        public DetailMembersValidator(IUnitsProvider unitsProvider)
        {
            ValidationMessages = new List<DetailValidationMessage>();
            this.sumResults = new SumResults();
            this.unitsProvider = unitsProvider;
        }

        /// <summary>
        /// Validates the specified members to ensure they qualify as a single detail.
        /// </summary>
        /// <param name="members">The members to validate.</param>
        /// <returns>A list of validation messages.</returns>
        public List<DetailValidationMessage> ValidateMembers(IEnumerable<GALVENO.StructModel.Structure.IMember2D> members)
        {
            ideaLogger.LogDebug("Starting validation of members...");

            // The plane check returns after its first failure, so it contributes at most one Plane
            // error; the later checks still run whatever it found.
            ideaLogger.LogDebug("Validating members are in same plane...");
            CheckMemberAreInSamePlane(members);

            // CheckMembersLCS compares members only through their first element, so this check is
            // what catches a member whose own elements disagree.
            ideaLogger.LogDebug("Validating internal consistency of Elements2D LCS...");
            CheckMemberElementsLCS(members);

            ideaLogger.LogDebug("Validating consistency of LCS across members...");
            CheckMembersLCS(members);

            ideaLogger.LogDebug("Validating continuity of wall geometry...");
            CheckContinuousWall(members);

            ideaLogger.LogDebug("Validating material consistency...");
            CheckMultipleMaterials(members);

            ideaLogger.LogDebug("Validating thickness consistency...");
            CheckMultipleThickness(members);

            ideaLogger.LogDebug("Validation completed.");
            // Returns the live list itself, so messages from earlier calls remain in it unless
            // ClearValidationMessages ran in between.
            return ValidationMessages;
        }

        /// <summary>
        /// Validates that elements with the same thickness have consistent loading.
        /// </summary>
        /// <param name="containerStorage">The container storage containing load cases.</param>
        /// <param name="allElemsWithSameThickness">Elements grouped by thickness.</param>
        public void ValidateEqualElemsLoading(CI.DataModel.IContainerStorage containerStorage, IGrouping<double, GALVENO.StructModel.Structure.IElement2D> allElemsWithSameThickness)
        {
            // For each load case, the summed surface load of every element in the group is
            // compared with that of the group's first element; a group of one element never
            // produces a warning.
            foreach (GALVENO.StructModel.Loading.ILoadCase loadCase in containerStorage.GetContainer<GALVENO.StructModel.Loading.ILoadCase>())
            {
                Vector3D firstLoadsSum = new Vector3D(0, 0, 0);
                bool isFirst = true;
                foreach (GALVENO.StructModel.Structure.IElement2D elem in allElemsWithSameThickness)
                {
                    int memId = ((CI.DataModel.IModelItem)elem.GeometricRegion).Id;
                    // Loads are matched to the element through the Id of the referenced geometry;
                    // an element with no matching loads sums to zero and is compared as such.
                    IEnumerable<GALVENO.StructModel.Loading.ILoadOnSurface> allLoads = loadCase.LoadsOnSurface.Where(x => ((CI.DataModel.IModelItem)x.ReferencedGeometry).Id == memId);
                    Vector3D loadsSum = new Vector3D(0, 0, 0);
                    foreach (GALVENO.StructModel.Loading.ILoadOnSurface load in allLoads)
                    {
                        loadsSum.DirectionX += load.Fx;
                        loadsSum.DirectionY += load.Fy;
                        loadsSum.DirectionZ += load.Fz;
                    }
                    if (isFirst)
                    {
                        firstLoadsSum = loadsSum;
                        isFirst = false;
                    }
                    else
                    {
                        // Components are compared with exact equality and no tolerance, and each
                        // differing element adds its own warning, so one load case can add the
                        // same text several times; e.g. sums (0,0,-5), (0,0,-5), (0,0,-4) give one
                        // warning, for the third element.
                        if (!(firstLoadsSum.DirectionX == loadsSum.DirectionX && firstLoadsSum.DirectionY == loadsSum.DirectionY && firstLoadsSum.DirectionZ == loadsSum.DirectionZ))
                        {
                            ideaLogger.LogDebug($"Element with id '{memId}' is for load case '{loadCase.Name}' loaded differently, than others.");
                            ValidationMessages.Add(new DetailValidationMessage($"Inconsistent area loads included in load case '{loadCase.Name}' are applied to elements 2D. Loads cannot be merged and will be skipped.", ValidationMessageType.Warning));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Formats a force value for messages by passing it through the Force unit converter with
        /// invariant culture and appending the unit shortcut; throws when the units provider has no
        /// Force entry.
        /// </summary>
        private string Convert(double valueToConvert)
        {
            if (unitsProvider.Units.TryGetValue(TypeUnit.Force, out IUnitData unit))
            {
                string? x = unit.Converter.Convert(valueToConvert, typeof(double), "default", System.Globalization.CultureInfo.InvariantCulture).ToString()?.ToString();
                return $"{x} {unit.ShortCut}";
            }
            else
            {
                throw new Exception("No converter found, value could not be converted.");
            }
        }

        /// <summary>
        /// Validates the sum of forces out-of-plane against the specified limit.
        /// </summary>
        public void ValidateSumForces(double limit)
        {
            // Negative limits are rejected before anything else, even when no sums were collected.
            if (limit < 0)
            {
                throw new ArgumentException("Limit for sum of forces out-of-plane has to be non-negative number.", nameof(limit));
            }
            if (sumResults.IsEmpty())
            {
                return;
            }

            // Only the smallest and largest collected sums are checked; the negative extreme is
            // compared by absolute value, the positive one directly.
            var minSum = sumResults.GetMinSum();  // (WallId, LoadCaseName, Value)
            var maxSum = sumResults.GetMaxSum();

            List<string> messageLines = new List<string>();

            // E.g. limit 10, with max 12 and min -15 both on wall 3: the headline, one 'Wall3'
            // line, the positive line, then the negative line, all in one Warning message.
            if (Math.Abs(minSum.Item3) > limit || maxSum.Item3 > limit)
            {
                messageLines.Add(Resources.OutOfPlaneForcesHeadline);

                if (maxSum.Item3 > limit)
                {
                    messageLines.Add($"    ▸ Wall{maxSum.Item1}");
                    messageLines.Add($"        ∘ " + string.Format(Resources.OutOfPlaneForcesPositives, Convert(maxSum.Item3), maxSum.Item2));
                }
                if (Math.Abs(minSum.Item3) > limit)
                {
                    if (minSum.Item1 != maxSum.Item1)
                        messageLines.Add($"    ▸ Wall{minSum.Item1}");
                    messageLines.Add($"        ∘ " + string.Format(Resources.OutOfPlaneForcesNegatives, Convert(minSum.Item3), minSum.Item2));
                }

                var warningMessage = string.Join(Environment.NewLine, messageLines);
                ValidationMessages.Add(new DetailValidationMessage(warningMessage, ValidationMessageType.Warning));
            }
        }

        /// <summary>
        /// Adds force data for sum validation.
        /// </summary>
        public void AddForceForSumValidation(int wallId, string loadCaseName, double valueToSum)
        {
            this.sumResults.Add(wallId, loadCaseName, valueToSum);
        }

        /// <summary>
        /// Checks whether there is any error.
        /// </summary>
        public bool IsThereAnyError()
        {
            return ValidationMessages.Any(msg => msg.MessageType == ValidationMessageType.Error);
        }

        /// <summary>
        /// Info messages count for neither this nor IsThereAnyError, so thickness, material or
        /// continuity findings alone leave both false.
        /// </summary>
        public bool IsThereAnyErrorOrWarning()
        {
            return ValidationMessages.Any(msg => msg.MessageType == ValidationMessageType.Error || msg.MessageType == ValidationMessageType.Warning);
        }

        private void CheckMultipleThickness(IEnumerable<GALVENO.StructModel.Structure.IMember2D> members)
        {
            // Thickness is grouped by exact double value across all elements of all members, so
            // values differing in any digit form separate groups; the finding is only Info.
            var thicknessGroups = members
                .SelectMany(m => m.Elements2D)
                .GroupBy(el => el.Thickness);

            if (thicknessGroups.Count() > 1)
            {
                ValidationMessages.Add(new DetailValidationMessage(Resources.MembersHaveDifferentThickness, ValidationMessageType.Info, ValidationIssueType.Thickness));
            }
        }

        private void CheckMultipleMaterials(IEnumerable<GALVENO.StructModel.Structure.IMember2D> members)
        {
            // Materials are grouped by name, not by object, across all elements of all members;
            // differing names give an Info message.
            var materialGroups = members
                .SelectMany(m => m.Elements2D)
                .GroupBy(el => el.Material.Name);

            if (materialGroups.Count() > 1)
            {
                ValidationMessages.Add(new DetailValidationMessage(Resources.MembersHaveDifferentMaterials, ValidationMessageType.Info, ValidationIssueType.Materials));
            }
        }

        private void CheckContinuousWall(IEnumerable<GALVENO.StructModel.Structure.IMember2D> members)
        {
            // Null or empty input adds nothing; otherwise the first member must have at least one
            // element, because that element's LCS Z axis defines the projection plane.
            if (members == null || members.Count() == 0) return;

            // Project onto the plane of the first region
            var origin = new Point3D();
            var normal = members.First().Elements2D.First().GeometricRegion.LCS.AxisZ;

            // Create the matrix once for all conversions
            Matrix44 matrix = new Matrix44(origin, normal, true);

            // Every element's region is projected into that one plane so the union works in a
            // single 2D coordinate system; whether the regions really lie in it is reported by
            // CheckMemberAreInSamePlane.
            var allRegions = members
                .SelectMany(m => m.Elements2D)
                .Select(el => GeomOperation.ConvertTo2D(matrix, el.GeometricRegion))
                .ToList();

            // Sorting by centroid X then Y fixes the order handed to the clipper regardless of the
            // order of members and elements.
            allRegions = allRegions
                .OrderBy(r => ConcreteWallCreator.GetCentroid(r).X)
                .ThenBy(r => ConcreteWallCreator.GetCentroid(r).Y)
                .ToList();

            ClipperController controller = new ClipperController(5d, 1e7, true);
            controller.Add(allRegions, ClipperLib.PolyType.ptSubject);

            // Overlapping regions merge into one result; two walls with a gap between them stay
            // separate, giving a count of two and the Info message below.
            var unions = controller.Union();

            // Check if there are more than one resulting regions, indicating a gap
            if (unions.Count() > 1)
            {
                ValidationMessages.Add(new DetailValidationMessage(Resources.MembersCreateMultipleRegions, ValidationMessageType.Info, ValidationIssueType.ContinuityRegion));
            }
        }

        private void CheckMembersLCS(IEnumerable<GALVENO.StructModel.Structure.IMember2D> members)
        {
            var coordSystemComparer = new CoordSystemByVectorEqualityComparer(1e-05);

            // Each member is represented by its first element's LCS, compared within 1e-05, so
            // every member needs at least one element; more than one group is an Error.
            var lcsGroups = members
                .GroupBy(m => m.Elements2D.First().GeometricRegion.LCS, coordSystemComparer);

            if (lcsGroups.Count() > 1)
            {
                ValidationMessages.Add(new DetailValidationMessage(Resources.MembersHaveDifferentLCS, ValidationMessageType.Error, ValidationIssueType.LCS));
            }
        }

        private void CheckMemberElementsLCS(IEnumerable<GALVENO.StructModel.Structure.IMember2D> members)
        {
            var comparer = new CoordSystemByVectorEqualityComparer(1e-05);

            // A member is problematic when its own elements fall into more than one LCS group;
            // however many such members exist, only one Error message is added.
            var problematicMembers = members
                .Where(m => m.Elements2D
                    .GroupBy(el => el.GeometricRegion.LCS, comparer)
                    .Count() > 1)
                .ToList();

            if (problematicMembers.Any())
            {
                ValidationMessages.Add(new DetailValidationMessage(Resources.MembersHaveInconsistentLCS, ValidationMessageType.Error, ValidationIssueType.LCS));
            }
        }

        public void CheckMemberAreInSamePlane(IEnumerable<GALVENO.StructModel.Structure.IMember2D> members)
        {
            if (members == null)
            {
                return;
            }

            List<IMatrix44> planes = new List<IMatrix44>();
            // Null members, null element lists, null elements and regions without a plane are
            // skipped rather than reported.
            foreach (var mem in members)
            {
                if (mem?.Elements2D != null)
                {
                    foreach (var el in mem.Elements2D)
                    {
                        IRegion3D region = el?.GeometricRegion;

                        if (region != null)
                        {
                            IMatrix44 plane = GeomOperation.GetMatrixPlane(region);
                            if (plane != null) planes.Add(plane);
                        }
                    }
                }
            }

            // With zero or one plane there is nothing to compare, so no message is added.
            if (planes.Count <= 1)
            {
                return;
            }

            IPoint3D baseOrigin;
            Vector3D normal;

            // Set the origin and normal to the first member's plane
            baseOrigin = planes[0].Origin;
            normal = planes[0].AxisZ.Normalize;

            foreach (var plane in planes.Skip(1))
            {
                var origin = plane.Origin;

                // The origin offset is projected onto the reference normal, and a result above
                // 1e-05 means the origin lies off the first plane; e.g. origins (0,0,0) and
                // (2,3,0.5) with normal (0,0,1) give 0.5 and an Error.
                if (!CI.Extension.IsZero(Math.Abs(System.Windows.Media.Media3D.Vector3D.DotProduct(new System.Windows.Media.Media3D.Vector3D(origin.X - baseOrigin.X, origin.Y - baseOrigin.Y, origin.Z - baseOrigin.Z), GeomOperation.ToMediaVector(normal))), 1e-05))
                {
                    ValidationMessages.Add(new DetailValidationMessage(Resources.MembersAreNotInSamePlane, ValidationMessageType.Error, ValidationIssueType.Plane));
                    return;
                }

                var axisZ = plane.AxisZ.Normalize;
                double angle = GeomOperation.GetAngle(normal, axisZ);
                // Opposite normals are accepted, so a region facing the other way still counts as
                // coplanar; e.g. normals (0,0,1) and (0,0,-1) pass.
                if (!CI.Extension.IsZero(angle, 1e-05) && !CI.Extension.IsZero(angle - Math.PI, 1e-05)) // angle ~ 0 or PI
                {
                    ValidationMessages.Add(new DetailValidationMessage(Resources.MembersAreNotInSamePlane, ValidationMessageType.Error, ValidationIssueType.Plane));
                    return;
                }
            }
        }

        /// <summary>
        /// Clears the validation messages and sums.
        /// </summary>
        public void ClearValidationMessages()
        {
            // Also empties the force sums, so the next ValidateSumForces sees only values added
            // after this call.
            ValidationMessages.Clear();
            sumResults.ClearSums();
        }
    }
}
