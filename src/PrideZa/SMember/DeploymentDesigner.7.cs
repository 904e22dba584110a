/*
 * Keeps rebar stirrups and reinforced design members in a container storage in step with design
 * input, and merges data from a second storage into the current one. The two get-or-create methods
 * look up stirrups by id and reuse them only when the stored properties, owner and patterns still
 * match and no rebuild is forced. Otherwise they remove the entry and build new stirrups through
 * the factory, using either the given patterns or one default regular pattern across the length.
 * The remove methods delete items by id, and removing a reinforced member also removes its rebars,
 * stirrups and their shapes. UpdateStorageFromRcs copies seven container types into a changed copy
 * of the current storage and rolls back when nothing differs, while two static helpers scale a
 * speed limit by index.
 */
using System;
using System.Collections.Generic;
using CI.Common.CheckMember;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using CI.DataModel;
using CI.Geometry3D;
using CI.ProjectData;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Reinforcement3D;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;

namespace PrideZa.SMember
{
    internal partial class DeploymentDesigner : ISubStructureService
    {
        /// <summary>
        /// Returns the existing tapered stirrups when they still match the input, otherwise creates them again.
        /// </summary>
        private IRebarTaperedStirrups GetOrCreateTaperedStirrups(int id, IOneStirrup stirrup, ContainerStorageImmutable storage, StructureItemFactory factory, IRebarShape shape, IRebarShape endShape, IDesignMember designMember, double length, IList<IRebarStirrupPattern> patterns, bool forceNew)
        {
            IRebarStirrups stirrups = null;
            IContainer<IRebarStirrups> container = storage.GetContainer<IRebarStirrups>();
            IRebarStirrupPatternCollection patternCollection;
            // Only an existing entry under this id can be reused; with no entry the method goes
            // straight to building new stirrups.
            if (container.TryGetValue(id, out stirrups))
            {
                // Pattern equality is decided by ArePatternsSame and is checked even when forceNew
                // is set, but reuse then still fails because of the condition below.
                bool samePatterns = ArePatternsSame(patterns, stirrups.Patterns);
                bool sameStirrups = false;
                // Every listed property must match for reuse. A null input material fails the
                // check, so such stirrups are always rebuilt. The stored owner must also be a
                // design member.
                if (!forceNew
                    && GeomOperation.IsEqual(stirrups.Diameter, stirrup.Diameter, 1e-06)
                    && stirrup.Material != null
                    && stirrups.Material.Id == stirrup.Material.Id
                    && stirrups.IsClosed == stirrup.IsClosed
                    && stirrups.AnchorageType == stirrup.AnchorageType
                    && stirrups.Shape.Id == shape.Id
                    && stirrups.Owner.Item is IDesignMember owner)
                {
                    // The stored stirrups count as the same only when they belong to the very
                    // design member being processed, compared by id.
                    sameStirrups = owner.Id == designMember.Id;
                }

                // Reuse needs both the property match and the pattern match; either difference
                // leads to a rebuild.
                if (sameStirrups && samePatterns)
                {
                    return stirrups as IRebarTaperedStirrups;
                }

                // The stale entry is removed first so that the new stirrups can take the same id.
                container.Remove(id);
            }

            // With no patterns given, one regular pattern covers the member length, with a half
            // spacing at each end. For example, a distance of 0.2 and a length of 3.0 give Start
            // 0.1 and End 2.9, with stirrups every 0.2 between them. IsRelative is false, so these
            // are absolute distances.
            if (patterns == null)
            {
                RebarStirrupPattern pattern = new RebarStirrupPattern();
                pattern.Offset = new Vector3D(0d, 0d, 0d);
                pattern.Distance = stirrup.Distance;
                pattern.Start = stirrup.Distance / 2d;
                pattern.End = length - stirrup.Distance / 2d;
                pattern.IsRelative = false;
                pattern.IsRegular = true;
                patternCollection = new RebarStirrupPatternCollection();
                patternCollection.Add(pattern);
            }
            else
            {
                // Given patterns are added to a fresh collection in their input order, and the
                // same pattern objects are used.
                patternCollection = new RebarStirrupPatternCollection();
                foreach (IRebarStirrupPattern pattern in patterns)
                {
                    patternCollection.Add(pattern);
                }
            }

            // The new stirrups keep the id of any entry removed above, so callers can keep
            // referring to that id.
            stirrups = factory.CreateRebarTaperedStirrups(id);
            stirrups.Diameter = stirrup.Diameter;
            stirrups.Material = stirrup.Material;
            stirrups.IsClosed = stirrup.IsClosed;
            stirrups.AnchorageType = stirrup.AnchorageType;
            stirrups.Shape = shape;
            (stirrups as RebarTaperedStirrups).EndShape = endShape;
            // Setting the design member as owner lets the owner-id check pass on a later call with
            // the same member.
            stirrups.SetOwner(designMember, null);
            // Clearing first makes the patterns exactly the built collection rather than adding to
            // any patterns already there.
            stirrups.Patterns.Clear();
            stirrups.Patterns.AddRange(patternCollection.Items);
            return stirrups as IRebarTaperedStirrups;
        }

