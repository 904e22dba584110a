/*
 * Converts bolt data into bolt assembly library data, and turns plate contacts found in a
 * connection model into imported connector-grid operations. CreateBoltAssemblyData builds a
 * fastener assembly from a BoltGrid and computes its tensile stress area, which
 * AdjustTensileStressArea may replace from a fixed diameter table. It then resolves a steel bolt
 * material and packs the result into library data named after the bolt. AddContacts walks the
 * found contacts and writes one connector-grid command for each usable pair of plates, keying each
 * by the instance's OperationId counter, which it advances. The constructor sets only the design
 * code and the logger.
 */
using CI;
using CI.CroSec.BasicTypes;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ServicesCommon;
using GALVENO.StructModel;
using GALVENO.StructModel.ApplicationClasses;
using GALVENO.StructModel.CodeEditions;
using GALVENO.StructModel.Connections;
using GALVENO.StructModel.Display.Automation;
using GALVENO.StructModel.Drawing;
using GALVENO.StructModel.Features;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Connections;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sets;
using GALVENO.StructModel.Sync;
using CI.StructuralElements.Steel.Plasticity;
using ConModeler;
using ConModeler.Com;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using ConModeler.OperationView.CommandCompensateProgressPlugIn;
using ConModeler.OperationView.Common;
using SyneLin.BimToConnections.Service;
using SyneLin.BimToConnections.Service.ConnData;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.Shell.Referenced;
using SyneLin.Connections.Model;
using SyneLin.ConnectionsRevit.Service;
using SyneLin.MPRL;
using SyneLin.MprlModel;
using SyneLin.MprlModel.Fasteners.Perst;
using SyneLin.MprlModel.Util.MprlFilterUtils;
using SyneLin.MprlService;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssService;
using CountryCode = SyneLin.OpenModel.CountryCode;
using MaterialType = SyneLin.WsLibCssService.MaterialType;
using Ionic.Zlib;
using SharedHelpers;
using Sentry;
using Sentry.Extensibility;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Channels;
using CI.Extensions;
using Unity;
using LanguageExt;
using PrideZa.BimApiLink;
using BimToCon;
using PrideZa.Diagnostics;
using PrideZa.BimApiLink.Operations.Results;
using System.Reflection.Metadata;
using IdeaConnection.Util;

namespace PrideZa.OpenModelLink
{
    internal partial class IdeaConProjFactory : IDisposable
    {
        #region Methods

