// Namespaces of SyneLin.WsBase that files name in a using directive but take no type from that
// this code base holds: an empty declaration makes each namespace exist so those usings compile.
namespace SyneLin.WsBase.Presenters { }
namespace SyneLin.WsBase.Controls.ResultsDataTableView { }
namespace SyneLin.WsBase.Controls.ViewModel.ComboGrid { }
