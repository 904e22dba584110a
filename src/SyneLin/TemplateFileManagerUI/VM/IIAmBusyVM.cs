/*
 * Declares an internal contract with one Execute method that takes an untyped context object.
 */
namespace SyneLin.TemplateFileManagerUI.VM
{
    interface IIAmBusyVM
    {
        void Execute(object context);
    }    
}
