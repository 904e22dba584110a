using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CI;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using PrideZa.SharedSettings.UI.Models;
using PrideZa.SharedSettings.UI.Services;

namespace PrideZa.SharedSettings.UI.ViewModels;

/// <summary>
/// ViewModel for Codes UI
/// </summary>
public partial class SharedSettingsViewModel : ObservableRecipient
{
	private string searchTerm;

	private BaseViewModel selectedViewModel;

	private TreeSectionViewModel selectedTreeItem;

	private ObservableCollection<TreeSectionViewModel> tree;

	private ObservableCollection<BaseCodeMenuOption> menuOptions;

	private BaseCodeMenuOption selectedCodeOption;

	private BaseSubcodeOption selectedSubcodeOption;

	private string selectedApplicationOption;

	private string selectedMaterialOption;

	private bool isSubcodeOptionVisible;

	private bool isCodeOptionEnabled;

	private ItemsFilter filter = new ItemsFilter();

	private readonly IMenuOptionService menuOptionsService;

	public ObservableCollection<BaseCodeMenuOption> CodeOptions { get; set; } = [];

	public ObservableCollection<string> ApplicationOptions { get; set; } =
	[
		StringApplications.Connection,
		StringApplications.Member,
		StringApplications.Detail,
		StringApplications.Checkbot,
	];

	public ObservableCollection<string> MaterialOptions { get; set; } =
	[
		Materials.All,
		Materials.Steel,
		Materials.Concrete,
	];

	public ObservableCollection<BaseSubcodeOption> SubcodeOptions { get; set; } = [];

	/// <summary>
	/// Gets command that export settings to file
	/// </summary>
	public IAsyncRelayCommand ExportSettingsCommand { get; }

	/// <summary>
	/// Gets command that import settings from file
	/// </summary>
	public IAsyncRelayCommand ImportSettingsCommand { get; }

	/// <summary>
	/// Gets command that reset all settings to imperial
	/// </summary>
	public IAsyncRelayCommand ResetAllToImperialCommand { get; }

	/// <summary>
	/// Gets command that reset all settings to metric
	/// </summary>
	public IAsyncRelayCommand ResetAllToMetricCommand { get; }

	/// <summary>
	/// Gets command that save all changes
	/// </summary>
	public IRelayCommand SaveCommand { get; }

	/// <summary>
	/// Gets or sets phrase to filter search result
	/// </summary>
	public string SearchTerm
	{
		get => searchTerm;
		set
		{
			if (SetProperty(ref searchTerm, value))
			{
				// Only the search phrase changes here; the section chosen in the tree is kept.
				Filter = new ItemsFilter(value, filter.SectionName);
			}
		}
	}

	/// <summary>
	/// Gets or sets filter for items
	/// </summary>
	public ItemsFilter Filter
	{
		get => filter;
		// Passing true broadcasts a property-changed message to other recipients, so a new
		// ItemsFilter instance must be assigned for any change to reach them.
		set => SetProperty(ref filter, value, true);
	}

	/// <summary>
	/// Gets or sets currently selected view
	/// </summary>
	public BaseViewModel SelectedViewModel
	{
		get => selectedViewModel;
		set
		{
			if (SetProperty(ref selectedViewModel, value) && value != null)
			{
				// The view model is initialised every time a different non-null one is selected,
				// not only the first time.
				selectedViewModel.InitializeCommand.Execute(null);
			}
		}
	}

	/// <summary>
	/// Gets or sets currently selected tree item
	/// </summary>
	public TreeSectionViewModel SelectedTreeItem
	{
		get => selectedTreeItem;
		set
		{
			if (SetProperty(ref selectedTreeItem, value))
			{
				// Deselecting the tree item gives a null caption, which clears the section part of
				// the filter and keeps the search phrase.
				Filter = new ItemsFilter(filter.SearchTerm, value?.Caption);
			}
		}
	}

	/// <summary>
	/// Gets or sets tree with sections
	/// </summary>
	public ObservableCollection<TreeSectionViewModel> Tree
	{
		get => tree;
		set => SetProperty(ref tree, value);
	}

