/*
 * Declares a single Commit operation that returns a bool to its caller.
 */
namespace SyneLin.TemplateFileManagerUI.VM
{
    public interface ICommitable
    {
        bool Commit();
    }
}
