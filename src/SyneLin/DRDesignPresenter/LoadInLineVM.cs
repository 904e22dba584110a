/*
 * Pairs 2D line load impulse data with LoadInLineVMBase by passing each constructor argument
 * straight through; the class declares nothing else.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Shell;
using CI.BasicTypes;
using CI.GraphicModel.Strategy;
using CI.Math._2D;
using SyneLin.DRDesign;
using devDept.Velsadex.Entities;

namespace SyneLin.DRDesignPresenter
{
    public class LoadInLineVM : LoadInLineVMBase
    {
        /// <summary>
        /// Arguments must follow the base signature's order: maxLineForce, scale, largestArrowSize
        /// and arrowDistances are all doubles, so a swap would still compile.
        /// </summary>
        public LoadInLineVM(LineLoadImpulse2D originalData,
            IList<LineLoadImpulse2D> dataToShow, double maxLineForce, ItemOrigin origin,
            bool inLcs, double scale, double largestArrowSize,
            double arrowDistances, PointStrategy.ColorType colorType)
            : base(originalData, dataToShow, maxLineForce, origin,
                inLcs, scale, largestArrowSize, arrowDistances, colorType)
        {
        }
    }
}
