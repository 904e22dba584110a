using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using Xunit;
using Css = GALVENO.StructModel.Libraries.CrossSection.CrossSection;

namespace Tests.SMember
{
    // actions that build the next storage themselves: every edit is on a copy, the storage
    // given keeps what it held
    public class StorageActionsTests
    {
        private sealed class Steel : IMaterial
        {
            public SyneLin.WsLibCssService.MaterialType GetMaterialType() => default;
            public double RotationMassDensity => 0;
            public void SetIsCustomMaterial(bool isCustomMaterial) { }
            public int Uid { get; private set; }
            public void SetMaterialUid(int uid) { Uid = uid; }
            public void SetAdditionalString(string additionalString) { }
            public void SetMaterialName(string name) { }
            public int Id { get; set; }
            public string Name => "S" + Id;
            public double E => 210e9;
            public double Poisson => 0.3;
            public void Modify() { }
        }

        private sealed class Rdm : IReinforcedDesignMember
        {
            public int Id { get; set; }
            public int ParentId { get; set; }
            public string Name => null;
            public IDictionary<int, IRebarBaseGroup> RebarGroups { get; } = new Dictionary<int, IRebarBaseGroup>();
            public IDictionary<int, IRebarStirrupGroup> StirrupGroups { get; } = new Dictionary<int, IRebarStirrupGroup>();
            public IDesignMember Member => null;
            public void RemoveRebarGroup(int groupId) => RebarGroups.Remove(groupId);
            public void RemoveStirrupGroup(int groupId) { }
            public IList<IDesignMemberReinforcedSectionBase> DesignSections { get; } = new List<IDesignMemberReinforcedSectionBase>();
            public void RemoveDesignMemberReinforcedSection(IDesignMemberReinforcedSectionBase section) => DesignSections.Remove(section);
            public object CreateShallowCopy() => MemberwiseClone();
            // a copy gets a new id, as a copy of a model item does; it has groups of its own
            public object Clone()
            {
                var copy = new Rdm { Id = 0, ParentId = ParentId };
                foreach (var group in RebarGroups) copy.RebarGroups.Add(group);
                foreach (var section in DesignSections) copy.DesignSections.Add(section);
                return copy;
            }
            public object GetEditableClone() => Clone();
        }

        private sealed class Shape : IRebarShape
        {
            public int Id { get; set; }
            public IRebarHookBase StartBend => null;
            public IRebarHookBase EndBend => null;
            public IRebarPoint3D GetRebarPointPosition() => null;
        }

        private sealed class Bar : IRebarSingle
        {
            public int Id { get; set; }
            public int UserId { get; set; }
            public double BarDiameter { get; set; }
            public IMatReinforcement Material { get; set; }
            public Vector3D Position { get; set; }
            public double RoundingRadius { get; set; }
            public IRebarShape Shape { get; set; }
            public IRebarParentElementBase ParentElement => null;
            public void SetPlacement(IDesignMember member, ISpan span) { }
        }

        private sealed class GeneralGroup : IRebarGeneralGroup
        {
            public int Id { get; set; }
            public int PositionIndex { get; set; }
            public string GroupName { get; set; }
            public bool IsActive => true;
            public int DesignMemberId { get; set; }
            public IList<IRebarSingle> Rebars { get; set; }
        }

        private sealed class SingleGroup : IRebarSingleGroup
        {
            public int Id { get; set; }
            public int PositionIndex { get; set; }
            public string GroupName { get; set; }
            public bool IsActive => true;
            public int DesignMemberId { get; set; }
            public IList<IRebarSingle> Rebars { get; set; }
            public IDesignMemberReinforcedSectionBase DesignMemberReinforcedSection => null;
            public SingleGroupOrigin GroupOrigin => null;
            public IList<ISpanPattern> SpanPatterns => null;
        }

