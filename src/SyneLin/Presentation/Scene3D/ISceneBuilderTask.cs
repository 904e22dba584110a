using System.Collections.Generic;
using CI.DataModel;

namespace SyneLin.Presentation.Scene3D
{
    /// <summary>
    /// One task of building a 3D scene: adds the items it builds from <typeparamref name="M"/> with the
    /// settings <typeparamref name="S"/> to the target model.
    /// </summary>
    public interface ISceneBuilderTask<M, S>
    {
        /// <summary>
        /// Adds items built from source into target; the cache is shared by all tasks of one scene.
        /// </summary>
        void ExecuteTask(M source, S setup, IDataModel target, List<IModelItem> cache);
    }
}
