/*
 * Backs the cross-section edit dialog. The constructor binds the model to the property grid,
 * registers a parameter mutator and handlers for the grid's commands, and draws the first picture
 * and title. After that, every grid data change redraws Picture from the same model. The
 * shape-selection and steel-editing handlers open modal windows and return a value captured by
 * their callbacks. They return null when the user picks nothing or the dialog cannot open. Ok and
 * Cancel raise CloseDialog with true or false.
 */
using CI.ApplicationSettings.PreDesign;
using CI.Common.UnitConverters;
using CI.Material;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using GALVENO.UI.Common.Services;
using CommunityToolkit.Mvvm.Input;
using SyneLin.Connections.Data;
using SyneLin.Controls;
using SyneLin.Controls.Other;
using SyneLin.GcssModeler;
using SyneLin.GeometricItems;
using SyneLin.MPRL;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.DataContract;
using SyneLin.WsLibCssService.Service;
using PrideZa.CssData.Data;
using PrideZa.CssData.Shapes;
using PrideZa.CssShapes.Conversion;
using PrideZa.CssShapes.Models;
using PrideZa.CssShapes.Services;
using PrideZa.Diagnostics;
using PrideZa.LibItemsInProjectEditor.Controls;
using PrideZa.LibItemsInProjectEditor.Models;
using PrideZa.LibItemsInProjectEditor.Services;
using PrideZa.LibItemsInProjectEditor.Views;
using PrideZa.PropertyGrid;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.DataAccess;
using PrideZa.PropertyGrid.Events;
using PrideZa.PropertyGrid.Mutators;
using PrideZa.PropertyGrid.Presentation;
using PrideZa.PropertyGrid.Toolkit.Units;
using PrideZa.PropertyGrid.WsLib;
using PrideZa.PropertyGrid.WsLib.Controls;
using PrideZa.SharedSettings.Providers;
using PrideZa.UserMprl;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.LibItemsInProjectEditor.ViewModels;

internal partial class CssEditDialogViewModel : ModelDialogWindowViewModel
{
	private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("libitemsonprojecteditor.csseditdialogviewmodel");

	private Scene2D _picture;

	private readonly IPropertyGrid _propertyGrid;
	private readonly ICssModel _cssModel;
	private readonly CssDialogShapesLibrary _cssDialogShapesLibrary;
	private readonly ICssPresentationService _cssPresentationService;
	private readonly MaterialHandler _materialHandler;
	private readonly IGetMprlElement _getMprlElement;
	private readonly GcssDialogService _gcssDialogService;
	private readonly ISharedSettingsProvider _sharedSettingsProvider;
	private readonly ICssRefResolver _cssRefResolver;
	
	public IPropertyGridController Controller => _propertyGrid.Controller;

	public Scene2D Picture 
	{
		get => _picture;
		set => SetProperty (ref _picture, value);
	}

	public event Action<bool> CloseDialog;

	public CssEditDialogViewModel(IPropertyGrid propertyGrid, ICssModel cssModel, IUserMprlDatabaseService userMprlService,
		ICssPresentationService cssPresentationService, MaterialHandler materialHandler, IReadOnlyList<IMaterial> materials,
		IGetMprlElement getMprlElement, ISharedSettingsProvider sharedSettingsProvider)
	{
		_propertyGrid = propertyGrid;
		_cssModel = cssModel;
		_cssPresentationService = cssPresentationService;
		_materialHandler = materialHandler;
		_getMprlElement = getMprlElement;

		_cssDialogShapesLibrary = new CssDialogShapesLibrary(userMprlService);
		_gcssDialogService = new GcssDialogService(materialHandler);
		_sharedSettingsProvider = sharedSettingsProvider;
		_cssRefResolver = new CssRefResolver(getMprlElement, userMprlService);

		propertyGrid.RegisterPropertyMutator(new DelegateMutator(GetParametersForRegistration));
		// Each command id below maps a grid button to a handler, and the type arguments give the
		// value type the handler receives and returns.
		propertyGrid.DelegateCommandHandler.Register<
			ShapeControlValue, ShapeControlValue
		>(LibItemsInProjectEditorCommands.OpenSelectCssShapeDialog, OpenSelectCssShapeDialog);
		propertyGrid.DelegateCommandHandler.Register<
			GcssShapeControlValue, GcssShapeControlValue
		>(LibItemsInProjectEditorCommands.OpenSelectGcssShapeDialog, OpenSelectGcssShapeDialog);
		propertyGrid.DelegateCommandHandler.Register<
			ShapeControlValue, bool
		>(LibItemsInProjectEditorCommands.InitializeShapeControl, _cssDialogShapesLibrary.InitializeShapeDialogValues);
		propertyGrid.DelegateCommandHandler.Register<
			EditButtonPropertyValue, EditButtonPropertyValue
		>(LibItemsInProjectEditorCommands.OpenGcssEditDialog, OpenGcssEditDialog);
		propertyGrid.DelegateCommandHandler.Register (LibItemCommands.OpenThinWalledSectionDialog,
			delegate((ThinWalledSectCenterline input, Action<ThinWalledSectCenterline> save) parameters)
			{
				CrossSectionHelper.ThinWalledSectionDialog (parameters.input, parameters.save);
			});

		// The picture and title are taken after binding, from the same model instance the grid
		// shows.
		_propertyGrid.SetObjects (cssModel);

		_propertyGrid.DataChanged += OnPropertyGridDataChanged;
		_propertyGrid.ValidationFailed += PropertyGrid_ValidationFailed;
		_picture = _cssPresentationService.GetPicture(cssModel);
		Title = ShapeId.GetTitle(cssModel.ShapeObj);
    }

