// A namespace that a file names in a using directive but takes no type from that this code base
// holds: an empty declaration makes it exist so the using compiles.
namespace SyneLin.VelsaDexAdapter { }
