/*
 * Contract for creating, deleting and acting on a report built from data of reference type D,
 * mostly through completion callbacks.
 */
using System;
using System.Threading.Tasks;

namespace SyneLin.Common;

public interface IWsDalReport<D>
    where D : class
{
    #region Methods

    void CreateReport(D data, Action<DocumentIdentifierData> callbackDoc);

    void DeleteReport(Action callback);

    void InvokeAction(string actionName, object[] parameters, Action callback);

    /// <summary>
    /// Task-based overload of CreateReport; it yields the same DocumentIdentifierData type that the
    /// callback overload passes to callbackDoc.
    /// </summary>
    Task<DocumentIdentifierData> CreateReport(D data);

    #endregion

    #region Properties

    bool IsCreated { get; }

    #endregion
}