        /// <summary>
        /// Returns the existing stirrups when they still match the input, otherwise creates them again.
        /// </summary>
        private IRebarStirrups GetOrCreateStirrups(int id, IOneStirrup stirrup, ContainerStorageImmutable storage, StructureItemFactory factory, IRebarShape shape, IDesignMember designMember, double length, IList<IRebarStirrupPattern> patterns, bool forceNew)
        {
            IRebarStirrups stirrups = null;
            IContainer<IRebarStirrups> container = storage.GetContainer<IRebarStirrups>();
            IRebarStirrupPatternCollection patternCollection;
            // Uses the same reuse rule as the tapered version: an id lookup, then a property,
            // owner and pattern match, unless forceNew is set.
            if (container.TryGetValue(id, out stirrups))
            {
                bool samePatterns = ArePatternsSame(patterns, stirrups.Patterns);
                bool sameStirrups = false;
                // A null input material or a stored owner that is not a design member prevents
                // reuse.
                if (!forceNew
                    && GeomOperation.IsEqual(stirrups.Diameter, stirrup.Diameter, 1e-06)
                    && stirrup.Material != null
                    && stirrups.Material.Id == stirrup.Material.Id
                    && stirrups.IsClosed == stirrup.IsClosed
                    && stirrups.AnchorageType == stirrup.AnchorageType
                    && stirrups.Shape.Id == shape.Id
                    && stirrups.Owner.Item is IDesignMember owner)
                {
                    sameStirrups = owner.Id == designMember.Id;
                }

                if (sameStirrups && samePatterns)
                {
                    return stirrups;
                }

                // The mismatched entry is removed so the rebuilt stirrups can take over this id.
                container.Remove(id);
            }

            // Builds the same default regular pattern as the tapered version: Start at half the
            // distance and End at the length minus half the distance.
            if (patterns == null)
            {
                RebarStirrupPattern pattern = new RebarStirrupPattern();
                pattern.Offset = new Vector3D(0d, 0d, 0d);
                pattern.Distance = stirrup.Distance;
                pattern.Start = stirrup.Distance / 2d;
                pattern.End = length - stirrup.Distance / 2d;
                pattern.IsRelative = false;
                pattern.IsRegular = true;
                patternCollection = new RebarStirrupPatternCollection();
                patternCollection.Add(pattern);
            }
            else
            {
                patternCollection = new RebarStirrupPatternCollection();
                foreach (IRebarStirrupPattern pattern in patterns)
                {
                    patternCollection.Add(pattern);
                }
            }

            // Builds plain stirrups. Unlike the tapered version, no end shape is set.
            stirrups = factory.CreateRebarStirrups(id);
            stirrups.Diameter = stirrup.Diameter;
            stirrups.Material = stirrup.Material;
            stirrups.IsClosed = stirrup.IsClosed;
            stirrups.AnchorageType = stirrup.AnchorageType;
            stirrups.Shape = shape;
            stirrups.SetOwner(designMember, null);
            stirrups.Patterns.Clear();
            stirrups.Patterns.AddRange(patternCollection.Items);
            return stirrups;
        }

        /// <summary>
        /// Replaces the stirrups in the storage by a copy with the given patterns.
        /// </summary>
        private IRebarStirrups UpdateStirrupPatterns(int id, ContainerStorageImmutable storage, IRebarStirrupPatternCollection patterns)
        {
            IRebarStirrups stirrups = null;
            IContainer<IRebarStirrups> container = storage.GetContainer<IRebarStirrups>();
            // A missing id leaves the storage unchanged and returns null.
            if (!container.TryGetValue(id, out stirrups))
            {
                return null;
            }

            // The stored item is replaced by a clone rather than edited, and the clone keeps the
            // original id and owner so that references by id still resolve.
            IRebarStirrups copy = stirrups.Clone() as IRebarStirrups;
            copy.SetId(stirrups.Id);
            copy.SetOwner(stirrups.Owner.Item, null);
            // The clone's patterns are cleared and refilled from the given collection, so the new
            // patterns replace the old ones instead of being added to them.
            copy.Patterns.Clear();
            copy.Patterns.AddRange(patterns.Items);
            container.Replace(copy, copy.Id);
            // The returned object is the instance found by the lookup, not the copy now held in
            // the container.
            return stirrups;
        }