        private sealed class DesignMember : IDesignMember
        {
            public Guid ContainerID => Guid.Empty;
            public int Id { get; set; }
            public string Name { get; set; }
            public void Modify() { }
            public void NotifyAllChanges() { }
            public IList<IModelItem> Members => new List<IModelItem>();
            public IEnumerable<IModelItem> SubItems => Members;
            public IEnumerable<IModelItem> GetMembers() => Members;
            public IList<IModelItem> Elements => Members;
            public IList<IModelItem> CurveMemberIds() => Members;
            public void GetRelativePosInSegment(double relativePosition, ref IMember1D memberBefore, ref double relativePositionBefore,
                ref int segmentIndexBefore, ref IMember1D memberAfter, ref double relativePositionAfter, ref int segmentIndexAfter) { }
        }

        private sealed class Element : IElement1D
        {
            public double RotationY => 0;
            public double RotationZ => 0;
            public Guid ContainerID => Guid.Empty;
            public int Id { get; set; }
            public string Name { get; set; }
            public ISegment3D Segment => null;
            public ICrossSection CrossSectionBegin => null;
            public ICrossSection CrossSectionEnd => null;
            public double RotationRx { get; set; }
            public double EccentricityBeginX => 0;
            public double EccentricityBeginY => 0;
            public double EccentricityBeginZ => 0;
            public double EccentricityEndX => 0;
            public double EccentricityEndY => 0;
            public double EccentricityEndZ => 0;
            public CardinalPoints CardinalPoints { get; set; }
            public void SetEccentricityReference(EccentricityReference eccentricityReference) { }
            public void SetCrossSection(ICrossSection crossSection) { }
            public void Modify() { }
            public void NotifyAllChanges() { }
        }

        private static ContainerStorageImmutable WithMaterials()
        {
            var s = new ContainerStorageImmutable();
            s.Materials = ImmutableDictionary<int, IMaterial>.Empty;
            return s;
        }

        private static Css TwoComponents()
        {
            var css = new Css(1, "c");
            css.Components.Items.Add(new CssComponent());
            css.Components.Items.Add(new CssComponent());
            return css;
        }

        // new and updated materials go into the copy; every component takes the first updated
        // material when there is one, else the first new one
        [Fact]
        public void MaterialsStoredAndComponentsTakeFirstMaterial()
        {
            var before = WithMaterials();
            Steel n1 = new() { Id = 10 }, n2 = new() { Id = 11 }, u = new() { Id = 12 };
            var css = TwoComponents();

            var a = new UpdateStorageOfMaterialsAction(css, new IMaterial[] { n1, n2 }, new IMaterial[] { u }, before);

            Assert.Equal(new[] { 10, 11, 12 }, a.Storage.Materials.Keys.OrderBy(k => k));
            Assert.Empty(before.Materials);
            Assert.All(css.Components, c => Assert.Same(u, c.Material));

            var onlyNew = TwoComponents();
            new UpdateStorageOfMaterialsAction(onlyNew, new IMaterial[] { n2, n1 }, null, before);
            Assert.All(onlyNew.Components, c => Assert.Same(n2, c.Material));
        }