	/// <summary>
	/// Joins every error message with newlines into one error box, so two failed values give two
	/// lines.
	/// </summary>
	private static void PropertyGrid_ValidationFailed(ValidationFailedArgs obj)
	{
		MessageDialog.Error(string.Join("\n", obj.GetAllErrors().Select(e => e.Message)));
	}

	/// <summary>
	/// Returns an empty set when no shared settings provider was given, so the grid gets no weld or
	/// unit parameters. Otherwise units are loaded now and weld values are wrapped in functions.
	/// weldType is computed once here and captured, while the weld options list is rebuilt each
	/// time its function is called. SkipLast(1) drops the last default weld code from those
	/// options.
	/// </summary>
	protected IEnumerable<(IParameter, object)> GetParametersForRegistration()
	{
		if (_sharedSettingsProvider == null)
		{
			ideaLogger.LogDebug("SharedSettingsProvider is null, cannot get units setting.");
			return Enumerable.Empty<(IParameter, object)>();
		}

		var units = new UnitsSetting();
		units.Load();

		WeldSizeType weldType = CssDialogShapesLibrary.GetWeldSizeType(_sharedSettingsProvider, _materialHandler.CodeType);

		return new List<(IParameter, object)>
		{
			(LibItemParameters.WeldSizeType, (Func<WeldSizeType>)(() => weldType)),
			(LibItemParameters.WeldTypeOptions, (Func<IEnumerable<WeldTypeCode>>)(() => WeldTypeCodeImageProvider.GetDefaultWelds(_materialHandler.CodeType).SkipLast(1).ToList())),
			(UnitParameters.UnitsSetting, units),
		};
	}

	/// <summary>
	/// Rebuilds the whole picture from the model on any data change, whichever property changed.
	/// </summary>
	private void OnPropertyGridDataChanged(DataChangedArgs obj)
	{
		Picture = _cssPresentationService.GetPicture(_cssModel);
	}
	/// <summary>
	/// Returns null when the shape dialog cannot open or nothing is selected. The callback sets
	/// result, which is read once ShowDialog returns. It keeps the incoming DialogInputs and
	/// replaces only the value.
	/// </summary>
	public ShapeControlValue OpenSelectCssShapeDialog(ShapeControlValue shape)
	{
		ShapeControlValue result = null;
		if (!_cssDialogShapesLibrary.CanOpenShapeDialog)
		{
			ideaLogger.LogDebug($"Cann't open dialog CanOpenShapeDialog is set {_cssDialogShapesLibrary.CanOpenShapeDialog} ");
			return result;
		}
		var shapeDialogVM = new CssShapeDialogViewModel(_cssDialogShapesLibrary, shape.Value, selectedValueRef =>
		{
			if (selectedValueRef != null)
			{
				result = new ShapeControlValue()
				{
					DialogInputs = shape.DialogInputs,
					Value = selectedValueRef
				};
			}
		});
		CssShapeDialogView window = new CssShapeDialogView(shapeDialogVM);
		window.ShowDialog();

		return result;
	}

