/*
 * Draws a material's stress-strain diagram polyline as a picture scene for an HTML report chapter.
 * The constructor hands null and two false flags to the base class, stores the polyline, then
 * builds the scene at once, so DiagramPolyline must be assigned before CreatePictureScene runs.
 */
using System.Collections.Generic;
using SyneLin.DRDesign;
using CI.Common;
using GALVENO.UI.Presentation2D;
using SyneLin.DRDesignPresenter;
using CI.Common.UnitConverters;
using CI.Geometry2D;

namespace DRDModeler.Report.HtmlReport.Chapters
{
    public class MaterialsDiagramUserPicture : PictureBase
    {
        public MaterialsDiagramUserPicture(IPolyLine2D diagramPolyline, string outputDir, double scale) : base(null, outputDir, scale, false, false)
        {
            DiagramPolyline = diagramPolyline;

            CreatePictureScene();
        }

        public IPolyLine2D DiagramPolyline { get; protected set; }

        protected override void CreatePictureScene()
        {
            GraphSetting graphSetting = new GraphSetting();
            // X values go through the strain converter and Y values through the stress converter,
            // with the axes labelled epsilon and sigma to match.
            graphSetting.ConvertorX = new StrainConverter();
            graphSetting.ConvertorY = new StressConverter();
            graphSetting.DepictAxisX = "\u03b5";
            graphSetting.DepictAxisY = "\u03c3";
            bool fromCalc = true;

            this.PictureScene = DRDGraphPresenter.PresentGraph(DiagramPolyline, graphSetting, fromCalc, (IList<int>)null);
            // The size is read from the bounds of the scene just built.
            this.SceneWidth = PictureScene.Bounds.Width;
            this.SceneHeight = PictureScene.Bounds.Height;
        }
    }
}
