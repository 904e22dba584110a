using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using PrideZa.Store.Actions;
using PrideZa.Store.Services;
using SyneLin;
using Xunit;

namespace Tests.DataModel
{
    public class StorageActionsTests
    {
        private sealed class Service : IStructuralModelService, IConnProjectCreator
        {
            public readonly List<ContainerStorageImmutable> Seen = new(), Made = new(), Projects = new();

            private ContainerStorageImmutable Next(ContainerStorageImmutable s)
            {
                Seen.Add(s);
                Made.Add(new ContainerStorageImmutable());
                return Made[Made.Count - 1];
            }

            public ContainerStorageImmutable AddResultClassToConnectionPoint(ContainerStorageImmutable s, IConnectionPoint c, IResultClass r) => throw new NotSupportedException();
            public ContainerStorageImmutable RemoveResultClassFromConnectionPoint(ContainerStorageImmutable s, IConnectionPoint c, IResultClass r) => throw new NotSupportedException();
            public ContainerStorageImmutable SetResultClassToConcreteWall(ContainerStorageImmutable s, IConcreteWall w, IResultClass r) => Next(s);
            public (IConnectionPoint connectionPoint, ContainerStorageImmutable storage) CreateConnectionPoint(ContainerStorageImmutable s, IPoint3D n, List<IModelItem> i, IIdeaProject p) => (null, Next(s));

            public Task CreateIdeaConInConnectionPointAsync(IIdeaProject p, ContainerStorageImmutable s, IConnectionPoint c, bool f)
            {
                Projects.Add(s);
                return Task.CompletedTask;
            }
        }

        // points are made one after another, each on the storage the previous one left; each
        // design project is made on the storage that holds its point; the action keeps the last
        [Fact]
        public async Task ConnectionPointsChainStorages()
        {
            var svc = new Service();
            var start = new ContainerStorageImmutable();

            var a = await CreateConnectionPointAction.CreateAsync(svc, svc, start, new List<(IPoint3D, List<IModelItem>)> { (null, null), (null, null) }, null);

            Assert.Equal(new[] { start, svc.Made[0] }, svc.Seen);
            Assert.Equal(svc.Made, svc.Projects);
            Assert.Same(svc.Made[1], a.Storage);
            Assert.Equal(2, a.NewConnectionPoints.Count);
        }

        // walls get the result class one by one on the previous result; no walls keep the storage
        [Fact]
        public void ResultClassOnWallsChainsStorages()
        {
            var svc = new Service();
            var start = new ContainerStorageImmutable();

            Assert.Same(start, new SetResultClassToConcreteWallAction(svc, start, new IConcreteWall[0], null).Storage);
            var a = new SetResultClassToConcreteWallAction(svc, start, new IConcreteWall[2], null);
            Assert.Equal(new[] { start, svc.Made[0] }, svc.Seen);
            Assert.Same(svc.Made[1], a.Storage);
        }
    }
}