        /// <summary>
        /// Returns a tabulated area when the diameter matches one of the listed values within
        /// 1e-10, and otherwise returns tensileStressArea unchanged. The checks run in order and
        /// the first match wins, so a diameter that matches no entry keeps the area computed by the
        /// caller. For example, a diameter of 0.02 returns 0.000245 whatever was passed in.
        /// </summary>
        private double AdjustTensileStressArea(double diameter, double tensileStressArea)
        {

            if (Extension.IsEqual(diameter, OnLineTolerance, 0.0000000001)) { return 0.000005; }

            if (Extension.IsEqual(diameter, 0.004, 0.0000000001)) { return 0.000009; }

            if (Extension.IsEqual(diameter, 0.005, 0.0000000001)) { return 0.000014; }

            if (Extension.IsEqual(diameter, 0.006, 0.0000000001)) { return 0.00002; }

            if (Extension.IsEqual(diameter, 0.008, 0.0000000001)) { return 0.000037; }

            if (Extension.IsEqual(diameter, 0.01, 0.0000000001)) { return 0.000058; }

            if (Extension.IsEqual(diameter, 0.012, 0.0000000001)) { return 0.000084; }

            if (Extension.IsEqual(diameter, 0.014, 0.0000000001)) { return 0.000115; }

            if (Extension.IsEqual(diameter, 0.016, 0.0000000001)) { return 0.000157; }

            if (Extension.IsEqual(diameter, 0.018, 0.0000000001)) { return 0.000192; }

            if (Extension.IsEqual(diameter, 0.02, 0.0000000001)) { return 0.000245; }

            if (Extension.IsEqual(diameter, 0.022, 0.0000000001)) { return 0.000303; }

            if (Extension.IsEqual(diameter, 0.024, 0.0000000001)) { return 0.000353; }

            if (Extension.IsEqual(diameter, 0.027, 0.0000000001)) { return 0.000459; }

            if (Extension.IsEqual(diameter, 0.03, 0.0000000001)) { return 0.000561; }

            if (Extension.IsEqual(diameter, 0.033, 0.0000000001)) { return 0.000694; }

            if (Extension.IsEqual(diameter, 0.036, 0.0000000001)) { return 0.000817; }

            if (Extension.IsEqual(diameter, 0.039, 0.0000000001)) { return 0.000976; }

            if (Extension.IsEqual(diameter, 0.042, 0.0000000001)) { return 0.00112; }

            if (Extension.IsEqual(diameter, 0.045, 0.0000000001)) { return 0.00131; }

            if (Extension.IsEqual(diameter, 0.048, 0.0000000001)) { return 0.00147; }

            if (Extension.IsEqual(diameter, 0.052, 0.0000000001)) { return 0.00176; }

            if (Extension.IsEqual(diameter, 0.056, 0.0000000001)) { return 0.00203; }

            if (Extension.IsEqual(diameter, 0.06, 0.0000000001)) { return 0.00236; }

            if (Extension.IsEqual(diameter, 0.064, 0.0000000001)) { return 0.00268; }

            if (Extension.IsEqual(diameter, 0.068, 0.0000000001)) { return 0.00306; }

            if (Extension.IsEqual(diameter, 0.072, 0.0000000001)) { return 0.00346; }

            if (Extension.IsEqual(diameter, 0.08, 0.0000000001)) { return 0.004344; }

            if (Extension.IsEqual(diameter, 0.09, 0.0000000001)) { return 0.005591; }

            if (Extension.IsEqual(diameter, 0.1, 0.0000000001)) { return 0.006995; }

            if (Extension.IsEqual(diameter, 0.11, 0.0000000001)) { return 0.008556; }

            if (Extension.IsEqual(diameter, 0.125, 0.0000000001)) { return 0.011191; }

            if (Extension.IsEqual(diameter, 0.140, 0.0000000001)) { return 0.014181; }

            // The entries from here on use the same matching and return rules as those above; they
            // only extend the list of diameters.
            if (Extension.IsEqual(diameter, 0.00635, 0.0000000001)) { return 0.000021; }
            if (Extension.IsEqual(diameter, 0.0079375, 0.0000000001)) { return 0.000034; }
            if (Extension.IsEqual(diameter, 0.009525, 0.0000000001)) { return 0.000050; }
            if (Extension.IsEqual(diameter, 0.0111125, 0.0000000001)) { return 0.000069; }
            if (Extension.IsEqual(diameter, 0.0127, 0.0000000001)) { return 0.000092; }
            if (Extension.IsEqual(diameter, 0.0142875, 0.0000000001)) { return 0.000117; }
            if (Extension.IsEqual(diameter, 0.015875, 0.0000000001)) { return 0.000146; }
            if (Extension.IsEqual(diameter, 0.01905, 0.0000000001)) { return 0.000215; }
            if (Extension.IsEqual(diameter, 0.022225, 0.0000000001)) { return 0.000298; }
            if (Extension.IsEqual(diameter, 0.0254, 0.0000000001)) { return 0.000391; }
            if (Extension.IsEqual(diameter, 0.028575, 0.0000000001)) { return 0.000492; }
            if (Extension.IsEqual(diameter, 0.03175, 0.0000000001)) { return 0.000625; }
            if (Extension.IsEqual(diameter, 0.034925, 0.0000000001)) { return 0.000745; }
            if (Extension.IsEqual(diameter, 0.0381, 0.0000000001)) { return 0.000906; }
            if (Extension.IsEqual(diameter, 0.04445, 0.0000000001)) { return 0.001226; }
            if (Extension.IsEqual(diameter, 0.0508, 0.0000000001)) { return 0.001613; }
            if (Extension.IsEqual(diameter, 0.05715, 0.0000000001)) { return 0.002097; }
            if (Extension.IsEqual(diameter, 0.0635, 0.0000000001)) { return 0.002581; }
            if (Extension.IsEqual(diameter, 0.06985, 0.0000000001)) { return 0.003181; }
            if (Extension.IsEqual(diameter, 0.0762, 0.0000000001)) { return 0.003852; }
            if (Extension.IsEqual(diameter, 0.08255, 0.0000000001)) { return 0.004581; }
            if (Extension.IsEqual(diameter, 0.0889, 0.0000000001)) { return 0.005374; }
            if (Extension.IsEqual(diameter, 0.09525, 0.0000000001)) { return 0.006232; }
            if (Extension.IsEqual(diameter, 0.1016, 0.0000000001)) { return 0.007148; }

            // Reached only when no listed diameter matched.
            return tensileStressArea;
        }

