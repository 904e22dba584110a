/*
 * Holds the working state of a steel check service over a structural model read from storage, and
 * fills in whatever the stored model lacks. The constructor only keeps the input parameters and an
 * optional dependency container. Setups, project data, palette and view settings stay null until
 * InitializeDataAfterRead runs, and it must run after the structural model and its setups have
 * been read. That method pulls existing elements from the model's container storage and creates
 * defaults through the steel, project-data and loading factories where none exist. For a model
 * without a draw setup it also builds ULS and SLS result classes from the load combinations. Close
 * commits the check-result storage, and Dispose drops the held references.
 */
using System;
using System.Collections.Generic;
using CI.DataModel;
using GALVENO.Services.Common;
using GALVENO.Services.CheckResults;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Steel;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Loading;

using System.Linq;
using GALVENO.StructModel.Structure.StructureModel;
using PrideZa.IoC;
using CI.PresenterSetup.Settings;
using ProjectData = CI.ProjectData;
namespace GALVENO.Services.Steel.ServiceOne.DataModel;

/// <summary>
/// Steel service one model
/// Contains the model data for a steel service one
/// </summary>
public class SteelServiceOneModel : IModel, IDisposable
{
    private IServiceInputParam serviceInputParam;
    /// <summary>
    /// Optional and may stay null; the shown code uses it only to resolve palette settings in
    /// InitializeDataAfterRead.
    /// </summary>
    private IIdeaContainer unityContainer;
    private ISteelSetupECEN steelSetupECEN;
    private IPaletteSettingItems paletteSetting;
    private ViewSettings viewSetting;
    /// <summary>
    /// Guards Dispose so that a second call does nothing.
    /// </summary>
    private bool disposed;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="serviceInputParam">service input parameter</param>
    /// <param name="container">Unit container for dependency injection.</param>
    public SteelServiceOneModel(IServiceInputParam serviceInputParam, IIdeaContainer container = null)
    {
        // Only stores the arguments. Every derived member, such as SteelSetupECEN,
        // SteelProjectData, PaletteSettingItems and ViewSettings, reads null until
        // InitializeDataAfterRead has run.
        this.serviceInputParam = serviceInputParam;
        unityContainer = container;
    }

    /// <summary>
    /// Gets service input parameters
    /// </summary>
    public IServiceInputParam ServiceInputParam => this.serviceInputParam;

    /// <summary>
    /// Gets the setting of design - EC_EN
    /// </summary>
    public ISteelSetupECEN SteelSetupECEN => this.steelSetupECEN;

