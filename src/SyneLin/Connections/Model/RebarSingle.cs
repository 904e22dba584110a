/*
 * Single rebar with no members beyond RebarBase; its copy constructor uses the base one, which
 * rebuilds the geometry list, clones the hooks and sets PartTypeSequenceNum to -1.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.OpenModel;
using Newtonsoft.Json;

namespace SyneLin.Connections.Model
{
    public class RebarSingle : RebarBase, IRebarSingle
    {
        #region Constructor 
        public RebarSingle() : base()
        {
        }

        public RebarSingle(IRebarSingle source) : base(source)
        {
        }
        #endregion
    }
}
