// Namespaces that connection files name in a using directive and that this code base holds no
// types for: an empty declaration makes each exist so the usings compile.
namespace ViewGeometry { }
namespace ViewGeometry.Helpers { }
