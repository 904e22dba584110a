namespace PrideZa.DataModel.Connection.Enums
{
    /// <summary>
    /// Member definition type.
    /// </summary>
    public enum MemberDefinitionType
    {
        /// <summary>
        /// Rotation angle and rotation axis.
        /// </summary>
        Rotation,
        /// <summary>
        /// Vector 3D usually calculated for member´s local axis z.
        /// </summary>
        Vector3D,
        FromPoint, PointAndAngle, AxesEnd,
    }
}
