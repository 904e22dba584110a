using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Plates;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Xunit;

namespace Tests.Report
{
    public class PlateCostEstimatorTests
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
            public int Id => 1;
            public string Name => "S355";
            public double E => 210e9;
            public double Poisson => 0.3;
            public void Modify() { }
        }

        internal sealed class Plate : IPlate
        {
            public double Thickness { get; set; }
            public IMaterial Material { get; set; } = new Steel();
            public IList<IWeld> MyWelds { get; } = new List<IWeld>();
            public int Id { get; set; }
            public string Name { get; set; }
            public int UniqueId { get; set; }
            public int OperationId { get; set; }
            public int OperationSubId { get; set; }
            public object Parameters { get; set; }
            public bool IsValidForAnalysis { get; set; }
            public ICompoundConnectionPart Assembly { get; set; }
            public IRegion3D Geometry { get; set; }
            public IRegion3D OriginalGeometry { get; set; }
            public IRegion3D Region { get; set; }
            public Plane3D Plane { get; set; }
            public IMatrix44 LCS { get; set; }
            public ConnectionPartType PartType { get; set; }
            public PlateType PlateType { get; set; }
            public bool IsCopy { get; set; }
            public int SubIndex { get; set; }
            public IRegion3D OriginalRegion { get; set; }
            public PlateSurface CenterPlane { get; set; }
            public PlateSurface UpperPlane { get; set; }
            public PlateSurface LowerPlane { get; set; }
            public BoundingBox3D GetBoundingBox() => null;
            public IList<IPlate> RelatedPlates { get; set; }
            public void ResetGeometry(IRegion3D pltGeometry = null) { }
            public void SetModifiedGeometry(IRegion3D modifiedGeometry) { }
            public SyneLin.Connections.Data.PlateEditor.PlateEditorSource GetPlateEditorSource() => null;
            public void AdaptPlateGeometry(IScriptExecutionContext context, IConnectionModel model, IRegion2D newGeometry, IDictionary<int, int> edgeConversionTable, IList<int> supportedEdges) { }
            public int PartTypeSequenceNum { get; set; }
            public string OriginalModelId { get; set; }
        }

        private sealed class Prices : IUnitCostService
        {
            public double GetButtWeldUnitCost(IWeld weld) => 0;
            public double GetConnectorUnitCost(IConnector connector) => 0;
            public double GetFilletWeldUnitCost(IWeld weld) => 0;
            public double GetSteelUnitCost(IPlate plate) => 2.0;
        }

        private sealed class Log : ICostEstimationLogger
        {
            public readonly List<(int, CostEstimationPart, CostEstimationErrorType)> Errors = new List<(int, CostEstimationPart, CostEstimationErrorType)>();
            public void AppendError(int elementId, string elementName, CostEstimationPart part, CostEstimationErrorType errorType) => Errors.Add((elementId, part, errorType));
            public string GetErrorLog() => null;
        }

        // a plate a by b standing in the global XZ plane, its LCS lying in that plane
        internal static Plate Of(int id, double a, double b, double t)
        {
            var p = new[] { new Point3D(0.1, 0, 0.5), new Point3D(0.1 + a, 0, 0.5), new Point3D(0.1 + a, 0, 0.5 + b), new Point3D(0.1, 0, 0.5 + b) };
            var outline = new PolyLine3D(p.Select((s, i) => (ISegment3D)new LineSegment3D(s, p[(i + 1) % 4])));
            var lcs = new Matrix44(new Point3D(0, 0, 0), new Vector3D(1, 0, 0), new Vector3D(0, 0, 1));
            return new Plate { UniqueId = id, Thickness = t, Geometry = new Region3D(outline), LCS = lcs };
        }

        // a plate is priced by its steel weight: outline area * thickness * 7850 kg/m3
        [Fact]
        public void PlateIsPricedByItsOutlineWeight()
        {
            var log = new Log();

            var item = (CostEstimationItemSteel)new PlateCostEstimator(Of(3, 0.2, 0.3, 0.010), new Prices(), new ElementWeightService(), log).GetResults();

            // 0.2 * 0.3 * 0.010 * 7850 = 4.71 kg, at 2 a kg
            Assert.Equal(4.71, item.TotalWeight, 9);
            Assert.Equal(9.42, item.Cost, 9);
            Assert.Equal("S355", item.Name);
            Assert.Empty(log.Errors);
        }

        // a plate of no area weighs nothing, costs nothing and is logged as a geometry fault
        [Fact]
        public void WeightlessPlateIsLogged()
        {
            var log = new Log();

            var item = (CostEstimationItemSteel)new PlateCostEstimator(Of(4, 0.2, 0.0, 0.010), new Prices(), new ElementWeightService(), log).GetResults();

            Assert.Equal(0.0, item.Cost);
            Assert.Contains((4, CostEstimationPart.Plate, CostEstimationErrorType.Geometry), log.Errors);
        }
    }
}
