/*
 * Registers one idle-event generator in the Unity container as IIdleEvent and starts it while the
 * container is configured. Dispose stops that generator and disposes the container, and only its
 * first call does anything.
 */
using System;
using System.Windows;
using Prism.Unity;
using Unity;

namespace SyneLin.Common
{
    /// <summary>
    /// ApplicationObject BootstrapperBase implementation for idle event generation
    /// </summary>
    public abstract class BootstrapperIdle : UnityBootstrapper, IDisposable
    {
        private IIdleEventGenerator myIdle;
        private bool bDisposed = false;

        protected BootstrapperIdle()
        { }

        /// <summary>
        /// BootstrapperBase override
        /// </summary>
        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();

            myIdle = new IdleEventGenerator();
            Container.RegisterInstance<IIdleEvent>(myIdle);
            myIdle.Start();
        }

        /// <summary>
        /// Interface implementation
        /// </summary>
        /// <returns></returns>
        public DependencyObject GetShell()
        {
            return base.Shell;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // The flag makes repeated Dispose calls do nothing.
            if (!bDisposed)
            {
                // The null check covers disposal before ConfigureContainer ran, when no generator
                // exists yet.
                if (myIdle != null)
                    myIdle.Stop();

                if (Container != null)
                {
                    Container.Dispose();
                    // Clearing the reference stops anything later from using the disposed
                    // container through this bootstrapper.
                    Container = null;
                }
                bDisposed = true;
            }
        }
    }
}
