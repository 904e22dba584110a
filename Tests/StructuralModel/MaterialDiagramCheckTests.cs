using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using CI.Geometry2D;
using StructuralModelTools.Creator;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using Xunit;

namespace Tests.StructuralModel
{
    // the material curve checks of the open model import: every fault is only a warning (the
    // checks always pass), stress-strain diagrams run from the origin with rising strain, the
    // thermal curves hold temperatures of 273..2000
    public class MaterialDiagramCheckTests
    {
        private sealed class TempCurve : Polygon2D, ITemperatureCurve2D
        {
            public TempCurve(double temperature, params Point[] points) : base(points) { Temperature = temperature; }
            public double Temperature { get; }
        }

        private static readonly MatSteelEc2 Steel = new MatSteelEc2 { Name = "S355" };

        private static object Call(string name, params object[] args)
        {
            MethodInfo method = typeof(ObjectsFactory).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance);
            return method.Invoke(new ObjectsFactory(), args);
        }

        private static List<OpenMessage> Diagram(IPolygon2D diagram, OpenMessage outer = null)
        {
            var messages = new OpenMessages();
            Assert.True((bool)Call("CheckMaterialDiagram", diagram, Steel, messages, "Diagram", outer));
            return messages.Messages;
        }

        private static Polygon2D P(params double[] xy)
        {
            var polygon = new Polygon2D();
            for (int i = 0; i < xy.Length; i += 2)
                polygon.Add(new Point(xy[i], xy[i + 1]));
            return polygon;
        }

        private static MessageNumber[] Ids(IEnumerable<OpenMessage> messages) => messages.Select(m => m.Id).ToArray();

        // a curve from the origin with rising strain and stress within [-1e9, 1e9] (Pa) passes quietly;
        // one that misses the origin is not linear; a missing curve or a single point is not defined;
        // strain steps below 1e-8 warn on strain (5e-9), a zero step also on the slope; strain
        // beyond 1e9 warns on "X", stress beyond 1e9 on "Y"; over 100 points warns on the scale;
        // with an outer message each warning is nested in a copy of it
        [Fact]
        public void DiagramRules()
        {
            Assert.Empty(Diagram(P(0, 0, 0.002, 0.5, 0.01, 0.6)));
            Assert.Empty(Diagram(P(0, 0, 0.002, 4.2e8, 0.02, 4.5e8)));

            var offset = Diagram(P(0.001, 0.1, 0.002, 0.5));
            Assert.Equal(new[] { MessageNumber.GR_WrnMaterialCurveNotLinear }, Ids(offset));
            Assert.Equal("Diagram", offset[0].PropertyName);

            Assert.Equal(new[] { MessageNumber.GR_WrnMaterialCurveNotDefined }, Ids(Diagram(null)));
            Assert.Equal(new[] { MessageNumber.GR_WrnMaterialCurveNotDefined }, Ids(Diagram(P(0, 0))));

            Assert.Equal(new[] { MessageNumber.GR_WrnMaterialCurveNotPositiveStrain }, Ids(Diagram(P(0, 0, 5e-9, 0.5))));
            Assert.Equal(new[] { MessageNumber.GR_WrnMaterialCurveNotPositiveStrain, MessageNumber.GR_WrnMaterialCurveNotPositiveStress },
                Ids(Diagram(P(0, 0, 0, 0.5))));

            var x = Diagram(P(0, 0, 2e9, 0.5));
            Assert.Equal(new[] { MessageNumber.GR_WrnMaterialCurveValue }, Ids(x));
            Assert.Equal("X", x[0].Value);
            var y = Diagram(P(0, 0, 0.01, 1.5e9));
            Assert.Equal(new[] { MessageNumber.GR_WrnMaterialCurveValue }, Ids(y));
            Assert.Equal("Y", y[0].Value);

            var many = new Polygon2D(Enumerable.Range(0, 101).Select(i => new Point(i * 0.001, i * 0.005)));
            Assert.Equal(new[] { MessageNumber.GR_WrnMaterialDiagramScale }, Ids(Diagram(many)));

            var outer = new OpenMessage(MessageNumber.GR_WrnMaterialCurveValue, Steel, "Diagram", "[293]");
            var nested = Diagram(P(0.001, 0.1, 0.002, 0.5), outer);
            Assert.Single(nested);
            Assert.Equal(MessageNumber.GR_WrnMaterialCurveValue, nested[0].Id);
            Assert.Equal("[293]", nested[0].Value);
            Assert.Equal(MessageNumber.GR_WrnMaterialCurveNotLinear, ((OpenMessage)nested[0].Item).Id);
        }

