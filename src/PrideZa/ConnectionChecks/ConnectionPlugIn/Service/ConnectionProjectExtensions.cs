/*
 * Extension methods on IConnectionProject that save the project to a file and read or write its
 * code setup. Each method acts only when the project is the concrete ConnectionProject; otherwise
 * it does nothing or returns null. Reading resolves a CodeSetupItem for the setup's TypeId and
 * synchronizes the stored library data with its definition. It then copies the stored values onto
 * a ConnectionSetup seeded with defaults for the project's country code. Writing resets the
 * library data to the definition's initial data and copies the ConnectionSetup into it, and the
 * JSON variants wrap both directions with Newtonsoft.Json.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.DataProviderService;
using SyneLin.Common;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Newtonsoft.Json;
using SyneLin.OpenModel;
using Unity;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
    public static class ConnectionProjectExtensions
    {       
        /// <summary>
        /// Any project that is not a ConnectionProject is ignored without error, so nothing is
        /// written for it.
        /// </summary>
        public static void SaveConnectionProjectToProjectFile(this IConnectionProject project, string ideaConFile, string tempDirectory)
        {
            if (project is ConnectionProject projectExt)
            {
                ConProjectTools.WriteProjToFile(projectExt.Data, tempDirectory, ideaConFile, true, "");
            }
        }

        /// <summary>
        /// Returns null for any project that is not a ConnectionProject, and callers such as
        /// GetCodeSetupAsJson pass that null on.
        /// </summary>
        public static ConnectionSetup GetConnectionSetup(this IConnectionProject project)
        {
            if (project is ConnectionProject projectExt)
            {
                var data = projectExt.Data;

                WsLibData codeSetup = data.CodeSetup;

                CodeSetupItem codeSetupItem = GetCodeSetupItem(codeSetup);
                // The stored library data is synchronized against a freshly created definition
                // before ToLORDEREL reads values out of it.
                codeSetupItem.CreateDefine().Synchronize(codeSetup.LibData);
                // Defaults come from the project's country code, so values not written by ToLORDEREL
                // keep that code's defaults.
                ConnectionSetup connectionSetup = GetDefaultCodeSetup(data.ProjectData.CountryCode);
                codeSetupItem.ToLORDEREL(codeSetup.LibData, connectionSetup);
                return connectionSetup;
            }
            return null;
        }

        /// <summary>
        /// Return code setup serialized as JSON
        /// </summary>
        public static string GetCodeSetupAsJson(this IConnectionProject project)
        {
            // For a project that is not a ConnectionProject the setup is null, which
            // Newtonsoft.Json serializes as the text "null".
            return JsonConvert.SerializeObject(GetConnectionSetup(project));
        }

        /// <summary>
        /// Update code setup by connection setup
        /// </summary>
        public static void UpdateCodeSetup(this IConnectionProject project, ConnectionSetup connectionSetup)
        {
            if (project is ConnectionProject projectExt)
            {
                var data = projectExt.Data;
                WsLibData codeSetup = data.CodeSetup;
                CodeSetupItem codeSetupItem = GetCodeSetupItem(codeSetup);
                // The stored library data is replaced with a clone of the definition's initial
                // data, so any value FromLORDEREL does not write takes that initial value rather
                // than keeping an earlier edit.
                codeSetup.LibData = codeSetupItem.CreateDefine().InitData.Clone();
                codeSetupItem.FromLORDEREL(codeSetup.LibData, connectionSetup);
            }
        }

        /// <summary>
        /// Picks the steel setup class for the country code, and any code not listed falls back to
        /// the EN setup. For example, CodeType.AISC gives SteelSetupAISC, and InitByCode is then
        /// called on the result.
        /// </summary>
        private static ConnectionSetup GetDefaultCodeSetup(CodeType codeType)
        {
            ConnectionSetup res = new ConnectionSetup();

            switch (codeType)
            {
                case CodeType.EN:
                    res.SteelSetup = new SteelSetupECEN();
                    break;
                case CodeType.AISC:
                    res.SteelSetup = new SteelSetupAISC();
                    break;
                case CodeType.CISC:
                    res.SteelSetup = new SteelSetupCISC();
                    break;
                case CodeType.AUS:
                    res.SteelSetup = new SteelSetupAUS();
                    break;
                case CodeType.RUS:
                    res.SteelSetup = new SteelSetupRUS();
                    break;
                case CodeType.IND:
                    res.SteelSetup = new SteelSetupIND();
                    break;
                case CodeType.HKG:
                    res.SteelSetup = new SteelSetupHKG();
                    break;
                default:
                    res.SteelSetup = new SteelSetupECEN();
                    break;
            }

            res.InitByCode();
            return res;
        }

        /// <summary>
        /// Update code setup by connection setup
        /// </summary>
        public static void UpdateCodeSetupAsJson(this IConnectionProject project, string connectionSetupJson)
        {
            if (project is ConnectionProject projectExt)
            {
                var connectionSetup = GetDefaultCodeSetup(projectExt.Data.ProjectData.CountryCode);
                // PopulateObject overwrites only the properties present in the JSON, so the text
                // "{}" leaves every country-code default in place.
                JsonConvert.PopulateObject(connectionSetupJson, connectionSetup);
                if (connectionSetup != null)
                {
                    UpdateCodeSetup(project, connectionSetup);
                }
            }
        }

        #region private methods

        /// <summary>
        /// Lazily creates the shared SharedAppData.Container and registers a UnitsProvider only if
        /// no IUnitsProvider is registered yet, so an existing registration is kept. Resolving
        /// CodeSetupFactory happens only after both steps.
        /// </summary>
        private static CodeSetupItem GetCodeSetupItem(WsLibData codeSetup)
        {
            if (SharedAppData.Container == null)
            {
                SharedAppData.Container = new Unity.UnityContainer();
            }
            if (!SharedAppData.Container.IsRegistered<IUnitsProvider>())
            {
                var up = new UnitsProvider();
                SharedAppData.Container.RegisterInstance<IUnitsProvider>(up);
            }
            return SharedAppData.Container.Resolve<CodeSetupFactory>().CreateType(codeSetup.TypeId);
        }

        #endregion
    }
}