        /// <summary>
        /// Creates bolt assembly data from IDEA format.
        /// </summary>
        /// <param name="bolt">Bolt data.</param>
        /// <param name="designCode">MPRL design code.</param>
        /// <param name="materialProvider">Provider of materials.</param>
        internal BoltAssemblyData CreateBoltAssemblyData(BoltGrid bolt, CodeType designCode, MaterialProvider materialProvider)
        {
            // The MPRL manager is resolved from the shared container and used for both material
            // header lookups below.
            IMprlManager manager = SharedAppData.Container.Resolve<IMprlManager>();

            string boltName = GetBoltAssemblyName(bolt);

            // Geometry is copied from the grid as given. The gross area is the full circle of the
            // shank diameter, and each washer is taken as one fifth of the nut thickness.
            SyneLin.MprlModel.Fasteners.Perst.BoltAssembly boltAssembly = new SyneLin.MprlModel.Fasteners.Perst.BoltAssembly
            {
                Diameter = bolt.Diameter,
                HeadDiameter = bolt.HeadDiameter,
                DiagonalHeadDiameter = bolt.DiagonalHeadDiameter,
                HeadHeight = bolt.HeadHeight,
                BoreHole = bolt.BoreHole,
                GrossCssArea = Math.PI * Math.Pow(bolt.Diameter * 0.5, 2),
                NutThickness = bolt.NutThickness,
                WasherThickness = bolt.NutThickness * 0.2,
                WasherAtHeat = true,
                WasherAtNut = true
            };
            // A positive stress area on the grid is scaled by 1e-6. Otherwise the gross area is
            // scaled up by 1e6, raised to the power 1.036, multiplied by 0.63 and scaled back
            // down. For a diameter of 0.02 the gross area is about 3.1416e-4, giving 314.16, then
            // about 386.4, then 243.4, so the result is about 2.434e-4.
            boltAssembly.TensileStressArea = bolt.TensileStressArea > 0 ? bolt.TensileStressArea * 0.001 * 0.001 : Math.Pow(boltAssembly.GrossCssArea / 0.001 / 0.001, 1.036) * 0.63 * 0.001 * 0.001;
            // Runs after the formula, so a listed diameter overrides both the grid value and the
            // estimate; the 0.02 example above ends as 0.000245.
            boltAssembly.TensileStressArea = AdjustTensileStressArea(bolt.Diameter, boltAssembly.TensileStressArea);

            // The same fixed type Guid is set as TypeId below, so the library item created here
            // and the BoltAssemblyData describe the same fastener type.
            IFastenerLibItem fastenerLibItem = SharedAppData.Container.Resolve<FastenerLibFactory>().CreateType(new Guid("82FA151D-FAF3-4EAC-BEB9-BF06FCE04910"));
            // The country code comes from the DesignCode property, not from the designCode
            // parameter; the fallback branch below uses the parameter instead.
            CountryCode cc = DesignCode.GetCountryCode();
            // Looks up the bolt's material by name among steel materials of that country. A null
            // header means no match and sends control to the default grade branch.
            IMprlElementHeader header = manager.GetMprlElementHeader(bolt.Material, Guid.Empty, new MprlFilter()
            {
                ContainerType = TableContainerType.Material,
                MaterialFilter = MaterialType.Steel,
                CountryCodeFilter = cc
            });
            MaterialDescriptor materialDescriptor;
            GALVENO.StructModel.Libraries.Material.BoltAssembly boltAssemblyMaterial;

            if (header != null)
            {
                // The found header is turned into a bolt grade material, and the assembly geometry
                // is combined with it into the material-library bolt assembly.
                materialDescriptor = materialProvider.GetBoltGradeMaterial(header, manager);
                boltAssemblyMaterial = MprlToolsForMaterial2.CreateBoltAssembly(boltAssembly, materialDescriptor.Material);

            }
            else
            {
                // Fallback when the named material is not found: the default bolt grade for the
                // design code is used.
                MaterialMprlData mprl = MaterialMprlData.DefaultBoltGrade(designCode);
                // The country filter is built by parsing the design code's name as a CountryCode.
                // Enum.Parse throws if no member has that name, and the exception leaves this
                // method.
                MprlFilter filter = new MprlFilter()
                {
                    ContainerType = TableContainerType.Material,
                    MaterialFilter = MaterialType.Steel,
                    CountryCodeFilter = (CountryCode)Enum.Parse(typeof(CountryCode), designCode.ToString())
                };
                // why we need this we create boltAssembly with default materaial
                var mp = manager.GetMprlElementHeader(mprl.MprlName, Guid.Empty, filter);
                // Resolves the default grade header the same way as the main branch, so both
                // branches end with a material descriptor and a bolt assembly built from it.
                materialDescriptor = materialProvider.GetBoltGradeMaterial(mp, manager);
                
                boltAssemblyMaterial = MprlToolsForMaterial2.CreateBoltAssembly(boltAssembly, materialDescriptor.Material);

            }

            // The MPRL identity records the factory's design code, the bolt name and the bolt
            // fastener type.
            FastenerMprlData fastenerMprl = new FastenerMprlData()
            {
                CountryCode = DesignCode,
                Name = boltName,
                Type = SyneLin.MprlModel.FastenerType.Bolt
            };
            // LibData starts from a clone of the fastener definition's initial data and is then
            // filled by FromCM on the next step.
            BoltAssemblyData cb = new BoltAssemblyData()
            {
                MprlId = fastenerMprl,
                TypeId = new Guid("82FA151D-FAF3-4EAC-BEB9-BF06FCE04910"),
                LibData = fastenerLibItem.GetDefine().InitData.Clone()
            };

            // Writes the bolt assembly and its material into cb.LibData; the name is set only
            // after this, on the entry keyed -1.
            fastenerLibItem.FromCM(cb.LibData, boltAssemblyMaterial, materialProvider);

            // Wraps the entry keyed -1 as a string parameter, sets it to the bolt name and calls
            // UpdateData after the value change.
            var data = new DataWrapper<StringParam>(cb.LibData.Data[-1]);
            data.Value = new StringParam() { Value = boltName };
            data.UpdateData();

            return cb;
        }

