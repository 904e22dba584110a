// Stands in for Prism's Unity glue (Prism.Unity): the container extension over Unity, the
// bootstrapper and the application class that build the container and the shell.
using System;
using System.Windows;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Unity;
using Unity.Lifetime;

namespace Prism.Unity
{
    public class UnityContainerExtension : IContainerExtension
    {
        public UnityContainerExtension() : this(new UnityContainer()) { }

        public UnityContainerExtension(IUnityContainer container) => Instance = container;

        public IUnityContainer Instance { get; }

        public object Resolve(Type type) => Instance.Resolve(type);

        public object Resolve(Type type, string name) => Instance.Resolve(type, name);

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            Instance.RegisterInstance(type, instance);
            return this;
        }

        public IContainerRegistry RegisterInstance(Type type, object instance, string name)
        {
            Instance.RegisterInstance(type, name, instance);
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            Instance.RegisterSingleton(from, to);
            return this;
        }

        public IContainerRegistry Register(Type from, Type to, string name)
        {
            Instance.RegisterType(from, to, name);
            return this;
        }
    }

    /// <summary>Builds the Unity container, registers the framework services and creates the shell.</summary>
    public abstract class UnityBootstrapper
    {
        public IUnityContainer Container { get; protected set; }

        protected DependencyObject Shell { get; set; }

        public void Run()
        {
            Container = new UnityContainer();
            ConfigureContainer();
            Shell = CreateShell();
        }

        protected virtual void ConfigureContainer()
        {
            Container.RegisterInstance<IUnityContainer>(Container);
            var extension = new UnityContainerExtension(Container);
            Container.RegisterInstance<IContainerExtension>(extension);
            Container.RegisterInstance<IContainerProvider>(extension);
            Container.RegisterInstance<IContainerRegistry>(extension);
            Container.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
            Container.RegisterInstance<IRegionManager>(RegionManager.WithContainer(t => Container.Resolve(t)));
        }

        protected abstract DependencyObject CreateShell();
    }

    /// <summary>A WPF application whose startup builds the container and shows the shell.</summary>
    public abstract class PrismApplication : Application
    {
        public IContainerProvider Container { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var extension = new UnityContainerExtension();
            Container = extension;
            extension.Instance.RegisterInstance<IUnityContainer>(extension.Instance);
            extension.RegisterInstance(typeof(IContainerExtension), extension);
            extension.RegisterInstance(typeof(IContainerProvider), extension);
            extension.RegisterInstance(typeof(IContainerRegistry), extension);
            extension.RegisterSingleton(typeof(IEventAggregator), typeof(EventAggregator));
            extension.RegisterInstance(typeof(IRegionManager), RegionManager.WithContainer(extension.Resolve));
            Window shell = CreateShell();
            if (shell != null)
            {
                MainWindow = shell;
                shell.Show();
            }
        }

        protected abstract Window CreateShell();
    }
}
