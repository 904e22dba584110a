/*
 * Holds two settable references, a Tekla Part and a ModelObject, with no validation; both stay
 * null until a caller assigns them.
 */
using Tekla.Structures.Model;

namespace App.Singletons
{
    class CuttingPartInfo
    {
        private Part cuttingPart;

        private ModelObject modifiedObject;

        internal Part CuttingPart
        {
            get { return cuttingPart; }
            set { cuttingPart = value; }
        }

        internal ModelObject ModifiedObject
        {
            get { return modifiedObject; }
            set { modifiedObject = value; }
        }
    }
}
