/*
 * Builds the lists of template buttons that are offered for each kind of concrete cross-section in
 * this partial view-model. Each method checks `Parent.Setup.IsCSFced()` once per call and picks
 * one of two sets of `ReinfSectItem_GUID` identifiers: the ones ending in `ZDown` when it returns
 * true, and the plain ones otherwise. Within one method both branches add the same number of
 * buttons, in the same order, with the same localized labels; only the identifier text differs.
 * Every button comes from `GetReinforcementButton`, which receives this view-model, the
 * identifier's `ToString()` text and a label from `Localization.LT`. Each call builds a new list,
 * so a caller that calls again after the setup changes gets the other set.
 */
using System.Collections.Generic;
using System.Windows;
using SyneLin.Common.MemberReinforcement;
using SyneLin.Common.LimitStates;
using System.Windows.Threading;
using SyneLin.Common.Reinforcement;
using CI.CrossSection;
using CI.CrossSection.Reinforcement;
using CI.CrossSection.Reinforcement.BarFamilies;
using CI.ServiceTypes;
using CI.Geometry2D;
using CI.Geometry2D.AuxiliaryLines;
using CI.Geometry2D.AuxiliaryLines.GeometricVariables;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using CI.CrossSection.ReinforcementRectSectionTemplates;
using SyneLin.Common;
using SyneLin.Common.Plate;
using SyneLin.Common.PlugIn;
using SyneLin.Grcs.Commands;
using SyneLin.WsLibCssService.UIModel;
using SyneLin.WsLibCssService;

namespace SyneLin.Grcs.Member
{
	public partial class TaskMemberReinforcementVM : VMControllerChild<MemberGrcsEditorVM, MemberReinforcementSetupDataWr, IGrcsEditorDAL>, ITaskReinforcement
	{
		/// <summary>
		/// Returns four buttons for a plain rectangular beam section: uniform 2 and 4 vertical
		/// cutting lines, then non-uniform 2 and 4, in that order.
		/// </summary>
		private IList<Telerik.Windows.Controls.RadRibbonButton> BeamRectangleTemplates()
		{
			// The setup is read here on each call and nothing is cached, so the set returned
			// always matches the setup as it is at call time.
			if (this.Parent.Setup.IsCSFced())
			{
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				// The first argument passes this view-model into `GetReinforcementButton`, and the
				// second passes the identifier's `ToString()` text. The label is resolved through
				// `Localization.LT` at build time.
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.RectBeam2CutZDown.ToString(), Localization.LT(Strings.Resources.Rebars_with_2_vertical_cutting_lines_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.RectBeam4CutZDown.ToString(), Localization.LT(Strings.Resources.Rebars_with_4_vertical_cutting_lines_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.RectBeam2CutNonUniformZDown.ToString(), Localization.LT(Strings.Resources.Rebars_with_2_non_uniform_vertical_cutting_lines_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.RectBeam4CutNonUniformZDown.ToString(), Localization.LT(Strings.Resources.Rebars_with_4_non_uniform_vertical_cutting_lines_CSFCED)));

				// The caller gets the concrete `List` through the `IList` return type. It can add
				// to it or reorder it without affecting later calls, because each call builds a
				// new list.
				return buttons;
			}
			else
			{
				// Uses the same labels as the `ZDown` branch in the same slots. Slot 3 pairs
				// `RectBeam2CutNonUniform` with the non-uniform 2-line label in both branches, so
				// the button order lines up across both sets.
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.RectBeam2Cut.ToString(), Localization.LT(Strings.Resources.Rebars_with_2_vertical_cutting_lines_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.RectBeam4Cut.ToString(), Localization.LT(Strings.Resources.Rebars_with_4_vertical_cutting_lines_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.RectBeam2CutNonUniform.ToString(), Localization.LT(Strings.Resources.Rebars_with_2_non_uniform_vertical_cutting_lines_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.RectBeam4CutNonUniform.ToString(), Localization.LT(Strings.Resources.Rebars_with_4_non_uniform_vertical_cutting_lines_CSFCED)));

				return buttons;
			}
		}

		/// <summary>
		/// Returns three buttons for a rectangular slab-type section: distributed rebar,
		/// distributed rebar with additional bars, and distributed rebar given by number.
		/// </summary>
		private IList<Telerik.Windows.Controls.RadRibbonButton> SlabRectangleTemplates()
		{
			if (this.Parent.Setup.IsCSFced())
			{

				// The list is created inside the branch, so each branch owns its own instance and
				// the two branches share no state.
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.RectBeamSlabDistZDown.ToString(), Localization.LT(Strings.Resources.Distributed_rebar_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.RectBeamSlabDistWithAddZDown.ToString(), Localization.LT(Strings.Resources.Distributed_rebar_with_additional_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.RectBeamSlabNumberZDown.ToString(), Localization.LT(Strings.Resources.Distributed_rebar_by_number_CSFCED)));


				return buttons;
			}
			else
			{
				// Mirrors the `ZDown` branch slot for slot. `RectBeamSlabDist`,
				// `RectBeamSlabDistWithAdd` and `RectBeamSlabNumber` keep the same labels as their
				// `ZDown` counterparts.
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.RectBeamSlabDist.ToString(), Localization.LT(Strings.Resources.Distributed_rebar_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.RectBeamSlabDistWithAdd.ToString(), Localization.LT(Strings.Resources.Distributed_rebar_with_additional_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.RectBeamSlabNumber.ToString(), Localization.LT(Strings.Resources.Distributed_rebar_by_number_CSFCED)));

				return buttons;
			}
		}

		/// <summary>
		/// Returns a list that always holds exactly one button, for long positive rebar in a slab
		/// on trapezoidal sheeting. It keeps the `IList` shape so that it matches the other
		/// template methods.
		/// </summary>
		private IList<Telerik.Windows.Controls.RadRibbonButton> SlabRectOnTrapezoidSheetTemplates()
		{
			if (this.Parent.Setup.IsCSFced())
			{
				// A one-item list is still built here, so callers can treat this result like the
				// multi-button lists.
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.ReinfSectSlabOnTrapezoidSheetZDown.ToString(), Localization.LT(Strings.Resources.Long_positive_rebar_on_trapezoidal_sheet_CSFCED)));

				return buttons;
			}
			else
			{
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.ReinfSectSlabOnTrapezoidSheet.ToString(), Localization.LT(Strings.Resources.Long_positive_rebar_on_trapezoidal_sheet_CSFCED)));

