/*
 * Prepares view models for the stress-field chapter. Two per-check rows for reinforcement and
 * tendon stress copy position, calculated value and limit after the base constructor has received
 * the whole result. A legend model passes five 2D scenes to a helper that prints them to .png
 * paths in outputDir, and it keeps the HtmlString returned for each.
 */
using System;
using System.IO;
using System.Web;
using static CI.Extension;
using CI.SceneDrw2D;
using DRDesign.Extensions;
using DRDModeler.DRDPlugIn;
using DRDModeler.Properties;
using DRDModeler.Report.HtmlReport.Tools;

namespace DRDModeler.Report.HtmlReport.Chapters
{
	public class StressReinfVM : StressBaseVM
	{
		public StressReinfVM(ReinforcementStressCheckResDataOneCheck reinfStress) : base(reinfStress)
		{
			DisplayExpression = reinfStress.CheckReference;

			PozX = reinfStress.Point.X;
			PozY = reinfStress.Point.Y;
			PozZ = reinfStress.Point.Z;

			Sigma = reinfStress.CalculatedValue;
			SigmaLim = reinfStress.LimitationValue;
		}
	}

	public class StressTendonVM : StressBaseVM
	{
		public StressTendonVM(TendonStressCheckResDataOneCheck tendonStress) : base(tendonStress)
		{
			DisplayExpression = tendonStress.CheckReference;

			PozX = tendonStress.Point.X;
			PozY = tendonStress.Point.Y;
			PozZ = tendonStress.Point.Z;

			Sigma = tendonStress.CalculatedValue;
			SigmaLim = tendonStress.LimitationValue;
		}
	}

	internal class StressFieldsLegendDataVM
	{
		public StressFieldsLegendDataVM(string outputDir, Scene2D tenzorScene, Scene2D bondScene, Scene2D yieldScene,
			Scene2D compressionScene, Scene2D tensionScene, string explanation)
		{
			// All five images share the tenzor scene's height-to-width ratio, so a scene 200 wide
			// and 100 high gives 0.5 and each image is 50 by 25. A width counted as zero with
			// 1e-09 would divide by zero, so a fixed ratio is used instead.
			var aspectRatio = tenzorScene.Bounds.Width.IsZero(1e-09) ? 0.6180469715698392 : tenzorScene.Bounds.Height / tenzorScene.Bounds.Width;
			var width = 50.0;
			var height = width * aspectRatio;
			// Each image gets a new GUID file name in outputDir, so building the legend again does
			// not overwrite earlier files.
			SaTTenzor = DRDesignReportHelper.PrintSceneToPngAndGetPath(width, height, Path.Combine(outputDir, Guid.NewGuid().ToString()) + ".png", 0, tenzorScene);
			SaTBond = DRDesignReportHelper.PrintSceneToPngAndGetPath(width, height, Path.Combine(outputDir, Guid.NewGuid().ToString()) + ".png", 0, bondScene);
			SaTYield = DRDesignReportHelper.PrintSceneToPngAndGetPath(width, height, Path.Combine(outputDir, Guid.NewGuid().ToString()) + ".png", 0, yieldScene);
			SaTCompression = DRDesignReportHelper.PrintSceneToPngAndGetPath(width, height, Path.Combine(outputDir, Guid.NewGuid().ToString()) + ".png", 0, compressionScene);
			SaTTension = DRDesignReportHelper.PrintSceneToPngAndGetPath(width, height, Path.Combine(outputDir, Guid.NewGuid().ToString()) + ".png", 0, tensionScene);
			SaTExplanation = explanation;
		}

		public HtmlString SaTTenzor { get; set; }

		public HtmlString SaTBond { get; set; }

		public HtmlString SaTYield { get; set; }

		public HtmlString SaTCompression { get; set; }

		public HtmlString SaTTension { get; set; }

		public string SaTExplanation { get; set; }
	}
}
