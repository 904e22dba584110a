using CI.Geometry3D;
using Singletons;
using SyneLin.DRDesign;
using Xunit;

namespace Tests.DRD
{
    public class LongReinfEndAssignerTests
    {
        // a bar of the model along its framing line; the build has no model bar class of its own
        private sealed class Bar : ModelBase, IBar3D
        {
            private readonly IPolyLine3D line;
            public Bar(IPolyLine3D line) { this.line = line; }
            public IPolyLine3D GetFramingLine() => line;
            public LongReinfEndType StartType { get; private set; }
            public LongReinfEndType EndType { get; private set; }
            public LongReinfEndType StartAnchorageType => StartType;
            public LongReinfEndType EndAnchorageType => EndType;
            public void ChangeExtreamStart(LongReinfEndType endType) => StartType = endType;
            public void ChangeExtreamEnd(LongReinfEndType endType) => EndType = endType;
        }

        private static Bar BarFrom0To10() =>
            new Bar(new PolyLine3D(new ISegment3D[] { new LineSegment3D(new Point3D(0, 0, 0), new Point3D(10, 0, 0)) }));

        private static (LongReinfEndType, LongReinfEndType) Apply(Point3D beg, Point3D end, bool startCont = false, bool endCont = false, bool lastScaled = false)
        {
            var assigner = new LongReinfEndAssigner(LongReinfEndType.PerfectBond, LongReinfEndType.HookBend180Degree,
                LongReinfEndType.ContinuousBarAnchored, LongReinfEndType.Free, beg, end);
            var bar = BarFrom0To10();
            assigner.ApplyEnds(bar, startCont, endCont, lastScaled);
            return (bar.StartType, bar.EndType);
        }

        // segment 2..10 on a bar 0..10: its start is 2 m off the bar start, so the start takes the
        // update type, the end (on the bar end) its own type; after a scaled bar both keep their own
        [Fact]
        public void EndsTakeUpdateTypesWhereTheSegmentStopsShortOfTheBar()
        {
            Assert.Equal((LongReinfEndType.ContinuousBarAnchored, LongReinfEndType.HookBend180Degree),
                Apply(new Point3D(2, 0, 0), new Point3D(10, 0, 0)));
            Assert.Equal((LongReinfEndType.PerfectBond, LongReinfEndType.HookBend180Degree),
                Apply(new Point3D(2, 0, 0), new Point3D(10, 0, 0), lastScaled: true));
        }

        // a segment running against the bar (10 -> 0) puts its end types on the bar's start and
        // vice versa; continuity over a support overrides either end
        [Fact]
        public void ReversedSegmentSwapsEndsAndContinuityOverrides()
        {
            Assert.Equal((LongReinfEndType.HookBend180Degree, LongReinfEndType.PerfectBond),
                Apply(new Point3D(10, 0, 0), new Point3D(0, 0, 0)));
            Assert.Equal((LongReinfEndType.ContinuousBar, LongReinfEndType.HookBend180Degree),
                Apply(new Point3D(0, 0, 0), new Point3D(10, 0, 0), startCont: true));
            Assert.Equal((LongReinfEndType.PerfectBond, LongReinfEndType.ContinuousBar),
                Apply(new Point3D(0, 0, 0), new Point3D(10, 0, 0), endCont: true));
        }
    }
}
