/*
 * Helpers for a 3D presenter: one runs a polyline's XY coordinates through a 2D matrix and keeps
 * each point's Z, and two wrap point pairs into angular dimension and auxiliary line view models.
 * They share no state, and each call builds new objects.
 */
using SyneLin.DRDesign;
using CI.Geometry3D;
using System.Windows.Media;
using CI.Presentation3D;
using CI.GraphicModel;
using System.Collections.Generic;
using CI.VelsadexAdapter;
using System.Windows;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel3DPresenter
    {
        static private IPolyLine3D ProjectPolyLine3DToViewXY( IPolyLine3D polyLine3D, Matrix mViewY )
        {

            IPolyLine3D res = new PolyLine3D();
            // Only line segments are copied, so segments of other types are dropped and the result
            // can hold fewer segments than the input.
            foreach (ISegment3D segment3D in polyLine3D.Segments)
            {

                Point s3D = new Point( segment3D.StartPoint.X, segment3D.StartPoint.Y );
                Point e3D = new Point( segment3D.EndPoint.X, segment3D.EndPoint.Y );
                
                // Matrix.Transform includes the matrix offset, so an offset of (5,0) maps (1,2) to
                // (6,2).
                Point s = mViewY.Transform( s3D );
                Point e = mViewY.Transform( e3D );


                if (segment3D is ILineSegment3D)
                    res.Add( new LineSegment3D( GetPoint3D( s, segment3D.StartPoint.Z ), GetPoint3D( e, segment3D.EndPoint.Z ) ) );
            }
            return res;
        }

        static private DimLineAngularVM CreateDimLineAngularVM(IPoint3D PtS, IPoint3D PtE, double ofst, double scale)
        {
            DimLineAngularVM retDLAVM = new DimLineAngularVM( PtS, PtE, ofst, new Vector3D( 0, 1, 0 ) );
            // Scaling the default sizes by 2 doubles the arrow, text height and line width.
            retDLAVM.ArrowSize *= scale;
            retDLAVM.TextHeight *= scale;
            retDLAVM.PolylinesWidth *= scale;
            return retDLAVM;
        }
        static private AuxiliaryLineVM CreateAuxiliaryLineVM(IPoint3D PtS, IPoint3D PtE, LinePattern linePattern = LinePattern.Continuous )
        {
            // The colour comes from a new palette settings instance on each call.
            Color strokeColor = new PaletteSettingData().AuxiliaryVisible;
            List<IPolyLine3D> pl = new List<IPolyLine3D>();
            List<ISegment3D> ls = new List<ISegment3D>();
            ls.Add( new LineSegment3D( PtS, PtE ) );
            pl.Add( new PolyLine3D( ls ) );
            return new AuxiliaryLineVM( pl, strokeColor, lineThickness: 1.0f, linePattern: linePattern );
        }
    }
}
