/*
 * Per-run context handed to connection scripts: it tracks the current operation id and numbers the
 * parts created within it, keeps a few tunable values, and forwards connector, material,
 * cross-section and analysis-setup queries to the persistence object given to the constructor. The
 * constructor stores the persistence and pre-design service, then calls Reset, which clears the
 * persistence and its deactivated-beam set and replaces the nonconformity collection.
 * BeginOperation must be called before GetPartId so that part numbering restarts for each
 * operation.
 */
using System.Collections.Generic;
using System.Linq;

using CI.ArithmeticExpressions;
using CI.ArithmeticVectorExpressions;
using CI.Catalogue;
using CI.DataModel;
using CI.DataModel.Selection;
using CI.Reinforcement;
using SyneLin.Connections;
using SyneLin.OpenModel;

using CI.ApplicationSettings.PreDesign;
using CI.DataModel.Setup;
using CI.DataModel.Settings.Transformations;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using CI.Mail;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure.IGeometry;
using GALVENO.StructModel.Settings;
using DataModelExtensions.Selection;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Result;
using SyneLin.WsBasicTypes;
using SyneLin.WsLibCssService;
using PrideZa.ConDesignProposer.Applicability;
using PrideZa.ConnectionChecks;
using PrideZa.ConnectionChecks.BasicObjects;
using PrideZa.ConnectionChecks.Services;

using MathNet.Numerics;

using StructModelExport;

using CI.Common;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure.CrossSection;
using GeometryGymIFC.BimFiles.PRO3DExportHBFtypes;
using PrideZa.ConnectionChecks.ConnForce;

using MathOps = CI.Common.MathOps;

namespace ConModeler.ConnectionPlugIn
{
    public class ConnEditorScriptContext : IScriptExecutionContext
    {
        

		#region Private members

		/// <summary>
		/// Set only by BeginOperation.
		/// </summary>
		int currentOperationId;

		/// <summary>
		/// Next part number returned by GetPartId; restarted at 1 by BeginOperation.
		/// </summary>
		int currentPartId;

		double defaultSegmentLength;

        private double maxDiameterCHS;

        /// <summary>
        /// Backing field of SupportedMemberId.
        /// </summary>
        int stiffestMemberId;

		GALVENO.Services.NonConformity.INonConformityIssues nonConformityIssues;

        IConnItemPersitence connItemPersitence;

        /// <summary>
        /// May be null; GetPreferredRounding then falls back to a fixed rounding.
        /// </summary>
        Service.PDesign.IPreDesignService PreDesignService { get; set; }

        #endregion

        #region Constructor

        public ConnEditorScriptContext(IConnItemPersitence connItemPersitence,
            Service.PDesign.IPreDesignService preDesignService)
		{
            PreDesignService = preDesignService;

            // Has to be assigned before Reset, because ResetScriptingContext calls
            // ConnItemPersitence.Clear and would throw on a null persistence.
            ConnItemPersitence = connItemPersitence;

            // Gives ConnectionPointLCS a matrix from the start so readers do not get null before a
            // script sets it.
            ConnectionPointLCS = new Matrix44();

			Reset();
		}
		
		#endregion

		#region Public members

        internal IConnItemPersitence ConnItemPersitence
        {
            get { return connItemPersitence; }
            
            private set { connItemPersitence = value; }
        }

		public double DefaultBeamSegmentLength
		{
			get { return defaultSegmentLength; }
			set { defaultSegmentLength = value; }
		}

		public CI.ApplicationSettings.PreDesign.PreferredRounding GetPreferredRounding()
		{
			if (PreDesignService == null)
			{
				// Without a pre-design service, rounding defaults to Roundup.
				return PreferredRounding.Roundup;
			}

			return PreDesignService.PreDesignSettings.PreferredRounding;
		}
        
        public double MaxDiameterCHS
        {
            get { return maxDiameterCHS; }
            set { maxDiameterCHS = value; }
        }

        public int SupportedMemberId
        {
            get { return stiffestMemberId; }
            set { stiffestMemberId = value; }
        }

        /// <summary>
        /// Read from the persistence object on each access rather than held here.
        /// </summary>
        public ISet<int> DeactivatedBeams => ConnItemPersitence.DeactivatedBeams;

        public IConnectorProperties GetConnectorByName(string connectorName)
		{
			return ConnItemPersitence.GetConnectorByName(connectorName);
		}

