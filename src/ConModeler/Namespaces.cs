// Namespaces of ConModeler that files name in a using directive but take no type from that this
// code base holds: an empty declaration makes each namespace exist so those usings compile. A type
// written later for one of them goes in its own file under src/<Namespace>/.
namespace ConModeler.ConModel.BaseItemRibPlate.Rib { }
namespace ConModeler.IdeaCom { }
namespace ConModeler.Localization { }
namespace ConModeler.ConnectionPlugIn.ViewModel { }
namespace ConModeler.ConnectionPlugIn.View.Details.Results { }
namespace ConModeler.ConnectionPlugIn.Details.AUS.Results { }
namespace ConModeler.CheckerPart.RS { }
namespace ConModeler.Com { }
namespace ConModeler.ConnectionPlugIn.Export { }
namespace ConModeler.ConnectionPlugIn.Services.Contracts { }
namespace ConModeler.DataProviderService.RelatedToCHN { }
namespace ConModeler.OperationView.CommandCompensateProgressPlugIn { }
namespace ConModeler.OperationView.Common { }
namespace ConModeler.ConnectionPlugIn._04_Check { }
namespace ConModeler.ConnectionPlugIn._04_Check.Model { }
namespace ConModeler.ConnectionPlugIn._04_Check.View { }
