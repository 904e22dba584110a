/*
 * Runs concrete section calculations for a single-check project and waits for each run to end. The
 * constructor builds one model cache, a model factory around it and a calculator manager that uses
 * that factory, all from the project's services. RunCalculation selects sections from the
 * project's section container and applies the selection to the project. It then passes the license
 * check, starts the calculation through the calc service and waits for the continuation before
 * returning the outcome. ClearModelCache and Dispose both empty the shared cache, and Dispose also
 * sets the cache, factory and manager fields to null.
 */
namespace Holders {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    internal class SectionCalculationRunner : IDisposable
    {
        private bool disposed;
        private GALVENO.Concrete.SingleCheckProject.SingleCheckProject project;
        private GALVENO.Services.Concrete.SectionModel.ReinforcedSectModelCache modelCache;
        private GALVENO.Services.Concrete.SectionModel.IReinforcedSectModelFactory modelFactory;
        private GALVENO.Concrete.Calculations.CalculatorManager calculatorManager;
        /// <summary>
        /// Created on first use and then reused by every RunCalculation call on this runner, so one
        /// status object serves successive runs.
        /// </summary>
        private Lazy<CI.Common.CalculationControl.CalulationStatusImpl> lazyStatus = new Lazy<CI.Common.CalculationControl.CalulationStatusImpl>();

        public SectionCalculationRunner(GALVENO.Concrete.SingleCheckProject.SingleCheckProject project)
        {
            this.project = project;
            // The cache is created first because the factory receives it; this same instance is
            // what ClearModelCache and Dispose later empty.
            modelCache = new GALVENO.Services.Concrete.SectionModel.ReinforcedSectModelCache();
            modelFactory = new GALVENO.Services.Concrete.SectionModel.ReinforcedSectModelFactory(new GALVENO.Services.Concrete.SectionModel.Ec2.ModelCreatorFactoryECEN(Sentinel89.Invoke(this.project)), modelCache);
            calculatorManager = new GALVENO.Concrete.Calculations.CalculatorManager(Sentinel89.Invoke(project), Sentinel12.Invoke(project), InstanceHolder0142.Invoke(project), modelFactory);
        }

        public void ClearModelCache()
        {
            ModelCacheCleaner.Invoke(modelCache);
        }
 

        public bool RunCalculation(List<int> sectionIds  ){
 
            var container = InstanceHolder0022.Invoke(project).GetContainer<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection>() ;

            GALVENO.Concrete.SingleCheckProject.SectionSelection selection =null;

            // A null or empty list selects every section in the container. Otherwise only sections
            // whose Holder095 value passes the SingletonHolder025 check against sectionIds are
            // kept.
            if (sectionIds == null || !sectionIds.Any())
            {
                selection = InstanceHolder0782.Call(
                 SingletonHolder114.Invoke(
                 ContainerResolver.Invoke(container)),
                 null);
            }
            else
            {
                selection = InstanceHolder0782.Call(
                    SingletonHolder114.Invoke(
                    ContainerResolver.Invoke(container)).Where(section => 
                        SingletonHolder025.Invoke(sectionIds, Holder095.Invoke(section))),
                    null);
            }

            var status = SingletonHolder001.Invoke(lazyStatus);
            Holder0602.Invoke(status);
            InstanceHolder088.Invoke(status, SingletonHolder129.Invoke(selection));
            SingletonHolder091.Invoke(status, null);
            // The handler attached here is detached again inside the task continuation, so each
            // completed run leaves no registration behind.
            Holder0242.Invoke(status, new CI.ServiceTypes.CalculationControl.ChangedEventHandler(OnCalculationStatusChanged));
            
            GALVENO.Services.Concrete.IConcSectionCalcService calcService = Sentinel32.Call();
            
            InstanceHolder030.Call(project, selection, null);

            // If the license lookup returns null, the method returns false without starting the
            // calculation, although the selection has already been applied to the project.
            if (LicenseChecker.Call(PrideZa.License.Tools.LicenseObjectFactory.CreateInstance<PrideZa.License.Seat.ISeatStatusProvider>(),
                PrideZa.License.Auth.EmbeddedOperationMode.RCS) == null)
                return false;

            // Created unsignalled in manual-reset mode. The continuation signals it and the call
            // after starting the task waits on it, so succeeded is read only after the
            // continuation has run.
            var completedEvent = Holder0492.Call(false, EventResetMode.ManualReset);
            bool succeeded = true;
            
            InstanceHolder008.Invoke(Sentinel48.Invoke(calcService,  status, calculatorManager,
                selection, CalculationContextAccessor.Invoke(project)), (Task t) =>
                {
                    // As in CalculationController.Calculate: a task that was not cancelled has its
                    // exception read here, and a faulted run makes the method return false.
                    if (!SingletonHolder139.Invoke(t))
                        succeeded = Holder102.Invoke(t) == null;
                    InstanceHolder1052.Invoke(status, new CI.ServiceTypes.CalculationControl.ChangedEventHandler(OnCalculationStatusChanged));
                    Holder0652.Invoke(completedEvent);
                });
            Holder0572.Invoke(completedEvent);

            return succeeded;
        }

        private void OnCalculationStatusChanged(
                object sender, CI.ServiceTypes.CalculationControl.CalculationStatus eventType,
            CI.ServiceTypes.CalculationControl.ICalculationStatus calculationStatus, object data)
        {
        }

 
         public void Dispose()
         {
             Dispose(true);
             GC.SuppressFinalize(this);
         }

         /// <summary>
         /// The disposed flag makes repeated calls no-ops. The cache is emptied before the
         /// references are cleared, and with disposing false nothing is released but the flag is
         /// still set.
         /// </summary>
         private void Dispose(bool disposing)
         {
             if (!disposed)
             {
                 if (disposing)
                 {
                     if (modelCache != null)
                     {
                         ModelCacheCleaner.Invoke(modelCache);
                     }
                     modelCache = null;
                     modelFactory = null;
                     calculatorManager = null;
                 }

                 disposed = true;
             }
         }
    } 
}
