/*
 * Draws the first member of a 2D model into a scene. Model content and annotations go partly into
 * the caller's scene and partly into a separate model scene. The model scene, an optional
 * reference scene and an optional top scale ruler are then nested into the caller's scene.
 * AppendScenePair replaces the caller's scene with a new one holding the ruler followed by the
 * previous content.
 */
using System;
using System.Linq;
using System.Windows;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ResultsStorage;
using CI.ResultsStorage.Extensions;
using CI.ServicesPresentTypes;
using CI.PresentationStrategy;
using CI.SceneDrw2D;
using CI.ServiceTypes.Results;
using CI.Presentation2D;
using CI.Math;
using SyneLin.DRDesign;
using CI.Presenter.Materials;
using CI.Presenter.Loads;
using SyneLin.Controls.Helpers;
using SyneLin.DRDesignCalculator;
using System.Windows.Media.Media3D;
using SyneLin.Controls.UI;
using static SyneLin.DRDesignPresenter.LimitStates;
using AnalysisModel;
using CI.Messaging;


namespace SyneLin.DRDesignPresenter
{
	public static partial class DRModel2DPresenter
	{
		private static void RenderMember(IDRModel2D c_model, ref Scene2D c_scene,
		  DRModel2DPresenterSetup c_setup)
		{
			var member = c_model.FirstMember();
			// Only the first member is drawn, and a model with no members leaves the scene
			// unchanged.
			if (member == null) return;

			Scene2D topScene = null;
			if (c_setup.IncludeTopScaleRuler)
			{
				var basicUnit = UnitConverterFactory.
				  GetBasicUnit(UnitConverter.Instance.GetUnitType(UnitsEnum.Millimeter));
				// The basic unit of millimetre's unit type decides which ruler is built, and two
				// unit names select the special-unit variant.
				if (!string.Equals(basicUnit.Name, "unit_a") && !string.Equals(basicUnit.Name, "unit_b"))
				{
					topScene = add_topScaleRuler(member, c_setup);
				}
				else
				{
					topScene = add_topScaleRulerSpecialUnit(member, c_setup);
				}
			}
			Scene2D refScene = null;
			Scene2D modelScene = new Scene2D();
			// refScene is passed by reference and is added to the caller's scene further down only
			// if this call leaves it non-null.
			CI.Presenter.General2D.Model2DPresenter.PresentModelInside(c_model, c_scene, c_setup, ref refScene, modelScene, 0d);
			DrawBearingPlates(c_model, c_scene, modelScene, c_setup);
			addOvertakingWidth(c_model, c_scene, modelScene, c_setup);
			addVariableWidth(c_model, c_scene, modelScene, c_setup);
			addBorderWidth(c_model, c_scene, modelScene, c_setup);
			PresentModel(c_model, c_scene, modelScene, c_setup);
			DrawModel(c_model, c_scene, c_setup, false);
			addSolverData(c_model, c_scene, c_setup, false);
			// In deformed-shape mode, only solver data items that are cut lines get drawn, using
			// the setup's transform.
			if (c_setup.IsDeformedShape)
			{
				var cs = getTransformMatrix(c_setup);
				var solverData = member.getSolverData();
				foreach (var item in solverData.Where(d => d as CutLine2D != null))
				{
					DrawCutLine(cs, member, item as CutLine2D, c_scene);
				}
			}
			Rect rect = modelScene.Bounds;
			// An empty model scene is not nested, so no blank frame is added.
			if (!rect.IsEmpty)
			{
				var frame = c_scene.AddScene(modelScene, 1, 0, default(Point), "", null, "");
			}


			if (refScene != null)
			{
				var item = c_scene.AddScene(refScene, 1, 0, default(Point), "", null, "");
			}
			// This wraps the caller's scene as it stands at this point and replaces the reference,
			// so the columns added below land in the new outer scene.
			AppendScenePair(ref c_scene, topScene);

			if (c_setup.GetDataContext<WallPresentType>() != WallPresentType.Axis)
			{
				addColumns(c_model, c_scene, c_setup);
			}
		}

		private static void AppendScenePair(ref Scene2D initialScene, Scene2D subScene)
		{
			// A null or empty sub-scene leaves initialScene untouched.
			if (subScene == null || subScene.IsEmpty) return;

			Scene2D tempScene = new Scene2D();
			ISceneItem item1 = tempScene.AddScene(initialScene, 1, 0, default(Point), "", null, "");
			initialScene = new Scene2D();
			// The sub-scene is added before the wrapper of the old content, so its item comes
			// first.
			ISceneItem item2 = initialScene.AddScene(subScene, 1, 0, default(Point), "", null, "");
			ISceneItem item3 = initialScene.AddScene(tempScene, 1, 0, default(Point), "", null, "");
		}
	}
}
