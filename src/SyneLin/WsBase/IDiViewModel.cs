/*
 * Contract for a view model with an id and an IDiWrapper, set up through Initialize and notified
 * after add, modify and delete.
 */
using SyneLin.Common;

namespace SyneLin.WsBase;

public interface IDiViewModel
{
    int Id { get; }

    IDiWrapper IDiWrapper { get; }

    void AfterDelete();

    void AfterAdd();

    void AfterModify();

    void AllPropertyRefresh();

    void Initialize(IDiWrapper dataInput);
}
