/*
 * Counterpart of LoadInLineVM for LineLoadImpulse3D data, deriving from LoadInLineVMBase3D and
 * only forwarding its constructor arguments.
 */
using System.Collections.Generic;
using CI.BasicTypes;
using CI.GraphicModel.Strategy;
using CI.Math._2D;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignPresenter
{
    public class LoadInLineVM3D : LoadInLineVMBase3D
    {
        /// <summary>
        /// Same pass-through order as the 2D constructor; swapping any of the four doubles would
        /// compile silently.
        /// </summary>
        public LoadInLineVM3D(LineLoadImpulse3D originalData, 
            IList<LineLoadImpulse3D> dataToShow, double maxLineForce, ItemOrigin origin,
            bool inLcs, double scale, double largestArrowSize, 
            double arrowDistances, PointStrategy.ColorType colorType) 
            : base(originalData, dataToShow, maxLineForce, origin, 
                inLcs, scale, largestArrowSize, arrowDistances, colorType)
        {
        }
    }
}
