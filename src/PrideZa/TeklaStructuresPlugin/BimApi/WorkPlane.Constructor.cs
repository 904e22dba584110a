namespace PrideZa.TeklaStructuresPlugin.BimApi
{
    using PrideZa.BimApi;
    using global::Tekla.Structures.Geometry3d;

    internal partial class WorkPlane
    {
        /// <summary>
        /// Work plane of a host plane given by its origin and two in-plane axes; the normal is
        /// X cross Y, and the origin's text is the number.
        /// </summary>
        public WorkPlane(Point origin, Vector axisX, Vector axisY)
            : base(origin.ToString())
        {
            this.OriginNo = origin;
            Vector normal = Vector.Cross(axisX, axisY);
            this.Normal = new IdeaVector3D(normal.X, normal.Y, normal.Z);
        }
    }
}
