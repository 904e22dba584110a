/*
 * Small helper objects keep captured inputs in fields so their methods can be called with a single
 * argument. One tests 2D segments against its StartPoint or EndPoint values within a fixed 1e-05
 * tolerance. Two measure a point's distance to a stored origin, a stored reference, or the start
 * of a point list. The last one picks section component models that are reinforcement bars related
 * to a given bar. The fields must be set before the methods are called.
 */
using System;
using System.Windows.Media.Media3D;
using System.Windows;
using System.Collections.Generic;
using GALVENO.BasicTypes;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Geometry;
using CI.Presentation2D;
using CI.Presentation3D;
using GALVENO.GeometryPresentation;
using GALVENO.GeometryPresentation.GeomItem2D;
using GALVENO.GeometryPresentation.GeomItem3D;
using CI.Math;
using GALVENO.Services.Presentation;
using GALVENO.Services.Concrete.Composite;
using GALVENO.Services.Concrete.Composite.Visitor;
using GALVENO.Services.Concrete.Composite.Visitor.Presenter3D;
using GALVENO.Services.Concrete.ConcreteCalc;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ConcreteResults.Visitor;
using GALVENO.UI.Services.Concrete.ReinfSectPresenter;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionResultsPresenter3D
    {
        private sealed partial class SegmentEndpointFilter
        {
            /// <summary>
            /// A value taken from the segment is compared with one taken from EndPoint, within a
            /// tolerance of 1e-05. IsEndpointNear performs the same comparison.
            /// </summary>
            internal bool IsNearEnd(ISegment2D segment)
            {
                return App.InstanceHolder032.c949c1f9717b25ab294829b24496140f0(App.InstanceHolder1373.c4b4a9b57e2cf43911d0d352e2916ab93(segment), App.StaticHolder50.c949c1f9717b25ab294829b24496140f0(EndPoint), 1e-05);
            }

            internal bool IsEndpointNear(ISegment2D segment)
            {
                return App.InstanceHolder032.c949c1f9717b25ab294829b24496140f0(App.InstanceHolder1373.c4b4a9b57e2cf43911d0d352e2916ab93(segment), App.StaticHolder50.c949c1f9717b25ab294829b24496140f0(EndPoint), 1e-05);
            }

            /// <summary>
            /// This works like IsNearEnd but compares against StartPoint, using the same 1e-05
            /// tolerance.
            /// </summary>
            internal bool IsNearStart(ISegment2D segment)
            {
                return App.InstanceHolder032.c949c1f9717b25ab294829b24496140f0(App.InstanceHolder1373.c4b4a9b57e2cf43911d0d352e2916ab93(segment), App.StaticHolder50.c949c1f9717b25ab294829b24496140f0(StartPoint), 1e-05);
            }
        }

        /// <summary>
        /// Holds a point list and an origin so each distance method needs only the point being
        /// measured.
        /// </summary>
        private sealed class PolylineDistanceContext
        {
            public IList<Point> Points;
            public Point Origin;
            public Func<Point, double> DistanceSelector;

            /// <summary>
            /// Passes Points with index 0, so the distance is taken to the start of the list rather
            /// than to Origin.
            /// </summary>
            internal double DistanceToFirstPoint(Point point)
            {
                return App.SingletonHolder106.c949c1f9717b25ab294829b24496140f0(point, App.SingletonHolder127.c4b4a9b57e2cf43911d0d352e2916ab93(Points, 0));
            }

            internal double DistanceToOrigin(Point point)
            {
                return App.SingletonHolder106.c949c1f9717b25ab294829b24496140f0(point, Origin);
            }
        }

        /// <summary>
        /// Stores one fixed point so DistanceToReference takes only the point being measured.
        /// </summary>
        private sealed class ReferencePointDistance
        {
            public Point Reference;

            internal double DistanceToReference(Point point)
            {
                return App.SingletonHolder106.c949c1f9717b25ab294829b24496140f0(point, Reference);
            }
        }

        private sealed class BarModelMatcher
        {
            public IReinfBarBase Bar;

            /// <summary>
            /// The attribute check comes first. Only models tagged ReinfBar go on to the comparison
            /// with Bar, and every other kind of model returns false without it.
            /// </summary>
            internal bool IsMatchingBar(ISectCompModel model)
            {
                if (App.SelfInstanceHolder095.c4b4a9b57e2cf43911d0d352e2916ab93(model) == CssCompModelAttribute.ReinfBar)
                {
                    return App.InstanceHolder1163.c4b4a9b57e2cf43911d0d352e2916ab93(App.StaticHolder14.c4b4a9b57e2cf43911d0d352e2916ab93(model), Bar);
                }

                return false;
            }
        }
    }
}
