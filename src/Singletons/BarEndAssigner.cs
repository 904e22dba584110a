/*
 * Picks a LongReinfEndType for each end of a bar segment and writes both to a model. The class
 * holds a plain pair of end types and a point pair; the two-type constructors copy the plain pair
 * into the point pair. ApplyBarEnds writes the plain pair directly. ApplyEnds first has
 * ResolveEndTypes choose between the pairs using the model's polyline, the segment's points and
 * the flags, then writes the begin through InstanceHolder1095 and the end through
 * SingletonHolder482. Models that are not IBar2D are left untouched.
 */
using System.Linq;
using CI.CrossSection;
using System.Windows;
using CI.Geometry2D;
using SyneLin.DRDesign;

namespace Singletons
{
    internal class BarEndAssigner : SegmentBase<Point>
    {
        /// <summary>
        /// Plain end types: ApplyBarEnds writes them as they are, and ResolveEndTypes uses them
        /// when points are ignored or when the distance test passes.
        /// </summary>
        SyneLin.DRDesign.LongReinfEndType beginType, endType;
        /// <summary>
        /// Alternative end types. ResolveEndTypes picks these when ignorePoints is false and
        /// GlacierAnchor rejects, at tolerance 0.001, the distance between a segment point and the
        /// matching polyline point.
        /// </summary>
        SyneLin.DRDesign.LongReinfEndType beginPointType, endPointType;

        internal BarEndAssigner(SyneLin.DRDesign.LongReinfEndType beginType, SyneLin.DRDesign.LongReinfEndType endType)
            : base()
        {
            this.beginType = beginType;
            this.endType = endType;

            this.beginPointType = beginType;
            this.endPointType = endType;
        }

        internal BarEndAssigner(SyneLin.DRDesign.LongReinfEndType beginType, SyneLin.DRDesign.LongReinfEndType endType, SyneLin.DRDesign.LongReinfEndType beginPointType, SyneLin.DRDesign.LongReinfEndType endPointType)
            : base()
        {
            this.beginType = beginType;
            this.endType = endType;

            this.beginPointType = beginPointType;
            this.endPointType = endPointType;
        }

        /// <summary>
        /// The points go to the base class. The point pair copies the plain pair, so either choice
        /// in ResolveEndTypes gives the same value.
        /// </summary>
        internal BarEndAssigner(SyneLin.DRDesign.LongReinfEndType beginType, SyneLin.DRDesign.LongReinfEndType endType, Point begPoint, Point endPoint) : base(begPoint, endPoint)
        {
            this.beginType = beginType;
            this.endType = endType;

            this.beginPointType = beginType;
            this.endPointType = endType;
        }

        internal BarEndAssigner(SyneLin.DRDesign.LongReinfEndType beginType, SyneLin.DRDesign.LongReinfEndType endType, SyneLin.DRDesign.LongReinfEndType beginPointType, SyneLin.DRDesign.LongReinfEndType endPointType, Point begPoint, Point endPoint)
            : base(begPoint, endPoint)
        {
            this.beginType = beginType;
            this.endType = endType;

            this.beginPointType = beginPointType;
            this.endPointType = endPointType;
        }

        /// <param name="model">İşlem yapılacak model</param>
        internal override void ApplyEnds(ModelBase model, bool continuousAtBegin, bool continuousAtEnd, bool ignorePoints)
        {
            LongReinfEndType resolvedBegin = LongReinfEndType.None;
            LongReinfEndType resolvedEnd = LongReinfEndType.None;

            if (model is IBar2D)
            {
                // The bool that ResolveEndTypes returns is not checked here; it is true on every
                // path anyway.
                this.ResolveEndTypes(SingletonHolder11011.Invoke(model as IBar2D), continuousAtBegin,  continuousAtEnd, out resolvedBegin, out resolvedEnd, ignorePoints);
                InstanceHolder1095.Invoke((model as IBar2D), resolvedBegin);
                SingletonHolder482.Invoke((model as IBar2D), resolvedEnd);
            }

        }

        internal override void ApplyBarEnds(ModelBase model)
        {
            if (model is IBar2D)
            {
                InstanceHolder1095.Invoke(model as IBar2D, this.beginType);
                SingletonHolder482.Invoke(model as IBar2D, this.endType);
            }
        }

        private bool ResolveEndTypes(CI.Geometry2D.IPolyLine2D polyline, bool continuousAtBegin, bool continuousAtEnd, out SyneLin.DRDesign.LongReinfEndType resultBegin, out SyneLin.DRDesign.LongReinfEndType resultEnd, bool ignorePoints)
        {
            resultBegin = SyneLin.DRDesign.LongReinfEndType.None; resultEnd = SyneLin.DRDesign.LongReinfEndType.None;
            if (polyline != null)
            {
                // When polyline is null, or Holder0193 yields zero or less, no branch runs. Both
                // results then stay None unless a continuity flag turns them into ContinuousBar
                // below.
                if (Holder0193.Invoke(SingletonHolder06310.Invoke(polyline)) > 0)
                {
                    double position = SlotNinetySix.Evaluate(polyline, InstanceHolder0484.Evaluate(this), 0.00001);
                    IdaComPoint2D lastPoint = SharedToken129.Invoke(SingletonHolder06310.Invoke(polyline).LastOrDefault());
                    double remaining = SingletonHolder282.Invoke(polyline) - position;

                    // InstanceHolder1213 compares position with remaining at tolerance 1e-10 to
                    // pick the branch. In this branch the begin result is tested with
                    // InstanceHolder0484 against SelfHolder105's point, and the end result with
                    // SingletonHolder0179 against lastPoint.
                    if (InstanceHolder1213.Evaluate(position, remaining, 0.0000000001))
                    {
                        resultBegin = (!ignorePoints && !GlacierAnchor.Evaluate(VectorLength.Evaluate(InstanceHolder0484.Evaluate(this), Holder0052.Evaluate(SelfHolder105.Invoke(polyline))), 0.001)) ? beginPointType : this.beginType;
                        resultEnd = (!ignorePoints && !GlacierAnchor.Evaluate(VectorLength.Evaluate(SingletonHolder0179.Evaluate(this), Holder0052.Evaluate(lastPoint)), 0.001)) ? endPointType : this.endType;
                    }
                    else
                    {
                        // Reversed branch: the begin result takes the end-side types, tested with
                        // SingletonHolder0179 against SelfHolder105's point. The end result takes
                        // the begin-side types, tested with InstanceHolder0484 against lastPoint.
                        resultBegin =
                            (!ignorePoints && !GlacierAnchor.Evaluate(
                                VectorLength.Evaluate(
                                    SingletonHolder0179.Evaluate(this),
                                    Holder0052.Evaluate(
                                        SelfHolder105
                                            .Invoke(polyline))),
                                0.001))
                                ? endPointType
                                : this.endType;
                        resultEnd =
                            (!ignorePoints && !GlacierAnchor.Evaluate(
                                VectorLength.Evaluate(
                                    InstanceHolder0484.Evaluate(this),
                                    Holder0052.Evaluate(lastPoint)), 0.001))
                                ? beginPointType
                                : this.beginType;
                    }

                }
            }

            // The continuity flags override everything resolved above. For example, with
            // continuousAtBegin true, a resolved beginPointType still becomes ContinuousBar.
            resultBegin = continuousAtBegin ?  SyneLin.DRDesign.LongReinfEndType.ContinuousBar : resultBegin;
            resultEnd = continuousAtEnd ? SyneLin.DRDesign.LongReinfEndType.ContinuousBar : resultEnd;
            return true;
        }
    }
}
