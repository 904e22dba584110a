using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.DRDesign.Commands
{
    /// <summary>
    /// Solid of a distributed point support spreading into its member: the areas of its near
    /// face, of the member part under it and of its far face, and the corners of both faces.
    /// </summary>
    public class DistributedSupportGeometry
    {
        public DistributedSupportGeometry(double startArea, double partArea, double endArea, IList<IPoint3D> startCoords, IList<IPoint3D> endCoords)
        {
            StartArea = startArea;
            PartArea = partArea;
            EndArea = endArea;
            StartCoords = startCoords;
            EndCoords = endCoords;
        }

        /// <summary>Area of the near face, where the support bears [m2].</summary>
        public double StartArea { get; }

        /// <summary>Area of the member part over the support's width [m2].</summary>
        public double PartArea { get; }

        /// <summary>Area of the far face [m2].</summary>
        public double EndArea { get; }

        /// <summary>Corners of the near face.</summary>
        public IList<IPoint3D> StartCoords { get; }

        /// <summary>Corners of the far face.</summary>
        public IList<IPoint3D> EndCoords { get; }
    }
}
