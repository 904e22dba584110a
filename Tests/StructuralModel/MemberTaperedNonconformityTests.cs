using System;
using System.Collections.Generic;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Structure;
using StructuralModelTools.NonConformity.MemberTapered;
using Xunit;

namespace Tests.StructuralModel
{
    public class MemberTaperedNonconformityTests
    {
        private sealed class DesignMember : IDesignMember
        {
            public Guid ContainerID => Guid.Empty;
            public int Id { get; set; }
            public string Name { get; set; }
            public void Modify() { }
            public void NotifyAllChanges() { }
            public IList<IModelItem> Members => new List<IModelItem>();
            public IEnumerable<IModelItem> SubItems => new List<IModelItem>();
            public IEnumerable<IModelItem> GetMembers() => Members;
            public IList<IModelItem> Elements => new List<IModelItem>();
            public IList<IModelItem> CurveMemberIds() => new List<IModelItem>();
            public void GetRelativePosInSegment(double relativePosition, ref IMember1D memberBefore, ref double relativePositionBefore,
                ref int segmentIndexBefore, ref IMember1D memberAfter, ref double relativePositionAfter, ref int segmentIndexAfter) { }
            public override string ToString() => "DM7";
        }

        // a tapered-member issue is an error naming the member; spans are counted from 1 in the
        // details (index 2 is "span 3") and a negative index names no span
        [Fact]
        public void IssueNamesMemberAndSpanCountedFromOne()
        {
            var member = new DesignMember();
            var material = new IncompatibleSpanMaterialNonconformity(member, 2);
            Assert.Equal("Member DM7 is not supported", material.Description);
            Assert.Equal(NonConformitySeverity.Error, material.Severity);
            Assert.Equal("Material of span 3 is not compatible with other spans", material.Details);

            var css = new IncompatibleCssAtSpanInterfaceNonconformity(member, 0, -1);
            Assert.Equal("Cross-sections of span 1 and N/A not compatible", css.Details);
            Assert.Equal(NonConformitySeverity.Error, css.Severity);
        }

        // overlapping spans are the one tapered issue that only warns
        [Fact]
        public void SpanOverlapIsOnlyAWarning()
        {
            var overlap = new SpanOverlapNonconformity(new DesignMember(), 0, 1);
            Assert.Equal(NonConformitySeverity.Warning, overlap.Severity);
            Assert.Equal("Span span 1 and span 2 geometry overlaps", overlap.Details);
        }
    }
}