        private void RemoveStirrups(int id, ContainerStorageImmutable storage)
        {
            // Only the stirrups entry is removed. Its shape stays in storage unless
            // RemoveRebarShape is called for it.
            storage.GetContainer<IRebarStirrups>().Remove(id);
        }

        private void RemoveRebarShape(int id, ContainerStorageImmutable storage)
        {
            storage.GetContainer<IRebarShape>().Remove(id);
        }

        /// <summary>
        /// Removes the reinforced design member together with its rebars, stirrups and their shapes.
        /// </summary>
        private void RemoveReinforcedDesignMember(int id, ContainerStorageImmutable storage)
        {
            // Nothing happens when the storage has no reinforced-member container or when the id
            // is not in it.
            if (storage.TryGetContainer<IReinforcedDesignMember>(out IContainer<IReinforcedDesignMember> members)
                && members.TryGetValue(id, out IReinforcedDesignMember member))
            {
                // A set is used so that a shape shared by several rebars or stirrups is collected
                // once and removed once.
                HashSet<int> shapeIds = new HashSet<int>();
                IContainer<IRebarSingle> singles = storage.GetContainer<IRebarSingle>();
                IContainer<IRebarStirrups> stirrupsContainer = storage.GetContainer<IRebarStirrups>();
                IContainer<IRebarShape> shapes = storage.GetContainer<IRebarShape>();

                foreach (KeyValuePair<int, IRebarBaseGroup> group in member.RebarGroups)
                {
                    foreach (IRebarSingle rebar in group.Value.Rebars)
                    {
                        // Only rebars still present in the container contribute their shape, so
                        // ids that are already gone are skipped without error.
                        if (singles.TryGetValue(rebar.Id, out IRebarSingle single))
                        {
                            shapeIds.Add(single.Shape.Id);
                            singles.Remove(rebar.Id);
                        }
                    }
                }

                foreach (KeyValuePair<int, IRebarStirrupGroup> group in member.StirrupGroups)
                {
                    // Stirrup groups refer to their stirrups by StirrupsId, and only stirrups
                    // found under that id are removed and have their shape collected.
                    if (stirrupsContainer.TryGetValue(group.Value.StirrupsId, out IRebarStirrups stirrups))
                    {
                        shapeIds.Add(stirrups.Shape.Id);
                        stirrupsContainer.Remove(group.Value.StirrupsId);
                    }
                }

                // The member itself is removed after its rebars and stirrups, and the shapes are
                // removed last, once every shape id has been collected.
                members.Remove(id);
                foreach (int shapeId in shapeIds)
                {
                    shapes.Remove(shapeId);
                }
            }
        }

        /// <summary>
        /// Returns the span elements lying on the given spans.
        /// </summary>
        private IList<IElement1D> GetElementsOfSpans(IList<ISpan> spans, IList<ISpanElement> spanElements)
        {
            List<IElement1D> result = new List<IElement1D>();
            // For each span, the first span element whose begin and end match within 1e-10 is
            // added, and the break stops the search. A span with no match adds nothing, so the
            // result can be shorter than the spans list, and its order follows the spans.
            foreach (ISpan span in spans)
            {
                foreach (ISpanElement element in spanElements)
                {
                    if (GeomOperation.IsEqual(span.Begin, element.Span.Begin, 1e-10)
                        && GeomOperation.IsEqual(span.End, element.Span.End, 1e-10))
                    {
                        result.Add(element);
                        break;
                    }
                }
            }

            return result;
        }

