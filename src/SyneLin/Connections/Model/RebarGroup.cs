using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.OpenModel;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A set of single bars treated as one connection part. Its extent comes from the bars it
    /// holds.
    /// </summary>
    public class RebarGroup : ConnectionPartBase, IRebarGroup
    {
        #region Constructor 
        public RebarGroup()
        {
            this.Rebars = new List<IRebarSingle>();
            this.PartTypeSequenceNum = -1;
        }

        /// <summary>
        /// Each member bar is rebuilt through the RebarSingle copy constructor, so the group owns
        /// new bar objects. Assembly is shared, and the sequence number resets to -1.
        /// </summary>
        public RebarGroup(IRebarGroup source)
        {
            this.Rebars = new List<IRebarSingle>();
            foreach (var r in source.Rebars)
            {
                Rebars.Add(new RebarSingle(r));
            }
            this.Assembly = source.Assembly;
            this.Diameter = source.Diameter;
            this.PartTypeSequenceNum = -1;
        }
        #endregion
        #region Properties

        public ICompoundConnectionPart Assembly { get; set; }

        public IList<IRebarSingle> Rebars { get; private set; }

        public IMatrix44 LCS { get; set; }

        public double Diameter { get; set; }

        public IMaterial Material { get; set; }
        #endregion
        #region Methods

        
        /// <summary>
        /// The union of the member boxes, each already placed by its own AssemblyMatrix. An empty
        /// group returns BoundingBox3D.Empty.
        /// </summary>
        public BoundingBox3D GetBoundingBox()
        {
            BoundingBox3D ret = new BoundingBox3D();

            foreach ( var rebar in Rebars )
                ret.Add(rebar.GetBoundingBox());

            return ret;
        }


        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the type of the part.
        /// </summary>
        /// <value>
        /// The type of the part.
        /// </value>
        public ConnectionPartType PartType { get; set; }

        /// <summary>
        /// Gets or sets the part type sequence number.
        /// </summary>
        /// <value>
        /// The part type sequence number.
        /// </value>
        public int PartTypeSequenceNum { get; set; }

        /// <summary>
        /// Gets or sets the original model identifier.
        /// </summary>
        /// <value>
        /// The original model identifier.
        /// </value>
        public string OriginalModelId { get; set; }
        #endregion
    }
}
