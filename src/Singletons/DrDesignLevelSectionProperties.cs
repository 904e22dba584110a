/*
 * Holds per-key collections of analysis-model objects, and pairs a loaded area with its 2D
 * polygon. TendonMapContainer keeps eight maps keyed by integer. One maps each key to an inner map
 * of integer to double; the rest map each key to a list of nodes, 1D or 2D elements, bond
 * elements, IPBush, IRbe3 or IMpc entries. Each map starts empty and is exposed through a
 * property. The getter hands out the live dictionary, so callers fill it in place, while the
 * setter swaps the whole map. LoadedAreaInfo carries two references that stay null until they are
 * set.
 */
using System.Collections.Generic;
using AnalysisModel;

namespace Singletons
{
    internal class TendonMapContainer
    {
        /// <summary>
        /// Unlike the other maps, each value here is itself a dictionary, so a read needs both
        /// integers: for example, [3][12] reads the double stored under 12 for key 3.
        /// </summary>
        private IDictionary<int, Dictionary<int, double>>
        mapTendonsStress = new Dictionary<int, Dictionary<int, double>>();

        private IDictionary<int, IList<INode>>
          mapTendonsNodes = new Dictionary<int, IList<INode>>();

        private IDictionary<int, IList<IFemElement1D>>
          mapTendonsCrods = new Dictionary<int, IList<IFemElement1D>>();

        private IDictionary<int, IList<IConcreteReinforcementBondElement>>
          mapTendonsBonds = new Dictionary<int, IList<IConcreteReinforcementBondElement>>();

        private IDictionary<int, IList<IPBush>>
          mapTendonsPBush = new Dictionary<int, IList<IPBush>>();

        private IDictionary<int, IList<IRbe3>>
          mapTendonsRbe3 = new Dictionary<int, IList<IRbe3>>();

        private IDictionary<int, IList<IFemElement2D>>
          mapTendonsQuads = new Dictionary<int, IList<IFemElement2D>>();

        private IDictionary<int, IList<IMpc>>
          mapTendonsMpcs = new Dictionary<int, IList<IMpc>>();

        /// <summary>
        /// Leaves all eight maps in the empty state set by the field initializers, so every getter
        /// returns a non-null dictionary until a setter replaces it.
        /// </summary>
        public TendonMapContainer()
        {
        }

        public IDictionary<int, Dictionary<int, double>>
          MapTendonsStress
        {
            get
            {
                return this.mapTendonsStress;
            }
            set
            {
                // Replaces the reference without copying it or checking for null. Assigning null
                // makes later reads return null, and a caller still holding the old dictionary
                // keeps a map that this container no longer uses.
                this.mapTendonsStress = value;
            }
        }

        public IDictionary<int, IList<INode>>
          MapTendonsNodes
        {
            get
            {
                return this.mapTendonsNodes;
            }
            set
            {
                this.mapTendonsNodes = value;
            }
        }

        public IDictionary<int, IList<IFemElement1D>>
          MapTendonsCrods
        {
            get
            {
                return this.mapTendonsCrods;
            }
            set
            {
                this.mapTendonsCrods = value;
            }
        }

        public IDictionary<int, IList<IConcreteReinforcementBondElement>>
          MapTendonsBonds
        {
            get
            {
                return this.mapTendonsBonds;
            }
            set
            {
                this.mapTendonsBonds = value;
            }
        }

        public IDictionary<int, IList<IPBush>>
          MapTendonsPBush
        {
            get
            {
                return this.mapTendonsPBush;
            }
            set
            {
                this.mapTendonsPBush = value;
            }
        }

        public IDictionary<int, IList<IRbe3>>
          MapTendonsRbe3
        {
            get
            {
                return this.mapTendonsRbe3;
            }
            set
            {
                this.mapTendonsRbe3 = value;
            }
        }

        public IDictionary<int, IList<IFemElement2D>>
          MapTendonsQuads
        {
            get
            {
                return this.mapTendonsQuads;
            }
            set
            {
                this.mapTendonsQuads = value;
            }
        }

        public IDictionary<int, IList<IMpc>>
          MapTendonsMpcs
        {
            get
            {
                return this.mapTendonsMpcs;
            }
            set
            {
                this.mapTendonsMpcs = value;
            }
        }
    }

    internal class LoadedAreaInfo
    {
        private SyneLin.DRDesign.PartiallyLoadedArea3D
          partiallyLoadedArea;

        private CI.Geometry2D.IPolygon2D
          area2D;

        /// <summary>
        /// Both fields start null, so callers must set PartiallyLoadedArea and Area2D before
        /// reading them, or check for null.
        /// </summary>
        internal LoadedAreaInfo()
        {
        }

        public SyneLin.DRDesign.PartiallyLoadedArea3D PartiallyLoadedArea
        {
            get
            {
                return this.partiallyLoadedArea;
            }
            set
            {
                this.partiallyLoadedArea = value;
            }
        }

        public CI.Geometry2D.IPolygon2D Area2D
        {
            get
            {
                return this.area2D;
            }
            set
            {
                this.area2D = value;
            }
        }
    }
}
