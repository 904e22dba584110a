/*
 * Lets the user pick a material id in a property grid, offering only materials of the type given
 * by the slot parameter. On initialization it reads the slot type, selects the current value, and
 * subscribes to the materials data feed, so the list refreshes whenever the feed does. Selecting
 * an item writes the id back through SetValue. The Add and Edit commands pass the material type
 * and a callback to shared handlers, and the callback selects whatever id they return.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyneLin.WsLibCssService;
using PrideZa.CssData.Shapes;
using PrideZa.CssDialogService;
using PrideZa.PropertyGrid.WsLib;
using PrideZa.PropertyGrid.DataFeeds;
using PrideZa.PropertyGrid.Presentation.Properties;
using System;
using PrideZa.PropertyGrid.Controls;

namespace PrideZa.LibItemsInProjectEditor.Controls
{
	/// <summary>
	/// Interaction logic for MaterialControl.xaml
	/// </summary>
	public partial class MaterialControl : PGControl<int>
	{
		/// <summary>
		/// Wraps a material with its id and name; ToString supplies the text the list shows.
		/// </summary>
		public sealed class MaterialView
		{
			public int Id { get; }

			private readonly string _name;

			public MaterialView(MaterialData material)
			{
				Id = material.Id;
				_name = material.ReadName();
			}

			public override string ToString()
			{
				return _name;
			}
		}

		/// <summary>
		/// If the slot parameter is absent this stays the enum default, and both the feed filter
		/// and the commands use it.
		/// </summary>
		MaterialType _materialType;

		[ObservableProperty]
		int _selectedId;

		/// <summary>
		/// Replacing the list also raises a change for SelectedId, so a bound selector matches the
		/// current id against the new items.
		/// </summary>
		[ObservableProperty]
		[NotifyPropertyChangedFor(nameof(SelectedId))]
		List<MaterialView> _materialList = new List<MaterialView>();

		[ObservableProperty]
		bool _editCommandCanExecute = true;

		public bool AddCommandCanExecute => !IsReadOnly;

		[ObservableProperty]
		bool _isMixedValues = false;

		public MaterialControl()
		{
			InitializeComponent();
			// needed because of command Binding
			this.DataContext = this;
		}

		/// <summary>
		/// Fires on every assignment that changes SelectedId, whether from state, the user or a
		/// command callback, so each of these writes the value.
		/// </summary>
		partial void OnSelectedIdChanged(int value)
		{
			SetValue(value, false, false);
		}

		protected override void OnStateInitialized(PropertyPresenterState<int> state)
		{
			// call this before the property is changed
			base.OnStateChanged(state);
			IsMixedValues = state.PropertyValue.IsMixedValues;

			// Any slot type outside the four listed throws NotImplementedException.
			if (state.Parameters.TryGet(MaterialHandlerHelpers.SlotTypeParameter, out MaterialSlotType slotType))
			{
				_materialType = slotType switch
				{
					MaterialSlotType.Steel => MaterialType.Steel,
					MaterialSlotType.Concrete => MaterialType.Concrete,
					MaterialSlotType.Bolt => MaterialType.Bolt,
					MaterialSlotType.Welding => MaterialType.Welding,
					_ => throw new NotImplementedException()
				};
			}

			SelectedId = state.PropertyValue.SingleValue;

			// register datafeed
			IDataFeed<List<MaterialView>> dataFeed = GetDataFeed<Dictionary<int, MyMaterialData>>(MaterialHandlerHelpers.MaterialsFeed)
				.Select(x => x.Where(b => b.Value.Material.Type == _materialType)
							  .Select(y => new MaterialView(y.Value.Data))
							  .ToList()
				)
			;
			// The filter reads _materialType on every feed update, so it must be set first, as it
			// is above.
			dataFeed.Subscribe(
				x => MaterialList = x
			);
			// The subscription covers later updates, and this call fills the list right away.
			MaterialList = dataFeed.GetValue();



			// Without this parameter, editing stays enabled even when the property is read-only.
			if (state.Parameters.TryGet(LibItemParameters.MaterialCanEdit, out bool editableCheckRes))
			{
				EditCommandCanExecute = editableCheckRes && !IsReadOnly;
			}

			OnPropertyChanged(nameof(AddCommandCanExecute));

		}

		protected override void OnStateChanged(PropertyPresenterState<int> state)
		{
			base.OnStateChanged(state);
			IsMixedValues = state.PropertyValue.IsMixedValues;

			SelectedId = state.PropertyValue.SingleValue;
			// The generated setter raises PropertyChanged only when the id differs, so this call
			// makes bindings re-read SelectedId even when it is unchanged.
			OnPropertyChanged(nameof(this.SelectedId));
			OnPropertyChanged(nameof(AddCommandCanExecute));
		}

		[RelayCommand(CanExecute = (nameof(AddCommandCanExecute)))]
		void Add()
		{
			// The callback sets SelectedId to the returned id, and through OnSelectedIdChanged
			// that id becomes the property value.
			InvokeCommand(
				MaterialHandlerHelpers.AddMaterialCommand,
				(_materialType, new Action<int>(id => SelectedId = id))
			);
		}

		[RelayCommand(CanExecute = (nameof(EditCommandCanExecute)))]
		void Edit()
		{
			InvokeCommand(
				MaterialHandlerHelpers.EditMaterialCommand,
				(_materialType, new Action<int>(id => SelectedId = id))
			);
		}
	}
}
