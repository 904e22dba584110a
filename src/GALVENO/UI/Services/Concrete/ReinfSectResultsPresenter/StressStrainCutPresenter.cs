/*
 * Draws value labels along a stress or strain cut of a section contour into a 2D scene. Each
 * method rotates contour nodes first by the image angle and then by the negated cut angle. The
 * rotated node's Y gives the label row, while X is the value times commonFactor, measured from a
 * zero line at X = 0. The first two methods label only nodes at the section's extreme distances.
 * They then hand off to a null-line drawer or a cut drawer, depending on whether the curvature's
 * angle matches the cut angle. The third method writes a single label for a node whose stress
 * matches one of two limits.
 */
using System;
using System.Windows;
using System.Windows.Media;
using CI.Presentation2D;
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Concrete.Results;
using GALVENO.Geometry2D.Entities;
using GALVENO.MathLibrary;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.SectionModel;
using CI.ServiceTypes.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System.Collections.Generic;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class StressStrainCutPresenter
    {
        /// <summary>
        /// Labels the strain at the contour nodes lying at the lowest and highest distance from the
        /// strain plane, with a leader from the zero line to the scaled value, then draws the
        /// strain line itself. The value from ConvertToVirtual2DDist is both the one tested against
        /// the range and the one scaled and printed.
        /// </summary>
        private static void DrawStressStrainLabels(ModelPolygonComponent contour, PlaneDeformation strain, Double angle, Double commonFactor,
                                                   Color fontColor, SetupPresenter setup, Double imageAngle, Scene2D scene)
        {
            // Without a strain nothing is drawn, not even the strain line.
            if (strain == null)
                return;

            Matrix transImage;
            transImage = new Matrix();
            // Matrix.Rotate takes degrees, so the radian angle is converted; for angle = π/2 this
            // is Rotate(-90), which maps a point (x, y) to (y, -x).
            transImage.Rotate(-angle * 180 / Math.PI);
            Scene2D.Pen penTextDim = Scenography2D.GetPen(fontColor);
            Scene2D.FontPattern fontText = Scenography2D.GetFont(string.Empty, fontColor);
            StrainConverter StrC = CCResView.GetStrainConverter();
            // A cut counts as vertical only in a non-horizontal setup with the angle at ±π/2
            // within 1e-10; then text is turned by 180 degrees and the left/right alignment below
            // is swapped.
            Boolean cutIsVertical = !setup.IsHorizontal && HandyMath.IsEqual(Math.Abs(angle), Math.PI / 2, 1e-10);
            double alignmentAngle = cutIsVertical ? 180 : 0;
            
            Matrix transNA;
            transNA = new Matrix();
            transNA.Rotate(imageAngle * 180 / Math.PI);

            Double minY = 0;
            Double maxY = 0;
            // minY and maxY bound the distances of all nodes; several nodes may share one extreme,
            // and each of them gets its own label.
            Geometry.GeomItemPresentation.GeomSecHelper.CalculateSection2DRange(contour, strain, out minY, out maxY, false);

            foreach (Point polypoint in contour.GetAllNodes())
            {
                Double y = Geometry.GeomItemPresentation.GeomSecHelper.ConvertToVirtual2DDist(contour, strain, polypoint);
                if (HandyMath.IsEqual(y, minY) || HandyMath.IsEqual(y, maxY) || HandyMath.IsEqual(y, setup.IsHorizontal ? minY : maxY))
                {
                    // Nodes are rotated by the image angle and then by the negated cut angle; only
                    // the resulting Y is kept, while X is replaced by the scaled value. Example:
                    // commonFactor 100 and y = -0.002 put the leader end at X = -0.2.
                    Point transPointAN = transNA.Transform(polypoint);
                    Double textScale = commonFactor * y;
                    
                    Point transfNode = transImage.Transform(transPointAN);
                    Point p = new Point(textScale, transfNode.Y);
                    scene.DrawLine(new Point(0d, transfNode.Y), p, penTextDim, null);
                    
                    // Negative values end the text at the point (BaseRight) and positive ones
                    // start there, so the text lies beyond the leader end on either side of the
                    // zero line.
                    Scene2D.TextAlign textAlign = HandyMath.IsLess(y, 0d, 1e-10) ? Scene2D.TextAlign.BaseRight : Scene2D.TextAlign.BaseLeft;
                    if (cutIsVertical)
                    {
                        textAlign = HandyMath.IsLess(y, 0d, 1e-10) ? Scene2D.TextAlign.BaseLeft : Scene2D.TextAlign.BaseRight;
                    }

                    scene.DrawText((string)StrC.Convert(y, typeof(double), null, null),
                                   ConcreteResultsResources.FontIndex, p, alignmentAngle, textAlign, fontText, null);
                }
            }

            // When Atan(YCurvature) matches the cut angle within 1e-3 the line is drawn by
            // DrawNullStrainByLine, otherwise by DrawNotNullStrainByLine; the return keeps both
            // from running.
            if (HandyMath.IsEqual(Math.Atan(strain.YCurvature), angle, 1.0E-3))
            {
                DrawNullStrainByLine(contour, strain, angle, setup, imageAngle, commonFactor, fontColor, scene);
                return;
            }
            DrawNotNullStrainByLine(contour, strain, angle, commonFactor, fontColor, scene, imageAngle);
        }

        /// <summary>
        /// Labels the stresses at the nodes at the extreme distances of the transformed strain,
        /// optionally recolouring the maximum-stress label, then draws the stress diagram through
        /// DrawNullStressByLineField or DrawStressStrainCut.
        /// </summary>
        private static void DrawReinforcementResults(IReinforcedSectModel reinforcedSection, IReinforcedSectModel concreteOnlyReinforcedSection, 
                                                     ModelPolygonComponent contour, PlaneDeformation strain, IList<IResultComponentBase> rebarResult,
                                                     PlaneDeformationType orientation, Double angle, Double commonFactor, Color fontColor, Boolean describeExtremeZones,
                                                     SetupPresenter setup, Double imageAngle, Scene2D scene)
        {
            // The range and the branch test below use this transformed strain, while the stress
            // lookup and both drawers still receive the original strain.
            PlaneDeformation transfStrain = ReinfSectResultsCommonHelper.TransformStrain(orientation, strain, contour, rebarResult);
            if (transfStrain == null)
                return;

            Matrix transImage;
            transImage = new Matrix();
            transImage.Rotate(-angle * 180 / Math.PI);
            StressConverter StrC = ConcreteResultsResources.GetStressConverter();
            // With reversed tension only the sign used for alignment flips: a stress of 5 is
            // tested as -5 and takes BaseLeft, while the printed value and the leader keep the
            // original sign.
            Double valueFactor = setup.IsTensionReverse ? -1 : 1;
            bool cutIsVertical = !setup.IsHorizontal && HandyMath.IsEqual(Math.Abs(angle), Math.PI / 2, 1e-10);
            double alignmentAngle = cutIsVertical ? 180 : 0;

            Matrix transNA;
            transNA = new Matrix();
            transNA.Rotate(imageAngle * 180 / Math.PI);

            Double minY = 0;
            Double maxY = 0;
            Geometry.GeomItemPresentation.GeomSecHelper.CalculateSection2DRange(contour, transfStrain, out minY, out maxY, true);

            foreach (Point polypoint in contour.GetAllNodes())
            {
                Double y = Geometry.GeomItemPresentation.GeomSecHelper.ConvertToVirtual2DDist(contour, transfStrain, polypoint);
                if (HandyMath.IsEqual(y, minY) || HandyMath.IsEqual(y, maxY) || HandyMath.IsEqual(y, setup.IsHorizontal ? minY : maxY))
                {
                    Double value = 0;

                    // GetStressPointValue overwrites y as well as value, so after this call y no
                    // longer holds the distance used for the extreme test; the colour check below
                    // compares the y it returns.
                    Boolean hasValue = ReinfSectResultsCommonHelper.GetStressPointValue(reinforcedSection, concreteOnlyReinforcedSection,
                                                                                        rebarResult, contour, strain, orientation, polypoint, out y, out value);
                    
                    // Stresses within 1e-3 of zero get neither leader nor text.
                    if (!HandyMath.IsZero(value, 1.0E-3))
                    {
                        Color color = fontColor;
                        if (describeExtremeZones)
                        {
                            Double maxStressValue = 1d;
                            Double minStressValue = 1d;
                            // The initial 1 values are replaced by the out results; y, not the
                            // stress, is compared with the maximum to pick the extreme-zone
                            // colour, and otherwise the colour stays fontColor.
                            ReinfSectResultsCommonHelper.DeterminateMaxMinOfConcStrainLine(contour, out maxStressValue, out minStressValue);
                            if (HandyMath.IsEqual(y, maxStressValue, 1.0E-10))
                                color = DetermineDescriptionColourOfExtremeZoneMaxStress(setup, Colors.White);
                        }
                        Point transPointAN = transNA.Transform(polypoint);
                        Double textScale = commonFactor * value;
                        Point transfNode = transImage.Transform(transPointAN);
                        Point textPoint = new Point(textScale, transfNode.Y);
                        // Leader and text share the chosen colour, so a highlighted extreme shows
                        // in both.
                        scene.DrawLine(new Point(0d, transfNode.Y), textPoint, Scenography2D.GetPen(color), null);
                        // Alignment here is the mirror of the strain labels: a negative signed
                        // stress starts the text at the point (BaseLeft).
                        Scene2D.TextAlign textAlign = HandyMath.IsLess(value * valueFactor, 0d, 1.0E-10) ? Scene2D.TextAlign.BaseLeft : Scene2D.TextAlign.BaseRight;
                        if (cutIsVertical)
                        {
                            textAlign = HandyMath.IsLess(value * valueFactor, 0d, 1.0E-10) ? Scene2D.TextAlign.BaseRight : Scene2D.TextAlign.BaseLeft;
                        }
                        scene.DrawText((string)StrC.Convert(value, typeof(double), null, null), ConcreteResultsResources.FontIndex, textPoint,
                                       alignmentAngle, textAlign, Scenography2D.GetFont(string.Empty, color), null);
                    }
                }
            }
            // Same branch as for the strain labels, but tested on the transformed strain's
            // curvature.
            if (HandyMath.IsEqual(Math.Atan(transfStrain.YCurvature), angle, 1.0E-3))
            {
                DrawNullStressByLineField(reinforcedSection, concreteOnlyReinforcedSection, contour, strain, rebarResult,
                                          orientation, angle, setup, imageAngle, commonFactor, scene, fontColor, describeExtremeZones);
                return;
            }
            DrawStressStrainCut(reinforcedSection, concreteOnlyReinforcedSection, contour, strain, rebarResult, orientation,
                                angle, commonFactor, fontColor, scene, imageAngle);
        }

        /// <summary>
        /// Writes at most one stress label, for the first node in GetAllNodes order whose stress is
        /// within 0.001 of either limit parameter. Both limits default to NaN, and nothing is drawn
        /// unless both are given.
        /// </summary>
        private static void DrawStressLimitLabels(IReinforcedSectModel reinforcedSection, IReinforcedSectModel concreteOnlyreinforcedSection,
                                                  ModelPolygonComponent contour, PlaneDeformation strain, 
                                                  IList<IResultComponentBase> rebarResult, PlaneDeformationType orientation, Double angle, 
                                                  Double commonFactor, Color fontColor, SetupPresenter setup, Double imageAngle, 
                                                  Scene2D scene, Double lowerNeutralAxisPosition = double.NaN, Double upperNeutralAxisPosition = double.NaN)
        {
            if (double.IsNaN(lowerNeutralAxisPosition) || double.IsNaN(upperNeutralAxisPosition))
            {
                return;
            }

            PlaneDeformation transfStrain = ReinfSectResultsCommonHelper.TransformStrain(orientation, strain, contour, rebarResult);

            if (transfStrain == null)
                return;
            Boolean cutIsVertical = !setup.IsHorizontal && HandyMath.IsEqual(Math.Abs(angle), Math.PI / 2, 1e-10);
            double alignmentAngle = cutIsVertical ? 180 : 0;
            StressConverter StrC = ConcreteResultsResources.GetStressConverter();

            // The matrix names are swapped compared with the other methods, but the applied order
            // is the same: the image-angle rotation first, then the negated cut angle.
            Matrix transNA;
            transNA = new Matrix();
            transNA.Rotate(-angle * 180 / Math.PI);
            Matrix transImage;
            transImage = new Matrix();
            transImage.Rotate(imageAngle * 180 / Math.PI);
            Double valueFactor = setup.IsTensionReverse ? -1 : 1;

            // Every node is checked here, not just the extremes; the distance computed next is
            // overwritten by GetStressPointValue.
            foreach (Point polypoint in contour.GetAllNodes())
            {
                Double y = Geometry.GeomItemPresentation.GeomSecHelper.ConvertToVirtual2DDist(contour, transfStrain, polypoint);
                Double value = 0;
                Boolean hasValue = ReinfSectResultsCommonHelper.GetStressPointValue(reinforcedSection, concreteOnlyreinforcedSection,
                                                                                    rebarResult, contour, strain, orientation, 
                                                                                    polypoint, out y, out value);
                
                if (!HandyMath.IsZero(value, 1.0E-3))
                {
                    if (HandyMath.IsEqual(value, lowerNeutralAxisPosition, 0.001) || HandyMath.IsEqual(value, upperNeutralAxisPosition, 0.001))
                    {
                        // Only text is drawn, with no leader, at X = commonFactor * value.
                        Point transPointAN = transImage.Transform(polypoint);
                        Double textScale = commonFactor * value;
                        Point transfNANode = transNA.Transform(transPointAN);
                        Point textPoint = new Point(textScale, transfNANode.Y);
                        Scene2D.TextAlign textAlign = HandyMath.IsLess(value * valueFactor, 0d, 1.0E-10) ? Scene2D.TextAlign.BaseLeft : Scene2D.TextAlign.BaseRight;
                        if (cutIsVertical)
                        {
                            textAlign = HandyMath.IsLess(value * valueFactor, 0d, 1.0E-10) ? Scene2D.TextAlign.BaseRight : Scene2D.TextAlign.BaseLeft;
                        }
                        scene.DrawText((string)StrC.Convert(value, typeof(double), null, null), ConcreteResultsResources.FontIndex, textPoint,
                                       alignmentAngle, textAlign, Scenography2D.GetFont(string.Empty, fontColor), null);
                        // Returning stops at the first match, so a node matching the other limit
                        // is not labelled.
                        return;
                    }
                }
            }
        }
    }
}
