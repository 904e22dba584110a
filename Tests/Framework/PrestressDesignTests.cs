using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using Xunit;

namespace Tests.Framework
{
    public class PrestressDesignTests
    {
        private class LoadCase : ElementBase, ILoadCase
        {
            public LoadCaseType LoadType { get; set; }
            public bool IsPermanentRheoligical => false;
            public IList<ILoadOnSurface> LoadsOnSurface => null;
            public IList<ILoadOnLine> LoadsOnLine => null;
            public SyneLin.OpenModel.Loading.LoadCaseSubType SubType => default;
        }

        private class DesignMember : ElementBase, IDesignMember
        {
            public IList<IModelItem> Members => null;
            public IEnumerable<IModelItem> SubItems => null;
            public IEnumerable<IModelItem> GetMembers() => null;
            public IList<IModelItem> Elements => null;
            public IList<IModelItem> CurveMemberIds() => null;
            public void GetRelativePosInSegment(double relativePosition, ref IMember1D memberBefore, ref double relativePositionBefore,
                ref int segmentIndexBefore, ref IMember1D memberAfter, ref double relativePositionAfter, ref int segmentIndexAfter) { }
        }

        // the time axis of the concrete age is kept in seconds: ta 10, tg0 14, tg1 50, tq 100
        // days and tinf 100 years; t0 is the origin and stays 0; a changed age marks the data
        // modified and is carried by a copy
        [Fact]
        public void AgesOfTheTimeAxisAreInSecondsAndT0StaysTheOrigin()
        {
            var age = new AgeOfConcrete();
            Assert.Equal(10 * 86400.0, age[TimeAxisAge.ta]);
            Assert.Equal(14 * 86400.0, age[TimeAxisAge.tg0]);
            Assert.Equal(50 * 86400.0, age[TimeAxisAge.tg1]);
            Assert.Equal(100 * 86400.0, age[TimeAxisAge.tq]);
            Assert.Equal(36500 * 86400.0, age[TimeAxisAge.tinf]);

            var changed = new List<string>();
            age.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            age[TimeAxisAge.t0] = 5.0;
            Assert.Equal(0.0, age[TimeAxisAge.t0]);
            age[TimeAxisAge.tg1] = 28 * 86400.0;
            Assert.True(age.IsModified);
            Assert.Equal(new[] { "Age", "Age" }, changed);

            var copy = (AgeOfConcrete)age.CloneTo();
            Assert.Equal(28 * 86400.0, copy[TimeAxisAge.tg1]);
            copy[TimeAxisAge.tg1] = 1.0;
            Assert.Equal(28 * 86400.0, age[TimeAxisAge.tg1]);
        }

        // reset wraps every load case of the model afresh; union adds only the cases not yet
        // wrapped and keeps the ages the user gave; the cases acting at an age are listed by it
        [Fact]
        public void UnionKeepsAssignedAgesAndResetDropsThem()
        {
            var storage = new ContainerStorageImmutable();
            IContainer<ILoadCase> cases = storage.GetContainer<ILoadCase>();
            var dead = new LoadCase { Id = 1, LoadType = LoadCaseType.Permanent };
            var traffic = new LoadCase { Id = 2, LoadType = LoadCaseType.Variable };
            cases.Add(dead, 1);

            var age = new AgeOfConcrete();
            age.ResetLoadCases(cases);
            age.LoadCases[0].Age = TimeAxisAge.tg1;
            cases.Add(traffic, 2);

            age.UnionLoadCases(cases);
            age.UnionLoadCases(cases);
            Assert.Equal(2, age.LoadCases.Count);
            Assert.Same(dead, age.GetLoadCases(TimeAxisAge.tg1).Single().LoadCase);

            age.ResetLoadCases(cases);
            Assert.Equal(2, age.LoadCases.Count);
            Assert.Empty(age.GetLoadCases(TimeAxisAge.tg1));
        }

        // the results of a design member are made on first asking and then kept; clearing the
        // results also empties the tendon lists handed out before
        [Fact]
        public void DesignMemberResultsAreKeptUntilCleared()
        {
            var results = new DesignMembersResult();
            var member = new DesignMember { Id = 4 };
            DesignMemberResult first = results[member];
            Assert.Same(first, results[member]);
            Assert.NotSame(first, results[new DesignMember { Id = 5 }]);

            var tendons = new List<ITendon> { null, null };
            first[7].TendonsInLpt = tendons;

            results.Clear();
            Assert.Empty(tendons);
            Assert.NotSame(first, results[member]);
        }
    }
}