		public GALVENO.StructModel.Libraries.Material.IMaterial GetMaterialByName(string materialName, MaterialType matType = MaterialType.Steel)
		{
			return ConnItemPersitence.GetMaterialByName(materialName, matType);
		}

		public GALVENO.StructModel.Libraries.CrossSection.ICrossSection GetCrossSectionByName(string cssName, string materialName)
        { 
			return ConnItemPersitence.GetCrossSectionByName(cssName, materialName);
		}

		public int CurrentOperationId
		{
			get
			{
				return currentOperationId;
			}
		}

		/// <summary>
		/// Gets nonconformity issue object for propagating errors from scripting
		/// </summary>
		public GALVENO.Services.NonConformity.INonConformityIssues NonConformityIssues
		{
			get
			{
				return nonConformityIssues;
			}
			set
			{
				nonConformityIssues = value;
			}
		}

		public void BeginOperation(int operationId)
		{
            currentOperationId = operationId;
			// Part numbering starts again at 1 for each operation, so part ids are unique only
			// together with the operation id.
			currentPartId = 1;
		}

		public int GetPartId()
		{
			// Post-increment: the first call after BeginOperation returns 1, the next 2, and so
			// on.
			return currentPartId++;
		}

        /// <summary>
        /// Gets the division cylindrical tubes.
        /// </summary>
        /// <value>
        /// The division cylindrical tubes.
        /// </value>
        public int DivisionCylindricalTubes
        {
            get
            {
                // This and the following setup properties read
                // ConnItemPersitence.ConnectionAnalysisSetup on every access, so changes to that
                // setup show up immediately.
                return ConnItemPersitence.ConnectionAnalysisSetup.DivisionCylindricalTubes;
            }
        }

        /// <summary>
        /// Gets the division rectangular tubes.
        /// </summary>
        /// <value>
        /// The division rectangular tubes.
        /// </value>
        public int DivisionRectangularTubes
        {
            get
            {
                return ConnItemPersitence.ConnectionAnalysisSetup.DivisionRectangularTubes;
            }
        }

        /// <summary>
        /// Gets the member length ratio.
        /// </summary>
        /// <value>
        /// The member length ratio.
        /// </value>
        public double MemberLengthRatio
        {
            get
            {
                return ConnItemPersitence.ConnectionAnalysisSetup.MemberLengthRatio;
            }
        }

        /// <summary>
        /// Gets the extension length ration open sections.
        /// </summary>
        /// <value>
        /// The extension length ration open sections.
        /// </value>
        public double ExtensionLengthRationOpenSections
        {
            get
            {
                return ConnItemPersitence.ConnectionAnalysisSetup.ExtensionLengthRationOpenSections;
            }
        }

        /// <summary>
        /// Gets the extension length ration close sections.
        /// </summary>
        /// <value>
        /// The extension length ration close sections.
        /// </value>
        public double ExtensionLengthRationCloseSections
        {
            get
            {
                return ConnItemPersitence.ConnectionAnalysisSetup.ExtensionLengthRationCloseSections;
            }
        }

		public IMatrix44 ConnectionPointLCS { get; set; }
        
		#endregion

		#region Private methods

		/// <summary>
		/// Resets scripting context
		/// </summary>
		public void Reset()
        {
            // Clears the persisted items and deactivated beams first, then replaces the
            // nonconformity collection.
            ResetScriptingContext();
			ResetNonconformities();
        }

		/// <summary>
		/// Resets nonconformity service
		/// </summary>
		void ResetNonconformities()
		{
			// A new collection is assigned, so issues from earlier runs are dropped here; any
			// caller still holding the old reference keeps the old issues.
			nonConformityIssues = new GALVENO.Services.NonConformity.NonConformityIssues();
		}

        void ResetScriptingContext()
        {
            ConnItemPersitence.Clear();

            // The persistence may expose no deactivated-beam set, hence the null check before
            // clearing.
            if (DeactivatedBeams != null) DeactivatedBeams.Clear();
        }

        public IMaterial GetMaterialByType(MaterialType materialType)
        {
            return ConnItemPersitence.GetMaterialByType(materialType);
        }

        public bool PlateWeldClashCheck
        {
            get
            {
                return ConnItemPersitence.ConnectionAnalysisSetup.PlateWeldClashCheck;
            }
        }

        #endregion
    }
}
