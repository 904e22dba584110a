/*
 * Collects model entities into seven typed lists, one per AnalysisModel interface: nodes, Crods,
 * bonds, PBushes, Rbe3s, Quads and Mpcs. The constructor fills every list with an empty List, so a
 * new instance can be appended to at once. Each getter returns the stored list itself, so a caller
 * that adds to it changes this object's contents.
 */
namespace Singletons
{
    using AnalysisModel;
    using System.Collections.Generic;

    internal class UnusedModelEntities
    {
        private IList<INode> notUsedNodes;

        private IList<IFemElement1D> notUsedCrods;

        private IList<IConcreteReinforcementBondElement> notUsedBonds;

        private IList<IPBush> notUsedPBushes;

        private IList<IRbe3> notUsedRbe3s;

        private IList<IFemElement2D> notUsedQuads;

        private IList<IMpc> notUsedMpcs;

        /// <summary>
        /// Each field starts as an empty list rather than null. Reading any property of a new
        /// instance and counting or iterating it therefore works without a null check.
        /// </summary>
        public UnusedModelEntities()
        {
            this.notUsedNodes = new List<INode>();
            this.notUsedCrods = new List<IFemElement1D>();
            this.notUsedBonds = new List<IConcreteReinforcementBondElement>();
            this.notUsedPBushes = new List<IPBush>();
            this.notUsedRbe3s = new List<IRbe3>();
            this.notUsedQuads = new List<IFemElement2D>();
            this.notUsedMpcs = new List<IMpc>();
        }

        /// <summary>
        /// The setter stores whatever list is passed, including null, and replaces the empty
        /// default. Later reads return that same reference, so changes made through the caller's
        /// list appear here too.
        /// </summary>
        public IList<INode> NotUsedNodes
        {
            get
            {
                return this.notUsedNodes;
            }
            set
            {
                this.notUsedNodes = value;
            }
        }

        /// <summary>
        /// Crods are held as IFemElement1D and Quads as IFemElement2D, so these lists accept any
        /// element of that dimension, not only one kind.
        /// </summary>
        public IList<IFemElement1D> NotUsedCrods
        {
            get
            {
                return this.notUsedCrods;
            }
            set
            {
                this.notUsedCrods = value;
            }
        }

        public IList<IConcreteReinforcementBondElement> NotUsedBonds
        {
            get
            {
                return this.notUsedBonds;
            }
            set
            {
                this.notUsedBonds = value;
            }
        }

        public IList<IPBush> NotUsedPBushes
        {
            get
            {
                return this.notUsedPBushes;
            }
            set
            {
                this.notUsedPBushes = value;
            }
        }

        public IList<IRbe3> NotUsedRbe3s
        {
            get
            {
                return this.notUsedRbe3s;
            }
            set
            {
                this.notUsedRbe3s = value;
            }
        }

        public IList<IFemElement2D> NotUsedQuads
        {
            get
            {
                return this.notUsedQuads;
            }
            set
            {
                this.notUsedQuads = value;
            }
        }

        public IList<IMpc> NotUsedMpcs
        {
            get
            {
                return this.notUsedMpcs;
            }
            set
            {
                this.notUsedMpcs = value;
            }
        }
    }
}