	/// <summary>
	/// Gets or sets all menu options
	/// </summary>
	public ObservableCollection<BaseCodeMenuOption> MenuOptions
	{
		get => menuOptions;
		set => SetProperty(ref menuOptions, value);
	}

	/// <summary>
	/// Gets or sets selected code
	/// </summary>
	public BaseCodeMenuOption SelectedCodeOption
	{
		get
		{
			return selectedCodeOption;
		}
		set
		{
			// A null code is stored but skips all the follow-up below, so the subcodes, view and
			// tree stay as they were.
			if (SetProperty(ref selectedCodeOption, value) && value != null)
			{
				SubcodeOptions.Clear();
				SubcodeOptions.AddRange(selectedCodeOption.Subcodes);

				// The subcode picker is shown only for concrete codes that have at least one
				// subcode.
				IsSubcodeOptionVisible = selectedCodeOption.Material.Equals(Materials.Concrete) &&
				                         SubcodeOptions.Any();


				if (IsSubcodeOptionVisible)
				{
					// This setter rebuilds the tree only when a material is already chosen. On the
					// very first code selection no material is set yet, so no tree is built here.
					SelectedSubcodeOption = SubcodeOptions.First();
				}
				else
				{
					SelectedSubcodeOption = null;
				}

				// The view model comes from the subcode when the picker is shown, and from the
				// code otherwise.
				SelectedViewModel = IsSubcodeOptionVisible ? SelectedSubcodeOption.ViewModel : SelectedCodeOption.ViewModel;
				// The material goes back to the first option, usually "All". Its setter rebuilds
				// the tree only if the value actually changes and a subcode is selected.
				SelectedMaterialOption = MaterialOptions.First();

				// Without a subcode the setters above do not rebuild the tree, so it is built here.
				if (!IsSubcodeOptionVisible)
				{
					Tree = menuOptionsService.GetTreeSections(selectedSubcodeOption, selectedCodeOption, selectedApplicationOption, selectedMaterialOption);
				}

				// The old section name may not exist in the new tree, so it is cleared while the
				// search phrase is kept.
				Filter = new ItemsFilter(filter.SearchTerm, string.Empty);
			}
		}
	}

	/// <summary>
	/// Gets or sets selected subcode
	/// </summary>
	public BaseSubcodeOption SelectedSubcodeOption
	{
		get
		{
			return selectedSubcodeOption;
		}
		set
		{
			if (SetProperty(ref selectedSubcodeOption, value) && value != null)
			{
				if (selectedCodeOption != null && selectedMaterialOption != null)
				{
					Tree = menuOptionsService.GetTreeSections(selectedSubcodeOption, selectedCodeOption, selectedApplicationOption, selectedMaterialOption);
					Filter = new ItemsFilter(filter.SearchTerm, string.Empty);
				}
			}
		}
	}

	/// <summary>
	/// Gets or sets selected application
	/// </summary>
	public string SelectedApplicationOption
	{
		get
		{
			return selectedApplicationOption;
		}
		set
		{
			if (SetProperty(ref selectedApplicationOption, value))
			{
				// Nothing happens until both a code and a material are chosen. Setting the code
				// option first also sets the material, so the code must be chosen before the
				// application for this block to run.
				if (selectedCodeOption != null && selectedMaterialOption != null)
				{
					CodeOptions.Clear();
					CodeOptions.AddRange(MenuOptions
						.Where(code => code.Applications.Contains(selectedApplicationOption)));

					// If no code supports the application, the picker is disabled and the earlier
					// code stays selected.
					IsCodeOptionEnabled = CodeOptions.Any();

					if (IsCodeOptionEnabled)
					{
						SelectedCodeOption = CodeOptions.First();
					}

					// The tree is rebuilt even when no subcode is selected, for example with
					// non-concrete codes.
					Tree = menuOptionsService.GetTreeSections(selectedSubcodeOption, selectedCodeOption, selectedApplicationOption, selectedMaterialOption);
				}
			}
		}
	}

