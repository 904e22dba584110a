// Namespaces that files name in a using directive but take no type from that this code base holds:
// an empty declaration makes each exist so those usings compile.
namespace PrideZa.PublicAPI { }
namespace PrideZa.Structure.Res { }
namespace PrideZa.Structure.Converters { }
