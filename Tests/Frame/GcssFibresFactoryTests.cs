using System;
using System.Collections.Generic;
using System.Reflection;
using CI.Geometry2D;
using SyneLin.GcssModeler;
using SyneLin.WsLibCssService.Gcss.Service;
using Xunit;

namespace Tests.Frame
{
    public class GcssFibresFactoryTests
    {
        // the public dispatcher of the factory is not in the build yet, so each shape's own
        // (private) builder is called by its parameter types
        private static List<StressPointDataItem> Fibres(object shape, int componentId)
        {
            MethodInfo m = typeof(GcssFibresFactory).GetMethod("CreateFibresForSimpleShape",
                BindingFlags.NonPublic | BindingFlags.Static, null, new[] { shape.GetType(), typeof(int) }, null);
            return (List<StressPointDataItem>)m.Invoke(null, new[] { shape, (object)componentId });
        }

        private static void AssertPoint(StressPointDataItem p, int order, double x, double y)
        {
            Assert.Equal(order, p.StressPointIndex);
            Assert.Equal(x, p.X, 9);
            Assert.Equal(y, p.Y, 9);
        }

        // an L gets six solid points in its plane: the outline start, then the first five corners
        // of the outline (start again, right end of the flange, its top, the inner corner, the top
        // of the web), numbered 1 to 6; the mirrored L walks its own corners the same way
        [Fact]
        public void LShapesGetSixCornerPointsNumberedInOrder()
        {
            // 0.4 high, flange 0.3 wide and 0.05 thick, web 0.06 thick: b/2 = 0.15, h/2 = 0.2
            var l = Fibres(new ShapeL(0.4, 0.3, 0.05, 0.06), 7);
            Assert.Equal(6, l.Count);
            AssertPoint(l[0], 1, -0.15, -0.2);
            AssertPoint(l[1], 2, -0.15, -0.2);
            AssertPoint(l[2], 3, 0.15, -0.2);
            AssertPoint(l[3], 4, 0.15, -0.15);
            AssertPoint(l[4], 5, -0.09, -0.15);
            AssertPoint(l[5], 6, -0.09, 0.2);
            Assert.All(l, p =>
            {
                Assert.Equal(7, p.AssociatedComponentId);
                Assert.Equal(StressPointType.General, p.StressPointType);
                Assert.Equal(0.0, p.Z);
                Assert.False(p.Hollow);
            });

            var ll = Fibres(new ShapeLl(0.4, 0.3, 0.05, 0.06), 3);
            Assert.Equal(6, ll.Count);
            AssertPoint(ll[0], 1, -0.15, -0.2);
            AssertPoint(ll[1], 2, -0.15, -0.2);
            AssertPoint(ll[2], 3, 0.15, -0.2);
            AssertPoint(ll[3], 4, 0.15, 0.2);
            AssertPoint(ll[4], 5, 0.09, 0.2);
            AssertPoint(ll[5], 6, 0.09, -0.15);
            Assert.All(ll, p => Assert.Equal(3, p.AssociatedComponentId));
        }

        // an annulus sector gets its four corners (outer right, inner right, inner left, outer
        // left) and then the middles of the outer and the inner arc, as concrete strain points
        [Fact]
        public void AnnulusSectorGetsItsCornersThenTheArcMiddles()
        {
            // radii 2 and 1, a quarter turn about the y axis: corners at 45 and 135 degrees
            var s = Fibres(new ShapeAnnulusSector { OuterRadius = 2, InnerRadius = 1, Angle = Math.PI / 2 }, 5);
            double r2 = Math.Sqrt(2), h = Math.Sqrt(2) / 2;
            Assert.Equal(6, s.Count);
            AssertPoint(s[0], 1, r2, r2);
            AssertPoint(s[1], 2, h, h);
            AssertPoint(s[2], 3, -h, h);
            AssertPoint(s[3], 4, -r2, r2);
            AssertPoint(s[4], 5, 0, 2);
            AssertPoint(s[5], 6, 0, 1);
            Assert.All(s, p =>
            {
                Assert.Equal(5, p.ComponentId);
                Assert.Equal(StressPointType.ConcreteStrain, p.StressPointType);
                Assert.Equal(0.0, p.EffectiveStrain);
                Assert.False(p.IsConstant);
            });
        }
    }
}
