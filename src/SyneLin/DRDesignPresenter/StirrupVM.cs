/*
 * Gives stirrups their own view-model type by forwarding every constructor argument unchanged to
 * ReinforcementVM, which holds all state and behaviour.
 */
using CI.Geometry3D;
using SyneLin.DRDesign;
using System.Collections.Generic;

namespace SyneLin.DRDesignPresenter
{
    public class StirrupVM : ReinforcementVM
    {
        /// <summary>
        /// Arguments must keep the base constructor's order, since the two diameters and the length
        /// are all doubles and a swap would compile silently.
        /// </summary>
        public StirrupVM(IEnumerable<IReinforcement> barList, IList<IPolyLine3D> polylineList, IList<double> diameterList, int id, string itemName, string typeName, string materialName, double diameterFirst, double diameterSecond, double length, int noOfBars) 
            : base(barList, polylineList, diameterList, id, itemName, typeName, materialName, diameterFirst, diameterSecond, length, noOfBars)
        {
            
        }
    }
}
