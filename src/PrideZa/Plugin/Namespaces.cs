// Namespaces of the BIM plugin framework that files name in a using directive but take no type from
// that this code base holds: an empty declaration makes each namespace exist so those usings
// compile. A type written later for one of them goes in its own file.
namespace PrideZa.Plugin.Presenters { }
namespace PrideZa.Plugin.Utilities { }
namespace PrideZa.Plugin.Utilities.Converter.ModelExtensions { }
namespace PrideZa.Plugin.Utilities.Mapping { }
namespace PrideZa.Plugin.Utilities.ModelExtensions { }
namespace PrideZa.Plugin.Utilities.ModelIdeaDesigns { }