        /// <summary>
        /// Each accepted contact becomes one imported connector-grid command in
        /// connectionData.OpCommands, keyed by the current OperationId, which rises by one per
        /// added command.
        /// </summary>
        private void AddContacts(ConnData connectionData, IConnectionModel connectionModel, IConnectionEditorContextProvider contextProvider)
        {
            IConnectionEditorContext context = contextProvider.ActualContext;
            // Contacts are found on the connection model itself; the editor context above is
            // passed to each command when its data is filled.
            var contacts = ContactFinder.Find(connectionModel);

            // Numbers only contacts that reach naming, so skipped contacts leave no gaps: the
            // first and second accepted ones become "Contact 1" and "Contact 2".
            int counter = 1;
            foreach (var contact in contacts)
            {
                // An exception thrown while handling one contact ends work on it, and the loop
                // goes on with the next contact.
                try
                {
                    // A contact is skipped when either plate belongs to a spacer-plate beam or is
                    // a plate that reports IsNegative.
                    if ((contact.Plate1.Assembly as ConnectedBeam)?.BeamType == BeamType.SpacerPlate)
                        continue;
                    if ((contact.Plate2.Assembly as ConnectedBeam)?.BeamType == BeamType.SpacerPlate)
                        continue;

                    if (contact.Plate1 is Plate p1 && p1.IsNegative())
                        continue;
                    if (contact.Plate2 is Plate p2 && p2.IsNegative())
                        continue;

                    ConnectorGridCmd command = new ConnectorGridCmd(contextProvider);
                    var data = new ConnectorGridData()
                    {
                        Anchoring = null,
                        Imported = true,
                        FastenerType = Fastener.Bolt
                    };
                    // Builds the path of the two plates as "first,second". Each side is chosen the
                    // same way.
                    StringBuilder sb = new StringBuilder();
                    if (contact.Plate1.Assembly == null)
                    {
                        // A plate with no assembly is addressed as a part, using its operation id
                        // passed through GetIdentifier with 1 and cast to int.
                        sb.AppendFormat("PartByOperationId({0})", (int)ConnectionModelTools.GetIdentifier((uint)contact.Plate1.OperationId, 1u));
                    }
                    else if ((contact.Plate1.Assembly as ConnectedBeam)?.BeamType == BeamType.Structural)
                    {
                        // For a structural beam, the plate inside the beam is addressed by the
                        // plate's OperationId.
                        sb.AppendFormat("BeamByOperationId({0}).GetPlate({1})", contact.Plate1.Assembly.OperationId, contact.Plate1.OperationId);
                    }
                    else
                    {
                        // For other beams, the plate inside the beam is addressed by the plate's
                        // Id instead of its OperationId.
                        sb.AppendFormat("BeamByOperationId({0}).GetPlate({1})", contact.Plate1.Assembly.OperationId, contact.Plate1.Id);
                    }
                    sb.Append(",");
                    if (contact.Plate2.Assembly == null)
                    {
                        sb.AppendFormat("PartByOperationId({0})", (int)ConnectionModelTools.GetIdentifier((uint)contact.Plate2.OperationId, 1u));
                    }
                    else if ((contact.Plate2.Assembly as ConnectedBeam)?.BeamType == BeamType.Structural)
                    {
                        sb.AppendFormat("BeamByOperationId({0}).GetPlate({1})", contact.Plate2.Assembly.OperationId, contact.Plate2.OperationId);
                    }
                    else
                    {
                        sb.AppendFormat("BeamByOperationId({0}).GetPlate({1})", contact.Plate2.Assembly.OperationId, contact.Plate2.Id);
                    }
                    data.ConnectedPlatesPath = sb.ToString();
                    // The command's default library data is filled from the grid data and the
                    // current editor context.
                    LibItemData ld = command.GetDefaultLibData();
                    command.FromCM(ld, data, context);

                    // The operation is marked imported and given the current OperationId both as
                    // its key and as its Id.
                    OpCommandData pc = OpCommandData.Default;
                    pc.Data = ld;
                    pc.CommandId = ConnectionCmdTypes.ConnectorGridCommandGuid;
                    pc.Id = OperationId;
                    pc.Imported = true;
                    pc.Name = $"Contact {counter++}";

                    connectionData.OpCommands.Add(OperationId, pc);

                    ideaLogger.LogDebug($"Added {pc.Name}");
                    // Advanced only after a successful Add, so the next contact gets a fresh key;
                    // an earlier failure leaves the counter unchanged.
                    OperationId++;
                }
                catch 
                {
                }
            }
        }
        #endregion

