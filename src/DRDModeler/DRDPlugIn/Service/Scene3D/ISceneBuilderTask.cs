using System.Collections.Generic;
using CI.DataModel;

namespace DRDModeler.DRDPlugIn.Service.Scene3D
{
    /// <summary>
    /// Represent single task for scene 3D building
    /// </summary>
    /// <typeparam name="M"></typeparam>
    /// <typeparam name="S"></typeparam>
    internal interface ISceneBuilderTask<M, S>
    {
        /// <summary>
        /// Adds items built from source into target. The cache list is passed to every task so that
        /// built items can be shared between them.
        /// </summary>
        void ExecuteTask(M source, S setup, IDataModel target, List<IModelItem> cache);
    }
}
