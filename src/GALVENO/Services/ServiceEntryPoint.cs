/*
 * Builds the structural model for a service run from a container passed in as an untyped
 * parameter. CreateModel reads the input parameters from that container, registers a plugin
 * manager and builds the model. It then runs the bootstrapper on the same container and registers
 * a dock controller and the presenter view model resolved from it. ShowModel and Container throw
 * NotSupportedException.
 */
using CI.DataModel;
using GALVENO.ServiceStructurePresenter;
using GALVENO.Services.Common;
using SyneLin.Common.PlugIn;
using PrideZa.IoC;
using System;
using System.Threading;

namespace GALVENO.Services
{
	public class ServiceEntryPoint : IServiceEntryPoint
	{
		public ServiceEntryPoint()
		{
			
			
		}

		public IModel CreateModel(object serviceInputParam, Action<double, string> progress = null, CancellationTokenSource cancellationTokenSrc = null, object data = null)
		{
           
            // A non-container argument throws InvalidCastException here, while a null argument
            // gets through the cast and is rejected below.
            IIdeaContainer ideaContainer = (IIdeaContainer)serviceInputParam;
			IServiceInputParam inputParam = ideaContainer?.Resolve<IServiceInputParam>();

			if (ideaContainer == null || inputParam == null)
			{
				throw new ArgumentException("Can not run SMV - invalid input parameters");
			}

			
			var wsPluginManager = new WsPluginManager(ideaContainer);
			ideaContainer.RegisterInstance<IWsPluginManager>(wsPluginManager);

			var model = new GALVENO.StructuralModelPresenter.StructModelPresenterModel(inputParam);

			// The lambda makes the bootstrapper reuse this container instead of building its own,
			// so the plugin manager registered above is visible to the modules.
			var bootstrapper = new Bootstrapper(() => ideaContainer);
			bootstrapper.Run();
						
			var mgr = new UI.Common.DockController();
			ideaContainer.RegisterInstance<UI.Common.DockController>(mgr, default(InstanceLifetimeManager));

			var spResultVm = ideaContainer.Resolve<StructuralModelPresenter.StructuralModelPresenterVM>();
			ideaContainer.RegisterInstance(spResultVm);			

			return model;
		}

		public void ShowModel(IModel model, object parentWindow = null, Action<object> action = null)
		{
			throw new NotSupportedException();
		}

		public object Container
		{
			get { throw new NotSupportedException(); }
		}
	}
}
