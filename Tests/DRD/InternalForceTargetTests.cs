using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using CI.Common;
using CI.Geometry2D;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Commands;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesignDRModel2DClearSript;
using Xunit;

namespace Tests.DRD
{
    // which stored internal force a member part takes: the one on a part before it (kept as
    // given, Basic) else the first on a part after it (Opposite); a trimmed member begin takes
    // only later ones, a trimmed member end only earlier ones, each with a fallback
    public class InternalForceTargetTests
    {
        private sealed class MemberParam : IMember1DParam
        {
            public TrimMemberType TrimMemberType { get; set; }
            public double Length { get; set; }
            public IPolyLine2D Member2D2 => null;
            public Vector Direction => new Vector(1, 0);
            public double RotationAngle => 0;
            public string CrossSectionLib1 => null;
            public string CrossSectionLib2 => null;
            public TrimMemberType GetTrimType() => TrimMemberType;
            public double GetLength() => Length;
            public int OrgMemberID => 0;
            public bool IsOrgMemberID() => false;
            public bool IsReferenceLine() => false;
            public string GetSelectedCommonRefLine() => null;
        }

        private sealed class Model : IDRModel2D
        {
            public IList<IDRCalcCase> Cases { get; } = new List<IDRCalcCase>();
            public DRMember2D Member { get; } = new DRMember2D();
            public DRMember2D Model2D => Member;
            public IDRModel3D Model3D => null;
            public DRModel2DSettings Settings => null;
            public DRModel2DConnectivity Connectivity => null;
            public IList<SolverData> Points { get; } = new List<SolverData>();
            public IList<PhysicalParameter> PhysicalParameters { get; } = new List<PhysicalParameter>();
            public IList<PhysicalParameter> GetPhysicalParameters() => PhysicalParameters;
            public object Factory { get; } = new ModelFactory();
            public object ModelFactory => Factory;
            public object Create => Factory;
            public DRModelNonConformities Checking { get; } = new DRModelNonConformities();
            public DRModelNonConformities Issues => Checking;
            public object GetModelRelation(TendonEnd2D end) => null;
            public GALVENO.Services.Setup.ICalculationSetup GetCalculationSetup() => null;
        }

        // makes the lines and line loads; every other item is outside these cases
        private sealed class ModelFactory : IDRModelFactory2D
        {
            public readonly List<LoadImpulse2D> Loads = new List<LoadImpulse2D>();
            public SolverData CreateLine(IScriptExecutionContext context) => new Line2D();
            public LoadImpulse2D CreateLineLoad(IScriptExecutionContext context, IDRCalcCase2D calcCase, Model2DGroup group)
            {
                var load = new LineLoadImpulse2D();
                Loads.Add(load);
                return load;
            }
            public Model2DGroup NewModel2DGroup(IScriptExecutionContext context, object owner) => throw new System.NotSupportedException();
            public Model2DGroup Create2DModel(IScriptExecutionContext context, object owner) => throw new System.NotSupportedException();
            public SolverData CreatePoint(IScriptExecutionContext context) => throw new System.NotSupportedException();
            public SolverData CreatePoint2D(IScriptExecutionContext context) => throw new System.NotSupportedException();
            public SolverData CreateSegmentLine2D(IScriptExecutionContext context) => throw new System.NotSupportedException();
            public ModelBase ModelElement(IScriptExecutionContext context) => throw new System.NotSupportedException();
            public ModelBase ModelElement(IScriptExecutionContext context, IDRCalcCase2D calcCase, Model2DGroup group) => throw new System.NotSupportedException();
            public LoadImpulse2D CreatePointLoadImpulse(IScriptExecutionContext context, IDRCalcCase2D calcCase, Model2DGroup group) => throw new System.NotSupportedException();
            public LoadImpulse2D CreatePointLoadImpulseToLine(IScriptExecutionContext context, IDRCalcCase2D calcCase, Model2DGroup group) => throw new System.NotSupportedException();
            public ModelBase CreateHangingReference(IScriptExecutionContext context, Model2DGroup group) => throw new System.NotSupportedException();
            public Reinforcement2D CreateReinforcement2D(IScriptExecutionContext context, Model2DGroup group) => throw new System.NotSupportedException();
            public FixingDevicePoint2D NewFixingDevice(IScriptExecutionContext context, Model2DGroup group) => throw new System.NotSupportedException();
            public Support NewSupport(IScriptExecutionContext context, Model2DGroup group) => throw new System.NotSupportedException();
            public ModelBase CreateReinforcement2DLink3(IScriptExecutionContext context) => throw new System.NotSupportedException();
            public T DoModelMethodIfIs<T>(IScriptExecutionContext context, ModelBase owner) where T : ModelBase => throw new System.NotSupportedException();
        }

        private sealed class Context : IScriptExecutionContext
        {
            public DRModelNonConformities CollectedIssues { get; } = new DRModelNonConformities();
            public int Index => 0;
            public int ReinoperationId => 0;
        }

        private sealed class ForceParam : IInternalForceParam
        {
            public string Name => "N";
            public ForcesMap ForcesMap { get; } = new ForcesMap();
            public IList<MemberInternalForce> MemberInternalForces { get; } = new List<MemberInternalForce>();
            public IList<MemberInternalForce> InternalForces => MemberInternalForces;
            public bool IsStrictEquilibrium => false;
            public int NodeId => 0;
        }

        private static PolyLine2D Polyline(params Point[] points)
        {
            var polyline = new PolyLine2D { StartPoint = points[0] };
            for (int i = 1; i < points.Length; i++)
                polyline.Segments.Add(new LineSegment2D(points[i]));
            return polyline;
        }

