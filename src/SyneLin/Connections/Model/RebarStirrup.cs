/*
 * Stirrup rebar with no members of its own; copying goes through RebarBase, so the copy gets new
 * geometry entries, cloned hooks and a PartTypeSequenceNum of -1.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.OpenModel;
using Newtonsoft.Json;

namespace SyneLin.Connections.Model
{
    public class RebarStirrup : RebarBase, IRebarStirrup
    {
        #region Constructor 
        public RebarStirrup() : base()
        {
        }

        public RebarStirrup(IRebarStirrup source) : base(source)
        {
        }
        #endregion
    }
}
