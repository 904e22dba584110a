using SyneLin.Connections.Model;
using System.Linq;
using C = CI.Geometry2D;
using G = CI.Geometry3D;

namespace SyneLin.Connections.Topology
{
    /// <summary>
    ///  assign elements from the model to topology element
    /// </summary>
    public partial class ConTypologyFactory : IConTypologyFactory
    {    
        /// <summary>
        /// Values start at 1, so a default AngleCase of 0 matches none of the named cases.
        /// </summary>
        private enum AngleCase
        {
            First = 1,
            Second = 2,
            Third = 3,
            Fourth = 4,
            Fifth = 5
        }            
    }
}