        // member parts A..D (ids 1..4); the target is on C, 5 along it
        private static readonly Model2DGroup A = new Model2DGroup { Id = 1 }, B = new Model2DGroup { Id = 2 },
            C = new Model2DGroup { Id = 3 }, D = new Model2DGroup { Id = 4 };

        private static MemberInternalForce F(int id, double length) =>
            new MemberInternalForce { ID = id, MemberLength = length, MemberInternalForcesPos = InternalForcesPosType.Left };

        private static (bool, OrientationType, GroupSelector) Resolve(List<Model2DGroup> member, params MemberInternalForce[] forces)
        {
            var target = new GroupSelector { NewGroup = C, MemberLength = 5, MemberInternalForcesPos = InternalForcesPosType.Left };
            var map = new ForcesMap();
            map.AddRange(forces);
            var args = new object[] { target, member, map, null, null };
            MethodInfo method = typeof(CreateInternalForceCommand).GetMethod("TryResolveForceTarget", BindingFlags.NonPublic | BindingFlags.Static);
            bool found = (bool)method.Invoke(null, args);
            return (found, (OrientationType)args[3], (GroupSelector)args[4]);
        }

        // map order A, D, B: the last earlier one (B) wins over A and over the later D; only D
        // gives D reversed; on C itself only a force of the same length counts; none on the
        // member's parts gives nothing
        [Fact]
        public void EarlierForceWinsElseLaterOneReversed()
        {
            var member = new List<Model2DGroup> { A, B, C, D };

            var (found, orientation, force) = Resolve(member, F(1, 1), F(4, 2), F(2, 3));
            Assert.True(found);
            Assert.Equal(OrientationType.Basic, orientation);
            Assert.Same(B, force.NewGroup);
            Assert.Equal(3, force.MemberLength);

            (found, orientation, force) = Resolve(member, F(4, 2), F(99, 1));
            Assert.True(found);
            Assert.Equal(OrientationType.Opposite, orientation);
            Assert.Same(D, force.NewGroup);

            (found, _, force) = Resolve(member, F(3, 5));
            Assert.True(found);
            Assert.Same(C, force.NewGroup);

            Assert.False(Resolve(member, F(3, 6)).Item1);
            Assert.False(Resolve(member, F(99, 1)).Item1);
        }

        // begin of the member trimmed (on its first part): an earlier force is passed over for a
        // later one, Opposite; with none later the last part over its length (8) at the centre.
        // End trimmed (on its last part): with none earlier, the first part at 0, Basic
        [Fact]
        public void TrimmedEndsTakeForcesFromTheUntrimmedSide()
        {
            var a = new Model2DGroup { Id = 1 };
            a.AddAttribute(new MemberParam { TrimMemberType = TrimMemberType.Begin });
            var d = new Model2DGroup { Id = 4 };
            d.AddAttribute(new Member1DAttribute { Member1DParam = new MemberParam { Length = 8 } });
            var member = new List<Model2DGroup> { a, B, C, d };

            var (found, orientation, force) = Resolve(member, F(2, 3), F(4, 2));
            Assert.True(found);
            Assert.Equal(OrientationType.Opposite, orientation);
            Assert.Same(d, force.NewGroup);

            (found, orientation, force) = Resolve(member, F(2, 3));
            Assert.True(found);
            Assert.Equal(OrientationType.Opposite, orientation);
            Assert.Same(d, force.NewGroup);
            Assert.Equal(8, force.MemberLength);
            Assert.Equal(InternalForcesPosType.Center, force.MemberInternalForcesPos);

            var end = new Model2DGroup { Id = 4 };
            end.AddAttribute(new MemberParam { TrimMemberType = TrimMemberType.End });
            member = new List<Model2DGroup> { A, B, C, end };
            (found, orientation, force) = Resolve(member, F(4, 2));
            Assert.True(found);
            Assert.Equal(OrientationType.Basic, orientation);
            Assert.Same(A, force.NewGroup);
            Assert.Equal(0, force.MemberLength);
            Assert.Equal(InternalForcesPosType.Center, force.MemberInternalForcesPos);
        }

        // a section along X from (0,0) to (10,0) under a wall from y 2 to 3: the force goes
        // to the wall's lower edge, and the model's line already lying on that edge takes it
        [Fact]
        public void SectionForceGoesOnTheLineOfTheWallEdge()
        {
            var model = new Model();
            model.Member.Parts.Add(new Wall2D { Region = new Region2D(Polyline(new Point(0, 2), new Point(10, 2), new Point(10, 3), new Point(0, 3), new Point(0, 2))) });
            var edgeLine = new Line2D { Geometry = Polyline(new Point(0, 2), new Point(10, 2)) };
            model.Member.Segments.Add(edgeLine);
            model.Member.Segments.Add(new Line2D { Geometry = Polyline(new Point(0, 0), new Point(10, 0)) });

            MethodInfo method = typeof(CreateInternalForceCommand).GetMethod("AddInternalForceLoads", BindingFlags.NonPublic | BindingFlags.Static);
            method.Invoke(null, new object[] { new Context(), new ForceParam(), model, null, new InternalForce(5, 0, 0, 0, 0, 0), Polyline(new Point(0, 0), new Point(10, 0)), 0.0, 10.0, null });

            var load = (LineLoadImpulse2D)((ModelFactory)model.Factory).Loads.Single();
            Assert.Same(edgeLine, load.Line);
        }
    }
}
