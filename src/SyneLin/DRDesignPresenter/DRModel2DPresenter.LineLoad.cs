/*
 * Draws the line loads of a 2D model into a Scene2D. GetImpulseSegments uses FindLineLoadParam to
 * pick the load's parameter and polyline, then splits the load into segments keyed by member part.
 * DrawLineLoadImpulses walks segments of that shape and draws each one as a load glyph. With a
 * parameter, each segment gets one component oriented by the parameter's axis and angle; without
 * one, the Fx, Fz and My impulse components are drawn separately, filtered by epsilon and the
 * setup flags. Afterwards, site edges are drawn for site-referenced homogeneous loads when special
 * is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using CI.BasicTypes;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using CI.Presentation2D;
using CI.SceneDrw2D;
using GALVENO.StructModel.Loading;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel2DPresenter
    {
        private static Scene2D DrawLineLoadImpulses(IDRModel2D model, LineLoadImpulse2D lineLoad, DRModel2DPresenterSetup setup
            , IDictionary<MemberPart2D, IList<LineImpulseSegment>> lineImpulseSegments, IDictionary<Type, double> maxAmplitudes
            , double areaInternalForceTri, double scaleLoad, double epsilon
            , Color color, bool special, bool specialOnlyOne)
        {
            // One transform is built from setup and shared by every DrawLoad call below.
            Matrix mat = CreateMatrix2DModel(setup);
            Scene2D scene = new Scene2D();
            // The result picks the drawing branch for every segment; lineLoadParam is also read
            // after the loop for site edges.
            bool exists = TryGetLineLoadParam(model, lineLoad, out ILineLoadParam lineLoadParam);
            foreach (var item2 in from item in lineImpulseSegments
                                  where (item.Key as MemberPart2D) != null
                                  select item)
            {
                foreach (LineImpulseSegment item in item2.Value)
                {
                    IPoint3D pos = new Point3D(item.StartPoint.X, item.StartPoint.Y, 0.0);
                    IPoint3D pos2 = new Point3D(item.EndPoint.X, item.EndPoint.Y, 0.0);
                    LineSegment3D segment3D = new LineSegment3D(pos, pos2);
                    double z = 0.0;
                    // The local system lies in the z = 0 plane along the segment, with its origin
                    // moved to the start point.
                    IMatrix44 lcs = new Translation3D(segment3D, z);
                    lcs.Origin = pos;
                    if (exists && lineLoadParam != null)
                    {
                        LoadImpulseComponent component;
                        // Fz and Mz both map to FZ; every other axis, Fx included, is drawn as FX.
                        if (lineLoadParam.Axis != DirectionType.Fz && lineLoadParam.Axis != DirectionType.Mz)
                        {
                            LoadImpulseComponent component2 = LoadImpulseComponent.FX;
                            component = component2;
                        }
                        else
                        {
                            LoadImpulseComponent component2 = LoadImpulseComponent.FZ;
                            component = component2;
                        }
                        // The amplitude comes from the larger unscaled end value, e.g. start -3
                        // and end 2 give 3. It is passed as both start and end amplitude, so both
                        // ends share one scale.
                        double amplitude = GetAmplitudeWhichIsChoosenForDrawing(setup, maxAmplitudes, areaInternalForceTri, Math.Max(Math.Abs(item.StartValue), Math.Abs(item.EndValue)));
                        // The parameter's angle is negated here, while the fallback branch always
                        // uses 0.
                        DrawLoad(mat, scene, lineLoad, lcs, item.StartPoint, item.EndPoint, item.StartValue * scaleLoad, item.EndValue * scaleLoad, component,
                            amplitude, amplitude, -lineLoadParam.Angle, color, specialOnlyOne, new LoadDrawSettings());
                        // This sits inside the segment loop, so the concentrated marker is drawn
                        // once per segment.
                        if (DrawAsConcentratedLoadInLineLoad(setup) && special && lineLoadParam != null)
                        {
                            if (lineLoadParam.PositionType == TypeLinePosition.PositionAll && lineLoadParam.Position != null)
                            {
                                bool inUsable = false;
                                DrawConcentratedLoadForLineLoad(mat, model, scene, color, lineLoadParam.Position.Id, lineLoadParam.Value, false, inUsable, false, 0.0);
                            }
                        }
                        // Skips the per-component fallback, which is only for loads without a
                        // parameter.
                        continue;
                    }
                    // Index 0 is Fx, 1 is Fz and 2 is My, matching the flag tests and the
                    // component mapping below.
                    for (int i = 0; i < 3; i++)
                    {
                        LoadImpulse loadImpulse = item.StartImpulse;
                        // The start value is tested first; the end value is tried only if the
                        // start fails, so a component is drawn when either end passes epsilon.
                        bool toDraw = CheckValueToDraw(loadImpulse[i], epsilon);
                        if (!toDraw)
                        {
                            loadImpulse = item.EndImpulse;
                            toDraw = CheckValueToDraw(loadImpulse[i], epsilon);
                        }
                        // A component is also skipped when its flag is cleared in
                        // LoadAndReactionDrawItems.
                        if (!toDraw || ((i == 0 && (setup.LoadAndReactionDrawItems & eLoadReactionDrawItem.Fx) == 0) || ((i == 1 && (setup.LoadAndReactionDrawItems & eLoadReactionDrawItem.Fz) == 0) || (i == 2 && (setup.LoadAndReactionDrawItems & eLoadReactionDrawItem.My) == 0))))
                        {
                            continue;
                        }
                        loadImpulse = item.StartImpulse;
                        double num4 = loadImpulse[i] * scaleLoad;
                        loadImpulse = item.EndImpulse;
                        double num5 = loadImpulse[i] * scaleLoad;
                        // This second check tests the scaled values against a fixed 1e-06, so a
                        // very small scaleLoad can hide a component that passed epsilon.
                        if (num4.IsAlmostEqualTo(0.0, 1e-06) && num5.IsAlmostEqualTo(0.0, 1e-06))
                        {
                            continue;
                        }
                        double startValue = item.StartImpulse[i];
                        double endValue = item.EndImpulse[i];
                        // As in the parameter branch, the amplitude uses unscaled values, while
                        // the drawn values are scaled.
                        double amplitude2 = GetAmplitudeWhichIsChoosenForDrawing(setup, maxAmplitudes, areaInternalForceTri, Math.Max(Math.Abs(startValue), Math.Abs(endValue)));
                        LoadImpulseComponent component5 = ((i == 0) ? LoadImpulseComponent.FX : LoadImpulseComponent.FZ);
                        component5 = ((i != 2) ? component5 : LoadImpulseComponent.My);
                        DrawLoad(mat, scene, lineLoad, lcs, item.StartPoint, item.EndPoint, num4, num5, component5, amplitude2, amplitude2, 0.0, color, specialOnlyOne, new LoadDrawSettings());
                    }
                }
            }
            if (special && lineLoadParam != null && lineLoadParam.PositionType == TypeLinePosition.SiteReference_Homogen_LineLoad && lineLoadParam.Site != null)
            {
                var site = lineLoadParam.Site;
                // -1 marks an end with no member part.
                int startPartId = -1;
                if (site.Start != null)
                {
                    startPartId = site.Start.MemberPart != null ? site.Start.MemberPart.Id : -1;
                }
                int endPartId = -1;
                if (site.End != null)
                {
                    endPartId = site.End.MemberPart != null ? site.End.MemberPart.Id : -1;
                }
                if (startPartId != -1 || endPartId != -1)
                {
                    // When the ends lie on different parts, each part's edge is drawn on its own,
                    // and the end only if it has a part.
                    if (startPartId != -1 && startPartId != endPartId)
                    {
                        DrawSiteEdges(model, scene, setup, site.Start.MemberPart, site.Start.EdgeIndex);
                        if (endPartId != -1)
                        {
                            DrawSiteEdges(model, scene, setup, site.End.MemberPart, site.End.EdgeIndex);
                        }
                    }
                    else if (startPartId == endPartId)
                    {
                        // Equal ids reach here only when neither is -1, because the enclosing test
                        // rules out both being -1. So both ends exist and both edges go to one
                        // call.
                        List<int> edgeIndexes = new List<int> { site.Start.EdgeIndex, site.End.EdgeIndex };
                        DrawSiteEdges(model, scene, setup, site.Start.MemberPart, edgeIndexes);
                    }
                    else if (endPartId != -1)
                    {
                        // Only the end has a part here, because the start id is -1.
                        DrawSiteEdges(model, scene, setup, site.End.MemberPart, site.End.EdgeIndex);
                    }
                }
            }
            return scene;
        }

        private static ILineLoadParam FindLineLoadParam(IDRModel2D model, LineLoadImpulse2D lineLoad)
        {
            // Takes the first LineLoadGroup2D in the active load group whose name equals the
            // load's identifier.
            Model2DGroup model2DGroup = model.ActiveLoadGroup.ModelGroups.FirstOrDefault((Model2DGroup modelGroup) => modelGroup as LineLoadGroup2D != null && modelGroup.Name == lineLoad.Identifier);
            if (model2DGroup != null)
            {
                // Parameters with a zero value are passed over; the result is null if the
                // attribute list is null or holds no nonzero value.
                return model2DGroup.GetAttributesOfType<ILineLoadParam>()?.FirstOrDefault((ILineLoadParam item) => item.Value != 0.0);
            }
            return null;
        }

        private static IDictionary<MemberPart2D, IList<LineImpulseSegment>> GetImpulseSegments(IDRModel2D model, LineLoadImpulse2D lineLoad)
        {
            IPolyLine2D polyLine = null;
            ILineLoadParam lineLoadParam = FindLineLoadParam(model, lineLoad);
            if (lineLoadParam != null)
            {
                // The real polyline is taken without attachment to the cross-section.
                polyLine = model.GetRealLineLoad(lineLoadParam, attachedToCrossSection: false);
            }
            // Falls back to the load's own polyline when there is no parameter or GetRealLineLoad
            // returns null.
            return lineLoad.GetLineImpulses(model, polyLine ?? lineLoad.Line.PolyLine);
        }
    }
}