    /// <summary>
    /// Gets or sets a filename of the project file
    /// </summary>
    public string ProjectFileName { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the project should be read from EPW file
    /// </summary>
    public bool ProjectFromEPW { get; set; }

    /// <summary>
    /// Gets or sets a class factory of an steel class factory.
    /// </summary>
    public ISteelClassFactory SteelClassFactory
    {
        get
        {
            // Delegates to the structural model rather than keeping a copy, so the factory is
            // shared with anything else holding the same model.
            return this.ServiceInputParam.StructuralModel.SteelClassFactory;
        }

        set
        {
            // Setting it replaces the factory on the shared structural model itself, which also
            // changes what InitializeDataAfterRead uses for later creations.
            this.ServiceInputParam.StructuralModel.SteelClassFactory = value;
        }
    }

    /// <summary>
    /// Gets a storage of check results
    /// </summary>
    public ICheckResultStorage CheckResults => this.serviceInputParam.CheckResultStorage;

    /// <summary>
    /// Gets or sets structural model (used when service is input/output service), service has to create the object and call the StructuralModel_Loaded
    /// </summary>
    public StructuralModel StructModel
    {
        // The 'as' cast yields null when the model behind the input parameters is not a concrete
        // StructuralModel.
        get { return this.serviceInputParam.StructuralModel as StructuralModel; }
    }

    /// <summary>
    /// Gets/Sets the list of 1D memebers to be checked
    /// </summary>
    public IList<GALVENO.StructModel.Structure.IMember1D> Member1DSelectionList { get; private set; }

    /// <summary>
    /// Gets the additional steel project data
    /// </summary>
    public ISteelProjectData SteelProjectData { get; private set; }

    /// <summary>
    /// Gets the palette Setting Items
    /// </summary>
    public IPaletteSettingItems PaletteSettingItems => this.paletteSetting;

    /// <summary>
    /// Gets the Settings for pallete and isomerics
    /// </summary>
    public ViewSettings ViewSettings => this.viewSetting;

    /// <summary>
    /// Indicate, that model was closed
    /// </summary>
    public void Close()
    {
        // Check-result storage is optional here, so a model without one closes without committing
        // anything.
        if (ServiceInputParam.CheckResultStorage != null)
        {
            ServiceInputParam.CheckResultStorage.Commit();
        }
    }

    /// <summary>
    /// Initializes second level of data after all objects are created (StructModel is read)
    /// </summary>
    public void InitializeDataAfterRead()
    {
        //storages
        if (ServiceInputParam.StructuralModel.SteelClassFactory == null)
        {
            // This must come before any use of the SteelClassFactory property below, because the
            // property reads this same model slot. The fallbacks that create the steel project
            // data and the EC-EN setup depend on it. The new factory is built over the model's own
            // container storage, so the objects it creates go into that storage.
            ServiceInputParam.StructuralModel.SteelClassFactory = new GALVENO.StructModel.Structure.SteelStructure.SteelClassFactory(ServiceInputParam.StructuralModel.ContainerStorage);
        }

        //SteelSetup are read before this method is called -> we can get SteelSetup
        ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<ISteelSetupECEN>().GetElements().TryGetValue(1, out ISteelSetupECEN steelSetup);
        // The setup is looked up by key 1 only. If no element has that key, steelSetup stays null
        // and the fallback further down creates a fresh setup through the steel class factory.
        this.steelSetupECEN = steelSetup;
        var projects = ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<ProjectData.IProjectData>().GetElements().Values.ToList();

        var container = ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<ProjectData.IProjectData>();
        container.GetElements().TryGetValue(1, out ProjectData.IProjectData projectData);
        // This is a first pick of the element with key 1. The loop below overrides it whenever the
        // container holds any project data.
        serviceInputParam.ProjectData = projectData;

        CI.DataModel.IContainer<ISteelProjectData> spdContainer = ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<ISteelProjectData>();

        ISteelProjectData steelProjectData = null;
        // Takes the first element in enumeration order and ignores any others.
        foreach (KeyValuePair<int, ISteelProjectData> kvp in spdContainer.GetElements())
        {
            // There should be only one ISteelProjectData
            steelProjectData = kvp.Value;
            break;
        }

        ProjectData.IProjectData value = null;
        // Assigns every element in turn, so ProjectData ends as the last one enumerated. For
        // example, with keys 1 and 2 enumerated in that order, the element with key 2 is kept.
        foreach (KeyValuePair<int, ProjectData.IProjectData> kvp in container.GetElements())
        {
            value = kvp.Value;
            serviceInputParam.ProjectData = value;
        }

        if (value == null)
        {
            // Only an empty project-data container reaches this point, and the project data
            // factory then supplies a new object.
            serviceInputParam.ProjectData = ServiceInputParam.StructuralModel.ProjectDataClassFactory.CreateProjectData();
        }

        this.SteelProjectData = steelProjectData;
        if (this.SteelProjectData == null)
        {
            // The new steel project data is linked to the project data resolved just above, which
            // is why the project data must be settled first.
            this.SteelProjectData = this.SteelClassFactory.CreateSteelProjectData(serviceInputParam.ProjectData);
        }

        CI.DataModel.IContainer<GALVENO.StructModel.Structure.IDrawSetup> drawContainer = this.ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<GALVENO.StructModel.Structure.IDrawSetup>();
        GALVENO.StructModel.Structure.IDrawSetup drawSetup = null;

        foreach (KeyValuePair<int, GALVENO.StructModel.Structure.IDrawSetup> kvp in drawContainer.GetElements())
        {
            drawSetup = kvp.Value;
            break;
        }

        // When a container is given, a registered palette implementation takes precedence over the
        // default one.
        if (this.unityContainer != null)
        {
            if (this.unityContainer.IsRegistered<IPaletteSettingItems>())
            {
                this.paletteSetting = this.unityContainer.Resolve<IPaletteSettingItems>();
            }
            else
            {
                this.paletteSetting = new PaletteSettingItems();
            }
        }

        // Covers both a missing container and a Resolve call that returned null, so
        // PaletteSettingItems is non-null after this step.
        if (this.paletteSetting == null)
        {
            this.paletteSetting = new PaletteSettingItems();
        }

        // Each call to this method replaces the view settings with a fresh default instance.
        this.viewSetting = new ViewSettings();

        if (this.steelSetupECEN == null)
        {
            this.steelSetupECEN = this.SteelClassFactory.CreateSteelSetupECEN();
        }

        // An existing draw setup skips this whole block, result-class preparation included. Only a
        // model without a draw setup gets its ULS and SLS result classes built or completed here.
        if (drawSetup == null)
        {
            IStructureItemFactory structureFactory = this.ServiceInputParam.StructuralModel.StructureItemFactory;
            structureFactory.CreateStructureItemDrawSetup();

            CI.DataModel.IContainer<GALVENO.StructModel.Loading.ICombiInput> combiInputContainer =
            this.ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<GALVENO.StructModel.Loading.ICombiInput>();

            CI.DataModel.IContainer<GALVENO.StructModel.Loading.IResultClass> resultClassContainer =
            this.ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<GALVENO.StructModel.Loading.IResultClass>();

            CI.DataModel.IContainer<GALVENO.StructModel.Loading.IResultClassProviderDictionary> resultClassProviderContainer =
            this.ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<GALVENO.StructModel.Loading.IResultClassProviderDictionary>();

            IResultClassProviderDictionary resultClassProvider = null;

            // When several providers exist, only the first in enumeration order is used.
            if (resultClassProviderContainer.GetElements().Count > 0)
            {
                var resultClassProviderContainerElements = resultClassProviderContainer.GetElements();
                KeyValuePair<int, GALVENO.StructModel.Loading.IResultClassProviderDictionary> firstProvider = resultClassProviderContainerElements.First();

                resultClassProvider = firstProvider.Value;
            }

            if (resultClassProvider == null)
            {
                resultClassProvider = this.ServiceInputParam.StructuralModel.LoadingFactory.CreateResultClassProviderDictionary();
            }

            // Set when at least one input combination is of type ULS. For example, combinations of
            // type ULS and SLS set both this flag and the SLS flag further down.
            bool EstextLimitStateHasAtLeastOneCombin = false;
            foreach (KeyValuePair<int, GALVENO.StructModel.Loading.ICombiInput> kvp in combiInputContainer.GetElements())
            {
                if (kvp.Value.CombiType() == TypeOfCombi.ULS)
                {
                    EstextLimitStateHasAtLeastOneCombin = true;
                }
            }

            //common multiresults should be present in the model
            GALVENO.StructModel.Loading.IResultClass tmpResCla;
            // A ULS result class is built only when ULS combinations exist and the provider has no
            // ULS entry yet. It gets one selection item per ULS combination.
            if (EstextLimitStateHasAtLeastOneCombin && !resultClassProvider.DictResultClass.TryGetValue(TypeResultsClass.ULS, out tmpResCla))
            {
                GALVENO.StructModel.Loading.IResultClass resultClass = this.ServiceInputParam.StructuralModel.LoadingFactory.CreateResultClass();
                resultClass.Name = Properties.Resources.ULS;
                resultClass.Description = Properties.Resources.AllULS;
                resultClass.TypeResultClass = TypeResultsClass.ULS;

                foreach (KeyValuePair<int, GALVENO.StructModel.Loading.ICombiInput> kvp in combiInputContainer.GetElements())
                {
                    if (kvp.Value.CombiType() == TypeOfCombi.ULS)
                    {
                        GALVENO.StructModel.Loading.ISelectionItemForResults selItemULS = this.ServiceInputParam.StructuralModel.LoadingFactory.CreateSelectionItemForResults(kvp.Value, 1, true);
                        resultClass.Items.Add(selItemULS);
                    }
                }

                resultClassProvider.DictResultClass.Add(TypeResultsClass.ULS, resultClass);
                // The same result-class object is registered under both ULS and ULS_fb_Design, so
                // a change made through either key shows under both.
                resultClassProvider.DictResultClass.Add(TypeResultsClass.ULS_fb_Design, resultClass);
                ((Perst.Persistent)resultClass).Modify();
            }

            // Covers a provider that already had a ULS class but no ULS_fb_Design entry: the
            // existing ULS class is reused as the alias. When ULS itself is absent, nothing is
            // added.
            if (!resultClassProvider.DictResultClass.TryGetValue(TypeResultsClass.ULS_fb_Design, out tmpResCla))
            {
                resultClassProvider.DictResultClass.TryGetValue(TypeResultsClass.ULS, out tmpResCla);
                if (tmpResCla != null)
                {
                    resultClassProvider.DictResultClass.Add(TypeResultsClass.ULS_fb_Design, tmpResCla);
                }
            }

            bool EstextLimitStateSLSHasAtLeastOneCombin = false;
            foreach (KeyValuePair<int, GALVENO.StructModel.Loading.ICombiInput> kvp in combiInputContainer.GetElements())
            {
                if (kvp.Value.CombiType() == TypeOfCombi.SLS)
                {
                    EstextLimitStateSLSHasAtLeastOneCombin = true;
                }
            }

            // This mirrors the ULS step above for SLS combinations. The new class is registered
            // under both SLS and SLS_Deform.
            if (EstextLimitStateSLSHasAtLeastOneCombin && !resultClassProvider.DictResultClass.TryGetValue(TypeResultsClass.SLS, out tmpResCla))
            {
                GALVENO.StructModel.Loading.IResultClass resultClass = this.ServiceInputParam.StructuralModel.LoadingFactory.CreateResultClass();
                resultClass.Name = Properties.Resources.SLS;
                resultClass.Description = Properties.Resources.AllSLS;
                resultClass.TypeResultClass = TypeResultsClass.SLS;

                foreach (KeyValuePair<int, GALVENO.StructModel.Loading.ICombiInput> kvp in combiInputContainer.GetElements())
                {
                    if (kvp.Value.CombiType() == TypeOfCombi.SLS)
                    {
                        GALVENO.StructModel.Loading.ISelectionItemForResults selItemSLS = this.ServiceInputParam.StructuralModel.LoadingFactory.CreateSelectionItemForResults(kvp.Value, 1, true);
                        resultClass.Items.Add(selItemSLS);
                    }
                }

                resultClassProvider.DictResultClass.Add(TypeResultsClass.SLS, resultClass);
                resultClassProvider.DictResultClass.Add(TypeResultsClass.SLS_Deform, resultClass);
                ((Perst.Persistent)resultClass).Modify();
            }

            // Reuses an existing SLS class as the SLS_Deform entry when that key is absent.
            if (!resultClassProvider.DictResultClass.TryGetValue(TypeResultsClass.SLS_Deform, out tmpResCla))
            {
                resultClassProvider.DictResultClass.TryGetValue(TypeResultsClass.SLS, out tmpResCla);
                if (tmpResCla != null)
                {
                    resultClassProvider.DictResultClass.Add(TypeResultsClass.SLS_Deform, tmpResCla);
                }
            }

            //ULS and SLS are not present
            if (!EstextLimitStateSLSHasAtLeastOneCombin && !EstextLimitStateHasAtLeastOneCombin &&
                !resultClassProvider.DictResultClass.TryGetValue(TypeResultsClass.SLS, out tmpResCla) &&
                !resultClassProvider.DictResultClass.TryGetValue(TypeResultsClass.ULS, out tmpResCla))
            {
                // This branch runs only when neither limit state has combinations and neither
                // class exists. It builds one class holding a selection item for every load case
                // and registers it under both ULS and SLS. The alias checks for ULS_fb_Design and
                // SLS_Deform ran earlier and found no base class, so in this case those two keys
                // stay unset.
                GALVENO.StructModel.Loading.IResultClass resultClass = this.ServiceInputParam.StructuralModel.LoadingFactory.CreateResultClass();
                resultClass.Name = Properties.Resources.ULS;
                resultClass.Description = Properties.Resources.AllLC;
                resultClass.TypeResultClass = TypeResultsClass.ULS;

                foreach (KeyValuePair<int, GALVENO.StructModel.Loading.ILoadCase> kvp in this.ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<GALVENO.StructModel.Loading.ILoadCase>().GetElements())
                {
                    GALVENO.StructModel.Loading.ISelectionItemForResults selItemULS = this.ServiceInputParam.StructuralModel.LoadingFactory.CreateSelectionItemForResults(kvp.Value, 1, true);
                    resultClass.Items.Add(selItemULS);
                }

                resultClassProvider.DictResultClass.Add(TypeResultsClass.ULS, resultClass);
                resultClassProvider.DictResultClass.Add(TypeResultsClass.SLS, resultClass);
                ((Perst.Persistent)resultClass).Modify();
            }

            // Refreshes the result-class container after the additions above.
            ServiceInputParam.StructuralModel.ContainerStorage.GetContainer(typeof(GALVENO.StructModel.Loading.IResultClass), false).Refresh(false);
        }
    }

    /// <summary>
    /// Dispose
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        // Dispose has already released what it holds, so the finalizer call is suppressed.
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        if (!this.disposed)
        {
            if (disposing)
            {
                // Only references are cleared here. The structural model, container and
                // check-result storage themselves are left undisposed.
                this.serviceInputParam = null;
                unityContainer = null;
                this.steelSetupECEN = null;
                paletteSetting = null;
                viewSetting = null;
            }

            this.disposed = true;
        }
    }
}
