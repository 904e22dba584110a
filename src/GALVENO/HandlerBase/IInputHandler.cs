/*
 * Lets callers end or cancel an input handler's current action.
 */
using System.Windows;

namespace GALVENO.HandlerBase
{
    public interface IInputHandler
    {
        void EndAction();
        void CancelAction();
    }
}
