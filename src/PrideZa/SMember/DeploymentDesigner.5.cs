/*
 * Rebuilds the 3D reinforcement of one stored reinforced design member so that it matches the
 * longitudinal bar groups and stirrups of its reinforced cross sections. Update3DReinforcement
 * works on a clone of that member and walks its members and their elements: one element per
 * non-tapered member, one per span for a tapered one. For each section it reuses rebar and stirrup
 * groups whose origin ids match and creates the rest, taking new positions and storage ids as the
 * current maximum plus one. Groups and sections that no element touched are then removed, and the
 * clone replaces the stored member. The storage is returned with a change log holding one diff for
 * that member.
 */
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Reinforcement3D;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using StructuralModelTools.Creator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMember
{
    internal partial class DeploymentDesigner : ISubStructureService
    {
        /// <summary>
        /// Returns the storage that holds the changes together with a change log. When
        /// createStorageCopy is false, the passed storage itself is edited; otherwise the work is
        /// done on what MakeMutable returns. forceUpdate is handed to the rebar and stirrup update
        /// helpers, and it also makes existing absolute bar patterns rescale to the current length.
        /// </summary>
        public Tuple<ContainerStorageImmutable, ChangeLogger> Update3DReinforcement(int reinforcedDesignMemberId, IMember1D member1D, ContainerStorageImmutable currentStorage, bool forceUpdate, bool createStorageCopy = true)
        {
            IReinforcedDesignMember reinforcedDesignMember;

            // Every later container lookup, id allocation and removal goes through this one
            // storage, so all changes land in the instance that is returned.
            var storage = createStorageCopy ? currentStorage.MakeMutable() : currentStorage;
            var itemFactory = storage.Raw();

            var container = storage.GetContainer<IReinforcedDesignMember>();

            // A missing id leaves the variable null, which the next check turns into an early
            // return.
            container.TryGetValue(reinforcedDesignMemberId, out reinforcedDesignMember);
            if (reinforcedDesignMember is null)
            {
                // The change log is empty here because nothing was changed.
                return Tuple.Create(storage, new ChangeLogger());
            }

            // Changes are made on the clone and reach the container only through the Replace call
            // near the end. The stored id is copied onto the clone so that Replace targets the
            // same entry.
            var mutableReinforcedDesignMember = reinforcedDesignMember.Clone() as IReinforcedDesignMember;
            mutableReinforcedDesignMember.Id = reinforcedDesignMemberId;

            IDesignMember designMember = mutableReinforcedDesignMember.DesignMember;
            // The list is a new List built from Members, so the Add below does not change the
            // design member itself.
            IList<IMember1D> members = designMember.Members.Cast<IMember1D>().ToList();
            IMember1D firstMember = designMember.Members.FirstOrDefault() as IMember1D;
            if (firstMember != null)
            {
                // The first member is cloned and set to non-reversed before it is appended. As a
                // result, that member is processed twice: once as stored and once with IsReversed
                // false.
                firstMember = (firstMember as ICloneable).Clone() as IMember1D;
                firstMember.IsReversed = false;
                members.Add(firstMember);
            }

            // These three lists record what the loops below touch. The cleanup after the loops
            // removes every section, rebar group and stirrup group whose id or position is missing
            // from them.
            List<int> usedReinfSectionsIds = new List<int>();
            List<int> usedGroups = new List<int>();
            List<int> usedStirrupGroups = new List<int>();

            foreach (IMember1D member in members)
            {
                MemberType memberType = member.GetMemberType();

                IDesignMemberReinforcedSectionBase section = null;
                IReinforcedSection reinforcedSection = null;
                SpanElementCreator spanElementCreator = new SpanElementCreator();
                // The span elements are built for every member, but they only select the elements
                // of tapered members. For plain members they serve only in the index lookup below.
                IList<ISpanElement> spanElements = spanElementCreator.CreateSpanElements(member, true);

                IList<IElement1D> elements;
                // A non-tapered member is treated as one piece through its first element. A
                // tapered member gets one element per span, matched against the freshly created
                // span elements.
                if (!member.IsTapered)
                {
                    List<IElement1D> memberElements = new List<IElement1D>();
                    memberElements.Add(member.Elements1D.FirstOrDefault());
                    elements = memberElements;
                }
                else
                {
                    elements = this.GetSpanElements(member.TaperedMember.Spans, spanElements);
                }

                foreach (IElement1D element in elements)
                {
                    ISpanElement selectedSpanElement = element as ISpanElement;
                    // IndexOf returns -1 when the element is not one of the span elements, as for
                    // a non-tapered member's plain element. That -1 is mapped to null in the
                    // section lookup.
                    int? spanIndex = spanElements.IndexOf(selectedSpanElement);

                    // The span is matched by reference to the span element's own span. It stays
                    // null for non-span elements.
                    ISpan selectedSpan = selectedSpanElement == null ? null :
                        member.TaperedMember.Spans.FirstOrDefault(span => span == selectedSpanElement.Span);

                    // Elements without a reinforced section are skipped entirely. No ids are
                    // recorded for them, so any groups they had are removed in the cleanup.
                    section = mutableReinforcedDesignMember.GetReinforcedSection(element, spanIndex.Value != -1 ? spanIndex : null, false);

                    if (section == null)
                    {
                        continue;
                    }

                    // Plain members take their section from the member and its type. Tapered
                    // members take it from the selected span element, and that section may be an
                    // ITaperedReinfSection, which the stirrup branch checks for.
                    if (!member.IsTapered)
                    {
                        reinforcedSection = section.GetReinforcedSection(member, memberType);
                    }
                    else
                    {
                        reinforcedSection = section.GetTaperedReinfSection(selectedSpanElement, memberType);
                    }

                    usedReinfSectionsIds.Add(reinforcedSection.Id);

                    // A span element uses its own segment length. Any other element uses the
                    // summed length of all the design member's members. For example, two members
                    // of 3.0 and 2.5 give 5.5, whichever member is being processed.
                    double length = 0.0;
                    if (element is ISpanElement spanElement)
                    {
                        length += spanElement.Segment.CurveLengthExact();
                    }
                    else
                    {
                        for (int memberIndex = 0; memberIndex < designMember.Members.Count; memberIndex++)
                        {
                            length += (designMember.Members[memberIndex] as IMember1D).Geometry.CurveLengthExact();
                        }
                    }

                    // These are the existing groups tied to this exact section, keyed by position.
                    // Matching uses ==, so only the same section object counts.
                    var reinforcementsByPosition =
                        mutableReinforcedDesignMember.Reinforcements.Where(reinf => reinf.Value.Section == section).ToDictionary(reinf => reinf.Key, reinf => reinf.Value);

                    // The maximum is taken over all reinforcements, not only this section's, so
                    // positions handed out with ++maxPosition do not clash with groups of other
                    // sections.
                    var maxPosition = mutableReinforcedDesignMember.Reinforcements.Count <= 0
                        ? 0
                        : mutableReinforcedDesignMember.Reinforcements.Max(reinf => reinf.Key);

                    ICssLongReinfLayers cssLongReinfLayers = reinforcedSection.LongReinfLayers;

                    foreach (IReinfBarsGroupBase barsGroupBase in cssLongReinfLayers.GetGroups())
                    {
                        // The origin pairs the section id with the bar group id. An existing rebar
                        // group is reused only when its stored origin equals this pair.
                        SingleGroupOrigin groupOrigin = new SingleGroupOrigin(reinforcedSection.Id, barsGroupBase.Id);
                        IRebarSingleGroup existingGroup = reinforcementsByPosition.Values.FirstOrDefault(rebarBaseGroup => Equals(rebarBaseGroup.GroupOrigin, groupOrigin)) as IRebarSingleGroup;

                        if (existingGroup != null)
                        {
                            var usedRebarIds = new List<int>();

                            IRebarSingleGroup rebarGroup = reinforcementsByPosition[existingGroup.PositionIndex] as IRebarSingleGroup;
                            rebarGroup.PositionIndex = existingGroup.PositionIndex;
                            // The name follows the position, for example position 3 gives "L3".
                            rebarGroup.GroupName = "L" + existingGroup.PositionIndex.ToString();

                            if (rebarGroup.Patterns == null)
                            {
                                // The patterns are sized from the element count, and the raw span
                                // index is passed, which is -1 for non-span elements.
                                rebarGroup.Patterns = CreateSpanPatterns(elements.Count, spanIndex.Value);
                            }
                            else if (forceUpdate)
                            {
                                // Under forceUpdate, absolute pattern positions are rescaled by
                                // length over the end of the last pattern. For example, if the
                                // last pattern ends at 4.0 and the length is now 5.0, the divisor
                                // is 0.8 and a start of 2.0 becomes 2.5. Relative patterns are
                                // left as they are.
                                var lastPattern = rebarGroup.Patterns.LastOrDefault();
                                var rebarPatternBase = lastPattern.RebarPatterns.LastOrDefault();
                                double positionOfLastPattern = 0;

                                if (rebarPatternBase != null)
                                {
                                    positionOfLastPattern = rebarPatternBase.End;
                                }

                                foreach (ISpanPattern spanPattern in rebarGroup.Patterns)
                                {
                                    foreach (IRebarPatternBase rebarPattern in spanPattern.RebarPatterns)
                                    {
                                        if (!rebarPattern.IsRelative && positionOfLastPattern != 0)
                                        {
                                            // When the last pattern list is empty,
                                            // positionOfLastPattern stays 0 and absolute
                                            // positions are left unscaled.
                                            rebarPattern.Start = rebarPattern.Start / (positionOfLastPattern / length);
                                            rebarPattern.End = rebarPattern.End / (positionOfLastPattern / length);
                                        }
                                    }
                                }
                            }

                            foreach (IReinfBarBase bar in barsGroupBase.GetBars())
                            {
                                // The bar origin adds the bar id, so each bar of the section maps
                                // to at most one rebar in the group.
                                SingleBarOrigin barOrigin = new SingleBarOrigin(reinforcedSection.Id, barsGroupBase.Id, bar.Id);
                                if (rebarGroup.Rebars.Any(rebar => Equals(rebar.BarOrigin, barOrigin)))
                                {
                                    // An existing rebar keeps its id and its shape id. The shape
                                    // and rebar are rebuilt under those ids, and ReplaceBar is
                                    // called with true for this update path.
                                    IRebarSingle existingRebar = rebarGroup.Rebars.First(rebar => Equals(rebar.BarOrigin, barOrigin));
                                    IRebarShape rebarShape;
                                    if (!member.IsTapered)
                                    {
                                        rebarShape = this.GetRebarShape(existingRebar.RebarShape.Id, storage, itemFactory, length);
                                    }
                                    else
                                    {
                                        rebarShape = this.GetRebarShape(
                                            existingRebar.RebarShape.Id,
                                            bar.Id,
                                            reinforcedSection,
                                            selectedSpanElement,
                                            storage,
                                            itemFactory,
                                            length);
                                    }

                                    IRebarSingle updatedRebar = this.UpdateRebarSingle(
                                        existingRebar.Id,
                                        bar,
                                        storage,
                                        itemFactory,
                                        rebarShape,
                                        designMember,
                                        selectedSpan,
                                        forceUpdate,
                                        member.IsTapered);

                                    updatedRebar.BarOrigin = barOrigin;
                                    rebarGroup.ReplaceBar(updatedRebar, true);
                                    // Only ids recorded here survive the removal loop that follows
                                    // this bar loop.
                                    usedRebarIds.Add(existingRebar.Id);
                                }
                                else
                                {
                                    // A bar with no matching rebar gets new shape and rebar ids,
                                    // each one above the highest id now in storage. For example,
                                    // existing shape ids 4 and 9 give 10, and an empty container
                                    // gives 1.
                                    IContainer<IRebarShape> rebarShapes = storage.GetContainer<IRebarShape>();
                                    int rebarShapeId = (rebarShapes.Count <= 0 ? 0 : rebarShapes.Max(shape => shape.Id)) + 1;
                                    IContainer<IRebarSingle> rebarSingles = storage.GetContainer<IRebarSingle>();
                                    int rebarId = (rebarSingles.Count <= 0 ? 0 : rebarSingles.Max(rebar => rebar.Id)) + 1;

                                    IRebarShape rebarShape;
                                    if (!member.IsTapered)
                                    {
                                        rebarShape = this.GetRebarShape(rebarShapeId, storage, itemFactory, length);
                                    }
                                    else
                                    {
                                        rebarShape = this.GetRebarShape(rebarShapeId, bar.Id, reinforcedSection, selectedSpanElement, storage, itemFactory, length);
                                    }

                                    IRebarSingle newRebar = this.CreateRebarSingle(rebarId, bar, storage, itemFactory, rebarShape, designMember, selectedSpan, member.IsTapered);
                                    newRebar.BarOrigin = barOrigin;
                                    // The new rebar goes into the same group entry, looked up by
                                    // position, with ReplaceBar called with false.
                                    reinforcementsByPosition[existingGroup.PositionIndex].ReplaceBar(newRebar, false);
                                    usedRebarIds.Add(rebarId);
                                }
                            }

                            // Rebars whose bar no longer exists in the section are dropped from
                            // the group. Their selections are also removed from every bar pattern,
                            // so no pattern still names a removed rebar id.
                            foreach (int unusedRebarId in rebarGroup.Rebars.Select(rebar => rebar.Id).Except(usedRebarIds))
                            {
                                reinforcementsByPosition[existingGroup.PositionIndex].RemoveBar(unusedRebarId);

                                foreach (ISpanPattern spanPattern in rebarGroup.Patterns)
                                {
                                    // Span patterns without a rebar pattern list are skipped.
                                    if (spanPattern.RebarPatterns == null)
                                    {
                                        continue;
                                    }

                                    foreach (IRebarPatternBase rebarPattern in spanPattern.RebarPatterns)
                                    {
                                        // The cast assumes every rebar pattern here is a
                                        // RebarSingleGroupPattern.
                                        IRebarSingleSelection selection = (rebarPattern as RebarSingleGroupPattern).Selections
                                            .FirstOrDefault(rebarSelection => rebarSelection.RebarId == unusedRebarId);
                                        if (selection != null)
                                        {
                                            (rebarPattern as RebarSingleGroupPattern).Selections.Remove(selection);
                                        }
                                    }
                                }
                            }

                            usedGroups.Add(existingGroup.PositionIndex);
                        }
                        else
                        {
                            // A bar group with no matching rebar group gets a new group at the
                            // next free position. It is registered on the member before its bars
                            // are filled in.
                            IRebarSingleGroup newGroup = new RebarSingleGroup(section);
                            newGroup.PositionIndex = ++maxPosition;
                            newGroup.GroupName = "L" + newGroup.PositionIndex.ToString();
                            newGroup.GroupOrigin = new SingleGroupOrigin(reinforcedSection.Id, barsGroupBase.Id);
                            newGroup.Patterns = CreateSpanPatterns(elements.Count, spanIndex.Value);
                            mutableReinforcedDesignMember.SetRebarGroup(newGroup.PositionIndex, newGroup, false);

                            // Both ids start one above the storage maximum and are then advanced
                            // locally. This keeps the ids of successive bars in this group
                            // distinct, whether or not the storage maximum has moved.
                            IContainer<IRebarShape> rebarShapes = storage.GetContainer<IRebarShape>();
                            int rebarShapeId = (rebarShapes.Count <= 0 ? 0 : rebarShapes.Max(shape => shape.Id)) + 1;
                            IContainer<IRebarSingle> rebarSingles = storage.GetContainer<IRebarSingle>();
                            int rebarId = (rebarSingles.Count <= 0 ? 0 : rebarSingles.Max(rebar => rebar.Id)) + 1;

                            // For tapered members each bar gets its own shape, built from the bar,
                            // the section and the span element, so the shape id advances with the
                            // rebar id.
                            if (member.IsTapered)
                            {
                                foreach (IReinfBarBase bar in barsGroupBase.GetBars())
                                {
                                    SingleBarOrigin barOrigin = new SingleBarOrigin(reinforcedSection.Id, barsGroupBase.Id, bar.Id);
                                    IRebarShape rebarShape = this.GetRebarShape(rebarShapeId, bar.Id, reinforcedSection, selectedSpanElement, storage, itemFactory, length);
                                    IRebarSingle newRebar = this.CreateRebarSingle(rebarId, bar, storage, itemFactory, rebarShape, designMember, selectedSpan, true);
                                    newRebar.BarOrigin = barOrigin;
                                    newGroup.ReplaceBar(newRebar, false);
                                    ++rebarShapeId;
                                    ++rebarId;
                                }
                            }
                            else
                            {
                                // For plain members one shape, sized only by length, is shared by
                                // every bar of the group. The rebars get no span.
                                IRebarShape rebarShape = this.GetRebarShape(rebarShapeId, storage, itemFactory, length);
                                foreach (IReinfBarBase bar in barsGroupBase.GetBars())
                                {
                                    SingleBarOrigin barOrigin = new SingleBarOrigin(reinforcedSection.Id, barsGroupBase.Id, bar.Id);
                                    IRebarSingle newRebar = this.CreateRebarSingle(rebarId, bar, storage, itemFactory, rebarShape, designMember, null, false);
                                    newRebar.BarOrigin = barOrigin;
                                    newGroup.ReplaceBar(newRebar, false);
                                    ++rebarId;
                                }
                            }

                            // The positions recorded here protect both new and reused groups from
                            // the cleanup after the loops.
                            usedGroups.Add(newGroup.PositionIndex);
                        }
                    }

                    // This mirrors the rebar grouping: the existing stirrup groups of this
                    // section, keyed by position, with positions continuing above the highest
                    // stirrup key of the whole member.
                    Dictionary<int, IRebarStirrupGroup> stirrupsByPosition =
                        mutableReinforcedDesignMember.Stirrups
                        .Where(kvp => kvp.Value.Section == section)
                        .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

                    // offset is the running position handed to stirrup shape creation. It starts
                    // at 0 for each element and is built up stirrup by stirrup.
                    double offset = 0.0;
                    int stirrupIndex = 0;
                    maxPosition = mutableReinforcedDesignMember.Stirrups.Count <= 0 ? 0 : mutableReinforcedDesignMember.Stirrups.Max(kvp => kvp.Key);

                    ICssShearReinf cssShearReinf = reinforcedSection.ShearReinf;

                    foreach (IOneStirrup stirrup in cssShearReinf.GetStirrups())
                    {
                        SingleGroupOrigin stirrupOrigin = new SingleGroupOrigin(reinforcedSection.Id, stirrup.Id);

                        // From the second stirrup on, half of the stirrup's contributing length is
                        // added first.
                        if (stirrupIndex > 0)
                        {
                            offset = offset + 0.5 * stirrup.GetContributesLength();
                        }

                        IRebarStirrupGroup existingStirrupGroup = stirrupsByPosition.Values.FirstOrDefault(stirrupGroupItem => Equals(stirrupGroupItem.GroupOrigin, stirrupOrigin));

                        // A tapered section needs two shapes per stirrup, one at each end of the
                        // span. A plain section needs one shape.
                        if (reinforcedSection is ITaperedReinfSection taperedReinfSection)
                        {
                            IRebarStirrupGroup stirrupGroup = null;
                            // A new group takes a definition from the stirrup diameter in
                            // thousandths. For example, a diameter of 0.01 gives "K 10". An
                            // existing group keeps its stored definition.
                            string definition = existingStirrupGroup == null
                                ? "K " + (stirrup.GetStirrupDiameter() * 1000.0).ToString()
                                : existingStirrupGroup.Definition;

                            // The stirrup patterns are rebuilt from the definition and the current
                            // length on every call.
                            IList<IRebarStirrupPattern> stirrupPatternList = RebarStirrupHelper.CreateStirrupPatterns(definition, length);

                            if (existingStirrupGroup != null)
                            {
                                stirrupGroup = stirrupsByPosition[existingStirrupGroup.PositionIndex];
                            }
                            else
                            {
                                // A new group starts with empty tapered stirrups. Those stirrups
                                // are swapped for the created ones through UpdatePattern below.
                                RebarTaperedStirrups taperedStirrups = new RebarTaperedStirrups();
                                stirrupGroup = new RebarStirrupGroup(taperedStirrups, section);
                                stirrupGroup.PositionIndex = ++maxPosition;
                                stirrupGroup.InitializePatterns(definition);
                                stirrupGroup.GroupOrigin = stirrupOrigin;
                            }

                            IContainer<IRebarStirrups> rebarStirrupsContainer = storage.GetContainer<IRebarStirrups>();
                            IContainer<IRebarShape> rebarShapes = storage.GetContainer<IRebarShape>();
                            // New ids are one above the storage maxima, and the end shape takes
                            // the next id after the start shape. For an existing group these ids
                            // are replaced by its stored stirrups id and its two shape ids, so its
                            // storage entries are rewritten in place.
                            int rebarStirrupsId = (rebarStirrupsContainer.Count <= 0 ? 0 : rebarStirrupsContainer.Max(rebarStirrups => rebarStirrups.Id)) + 1;
                            int startShapeId = (rebarShapes.Count <= 0 ? 0 : rebarShapes.Max(shape => shape.Id)) + 1;
                            int endShapeId = startShapeId + 1;

                            if (existingStirrupGroup != null)
                            {
                                rebarStirrupsId = stirrupGroup.Stirrups.Id;
                                startShapeId = stirrupGroup.Stirrups.RebarShape.Id;
                                endShapeId = (stirrupGroup.Stirrups as IRebarTaperedStirrups).EndRebarShape.Id;
                            }

                            // The section is sampled at relative positions 0.0 and 1.0. Each end's
                            // stirrup is found by the same stirrup id, and it is null if that end
                            // has no such stirrup.
                            IReinforcedSection startSection = taperedReinfSection.GetSectionAt(0.0, true, null, null, false);
                            IReinforcedSection endSection = taperedReinfSection.GetSectionAt(1.0, true, null, null, false);
                            IOneStirrup startStirrup = startSection.ShearReinf.GetStirrups().FirstOrDefault(oneStirrup => oneStirrup.Id == stirrup.Id);
                            IOneStirrup endStirrup = endSection.ShearReinf.GetStirrups().FirstOrDefault(oneStirrup => oneStirrup.Id == stirrup.Id);

                            // A copy is used so that CreateStirrupShape's changes to it do not
                            // carry into offset. Within the pair, the end shape starts from
                            // whatever the start shape left in shapeOffset.
                            double shapeOffset = offset;

                            IRebarShape startShape =
                                this.CreateStirrupShape(startShapeId, storage, startSection, startStirrup, ref shapeOffset);

                            IRebarShape endShape =
                                this.CreateStirrupShape(endShapeId, storage, endSection, endStirrup, ref shapeOffset);

                            IRebarTaperedStirrups rebarTaperedStirrups;
                            if (existingStirrupGroup is null)
                            {
                                rebarTaperedStirrups = this.CreateTaperedStirrups(
                                    rebarStirrupsId,
                                    startStirrup,
                                    stirrupPatternList,
                                    storage,
                                    itemFactory,
                                    startShape,
                                    endShape,
                                    designMember,
                                    length);
                            }
                            else
                            {
                                rebarTaperedStirrups = this.UpdateTaperedStirrups(rebarStirrupsId, startStirrup, storage, itemFactory, startShape, endShape, designMember, length, stirrupPatternList, forceUpdate);
                            }

                            // The stirrups are tied to the selected span, which is null when the
                            // element is not a span element.
                            rebarTaperedStirrups.AssignSpan(designMember, selectedSpan);

                            stirrupGroup.UpdatePattern(rebarTaperedStirrups);

                            mutableReinforcedDesignMember.SetStirrupGroup(stirrupGroup.PositionIndex, stirrupGroup, false);
                            existingStirrupGroup = stirrupGroup;
                            // Tapered stirrup groups are named by position, for example "S4".
                            // Plain groups below are named by stirrup id instead.
                            stirrupGroup.GroupName = "S" + existingStirrupGroup.PositionIndex.ToString();
                            stirrupGroup.PositionIndex = existingStirrupGroup.PositionIndex;
                            ++stirrupIndex;
                            usedStirrupGroups.Add(existingStirrupGroup.PositionIndex);
                        }
                        else
                        {
                            // A reused stirrup group keeps its shape id. A new one takes the
                            // storage maximum plus one.
                            int rebarShapeId = -1;
                            IRebarStirrups existingStirrups = existingStirrupGroup == null
                                ? null
                                : stirrupsByPosition[existingStirrupGroup.PositionIndex].Stirrups;

                            if (existingStirrups != null)
                            {
                                rebarShapeId = existingStirrups.RebarShape.Id;
                            }
                            else
                            {
                                IContainer<IRebarShape> rebarShapes = storage.GetContainer<IRebarShape>();
                                rebarShapeId = (rebarShapes.Count <= 0 ? 0 : rebarShapes.Max(shape => shape.Id)) + 1;
                            }

                            // The shape creation may advance offset through ref. Half the
                            // contributing length is then added, and the next stirrup adds half of
                            // its own. For example, lengths 0.02 and 0.03 add 0.01 after the first
                            // shape and 0.015 before the second.
                            IRebarShape rebarShape = this.CreateStirrupShape(rebarShapeId, storage, reinforcedSection, stirrup, ref offset);

                            offset = offset + 0.5 * stirrup.GetContributesLength();

                            IRebarStirrupGroup stirrupGroup = null;
                            if (existingStirrupGroup != null)
                            {
                                stirrupGroup = stirrupsByPosition[existingStirrupGroup.PositionIndex];
                                // An existing plain group rebuilds its stirrups under the same id
                                // from its stored definition and the current length.
                                IList<IRebarStirrupPattern> stirrupPatternList = RebarStirrupHelper.CreateStirrupPatterns((stirrupGroup as RebarStirrupGroup).Definition, length);
                                (stirrupGroup as RebarStirrupGroup).Stirrups = this.UpdateStirrups(stirrupGroup.Stirrups.Id, stirrup, storage, itemFactory, rebarShape, designMember, length, stirrupPatternList, forceUpdate);
                            }
                            else
                            {
                                // A new plain group gets a fresh stirrups id and a diameter-based
                                // definition. It is registered on the member at the next free
                                // position.
                                IContainer<IRebarStirrups> rebarStirrupsContainer = storage.GetContainer<IRebarStirrups>();
                                int rebarStirrupsId = (rebarStirrupsContainer.Count <= 0 ? 0 : rebarStirrupsContainer.Max(rebarStirrups => rebarStirrups.Id)) + 1;
                                string definition = "K " + (stirrup.GetStirrupDiameter() * 1000.0).ToString();
                                IList<IRebarStirrupPattern> stirrupPatternList = RebarStirrupHelper.CreateStirrupPatterns(definition, length);
                                IRebarStirrups newStirrups = this.CreateStirrups(rebarStirrupsId, stirrup, stirrupPatternList, storage, itemFactory, rebarShape, designMember, length);
                                stirrupGroup = new RebarStirrupGroup(newStirrups, section);
                                stirrupGroup.PositionIndex = ++maxPosition;
                                stirrupGroup.InitializePatterns(definition);
                                stirrupGroup.GroupOrigin = stirrupOrigin;
                                mutableReinforcedDesignMember.SetStirrupGroup(stirrupGroup.PositionIndex, stirrupGroup, false);
                                existingStirrupGroup = stirrupGroup;
                            }

                            stirrupGroup.GroupName = "S" + stirrup.Id.ToString();
                            stirrupGroup.PositionIndex = existingStirrupGroup.PositionIndex;
                            ++stirrupIndex;
                            usedStirrupGroups.Add(existingStirrupGroup.PositionIndex);
                        }
                    }
                }
            }

            // Rebar groups whose position no element used are removed. For single groups, each
            // rebar is deleted from storage first. Other group kinds are left in place.
            foreach (int position in from reinforcement in mutableReinforcedDesignMember.Reinforcements
                                     where !usedGroups.Contains(reinforcement.Key)
                                     select reinforcement.Key)
            {
                IRebarBaseGroup reinforcements = mutableReinforcedDesignMember.GetRebarGroup(position);
                if (reinforcements is IRebarSingleGroup rebarSingleGroup)
                {
                    // Only the shape id of the last rebar is kept and removed. This fits the
                    // plain-member case, where all bars of a group share one shape. An empty group
                    // leaves the id at 0, and no shape is removed.
                    int rebarShapeId = 0;
                    foreach (IRebarSingle rebar in rebarSingleGroup.Rebars)
                    {
                        rebarShapeId = rebar.RebarShape.Id;
                        this.RemoveRebarSingle(rebar.Id, storage);
                    }

                    mutableReinforcedDesignMember.RemoveRebarGroup(position);
                    if (rebarShapeId > 0)
                    {
                        this.RemoveRebarShape(rebarShapeId, storage);
                    }
                }
            }

            // Unused stirrup groups are removed from the member. The stirrups and shape removal
            // helpers are called with the group position.
            foreach (int position in from stirrupGroup in mutableReinforcedDesignMember.Stirrups
                                     where !usedStirrupGroups.Contains(stirrupGroup.Key)
                                     select stirrupGroup.Key)
            {
                mutableReinforcedDesignMember.RemoveStirrupGroup(position);
                this.RemoveStirrups(position, storage);
                this.RemoveStirrupShapes(position, storage);
            }

            // The clone now replaces the stored member under the original id.
            bool replaced = container.Replace(mutableReinforcedDesignMember, mutableReinforcedDesignMember.Id);
            IContainer<IReinforcedSection> reinforcedSections = storage.GetContainer<IReinforcedSection>();
            // Reinforced sections of the member that no element used are deleted from the
            // storage's section container.
            foreach (int sectionId in from designSection in mutableReinforcedDesignMember.Sections
                                      where !usedReinfSectionsIds.Contains(designSection.Id)
                                      select designSection.Id)
            {
                bool removed = reinforcedSections.Remove(sectionId);
            }

            ChangeLogger changeLogger = new ChangeLogger();
            // A single diff is logged, keyed by the member id and the clone's runtime type,
            // whatever was actually changed.
            ObjectDiff diff = new ObjectDiff(mutableReinforcedDesignMember.Id, mutableReinforcedDesignMember.GetType(), string.Empty);
            changeLogger.Add(diff);

            return Tuple.Create(storage, changeLogger);
        }
    }
}
