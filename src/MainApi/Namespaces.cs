// A namespace that files name in a using directive but take no type from that this code base
// holds: an empty declaration makes it exist so those usings compile.
namespace MainApi { }
