/*
 * Opens cross-section dialogs and converts between structural-model cross-sections and editable
 * cross-section models. Adding runs a selector dialog, and each chosen shape id builds a default
 * model that goes into the same edit dialog used for existing sections; editing builds the model
 * from the current section instead. A confirmed edit turns the model back into a cross-section
 * through SMConvert, with materials ordered by the model's material slots. One MPRL element source
 * created in the constructor is shared by the presentation service, the factories and every
 * conversion. A new MaterialHandler is made on each call, so no material state carries over
 * between dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.MPRL;
using SyneLin.MprlManager;
using SyneLin.WsBasicTypes;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Mat;
using SyneLin.WsLibCssService.Service;
using PrideZa.CssData.Data;
using PrideZa.CssData.Factories;
using PrideZa.CssData.Shapes;
using PrideZa.CssDialogService;
using PrideZa.CssShapes.Conversion;
using PrideZa.CssShapes.Factories;
using PrideZa.CssShapes.Models;
using PrideZa.CssShapes.Services;
using PrideZa.IoC;
using PrideZa.LibItemsInProjectEditor.Services;
using PrideZa.LibItemsInProjectEditor.ViewModels;
using PrideZa.LibItemsInProjectEditor.Views;
using PrideZa.PropertyGrid;
using PrideZa.PropertyGrid.Creator;
using PrideZa.PropertyGrid.Common;
using PrideZa.SharedSettings.Providers;
using PrideZa.UserMprl;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.SharedSettings;
using CI.Common;
using ListExtensions = ListExtensions;

namespace PrideZa.LibItemsInProjectEditor;

public class SmLibraryUiService : ILibraryUiService
{
	private readonly IPropertyGridCreator _creator;
	private readonly IPGNumberStepsService _numberStepsService;
	private readonly IUserMprlDatabaseService _userMprlDatabaseService;
	private readonly ICssPresentationService _cssPresentationService;
	private readonly ISharedSettingsProvider _sharedSettingsProvider;

	private readonly IGetMprlElement _getMprlElement;
	private readonly CssInfoFactory2 _cssInfoFactory2;
	private readonly CssModelFactory _cssModelFactory;

	/// <summary>
	/// Delegates with no shared-settings provider, so the edit view model receives null for it.
	/// </summary>
	public SmLibraryUiService(IPropertyGridCreator creator, IPGNumberStepsService stepsService, IUserMprlDatabaseService userMprlDatabaseService)
		: this(creator, stepsService, userMprlDatabaseService, null)
	{
	}

	public SmLibraryUiService(
		IPropertyGridCreator creator,
		IPGNumberStepsService stepsService,
		IUserMprlDatabaseService userMprlDatabaseService,
		ISharedSettingsProvider? sharedSettingsProvider)
	{
		// The service works on its own copy of the grid creator, and the edit dialog builds each
		// property grid from that copy.
		_creator = creator.Copy();
		// A single element source is passed to every collaborator below, so all factories and
		// conversions look items up through the same instance.
		_getMprlElement = MprlManager.CreateInstance();
		_cssPresentationService = new CssPresentationService(_getMprlElement);
		_cssInfoFactory2 = new CssInfoFactory2(_getMprlElement);
		_cssModelFactory = new CssModelFactory(new CssRefResolver(_getMprlElement, userMprlDatabaseService));
		_numberStepsService = stepsService;
		_userMprlDatabaseService = userMprlDatabaseService;
		_sharedSettingsProvider = sharedSettingsProvider;
	}

	public (ICrossSection CrossSection, List<IMaterial> Materials)? ShowCrossSectionAddDialog(
		IMaterials materials,
		MaterialType materialType,
		bool materialsVisible = true,
		CssSelectorDialogFilter? cssSelectorDialogFilter = null)
	{
		// A filter from the caller wins; otherwise it is derived from the material type, which
		// throws for unsupported values.
		cssSelectorDialogFilter ??= CreateFilter(materialType);

		// Each selected shape opens the edit dialog; if that dialog is cancelled, the lambda
		// yields null and the selector stays open for another choice.
		return ShowCrossSectionSelectorDialog(cssSelectorDialogFilter, shapeId =>
			AddCrossSectionToProject(materials, shapeId, materialsVisible));
	}

	public (ICrossSection CrossSection, List<IMaterial> Materials)? ShowCrossSectionEditDialog(IMaterials materials, ICrossSection css)
	{
		// Rebuilds an editable model from the existing section, giving the model factory the
		// handler's default-material lookup, then runs the shared edit dialog.
		MaterialHandler materialHandler = new MaterialHandler(materials);
		CssInfo ci = _cssInfoFactory2.Create(css);
		ICssModel cssModel = _cssModelFactory.Create(ci, materialHandler.GetDefaultMaterialId);
		return EditCrossSectionDialog(cssModel, materialHandler);
	}

	public ICssModel CreateModel(IMaterials materials, ICrossSection css)
	{
		MaterialHandler materialHandler = new MaterialHandler(materials);
		CssInfo ci = _cssInfoFactory2.Create(css);
		return _cssModelFactory.Create(ci, materialHandler.GetDefaultMaterialId);
	}

	public static GcssDialogService CreateGcssDialogService(IMaterials materials)
	{
		return new GcssDialogService(new MaterialHandler(materials));
	}

	public ICrossSection Convert(ICssModel model, List<IMaterial> materials)
	{
		// Puts the supplied materials in the order of the model's material ids, so slot i gets the
		// first material whose Id matches the model's i-th id.
		List<IMaterial> materials2 = model.Materials.Select(x => materials.FirstOrDefault(y => y.Id == x)).Cast<IMaterial>().ToList();
		return SMConvert.ToSM(GetCssInfo(model), materials2, model.Name, _getMprlElement);
	}


	private (ICrossSection CrossSection, List<IMaterial> Materials)? AddCrossSectionToProject(IMaterials materialsWithCode, Guid shapeId, bool materialsVisible = true)
	{
		MaterialHandler materialHandler = new MaterialHandler(materialsWithCode);
		// The default section for the chosen shape depends on the country code taken from the
		// materials' code type.
		CssInfo cssInfo = _cssInfoFactory2.CreateDefault(shapeId, materialsWithCode.CodeType.ToCountryCode());
		ICssModel cssModel = _cssModelFactory.Create(cssInfo, materialHandler.GetDefaultMaterialId);
		cssModel.MaterialsVisible = materialsVisible;
		return EditCrossSectionDialog(cssModel, materialHandler);
	}

	private (ICrossSection CrossSection, List<IMaterial> Materials)? EditCrossSectionDialog(ICssModel model, MaterialHandler materialHandler)
	{
		IIdeaContainer container = new IdeaContainer();
		container.RegisterInstance(_creator);
		container.RegisterInstance(_numberStepsService);
		IPropertyGrid pg = _creator.Create();
		materialHandler.RegisterToPropertyGrid(pg);

		CssEditDialogViewModel cssEditDialogViewModel = new CssEditDialogViewModel(
			pg,
			model,
			_userMprlDatabaseService,
			_cssPresentationService,
			materialHandler,
			materialHandler.Materials.Values.Select(e => ConvertMaterial(e.Material)).ToList(),
			_getMprlElement,
			_sharedSettingsProvider);

		CssEditDialogView dialog = new CssEditDialogView { DataContext = cssEditDialogViewModel };
		// Any result other than true, including a window closed without one, counts as a cancel
		// and returns null.
		if (dialog.ShowDialog() != true)
		{
			return null;
		}

		// Keeps each changed material that was edited or is still referenced by the model; this
		// list is also the second element of the returned pair.
		List<IMaterial> materials = (from x in materialHandler.GetMaterialChanges()
									 where x.Edited || model.Materials.Exists(y => y == x.Id)
			select ConvertMaterial(x.Material)).ToList();

		// Changed materials come before the converted originals, so the lookup below picks the
		// changed version when an id appears in both.
		List<IMaterial> materials2 = materials.Concat(materialHandler.OriginalMaterials.Select(ConvertMaterial)).ToList();
		// Orders materials by the model's slots: with model ids [A, B], where A was edited and B
		// appears only among the originals, the result is [edited A, original B].
		List<IMaterial> materialsResult = model.Materials.Select(x => materials2.FirstOrDefault(y => y.Id == x)).Cast<IMaterial>().ToList();

		return (SMConvert.ToSM(GetCssInfo(model), materialsResult, model.Name, _getMprlElement), materials);
	}

	private static CssInfo GetCssInfo(ICssModel cssModel)
	{
		List<MaterialSlot> materialSlots = GetMaterialSlots(cssModel);
		// Composed models are checked first and general ones second; any other model becomes a
		// plain CssInfo built from the shape object and user name.
		if (cssModel is ICssModelComposed cssModelComposed)
		{
			return new CssInfoComposed(cssModel.ShapeObj, materialSlots, cssModel.UserName, cssModel.Parent?.Ref, cssModelComposed.Component?.Ref);
		}

		if (cssModel is ICssModelGeneral cssModelGeneral)
		{
			return new CssInfoGeneral(cssModelGeneral.Shape, materialSlots, cssModelGeneral.Name, cssModelGeneral.Parent?.Ref);
		}

		return new CssInfo(cssModel.ShapeObj, materialSlots, cssModel.UserName, cssModel.Parent?.Ref);
	}

	private static List<MaterialSlot> GetMaterialSlots(ICssModel cssModel)
	{
		List<MaterialSlot> list = new List<MaterialSlot>();
		// Pairs each slot type of the shape with the model's material id at the same index, so the
		// model must hold at least as many ids as the shape has slots or the indexer throws.
		PrideZa.CssData.Shapes.MaterialSlotType[] materialSlots = PrideZa.CssData.Shapes.ShapeId.GetMaterialSlots(cssModel.ShapeObj);
		for (int i = 0; i < materialSlots.Length; i++)
		{
			list.Add(new MaterialSlot(materialSlots[i], cssModel.Materials[i]));
		}

		return list;
	}

	/// <summary>
	/// Converts a <see cref="T:SyneLin.WsLibCssService.MaterialMprlData" /> object to a <see cref="T:CI.StructModel.Libraries.Material.IMaterial" /> object.
	/// </summary>
	/// <param name="material">The material object to convert.</param>
	/// <returns>The converted material object.</returns>
	private static IMaterial ConvertMaterial(MaterialMprlData material)
	{
		// Wraps the MPRL entry, fills it with the initial data its item factory defines, then
		// converts it to a structural-model material.
		MaterialData materialData = new MaterialData
		{
			IdMprl = material
		};
		LibItemData libItemData = MaterialItemFactory.Create(material, Guid.Empty).Define().InitData;
		materialData.WriteData(libItemData);
		return WsSMMaterialConverter.CreateSMFromWS(materialData);
	}

	private static T? ShowCrossSectionSelectorDialog<T>(CssSelectorDialogFilter filter, Func<Guid, T?> shapeSelected)
	{
		// Stays default when the window closes before any selection produced a result.
		T? result = default(T);

		CssSelectorDialogViewModel cssSelectorDialogViewModel = new CssSelectorDialogViewModel(filter);
		CssSelectorDialogView cssSelectorDialogView = new CssSelectorDialogView { DataContext = cssSelectorDialogViewModel };
		cssSelectorDialogViewModel.ShapeSelected += delegate (Guid guid)
		{
			// Overwritten on every selection; a null result leaves the selector open, so only a
			// non-null result closes it and is returned.
			result = shapeSelected(guid);
			if (result != null)
			{
				cssSelectorDialogView.Close();
			}
		};
		cssSelectorDialogView.ShowDialog();
		return result;
	}

	private static CssSelectorDialogFilter CreateFilter(MaterialType materialType)
	{
		// Any value carrying both the steel and weld flags, e.g. eHSS_Steel | eBSS_Weld, maps to
		// connection steel.
		if (materialType.HasFlag(MaterialType.eHSS_Steel) && materialType.HasFlag(MaterialType.eBSS_Weld))
		{
			return CssSelectorDialogFilter.ConnectionSteel;
		}

        // Otherwise only the exact single values match, so steel combined with any flag other than
        // weld throws.
        return materialType switch
        {
			MaterialType.eHSC_Concrete => CssSelectorDialogFilter.Concrete,
			MaterialType.eHSS_Steel => CssSelectorDialogFilter.Steel,
			_ => throw new ArgumentOutOfRangeException(nameof(materialType), materialType, null),
        };
    }
}
