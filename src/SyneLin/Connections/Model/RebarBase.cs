using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// Shared base for single bars and stirrups. It holds the bar curves, diameter, material and
    /// optional end hooks.
    /// </summary>
    public class RebarBase : ConnectionPartBase, IRebarBase
    {
        #region Constructor 
        public RebarBase()
        {
            this.Geometry = new List<IRebarGeometry>();
            // A sequence number of -1 means this part has not yet been numbered within its part
            // type.
            this.PartTypeSequenceNum = -1;
        }

        /// <summary>
        /// Geometry items, LCS and hooks are copied into new objects, while Assembly and Material
        /// stay shared with the source. The sequence number is reset to -1 rather than copied.
        /// </summary>
        public RebarBase(IRebarBase source)
        {
            this.Geometry = new List<IRebarGeometry>();
            foreach (IRebarGeometry geom in source.Geometry)
            {
                this.Geometry.Add(new RebarGeometry(geom));
            }
            this.Assembly = source.Assembly;
            this.Diameter = source.Diameter;
            this.Material = source.Material;
            // A null LCS on the source stays null here.
            if (source.LCS != null)
            {
                this.LCS = new Matrix44(source.LCS);
            }
            this.PartTypeSequenceNum = -1;
            this.StartHook = source.StartHook?.Clone();
            this.EndHook = source.EndHook?.Clone();
        }
        #endregion
        #region Properties

        public ICompoundConnectionPart Assembly { get; set; }

        public IList<IRebarGeometry> Geometry { get; private set; }

        public IMatrix44 LCS { get; set; }

        public double Diameter { get; set; }

        public IMaterial Material { get; set; }
        #endregion

        #region Methods

      
        /// <summary>
        /// Each curve becomes a polyline, which is moved by the base AssemblyMatrix before it is
        /// added, so LCS plays no part here. With no geometry the result is BoundingBox3D.Empty.
        /// </summary>
        public BoundingBox3D GetBoundingBox()
        {
            BoundingBox3D ret = new BoundingBox3D();
            foreach ( var geom in Geometry )
            {
                PolyLine3D p = geom.Geometry.ToPolyline(20);
                p.Transform(base.AssemblyMatrix);
                ret.Inflate(p);
            }
            return ret;
        }
      
        #endregion

        /// <summary>
        /// Gets or sets the universal type of reinforcing part.
        /// </summary>
        public ConnectionPartType PartType { get; set; }

        /// <summary>
        /// Gets or sets a connection part order in the reinforcing type. Instance order number of in the collection that holds parts with same partType
        /// </summary>
        public int PartTypeSequenceNum { get; set; }

        /// <summary>
        /// Gets or sets the original model identifier.
        /// </summary>
        /// <value>
        /// The original model identifier.
        /// </value>
        public string OriginalModelId { get; set; }

        #region Properties
        /// <summary>
        /// Starting hook of the reinforcing part.
        /// </summary>
        public IRebarHookBase StartHook { get; set; }

        /// <summary>
        /// Ending hook of the reinforcing part.
        /// </summary>
        public IRebarHookBase EndHook { get; set; }

        #endregion
    }
}
