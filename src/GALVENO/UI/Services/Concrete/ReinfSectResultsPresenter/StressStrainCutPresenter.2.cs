/*
 * Draws a sectional stress or strain diagram for a reinforced section by walking the edges of its
 * polygon contour. For each edge it keeps the part the current mode selects and splits that part
 * where the endpoint strain crosses the section height value. Each kept piece is sampled at
 * spacing below 0.1, and a vertical value is queried at every sample. The sample is rotated into
 * the view frame and plotted with that value as X against its projected Y. Pieces reaching the
 * height value form a filled diagram in the given colour; pieces below it form a green outline,
 * and every sample gets a hatch line from the axis.
 */
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    using CI.Common;
    using GALVENO.Common.BasicShapes;
    using GALVENO.Common.Extensions;
    using GALVENO.Concrete;
    using GALVENO.Concrete.BasicShapes;
    using GALVENO.Concrete.ConcreteShear;
    using GALVENO.Concrete.Results;
    using GALVENO.Concrete.Results.ConditionResults;
    using GALVENO.Concrete.Results.ConditionResults.SLS;
    using GALVENO.Concrete.Results.DesignResults;
    using GALVENO.Concrete.Results.DesignResults.SLS;
    using GALVENO.Concrete.Results.DesignResults.Summaries;
    using GALVENO.ConcreteResults.Draw;
    using GALVENO.Geometry2D.Base;
    using GALVENO.Geometry2D.Curves;
    using CI.Geometry3D;
    using CI.Math;
    using GALVENO.Math.Base;
    using GALVENO.Math.Base.FieldFunc0;
    using GALVENO.Math.Base.FieldFunc2;
    using CI.Presentation2D.Properties;
    using CI.SceneDrw2D;
    using GALVENO.Services.Concrete;
    using GALVENO.Services.Concrete.ConcreteShear;
    using GALVENO.Services.Concrete.Results;
    using GALVENO.Services.Concrete.Results.DesignResults;
    using GALVENO.Services.Concrete.SectionModel;
    using GALVENO.Services.GeomBase.Content;
    using GALVENO.Services.GeomBase.ResultModel;
    using GALVENO.Services.GeomBase.Style;
    using GALVENO.UI.Services.Concrete.SectionModel;
    using GALVENO.UI.Services.GeomBase.Content;
   
    /// <summary>
    /// Результаты по напряженно-деформированному сотоянию с учетом арматуры.
    /// </summary>
    public static partial class StressStrainCutPresenter
    {
        /// <summary>
        /// Returns without drawing when the plane deformation cannot be computed. angle_plane and
        /// angle_vert are in radians, and scale turns the vertical value into a horizontal drawing
        /// offset. section must be a ModelPolygonComponent, because its contour is read through
        /// that cast.
        /// </summary>
        private static void DrawStressStrainCut(
            IReinforcedSectModel reinforcedSect,
            IReinforcedSectModel reinforcedSectDef,
            ISectCompModel section,
            PlaneDeformation pldef,
            IList<IResultComponentBase> m_Id,
            PlaneDeformationType m_PlaneDeformationType,
            double angle_vert,
            double scale,
            Color angle_color,
            Scene2D scene,
            double angle_plane)
        {
            // m1/m2 hold the piece of the current edge drawn in angle_color, and m1def/m2def hold
            // the piece drawn in green.
            Point m1;
            Point m2;
            Point m1def;
            Point m2def;
            // pd is used only to classify contour vertices by strain; the plotted values come from
            // GetStrainStressAt, which is given pldef and the type itself.
            PlaneDeformation pd = m_PlaneDeformationType.CalcStressStrain(
                pldef,
                section,
                m_Id);

            if (pd == null)
                return;
            Matrix RotMatr = new Matrix();
            // WPF Matrix.Rotate takes degrees, hence the conversion from radians.
            RotMatr.Rotate(angle_plane * 180 / Math.PI);


            // When true, whole edges are used whatever their strain sign; otherwise only edges
            // with a negative-strain end are used, and their positive part is cut away.
            bool current_condition =
                   m_PlaneDeformationType == PlaneDeformationType.InitialsPlane //Расчет по начальным деформациям
                || (m_PlaneDeformationType == PlaneDeformationType.FinalsPlane //Расчет по конечным деформациям
                    && (reinforcedSect.IsTreiningReinfSReinfNRC(m_Id))
                   );

            Matrix RotMatr2 = new Matrix();
            // Applied after RotMatr; only the Y of the result is kept as the diagram's ordinate.
            RotMatr2.Rotate(-angle_vert * 180 / Math.PI);
            Scene2D.Pen pen = new Scene2D.Pen(angle_color, 0);
            Scene2D.Pen pen2 = new Scene2D.Pen(Common.Extensions.ColorExtension.Green(), 0);


            // Samples are appended in contour order, so each list becomes one polyline: pointscc
            // for pieces reaching height, pointscc2 for pieces below it.
            IList<Point> pointscc = new List<Point>();
            IList<Point> pointscc2 = new List<Point>();

            double height = 1, height_pl = 1;
            // height is the strain threshold used below to split each edge.
            Sections.GetSectHeight(section, out height, out height_pl);

            int i = 1;
            // Upper bound on the spacing between samples along an edge, in contour units.
            const double step = 0.1;
            // Edge i runs from vertex i-1 to vertex i, so the loop visits Count-1 edges.
            while (i <  (section as ModelPolygonComponent).Contour.Count() )
            {
                m1 = (section as ModelPolygonComponent).Contour[i - 1];
                m2 = (section as ModelPolygonComponent).Contour[i];
                double y1 = section.GetStrainAt(pd, m1);
                double y2 = section.GetStrainAt(pd, m2);
                if ((y1 < -1e-10 || y2 < -1e-10) || current_condition)
                {
                    // Skips edges whose ends both have near-zero strain, which also keeps the
                    // zero-crossing denominator below nonzero.
                    if (Math.Abs(Math.Abs(y1) + Math.Abs(y2)) > 1e-9)
                    {
                        if (y1 > 1e-10 || y2 > 1e-10)
                        {
                            if (!current_condition)
                            {
                                // Zero-strain point by linear interpolation at fraction
                                // |y1|/(|y1|+|y2|) from m1. Because a negative end exists here,
                                // the ends have opposite signs. For example, y1=0.002 and
                                // y2=-0.001 put the point 2/3 of the way to m2, and m1 moves there
                                // so only the negative part remains.
                                double yy1 = (m2.X - m1.X) / (Math.Abs(y1) + Math.Abs(y2)) * Math.Abs(y1) + m1.X;
                                double yy2 = (m2.Y - m1.Y) / (Math.Abs(y1) + Math.Abs(y2)) * Math.Abs(y1)
                                             + m1.Y;

                                if (y1 > 1e-10)
                                {
                                    m1 = new Point(yy1, yy2);
                                }
                                else
                                {
                                    m2 = new Point(yy1, yy2);
                                }
                            }
                        }

                        // Default points (0,0) mark an empty piece; its zero length makes the
                        // drawing loops skip it. If both ends reach height, this piece stays empty
                        // and the whole edge is drawn in angle_color.
                        m1def = new Point();
                        m2def = new Point();
                        if (y1 < height - 1e-10 || y2 < height - 1e-10)
                        {
                            // With both ends below height, the whole edge goes to the green piece
                            // and the main piece is emptied.
                            if (y1 < height - 1e-10 && y2 < height - 1e-10)
                            {
                                m1def = m1;
                                m2def = m2;
                                m1 = new Point();
                                m2 = new Point();
                            }
                            else if (Math.Abs(Math.Abs(y1) + Math.Abs(y2)) > 1e-9)
                            {
                                // Point where strain equals height, at fraction
                                // |y1-h|/(|y1-h|+|y2-h|) from m1. For example, h=1, y1=0.5 and
                                // y2=2 give 0.5/1.5, which is one third of the edge.
                                double yy1 =
                                    (m2.X - m1.X) / (Math.Abs(y1 - height) + Math.Abs(y2 - height)) * Math.Abs(y1 - height) +
                                    m1.X;
                                double yy2 =
                                    (m2.Y - m1.Y) / (Math.Abs(y1 - height) + Math.Abs(y2 - height)) * Math.Abs(y1 - height) +
                                    m1.Y;

                                // The end below height keeps the green piece up to the crossing,
                                // and the other end keeps the main piece from it.
                                if (y1 < height - 1e-10)
                                {
                                    m1def = m1;
                                    m2def = new Point(yy1, yy2);
                                    m1 = new Point(yy1, yy2);
                                }
                                else
                                {
                                    m1def = new Point(yy1, yy2);
                                    m2def = m2;
                                    m2 = new Point(yy1, yy2);
                                }
                            }
                        }

                        if (Math.Abs(m1.Distance(m2)) > 1e-10)
                        {
                            // k = floor(length/step)+1 divisions give k+1 samples including both
                            // ends, so the spacing stays below step. For example, a length of 0.25
                            // gives k=3 and samples at 0, 1/3, 2/3 and 1 of the edge.
                            for (int k = (int)(m1.Distance(m2) / step) + 1, j = 0; j <= k; j++)
                            {
                                Point view_point2d =
                                    new Point(
                                        m1.X + (m2.X - m1.X) / k * j,
                                        m1.Y + (m2.Y - m1.Y) / k * j);
                           

                                double Epsilon_hrz;
                                double Epsilon_vert;

                                // Only Epsilon_vert is plotted; Epsilon_hrz is filled by the call
                                // but not drawn.
                                reinforcedSect.GetStrainStressAt(
                                    reinforcedSectDef,
                                    m_Id,
                                    section,
                                    pldef,
                                    m_PlaneDeformationType,
                                    view_point2d,
                                    out Epsilon_hrz,
                                    out Epsilon_vert);


                                Point point1 = RotMatr.Transform(view_point2d);
                                
                                var zz = Epsilon_vert * scale;
                                Point point2 = RotMatr2.Transform(point1);

                                // The scaled value becomes X and the rotated position's Y becomes
                                // the ordinate, so the diagram stands against a vertical axis at
                                // X=0.
                                Point point3 = new Point(zz, point2.Y);
                                pointscc.Add(point3);

                                Point po = new Point(0, point3.Y);
                                // Hatch line from the axis to the diagram value at this ordinate.
                                Scene2DExtension.AddLine(scene, po, point3, pen);
                            }
                        }

                        // Same sampling as above, for the piece below height, drawn with the green
                        // pen into pointscc2.
                        if (Math.Abs(Math.Abs(m1def.Distance(m2def)) - 0) > 1e-10)
                        {
                            for (int k = (int)(m1def.Distance(m2def) / step) + 1, j = 0; j <= k; j++)
                            {
                                Point view_point2d = new Point(
                                    m1def.X + (m2def.X - m1def.X) / k * j,
                                    m1def.Y + (m2def.Y - m1def.Y) / k * j);

                                double Epsilon_hrz;
                                double Epsilon_vert;

                                reinforcedSect.GetStrainStressAt(
                                    reinforcedSectDef,
                                    m_Id,
                                    section,
                                    pldef,
                                    m_PlaneDeformationType,
                                    view_point2d,
                                    out Epsilon_hrz,
                                    out Epsilon_vert);


                                Point point1 = RotMatr.Transform(view_point2d);
                                var zz = Epsilon_vert * scale;
                                Point point2 = RotMatr2.Transform(point1);

                                

                                Point point3 = new Point(zz, point2.Y);
                                pointscc2.Add(point3);

                                Point po = new Point(0, point3.Y);
                                Scene2DExtension.AddLine(scene, po, point3, pen2);
                            }
                        }
                    }
                }

                i++;
            }

            Scene2D.Brush brush = new Scene2D.Brush(Presentation2D.Properties.Settings.Default.clrStressDiagramColor);
            // Closed, filled polyline through all main samples. Samples from separate edges are
            // joined in order, so gaps between pieces are bridged by straight segments.
            Scene2DExtension.AddPolyline(scene, pointscc, true, pen, brush, null);

            // The green polyline is passed no brush, so only its outline is drawn.
            Scene2DExtension.AddPolyline(scene, pointscc2, true, pen2, null);
        }
    }
}
