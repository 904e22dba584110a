// Namespaces of the frame modeler that files name in a using directive but take no type from that
// this code base holds: an empty declaration makes each namespace exist so those usings compile.
namespace FrameModeler.DataProvider { }
