/*
 * Runs the concrete section checks for a single-check project and blocks until they finish. The
 * constructor builds one model cache, a model factory over that cache and the project's concrete
 * setup, and a calculator manager, and every Calculate call reuses them. Calculate picks the
 * sections, refreshes them through SectionUpdater and checks for a calculation seat. It then
 * starts the Ec2 calculation service and waits on an event that the task continuation sets.
 * ClearCache empties the shared cache between runs, and Dispose clears it and drops the references
 * the controller holds.
 */
using CI.Common.CalculationControl;
using GALVENO.Concrete.Calculations;
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.SectionModel.Ec2;
using CI.ServiceTypes.CalculationControl;
using CI.ServiceTypes.ServicePoint.SectionModel;
using PrideZa.License;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PrideZa.RcsController.Controllers
{
    internal class CalculationController : IDisposable
    {
        private bool disposed = false;
        private SingleCheckProject project;
        /// <summary>
        /// Shared with modelFactory, which receives this same instance, so ClearCache also discards
        /// the models the factory built.
        /// </summary>
        private ReinforcedSectModelCache modelCache;
        private IReinforcedSectModelFactory modelFactory;
        private CalculatorManager calculatorManager;
        /// <summary>
        /// Created on the first Calculate call and reused afterwards, which is why Calculate resets
        /// it on each run.
        /// </summary>
        private Lazy<CalulationStatusImpl> lazycalcStatus = new Lazy<CalulationStatusImpl>();

        public CalculationController(SingleCheckProject project)
        {
            this.project = project;
            this.modelCache = new ReinforcedSectModelCache();
            this.modelFactory = new ReinforcedSectModelFactory(new ModelCreatorFactoryECEN(this.project.ConcreteSetup), this.modelCache);
            this.calculatorManager = new CalculatorManager(this.project.ConcreteSetup, this.project.ProjectDataConcrete, this.project.ProjectData, this.modelFactory);
        }

        public void ClearCache()
        {
            this.modelCache.Clear();
        }

        public bool Calculate(List<int> sections)
        {
            CI.DataModel.IContainer<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection> sectionContainer = this.project.ContainerStorage.GetContainer<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection>();
            SingleCheckProject checkProject = this.project;

            SectionSelection sectionSelection = null;
            // A null or empty list selects every section. Otherwise only sections whose Id is in
            // the list are kept, so unknown ids are ignored and duplicate ids change nothing.
            if (sections == null || !sections.Any())
            {
                sectionSelection = new SectionSelection(sectionContainer.GetElements().Values);
            }
            else
            {
                sectionSelection = new SectionSelection(sectionContainer.GetElements().Values.Where(it => sections.Contains(it.Id) ));
            }

            CalulationStatusImpl calcStatus = lazycalcStatus.Value;
            calcStatus.Reset();
            // Progress is counted in extremes, not sections: for example, two sections with three
            // extremes each give a Total of 6.
            calcStatus.Total = sectionSelection.ExtremesCount;
            calcStatus.Tag = null;
            
            calcStatus.CalculationChanged += CalculationChanged;
 
            var calcService = new GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2.CalculationControllerEc2();
            // Sections are refreshed before the seat check, so they are updated even when the
            // method then returns false.
            SectionUpdater.UpdateSections(checkProject, sectionSelection);

            // check license
            if (ISeatStatusProviderExtension.GetSeatStatus(LicenseObjectFactory.CreateInstance<ISeatStatusProvider>(), EmbeddedOperationMode.Calculation)  == null)
            {
                // No calculation seat was obtained, so nothing is run and false is returned.
                return false;
            }

            // A manual-reset event lets this synchronous method wait for the asynchronous run; the
            // continuation sets it on every outcome.
            var ew = new EventWaitHandle(false, EventResetMode.ManualReset);
            bool faulted = false;
            calcService.Run(calcStatus, this.calculatorManager, sectionSelection, checkProject.ProjectResults)
                .ContinueWith(r =>
              {
                  // A cancelled run leaves faulted false, so cancellation also makes Calculate
                  // return true.
                  if (r.IsCanceled == false)
                  {
                      var ex = r.Exception;
                      faulted = ex != null;
                  }

                  // The handler is removed in the continuation so that handlers do not pile up on
                  // the reused status object across runs.
                  calcStatus.CalculationChanged -= CalculationChanged;

                  ew.Set();
              });
            ew.WaitOne();
            // True means the run was started and finished, not that every check passed; a run
            // that faulted returns false.
            return !faulted;
        }
 
        void CalculationChanged(object sender, CalculationStatus statusWhenOccured, ICalculationStatus status, object calculatedItem) 
        {
            
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag turns repeated Dispose calls into no-ops.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.modelCache?.Clear();
                    this.modelCache = null;
                    this.modelFactory = null;
                    this.calculatorManager = null;
                }

                this.disposed = true;
            }
        }
    }
}
