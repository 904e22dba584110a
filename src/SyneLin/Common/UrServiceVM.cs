using SyneLin.Common.UndoRedo;

namespace SyneLin.Common
{
    /// <summary>View model over the undo/redo service of the actual plug-in.</summary>
    public class UrServiceVM
    {
        private readonly IUrService service;

        public UrServiceVM(IUrService service)
        {
            this.service = service;
        }
    }
}
