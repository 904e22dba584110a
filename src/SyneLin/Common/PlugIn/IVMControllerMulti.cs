/*
 * Controller that returns a child view model of type T for a task id.
 */
namespace SyneLin.Common.PlugIn;

public interface IVMControllerMulti : IVMController
{
	T GetChild<T>(string taskID) where T:class, IVMControllerChild;
}
