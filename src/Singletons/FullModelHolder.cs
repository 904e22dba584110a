/*
 * Holds two model builder references and releases them in two ways. Clear asks each looked-up
 * model to release its contents but keeps the references. Dispose passes each looked-up model to
 * InstanceHolder0972.Release and then clears it through its setter call. A disposed flag lets that
 * release path run at most once per instance.
 */
namespace Singletons
{
    using System;

    internal sealed class FullModelHolder : IDisposable
    {
        /// <summary>
        /// Set at the end of Dispose(bool), so any later Dispose call skips the release steps.
        /// </summary>
        private bool disposed;

        private AnalysisModelBuilder fullModelUls;

        private AnalysisModelBuilder fullModelSls;

        internal AnalysisModelBuilder FullModelULS
        {
            get
            {
                return this.fullModelUls;
            }
            set
            {
                this.fullModelUls = value;
            }
        }

        internal AnalysisModelBuilder FullModelSLS
        {
            get
            {
                return this.fullModelSls;
            }
            set
            {
                this.fullModelSls = value;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            Sentinel030.Call(this);
        }

        public void Clear()
        {
            // A null lookup is skipped, so Clear does nothing when no model is found. Clear resets
            // neither the references nor the disposed flag, so it can be called repeatedly and
            // before Dispose.
            AnalysisModelBuilder ulsModel = UlsAttachmentStore.Call(this);
            if (ulsModel != null)
            {
                ulsModel.ReleaseModel();
            }
            InstanceHolder882.Call(this)?.ReleaseModel();
        }

        private void Dispose(Boolean disposing)
        {
            if (!this.disposed)
            {
                // When disposing is false, nothing is released, but the flag below is still set.
                if (disposing)
                {
                    if (UlsAttachmentStore.Call(this) != null)
                    {
                        InstanceHolder0972.Release(UlsAttachmentStore.Call(this));
                        UlsAttachmentSetter.Call(this, null);
                    }
                    if (InstanceHolder882.Call(this) != null)
                    {
                        InstanceHolder0972.Release(InstanceHolder882.Call(this));
                        InstanceHolder576.Call(this, null);
                    }
                }
                this.disposed = true;
            }
        }
    }
}
