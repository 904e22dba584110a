/*
 * Exposes a plate through IElement2D as a read-only view: material, geometry, thickness and Id are
 * read from the wrapped plate on each call, the remaining getters return fixed values, and every
 * setter, Modify and CompareTo throw NotImplementedException. All members except NotifyAllChanges
 * are explicit interface implementations, reachable only through an IElement2D, IModelItem or
 * IComparable reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CI.Base;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;

namespace SyneLin.Connections.Model
{
    internal class PlateElement2D : IElement2D
    {
        /// <summary>
        /// Held by reference, so later changes to the plate show up through every getter.
        /// </summary>
        private IPlate myPlate;

        internal PlateElement2D(IPlate plate)
        {
            myPlate = plate;
        }

        #region IElement2D Members

        GALVENO.StructModel.Libraries.Material.IMaterial IElement2D.Material
        {
            get
            {
                return myPlate.Material;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        CI.Geometry3D.IRegion3D IElement2D.GeometricRegion
        {
            get
            {
                return myPlate.Geometry;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Inner lines and points are reported as null, not as empty lists, so callers must check
        /// for null before iterating.
        /// </summary>
        IList<IPolyLine3D> IElement2D.InnerLines
        {
            get
            {
                return null;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        IList<IPoint3D> IElement2D.InnerPoints
        {
            get
            {
                return null;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Eccentricity is fixed at 0 and the element type at plate, whatever the wrapped plate
        /// holds.
        /// </summary>
        double IElement2D.EccentricityZ
        {
            get
            {
                return 0;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        double IElement2D.Thickness
        {
            get
            {
                return myPlate.Thickness;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        Element2DType IElement2D.ElementType
        {
            get
            {
                return Element2DType.Element2DTypePlate;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        #region IModelItem Members

        /// <summary>
        /// ContainerID is always Guid.Empty and Name is always the empty string.
        /// </summary>
        Guid CI.DataModel.IModelItem.ContainerID
        {
            get
            {
                return Guid.Empty;
            }
        }

        /// <summary>
        /// The model Id is the plate's UniqueId, so two wrappers around the same plate report the
        /// same Id.
        /// </summary>
        int CI.DataModel.IModelItem.Id
        {
            get
            {
                return myPlate.UniqueId;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string CI.DataModel.IModelItem.Name
        {
            get
            {
                return string.Empty;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        void CI.DataModel.IModelItem.Modify()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Public no-op, so change notification does nothing for this view.
        /// </summary>
        public void NotifyAllChanges() { }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Throws, so sorting two or more of these elements with the default comparer fails.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
