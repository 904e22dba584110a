/*
 * Wires the project data service into the Prism container and starts hosting it. RegisterTypes
 * must run first. It registers the service and the client factory as singletons. It also registers
 * a named host instance built on the same pipe URL format that the client uses. Initialize later
 * resolves that host by name and runs it with the singleton service.
 */
using CI.ProjectData;
using Prism.Ioc;
using System.ComponentModel.Design;
using System.Threading;

namespace PrideZa.AppAutomation.ProjectData
{
	/// <summary>
	/// ProjectDataModule
	/// </summary>
	public static class ProjectDataModule
    {
        /// <summary>
        /// The {0} placeholder takes an id, so different ids give different pipe names.
        /// </summary>
        internal const string DataStorageUrlFormat = "net.pipe://localhost/PrideZaDataStorage{0}";

        /// <summary>
        /// The registration name is the literal "ServiceHost", and both RegisterTypes and
        /// Initialize use it to reach the same host instance.
        /// </summary>
        private const string ServiceHost = nameof(ServiceHost);

        /// <summary>
        /// RegisterTypes
        /// </summary>
        /// <typeparam name="TIdeaState"></typeparam>
        /// <param name="containerRegistry"></param>
        public static void RegisterTypes<TIdeaState>(IContainerRegistry containerRegistry)
            where TIdeaState : IIdeaApplicationState
        {
            containerRegistry.RegisterSingleton<IProjectDataService, ProjectDataService<TIdeaState>>();
            containerRegistry.RegisterSingleton<IProjectDataClientFactory, ProjectDataClientFactory>();
            var serviceHost = new IdeaServiceHost<IProjectDataService, ProjectDataService<TIdeaState>>(DataStorageUrlFormat);
            containerRegistry.RegisterInstance<IIdeaServiceHost<IProjectDataService>>(serviceHost, ServiceHost);
        }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="containerProvider"></param>
        /// <param name="token"></param>
        public static void Initialize(IContainerProvider containerProvider, CancellationToken token)
        {
            // The host gets an empty id and the caller's token; the task from RunAsync is neither
            // awaited nor stored.
            containerProvider.Resolve<IIdeaServiceHost<IProjectDataService>>(ServiceHost)
                .RunAsync(string.Empty, token, containerProvider.Resolve<IProjectDataService>());
        }
    }
}
