/*
 * For each scene that also has an entry in the force dictionary, draws two arrows from a point
 * just inside the corner of the scene's bounding rectangle and labels each tip "kN". The first
 * arrow follows the force vector and the second follows the same vector with X negated. Arrow size
 * scales with the smaller side of the rectangle.
 */
using CI.Common.General;
using CI.Geometry;
using CI.Geometry.CompPath;
using CI.LeaderControl;
using CI.Math;
using CI.Presentation2D;
using CI.ResultsStorage;
using CI.SceneDrw2D;
using SyneLin.Design;
using SyneLin.DRDesign;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.Helpers;
using SyneLin.DRDesignPresenter.Helpers.Enums;
using SyneLin.Geometry.CompPath;
using PrideZa.ActiveTextEngine;
using PrideZa.BlockOperations.Drawing.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Scene2D = CI.SceneDrw2D.Scene2D;

namespace SyneLin.DRDesignPresenter
{
	public static partial class DRResult2DPresenter
	{
		private static void DrawReinforcementResults(IDictionary<Scene2D, ReinforcementScene> _memberSceneList,
		   IDictionary<Scene2D, Vector> forces, int compressed_yellow_tensed_blue_param = 0)
		{
			// A parameter of 0 gives positive yellow and negative blue; any other value swaps the
			// two colours.
			Color positive_force_color = compressed_yellow_tensed_blue_param == 0 ? ConnectionColors.CompressedYellow() : ConnectionColors.TensedBlue();

			Color negative_force_color = compressed_yellow_tensed_blue_param == 0 ? ConnectionColors.TensedBlue() : ConnectionColors.CompressedYellow();

			Scene2D.FontPattern compressedFont = Design.Drawing.HtmlDrawer.GetDefaultFontPattern3(string.Empty, positive_force_color);
			Scene2D.FontPattern tensedFont = Design.Drawing.HtmlDrawer.GetDefaultFontPattern3(string.Empty, negative_force_color);

			Scene2D.Pen positive_force_pen = ResultsHelpers2D.GetPen(positive_force_color);
			Scene2D.Pen negative_force_pen = ResultsHelpers2D.GetPen(negative_force_color);

			foreach (var kvp in _memberSceneList)
			{
				// Scenes with no force entry are skipped without drawing anything.
				if (forces.ContainsKey(kvp.Key))
				{
					var enclosingRect = kvp.Key.GetEnclosingRect();

					// Arrow scale is the shorter rectangle side over 15; for example, a 300×150
					// rectangle gives 10, with arrowheads of 10/3.
					double width = Math.Min(enclosingRect.Width, enclosingRect.Height);
					width /= 15;

					var forceVec = forces[kvp.Key];
					Vector normVec = new Vector();
					// This is the force mirrored in X, so it coincides with the force when X is
					// near zero.
					normVec = new Vector(-forceVec.X, forceVec.Y);

					// The start point is inset by a tenth of the scale, which is 1 for a scale of
					// 10.
					Point forcePoint = enclosingRect.Location + new Vector(width / 10, width / 10);

					var posForceTextAlignH = Scene2D.TextAlign.LEFT_TOP;
					var negForceTextAlignH = Scene2D.TextAlign.RIGHT_TOP;
					if (Utils.IsEqual(forceVec.Y, 0))
					{
						// A zero force gives zero-length arrows, so only the start point moves
						// right and the negative label aligns differently.
						if (Utils.IsEqual(forceVec.X, 0))
						{
							forcePoint = forcePoint + new Vector(width, 0);
							negForceTextAlignH = Scene2D.TextAlign.LEFT_BOTTOM;
						}
						else
						{
							// For a horizontal force, the start point moves down by one scale
							// along +Y, and both labels flip their alignment.
							forcePoint = forcePoint + new Vector(0, width);
							posForceTextAlignH = Scene2D.TextAlign.RIGHT_TOP;
							negForceTextAlignH = Scene2D.TextAlign.LEFT_BOTTOM;
						}
					}
					else if (!Utils.IsEqual(forceVec.X, 0))
					{
						// Reached only when both components are nonzero.
						posForceTextAlignH = Scene2D.TextAlign.LEFT_BOTTOM;
						negForceTextAlignH = Scene2D.TextAlign.LEFT_TOP;
					}

					kvp.Key.AddItem(forcePoint,
						forcePoint + forceVec * width, null, Scene2D.CommonShape.iLineArrow, width / 3,
						positive_force_pen);
					kvp.Key.AddItem(forcePoint,
						forcePoint + normVec * width, null, Scene2D.CommonShape.iLineArrow, width / 3,
						negative_force_pen);

					// Each label sits at its arrow's tip with the matching colour font.
					Scene2DItems.RealSizeLabel(kvp.Key, "kN", -0.003,
						forcePoint + forceVec * width, 0, posForceTextAlignH, compressedFont);
					Scene2DItems.RealSizeLabel(kvp.Key, "kN", -0.003,
						forcePoint + normVec * width, 0, negForceTextAlignH, tensedFont);
				}
			}
		}
	}
}
