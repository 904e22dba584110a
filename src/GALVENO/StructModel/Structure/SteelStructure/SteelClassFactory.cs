using CI.DataModel;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.Services.Setup.Steel.SIA;
using GALVENO.Services.Steel;
using GALVENO.Services.Steel.ServiceOne.DataModel;
using GALVENO.SWCCCheckData;
using ProjectData = CI.ProjectData;

namespace GALVENO.StructModel.Structure.SteelStructure
{
    /// <summary>
    /// Factory class for creating steel-specific objects in the data model
    /// </summary>
    public class SteelClassFactory : ModelItemFactoryBase, ISteelClassFactory
    {
        private int lastIdSetup = 0;
        private int lastIdSetupSia = 0;
        private int lastIdDOSSia = 0;
        private int lastIdSteelProjectData = 0;

        public SteelClassFactory(IContainerStorage containerStorage) : base(containerStorage)
        {
        }

        /// <summary>
        /// Creates a steel setup object for EC-EN calculations
        /// </summary>
        /// <returns>New steel setup EC-EN object</returns>
        public ISteelSetupECEN CreateSteelSetupECEN()
        {
            // CreatePersistentObj advances lastIdSetup through the ref, so the Id copied here is
            // the counter's new value. Each created type has its own counter, so Ids are unique
            // only within one type.
            ISteelSetupECEN steelSetup = CreatePersistentObj<SteelSetupECEN, ISteelSetupECEN>(ref lastIdSetup);
            steelSetup.Id = lastIdSetup;

            return steelSetup;
        }

        /// <summary>
        /// Creates a steel setup object for SIA calculations
        /// </summary>
        /// <returns>New steel setup SIA object</returns>
        public ISteelSetupSIA CreateSteelSetupSIA()
        {
            // This uses its own counter, lastIdSetupSia, so SIA and EC-EN setups number their Ids
            // independently.
            ISteelSetupSIA StserSetup = CreatePersistentObj<SteelSetupSIA, ISteelSetupSIA>(ref lastIdSetupSia);
            StserSetup.Id = lastIdSetupSia;

            return StserSetup;
        }

        /// <summary>
        /// Creates steel project data object
        /// </summary>
        /// <param name="projectData">Project data to associate with steel project</param>
        /// <returns>New steel project data object</returns>
        public ISteelProjectData CreateSteelProjectData(ProjectData.IProjectData projectData)
        {
            // Ids come from a counter held by this factory instance, so a new factory starts
            // counting again from its initial value.
            ISteelProjectData steelProjectData = CreatePersistentObj<SteelProjectData, ISteelProjectData>(ref lastIdSteelProjectData);
            steelProjectData.Id = lastIdSteelProjectData;

            // The steel data keeps a reference to the general project data, so the caller must
            // pass the instance the service will use.
            steelProjectData.ProjectData = projectData;

            return steelProjectData;
        }

        /// <summary>
        /// Creates design options steel data for SIA standard
        /// </summary>
        /// <returns>New SIA design options data object</returns>
        public IDesignOptionSteelData CreateDesignOptionsSteelDataSIA()
        {
            IDesignOptionSteelData designOptions = CreatePersistentObj<DesignOptionsDataSIA, IDesignOptionSteelData>(ref lastIdDOSSia);
            designOptions.Id = lastIdDOSSia;

            return designOptions;
        }

        /// <summary>
        /// Create class with specified ID. The ID is not generated.
        /// </summary>
        /// <param name="id">Specific ID</param>
        /// <returns>Package with specified ID</returns>
        public IDesignOptionSteelData CreateDesignOptionsSteelDataSIA(int id)
        {
            // The object is not built through CreatePersistentObj and the caller supplies the Id,
            // so lastIdDOSSia is not advanced here.
            IDesignOptionSteelData designOptions = new DesignOptionsDataSIA();

            this.containerStorage.GetContainer<IDesignOptionSteelData>().AddWithId(designOptions, id);

            return designOptions;
        }
    }
}
