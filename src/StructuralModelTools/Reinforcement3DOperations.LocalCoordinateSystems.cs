/*
 * Copies stirrup polylines with every point moved by a matrix or a vector, and finds local
 * coordinate systems (LCSysAtPath) at a relative position along each kind of rebar parent element.
 * GetLCSysRebarParentElement picks a handler by the parent element's interface: point, polyline,
 * Member1D, span, or design member. The member paths go down from design member to Member1D, then
 * to geometric segment, then to IElement1D, where GetLCSysElement1D builds each entry from the
 * element's LCS matrix and its normal on the parent member. A position can resolve to a segment
 * before and a segment after it, so a result list may hold several entries, before-side first, and
 * the first/last helpers choose between them. No state is kept between calls.
 */
using CI.Common.CheckMember;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools
{
    /// <summary>
    /// Represents 3D operations utilities for reinforcement.
    /// </summary>
    public static partial class Reinforcement3DOperations
    {
        #region 3D operations

        /// <summary>
        /// Builds a new PolyLine3D in the same segment order, rebuilding each line segment from its
        /// two end points and each arc from its start, intermediate and end points, each wrapped in
        /// a new RebarPoint3D and transformed by lcs. Null input returns null. Any segment that is
        /// neither a line nor an arc throws NotSupportedException, and the partly built result is
        /// dropped.
        /// </summary>
        public static IPolyLine3D TransformRebarStirrupGeometry(IPolyLine3D rebarStirrupGeometry, IMatrix44 lcs)
        {
            if (rebarStirrupGeometry == null)
            {
                return null;
            }

            IPolyLine3D geometry = rebarStirrupGeometry;

            IPolyLine3D transformedGeometry = new PolyLine3D();
            for (int i = 0; i < geometry.Count; i++)
            {
                ISegment3D segment = null;
                if (geometry[i] is ILineSegment3D)
                {
                    ILineSegment3D segment3D = geometry[i] as ILineSegment3D;
                    RebarPoint3D startPoint = new RebarPoint3D(segment3D.StartPoint);
                    startPoint.TransformByMatrix(lcs);
                    RebarPoint3D endPoint = new RebarPoint3D(segment3D.EndPoint);
                    endPoint.TransformByMatrix(lcs);
                    segment = new LineSegment3D(startPoint, endPoint);
                }
                else if (geometry[i] is IArcSegment3D)
                {
                    IArcSegment3D segment3D = geometry[i] as IArcSegment3D;
                    RebarPoint3D startPoint = new RebarPoint3D(segment3D.StartPoint);
                    startPoint.TransformByMatrix(lcs);
                    // An arc is rebuilt through three transformed points, so the intermediate
                    // point must be moved along with the ends to keep the arc's shape under the
                    // same transform.
                    RebarPoint3D midPoint = new RebarPoint3D(segment3D.IntermedPoint);
                    midPoint.TransformByMatrix(lcs);
                    RebarPoint3D endPoint = new RebarPoint3D(segment3D.EndPoint);
                    endPoint.TransformByMatrix(lcs);
                    segment = new ArcSegment3D(startPoint, midPoint, endPoint);
                }
                else
                {
                    throw new NotSupportedException();
                }

                if (segment != null)
                {
                    transformedGeometry.Add(segment);
                }
            }

            return transformedGeometry;
        }

        /// <summary>
        /// Follows the same walk as TransformRebarStirrupGeometry, but shifts every point by the
        /// translation vector instead of applying a matrix. For example, a line from (0,0,0) to
        /// (1,0,0) translated by (0,0,2) becomes a line from (0,0,2) to (1,0,2).
        /// </summary>
        public static IPolyLine3D TranslateRebarStirrupGeometry(IPolyLine3D rebarStirrupGeometry, Vector3D translation)
        {
            if (rebarStirrupGeometry == null)
            {
                return null;
            }

            IPolyLine3D geometry = rebarStirrupGeometry;

            IPolyLine3D transformedGeometry = new PolyLine3D();
            for (int i = 0; i < geometry.Count; i++)
            {
                ISegment3D segment = null;
                if (geometry[i] is ILineSegment3D)
                {
                    ILineSegment3D segment3D = geometry[i] as ILineSegment3D;
                    RebarPoint3D startPoint = new RebarPoint3D(segment3D.StartPoint);
                    startPoint.Translate(translation);
                    RebarPoint3D endPoint = new RebarPoint3D(segment3D.EndPoint);
                    endPoint.Translate(translation);
                    segment = new LineSegment3D(startPoint, endPoint);
                }
                else if (geometry[i] is IArcSegment3D)
                {
                    IArcSegment3D segment3D = geometry[i] as IArcSegment3D;
                    RebarPoint3D startPoint = new RebarPoint3D(segment3D.StartPoint);
                    startPoint.Translate(translation);
                    RebarPoint3D midPoint = new RebarPoint3D(segment3D.IntermedPoint);
                    midPoint.Translate(translation);
                    RebarPoint3D endPoint = new RebarPoint3D(segment3D.EndPoint);
                    endPoint.Translate(translation);
                    segment = new ArcSegment3D(startPoint, midPoint, endPoint);
                }
                else
                {
                    throw new NotSupportedException();
                }

                if (segment != null)
                {
                    transformedGeometry.Add(segment);
                }
            }

            return transformedGeometry;
        }


        /// <summary>
        /// Returns the first entry of the parent element's list, which is the before-side frame
        /// when the position resolves to two sides. Returns null when the list is null or empty. A
        /// NotSupportedException from an unknown parent type is not caught.
        /// </summary>
        public static LCSysAtPath GetLCSysRebarParentElementFirstItem(IRebarParentElementBase rebarParentElement, double relativePositionAlongPath)
        {
            List<LCSysAtPath> lcsysList = GetLCSysRebarParentElement(rebarParentElement, relativePositionAlongPath);
            if (lcsysList == null || lcsysList.Count <= 0)
            {
                return null;
            }

            return lcsysList[0];
        }
        /// <summary>
        /// Returns the last entry, which is the after-side frame when the position resolves to two
        /// sides, or the only entry otherwise. Returns null for a null or empty list.
        /// </summary>
        public static LCSysAtPath GetLCSysRebarParentElementLastItem(IRebarParentElementBase rebarParentElement, double relativePositionAlongPath)
        {
            List<LCSysAtPath> lcsysList = GetLCSysRebarParentElement(rebarParentElement, relativePositionAlongPath);
            if (lcsysList == null || lcsysList.Count <= 0)
            {
                return null;
            }

            return lcsysList[lcsysList.Count - 1];
        }

        /// <summary>
        /// A startOrEndPoint of 1 selects the last entry, and any other value selects the first.
        /// For example, with two entries and startOrEndPoint = 0, index 0 is returned. A
        /// single-entry list returns that entry whatever the flag is.
        /// </summary>
        public static LCSysAtPath GetLCSysRebarParentElementLastItem(IRebarParentElementBase rebarParentElement, double relativePositionAlongPath, byte startOrEndPoint)
        {
            List<LCSysAtPath> lcsysList = GetLCSysRebarParentElement(rebarParentElement, relativePositionAlongPath);
            if (lcsysList == null || lcsysList.Count <= 0)
            {
                return null;
            }

            if (lcsysList.Count == 1)
            {
                return lcsysList[0];
            }

            if (startOrEndPoint == 1)
            {
                return lcsysList[lcsysList.Count - 1];
            }
            else
            {
                return lcsysList[0];
            }
        }

        /// <summary>
        /// Returns null when there is no parent element or no parent object. The interfaces are
        /// tested in a fixed order and the first match wins, so an object matching both the span
        /// and the general design-member interface takes the span path. Parent types matching none
        /// of the tests throw NotSupportedException.
        /// </summary>
        public static List<LCSysAtPath> GetLCSysRebarParentElement(IRebarParentElementBase rebarParentElement, double relativePositionAlongPath)
        {
            if (rebarParentElement == null || rebarParentElement.GetParentObject() == null)
            {
                return null;
            }

            if (rebarParentElement as IRebarParentElementPoint3D != null)
            {
                // The parent object is cast with as, so a parent object of another type reaches
                // the handler as null, and the handler returns null.
                return GetLCSysPoint3D(rebarParentElement.GetParentObject() as IPoint3D);
            }

            if (rebarParentElement as IRebarParentElementPolyline3D != null)
            {
                return GetLCSysPolyLine3D(rebarParentElement.GetParentObject() as IPolyLine3D,
                    relativePositionAlongPath);
            }

            if (rebarParentElement as IRebarParentElementMember1D != null)
            {
                return GetLCSysMember1D(rebarParentElement.GetParentObject() as IMember1D, relativePositionAlongPath);
            }

            if (rebarParentElement as ISpanRebarParentElementDesignMember != null)
            {
                // The handler receives the concrete SpanRebarParentElementDesignMember type. An
                // object that matches the interface but is not that class arrives as null, and the
                // result is null.
                return GetLCSysSpanRebarParentElementDesignMember(rebarParentElement as SpanRebarParentElementDesignMember, relativePositionAlongPath);
            }

            if (rebarParentElement as IRebarParentElementDesignMember != null)
            {
                return GetLCSysRebarParentElementDesignMember(rebarParentElement as IRebarParentElementDesignMember,
                    relativePositionAlongPath);
            }

            throw new NotSupportedException();
        }

        public static List<LCSysAtPath> GetLCSysPoint3D(IPoint3D point3D)
        {
            if (point3D == null)
            {
                return null;
            }

            // The frame is aligned with the global X, Y and Z axes and placed at the point, and it
            // is always a single entry. A point has no path, so no relative position is used.
            Matrix44 matrix = Matrix44.CreateFromPt3VectorAxes(point3D, new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1));
            List<LCSysAtPath> lcsysList = new List<LCSysAtPath>();
            lcsysList.Add(new LCSysAtPath(matrix));
            return lcsysList;
        }

        public static List<LCSysAtPath> GetLCSysPolyLine3D(IPolyLine3D polyLine3D, double relativePositionAlongPolyLine3D)
        {
            if (polyLine3D == null)
            {
                return null;
            }

            List<LCSysAtPath> lcsysList = new List<LCSysAtPath>();
            ISegment3D segmentBefore = null;
            double relativePositionAlongSegmentBefore = 0;
            int segIndexBefore = -1;
            ISegment3D segmentAfter = null;
            double relativePositionAlongSegmentAfter = 0;
            int segIndexAfter = -1;
            // The polyline splits the overall relative position into a segment before and a
            // segment after, each with its own relative position. Either may be null. Each
            // non-null segment adds one frame, before-side first, so the list holds zero to two
            // entries.
            polyLine3D.GetRelativePosInSegment(relativePositionAlongPolyLine3D, out segmentBefore, out relativePositionAlongSegmentBefore, out segIndexBefore, out segmentAfter, out relativePositionAlongSegmentAfter, out segIndexAfter);
            if (segmentBefore != null)
            {
                IMatrix44 matrix = segmentBefore.GetLCSOnPosInSegment(relativePositionAlongSegmentBefore);
                lcsysList.Add(new LCSysAtPath(matrix));
            }

            if (segmentAfter != null)
            {
                IMatrix44 matrix = segmentAfter.GetLCSOnPosInSegment(relativePositionAlongSegmentAfter);
                lcsysList.Add(new LCSysAtPath(matrix));
            }

            return lcsysList;
        }

        /// <summary>
        /// Wraps the single frame of the span element at relativePosition in a list. The span
        /// element is passed to GetLCSysElement1D as an IElement1D.
        /// </summary>
        public static List<LCSysAtPath> GetLCSysSpanElement(ISpanElement spanElement,
            double relativePosition)
        {
            if (spanElement == null)
            {
                return null;
            }

            List<LCSysAtPath> lcsysList = new List<LCSysAtPath>();
            var lcsys = GetLCSysElement1D(spanElement, relativePosition);
            lcsysList.Add(lcsys);
            return lcsysList;
        }

        /// <summary>
        /// Resolves the position into up to two Member1Ds through ref parameters. Unlike
        /// GetLCSysRebarParentElementDesignMember, it keeps only the first frame from each member's
        /// list, so the result holds at most two entries: before-member then after-member.
        /// </summary>
        public static List<LCSysAtPath> DMGetLCSwithEccentricities(IDesignMember dm, double relativePositionAlongPath)
        {
            if (dm == null) return null;

            List <LCSysAtPath> lcsysList = new List<LCSysAtPath>();
            IMember1D member1DBefore = null;
            double relativePositionAlongMember1DBefore = 0;
            int segIndexBefore = -1;
            IMember1D member1DAfter = null;
            double relativePositionAlongMember1DAfter = 0;
            int segIndexAfter = -1;
            dm.GetRelativePosInSegment(relativePositionAlongPath, ref member1DBefore, ref relativePositionAlongMember1DBefore,
                ref segIndexBefore, ref member1DAfter, ref relativePositionAlongMember1DAfter, ref segIndexAfter);

            if (member1DBefore != null)
            {
                var lcsysListBefore =
                    GetLCSysMember1D(member1DBefore, relativePositionAlongMember1DBefore);
                if (lcsysListBefore.Count > 0)
                {
                    lcsysList.Add(lcsysListBefore[0]);
                }
            }

            if (member1DAfter != null)
            {
                var lcsysListAfter =
                    GetLCSysMember1D(member1DAfter, relativePositionAlongMember1DAfter);
                if (lcsysListAfter.Count > 0)
                {
                    lcsysList.Add(lcsysListAfter[0]);
                }
            }

            return lcsysList;


        }
        /// <summary>
        /// The position is resolved against the geometry returned by the member's GetParentObject.
        /// Each resulting segment is mapped back to its IElement1D, and the position within the
        /// segment is used as the position along that element.
        /// </summary>
        public static List<LCSysAtPath> GetLCSysMember1D(IMember1D member1D, double relativePositionAlongMember1D)
        {
            if (member1D == null)
            {
                return null;
            }

            ISegment3D segmentBefore = null;
            double relativePositionAlongSegmentBefore = 0;
            int segMebIndexBefore = -1;
            ISegment3D segmentAfter = null;
            double relativePositionAlongSegmentAfter = 0;
            int segMebIndexAfter = -1;
            List<LCSysAtPath> lcsysList = new List<LCSysAtPath>();
            member1D.GetParentObject().GetRelativePosInSegment(relativePositionAlongMember1D, out segmentBefore, out relativePositionAlongSegmentBefore, out segMebIndexBefore,
                out segmentAfter, out relativePositionAlongSegmentAfter, out segMebIndexAfter);

            if (segmentBefore != null)
            {
                IElement1D element1DBefore = member1D.GetElement1DBySegment(segmentBefore);
                // If no element is found for the before segment, the method returns the empty list
                // right away and the after side is never examined.
                if (element1DBefore == null)
                {
                    return lcsysList;
                }
                LCSysAtPath lcsysBefore = GetLCSysElement1D(element1DBefore, relativePositionAlongSegmentBefore);
                lcsysList.Add(lcsysBefore);
            }

            if (segmentAfter != null)
            {
                IElement1D element1DAfter = member1D.GetElement1DBySegment(segmentAfter);
                // A missing after-side element ends the method with only the before-side frame, if
                // there was one.
                if (element1DAfter == null)
                {
                    return lcsysList;
                }
                LCSysAtPath lcsysAfter = GetLCSysElement1D(element1DAfter, relativePositionAlongSegmentAfter);
                lcsysList.Add(lcsysAfter);
            }

            return lcsysList;
        }


        /// <summary>
        /// Takes the first element of the Member1D whose span equals this parent element's span,
        /// comparing with ==. The relative position is passed on unchanged as a position within
        /// that span element. If no element matches, the list is empty rather than null.
        /// </summary>
        public static List<LCSysAtPath> GetLCSysSpanRebarParentElementDesignMember(SpanRebarParentElementDesignMember spanRebarParentElementDesignMember, double relativePosition)
        {
            if (spanRebarParentElementDesignMember == null)
            {
                return null;
            }

            List<LCSysAtPath> lcsysList = new List<LCSysAtPath>();
            double relativePositionInSpan = relativePosition;
            var currentSpan = spanRebarParentElementDesignMember.GetSpan();
            var currentMember = spanRebarParentElementDesignMember.GetMember1D();
            var currentSpanElements = currentMember.GetElements();
            var selectedSpanElement =
                currentSpanElements.FirstOrDefault(x => x.GetSpan() == currentSpan);
            if (selectedSpanElement != null)
            {
                List<LCSysAtPath> lSysPath = GetLCSysSpanElement(selectedSpanElement, relativePositionInSpan);
                lcsysList.AddRange(lSysPath);
            }
            
            return lcsysList;
        }

        /// <summary>
        /// Each entry combines two values read at the same relative position: the element's LCS
        /// matrix and the element's normal vector on its parent Member1D. InitInfo stores both in a
        /// new LCSysAtPath. Returns null only for a null element.
        /// </summary>
        public static LCSysAtPath GetLCSysElement1D(IElement1D element1D, double relativePositionAlongElement1D)
        {
            if (element1D == null)
            {
                return null;
            }

            LCSysAtPath lcsys = new LCSysAtPath();
            IMatrix44 matrix = null;
            matrix = element1D.GetLCSOnPos(relativePositionAlongElement1D);
            Vector3D normalOfMember1DParent = element1D.GetNormalVectorOnMember1D(
                relativePositionAlongElement1D);
            lcsys.InitInfo(matrix, normalOfMember1DParent);
            return lcsys;

        }

        /// <summary>
        /// Splits the design-member position into up to two Member1Ds and appends each member's
        /// full frame list. For example, a position on a member joint that also lands on segment
        /// boundaries inside both members can yield four entries, ordered before-member then
        /// after-member.
        /// </summary>
        public static List<LCSysAtPath> GetLCSysRebarParentElementDesignMember(IRebarParentElementDesignMember rebarParentElementDesignMember, double relativePositionAlongDesignMember)
        {
            if (rebarParentElementDesignMember == null)
            {
                return null;
            }

            List<LCSysAtPath> lcsysList = new List<LCSysAtPath>();
            IMember1D member1DBefore = null;
            double relativePositionAlongMember1DBefore = 0;
            int segIndexBefore = -1;
            IMember1D member1DAfter = null;
            double relativePositionAlongMember1DAfter = 0;
            int segIndexAfter = -1;
            rebarParentElementDesignMember.GetRelativePosInSegment(relativePositionAlongDesignMember, out member1DBefore, out relativePositionAlongMember1DBefore,
                out segIndexBefore, out member1DAfter, out relativePositionAlongMember1DAfter, out segIndexAfter);

            if (member1DBefore != null)
            {
                lcsysList.AddRange(GetLCSysMember1D(member1DBefore, relativePositionAlongMember1DBefore));
            }

            if (member1DAfter != null)
            {
                lcsysList.AddRange(GetLCSysMember1D(member1DAfter, relativePositionAlongMember1DAfter));
            }

            return lcsysList;
        }
        #endregion
    }
}