	/// <summary>
	/// Works like OpenSelectCssShapeDialog, but the selection callback is async. result is assigned
	/// only after ResolveAsync completes, and only when the resolved shape is a general steel
	/// shape. In that case it also carries the shape data and the default steel material id.
	/// </summary>
	private GcssShapeControlValue OpenSelectGcssShapeDialog(GcssShapeControlValue shape)
	{
		GcssShapeControlValue result = null;
		if (!_cssDialogShapesLibrary.CanOpenShapeDialog)
		{
			ideaLogger.LogDebug($"Can't open dialog CanOpenShapeDialog is set {_cssDialogShapesLibrary.CanOpenShapeDialog} ");
			return result;
		}
		var shapeDialogVM = new CssShapeDialogViewModel(_cssDialogShapesLibrary, shape.Value, async selectedValueRef =>
		{
			if (selectedValueRef == null) return;

			var shapeData = await _cssRefResolver.ResolveAsync(selectedValueRef.Ref);
			if (shapeData.HasValue && shapeData.Value.Shape is ShapeSteelGcss gcssShape)
			{
				result = new GcssShapeControlValue()
				{
					DialogInputs = shape.DialogInputs,
					Value = selectedValueRef,
					ShapeData = gcssShape.Data,
					DefaultMaterialId = _materialHandler.GetDefaultMaterialId(MaterialType.STEEL),
				};
			}
		});
		CssShapeDialogView window = new CssShapeDialogView(shapeDialogVM);
		window.ShowDialog();

		return result;
	}

	/// <summary>
	/// Converts the current shape and its materials into web-service data, opens the steel editor,
	/// and turns its output back into a shape. It returns null if the editor gives no data. The
	/// material ids in data.Materials are used as keys into _materialHandler.Materials.
	/// </summary>
	private EditButtonPropertyValue OpenGcssEditDialog(EditButtonPropertyValue data)
	{
		EditButtonPropertyValue result = null;
		IMaterialContainerConversionTable materialContainer = _materialHandler.GetConversionTable();
		var wsDataService = new WsDataService(materialContainer);

		GeneralCssWsData inputData;
		var materialDatas = data.Materials.Select(x => _materialHandler.Materials[x].Data);
		var materials = materialDatas.Select(WsSMMaterialConverter.CreateSMFromWS).ToList();

		// If the shape is empty, fill with init values
		if (data.Shape.Data.Components.Count == 0)
		{
			// Every table starts empty, and the characteristics take their default values.
			inputData = new GeneralCssWsData
			{
				CssCharacteristics = new CssCharactData(),
				CssComponents = new Dictionary<int, CssComponentsTableItem>(),
				StressPoints = new Dictionary<int, StressPointDataItem>(),
				DesignDataEN1993 = new Dictionary<int, DesignDataEN1993>()
			};
		}
		else
		{
			// Only the component data goes in here: the reference is null, and no material slots
			// or third argument are passed.
			CssRef dummyCssRef = null;
			CssInfoGeneral cssInfoGeneral = new (
				new ShapeSteelGcss(data.Shape.Data),
				Array.Empty<MaterialSlot>(),
				null,
				dummyCssRef
			);

			ICrossSection crossSection = SMConvert.ToSM(
				cssInfoGeneral, 
				materials, 
				String.Empty,
				_getMprlElement
			);
			// The dialog input is the first object, at index 0, read from the converted library
			// data.
			inputData = wsDataService.CreateCrossSectionDataFromSm(crossSection).LibData.ReadObject<GeneralCssWsData>(0);
		}

		// The materials handed to this callback come from the editor and become the result's
		// materials, in place of the list converted above.
		_gcssDialogService.OpenSteel(inputData, (wsData, materials) =>
		{
			if (wsData == null)
			{
				return;
			}

			result = new EditButtonPropertyValue
			{
				Shape = new ShapeSteelGcss(wsData.ToShapeData(wsDataService)),
				Materials = materials
			};
		});

		return result;
	}

	/// <summary>
	/// Ok passes true and Cancel passes false to CloseDialog; nothing happens if no handler is
	/// attached.
	/// </summary>
	[RelayCommand]
	private void Ok()
	{
		CloseDialog?.Invoke(true);
	}

	[RelayCommand]
	private void Cancel()
	{
		CloseDialog?.Invoke(false);
	}
}
