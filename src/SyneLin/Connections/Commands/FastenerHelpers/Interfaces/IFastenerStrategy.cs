using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using System.Collections.Generic;

namespace SyneLin.Connections.Commands.FastenerHelpers.Interfaces
{
    /// <summary>
    /// Interface for strategy of fastener grid placing with normalization
    /// </summary>
    public interface IFastenerStrategy
    {

        /// <summary>
        /// API for fastener grid placing
        /// </summary>
        /// <param name="fasteners">Fastener models for placement</param>
        void Execute(ConnectedPlateType conType, IList<IFastening> fasteners, ConnectionCmdFactory factory);
    }
}
