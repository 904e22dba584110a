/*
 * Holds four LongReinfEndType values for a segment between BegPoint and EndPoint, and writes
 * chosen ones onto an IBar3D's start and end. ApplyBarEnds writes Start and End as they are.
 * ApplyEnds first passes the bar's framing line to ChangeBar. ChangeBar matches the segment's
 * direction to the line, chooses base or update types by how far the segment's points lie from the
 * line's ends, and lets continuity flags force ContinuousBar.
 */
using CI.Common.ExtentionMethods;
using CI.Geometry3D;
using CI.Geometry3D.ExtentionMethods;
using SyneLin.DRDesign;
using System;
using System.Linq;
using IPoint3D = CI.Geometry3D.IPoint3D;

namespace Singletons
{
    internal class LongReinfEndAssigner : SegmentBase<IPoint3D>
    {
        /// <summary>
        /// This pair is used when a segment point lies within 0.001 of the matching line end, or
        /// when lastScaled is set; the update pair below is used otherwise.
        /// </summary>
        private LongReinfEndType Start;
        private LongReinfEndType End;
        private LongReinfEndType StartUpdate;
        private LongReinfEndType EndUpdate;

        /// <summary>
        /// Without update types, the update pair copies the base pair, so ChangeBar's distance test
        /// cannot change the result.
        /// </summary>
        internal LongReinfEndAssigner(LongReinfEndType start, LongReinfEndType end)
        {
            Start = start;
            End = end;


            StartUpdate = start;
            EndUpdate = end;

        }

        internal LongReinfEndAssigner(LongReinfEndType start, LongReinfEndType end, LongReinfEndType startUp, LongReinfEndType endUp)
        {
            Start = start;
            End = end;

            StartUpdate = startUp;
            EndUpdate = endUp;
        }

        /// <summary>
        /// Same defaulting as the two-argument form, with the segment points passed on to
        /// SegmentBase.
        /// </summary>
        internal LongReinfEndAssigner(LongReinfEndType start, LongReinfEndType end, IPoint3D startPoint, IPoint3D endPoint) : base(startPoint, endPoint)
        {
            Start = start;
            End = end;

            StartUpdate = start;
            EndUpdate = end;
            
        }

        internal LongReinfEndAssigner(LongReinfEndType start, LongReinfEndType end, LongReinfEndType startUp, LongReinfEndType endUp, IPoint3D startPoint, IPoint3D endPoint) : base(startPoint, endPoint)
        {
            Start = start;
            End = end;

            StartUpdate = startUp;
            EndUpdate = endUp;

        }

        /// <summary>
        /// Models that are not IBar3D are left unchanged, and the boolean returned by ChangeBar is
        /// not used.
        /// </summary>
        internal override void ApplyEnds(ModelBase bar, bool startContC, bool endContC, bool lastScaled)
        {
            var startType = LongReinfEndType.None;
            var endType = LongReinfEndType.None;
            if (bar is IBar3D barIN)
            {
                ChangeBar(barIN.GetFramingLine(), startContC, endContC, out startType, out endType, lastScaled);

                barIN.ChangeExtreamStart(startType);
                barIN.ChangeExtreamEnd(endType);

            }
           
        }

        /// <summary>
        /// Writes the base pair directly, with no geometry, update types or continuity flags
        /// involved.
        /// </summary>
        internal override void ApplyBarEnds(ModelBase bar)
        {
            if (bar is IBar3D segment)
            {
                segment.ChangeExtreamStart(Start);

                segment.ChangeExtreamEnd(End);
            }
            
            
        }

        bool ChangeBar(IPolyLine3D barLine, bool startContC, bool endContC, out LongReinfEndType startOut, out LongReinfEndType endOut, bool lastScaled)
        {
            startOut = LongReinfEndType.None;
            endOut = LongReinfEndType.None;
            if (barLine != null)
            {
                if (barLine.PointsArray().Count() > 0)
                {
                    var length = barLine.CalculatingLengthOfLine();
                    var distance = 0.0;
                    // The code treats distance as BegPoint's fraction along the line; for example
                    // 0.25 on a line of length 8 gives shiftL 2 and shiftLEnd 6.
                    var updatedistance = barLine.IsOnTheLine(this.BegPoint, ref distance, 0.0001);
                    var shiftL = distance * length;
                    var endLinePoint = barLine.Segments.LastOrDefault().EndPoint;
                    var shiftLEnd = length - shiftL;
                    // When MathTool.IsBetween holds, the segment is taken to run with the line;
                    // otherwise its two ends and their types are swapped against the line's start
                    // and end.
                    if (MathTool.IsBetween(shiftL, shiftLEnd, 0.0000000001))
                    {
                        // A gap of at least 0.001 with lastScaled false selects the update type;
                        // for example, a BegPoint 0.5 past the line start yields StartUpdate.
                        startOut =  !lastScaled && (this.BegPoint.GetVectorFrom(barLine[0].StartPoint)).CalculatingMagnitude() >= 0.001 ?
                              this.StartUpdate : this.Start;

                        endOut =  !lastScaled && (this.EndPoint.GetVectorFrom(endLinePoint)).CalculatingMagnitude() >= 0.001 ?
                               this.EndUpdate : this.End;

                    }
                    else
                    {


                        // In the reversed case, EndPoint is measured against the line start and
                        // supplies End or EndUpdate as the bar's start type.
                        startOut =  !lastScaled && (this.EndPoint.GetVectorFrom(barLine[0].StartPoint)).CalculatingMagnitude() >= 0.001 ?
                               this.EndUpdate : this.End;

                        endOut =  !lastScaled && (this.BegPoint.GetVectorFrom(endLinePoint)).CalculatingMagnitude() >= 0.001 ?
                               this.StartUpdate : this.Start;


                    }



                }
            }


            // Continuity flags override any geometric result, including the None left by a null or
            // empty line.
            startOut = startContC ? LongReinfEndType.ContinuousBar : startOut;
            endOut = endContC ? LongReinfEndType.ContinuousBar : endOut;
                

            return true;
        }
    }
}
