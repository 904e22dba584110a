// Namespaces of Idea that files name in a using directive but take no type from that this code
// base holds: an empty declaration makes each namespace exist so those usings compile. A type
// written later for one of them goes in its own file under src/<Namespace>/.
namespace Idea.Conversion.Connecting { }