				return buttons;
			}
		}


		/// <summary>
		/// This is the negative-rebar counterpart of `SlabRectOnTrapezoidSheetTemplates`. It also
		/// returns exactly one button, and the identifier gains a `Neg` part in both branches.
		/// </summary>
		private IList<Telerik.Windows.Controls.RadRibbonButton> SlabRectOnTrapezoidSheetNegTemplates()
		{
			if (this.Parent.Setup.IsCSFced())
			{

				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				// Only the identifier and the label separate this from the positive trapezoidal
				// method. The `IsCSFced` choice works the same way.
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.ReinfSectSlabOnTrapezoidSheetNegZDown.ToString(), Localization.LT(Strings.Resources.Long_negative_rebar_on_trapezoidal_sheet_CSFCED)));

				return buttons;
			}
			else
			{
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.ReinfSectSlabOnTrapezoidSheetNeg.ToString(), Localization.LT(Strings.Resources.Long_negative_rebar_on_trapezoidal_sheet_CSFCED)));

				return buttons;
			}
		}

		/// <summary>
		/// Returns one button for a hollow rectangular section, with 2 vertical cutting lines. It
		/// reuses the label text of the 2-line option for solid rectangular beams, but the
		/// identifier is different.
		/// </summary>
		private IList<Telerik.Windows.Controls.RadRibbonButton> BeamRectangleHollowTemplates()
		{
			if (this.Parent.Setup.IsCSFced())
			{
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				// The `RectHollow2CutZDown` identifier is chosen only when `IsCSFced()` is true.
				// The else branch passes `RectHollow2Cut` with the same label.
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.RectHollow2CutZDown.ToString(), Localization.LT(Strings.Resources.Rebars_with_2_vertical_cutting_lines_CSFCED)));

				return buttons;
			}
			else
			{
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.RectHollow2Cut.ToString(), Localization.LT(Strings.Resources.Rebars_with_2_vertical_cutting_lines_CSFCED)));

				return buttons;
			}
		}

		/// <summary>
		/// Returns four buttons for a T-shaped beam: simple rebar, full rebar with 4 cutting lines,
		/// then full rebar with 2 and with 4 uneven cutting lines.
		/// </summary>
		private IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeTTemplates()
		{
			if (this.Parent.Setup.IsCSFced())
			{
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				// The first slot is the simple T layout, `TSectSimple`, and it has no cutting-line
				// count in its identifier. The three slots after it all carry a cut count.
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TSectSimpleZDown.ToString(), Localization.LT(Strings.Resources.Simple_rebar_tshape_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TSect4CutZDown.ToString(), Localization.LT(Strings.Resources.Full_rebar_with_4_vertical_cutting_lines_tshape_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TSect2CutNonUniformZDown.ToString(), Localization.LT(Strings.Resources.Full_rebar_with_2_uneven_vertical_cutting_lines_tshape_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TSect4CutNonUniformZDown.ToString(), Localization.LT(Strings.Resources.Full_rebar_with_4_uneven_vertical_cutting_lines_tshape_CSFCED)));

				return buttons;
			}
			else
			{
				// The button count and order match the `ZDown` branch exactly, so any positional
				// handling by the caller works for either set.
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TSectSimple.ToString(), Localization.LT(Strings.Resources.Simple_rebar_tshape_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TSect4Cut.ToString(), Localization.LT(Strings.Resources.Full_rebar_with_4_vertical_cutting_lines_tshape_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TSect2CutNonUniform.ToString(), Localization.LT(Strings.Resources.Full_rebar_with_2_uneven_vertical_cutting_lines_tshape_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TSect4CutNonUniform.ToString(), Localization.LT(Strings.Resources.Full_rebar_with_4_uneven_vertical_cutting_lines_tshape_CSFCED)));

				return buttons;
			}
		}

		/// <summary>
		/// Returns two buttons for the top flange of a T section with a haunch: one with 2 uniform
		/// vertical cutting lines and one with 2 uneven ones.
		/// </summary>
		private IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeTTopFlangeHaunchTemplates()
		{
			if (this.Parent.Setup.IsCSFced())
			{
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				// Flange identifiers start with `TSectHaunchFlange`, which keeps them apart from
				// the wall identifiers built in `BeamShapeTWallHaunchTemplates`, even though both
				// use the same section shape.
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TSectHaunchFlange2CutZDown.ToString(), Localization.LT(Strings.Resources.Rebar_with_2_vertical_cutting_lines_for_top_flange_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TSectHaunchFlange2CutNonUniformZDown.ToString(), Localization.LT(Strings.Resources.Rebar_with_2_uneven_vertical_cutting_lines_for_top_flange_CSFCED)));

				return buttons;
			}
			else
			{
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TSectHaunchFlange2Cut.ToString(), Localization.LT(Strings.Resources.Rebar_with_2_vertical_cutting_lines_for_top_flange_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TSectHaunchFlange2CutNonUniform.ToString(), Localization.LT(Strings.Resources.Rebar_with_2_uneven_vertical_cutting_lines_for_top_flange_CSFCED)));

				return buttons;
			}
		}

		/// <summary>
		/// Returns two buttons for the wall part of a haunched T section. The structure matches
		/// `BeamShapeTTopFlangeHaunchTemplates`, but the identifiers start with `TSectHaunchWall`
		/// and the labels are the wall texts.
		/// </summary>
		private IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeTWallHaunchTemplates()
		{
			if (this.Parent.Setup.IsCSFced())
			{
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TSectHaunchWall2CutZDown.ToString(), Localization.LT(Strings.Resources.Rebar_with_2_vertical_cutting_lines_for_wall_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TSectHaunchWall2CutNonUniformZDown.ToString(), Localization.LT(Strings.Resources.Rebar_with_2_uneven_vertical_cutting_lines_for_wall_CSFCED)));

				return buttons;
			}
			else
			{
				// The else branch keeps the uniform-then-uneven order used in the `ZDown` branch.
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TSectHaunchWall2Cut.ToString(), Localization.LT(Strings.Resources.Rebar_with_2_vertical_cutting_lines_for_wall_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TSectHaunchWall2CutNonUniform.ToString(), Localization.LT(Strings.Resources.Rebar_with_2_uneven_vertical_cutting_lines_for_wall_CSFCED)));

				return buttons;
			}
		}

		/// <summary>
		/// Returns four buttons for a T section with a chamfer. It covers the `2Cut` and `2CutVarB`
		/// identifiers, each in a uniform and a non-uniform form.
		/// </summary>
		private IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeTChamferTemplates()
		{
			if (this.Parent.Setup.IsCSFced())
			{
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				// The first slot uses `TChamfer1Sect2Cut` with the simple T-rebar label, even
				// though its identifier carries a cut count.
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TChamfer1Sect2CutZDown.ToString(), Localization.LT(Strings.Resources.Simple_rebar_tshape_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TChamfer1Sect2CutVarBZDown.ToString(), Localization.LT(Strings.Resources.Full_rebar_with_2_vertical_cutting_lines_tshape_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TChamfer1Sect2CutNonUniformZDown.ToString(), Localization.LT(Strings.Resources.Full_rebar_with_2_uneven_vertical_cutting_lines_tshape_CSFCED)));
				// The `VarB` non-uniform identifier gets the same label as the previous line. On
				// the buttons, only the identifier separates these two options.
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TChamfer1Sect2CutVarBNonUniformZDown.ToString(), Localization.LT(Strings.Resources.Full_rebar_with_2_uneven_vertical_cutting_lines_tshape_CSFCED)));

				return buttons;
			}
			else
			{
				// The else branch repeats the four-slot order and labels, swapping in the
				// identifiers without `ZDown`.
				List<Telerik.Windows.Controls.RadRibbonButton> buttons = new List<Telerik.Windows.Controls.RadRibbonButton>();
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TChamfer1Sect2Cut.ToString(), Localization.LT(Strings.Resources.Simple_rebar_tshape_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TChamfer1Sect2CutVarB.ToString(), Localization.LT(Strings.Resources.Full_rebar_with_2_vertical_cutting_lines_tshape_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TChamfer1Sect2CutNonUniform.ToString(), Localization.LT(Strings.Resources.Full_rebar_with_2_uneven_vertical_cutting_lines_tshape_CSFCED)));
				buttons.Add(GetReinforcementButton(this, ReinfSectItem_GUID.TChamfer1Sect2CutVarBNonUniform.ToString(), Localization.LT(Strings.Resources.Full_rebar_with_2_uneven_vertical_cutting_lines_tshape_CSFCED)));

				return buttons;
			}
		}
	}
}