        #region Properties 

        /// <summary>
        /// Also read by CreateBoltAssemblyData for the country code and for the fastener's MPRL
        /// record.
        /// </summary>
        internal CodeType DesignCode { get; set; }

        internal CodeEditionData CodeEditionData { get; set; }

        private MaterialProvider MatProvider { get; set; }

        private int CurrentBeamId { get; set; }

        /// <summary>
        /// Shared running id for operation commands; AddContacts takes the current value as a key
        /// and then increments it.
        /// </summary>
        protected int OperationId { get; set; }

        protected int BeamShorteningInx { get; set; }

        private Dictionary<string, CssDescriptor> CrossSections { get; set; }

        private CssFactory CssFactory { get; set; }

        /// <summary>
        /// Contains cut general plates in folded cut plates. Cut folded plates are split to general plates.
        /// </summary>
        private Dictionary<double, GeneralPlateData> FoldedCutPlates { get; set; }

        /// <summary>
        /// Relations between welds and folded plates collected by the factory.
        /// </summary>
        private List<RelationWeldFoldedPlate> RelationWeldFoldedPlates { get; set; }

        #endregion


        #region Constructors

        /// <summary>
        /// Stores the design code and creates the logger; no other state is set here.
        /// </summary>
        internal IdeaConProjFactory(CodeType designCode)
        {
            DesignCode = designCode;
            ideaLogger = IdeaDiagnostics.GetLogger("openModelLink.IdeaConProjFactory");
            // Records the design code at debug level so the code in use is visible in the log.
            ideaLogger.LogDebug($"DesignCode:{designCode.ToString()}");
        }

        #endregion
    }
}
