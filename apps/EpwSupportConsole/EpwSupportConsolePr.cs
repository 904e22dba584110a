using CI.Imports;
using GALVENO.Imports;
using GALVENO.Services.Common;
using GALVENO.Services.NonConformity;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace GALVENO.EpwSupportConsole
{
    /// <summary>
    /// Imports the model document given on the command line (file, model name) through the EPW
    /// support provider, as 006 ModelImportCommand does; any failure is logged and gives a failed result.
    /// </summary>
    class EpwSupportConsolePr
    {
        private static IIdeaLogger logger = IdeaDiagnostics.GetLogger("epwsupportconsole");

        public EpwSupportConsolePr()
        {
            IdeaDiagnostics.Init("EpwSupportConsole.log", true, null, false, "EpwSupportConsole", "epwsupportconsole");
        }

        public IImportResult Import(string[] args)
        {
            try
            {
                Assembly serviceAssembly = CI.ServicesPresentation.ServicePresentationHelper.LoadDLLPresenter("CI.EpwSupportProvider");
                IStructModelGenerator keywordService = (IStructModelGenerator)serviceAssembly.CreateInstance("CI.EpwSupportProvider.StructModelGeneratorEpwSupport", true);
                IServiceInputParam inputParams = null;
                return keywordService.LoadModelDocumentForModelLoaderService(args[0], args[1], null, null, ref inputParams);
            }
            catch (Exception e)
            {
                logger.LogError($"Cannot generate model args={string.Join(" ", args)}", e);
                return new FailedResult();
            }
        }

        private class FailedResult : IImportResult
        {
            public ImportStatus Status => ImportStatus.Failed;

            public IList<INonConformityIssue> NonConformityIssues => null;
        }
    }
}
