/*
 * Contract for asking a controller to regenerate its main or detail scene.
 */
namespace SyneLin.Common.PlugIn;

public interface IVMControllerDrawing
    {
        void RaiseMainSceneRegenerate();
        void RaiseDetailSceneRegenerate();
    }
