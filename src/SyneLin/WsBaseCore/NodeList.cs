/*
 * Sealed class with one static readonly self-typed field that stays null.
 */
using System.Windows.Controls;

namespace SyneLin.WsBaseCore
{
    internal sealed class NodeList
    {
        protected internal static readonly NodeList queryDisposed;
    }
}
