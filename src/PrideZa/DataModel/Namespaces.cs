// Namespaces of the connection data model that the converters name in a using directive but
// take no type from that this code base holds: an empty declaration makes each namespace exist so
// those usings compile. A type written later for one of them goes in its own file.
namespace PrideZa.DataModel.Connection.Immutables { }
namespace PrideZa.DataModel.Connection.Polyline { }
namespace PrideZa.DataModel.Sections { }
namespace PrideZa.DataModel.Sections.CrossSections { }