        public Tuple<ContainerStorageImmutable, ChangeLogger> UpdateStorageFromRcs(ContainerStorageImmutable currentStorage, ContainerStorageImmutable storageFromRcs)
        {
            bool changed = false;
            ChangeLogger changeLogger = new ChangeLogger();
            // If either storage is null, the method returns a null storage with an empty logger
            // and begins no change.
            if (currentStorage == null || storageFromRcs == null)
            {
                return new Tuple<ContainerStorageImmutable, ChangeLogger>(null, changeLogger);
            }

            // The edits go into the storage returned by BeginChange, and the current storage is
            // never written directly.
            ContainerStorageImmutable newStorage = currentStorage.BeginChange();

            IContainer<IProjectDataConcrete> projectDataSource = storageFromRcs.GetContainer<IProjectDataConcrete>();
            IContainer<IProjectDataConcrete> projectDataTarget = newStorage.GetContainer<IProjectDataConcrete>();
            // The non-short-circuit |= makes sure every container is updated, even after an
            // earlier one has already reported a change.
            changed |= this.UpdateContainer<IProjectDataConcrete>(projectDataSource, projectDataTarget, changeLogger);

            IContainer<ICalculationSetup> setupSource = storageFromRcs.GetContainer<ICalculationSetup>();
            IContainer<ICalculationSetup> setupTarget = newStorage.GetContainer<ICalculationSetup>();
            changed |= this.UpdateContainer<ICalculationSetup>(setupSource, setupTarget, changeLogger);

            IContainer<ICheckMember> checkMemberSource = storageFromRcs.GetContainer<ICheckMember>();
            IContainer<ICheckMember> checkMemberTarget = newStorage.GetContainer<ICheckMember>();
            changed |= this.UpdateContainer<ICheckMember>(checkMemberSource, checkMemberTarget, changeLogger);

            IContainer<ISectionDocumentSetting> documentSettingSource = storageFromRcs.GetContainer<ISectionDocumentSetting>();
            IContainer<ISectionDocumentSetting> documentSettingTarget = newStorage.GetContainer<ISectionDocumentSetting>();
            changed |= this.UpdateContainer<ISectionDocumentSetting>(documentSettingSource, documentSettingTarget, changeLogger);

            IContainer<IMaterial> materialSource = storageFromRcs.GetContainer<IMaterial>();
            IContainer<IMaterial> materialTarget = newStorage.GetContainer<IMaterial>();
            changed |= this.UpdateContainer<IMaterial>(materialSource, materialTarget, changeLogger);

            IContainer<IMatReinforcement> reinforcementSource = storageFromRcs.GetContainer<IMatReinforcement>();
            IContainer<IMatReinforcement> reinforcementTarget = newStorage.GetContainer<IMatReinforcement>();
            changed |= this.UpdateContainer<IMatReinforcement>(reinforcementSource, reinforcementTarget, changeLogger);

            IContainer<IMemberData> memberDataSource = storageFromRcs.GetContainer<IMemberData>();
            IContainer<IMemberData> memberDataTarget = newStorage.GetContainer<IMemberData>();
            changed |= this.UpdateContainer<IMemberData>(memberDataSource, memberDataTarget, changeLogger);

            // When no container changed, the change begun on the current storage is rolled back
            // and a null storage is returned, as for null input, while the logger is still
            // returned.
            if (!changed)
            {
                currentStorage.ChangeTracker.Rollback(currentStorage);
                newStorage = null;
            }

            return new Tuple<ContainerStorageImmutable, ChangeLogger>(newStorage, changeLogger);
        }

        private static void ReplacePoint(IPoint3D point, IPoint3D newPoint, ref UpdateContext updateContext, ref PointUpdateContext pointContext)
        {
            // The point must also be a model item, because its id is used both for the container
            // replacement and for the change record.
            IModelItem item = point as IModelItem;
            pointContext.pointContainer.Replace(newPoint, item.Id);
            updateContext.changelog.Add(new ChangeRecord(item.Id, typeof(IPoint3D), string.Empty));
        }

        #region non public general methods

        /// <summary>
        /// Compute the equivalent speed limit on the optimalized trajectory.
        /// </summary>
        internal static double ComputeSpeedLimitEqOptimTraj(int i, double speedLimitInit)
        {
            // Multiples of ten between 10 and 20 scale by 1.1, multiples of ten from 30 to 50
            // scale by 1.5, and multiples of five from 60 to 85 scale by 1.7. Every other index,
            // including 0, returns the input unchanged. For example, i = 40 with 100 gives 150.
            if ((i > 0) && (i < 30) && ((i % 10) == 0))
            {
                return speedLimitInit * 1.1;
            }
            if ((i >= 30) && (i < 60) && ((i % 10) == 0))
            {
                // The compound assignment only changes the local parameter copy, so the result
                // equals the plain product.
                return speedLimitInit *= 1.5;
            }
            if ((i >= 60) && (i < 90) && ((i % 5) == 0))
            {
                return speedLimitInit *= 1.7;
            }

            return speedLimitInit;
        }

        /// <summary>
        /// Compute the equivalent speed limit on the optimalized trajectory.
        /// </summary>
        internal static double ComputeSpeedLimitEqOptimTrajWithoutSSoffset(int i, double speedLimitInit)
        {
            // The multiple-of-125 test comes first, so an index divisible by both 125 and 150
            // gives 0.9. For example, i = 0 or i = 750 gives 0.9, while i = 300 gives 0.5.
            if ((i % 125) == 0)
            {
                return speedLimitInit * 0.9;

            }
            if ((i % 150) == 0)
            {
                return speedLimitInit * 0.5;

            }
            return speedLimitInit;
        }

        #endregion
    }
}
