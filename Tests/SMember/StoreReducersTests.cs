using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using CI.ProjectData;
using GALVENO.StructModel.Structure;
using MemberStoreReducers;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using Xunit;

namespace Tests.SMember
{
    // the store applies an action to a fresh copy of its storage with one change logger
    public class StoreReducersTests
    {
        private sealed class Data : IMemberData
        {
            public Guid ContainerID => Guid.Empty;
            public int Id { get; set; }
            public string Name { get; set; }
            public MemberType MemberType => default;
            public object ExposureClasses => null;
            public void Modify() { }
            public void NotifyAllChanges() { }
        }

        private sealed class Support : IStructurePointSupportNode
        {
            public int Id { get; set; }
            public IPoint3D Node => null;
            public string Label { get; set; }
        }

        private sealed class Connected : IConnectedMember
        {
            public int Id { get; set; }
            public IDesignMember DesignMember => null;
            public string Label { get; set; }
            public bool IsBearingMember { get; private set; }
            public void SetIsBearingMember(bool isBearing) => IsBearingMember = isBearing;
            public bool IsMemberContinous { get; private set; }
            public void SetIsMemberContinous(bool isContinuous) => IsMemberContinous = isContinuous;
        }

        // add stores the item under its id, update replaces it; each logs a copy of the item
        // under its id, the copy taken apart from the stored item
        [Fact]
        public void MemberDataAddThenUpdate()
        {
            var before = new ContainerStorageImmutable();
            var storage = new ContainerStorageImmutable(before);
            var log = new ChangeLogger();
            Data a = new() { Id = 3, Name = "a" }, b = new() { Id = 3, Name = "b" };

            MemberDataReducer.Instance.Apply(new AddMemberDataAction(a), storage, log);
            Assert.Same(a, storage.GetContainer<IMemberData>()[3]);
            MemberDataReducer.Instance.Apply(new UpdateMemberDataAction(b), storage, log);

            Assert.Same(b, storage.GetContainer<IMemberData>().Single());
            Assert.Equal(0, before.GetContainer<IMemberData>().Count);
            var diffs = log.CrucialDifferences;
            Assert.Equal(new[] { 3, 3 }, diffs.Select(d => d.Id));
            Assert.NotSame(a, diffs[0].Value);
            Assert.Equal(new[] { "a", "b" }, diffs.Select(d => ((Data)d.Value).Name));
        }

        // the log, read after the action, tells what changed from the support stored before it
        [Fact]
        public void PointSupportUpdateLogsChangeFromStoredNode()
        {
            var before = new ContainerStorageImmutable();
            before.GetContainer<IStructurePointSupportNode>().Add(new Support { Id = 1, Label = "old" }, 1);
            var storage = new ContainerStorageImmutable(before);
            var log = new ChangeLogger();
            var changed = new Support { Id = 1, Label = "new" };

            PointSupportReducer.Instance.Apply(new UpdatePointSupportsNodeAction(new[] { changed }), storage, log);

            Assert.Same(changed, storage.GetContainer<IStructurePointSupportNode>()[1]);
            Assert.Equal("old", ((Support)before.GetContainer<IStructurePointSupportNode>()[1]).Label);
            var diff = Assert.Single(log.CrucialDifferences);
            Assert.Equal("Label", diff.Description);
            Assert.Same(changed, diff.Value);
        }

        // each connected member is put in place by its key; its change is told against the
        // members before the action (only the changed property is named)
        [Fact]
        public void ConnectedMembersUpdateLogsChangeFromPreviousMembers()
        {
            var before = new ContainerStorageImmutable();
            before.GetContainer<IConnectedMember>().Add(new Connected { Id = 1, Label = "a" }, 1);
            before.GetContainer<IConnectedMember>().Add(new Connected { Id = 2, Label = "b" }, 2);
            var storage = new ContainerStorageImmutable(before);
            var log = new ChangeLogger();
            var targets = new Dictionary<int, IConnectedMember> { [1] = new Connected { Id = 1, Label = "A" }, [2] = new Connected { Id = 2, Label = "b" } };

            new ConnectedMemberReducer().Apply(new UpdateConnectedMembersAction(targets), storage, log);

            Assert.Same(targets[1], storage.ConnectedMembers[1]);
            Assert.Same(targets[2], storage.ConnectedMembers[2]);
            Assert.Equal(new[] { "Label", "" }, log.CrucialDifferences.Select(d => d.Description));
        }
    }

    public class AddPointLoadOnLine : PointLoadOnLineAction
    {
        public AddPointLoadOnLine() : base(1) { }
    }

    public class ActionNameTests
    {
        // a point load action shows its declaring type and its own name; a top-level one has
        // no declaring type and shows Unknown
        [Fact]
        public void PointLoadActionShowsUnknownDotName()
        {
            Assert.Equal("Unknown.AddPointLoadOnLine", new AddPointLoadOnLine().ToString());
        }
    }
}
