/*
 * Extension methods on IConnectionInProject read and write a connection's stored internal forces
 * and code setup, each as objects or as JSON. Forces pass through Newtonsoft serialization of
 * DataWs.Forces. Setup reads and writes use only the first entry of DataWs.CodeSetup. For that
 * entry, a CodeSetupItem is resolved by its TypeId and converts between the stored library data
 * and a ConnectionSetup whose SteelSetup type follows the header's design code. GetCodeSetupItem
 * prepares the shared Unity container on demand before any setup conversion.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Common;
using SyneLin.OpenModel;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
    public static class ConnectionInProjectExtensions
    {
        /// <summary>
        /// The stored forces are serialized to JSON and populated into a new dictionary, so the
        /// result holds new instances. Editing it leaves DataWs.Forces unchanged until the
        /// dictionary is passed to UpdateInternalForces.
        /// </summary>
        public static Dictionary<int, ConModeler.ConnectionPlugIn.InternalForcesData> GetInternalForces(this IConnectionInProject connection)
        {
            string forcesJson = GetInternalForcesAsJson(connection);

            var forces = new Dictionary<int, ConModeler.ConnectionPlugIn.InternalForcesData>();
            JsonConvert.PopulateObject(forcesJson, forces);

            return forces;
        }

        public static string GetInternalForcesAsJson(this IConnectionInProject connection)
        {
            return JsonConvert.SerializeObject(connection.GetPersitentData().DataWs.Forces);
        }


        /// <summary>
        /// A null argument leaves the stored forces as they are. Otherwise the given dictionary
        /// replaces the whole stored set, so any key missing from it is gone afterwards.
        /// </summary>
        public static void UpdateInternalForces(this IConnectionInProject connection, Dictionary<int, ConModeler.ConnectionPlugIn.InternalForcesData> updatedForces)
        {
            if (updatedForces == null)
            {
                return;
            }

            connection.GetPersitentData().DataWs.Forces = updatedForces;
        }

        /// <summary>
        /// The persistent data must cast to IConnItemPersitence and CodeSetup must hold at least
        /// one entry, or the cast or First() throws. Any entries after the first are ignored.
        /// </summary>
        public static ConnectionSetup GetConnectionSetup(this IConnectionInProject connection)
        {
            var connItem = (IConnItemPersitence)connection.GetPersitentData();
            var firstDic = connItem.DataWs.CodeSetup.First();

            var ws = GetCodeSetupItem(firstDic.Value);
            ConnectionSetup c = new ConnectionSetup();
            // The SteelSetup type must be chosen from the project's design code before InitByCode
            // and ToLORDEREL, since both fill that concrete type. Any code not listed falls back to the
            // Eurocode setup.
            switch ((CodeType)connItem.DataWs.HeaderData.DesignCode)
            {
                case (CodeType)eCodeTypes.Eurocodes:
                    c.SteelSetup = new SyneLin.OpenModel.SteelSetupECEN();
                    break;
                case (CodeType)eCodeTypes.AISC:
                    c.SteelSetup = new SyneLin.OpenModel.SteelSetupAISC();
                    break;
                case (CodeType)eCodeTypes.CAN:
                    c.SteelSetup = new SyneLin.OpenModel.SteelSetupCISC();
                    break;
                case (CodeType)eCodeTypes.AUS:
                    c.SteelSetup = new SyneLin.OpenModel.SteelSetupAUS();
                    break;
                case (CodeType)eCodeTypes.RUS:
                    c.SteelSetup = new SyneLin.OpenModel.SteelSetupRUS();
                    break;
                case (CodeType)eCodeTypes.IND:
                    c.SteelSetup = new SyneLin.OpenModel.SteelSetupIND();
                    break;
                 case (CodeType)eCodeTypes.HK:
                    c.SteelSetup = new SyneLin.OpenModel.SteelSetupHKG();
                    break;
                default:
                    c.SteelSetup = new SyneLin.OpenModel.SteelSetupECEN();
                    break;
            }

            // InitByCode sets code defaults first, so ToLORDEREL only overwrites what the stored
            // library data holds.
            c.InitByCode();
            ws.ToLORDEREL(firstDic.Value.LibData, c);
            return c;
        }

        /// <summary>
        /// The JSON comes from GetConnectionSetup, so its SteelSetup section has the shape of the
        /// concrete type chosen for the project's design code.
        /// </summary>
        public static string GetConnectionSetupAsJson(this IConnectionInProject connection)
        {
            return JsonConvert.SerializeObject(GetConnectionSetup(connection));
        }

        /// <summary>
        /// Only the first CodeSetup entry is rewritten, and the same cast and non-empty rules as
        /// GetConnectionSetup apply.
        /// </summary>
        public static void UpdateConnectionSetup(this IConnectionInProject connection, ConnectionSetup connectionSetup)
        {
            var connItem = (IConnItemPersitence)connection.GetPersitentData();
            var firstDic = connItem.DataWs.CodeSetup.First();

            var ws = GetCodeSetupItem(firstDic.Value);

            // The stored data is reset to a clone of the defined defaults before FromLORDEREL, so
            // values the incoming setup leaves out return to defaults instead of keeping old
            // values.
            firstDic.Value.LibData = ws.CreateDefine().InitData.Clone();
            ws.FromLORDEREL(firstDic.Value.LibData, connectionSetup);
        }

        /// <summary>
        /// The target is built with the same design-code choice and InitByCode defaults as
        /// GetConnectionSetup before the JSON is applied. This lets PopulateObject fill the
        /// existing code-specific SteelSetup, and any property the JSON omits keeps its code
        /// default.
        /// </summary>
        public static void UpdateConnectionSetupAsJson(this IConnectionInProject connection, string connectionSetupJson)
        {
            var connItem = (IConnItemPersitence)connection.GetPersitentData();
            var c = new ConnectionSetup();
            switch ((CodeType)connItem.DataWs.HeaderData.DesignCode)
            {
                case (CodeType)eCodeTypes.Eurocodes:
                    c.SteelSetup = new SyneLin.OpenModel.SteelSetupECEN();
                    break;
                case (CodeType)eCodeTypes.AISC:
                    c.SteelSetup = new SyneLin.OpenModel.SteelSetupAISC();
                    break;
                case (CodeType)eCodeTypes.CAN:
                    c.SteelSetup = new SyneLin.OpenModel.SteelSetupCISC();
                    break;
                case (CodeType)eCodeTypes.AUS:
                    c.SteelSetup = new SyneLin.OpenModel.SteelSetupAUS();
                    break;
                case (CodeType)eCodeTypes.RUS:
                    c.SteelSetup = new SyneLin.OpenModel.SteelSetupRUS();
                    break;
                case (CodeType)eCodeTypes.IND:
                    c.SteelSetup = new SyneLin.OpenModel.SteelSetupIND();
                    break;
                case (CodeType)eCodeTypes.HK:
                    c.SteelSetup = new SyneLin.OpenModel.SteelSetupHKG();
                    break;
                default:
                    c.SteelSetup = new SyneLin.OpenModel.SteelSetupECEN();
                    break;
            }

            c.InitByCode();
            // For example, JSON that sets only one SteelSetup value changes that value on the
            // concrete setup and leaves every other value at the InitByCode default. The result is
            // then written back through UpdateConnectionSetup.
            JsonConvert.PopulateObject(connectionSetupJson, c);
            if (c != null)
            {
                UpdateConnectionSetup(connection, c);
            }
        }

        /// <summary>
        /// On first use this creates the shared container and registers a UnitsProvider only when
        /// no IUnitsProvider is registered, so later calls reuse that instance. It then resolves a
        /// CodeSetupFactory and creates the item that matches the entry's TypeId.
        /// </summary>
        private static CodeSetupItem GetCodeSetupItem(WsLibData codeSetup)
        {
            if (SharedAppData.Container == null)
            {
                SharedAppData.Container = new UnityContainer();
            }
            if (!SharedAppData.Container.IsRegistered<IUnitsProvider>())
            {
                UnitsProvider instance = new UnitsProvider();
                SharedAppData.Container.RegisterInstance<IUnitsProvider>(instance);
            }
            return SharedAppData.Container.Resolve<CodeSetupFactory>(Array.Empty<Unity.Resolution.ResolverOverride>()).CreateType(codeSetup.TypeId);
        }
    }
}