	/// <summary>
	/// Gets or sets selected material
	/// </summary>
	public string SelectedMaterialOption
	{
		get
		{
			return selectedMaterialOption;
		}
		set
		{
			if (SetProperty(ref selectedMaterialOption, value))
			{
				// Without a selected subcode, a change of material does not rebuild the tree.
				if (selectedSubcodeOption != null && selectedCodeOption != null)
				{
					Tree = menuOptionsService.GetTreeSections(selectedSubcodeOption, selectedCodeOption, selectedApplicationOption, selectedMaterialOption);
				}
			}
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether menu option Subcode should be visible
	/// </summary>
	/// <value>
	/// True if it is visible, otherwise false
	/// </value>
	public bool IsSubcodeOptionVisible
	{
		get
		{
			return isSubcodeOptionVisible;
		}
		set
		{
			SetProperty(ref isSubcodeOptionVisible, value);
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether menu option Code should be enabled
	/// </summary>
	/// <value>
	/// True if it is enabled, otherwise false
	/// </value>
	public bool IsCodeOptionEnabled
	{
		get
		{
			return isCodeOptionEnabled;
		}
		set
		{
			SetProperty(ref isCodeOptionEnabled, value);
		}
	}

	/// <summary>
	/// Gets a value indicating whether code settings should inherit default settings
	/// </summary>
	public bool UseGeneralSettings { get; }

	/// <summary>
	/// Initializes a new instance of the <see cref="SharedSettingsViewModel"/> class.
	/// </summary>
	/// <param name="menuOptionsService">Menu options service</param>
	public SharedSettingsViewModel(IMenuOptionService menuOptionsService)
	{
		this.menuOptionsService = menuOptionsService;
		this.UseGeneralSettings = true;

		MenuOptions = menuOptionsService.GetMenuOptions();

		// The code list starts unfiltered. Setting the application below narrows it to the codes
		// that support that application.
		CodeOptions = new ObservableCollection<BaseCodeMenuOption>(MenuOptions);
		// If the service returns no options, this is null and the setter does nothing.
		SelectedCodeOption = MenuOptions.FirstOrDefault();

		SelectedApplicationOption = ApplicationOptions.FirstOrDefault();

		ExportSettingsCommand = new AsyncRelayCommand(ExportSettingsAsync);
		ImportSettingsCommand = new AsyncRelayCommand(ImportSettingsAsync);
		ResetAllToImperialCommand = new AsyncRelayCommand(ResetAllToImperialAsync);
		ResetAllToMetricCommand = new AsyncRelayCommand(ResetAllToMetricAsync);
		SaveCommand = new RelayCommand(SaveAsync);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="SharedSettingsViewModel"/> class.
	/// </summary>
	/// <param name="menuOptionsService">Menu options service</param>
	/// <param name="code">Code to focus in UI</param>
	/// <param name="subcode">Subcode to focus in UI</param>
	/// <param name="application">Application to focus in UI</param>
	public SharedSettingsViewModel(
		IMenuOptionService menuOptionsService,
		Codes code,
		Subcodes subcode,
		Application application)
	{
		this.menuOptionsService = menuOptionsService;
		this.UseGeneralSettings = false;

		// The application is set while no code is selected, so its setter skips filtering the code
		// list.
		SelectedApplicationOption = application.ToStringValue();
		SelectedCodeOption = menuOptionsService.GetCodeOption(code);
		// The code setter above has already chosen a material, so this call can build the tree for
		// the given subcode.
		SelectedSubcodeOption = menuOptionsService.GetSubcodeOption(SelectedCodeOption, subcode);

		ExportSettingsCommand = new AsyncRelayCommand(ExportSettingsAsync);
		ImportSettingsCommand = new AsyncRelayCommand(ImportSettingsAsync);
		ResetAllToImperialCommand = new AsyncRelayCommand(ResetAllToImperialAsync);
		ResetAllToMetricCommand = new AsyncRelayCommand(ResetAllToMetricAsync);
		SaveCommand = new RelayCommand(SaveAsync);
	}

	/// <summary>
	/// Saving is done by whichever recipients handle SaveRequest. This method only sends the
	/// message.
	/// </summary>
	private void SaveAsync()
	{
		WeakReferenceMessenger.Default.Send<SaveRequest>();
	}
}
