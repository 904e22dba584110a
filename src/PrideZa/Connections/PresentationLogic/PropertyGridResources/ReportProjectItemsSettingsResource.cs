/*
 * Builds a "General" group in a property grid for a Report and fills it with editors for the
 * report language and the project-item report options. Setup adds the group and then the
 * properties. Each property pairs a static factory, which turns the Report's current value into an
 * editor value (a combobox, flag checkboxes or icon radio buttons), with a setter that writes the
 * edited value back into the Report. The factories rebuild their option lists on each call. Apart
 * from the language setter, the setters go through generic helpers that write only when the edited
 * value has the expected shape and type.
 */
using CI;
using GALVENO.UI.Common.Controls.ItemsTree.Helpers;
using SyneLin.WsBase.Controls;
using PrideZa.Connections.PresentationLogic.Settings;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Controls.Controls;
using PrideZa.PropertyGrid.Creator;
using PrideZa.PropertyGrid.Types;
using PrideZa.Translation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.Connections.PresentationLogic.PropertyGridResources
{
	/// <summary>
	/// Implements IPropertyGridResource&lt;Report&gt;, so Setup receives a builder typed to Report
	/// and every property lambda reads from and writes to a Report.
	/// </summary>
	public class ReportProjectItemsSettingsResource : IPropertyGridResource<Report>
	{
		/// <summary>
		/// Identifier passed to AddGroup; the caption users see comes separately from WithName.
		/// </summary>
		private static readonly string reportProjetItemsSettingsGroupId = "report_items_settings_group";

		public ReportProjectItemsSettingsResource() { }

		/// <summary>
		/// Names the group with the shared localized "General" resource and then adds the property
		/// rows.
		/// </summary>
		public void Setup(PGBuilder<Report> builder, IPropertyGridRepository repository)
		{
			builder.AddGroup(reportProjetItemsSettingsGroupId)
				.WithName(PrideZa.SteelCommon.PresentationLogic.Properties.Resources.General);

			// Runs after AddGroup, so the group exists before any property is added.
			BuildGroupProjectItemsSettings(builder);
		}

		private void BuildGroupProjectItemsSettings(PGBuilder<Report> builder)
		{
			// The combobox is built from the stored LanguageInReport string;
			// CreateConnReportSettingsLanguageCombobox throws if that string matches no listed
			// language.
			builder.AddProperty(x => CreateConnReportSettingsLanguageCombobox(x.General.LanguageInReport))
				.WithName(Resources.ReportLanguage)
				.WithSetter((settings, value) =>
				{
					// Casts the edited value directly instead of using a helper. A value of
					// another editor type throws InvalidCastException, and an option that is not a
					// LangRec makes the as-cast yield null before .Lang is read. Picking the
					// leading "according to application" entry stores string.Empty.
					settings.General.LanguageInReport = (((ComboboxPropertyValue<object, string>)value).SelectedOption.Value as LangRec).Lang;
				});
			// Flag properties store the whole selected combination in one write, so unchecked
			// flags are cleared at the same time.
			builder.AddProperty(x => CreateDrawingModelFlags(x.ProjectItemSettings.DrawingsModel))
				.WithName(Resources.ProjectItemReportSetup_model)
				.WithSetter((steel, value) => SetFlaggedEnum<DrawingsModelTypes, ImageSourceDescriptionPair>(value, (v) => steel.ProjectItemSettings.DrawingsModel = v));

			builder.AddProperty(x => CreateDrawingsResultsFlags(x.ProjectItemSettings.DrawingsResults))
				.WithName(Resources.ProjectItemReportSetup_results)
				.WithSetter((steel, value) => SetFlaggedEnum<DrawingsResultsTypes, ImageSourceDescriptionPair>(value, (v) => steel.ProjectItemSettings.DrawingsResults = v));

			// The helper's type arguments must match the factory's value type exactly (object
			// values, ImageSourceDescriptionPair captions); otherwise its pattern match fails and
			// nothing is written.
			builder.AddProperty(x => CreateFormulasTypeRadioButtons(x.ProjectItemSettings.Formulas))
				.WithName(Resources.ProjectItemReportSetup_formulas)
				.WithSetter((steel, value) => SetRadioButtons<FormulasType, ImageSourceDescriptionPair>(value, (v) => steel.ProjectItemSettings.Formulas = v));

			builder.AddProperty(x => CreateExplanationsTypeRadioButtons(x.ProjectItemSettings.Explanations))
				.WithName(Resources.ProjectItemReportSetup_explanation)
				.WithSetter((steel, value) => SetRadioButtons<ExplanationsType, ImageSourceDescriptionPair>(value, (v) => steel.ProjectItemSettings.Explanations = v));

			builder.AddProperty(x => CreateBOMRadioButtons(x.ProjectItemSettings.BillOfMaterial))
				.WithName(Resources.ProjectItemReportSetup_bom)
				.WithSetter((steel, value) => SetRadioButtons<BomType, ImageSourceDescriptionPair>(value, (v) => steel.ProjectItemSettings.BillOfMaterial = v));

			// The option values are boxed bools, which SetRadioButtons unboxes with its bool type
			// test.
			builder.AddProperty(x => CreateCostEstimationRadioButtons(x.ProjectItemSettings.CostEstimation))
				.WithName(Resources.ProjectItemReportSetup_costEstimation)
				.WithSetter((steel, value) => SetRadioButtons<bool, ImageSourceDescriptionPair>(value, (v) => steel.ProjectItemSettings.CostEstimation = v));

			builder.AddProperty(x => CreateColoursTypeRadioButtons(x.ProjectItemSettings.PictureColours))
					.WithName(Resources.ProjectItemReportSetup_colors)
					.WithSetter((steel, value) => SetRadioButtons<ColoursType, ImageSourceDescriptionPair>(value, (v) => steel.ProjectItemSettings.PictureColours = v));
		}

		/// <summary>
		/// Public and static, so it can be called without an instance. options is a deferred LINQ
		/// query: First enumerates it, calling InitializeLanguages and creating option objects, and
		/// each later enumeration repeats that work with new objects. The selected option is the
		/// first one whose Lang equals selectedLanguage under string equality. An empty string
		/// selects the leading entry, and a string found nowhere makes First throw
		/// InvalidOperationException.
		/// </summary>
		public static ComboboxPropertyValue<object, string> CreateConnReportSettingsLanguageCombobox(string selectedLanguage)
		{
			IEnumerable<ComboboxPropertyOption<object, string>> options = InitializeLanguages().Select(lang => new ComboboxPropertyOption<object, string>(lang, lang.Name));
			return new ComboboxPropertyValue<object, string>(options.First(x => (x.Value as LangRec).Lang == selectedLanguage), options);
		}

		#region Helpers

		/// <summary>
		/// The leading LangRec has a localized caption and an empty Lang. It is placed ahead of the
		/// languages returned by WsAppPreferencesVM.GetLanguages, so it is always the first option.
		/// </summary>
		private static IEnumerable<LangRec> InitializeLanguages()
		{
			LangRec ll = new LangRec(Resources.ReportLanguageAccToApplication, string.Empty);
			var languages = WsAppPreferencesVM.GetLanguages();
			return ll.AsArray().Concat(languages);
		}

		/// <summary>
		/// Lists seven flag options, each with an icon from the main application resources, an
		/// empty middle string and a localized caption. The raw value is passed through as is, and
		/// FlaggedEnumPropertyValue decides which options appear checked.
		/// </summary>
		private static FlaggedEnumPropertyValue<DrawingsModelTypes, ImageSourceDescriptionPair> CreateDrawingModelFlags(DrawingsModelTypes value)
		{
			var options = new List<FlaggedEnumPropertyOption<DrawingsModelTypes, ImageSourceDescriptionPair>>
			{
				new FlaggedEnumPropertyOption<DrawingsModelTypes, ImageSourceDescriptionPair>(DrawingsModelTypes.Axonometry,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("C_LCS.xaml"), string.Empty, Resources.ProjectItemReportSetup_axo)),
				new FlaggedEnumPropertyOption<DrawingsModelTypes, ImageSourceDescriptionPair>(DrawingsModelTypes.DirectionX,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("C_LCS-x.xaml"), string.Empty, Resources.ProjectItemReportSetup_dirX)),
				new FlaggedEnumPropertyOption<DrawingsModelTypes, ImageSourceDescriptionPair>(DrawingsModelTypes.DirectionY,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("C_LCS-y.xaml"), string.Empty, Resources.ProjectItemReportSetup_dirY)),
				new FlaggedEnumPropertyOption<DrawingsModelTypes, ImageSourceDescriptionPair>(DrawingsModelTypes.DirectionZ,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("C_LCS-z.xaml"), string.Empty, Resources.ProjectItemReportSetup_dirZ)),
				new FlaggedEnumPropertyOption<DrawingsModelTypes, ImageSourceDescriptionPair>(DrawingsModelTypes.CrossSections,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("C_Cross-section.xaml"), string.Empty, Resources.ProjectItemReportSetup_css)),
				new FlaggedEnumPropertyOption<DrawingsModelTypes, ImageSourceDescriptionPair>(DrawingsModelTypes.Gallery,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("C_Gallery.xaml"), string.Empty, Resources.ProjectItemReportSetup_gallery)),
				new FlaggedEnumPropertyOption<DrawingsModelTypes, ImageSourceDescriptionPair>(DrawingsModelTypes.Clipbox,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("C_section-view.xaml"), string.Empty, Resources.ProjectItemReportSetup_clipbox))
			};

			return new FlaggedEnumPropertyValue<DrawingsModelTypes, ImageSourceDescriptionPair>(value, options);
		}

		/// <summary>
		/// Three result flags; the Gallery option reuses the same icon and caption as the model
		/// Gallery flag.
		/// </summary>
		private static FlaggedEnumPropertyValue<DrawingsResultsTypes, ImageSourceDescriptionPair> CreateDrawingsResultsFlags(DrawingsResultsTypes value)
		{
			var options = new List<FlaggedEnumPropertyOption<DrawingsResultsTypes, ImageSourceDescriptionPair>>
			{
				new FlaggedEnumPropertyOption<DrawingsResultsTypes, ImageSourceDescriptionPair>(DrawingsResultsTypes.TrafficLightResults,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("C_Overal_check.xaml"), string.Empty, Resources.ProjectItemReportSetup_tlight)),
				new FlaggedEnumPropertyOption<DrawingsResultsTypes, ImageSourceDescriptionPair>(DrawingsResultsTypes.StressStrainResults,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("C_Stress.xaml"), string.Empty, Resources.ProjectItemReportSetup_stress)),
				new FlaggedEnumPropertyOption<DrawingsResultsTypes, ImageSourceDescriptionPair>(DrawingsResultsTypes.Gallery,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("C_Gallery.xaml"), string.Empty, Resources.ProjectItemReportSetup_gallery)),
			};

			return new FlaggedEnumPropertyValue<DrawingsResultsTypes, ImageSourceDescriptionPair>(value, options);
		}

		/// <summary>
		/// Radio options carry their enum value boxed as object. The selected option comes from
		/// List.Find with a type-and-value test, so a BomType outside the three listed makes Find
		/// return null and the editor starts with no selection.
		/// </summary>
		private static RadioButtonsPropertyValue<object, ImageSourceDescriptionPair> CreateBOMRadioButtons(BomType value)
		{
			var options = new List<RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>>
			{
				new RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>(BomType.NoBom,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("C_dismiss.xaml"), string.Empty, Resources.ProjectItemReportSetup_no)),
				new RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>(BomType.Table,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("G_Table.xaml"), string.Empty, Resources.ProjectItemReportSetup_table)),
				new RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>(BomType.DrawingsAndTable,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("G_Table_image.xaml"), string.Empty, Resources.ProjectItemReportSetup_drawings))
			};

			return new RadioButtonsPropertyValue<object, ImageSourceDescriptionPair>(options.Find(x => (x.Value is BomType type) && type == value), options);
		}

		/// <summary>
		/// false is listed first and true second. Since a bool can only be one of the two, Find
		/// always returns an option here.
		/// </summary>
		private static RadioButtonsPropertyValue<object, ImageSourceDescriptionPair> CreateCostEstimationRadioButtons(bool value)
		{
			var options = new List<RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>>
			{
				new RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>(false,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("C_dismiss.xaml"), string.Empty, Resources.ProjectItemReportSetup_noCostEstimation)),
				new RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>(true,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("G_Table.xaml"), string.Empty, Resources.ProjectItemReportSetup_allCostEstimations)),
			};

			return new RadioButtonsPropertyValue<object, ImageSourceDescriptionPair>(options.Find(x => (x.Value is bool type) && type == value), options);
		}

		/// <summary>
		/// Three formula levels. A FormulasType value not among them leaves the selection null,
		/// just as in the BOM factory.
		/// </summary>
		private static RadioButtonsPropertyValue<object, ImageSourceDescriptionPair> CreateFormulasTypeRadioButtons(FormulasType value)
		{
			var options = new List<RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>>
			{
				new RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>(FormulasType.NoFormulas,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("C_dismiss.xaml"), string.Empty, Resources.ProjectItemReportSetup_noFormulas)),
				new RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>(FormulasType.OnlyExtremeValues,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("G_List_extreme.xaml"), string.Empty, Resources.ProjectItemReportSetup_extreme)),
				new RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>(FormulasType.AllValues,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("G_List.xaml"), string.Empty, Resources.ProjectItemReportSetup_all))
			};

			return new RadioButtonsPropertyValue<object, ImageSourceDescriptionPair>(options.Find(x => (x.Value is FormulasType type) && type == value), options);
		}

		/// <summary>
		/// The caption order None, FormattedFormulas, OnlySummary is the display order; the
		/// selection is matched by value, not position.
		/// </summary>
		private static RadioButtonsPropertyValue<object, ImageSourceDescriptionPair> CreateExplanationsTypeRadioButtons(ExplanationsType value)
		{
			var options = new List<RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>>
			{
				new RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>(ExplanationsType.None,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("C_dismiss.xaml"), string.Empty, Resources.ProjectItemReportSetup_noExplanation)),
				new RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>(ExplanationsType.FormattedFormulas,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("G_List.xaml"), string.Empty, Resources.ProjectItemReportSetup_explanationTable)),
				new RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>(ExplanationsType.OnlySummary,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("G_Table.xaml"), string.Empty, Resources.ProjectItemReportSetup_summary))
			};

			return new RadioButtonsPropertyValue<object, ImageSourceDescriptionPair>(options.Find(x => (x.Value is ExplanationsType type) && type == value), options);
		}

		/// <summary>
		/// Only Full and GrayScale are offered. Any other ColoursType value produces a null
		/// selection.
		/// </summary>
		private static RadioButtonsPropertyValue<object, ImageSourceDescriptionPair> CreateColoursTypeRadioButtons(ColoursType value)
		{
			var options = new List<RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>>
			{
				new RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>(ColoursType.Full,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("G_Color_color.xaml"), string.Empty, Resources.ProjectItemReportSetup_full)),
				new RadioButtonsPropertyOption<object, ImageSourceDescriptionPair>(ColoursType.GrayScale,
					new ImageSourceDescriptionPair(ImageSourceHelper.FromMainAppResources("G_Color_bw.xaml"), string.Empty, Resources.ProjectItemReportSetup_bw)),
			};

			return new RadioButtonsPropertyValue<object, ImageSourceDescriptionPair>(options.Find(x => (x.Value is ColoursType type) && type == value), options);
		}

		/// <summary>
		/// Passes the value of the selected combo box option to the setter.
		/// </summary>
		/// <typeparam name="TClassType">Class type of the selected combo box value.</typeparam>
		/// <param name="value">Combo box property value.</param>
		/// <param name="setter">Action to set the combo box value to.</param>
		protected void SetClassTypeComboBox<TClassType>(object value, Action<TClassType> setter)
		{
			// Each nested test has to pass for the setter to run. The wrong editor type, a null
			// SelectedOption or an option value of another type all end without a write and
			// without an exception.
			if (value is ComboboxPropertyValue<object, string> selectedObj)
			{
				if (selectedObj.SelectedOption is ComboboxPropertyOption<object, string> selected)
				{
					if (selected.Value is TClassType type)
					{
						setter.Invoke(type);
					}
				}
			}
		}

		/// <summary>
		/// Takes items from Selectable radio buttons and recognize their type in RadioButtonsPropertyOption.Value
		/// </summary>
		protected void SetRadioButtons<TClassType, TValueType>(object value, Action<TClassType> setter)
		{
			// Radio values are generic types matched exactly. The value type the factory used
			// (ImageSourceDescriptionPair here) must be the same TValueType, or the test fails
			// silently.
			if (value is RadioButtonsPropertyValue<object, TValueType> radioButtons)
			{
				// A null SelectedOption, as produced when a factory's Find matched nothing, fails
				// this test, so the stored value is left unchanged.
				if (radioButtons.SelectedOption is RadioButtonsPropertyOption<object, TValueType> selected)
				{
					// The is-test unboxes the stored object. For example, an option holding
					// BomType.Table passes when TClassType is BomType but fails when it is
					// FormulasType, so only the matching property is written.
					if (selected.Value is TClassType type)
					{
						setter.Invoke(type);
					}
				}
			}
		}

		/// <summary>
		/// Passes the selected flags of a flagged enum property value to the setter.
		/// </summary>
		protected void SetFlaggedEnum<TEnumType, TValueType>(object value, Action<TEnumType> setter) where TEnumType : Enum
		{
			// The value must be a FlaggedEnumPropertyValue with exactly these type arguments; any
			// other value is ignored without an error.
			if (value is FlaggedEnumPropertyValue<TEnumType, TValueType> flags)
			{
				// SelectedFlags is passed on unchanged. When no box is checked, the setter
				// receives the enum's zero combination.
				setter.Invoke(flags.SelectedFlags);
			}
		}
		#endregion
	}
}
