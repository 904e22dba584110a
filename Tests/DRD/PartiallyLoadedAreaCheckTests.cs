using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using CI.Geometry2D;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesign.Nonconformity.Issues;
using SyneLin.DRDesignDRModel2DClearSript;
using Xunit;

namespace Tests.DRD
{
    // the model check of partially loaded areas (under supports, loads and tendon anchorages)
    public class PartiallyLoadedAreaCheckTests
    {
        private sealed class Model : IDRModel2D
        {
            public IList<IDRCalcCase> Cases { get; } = new List<IDRCalcCase>();
            public DRMember2D Member => null;
            public DRMember2D Model2D => null;
            public IDRModel3D Model3D => null;
            public DRModel2DSettings Settings => null;
            public DRModel2DConnectivity Connectivity { get; } = new DRModel2DConnectivity();
            public IList<SolverData> Points { get; } = new List<SolverData>();
            public IList<PhysicalParameter> PhysicalParameters { get; } = new List<PhysicalParameter>();
            public IList<PhysicalParameter> GetPhysicalParameters() => PhysicalParameters;
            public object Factory => null;
            public object ModelFactory => null;
            public object Create => null;
            public DRModelNonConformities Checking { get; } = new DRModelNonConformities();
            public DRModelNonConformities Issues => Checking;
            public object GetModelRelation(TendonEnd2D end) => null;
            public GALVENO.Services.Setup.ICalculationSetup GetCalculationSetup() => null;
        }

        private sealed class Context : IScriptExecutionContext
        {
            public DRModelNonConformities CollectedIssues { get; } = new DRModelNonConformities();
            public int Index => 0;
            public int ReinoperationId => 0;
        }

        private static Polygon2D Square() => new Polygon2D { new Point(0, 0), new Point(1, 0), new Point(1, 1), new Point(0, 1) };

        private static T With<T>(T item, int id, double? k) where T : ModelBase
        {
            item.Id = id;
            if (k.HasValue)
                item.AddAttribute(new PartiallyLoadedArea3D { K = k.Value, Width = 0.2 });
            return item;
        }

        private static bool Validate(Context context, Model model)
        {
            MethodInfo method = typeof(DRModel3DHelper).GetMethod("ValidateModelIssues", BindingFlags.NonPublic | BindingFlags.Static);
            return (bool)method.Invoke(null, new object[] { context, model });
        }

        // a support or load without an outline is "not created"; a factor K of 0 is a size
        // difference, of the support kind for supports, of the load kind for loads; K 0.5 or no
        // attribute pass; a second run adds nothing
        [Fact]
        public void OutlineMissingOrZeroFactorIsReportedOncePerElement()
        {
            var model = new Model();
            var noOutline = With(new DistributedPointSupport2D(), 10, 0);
            var zeroSupport = With(new DistributedPointSupport2D { SupportPolygon = Square() }, 11, 0);
            var fine = With(new DistributedPointSupport2D { SupportPolygon = Square() }, 12, 0.5);
            var bare = With(new DistributedPointSupport2D { SupportPolygon = Square() }, 13, null);
            model.Connectivity.Supports.Add(noOutline);
            model.Connectivity.Supports.Add(zeroSupport);
            model.Connectivity.Supports.Add(fine);
            model.Connectivity.Supports.Add(bare);
            var zeroLoad = With(new PartiallyLoadedArea2D { Contour = Square() }, 20, 0);
            model.Connectivity.Members.Add(zeroLoad);

            var context = new Context();
            Assert.True(Validate(context, model));
            Assert.True(Validate(context, model));

            var issues = context.CollectedIssues;
            Assert.Equal(new ModelBase[] { noOutline }, issues.GetAttachedModelElements(nameof(IssuePartiallyLoadedAreaNotCreated)));
            Assert.Equal(new ModelBase[] { zeroSupport }, issues.GetAttachedModelElements(nameof(IssuePartiallyLoadedAreaSizeDifferenceSupport)));
            Assert.Equal(new ModelBase[] { zeroLoad }, issues.GetAttachedModelElements(nameof(IssuePartiallyLoadedAreaSizeDifferenceLoad)));
        }
    }
}
