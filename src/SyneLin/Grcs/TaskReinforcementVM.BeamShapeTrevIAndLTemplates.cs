#region

using System.Collections.Generic;
using SyneLin.Common.PlugIn;
using SyneLin.WsBase;
using SyneLin.WsLibCssService;
using PrideZa.Common;
using TaskButton = Telerik.Windows.Controls.RadRibbonButton;

#endregion

namespace SyneLin.Grcs
{
	public partial class TaskReinforcementVM : VMControllerChild<GrcsEditorVM, ReinforcementSetupDataWr, IGrcsEditorDAL>, ITaskReinforcement
    {
		#region Different Shapes

		/// <summary>
		/// Returns exactly two buttons on either branch: the 4-cut TT template followed by its
		/// non-uniform counterpart.
		/// </summary>
		private IList<TaskButton> BeamShapeDoubledTTemplates()
		{

			// The limit state is read from the service on every call, so the buttons follow the
			// current limit-state data. Both branches add buttons in the same order, so a button's
			// position means the same template in either list.
			if (IsCSAlimitStateDes(myService.LimitStateDataWr))
			{
				var lTemplatesCutON = new List<TaskButton>();
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.TTSect4CutZDown.ToString(), ReinfSectItem_GUID.TTSect4CutZDown.GetDescription()));
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.TTSect4CutNonUniformZDown.ToString(), ReinfSectItem_GUID.TTSect4CutNonUniformZDown.GetDescription()));
				return lTemplatesCutON;
			}

			var lTemplates = new List<TaskButton>();
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.TTSect4Cut.ToString(), ReinfSectItem_GUID.TTSect4Cut.GetDescription()));
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.TTSect4CutNonUniform.ToString(), ReinfSectItem_GUID.TTSect4CutNonUniform.GetDescription()));
			return lTemplates;

		}

		/// <summary>
		/// Returns four buttons on either branch, ordered 2-cut, 4-cut, 2-cut non-uniform, 4-cut
		/// non-uniform.
		/// </summary>
		private IList<TaskButton> BeamShapeTrevTemplates()
        {
			
			// Same test as the other builders: true selects the ZDown members, false the plain
			// ones. The ordering within the list does not change.
			if (IsCSAlimitStateDes(myService.LimitStateDataWr))
			{
				var lTemplatesCutON = new List<TaskButton>();
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.TSectRev2CutZDown.ToString(), ReinfSectItem_GUID.TSectRev2CutZDown.GetDescription()));
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.TSectRev4CutZDown.ToString(), ReinfSectItem_GUID.TSectRev4CutZDown.GetDescription()));
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.TSectRev2CutNonUniformZDown.ToString(), ReinfSectItem_GUID.TSectRev2CutNonUniformZDown.GetDescription()));
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.TSectRev4CutNonUniformZDown.ToString(), ReinfSectItem_GUID.TSectRev4CutNonUniformZDown.GetDescription()));
				return lTemplatesCutON;
			}

			var lTemplates = new List<TaskButton>();
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.TSectRev2Cut.ToString(), ReinfSectItem_GUID.TSectRev2Cut.GetDescription()));
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.TSectRev4Cut.ToString(), ReinfSectItem_GUID.TSectRev4Cut.GetDescription()));
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.TSectRev2CutNonUniform.ToString(), ReinfSectItem_GUID.TSectRev2CutNonUniform.GetDescription()));
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.TSectRev4CutNonUniform.ToString(), ReinfSectItem_GUID.TSectRev4CutNonUniform.GetDescription()));
			return lTemplates;

		}

		/// <summary>
		/// Like BeamShapeTrevTemplates, but offers only the two 2-cut TSectRevHaunchFlange
		/// templates, uniform then non-uniform.
		/// </summary>
		private IList<TaskButton> BeamShapeTrev1Templates()
		{
			
			if (IsCSAlimitStateDes(myService.LimitStateDataWr))
			{
				var lTemplatesCutON = new List<TaskButton>();
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.TSectRevHaunchFlange2CutZDown.ToString(), ReinfSectItem_GUID.TSectRevHaunchFlange2CutZDown.GetDescription()));
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.TSectRevHaunchFlange2CutNonUniformZDown.ToString(), ReinfSectItem_GUID.TSectRevHaunchFlange2CutNonUniformZDown.GetDescription()));
				return lTemplatesCutON;
			}

			var lTemplates = new List<TaskButton>();
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.TSectRevHaunchFlange2Cut.ToString(), ReinfSectItem_GUID.TSectRevHaunchFlange2Cut.GetDescription()));
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.TSectRevHaunchFlange2CutNonUniform.ToString(), ReinfSectItem_GUID.TSectRevHaunchFlange2CutNonUniform.GetDescription()));
			return lTemplates;

		}

		/// <summary>
		/// Mirrors BeamShapeTrev1Templates using the TSectRevHaunchWall members, so it also returns
		/// two buttons.
		/// </summary>
		private IList<TaskButton> BeamShapeTrev2Templates()
		{

			if (IsCSAlimitStateDes(myService.LimitStateDataWr))
			{
				var lTemplatesCutON = new List<TaskButton>();
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.TSectRevHaunchWall2CutZDown.ToString(), ReinfSectItem_GUID.TSectRevHaunchWall2CutZDown.GetDescription()));
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.TSectRevHaunchWall2CutNonUniformZDown.ToString(), ReinfSectItem_GUID.TSectRevHaunchWall2CutNonUniformZDown.GetDescription()));
				return lTemplatesCutON;
			}

			var lTemplates = new List<TaskButton>();
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.TSectRevHaunchWall2Cut.ToString(), ReinfSectItem_GUID.TSectRevHaunchWall2Cut.GetDescription()));
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.TSectRevHaunchWall2CutNonUniform.ToString(), ReinfSectItem_GUID.TSectRevHaunchWall2CutNonUniform.GetDescription()));
			return lTemplates;

		}

		/// <summary>
		/// Same four-button layout as BeamShapeTrevTemplates (2-cut, 4-cut, then their non-uniform
		/// forms), built from the ISect members.
		/// </summary>
		private IList<TaskButton> BeamShapeITemplates()
		{
			
			if (IsCSAlimitStateDes(myService.LimitStateDataWr))
			{
				var lTemplatesCutON = new List<TaskButton>();
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.ISect2CutZDown.ToString(), ReinfSectItem_GUID.ISect2CutZDown.GetDescription()));
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.ISect4CutZDown.ToString(), ReinfSectItem_GUID.ISect4CutZDown.GetDescription()));
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.ISect2CutNonUniformZDown.ToString(), ReinfSectItem_GUID.ISect2CutNonUniformZDown.GetDescription()));
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.ISect4CutNonUniformZDown.ToString(), ReinfSectItem_GUID.ISect4CutNonUniformZDown.GetDescription()));
				return lTemplatesCutON;
			}

			var lTemplates = new List<TaskButton>();
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.ISect2Cut.ToString(), ReinfSectItem_GUID.ISect2Cut.GetDescription()));
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.ISect4Cut.ToString(), ReinfSectItem_GUID.ISect4Cut.GetDescription()));
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.ISect2CutNonUniform.ToString(), ReinfSectItem_GUID.ISect2CutNonUniform.GetDescription()));
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.ISect4CutNonUniform.ToString(), ReinfSectItem_GUID.ISect4CutNonUniform.GetDescription()));
			return lTemplates;

		}

		/// <summary>
		/// Only the 2-cut ISectHaunchFlange templates are offered here, uniform then non-uniform,
		/// giving two buttons on each branch.
		/// </summary>
		private IList<TaskButton> BeamShapeIGeneralTemplates()
		{
			
			if (IsCSAlimitStateDes(myService.LimitStateDataWr))
			{
				var lTemplatesCutON = new List<TaskButton>();
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.ISectHaunchFlange2CutZDown.ToString(), ReinfSectItem_GUID.ISectHaunchFlange2CutZDown.GetDescription()));
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.ISectHaunchFlange2CutNonUniformZDown.ToString(), ReinfSectItem_GUID.ISectHaunchFlange2CutNonUniformZDown.GetDescription()));
				return lTemplatesCutON;
			}

			var lTemplates = new List<TaskButton>();
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.ISectHaunchFlange2Cut.ToString(), ReinfSectItem_GUID.ISectHaunchFlange2Cut.GetDescription()));
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.ISectHaunchFlange2CutNonUniform.ToString(), ReinfSectItem_GUID.ISectHaunchFlange2CutNonUniform.GetDescription()));
			return lTemplates;

		}

		/// <summary>
		/// Returns true when the project's basic metadata category is any of the four
		/// TreeSecSquareHaunch categories. Outside and Inside, Up and Down all count, so the Down
		/// categories also yield true. Any other category yields false.
		/// </summary>
		private bool ShapeLUp()
		{
			// res starts false and is set only inside the callback. If the callback has not run by
			// the time GetCssProjectBasicMetaData returns, the method returns false.
			var res = false;
			myService.GetCssProjectBasicMetaData(res2 => res = 
			(res2.Data.Category == PrideZa.BimCommunicationObjects.CssProjectBasicMetaData.ProjectCategory.TreeSecSquareHaunchOutsideUp
			|| res2.Data.Category == PrideZa.BimCommunicationObjects.CssProjectBasicMetaData.ProjectCategory.TreeSecSquareHaunchInsideUp
			|| res2.Data.Category == PrideZa.BimCommunicationObjects.CssProjectBasicMetaData.ProjectCategory.TreeSecSquareHaunchOutsideDown
			|| res2.Data.Category == PrideZa.BimCommunicationObjects.CssProjectBasicMetaData.ProjectCategory.TreeSecSquareHaunchInsideDown));
			return res;
		}

		/// <summary>
		/// Picks one of four button pairs from two tests: the limit-state check and ShapeLUp. For
		/// example, if IsCSAlimitStateDes is false and the category is
		/// TreeSecSquareHaunchInsideDown, shapeLUp is true, so the list is LShapeRightUp2Cut then
		/// LShapeRightUp2CutNonUniform.
		/// </summary>
		private IList<TaskButton> BeamShapeLrTemplates()
		{
			// ShapeLUp is called once, before the limit-state test. The metadata request is
			// therefore made on every call, whichever branch is taken.
			var shapeLUp = ShapeLUp();
			if (IsCSAlimitStateDes(myService.LimitStateDataWr))
			{
				// Inside the ZDown branch, the category decides between RightUp and RightDown.
				// Each list still puts the uniform template before the non-uniform one.
				if (shapeLUp)
				{
					var lTemplatesCutON = new List<TaskButton>();
					lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.LShapeRightUp2CutZDown.ToString(), ReinfSectItem_GUID.LShapeRightUp2CutZDown.GetDescription()));
					lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.LShapeRightUp2CutNonUniformZDown.ToString(), ReinfSectItem_GUID.LShapeRightUp2CutNonUniformZDown.GetDescription()));
					return lTemplatesCutON;
				}
				else
				{
					var lTemplatesCutON = new List<TaskButton>();
					lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.LShapeRightDown2CutZDown.ToString(), ReinfSectItem_GUID.LShapeRightDown2CutZDown.GetDescription()));
					lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.LShapeRightDown2CutNonUniformZDown.ToString(), ReinfSectItem_GUID.LShapeRightDown2CutNonUniformZDown.GetDescription()));
					return lTemplatesCutON;
				}
			}

			// This point is reached only when the limit-state test failed, so the plain
			// (non-ZDown) RightUp or RightDown pair is returned.
			if (shapeLUp)
			{
				var lTemplates = new List<TaskButton>();
				lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.LShapeRightUp2Cut.ToString(), ReinfSectItem_GUID.LShapeRightUp2Cut.GetDescription()));
				lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.LShapeRightUp2CutNonUniform.ToString(), ReinfSectItem_GUID.LShapeRightUp2CutNonUniform.GetDescription()));
				return lTemplates;
			}
			else
			{
				var lTemplates = new List<TaskButton>();
				lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.LShapeRightDown2Cut.ToString(), ReinfSectItem_GUID.LShapeRightDown2Cut.GetDescription()));
				lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.LShapeRightDown2CutNonUniform.ToString(), ReinfSectItem_GUID.LShapeRightDown2CutNonUniform.GetDescription()));
				return lTemplates;
			}
		}

		/// <summary>
		/// Does not call ShapeLUp. The Left Down and Left Up templates are offered together, so
		/// both branches return four buttons.
		/// </summary>
		private IList<TaskButton> BeamShapeLlTemplates()
		{
			if (IsCSAlimitStateDes(myService.LimitStateDataWr))
			{
				// Down comes before Up within each pair, and both uniform templates precede both
				// non-uniform ones. The plain branch below uses the same order.
				var lTemplatesCutON = new List<TaskButton>();
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.LShapeLeftDown2CutZDown.ToString(), ReinfSectItem_GUID.LShapeLeftDown2CutZDown.GetDescription()));
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.LShapeLeftUp2CutZDown.ToString(), ReinfSectItem_GUID.LShapeLeftUp2CutZDown.GetDescription()));
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.LShapeLeftDown2CutNonUniformZDown.ToString(), ReinfSectItem_GUID.LShapeLeftDown2CutNonUniformZDown.GetDescription()));
				lTemplatesCutON.Add(CreateTemplateButton(ReinfSectItem_GUID.LShapeLeftUp2CutNonUniformZDown.ToString(), ReinfSectItem_GUID.LShapeLeftUp2CutNonUniformZDown.GetDescription()));
				return lTemplatesCutON;
			}

			var lTemplates = new List<TaskButton>();
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.LShapeLeftDown2Cut.ToString(), ReinfSectItem_GUID.LShapeLeftDown2Cut.GetDescription()));
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.LShapeLeftUp2Cut.ToString(), ReinfSectItem_GUID.LShapeLeftUp2Cut.GetDescription()));
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.LShapeLeftDown2CutNonUniform.ToString(), ReinfSectItem_GUID.LShapeLeftDown2CutNonUniform.GetDescription()));
			lTemplates.Add(CreateTemplateButton(ReinfSectItem_GUID.LShapeLeftUp2CutNonUniform.ToString(), ReinfSectItem_GUID.LShapeLeftUp2CutNonUniform.GetDescription()));
			return lTemplates;
		}
		#endregion Different Shapes
	}
}