        // a thermal curve (X within the limits, Item1 upper and Item2 lower; Y a temperature):
        // X falling back warns on strain, Y falling warns only when asked (beyond the tolerance),
        // X out of the limits warns with the description, Y out of 273..2000 on the range
        [Fact]
        public void ThermalCurveRules()
        {
            List<OpenMessage> Curve(Polygon2D curve, bool notDecreasing)
            {
                var messages = new OpenMessages();
                Assert.True((bool)Call("CheckMaterialThermalCurvature", curve, Steel, messages, "Curve",
                    Tuple.Create(1200.0, 20.0), 1e-6, notDecreasing, "conductivity"));
                return messages.Messages;
            }

            Assert.Empty(Curve(P(20, 300, 600, 900, 1200, 1500), true));
            Assert.Equal(new[] { MessageNumber.GR_WrnMaterialCurveNotPositiveStrain }, Ids(Curve(P(20, 300, 600, 900, 500, 1000), false)));
            Assert.Empty(Curve(P(20, 900, 600, 300), false));
            Assert.Equal(new[] { MessageNumber.GR_WrnMatTempNotDecrease }, Ids(Curve(P(20, 900, 600, 300), true)));

            var limits = Curve(P(10, 300, 1300, 900), false);
            Assert.Equal(new[] { MessageNumber.GR_WrnMaterialCurveValue }, Ids(limits));
            Assert.Equal("conductivity", limits[0].Value);
            Assert.Equal(new[] { MessageNumber.GR_WrnMaterialDiagramRange }, Ids(Curve(P(20, 250, 600, 900), false)));
            Assert.Equal(new[] { MessageNumber.GR_WrnMaterialCurveNotDefined }, Ids(Curve(P(20, 300), false)));
        }

        // stress-strain diagrams per temperature: each is checked as a diagram under a message
        // naming its temperature; temperatures must not fall and must lie within 273..2000
        [Fact]
        public void ThermalDiagramsCheckEachCurveAndTheTemperatures()
        {
            List<OpenMessage> Diagrams(params ITemperatureCurve2D[] curves)
            {
                var messages = new OpenMessages();
                Assert.True((bool)Call("CheckMaterialThermalDiagrams", curves, Steel, messages, "Diagrams"));
                return messages.Messages;
            }

            Assert.Empty(Diagrams(new TempCurve(293, new Point(0, 0), new Point(0.002, 0.5)),
                new TempCurve(573, new Point(0, 0), new Point(0.003, 0.4))));

            var offset = Diagrams(new TempCurve(293.5, new Point(0, 0), new Point(0.002, 0.5)),
                new TempCurve(573, new Point(0.001, 0.1), new Point(0.003, 0.4)));
            Assert.Single(offset);
            Assert.Equal("[573]", offset[0].Value);
            Assert.Equal(MessageNumber.GR_WrnMaterialCurveNotLinear, ((OpenMessage)offset[0].Item).Id);

            Assert.Equal(new[] { MessageNumber.GR_WrnMaterialCurveNotPositiveStrain },
                Ids(Diagrams(new TempCurve(573, new Point(0, 0), new Point(0.002, 0.5)), new TempCurve(293, new Point(0, 0), new Point(0.002, 0.5)))));
            Assert.Equal(new[] { MessageNumber.GR_WrnMaterialDiagramRange },
                Ids(Diagrams(new TempCurve(250, new Point(0, 0), new Point(0.002, 0.5)))));
            Assert.Equal(new[] { MessageNumber.GR_WrnMaterialCurveNotDefined }, Ids(Diagrams()));
        }
    }
}
