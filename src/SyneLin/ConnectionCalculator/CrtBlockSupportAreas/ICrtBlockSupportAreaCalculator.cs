/*
 * Declares a calculator contract that is set up from a concrete block, its contact stress border
 * regions and a default base plate.
 */
using CI.Geometry2D;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas
{
    public interface ICrtBlockSupportAreaCalculator
    {
        void Initialize(IConcreteBlock crtBlock, IList<IRegion2D> contactStressBorderRegions, IPlate defaultBasePlate);

        void ShowHelperScene();
    }
}
