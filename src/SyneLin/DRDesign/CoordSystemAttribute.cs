using System.Windows.Media;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Attribute holding the placement (rotation of the local coordinate system) of a model item
    /// as a 2D matrix. The callers set it under two names.
    /// </summary>
    public class CoordSystemAttribute
    {
        public Matrix Transform { get; private set; } = Matrix.Identity;

        public void SetTransform(Matrix transform)
        {
            Transform = transform;
        }

        public void SetMatrixRotate(Matrix rotation)
        {
            Transform = rotation;
        }
    }
}
