/*
 * Holds the data that links one Tekla weld to the two objects it joins. This covers the weld's id
 * and object, and for each side an object type, a Tekla Identifier and an operation id. Every
 * field is a plain settable value with no checks, so keeping them consistent is up to the caller.
 */
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using SyneLin.OpenModel.Geometry3D;
using TSG = Tekla.Structures.Geometry3d;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel;

namespace App.Singletons
{
    class WeldConnectionInfo
    {
        /// Tekla id of BaseWeld object (BaseWeld.Identifier.ID)
        private long asWeldId;

        /// Tekla object of BaseWeld
        private BaseWeld weld;

        /// <summary>
        /// Object type, identifier and operation id of the first joined object; the three second
        /// fields mirror these for the other side.
        /// </summary>
        private PrideZa.OpenModelLink.AsObjectType firstObjType;

        private Identifier firstObjAsId;

        /// <summary>
        /// Stays 0 until a caller sets it.
        /// </summary>
        private int firstObjOperationId;

        private PrideZa.OpenModelLink.AsObjectType secondObjType;

        private Identifier secondObjAsId;

        private int secondObjOperationId;

        /// <summary>
        /// This id is stored apart from Weld and is not updated when Weld is reassigned.
        /// </summary>
        internal long AsWeldId
        {
            get { return asWeldId; }
            set { asWeldId = value; }
        }

        internal BaseWeld Weld
        {
            get { return weld; }
            set { weld = value; }
        }

        internal PrideZa.OpenModelLink.AsObjectType FirstObjType
        {
            get { return firstObjType; }
            set { firstObjType = value; }
        }

        internal Identifier FirstObjAsId
        {
            get { return firstObjAsId; }
            set { firstObjAsId = value; }
        }

        internal int FirstObjOperationId
        {
            get { return firstObjOperationId; }
            set { firstObjOperationId = value; }
        }

        internal PrideZa.OpenModelLink.AsObjectType SecondObjType
        {
            get { return secondObjType; }
            set { secondObjType = value; }
        }

        internal Identifier SecondObjAsId
        {
            get { return secondObjAsId; }
            set { secondObjAsId = value; }
        }

        internal int SecondObjOperationId
        {
            get { return secondObjOperationId; }
            set { secondObjOperationId = value; }
        }
    }
}
