/*
 * Runs a Tekla Structures model export through a single shared client. StartExport builds a fresh
 * Autofac container, resolves the dispatcher from it and maps each Tekla model type to its
 * exporter. It then hands the OpenModel to ConnectionsExporter. Errors are logged and rethrown to
 * the caller.
 */
using App.Singletons;
using Autofac;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.BimApi;
using PrideZa.BimImporter.Diagnostics;
using PrideZa.BimImporter.Extension;
using PrideZa.BimImporter.Persistence;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.PluginAdapter;
using PrideZa.Plugin;
using PrideZa.TeklaStructuresPlugin.Exporters;
using System;
using System.IO;
using Tekla.Structures.Model;

namespace PrideZa.TeklaStructuresPlugin
{
    public sealed class PrideZaExportClient
    {
        private PrideZaExportClient() { }
        /// <summary>
        /// Created by the first GetExportClient call and returned unchanged afterwards; the private
        /// constructor leaves that method as the only way to get an instance.
        /// </summary>
        private static PrideZaExportClient exportClient;
        private static readonly IIdeaLogger _logger
            = IdeaLogger.CreateLogger(Diagnostics.Log_Names.BimApi_Importer_TeklaStructure, PrideZa.Diagnostics.LoggerCreationOptions.Default);

        public static PrideZaExportClient GetExportClient()
        {
            _logger.LogMethodEnter("PrideZa.TeklaStructuresPlugin.PrideZaExportClient", null);

            if (exportClient == null)
            {
                exportClient = new PrideZaExportClient();
            }

            return exportClient;
        }

        private static IContainer Configure(string modelPath)
        {
            //Ioc container

            var builder = new ContainerBuilder();

            // Registered as a ready instance under all the interfaces it implements. It is the
            // only registration here that can supply IExportDispatcher, so every resolve in this
            // container gets this same object.
            Exporter container = new Exporter();
            builder.RegisterInstance(container).AsImplementedInterfaces();

            // Exporters are registered under their own type, so StartExport resolves them by
            // concrete class. By Autofac default, each resolve builds a new instance.
            builder.RegisterType<BeamExporter>();
            builder.RegisterType<PlateExporter>();
            builder.RegisterType<MaterialExporter>();
            builder.RegisterType<ProfileItemExporter>();
            builder.RegisterType<Point3DExporter>();
            builder.RegisterType<FittingExporter>();
            builder.RegisterType<CutPlaneExporter>();
            builder.RegisterType<CutBeamExporter>();
            builder.RegisterType<TeklaWeldExporter>();
            builder.RegisterType<BoltGridExporter>();
            // Exposed only as IConnectionExporter, so a constructor asking for that interface
            // receives this class.
            builder.RegisterType<GeneralConectionExporter>().As<IConnectionExporter>();
            builder.RegisterType<ConnectionsExporter>();

            // The shared static logger is registered so resolved components can take IIdeaLogger,
            // and PluginLogger can be built from it.
            builder.RegisterInstance(_logger).As<IIdeaLogger>();
            builder.RegisterType<PluginLogger>().As<IPluginLogger>();

            var result = builder.Build();
            return result;
        }

        public void StartExport(OpenModel openModel)
        {
            IContainer container;
            _logger.LogMethodEnter("PrideZa.TeklaStructuresPlugin.PrideZaExportClient", null);
            try
            {
                _logger.Trace("Ioc container - PrideZaExportClient");
                // A new container, and with it a new Exporter, is built on every call, so type
                // mappings from an earlier export do not carry over.
                container = Configure(GetModelPath());

                var exportDispatcher = container.Resolve<IExportDispatcher>();

                // Each Tekla type, such as Beam or BoltGroup, is mapped on the shared dispatcher
                // before ConnectionsExporter runs, so all the mappings exist when the export
                // starts.
                exportDispatcher.AddExporter(typeof(Beam), container.Resolve<BeamExporter>());
                exportDispatcher.AddExporter(typeof(global::Tekla.Structures.Geometry3d.Point), container.Resolve<Point3DExporter>());
                exportDispatcher.AddExporter(typeof(ContourPlate), container.Resolve<PlateExporter>());
                exportDispatcher.AddExporter(typeof(global::Tekla.Structures.Catalogs.MaterialItem), container.Resolve<MaterialExporter>());
                exportDispatcher.AddExporter(typeof(global::Tekla.Structures.Catalogs.LibraryProfileItem), container.Resolve<ProfileItemExporter>());
                exportDispatcher.AddExporter(typeof(Fitting), container.Resolve<FittingExporter>());
                exportDispatcher.AddExporter(typeof(CutPlane), container.Resolve<CutPlaneExporter>());
                exportDispatcher.AddExporter(typeof(BooleanPart), container.Resolve<CutBeamExporter>());
                exportDispatcher.AddExporter(typeof(Weld), container.Resolve<TeklaWeldExporter>());
                exportDispatcher.AddExporter(typeof(BoltGroup), container.Resolve<BoltGridExporter>());

                container.Resolve<ConnectionsExporter>().ExportAsync(openModel);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, null);
                // A bare throw rethrows the logged exception with its original stack trace.
                throw;
            }
        }

        private string GetModelPath()
        {
            // The model folder path is joined with the model name to form the path given to
            // Configure.
            ModelInfo info = new Model().GetInfo();
            return Path.Combine(info.ModelPath, info.ModelName);
        }
    }
}
