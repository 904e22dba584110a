/*
 * A property-grid editor for choosing a material from a combobox, with optional add and edit
 * buttons. On state initialization it reads a material-type filter, subscribes to a material data
 * feed and rebuilds the combobox options from the filtered list whenever the feed publishes. The
 * subscription is dropped on Unloaded and recreated on Loaded. Choices made in the inner combobox
 * view model flow back through SetValue. Add and edit requests go out as commands whose callbacks
 * also call SetValue.
 */
using GALVENO.StructModel.Libraries.Material;
using SyneLin.OpenModel.Model;
using SyneLin.WsLibCssService;
using PrideZa.Mvvm.Command;
using PrideZa.PropertyGrid.Commands;
using PrideZa.PropertyGrid.Controls.Controls.ViewModels;
using PrideZa.PropertyGrid.DataFeeds;
using PrideZa.PropertyGrid.Presentation.Properties;
using PrideZa.PropertyGrid.Toolkit;
using PrideZa.PropertyGrid.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.PropertyGrid.Controls.Controls;

/// <summary>
/// Interaction logic for MaterialSelector.xaml
/// </summary>
public partial class MaterialSelector : StandardPGControl<IMaterial>
{
	private readonly ComboboxButtonOptions _buttonOptions;

	private IReadOnlyList<IMaterial> _materials;

	private MaterialType _materialFilter;

	/// <summary>
	/// Assigning a new subscription disposes the previous one, so at most one feed subscription is
	/// live; assigning null unsubscribes.
	/// </summary>
	private readonly SerialDisposable _materialFeedSubscription = new SerialDisposable();

	private Func<IDisposable>? _subscribeMaterialFeed;

	public ComboboxInnerViewModel<IMaterial, string> InnerControl { get; }

	public bool IsAddVisible => _buttonOptions.HasFlag(ComboboxButtonOptions.Add);

	public bool IsEditVisible => _buttonOptions.HasFlag(ComboboxButtonOptions.Edit);

	public DelegateCommand AddCommand { get; }

	public DelegateCommand EditCommand { get; }

	public MaterialSelector(ComboboxButtonOptions buttonOptions = ComboboxButtonOptions.Add)
	{
		InitializeComponent();
		base.DataContext = this;
		_buttonOptions = buttonOptions;
		_materials = new List<IMaterial>();
		InnerControl = new ComboboxInnerViewModel<IMaterial, string>();
		InnerControl.ValueSet += OnInnerControlValueSet;
		Unloaded += (_, _) => _materialFeedSubscription.Disposable = null;
		Loaded += (_, _) =>
		{
			// Skips resubscribing when state has not been initialized yet (no factory) or a
			// subscription is still held.
			if (_subscribeMaterialFeed != null && _materialFeedSubscription.Disposable == null)
			{
				_materialFeedSubscription.Disposable = _subscribeMaterialFeed();
			}
		};
		// Both commands are disabled while the property is read-only; Edit also needs a current
		// selection.
		AddCommand = new DelegateCommand(OnAdd, () => IsAddVisible && !base.IsReadOnly);
		EditCommand = new DelegateCommand(OnEdit, () => InnerControl.SelectedOption != null && IsEditVisible && !base.IsReadOnly);
	}

	private void OnInnerControlValueSet(ComboboxPropertyValue<IMaterial, string> newValue, bool forceAnnounce, bool updateValue)
	{
		// Forwards the chosen option's material to the base SetValue, passing both flags through
		// unchanged.
		SetValue(newValue.SelectedOption!.Value, forceAnnounce, updateValue);
	}

	protected override void OnStateInitialized(PropertyPresenterState<IMaterial> state)
	{
		base.OnStateInitialized(state);
		_materialFilter = state.Parameters.Get(PGIdentifiers.MaterialFilter, MaterialType.None);
		IDataFeed<IEnumerable<IMaterial>> materialFeed = base.GetDataFeed<IEnumerable<IMaterial>>(PGIdentifiers.SMMaterialFeed);
		// The factory is stored so Loaded can resubscribe after an Unloaded.
		_subscribeMaterialFeed = () => materialFeed.Subscribe(delegate(IEnumerable<IMaterial> materials)
		{
			_materials = (from e in materials
				where _materialFilter.HasFlag(e.GetMaterialType())
				select e).ToList();
			// Re-running OnStateChanged rebuilds the combobox options from the new list.
			OnStateChanged(base.State);
		}, (Exception ex) => throw new InvalidOperationException("Failed to load materials", ex));
		_materialFeedSubscription.Disposable = _subscribeMaterialFeed();
		// Fills the list from the feed's current value, so options exist without waiting for the
		// subscription to push.
		_materials = (from e in materialFeed.GetValue()
			where _materialFilter.HasFlag(e.GetMaterialType())
			select e).ToList();
		InnerControlOnStateChanged(state);
		AddCommand.RaiseCanExecuteChanged();
		EditCommand.RaiseCanExecuteChanged();
	}

	protected override void OnStateChanged(PropertyPresenterState<IMaterial> state)
	{
		base.OnStateChanged(state);
		// Only the stored filter changes here; _materials keeps its contents until the feed
		// publishes again.
		_materialFilter = state.Parameters.Get(PGIdentifiers.MaterialFilter, MaterialType.None);
		InnerControlOnStateChanged(state);
		AddCommand.RaiseCanExecuteChanged();
		EditCommand.RaiseCanExecuteChanged();
	}

	private void InnerControlOnStateChanged(PropertyPresenterState<IMaterial> state)
	{
		List<ComboboxPropertyOption<IMaterial, string>> options = (from m in _materials
			select new ComboboxPropertyOption<IMaterial, string>(m, m.Name)).ToList();
		// The current value is matched to the option whose material is equal by ==, or null when
		// it is not in the filtered list.
		InnerControl.ApplyState(state.WithPropertyValue(state.PropertyValue.Select((IMaterial f, int i) => new ComboboxPropertyValue<IMaterial, string>(options.FirstOrDefault((ComboboxPropertyOption<IMaterial, string> e) => e.Value == f), options))));
		AddCommand.RaiseCanExecuteChanged();
		EditCommand.RaiseCanExecuteChanged();
	}

	private void OnAdd()
	{
		// The payload carries the current filter; the callback sets the created material without
		// committing it.
		InvokeCommand(PGIdentifiers.AddSMMaterial, new PGIdentifiers.AddSMMaterialPayload(_materialFilter, delegate(IMaterial material)
		{
			SetValue(material, forceAnnounce: false, commitValue: false);
		}));
	}

	private void OnEdit()
	{
		// A null result from the edit callback leaves the value unchanged.
		InvokeCommand<IMaterial, IMaterial>(PGIdentifiers.EditSMMaterial, InnerControl.SelectedOption!.Value, delegate(IMaterial material)
		{
			if (material != null)
			{
				SetValue(material, forceAnnounce: false, commitValue: false);
			}
		});
	}
}