        // every kind of reinforcement is cleared in the copy
        [Fact]
        public void DeleteReinforcementClearsAllKinds()
        {
            var before = new ContainerStorageImmutable();
            before.UpdateContainer(ImmutableDictionary<int, IReinforcedDesignMember>.Empty.Add(1, new Rdm { Id = 1 }));
            before.UpdateContainer(ImmutableDictionary<int, IReinforcedSection>.Empty.Add(1, null));
            before.UpdateContainer(ImmutableDictionary<int, IRebarShape>.Empty.Add(1, new Shape { Id = 1 }));
            before.UpdateContainer(ImmutableDictionary<int, IRebarStirrups>.Empty.Add(1, null));
            before.UpdateContainer(ImmutableDictionary<int, IRebarSingle>.Empty.Add(1, new Bar { Id = 1 }));

            var s = new DeleteReinforcementAction(before).Storage;

            Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { s.GetContainer<IReinforcedDesignMember>().Count, s.GetContainer<IReinforcedSection>().Count, s.GetContainer<IRebarShape>().Count, s.GetContainer<IRebarStirrups>().Count, s.GetContainer<IRebarSingle>().Count });
            Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { before.GetContainer<IReinforcedDesignMember>().Count, before.GetContainer<IReinforcedSection>().Count, before.GetContainer<IRebarShape>().Count, before.GetContainer<IRebarStirrups>().Count, before.GetContainer<IRebarSingle>().Count });
        }

        // the member's single bars with their shapes and its reinforced sections leave the copy;
        // the member is stored again under its id without them, other shapes stay
        [Fact]
        public void DeleteReinforcementOnDesignMemberRemovesItsBarsAndSections()
        {
            var before = new ContainerStorageImmutable();
            var section = new ReinfSection { Id = 5 };
            var rdm = new Rdm { Id = 3, ParentId = 3 };
            rdm.RebarGroups.Add(1, new SingleGroup { Id = 1, Rebars = new List<IRebarSingle> { new Bar { Id = 2, Shape = new Shape { Id = 4 } } } });
            rdm.DesignSections.Add(new DesignMemberReinforcedSectionOnSpan(section, 1, 0));
            before.GetContainer<IReinforcedDesignMember>().Add(rdm, 3);
            before.GetContainer<IRebarSingle>().Add(new Bar { Id = 2 }, 2);
            before.GetContainer<IRebarShape>().Add(new Shape { Id = 4 }, 4);
            before.GetContainer<IRebarShape>().Add(new Shape { Id = 9 }, 9);
            before.GetContainer<IReinforcedSection>().Add(section, 5);

            var s = new DeleteReinforcementOnDesignMemberAction(new DesignMember { Id = 3 }, before).Storage;

            var stored = s.GetContainer<IReinforcedDesignMember>()[3];
            Assert.Equal((3, 0, 0), (stored.Id, stored.RebarGroups.Count, stored.DesignSections.Count));
            Assert.Equal(new[] { 9 }, s.GetContainer<IRebarShape>().Items.Keys);
            Assert.Equal((0, 0), (s.GetContainer<IRebarSingle>().Count, s.GetContainer<IReinforcedSection>().Count));
            Assert.Equal((1, 2, 1), (before.GetContainer<IRebarSingle>().Count, before.GetContainer<IRebarShape>().Count, rdm.RebarGroups.Count));
        }

        // a clone of the member is stored under the source's id; the log names that id, the
        // design member reinforced and the type
        [Fact]
        public void ReinforcedDesignMemberStoredAsCloneUnderSourceId()
        {
            var before = new ContainerStorageImmutable();
            var rdm = new Rdm { Id = 7, ParentId = 4 };

            var a = new AddReinforcedDesignMemberAction(rdm, before);

            var stored = a.Storage.GetContainer<IReinforcedDesignMember>()[7];
            Assert.NotSame(rdm, stored);
            Assert.Equal(7, stored.Id);
            Assert.Equal(0, before.GetContainer<IReinforcedDesignMember>().Count);
            var diff = Assert.Single(a.ChangeLogger.CrucialDifferences);
            Assert.Equal((7, (object)4, typeof(IReinforcedDesignMember).FullName), (diff.Id, diff.Value, diff.Description));
        }

        // the bar is replaced by id; the shape only when one is given; the log holds the bar
        [Fact]
        public void GeneralRebarReplacesBarAndOptionalShape()
        {
            var before = new ContainerStorageImmutable();
            before.GetContainer<IRebarSingle>().Add(new Bar { Id = 1 }, 1);
            before.GetContainer<IRebarShape>().Add(new Shape { Id = 2 }, 2);
            var state = new SMemberState { StructureStorage = before };
            Bar bar = new() { Id = 1, BarDiameter = 0.02 };
            Shape shape = new() { Id = 2 };

            var keep = new UpdateGeneralRebar(state, bar);
            Assert.Same(bar, keep.Storage.GetContainer<IRebarSingle>()[1]);
            Assert.Same(before.GetContainer<IRebarShape>()[2], keep.Storage.GetContainer<IRebarShape>()[2]);
            Assert.Equal(new[] { 1 }, keep.ChangeLogger.CrucialDifferences.Select(d => d.Id));

            var both = new UpdateGeneralRebar(state, bar, shape);
            Assert.Same(shape, both.Storage.GetContainer<IRebarShape>()[2]);
            Assert.NotSame(bar, before.GetContainer<IRebarSingle>()[1]);
        }

        // elements are replaced by id; the log, read afterwards, names what changed from the
        // element stored before
        [Fact]
        public void Elements1DLogChangeFromSnapshot()
        {
            var before = new ContainerStorageImmutable();
            before.GetContainer<IElement1D>().Add(new Element { Id = 1, RotationRx = 0 }, 1);
            before.GetContainer<IElement1D>().Add(new Element { Id = 2 }, 2);
            var turned = new Element { Id = 1, RotationRx = Math.PI / 2 };

            var a = new UpdateElements1DAction(new IElement1D[] { turned }, before);

            Assert.Same(turned, a.Storage.GetContainer<IElement1D>()[1]);
            Assert.Equal(0, before.GetContainer<IElement1D>()[1].RotationRx);
            var diff = Assert.Single(a.ChangeLogger.CrucialDifferences);
            Assert.Equal((1, "RotationRx"), (diff.Id, diff.Description));
        }

        // deleting a general group takes its bars, and the shapes of those that have one, out of
        // the copy, and the group out of the design member, which stays under its own id; the other
        // bars, shapes and groups stay, the storage given keeps what it held; the log names the
        // group, then the member
        [Fact]
        public void DeleteGeneralRebarRemovesBarsShapesAndGroupOfMember()
        {
            var before = new ContainerStorageImmutable();
            Bar shaped = new() { Id = 1, Shape = new Shape { Id = 11 } }, bare = new() { Id = 2 }, other = new() { Id = 3, Shape = new Shape { Id = 13 } };
            var deleted = new GeneralGroup { Id = 9, DesignMemberId = 2, Rebars = new List<IRebarSingle> { shaped, bare } };
            var member = new Rdm { Id = 5, ParentId = 2 };
            member.RebarGroups.Add(9, deleted);
            member.RebarGroups.Add(8, new GeneralGroup { Id = 8, DesignMemberId = 2, Rebars = new List<IRebarSingle> { other } });
            before.GetContainer<IReinforcedDesignMember>().Add(member, 5);
            foreach (Bar bar in new[] { shaped, bare, other })
            {
                before.GetContainer<IRebarSingle>().Add(bar, bar.Id);
            }
            before.GetContainer<IRebarShape>().Add(shaped.Shape, 11);
            before.GetContainer<IRebarShape>().Add(other.Shape, 13);

            var a = new DeleteGeneralRebar(new SMemberState { StructureStorage = before }, deleted, 5);

            var s = a.Storage;
            Assert.Equal(new[] { 3 }, s.GetContainer<IRebarSingle>().Items.Keys);
            Assert.Equal(new[] { 13 }, s.GetContainer<IRebarShape>().Items.Keys);
            Assert.Equal(new[] { 5 }, s.GetContainer<IReinforcedDesignMember>().Items.Keys);
            Assert.Equal(new[] { 8 }, s.GetContainer<IReinforcedDesignMember>()[5].RebarGroups.Keys);
            Assert.Equal(new[] { 1, 2, 3 }, before.GetContainer<IRebarSingle>().Items.Keys.OrderBy(k => k));
            Assert.Same(member, before.GetContainer<IReinforcedDesignMember>()[5]);
            Assert.Equal(2, member.RebarGroups.Count);
            Assert.Equal(new[] { 9, 5 }, a.ChangeLogger.CrucialDifferences.Select(d => d.Id));
        }

        // the cross-section goes from the copy by id; none given leaves the copy as it was
        [Fact]
        public void DeleteCrossSectionRemovesById()
        {
            var before = new ContainerStorageImmutable();
            before.GetContainer<ICrossSection>().Add(new Css(1, "a"), 1);
            before.GetContainer<ICrossSection>().Add(new Css(2, "b"), 2);

            var a = new DeleteCrossSectionAction(new Css(1, "a copy"), before);

            Assert.Equal(new[] { 2 }, a.Storage.CrossSections.Keys);
            Assert.Equal(2, before.CrossSections.Count);
            Assert.Equal(2, new DeleteCrossSectionAction(null, before).Storage.CrossSections.Count);
        }
    }
}
