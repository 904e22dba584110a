/*
 * Combo-box control for picking a result class. On each presenter state change, the base class
 * handles the state first. Then the drop-down is refilled from the options of the state's single
 * value and is enabled only when the control is not read-only.
 */
using CI.Common.CheckMember;
using CI.ServicesPresentation;
using GALVENO.StructModel;
using PrideZa.PropertyGrid.Controls.BuildingBlocks;
using PrideZa.PropertyGrid.Presentation.Properties;
using PrideZa.PropertyGrid.Services;
using PrideZa.PropertyGrid.Types;
using System.Windows;
using System.Windows.Controls;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.CheckbotTools;
using PrideZa.PropertyGrid.Utils;
using PrideZa.PropertyGrid.Controls.Interfaces;

namespace PrideZa.PropertyGrid.Controls.ResultClassComboBox
{
	/// <summary>
	/// Interaction logic for ResultClassComboBoxControl.xaml
	/// </summary>
	public partial class ResultClassComboBoxControl : PGComboboxControl<IResultClass, string>
	{
		public ResultClassComboBoxControl()
		{
			InitializeComponent();
		}

		protected override void OnStateChanged(PropertyPresenterState<ComboboxPropertyValue<IResultClass, string>> state)
		{
			base.OnStateChanged(state);

			// ItemsSource is reassigned on every state change, so the list always shows the
			// options of the latest state.
			pgCombobox.ItemsSource = state.PropertyValue.SingleValue.Options;
			pgCombobox.IsEnabled = !IsReadOnly;
		}
	}
}
