using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.StructModel.Loading;

namespace SyneLin.Services.Concrete.ServiceOne
{
    // $-PUB_START-$

    /// <summary>
    /// Represents singleton for input parameters needed for connection design calculation
    /// </summary>
    public interface IInputParamCssTda
    {
        /// <summary>
        /// gets/sets input parameter
        /// </summary>
        IServiceInputParam ServiceInputParam { get; set; }

        /// <summary>
        /// gets/sets geometry factory
        /// </summary>
        IGeomItemFactory3D GeomItemFactory { get; set; }

        /// <summary>
        /// gets/sets loading factory
        /// </summary>
        ILoadingItemFactory LoadingItemFactory { get; set; }
    }

    // $-PUB_END-$
}
