// Namespaces of the application store that files name in a using directive but take no type from
// that this code base holds: an empty declaration makes each exist so those usings compile. A type
// written later for one of them goes in its own file.
namespace PrideZa.Store.DataSubSet { }
namespace PrideZa.Store.GenAdapters { }
namespace PrideZa.Store.Presentation { }
namespace PrideZa.Store.ProjectItemsGrouping { }
namespace PrideZa.Store.Reducers.Common { }
namespace PrideZa.Store.ReportSettings.ReportNodes { }
namespace PrideZa.Store.Services.Model { }
namespace PrideZa.Store.Settings { }
namespace PrideZa.Store.Utils.Json { }
