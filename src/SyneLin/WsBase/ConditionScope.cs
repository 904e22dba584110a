/*
 * Sealed internal class whose only member is a static read-only null field.
 */
using System.Security.Cryptography.X509Certificates;

namespace SyneLin.WsBase;

internal sealed class ConditionScope
{
    #region

    protected internal static readonly ConditionScope activeVariable = null;

    #endregion
}
